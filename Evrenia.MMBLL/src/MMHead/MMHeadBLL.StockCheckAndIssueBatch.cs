/*
 * Checks stock before a physical stock adjustment, filters a mismatch query by store, and runs a
 * background batch that turns open production documents into issue documents.
 * BatchPostIssueFromProduction packs the criteria and login into a BillPassingAsyncDTO and starts
 * BatchPostIssueFromProductionAsync through an AsyncFunc, returning a message at once. The async
 * method reads the period dates and business transaction id from the criteria and loads the
 * matching open documents. It builds one MMHeadDTO per document from its consumption lines, then
 * calls Save on each and sends a mail. The Completed handlers write the outcome of an async run to
 * the log.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Collections;


using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;


using Evrenia.AdminDAL.DTO.BIZTransactionType;


using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Stock;
using TalraVia.CustomCode.Stock;
using Evrenia.MMBLL.Stock;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Item;
using AsyncFunc;


namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL: IMMHeadBLL
    {
        /// <summary>
        /// Returns an empty string when every detail line has enough good stock, otherwise one
        /// message per failing line joined together; it reports problems through the return value
        /// instead of throwing. Each detail line runs its own ledger query keyed on the login's
        /// work OU, the header's FromStoreId and the line's SKU and item.
        /// </summary>
        string ValidationBeforePhysicalStockAdjustment(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            string Error = "";
            string Hql = "";
            ICommonFunctionFrameDAL CommonFrameDAL = null;
            try
            {
                CommonFrameDAL = new CommonFunctionFrameDAL();
                
                // An empty MMDetailArray skips the loop and returns an empty string.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    // Each sum nets the ledger: StockPostType 0 adds the quantity and 1 subtracts
                    // it, and the where clause leaves out all other types. For example, receipts
                    // of 10 and 4 and one issue of 6 give a net good quantity of 8. The trailing
                    // line break keeps the group by clause, appended later, apart from the last
                    // condition.
                    Hql = @"Select 
                    sum(case when a.StockPostType=0 then a.GoodQuantity else case when a.StockPostType=1 then -1*a.GoodQuantity end end) as StockLedgerGoodQuantity,
                    sum(case when a.StockPostType=0 then a.RejectedQuantity else case when a.StockPostType=1 then -1*a.RejectedQuantity end end) as StockLedgerRejectedQuantity,
                    sum(case when a.StockPostType=0 then a.ReworkQuantity else case when a.StockPostType=1 then -1*a.ReworkQuantity end end) as StockLedgerReworkQuantity,
                    sum(case when a.StockPostType=0 then a.OtherQuantity else case when a.StockPostType=1 then -1*a.OtherQuantity end end) as StockLedgerOtherQuantity,
                    a.Item.Id as ItemId,
                    a.Item.Code as ItemCode, 
                    a.SKU.Id as SKUId,
                    a.SKU.Code as SKUCode,
                    a.SKU.Name as SKUName,
                    a.Store.Id as StoreId,
                    a.OU.Id as OUId
                from StockLedger a 
                where  a.OU.Id=:ouid
                and a.Item.Id=:itemid
                and a.SKU.Id=:skuid
                and a.Store.Id=:storeid
                and a.StockPostType in( 0,1) " + "\r\n";

                    // Names and values pair up by position, so "ouid" goes with WorkOUId,
                    // "storeid" with FromStoreId, "skuid" with the line's SKUId and "itemid" with
                    // its ItemId; reordering one array without the other binds the wrong values.
                    string[] ParamList = { "ouid", "storeid", "skuid", "itemid" };
                    object[] ParamValues = { LoginDTO.WorkOUId, MMHeadDTO.FromStoreId, MMHeadDTO.MMDetailArray[i].SKUId, MMHeadDTO.MMDetailArray[i].ItemId };
                    // The group by is appended only after the named parameters are handled, so it
                    // always ends the statement.
                    Hql = CommonFrameDAL.ChangedByNamedParam(Hql, ParamList, ParamValues);
                    Hql += "group by  a.Item.Id, a.Item.Code , a.SKU.Id,a.Store.Id , a.OU.Id,a.SKU.Code,a.SKU.Name";



                    // The where clause fixes the item, SKU, store and OU ids that lead the
                    // grouping, so at most one row is expected and only row 0 is read.
                    IList<StockLedgerDTO> StockledgerGoodQuantity = GenericDal.GetDistinctFieldsFromEachTableQuerySameSession<StockLedgerDTO>(Hql, LoginDTO);
                    if (StockledgerGoodQuantity.Count > 0)
                    {
                        // Only good quantity is compared. For example, a ledger balance of 8
                        // against a requested 10 gives -2 and adds a message, while a request of
                        // exactly 8 passes. Rework, rejected and other quantities appear in the
                        // message only, as absolute values.
                        if ((StockledgerGoodQuantity[0].StockLedgerGoodQuantity - MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity) < 0)
                        {
                            Error = Error + "Please check stockledger for the item :" + StockledgerGoodQuantity[0].ItemCode + "  and SKU: " + StockledgerGoodQuantity[0].SKUName + " and goodquantity is " + Math.Abs(StockledgerGoodQuantity[0].StockLedgerGoodQuantity) + " and reworkquantity is " + Math.Abs(StockledgerGoodQuantity[0].StockLedgerReworkQuantity) + " and rejectedquantity is " + Math.Abs(StockledgerGoodQuantity[0].StockLedgerRejectedQuantity) + "and other quantity is  " + Math.Abs(StockledgerGoodQuantity[0].StockLedgerOtherQuantity) + "\r\n";

                        }
                    }
                    else
                    {
                        // No ledger rows exist for this combination, so no codes were loaded and
                        // the message falls back to the raw ids of item, SKU, store and OU.
                        Error = Error + "Please check stockledger for the item :" + MMHeadDTO.MMDetailArray[i].ItemId + "  and SKU: " + MMHeadDTO.MMDetailArray[i].SKUId + " and Store: " + MMHeadDTO.FromStoreId + "  and OU: " + LoginDTO.WorkOUId;
                    }



                }




                return Error;
            }
            catch (System.Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // The return value is taken before this block runs, so clearing Error here does
                // not affect what the caller receives.
                Error = null;
                Hql = null;
                CommonFrameDAL = null;

            }
        }
        /// <summary>
        /// This function is used to apply filters to the query
        /// </summary>
        /// <param name="Hql">Query</param>
        /// <param name="CriteriaDTO">Filters</param>
        /// <param name="LoginDTO">Session Information</param>
        /// <returns>Filtered query</returns>
        public string ApplyGetMismatchFromPhysicalStock(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFrameDAL = null;
            try
            {
                CommonFrameDAL = new CommonFunctionFrameDAL();


                // With null criteria the query comes back unchanged.
                if (CriteriaDTO != null)
                {
                    // Maps the criteria field StoreId to the column c.storeid, so the query passed
                    // in must give the table holding storeid the alias c.
                    string[,] ReportSpecificFields = {
                                               {"StoreId","c.storeid"}

                                           };
                    Hql = CommonFrameDAL.ApplyCriteria(Hql, ReportSpecificFields, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFrameDAL = null;
            }

        }
        /// <summary>
        /// This method is used to log the result of Asynch MMhead function
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">event arguments</param>
        void getresultGenerateMMSTOCK_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {

                // Error is checked first, so a run that both failed and was cancelled is logged as
                // an error.
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Error, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info, null);
                }
                else
                {
                    LoggingDTO.Write("MMhead  Finsihed>>", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info, null);
                }
            }
            catch (Exception Ex)
            {
                // A failure while logging is itself logged at Info level and then rethrown.
                LoggingDTO.Write(Ex.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info, null);

                throw Ex;
            }

            finally
            {
                LoggingDTO = null;
            }

        }

        /// <summary>
        /// This method is used to initiate the async bulk issue posting process 
        /// </summary>
        /// <param name="CriteriaDTO">filters</param>
        /// <param name="LoginDTO">session</param>
        /// <returns>Success Message</returns>
        public string BatchPostIssueFromProduction( CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // The Completed handler is attached before InvokeAsync is called, so it is in
                // place when the background run finishes.
                AsyncFunc<BillPassingAsyncDTO, bool> GenerateAsynch = new AsyncFunc<BillPassingAsyncDTO, bool>(BatchPostIssueFromProductionAsync);
                GenerateAsynch.Completed += BatchPostIssueFromProductionAsync_Completed;
                LoggingDTO.Write("Calling MMHead Save Event Asynchronously", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info, null);
                BillPassingAsyncDTO BillPassingAsyncDTO = new BillPassingAsyncDTO();
                BillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                BillPassingAsyncDTO.LoginDTO = LoginDTO;
                 GenerateAsynch.InvokeAsync(BillPassingAsyncDTO);
                LoggingDTO.Write("Called MMhead Save Asynchronously", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info, null);
                // This message only confirms that the job was started. Whether posting succeeded
                // is reported later by mail from the async method and by the Completed handler's
                // log entry.
                return "Bulk Issue for Consumption will posted shortly.Please check mail for confirmation.";
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }

        }

        /// <summary>
        /// This method is used to post the bulk issues Asynchronousely
        /// </summary>
        /// <param name="BillPassingAsyncDTO">filters and session</param>
        /// <returns>True when completed</returns>
        public  bool BatchPostIssueFromProductionAsync(BillPassingAsyncDTO BillPassingAsyncDTO)
        {
            // Runs on the AsyncFunc worker. Each failure, including missing criteria, no documents
            // and no issue transaction type, goes to the catch block, which rolls back the DAL if
            // one exists, sends a failure mail and rethrows.
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();          
            IGenericLazyLoadingFrameDAL DAL = null;
            LoginDTO LoginDTO = new LoginDTO();
            IMMHeadDAL HeadDal = new MMHeadDAL();
            try
            {
                string FromDate = "";
                string ToDate = "";

                // -1 marks that no biztransactionid criterion was found; the check after the loop
                // rejects the run in that case.
                int MMBIZTrType = -1;
                CriteriaDTO CriteriaDTO = new CriteriaDTO();


                // LoginDTOtmp and LoginDTO both end up referring to the login carried in
                // BillPassingAsyncDTO, because the newly created instances are replaced straight
                // away. LoginDTO is kept for the failure mail in the catch block.
                LoginDTO LoginDTOtmp = new LoginDTO();
                LoginDTOtmp = BillPassingAsyncDTO.LoginDTO;
                CriteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
                LoginDTO = BillPassingAsyncDTO.LoginDTO;
                


              


                if (CriteriaDTO != null)
                {
                    // Field names are matched case-insensitively through ToLower, and a later
                    // matching criterion overwrites an earlier one. Date values arrive as epoch
                    // numbers and are turned into yyyy/MM/dd text for the query string. A value
                    // that is not numeric makes Convert throw, which leads to the failure mail.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                FromDate = CommonDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                ToDate = CommonDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionid")
                            {
                                MMBIZTrType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                if (MMBIZTrType == -1)
                {
                    throw new MethodNotAllowedException("Consumption biztransaction cannot be none.");
                }

                // The DAL is created only after the criteria pass the check. That is why the catch
                // block tests it for null before calling Rollback.
                DAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTOtmp, false, false);

                List<MMHeadDTO> MMHeadList = new List<MMHeadDTO>();


                // Plain table SQL: it picks documents in the work OU with DOCUMENTSTATUS 0 whose
                // transaction type belongs to the requested business transaction and whose date
                // lies between FromDate and ToDate, both ends included. The aliases fill the Id,
                // number and date of MMHeadPicklistDTO.
                string Hql = "select a.DOCUMENTID as Id,a.DOCUMENTNUMBER as MMHeadPicklistNumber,a.DOCUMENTDATE as MMHeadPicklistDate from TMMHEAD a,MBIZTRANSACTIONTYPE b where b.BIZTRANSACTIONTYPEID=a.BIZTRANSACTIONTYPEID and a.OUID="+LoginDTOtmp.WorkOUId+" and b.BIZTRANSACTIONID=" + MMBIZTrType +" and a.DOCUMENTSTATUS=0 and a.DOCUMENTDATE>='"+FromDate+"' and a.DOCUMENTDATE<='"+ToDate+"'";

                IList<MMHeadPicklistDTO> MMHeadPicklistDTOList = DAL.ExceuteSelectQuery<MMHeadPicklistDTO>(Hql, LoginDTOtmp);
                if (MMHeadPicklistDTOList.Count > 0)
                {
                    // Looks up issue transaction types for the work OU and period. Only the first
                    // row's store and type id are used for every generated document.
                    string BIZTrSQL = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId,FIXEDACCOUNTID as FixedAccountId,STOREID as StoreId from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID=-1799999917  and OUID=" + LoginDTOtmp.WorkOUId + " and PERIODID=" + LoginDTOtmp.WorkPeriodId;
                    IList<BIZTransactionTypeDTO> BIZTransactionTypeDTOList = DAL.ExceuteSelectQuery<BIZTransactionTypeDTO>(BIZTrSQL, LoginDTOtmp);
                    // Commits once both lookups have run, before any document is built or saved.
                    DAL.Commit();

                    if (BIZTransactionTypeDTOList.Count > 0)
                    {
                        for (int i = 0; i < MMHeadPicklistDTOList.Count; i++)
                        {
                            // A document whose consumption lines come back empty is skipped
                            // without any message.
                            IList<MMDetailDTO> MMDetailDTOList = HeadDal.GetMMForConsumptionBOM(MMHeadPicklistDTOList[i].Id, LoginDTOtmp);

                            if (MMDetailDTOList.Count > 0)
                            {
                                MMHeadDTO MMHeadDTO = new MMHeadDTO();
                                // The issue is both recorded in and drawn from the store of the
                                // chosen transaction type.
                                MMHeadDTO.StoreId = BIZTransactionTypeDTOList[0].StoreId;
                                MMHeadDTO.OUId = LoginDTOtmp.WorkOUId;
                                MMHeadDTO.MMHeadPeriodId = LoginDTOtmp.WorkPeriodId;
                                MMHeadDTO.FromStoreId = BIZTransactionTypeDTOList[0].StoreId;
                                MMHeadDTO.BizTransactionTypeId = BIZTransactionTypeDTOList[0].BIZTransactionTypeId;
                                MMHeadDTO.MMHeadNumber = "";
                                MMHeadDTO.InchargeId = LoginDTOtmp.UserId;
                                MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = -1799999917;
                                // All three dates copy the source document's date. The original,
                                // reference and production ids all point to the source document,
                                // and the reference number repeats its number, which links each
                                // issue back to its source.
                                MMHeadDTO.MMHeadDate = MMHeadPicklistDTOList[i].MMHeadPicklistDate;
                                
                                MMHeadDTO.MMHeadReferenceDate = MMHeadPicklistDTOList[i].MMHeadPicklistDate;
                                MMHeadDTO.MMHeadPartyReferenceDate = MMHeadPicklistDTOList[i].MMHeadPicklistDate;
                                MMHeadDTO.OriginalDocumentId= MMHeadPicklistDTOList[i].Id;
                                // A fresh Guid is generated for each generated document.
                                MMHeadDTO.GuId = Convert.ToString(Guid.NewGuid());
                                MMHeadDTO.ReferenceDocumentId = MMHeadPicklistDTOList[i].Id;
                                MMHeadDTO.StoreProductionId = MMHeadPicklistDTOList[i].Id;
                                MMHeadDTO.MMHeadPartyReferenceNumber = "";
                                MMHeadDTO.MMHeadReferenceNumber = MMHeadPicklistDTOList[i].MMHeadPicklistNumber;
                                decimal TotalQuantity;
                                TotalQuantity = 0;
                                // Good, actual and transaction quantities of each line are all set
                                // from its transaction actual quantity, and that quantity is added
                                // to the total. For example, lines of 2.5 and 4 give a header
                                // total of 6.5. The sum is kept in decimal and converted to double
                                // once at the end.
                                for (int j = 0; j < MMDetailDTOList.Count; j++)
                                {
                                    MMDetailDTOList[j].MMDetailGoodQuantity = MMDetailDTOList[j].MMDetailTransactionActualQuantity;
                                    MMDetailDTOList[j].MMDetailActualQuantity = MMDetailDTOList[j].MMDetailTransactionActualQuantity;
                                    MMDetailDTOList[j].ItemDescription = MMDetailDTOList[j].ItemName;
                                    MMDetailDTOList[j].MMDetailProductDescription =  MMDetailDTOList[j].ItemName;
                                    MMDetailDTOList[j].MMDetailTransactionQuantity = MMDetailDTOList[j].MMDetailTransactionActualQuantity;
                                    TotalQuantity =TotalQuantity + Convert.ToDecimal(MMDetailDTOList[j].MMDetailTransactionActualQuantity);
                                }

                                MMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(TotalQuantity);
                                MMHeadDTO.MMDetailArray = MMDetailDTOList;
                                MMHeadList.Add(MMHeadDTO);
                            }
                        }
                    }
                    else
                    {
                        throw new MethodNotAllowedException("Please create biztransactiontype for Issue and proceed.");
                    }
                }
                else
                {
                    // Finding no documents is treated as a failure, so it produces the failure
                    // mail rather than a quiet return.
                    throw new MethodNotAllowedException("No Documents Found to process.No need to run batch posting.");
                }

                // Every header is built before the first Save, so a failure while building stops
                // the run before any document is saved.
                if (MMHeadList.Count > 0)
                {
                    for (int i = 0; i < MMHeadList.Count; i++)
                    {
                        Save(MMHeadList[i], LoginDTOtmp, null, false,-1,0);                        
                    }

                    // A single success mail is sent once all documents are saved.
                    CommonDAL.GenerateMail(LoginDTOtmp, "Document Generated>>", -1399999510, null, "", "", "");
                  

                   
                }

           
                return true;
            }
            catch (Exception Ex)
            {
                if (DAL != null)
                {
                    DAL.Rollback();
                }
                // The mail goes to the same login the batch ran under. The exception is then
                // rethrown to the async runner.
                GenerateMail(LoginDTO, "MMhead Generation failed to complete failed to complete", -1399999705, Ex);
                throw Ex;
            }

            finally
            {
                CommonDAL = null;
                DAL = null;
                LoginDTO = null;
            }
        }


        /// <summary>
        /// This method is used to log the result of the async posting 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">argument</param>
        void BatchPostIssueFromProductionAsync_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {

                // Same order as the other handler: an error is logged at Error level, and
                // cancellation or success at Info level.
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Error, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info, null);
                }
                else
                {
                    LoggingDTO.Write("MMhead  Finsihed>>", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info, null);
                }
            }
            catch (Exception Ex)
            {
                LoggingDTO.Write(Ex.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info, null);

                throw Ex;
            }

            finally
            {
                LoggingDTO = null;
            }

        }

    }
}
