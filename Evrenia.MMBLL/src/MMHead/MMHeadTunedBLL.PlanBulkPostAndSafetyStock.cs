/*
 * Generates provisional production-plan documents from one source document, checks a sales order's
 * advance against its item value, lists item reasons, and builds a reorder list for items whose
 * stock is short of a target. The production-plan post runs in the background:
 * GenerateProductionPlanBulkPost hands the criteria and login to
 * GenerateProductionPlanBulkPostAsync, and the Completed handler only logs how that work ended.
 * The worker saves one new head per unused detail line inside one data-access session and commits
 * them together, then writes an event log in a second session and sends mail; on failure it rolls
 * back, logs the error, mails and rethrows. The reorder list fills a SQL temporary table and then
 * reads it back on the same session, so those two queries must run in that order on one
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using Evrenia.FrameworkDAL.CustomCode;


using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Logging;


using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

using Evrenia.FrameworkDAL.Poco.Event;

using TalraVia.CustomCode.MMHead;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

using System.Data.SqlClient;

using Oracle.DataAccess.Client;

using TalraVia.DTO.MMHead;
using System.ComponentModel;
using TalraVia.DTO.Item;
using TalraVia.DTO.ItemReason;
using TalraVia.DTO.MRPRun;
using System.Web.UI;
using System.Windows;
using System.Collections;
using LogLevel = Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel;
using AsyncFunc;
namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    { 

        


        #region Bulk AB
        /// <summary>
        /// Starts the production-plan post and returns at once; the true result only reports that
        /// the work was dispatched, while success or failure of the worker reaches
        /// getresultMMheadAsyncSaveForProductionPlanBulkPost_Completed.
        /// </summary>
        public bool GenerateProductionPlanBulkPost(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO loggingDTO = new LoggingDTO(); ;
            try
            {

                AsyncFunc<BillPassingAsyncDTO, bool> _resultMMheadAsyncSave;

                _resultMMheadAsyncSave = new AsyncFunc<BillPassingAsyncDTO, bool>(GenerateProductionPlanBulkPostAsync);
                // The Completed handler is attached before InvokeAsync, so a worker that finishes
                // quickly still reports its outcome to the handler.
                _resultMMheadAsyncSave.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultMMheadAsyncSaveForProductionPlanBulkPost_Completed);

                loggingDTO.Write("Calling MMHead Save Event Asynchronously", LogLevel.Debug, null);


                // The worker takes one argument, so criteria and login travel together in this
                // carrier object.
                BillPassingAsyncDTO BillPassingAsyncDTO = new BillPassingAsyncDTO();

                BillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;

                BillPassingAsyncDTO.LoginDTO = LoginDTO;
                
                _resultMMheadAsyncSave.InvokeAsync(BillPassingAsyncDTO);

                loggingDTO.Write("Called MMhead Save Asynchronously", LogLevel.Debug, null);
                return true;

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                loggingDTO = null;
            }
        }
        /// <summary>
        /// Reads the transaction type and document id from the criteria, loads that document, and
        /// saves each detail line not yet used by another document as its own provisional head. All
        /// saves share one session and are committed together, so a failure on any line rolls back
        /// the lines saved before it.
        /// </summary>
        public bool GenerateProductionPlanBulkPostAsync(BillPassingAsyncDTO BillPassingAsyncDTO)
        {
            LoginDTO loginDTO = new LoginDTO();
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IMMHeadDAL IMMHeadDAL = new MMHeadDAL();


            try
            {
                CriteriaDTO CriteriaDTO = new CriteriaDTO();
                LoginDTO LoginDTO = new LoginDTO();
                CriteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
                LoginDTO = BillPassingAsyncDTO.LoginDTO;
                // loginDTO is declared outside the try so the catch block can still log and mail;
                // if the failure happens before this assignment it holds only the empty LoginDTO
                // created above.
                loginDTO = BillPassingAsyncDTO.LoginDTO;

                // -1 marks "not found yet"; if the criteria lack a field its value stays -1 and is
                // used as is.
                int BizTransactionTypeid = -1;
                int DocumentId = -1;
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Every FieldName must be non-null because ToLower is called on it;
                            // the -1 checks below keep the first match of each field and ignore
                            // later duplicates. A FieldValue that is not a number makes
                            // Convert.ToInt32 throw, which reaches the catch block.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                if (BizTransactionTypeid == -1)
                                {
                                    BizTransactionTypeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "documentid")
                            {
                                if (DocumentId == -1)
                                {
                                    DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                        }
                    }

                }

                // A DocumentId still at -1 is passed as the string "-1".
                List<MMHeadDTO> BillPassingList = IMMHeadDAL.GetSelectedMMHead(Convert.ToString(DocumentId), LoginDTO);

                // This one session receives every Save in the loop and is committed only after the
                // loop ends.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Only the first returned head is used; an empty list saves nothing but still
                // commits, logs success and sends mail.
                if (BillPassingList.Count > 0)
                {
                    for (int k = 0; k < BillPassingList[0].MMDetailArray.Count; k++)
                    {
                        // Only lines whose UsedDocumentId is -1 are copied, so running the post
                        // again skips lines that already carry a used document id.
                        if (BillPassingList[0].MMDetailArray[k].UsedDocumentId == -1)
                        {
                            // Each new head takes its header fields from the source head and its
                            // totals from this single line, making head total = line value. For
                            // example, a source with three lines, two of them unused, yields two
                            // heads, each with version 1, id 0, status PROVISIONAL and one line.
                            MMHeadDTO tMMHeadDTO = new MMHeadDTO();
                            tMMHeadDTO.BizTransactionTypeId = BizTransactionTypeid;
                            tMMHeadDTO.MMHeadId = 0;
                            tMMHeadDTO.MMHeadStatus = (byte)RecordStatus.PROVISIONAL;
                            // OU and period come from the caller's login, not from the source
                            // head.
                            tMMHeadDTO.OUId = LoginDTO.WorkOUId;
                            tMMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                            tMMHeadDTO.MMHeadVersion = 1;
                            tMMHeadDTO.MMHeadReferenceNumber = BillPassingList[0].MMHeadReferenceNumber;
                            tMMHeadDTO.MMHeadPartyReferenceNumber = BillPassingList[0].MMHeadPartyReferenceNumber;
                            tMMHeadDTO.MMHeadDate = BillPassingList[0].MMHeadDate;
                            tMMHeadDTO.MMHeadReferenceDate = BillPassingList[0].MMHeadReferenceDate;
                            tMMHeadDTO.PartyId = BillPassingList[0].PartyId;
                            tMMHeadDTO.PartyBranchId = BillPassingList[0].PartyBranchId;
                            tMMHeadDTO.StoreId = BillPassingList[0].StoreId;
                            tMMHeadDTO.FromStoreId = BillPassingList[0].FromStoreId;
                            tMMHeadDTO.ToStoreId = BillPassingList[0].ToStoreId;
                            tMMHeadDTO.TaxTransactionTypeId = BillPassingList[0].TaxTransactionTypeId;
                            tMMHeadDTO.DutyTransactionTypeId = BillPassingList[0].DutyTransactionTypeId;
                            tMMHeadDTO.InchargeId = BillPassingList[0].InchargeId;
                            tMMHeadDTO.PaymentTermId = BillPassingList[0].PaymentTermId;


                            tMMHeadDTO.MMHeadTotalQuantity = BillPassingList[0].MMDetailArray[k].MMDetailGoodQuantity;
                            tMMHeadDTO.MMHeadTotalItemBasicValue = BillPassingList[0].MMDetailArray[k].MMDetailItemBasicValue;
                            tMMHeadDTO.MMHeadTotalItemBasicValueFC = BillPassingList[0].MMDetailArray[k].MMDetailItemBasicValueFC;
                            // The source line id is stored here before MMDetailId is set to 0
                            // below, so this field keeps the original id.
                            tMMHeadDTO.TmpDocumentDetailIds = Convert.ToString(BillPassingList[0].MMDetailArray[k].MMDetailId);
                            tMMHeadDTO.MMHeadTotalItemGrossValue = BillPassingList[0].MMDetailArray[k].MMDetailItemGrossValue;
                            tMMHeadDTO.MMHeadTotalItemGrossValueFC = BillPassingList[0].MMDetailArray[k].MMDetailItemGrossValueFC;
                            tMMHeadDTO.MMHeadTotalNetValue = BillPassingList[0].MMDetailArray[k].MMDetailItemNetValue;
                            tMMHeadDTO.MMHeadTotalNetValueFC = BillPassingList[0].MMDetailArray[k].MMDetailItemNetValueFC;
                            tMMHeadDTO.MMHeadTotalItemAmountPlus = BillPassingList[0].MMDetailArray[k].MMDetailItemPlus;
                            tMMHeadDTO.MMHeadTotalItemAmountPlusFC = BillPassingList[0].MMDetailArray[k].MMDetailItemAmountPlusFC;
                            tMMHeadDTO.MMHeadTotalItemAmountMinus = BillPassingList[0].MMDetailArray[k].MMDetailItemMinus;
                            tMMHeadDTO.MMHeadTotalItemAmountMinusFC = BillPassingList[0].MMDetailArray[k].MMDetailItemAmountMinusFC;
                            tMMHeadDTO.MMHeadTotalOtherAmountPlus = BillPassingList[0].MMDetailArray[k].MMDetailItemMotherPlus;
                            tMMHeadDTO.MMHeadTotalOtherAmountMinus = BillPassingList[0].MMDetailArray[k].MMDetailItemMotherMinus;
                            tMMHeadDTO.MMHeadTotalOtherAmountPlusFC = BillPassingList[0].MMDetailArray[k].MMDetailItemOtherAmountPlusFC;
                            tMMHeadDTO.MMHeadTotalOtherAmountMinusFC = BillPassingList[0].MMDetailArray[k].MMDetailItemOtherAmountMinusFC;

                            MMDetailDTO tMMDetailDTO = new MMDetailDTO();
                            tMMDetailDTO = BillPassingList[0].MMDetailArray[k];
                            // DocumentId and MMDetailId are reset to 0 so Save treats the line as
                            // new under the new head.
                            tMMDetailDTO.DocumentId = 0;
                            tMMDetailDTO.MMDetailId = 0;
                            tMMHeadDTO.MMDetailArray.Add(tMMDetailDTO);
                            Save(tMMHeadDTO, LoginDTO, IGenericLazyLoadingFrameDAL, false, -1, 0);
                        }
                    }
                }
                // Commits every head saved in the loop in one step.
                IGenericLazyLoadingFrameDAL.Commit();
                // The event log is written in a new session after the commit, so the plan stays
                // committed even if logging fails.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                var returned = IFillFrameDLLEventLogDTO.FillEventLog("Production Plan Generated Successfully..", "", -1, LoginDTO.UserId, "", "", "Production Plan Generated Successfully", LoginDTO.MachineIP, (int)AppFeatureEnum.GenerateProductionPlan, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                var NewPoco = ICommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(returned);
                IGenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(NewPoco, LoginDTO);
                IGenericLazyLoadingFrameDAL.Commit();

                ICommonFunctionFrameDAL.GenerateMail(LoginDTO, "Production Plan Generated>>", (int)AppFeatureEnum.GenerateProductionPlan, null);
                return true;
            }
            catch (System.Exception ex)
            {
                // The session is still null if parsing the criteria or GetSelectedMMHead threw, so
                // there is nothing to roll back.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // A new session is opened so the failure log can be committed even though the work
                // session was rolled back.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);
                EventLogDTO eventLogDTO = new EventLogDTO();

                // The inner exception's message is preferred when there is one; otherwise the
                // outer message is used.
                if (ex.InnerException != null)
                {

                    eventLogDTO = IFillFrameDLLEventLogDTO.FillEventLog("Production Plan failed to complete  due to " + ex.InnerException.Message, "", -1, loginDTO.UserId, "", "", "Production Plan failed to complete", loginDTO.MachineIP, (int)AppFeatureEnum.GenerateProductionPlan, -1, -1, -1, -1, loginDTO.WorkOUId, loginDTO);
                }
                else
                {
                    eventLogDTO = IFillFrameDLLEventLogDTO.FillEventLog("Production Plan failed to complete  due to " + ex.Message, "", -1, loginDTO.UserId, "", "", "Production Plan failed to complete", loginDTO.MachineIP, (int)AppFeatureEnum.GenerateProductionPlan, -1, -1, -1, -1, loginDTO.WorkOUId, loginDTO);

                }
                EventLog eventlogpoco = ICommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(eventLogDTO);
                IGenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(eventlogpoco, loginDTO);
                IGenericLazyLoadingFrameDAL.Commit();
                GenerateMail(loginDTO, "Production Plan failed to complete failed to complete", (int)AppFeatureEnum.GenerateProductionPlan, ex);
                // Rethrowing sends the failure to the Completed handler as e.Error.
                throw ex;
            }
            finally
            {
                loginDTO = null;
                IGenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
                IFillFrameDLLEventLogDTO = null;
            }

        }
        /// <summary>
        /// Runs when the background work ends and only writes a log entry; the worker has already
        /// done its own event logging and mail.
        /// </summary>
        private void getresultMMheadAsyncSaveForProductionPlanBulkPost_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {

            LoggingDTO loggingDTO = new LoggingDTO(); ;
            try
            {



                // An error is checked before cancellation, so a cancelled run that also failed is
                // logged as an error.
                if (e.Error != null)
                {
                    loggingDTO.Write(e.Error.Message, LogLevel.Error, null);
                }
                else if (e.Cancelled)
                {
                    loggingDTO.Write("Process Cancelled", LogLevel.Debug, null);
                }
                else
                {
                    loggingDTO.Write("Production Plan Post Finsihed>>", LogLevel.Debug, null);
                }
            }
            catch (System.Exception ex)
            {
                loggingDTO.Write(ex.Message, LogLevel.Debug, null);
                // An exception while logging is rethrown after being written at Debug level.
                throw ex;
            }
            finally
            {
                loggingDTO = null;
            }

        }
        #endregion

        /// <summary>
        /// Throws ValidationFaliedException when the order has no qualifying lines or when its
        /// advance is below 40% of their summed net value; returns true otherwise.
        /// </summary>
        public bool SOAdvanceChecking(int DocumentId, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL _IFillFrameDLLMMHeadTunedDTO = new CommonFunctionFrameDAL();

            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;

            try
            {

                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                List<SOAdvanceCheckingDTO> CheckingSOItemValueList = new List<SOAdvanceCheckingDTO>();
                List<SOAdvanceCheckingDTO> CheckingSOAdvanceAmountList = new List<SOAdvanceCheckingDTO>();


                // Returns one row with the sum over all lens lines of the order, or no row when
                // the order has no lens lines.
                string Sql = @"select sum(mmd.ITEMNETVALUEFC) as ItemNetValue from TMMDETAIL mmd,TMMHEAD mmh,MITEM it where mmh.DOCUMENTID=mmd.DOCUMENTID and it.ITEMID=mmd.ITEMID and it.CATEGORYID=-1499999987 and mmh.documentid=" + DocumentId.ToString() + " having count(*)>0";



                // The sum uses the foreign-currency net value column, so the threshold below is
                // computed in that currency.
                CheckingSOItemValueList = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<SOAdvanceCheckingDTO>(Sql, LoginDTO);

                if (CheckingSOItemValueList.Count == 0)
                {
                    throw new ValidationFaliedException("There is no Lens Category Item in selected SO.");
                }

                // Adds up the advance on every head whose ADVANCEDOCUMENTID points at this order;
                // isnull turns "no advance heads" into 0, and the aggregate without GROUP BY
                // returns one row.
                Sql = @"select isnull(sum(mmh.ADVANCEAMOUNT),0) as AdvanceAmount from TMMHEAD mmh where mmh.ADVANCEDOCUMENTID=" + DocumentId.ToString();

                CheckingSOAdvanceAmountList = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<SOAdvanceCheckingDTO>(Sql, LoginDTO);

                if (CheckingSOAdvanceAmountList.Count == 0)
                {
                    throw new ValidationFaliedException("Advance is not there.");
                }

                if (CheckingSOItemValueList.Count > 0 && CheckingSOAdvanceAmountList.Count>0)
                {

                    // The required advance is 40% of the line value. For example, a line value of
                    // 10000 requires 4000: an advance of 3500 throws, while 4000 passes because
                    // the test is strictly less-than.
                    decimal ToBeReqAdvance = CheckingSOItemValueList[0].ItemNetValue * (decimal)0.40;
                    if (CheckingSOAdvanceAmountList[0].AdvanceAmount < ToBeReqAdvance)
                    {
                        throw new ValidationFaliedException("Advance should be 40% of your Lens Item Value." +
                            "Current 40% of your Lens Item Value is " + ToBeReqAdvance.ToString() + " and Advance Amount is " +
                            CheckingSOAdvanceAmountList[0].AdvanceAmount.ToString());
                    }
                }
                // The commit is reached only when every check passes; a validation failure leaves
                // through the catch without committing.
                _IGenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _IFillFrameDLLMMHeadTunedDTO = null;
            }
        }

        /// <summary>
        /// Loads the reason rows for the given header type and id and returns them serialized as a
        /// JSON string.
        /// </summary>
        public string GetListItemReasonDTO(int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO)
        {
            IMMHeadDAL _IMMHeadDAL = new MMHeadDAL();

            IList<ItemReasonDTO> ItemReasonList = null;
            string NewParameter = "";
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                ItemReasonList = _IMMHeadDAL.GetListItemReasonDTO(ObjectHeaderTypeId, ObjectHeaderId, LoginDTO);
                NewParameter = _ICommonFunctionFrameDAL.SerializeJosn(ItemReasonList);
                return NewParameter;

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IMMHeadDAL = null;
                ItemReasonList = null;
                NewParameter = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// TYPE 0 CHECK WITH ROL
        /// TYPE 1 CHECK WITH MINIMUMORDERQUANTITY
        /// </summary>
        public string LoadSafetyQuantityLessThanStockItems(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {


            // Type 0 compares stock with the reorder level summed for the selected store, and Type
            // 1 compares it with the item's minimum order quantity. Only these two values build
            // the staging query.
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;

            IList<LoadSafetyQuantityLessThanStockItemDTO> ListLoadSafetyQuantityLessThanStockItemDTO = null;
            string NewParameter = "";
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            string Sql = "";

            List<PurchaseRequirementCalculationReportDTO> PurchaseRequirementCalculationReportList = new List<PurchaseRequirementCalculationReportDTO>();
            // StoreId stays -1 when the criteria have no storeid field, which Type 0 rejects.
            int StoreId = -1;
            try
            {

                if (CriteriaDTO != null)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList.Count; j++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList.Count; i++)
                        {
                            // There is no first-match guard here, so when storeid appears more
                            // than once the last value is used.
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "storeid")
                            {
                                StoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                        }
                    }

                }
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                if (Type == 0)
                {
                    if (StoreId == -1)
                    {
                        throw new MethodNotAllowedException("Store to be selected..");
                    }
                    // Puts the short items into the session temp table #temp. Stock is summed for
                    // the work OU over non-planning stores with SKU -1, while ROL is summed only
                    // for the chosen store. Rows are kept only when ROL minus stock is positive,
                    // MAXLEVEL is above 0 and ISSTOCKPOSTING is 0; ACTUALREQUIREDQUANTITY is the
                    // larger of that shortfall and MINIMUMORDERQUANTITY. Example: ROL 80, stock
                    // 30, MOQ 40 gives required 50 and actual 50.
                    Sql = @"SELECT A.ITEMID,
                 ISNULL(d.ROL,0) as ROL,
                ISNULL(B.QUANTITY, 0)                STOCKQUANTITY,
                ISNULL(d.ROL,0) - ISNULL(B.QUANTITY, 0) REQUIREDQUANTITY,
                CASE
                  WHEN  ISNULL(d.ROL,0) - ISNULL(B.QUANTITY, 0) > A.MINIMUMORDERQUANTITY THEN  ISNULL(d.ROL,0) - ISNULL(B.QUANTITY, 0)
                  ELSE A.MINIMUMORDERQUANTITY
                END ACTUALREQUIREDQUANTITY,
                A.LOTSIZE,
                A.MINIMUMORDERQUANTITY,
                A.MAXLEVEL
                into #temp
         FROM MITEM A
                OUTER APPLY(SELECT B.ITEMID , SUM(b.quantity) quantity
                            FROM TSTOCKPOSITION B, MSTORE c
                            WHERE B.SKUID = -1
                                   AND A.ITEMID = B.ITEMID
                                   AND B.OUID = :ouid
                                   and B.OUID= c.OUID
                                   and B.STOREID= c.STOREID
                                  and c.ISPLANNING= 0
                                   group by B.ITEMID
                                   ) B
         outer apply(select  sum(d.ROL) ROL from Mitemstock d where d.Itemid=A.itemid and d.storeid=:storeid)d 
         WHERE  1 = 1        
               AND A.ISSTOCKPOSTING = 0
               AND ISNULL(d.ROL,0) - ISNULL(B.QUANTITY, 0) > 0
               and A.MAXLEVEL>0 
";
                    // Placeholders are filled by plain text replacement; :ouid is filled later for
                    // both types.
                    Sql = Sql.Replace(":storeid", StoreId.ToString());
                }
                else if (Type == 1)
                {
                    // Here the target is MINIMUMORDERQUANTITY itself, so the CASE yields a larger
                    // value only when stock is negative. Example: MOQ 50 and stock 20 give
                    // required 30 and actual 50, while stock -10 gives required 60 and actual 60.
                    Sql = @"SELECT A.ITEMID,
                0 as ROL,
                ISNULL(B.QUANTITY, 0)                STOCKQUANTITY,
                A.MINIMUMORDERQUANTITY - ISNULL(B.QUANTITY, 0) REQUIREDQUANTITY,
                CASE
                  WHEN A.MINIMUMORDERQUANTITY - ISNULL(B.QUANTITY, 0) > A.MINIMUMORDERQUANTITY THEN A.MINIMUMORDERQUANTITY - ISNULL(B.QUANTITY, 0)
                  ELSE A.MINIMUMORDERQUANTITY
                END ACTUALREQUIREDQUANTITY,
                A.LOTSIZE,
                A.MINIMUMORDERQUANTITY,
                A.MAXLEVEL
                into #temp
         FROM MITEM A
                OUTER APPLY(SELECT B.ITEMID , SUM(b.quantity) quantity
                            FROM TSTOCKPOSITION B, MSTORE c
                            WHERE B.SKUID = -1
                                   AND A.ITEMID = B.ITEMID
                                   AND B.OUID = :ouid
                                   and B.OUID= c.OUID
                                   and B.STOREID= c.STOREID
                                  and c.ISPLANNING= 0
                                   group by B.ITEMID
                                   ) B
         WHERE  1 = 1   
               AND A.ISSTOCKPOSTING = 0
               AND A.MINIMUMORDERQUANTITY - ISNULL(B.QUANTITY, 0) > 0
               and A.MAXLEVEL>0 
";
                }
                Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());


                // The criteria filters are added to the staging query, before it runs, so they
                // limit which items reach #temp.
                Sql = ApplyLoadSafetyQuantityLessThanStockItems(Sql, CriteriaDTO, LoginDTO);

                // This statement only fills #temp; the rows are read back by the next query.
                _IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO);
                // Reads #temp and adds code, brand, unit and scheduled receipts (pending quantity
                // with DEMANDSUPPLYTYPE 4 for the OU, or 0 when there is none).
                // FinalRequiredQuantity is capped at MAXLEVEL. With LOTSIZE 0 it is the smaller of
                // actual and MAXLEVEL, for example actual 120 and MAXLEVEL 100 give 100; otherwise
                // it is CEILING(actual / LOTSIZE) * LOTSIZE, capped the same way.
                Sql = @"WITH CTE
                 AS( Select * from #temp)
                 SELECT A.ITEMID AS ItemId,
                   B.ITEMCODE AS ItemCode,
                   b.ITEMNAME as ItemName,
                   B.MATERIALACCOUNTID as MaterialAccountId,
                   -1          as SkuId,
                   'NONE'     as SkuCode,
                   'None'      as SkuName,

                   d.ITEMBRANDID       as ItemBrandId,
                   d.ITEMBRANDCODE     as ItemBrandCode,
                   d.ITEMBRANDNAME      as ItemBrandName,

                   c.UOMID AS UomId,
                   c.UOMCODE AS UomCode,
                   c.UOMNAME    as UomName,
                   CASE WHEN :type=0 then a.ROL else A.MINIMUMORDERQUANTITY end as      AVGSalesQty,
                   ISNULL(sr.ScheduledReceipt,0)  as ScheduledReceipt,
                   a.STOCKQUANTITY as StockQuantity,
                   A.REQUIREDQUANTITY as RequiredQuantity,
                   A.MINIMUMORDERQUANTITY as MinimumOrderQuantity,
                   A.ACTUALREQUIREDQUANTITY as ActualRequiredQuantity,
                   A.MAXLEVEL as MaxLevel,
                   A.LOTSIZE as LotSize,        
                   case when a.LOTSIZE=0 then (case when A.ACTUALREQUIREDQUANTITY<A.MAXLEVEL then A.ACTUALREQUIREDQUANTITY else A.MAXLEVEL end) when CEILING(A.ACTUALREQUIREDQUANTITY /NULLIF(a.LOTSIZE,0))*a.LOTSIZE<A.MAXLEVEL then  CEILING(A.ACTUALREQUIREDQUANTITY /NULLIF(a.LOTSIZE,0))*a.LOTSIZE else  A.MAXLEVEL end FinalRequiredQuantity
            FROM   Cte a
                   OUTER APPLY(SELECT 
                                        Sum(sr.pendingquantity) ScheduledReceipt
                              FROM tpendingallocation sr
                           WHERE
                                         sr.DEMANDSUPPLYTYPE  in (4) 
                                             and sr.ouid in (:ouid) and sr.ItemId=a.itemid and sr.skuid=-1)sr,
    
                      MITEM b ,Muom c,MITEMBRAND d
            WHERE 1=1
            AND A.ITEMID=B.ITEMID
            and b.STOCKUOMID= c.UOMID
            and b.ITEMBRANDID=d.ITEMBRANDID 
";

                // :type sets AVGSalesQty to ROL for Type 0 and to MINIMUMORDERQUANTITY otherwise.
                Sql = Sql.Replace(":type", Type.ToString());
                Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());


                // The same-session call is required because a # temporary table is visible only on
                // the connection that created it.
                ListLoadSafetyQuantityLessThanStockItemDTO = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<LoadSafetyQuantityLessThanStockItemDTO>(Sql, LoginDTO);

                _IGenericLazyLoadingFrameDAL.Commit();

                // Maps each row into the report shape the caller expects, one report row per item.
                for (int i = 0; i < ListLoadSafetyQuantityLessThanStockItemDTO.Count; i++)
                {
                    PurchaseRequirementCalculationReportDTO tPurchaseRequirementCalculationReportDTO = new PurchaseRequirementCalculationReportDTO();

                    tPurchaseRequirementCalculationReportDTO.ItemId = ListLoadSafetyQuantityLessThanStockItemDTO[i].ItemId;
                    tPurchaseRequirementCalculationReportDTO.ItemCode = ListLoadSafetyQuantityLessThanStockItemDTO[i].ItemCode;
                    tPurchaseRequirementCalculationReportDTO.ItemName = ListLoadSafetyQuantityLessThanStockItemDTO[i].ItemName;
                    tPurchaseRequirementCalculationReportDTO.MaterialAccountId = ListLoadSafetyQuantityLessThanStockItemDTO[i].MaterialAccountId;
                    tPurchaseRequirementCalculationReportDTO.SKUId = ListLoadSafetyQuantityLessThanStockItemDTO[i].SkuId;
                    tPurchaseRequirementCalculationReportDTO.SKUCode = ListLoadSafetyQuantityLessThanStockItemDTO[i].SkuCode;
                    tPurchaseRequirementCalculationReportDTO.SKUName = ListLoadSafetyQuantityLessThanStockItemDTO[i].SkuName;

                    tPurchaseRequirementCalculationReportDTO.ItemBrandId = ListLoadSafetyQuantityLessThanStockItemDTO[i].ItemBrandId;
                    tPurchaseRequirementCalculationReportDTO.ItemBrandCode = ListLoadSafetyQuantityLessThanStockItemDTO[i].ItemBrandCode;
                    tPurchaseRequirementCalculationReportDTO.ItemBrandName = ListLoadSafetyQuantityLessThanStockItemDTO[i].ItemBrandName;

                    tPurchaseRequirementCalculationReportDTO.UomId = ListLoadSafetyQuantityLessThanStockItemDTO[i].UomId;
                    tPurchaseRequirementCalculationReportDTO.UomCode = ListLoadSafetyQuantityLessThanStockItemDTO[i].UomCode;
                    tPurchaseRequirementCalculationReportDTO.UomName = ListLoadSafetyQuantityLessThanStockItemDTO[i].UomName;
                    // No sales figures are computed here, so both sales fields are 0.
                    tPurchaseRequirementCalculationReportDTO.SalesQty = 0;
                    tPurchaseRequirementCalculationReportDTO.ProjectedSale = 0;
                    tPurchaseRequirementCalculationReportDTO.ScheduledReceipt = ListLoadSafetyQuantityLessThanStockItemDTO[i].ScheduledReceipt;

                    tPurchaseRequirementCalculationReportDTO.AVGSalesQty = ListLoadSafetyQuantityLessThanStockItemDTO[i].AVGSalesQty;
                    tPurchaseRequirementCalculationReportDTO.LotSize = ListLoadSafetyQuantityLessThanStockItemDTO[i].LotSize;
                    tPurchaseRequirementCalculationReportDTO.SOH = ListLoadSafetyQuantityLessThanStockItemDTO[i].StockQuantity;
                    // Projected and net requirement both take the lot-size-adjusted,
                    // MAXLEVEL-capped quantity, and SOH takes the summed stock.
                    tPurchaseRequirementCalculationReportDTO.ProjectedReq = ListLoadSafetyQuantityLessThanStockItemDTO[i].FinalRequiredQuantity;
                    tPurchaseRequirementCalculationReportDTO.NetRequirement = ListLoadSafetyQuantityLessThanStockItemDTO[i].FinalRequiredQuantity;


                    PurchaseRequirementCalculationReportList.Add(tPurchaseRequirementCalculationReportDTO);




                }

                // With no short items the result is the JSON of an empty list.
                NewParameter = _ICommonFunctionFrameDAL.SerializeJosn(PurchaseRequirementCalculationReportList);
                return NewParameter;
            }
            catch (System.Exception ex)
            {
                // The session is null when parsing the criteria failed before it was created.
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }

                throw ex;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;

                ListLoadSafetyQuantityLessThanStockItemDTO = null;
                NewParameter = null;
                _ICommonFunctionFrameDAL = null;
                PurchaseRequirementCalculationReportList = null;
            }

        }
        /// <summary>
        /// Adds the caller's criteria as filters on the staging query; with null criteria the SQL
        /// is returned unchanged.
        /// </summary>
        private string ApplyLoadSafetyQuantityLessThanStockItems(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {

                if (CriteriaDTO != null)
                {

                    // Each pair maps a criteria field name to the column it filters on the item
                    // alias of the staging query; criteria fields not listed here have no column
                    // mapped in this table.
                    string[,] FromToColumnNames = new string[,] {
                {"ItemId" ,"a.ItemId"},
              {"CategoryId" ,"a.CATEGORYID"},
              {"SubCategoryId" ,"a.SUBCATEGORYID"},
              {"ItemBrandId" ,"a.ITEMBRANDID"},
              {"ItemGroupId" ,"a.ITEMGROUPID"},
              {"ModelId" ,"a.MODELID"},
              {"IsMakeorBuy" ,"a.IsMakeOrBuy"}
               
            };
                    Sql = _ICommonFunctionFrameDAL.ApplyCriteria(Sql, FromToColumnNames, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }
            catch (System.Exception ex)
            {

                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;

            }

        }
    }
}
