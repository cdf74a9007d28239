/*
 * Turns stock movements of an organization unit into accounting vouchers. Two stored procedures
 * fill a session temp table, its rows are grouped by reference number, and each group becomes one
 * voucher saved through VoucherBLL. The public Post, Delete and Repost methods read the period
 * dates and the cost category from criteria, validate them, and hand a StockToAcccountPostDTO to a
 * private worker run through AsyncFunc, whose Completed handlers only log. Delete removes the
 * vouchers stamped with posted-from type 3 in the period, the same type that Post puts on what it
 * creates, so Post runs the delete worker synchronously first and Repost and the scheduler run
 * delete and then post in that order. A transaction-wise variant does the same for one document
 * inside the caller's session and throws instead of mailing.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using static Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.StockToAccount;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AccountsBLL.Voucher;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Criteria;
using AsyncFunc;

namespace Evrenia.MMBLL.StockToVoucher
{
    /// <summary>
    /// Declares no fields. Every method creates its own DAL and BLL objects, so calls share state
    /// only through the LoginDTO instance they are given and through the database.
    /// </summary>
    public class StockToVoucherLL : IStockToVoucherLL
    {
        #region "User Methods"
        #region "StockToAccountPost"
        #region "StockToAccountPost"
        /// <summary>
        /// stock To Account Post
        /// </summary>
        /// <param name="CriteriaDTO"> criteria DTO</param>
        /// <param name="LoginDTO">Login</param>
        /// <returns></returns>
        public bool StockToAccountPost(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // Create DAL Interface
            ICommonFunctionFrameDAL CommonLLObj = new CommonFunctionFrameDAL();
            // LogObj writes only the debug lines around queuing; the worker's outcome is logged
            // later by the Completed handler.
            LoggingDTO LogObj = new LoggingDTO();
            try
            {

                // These dates are formatted only to test that they are present. The worker
                // re-reads the criteria itself, so these strings never reach SQL.
                String periodfromdate = "";
                string periodtodate = "";
                int CostCategoryId = -1;
                //-----------------------CRITERIA SECTION---------------------
                if (CriteriaDTO != null)
                {
                    // Scans every attribute of every section. Names are compared after ToLower, so
                    // "PeriodFromDate" and "periodfromdate" both match, and when a name repeats,
                    // the last occurrence wins.
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                // FieldValue goes through Convert.ToInt64 and FromEpoch. A value
                                // that cannot be converted throws here, on the caller's thread,
                                // before anything is queued.
                                periodfromdate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                    "yyyy/MM/dd");
                            }

                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                periodtodate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                  "yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "costcategoryid")
                            {
                                // Convert.ToInt32 throws for a non-numeric value, so a malformed
                                // cost category also fails synchronously.
                                CostCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                else
                {
                    // A null CriteriaDTO fails here on the caller's thread, so the caller gets the
                    // exception directly rather than through the Completed handler.
                    throw new NotFoundException("Criteria must be supplied");
                }


                // An empty string can only mean that the matching attribute was never found,
                // because a formatted date is never empty.
                if ((periodfromdate == "") || (periodtodate == ""))
                {
                    throw new NotFoundException("PeriodFromdate and PeriodToDate must be supplied..");
                }
                // -1 means no costcategoryid entry was found. Delete does not require it.
                if (CostCategoryId == -1)
                {
                    throw new NotFoundException("Select Cost Category also.");
                }

                // The DTO carries the criteria and the same LoginDTO instance to the worker
                // thread. The worker sets IsValidationRequired to 1 on that instance, so the
                // caller's object changes as well.
                StockToAcccountPostDTO StockToAcccountPostobj = new StockToAcccountPostDTO();
                StockToAcccountPostobj.CriteriaDTO = CriteriaDTO;
                StockToAcccountPostobj.LoginDTO = LoginDTO;
                // With ISDeleteDuringPost 0 the delete worker sends no event and no mail of its
                // own; it does so only when the flag is 1. The post step is then the only source
                // of mail for this request.
                StockToAcccountPostobj.ISDeleteDuringPost = 0;

                // Delete the earlier stock vouchers of the period before posting
                StockToAccountDeleteAsynch(StockToAcccountPostobj);

                //Invoke Thread
                AsyncFunc<StockToAcccountPostDTO, bool> getresultAsync = new AsyncFunc<StockToAcccountPostDTO, bool>(StockToAccountPostAsynch);

                // Here the Complete Event of Asynccall back is filled in
                getresultAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultStockToAccountPost_Completed);

                // By this point the delete worker has already run and committed on the calling
                // thread. If it threw, control went to the catch below and the post was never
                // queued.
                LogObj.Write("Calling Stock to Account Post Event Asynchronously", LogLevel.DebugLevel5, null);

                // Calling Asynchronus Method with input paramter
                getresultAsync.InvokeAsync(StockToAcccountPostobj);

                LogObj.Write("Called Stock to Account Post Event Event Asynchronously", LogLevel.DebugLevel5, null);

                // A return of true means only that the post was queued. Its outcome shows up later
                // in the Completed handler's log and in the event trigger and mail sent by the
                // worker.
                return true;
            }
            catch (Exception Ex)
            {
                // Validation errors and failures of the synchronous delete reach the caller
                // through this rethrow.
                throw Ex;
            }
            finally
            {
                // Dispose the Dal Obj
                CommonLLObj = null;
                LogObj = null;

            }

        }



        /// <summary>
        /// StockToAccountPostAsynch Process
        /// </summary>
        /// <param name="StockToAcccountPostDTO"> StockToAcccount Post DTO</param>
        /// <returns></returns>
        private bool StockToAccountPostAsynch(StockToAcccountPostDTO StockToAcccountPostDTO)
        {
            // Create DAL Interface
            ICommonFunctionFrameDAL CommonLLObj = new CommonFunctionFrameDAL();
            // generic stays null until validation passes. The catch block uses that to decide
            // whether there is a session to roll back.
            IGenericLazyLoadingFrameDAL generic = null;
            // This placeholder is replaced by the DTO's LoginDTO as soon as the try block starts.
            LoginDTO LoginDTO = new LoginDTO();
            // Log Start Time
            DateTime StartTime = DateTime.Now;
            // Dates are formatted as dd-MMM-yyyy here, unlike the yyyy/MM/dd used by the public
            // methods and the delete worker. These strings are substituted into the procedure
            // calls and copied into the event record.
            String periodfromdate = "";
            string periodtodate = "";
            string sql = "";
            // The -1 sentinel is checked below. After that the value is stamped on every cost
            // center allocation and used to look up the category name for the event record.
            int CostCategoryId = -1;
            try
            {
                // Invoke BLL
                IVoucherBLL VoucherBLLObj = new VoucherBLL();

                CriteriaDTO CriteriaDTO = StockToAcccountPostDTO.CriteriaDTO;
                LoginDTO = StockToAcccountPostDTO.LoginDTO;
                // IsValidationRequired is set on the shared LoginDTO before SaveVoucher receives
                // it, so every voucher saved in this run sees the value 1.
                LoginDTO.IsValidationRequired = 1;
                //-----------------------CRITERIA SECTION---------------------
                if (CriteriaDTO != null)
                {
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                periodfromdate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                    "dd-MMM-yyyy");
                            }

                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                periodtodate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                  "dd-MMM-yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "costcategoryid")
                            {
                                CostCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue);
                            }

                        }
                    }
                }
                else
                {
                    throw new NotFoundException("Criteria must be supplied");
                }

                // These checks are repeated here because Repost and the scheduler call this worker
                // without going through the public method's checks.
                if ((periodfromdate == "") || (periodtodate == ""))
                {
                    throw new NotFoundException("PeriodFromdate and PeriodToDate must be supplied..");
                }
                if (CostCategoryId == -1)
                {
                    throw new NotFoundException("Select Cost Category also.");
                }

                // All the temp-table work below goes through this one DAL object. A SQL Server
                // #table exists only in the connection that created it, so the create, the fill
                // and the select must share this session.
                generic = new GenericNhibernateLazyLoadingFrameDAL(StockToAcccountPostDTO.LoginDTO,false,false);
                // Get the OU Based on the OUId
                OrganizationUnit OrganizationUnitobj = generic.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO, null);
                //Start of transaction created for the purpose of changing NHibernate transaction into SQL transaction
                // so that the long running process may not consume huge nhibernate session resource
                sql = @"
             IF OBJECT_ID('tempdb.dbo.#TEMPSTOCKTOPOSITION', 'U') IS NOT NULL   DROP TABLE #TEMPSTOCKTOPOSITION ;
            CREATE TABLE #TEMPSTOCKTOPOSITION
            (
            NUMBER BIGINT  ,
            STOCKACCOUNTBIZTRANSACTIONTYPEID INT,
            REFERENCENUMBER VARCHAR(200),
            REFERENCEDATE DATETIME,
            DETAILTYPE INT,
            INVALUE NUMERIC(18,4),
            OUTVALUE NUMERIC(18,4),
            ACCOUNTID INT,
            ACCOUNTCODE VARCHAR(200),
            ACCOUNTNAME VARCHAR(2000),
            COSTCENTERID INT,
            BIZDIMENSIONVALUESETID INT,
            VOUCHERAMOUNT NUMERIC(18,4),
            OBJECTHEADERID      INT,
            OBJECTHEADERTYPEID  INT,
            NARRATION TEXT,
            DETAILNARRATION TEXT
            )";
                // Any #TEMPSTOCKTOPOSITION left on the connection is dropped first, so each run
                // starts from an empty table. INSERT ... EXEC maps columns by position, so the
                // column order here must match what both procedures return.
                generic.ExceuteQuery(sql, LoginDTO, null);

                // Both procedures append to the same temp table, so regular and transfer rows end
                // up in one set. Here objecttypeid and objectid are -1, while the transaction-wise
                // method passes a fixed type, a document id and an open date range.
                sql = @"  insert into #TEMPSTOCKTOPOSITION EXEC  PROCSTOCKTOACCOUNTPOST          :ouid,':periodfromdate',':periodtodate',:objecttypeid,:objectid; 
                insert into #TEMPSTOCKTOPOSITION EXEC  PROCSTOCKTOACCOUNTPOST_TRANSFER :ouid,':periodfromdate',':periodtodate',:objecttypeid,:objectid;";
                // Names and values pair up by index. The date placeholders sit inside single
                // quotes in the SQL text, while the OU and object placeholders do not.
                string[] strArray = { "periodfromdate", "periodtodate", "ouid" ,"objecttypeid","objectid" };
                object[] strValue = { periodfromdate, periodtodate, StockToAcccountPostDTO.LoginDTO.WorkOUId,-1,-1 };
                sql = CommonLLObj.ChangedByNamedParam(sql, strArray, strValue);
                // The procedures run only after ChangedByNamedParam has replaced every named
                // placeholder in the text.
                generic.ExceuteQuery(sql, LoginDTO, null);


                //Data From SP, Which is stored in a temporary table for performance.

                string sqlMessageData = @"select
                a.NUMBER as Number,
                a.STOCKACCOUNTBIZTRANSACTIONTYPEID as StockAccountBiztransactionTypeId ,
                a.REFERENCENUMBER as ReferenceNumber ,
                a.REFERENCEDATE as ReferenceDate ,
                a.DETAILTYPE as DetailType ,
                a.INVALUE as InValue ,
                a.OUTVALUE as OutValue ,
                a.ACCOUNTID as AccountId ,
                a.ACCOUNTCODE as AccountCode ,
                a.ACCOUNTNAME as AccountName ,
                a.COSTCENTERID as CostCenterId ,
                a.VOUCHERAMOUNT as VoucherAmount ,
                a.BIZDIMENSIONVALUESETID as BizDimensionSetId,
                a.OBJECTHEADERID       as ObjectHeaderId,    
                a.OBJECTHEADERTYPEID   as ObjectHeaderTypeId,    
                a.NARRATION as Narration,
                A.DETAILNARRATION AS DetailNarration,
                B.V1 AS  L1Id,
                B.V2 AS  L2Id,
                B.V3 AS  L3Id,
                B.V4 AS  L4Id,
                B.V5 AS  L5Id
                from

                #TEMPSTOCKTOPOSITION  a, MBIZDIMENSIONVALUESET B
                WHERE 1=1
                AND A.BIZDIMENSIONVALUESETID=B.BIZDIMENSIONVALUESETID  
";
                //END Data From SP, Which is stored in a temporary table for performance.

                List<StockToAccountDTO> StockAccountTransactionDTO;

                // The inner join with MBIZDIMENSIONVALUESET on BIZDIMENSIONVALUESETID drops any
                // stock row whose set id is NULL or has no match, so such a row produces no
                // voucher line. V1 to V5 come back as L1Id to L5Id.
                StockAccountTransactionDTO = generic.ExceuteSelectQuerySameSession<StockToAccountDTO>(sqlMessageData, LoginDTO, -1, -1, null);

                //---------------------------------------------GROUP DATA ON REFERENCE NUMBER LEVEL FOR VOUCHER POSTING-------------------------


                List<StockToAccountDTO> TempStockToAccountDTO = (from Current in StockAccountTransactionDTO
                                                                 group Current by new
                                                                 {
                                                                     // Grouping on the lower-cased reference number keeps
                                                                     // one representative row per reference regardless of
                                                                     // case. For example, rows "A1", "a1" and "B2" give
                                                                     // two groups.
                                                                     ReferenceNumber = Current.ReferenceNumber.ToLower()
                                                                 }
                                                         into StockRecords
                                                                 select StockRecords.First()).ToList();

                List<VoucherDTO> TempVoucherDTO = new List<VoucherDTO>();

                for (int i = 0; i < TempStockToAccountDTO.Count; i++)
                {
                    List<StockToAccountDTO> FilterTempStockToAccountDTO = StockAccountTransactionDTO.FindAll(DTO => DTO.ReferenceNumber.ToLower() ==
                        TempStockToAccountDTO[i].ReferenceNumber.ToLower());
                    if (FilterTempStockToAccountDTO.Count > 0)
                    {
                        //preparing voucher array for each transaction for REFERENCE NUMBER LEVEL POSTING
                        VoucherDTO VoucherArray = new VoucherDTO();
                        VoucherArray.VoucherId = 0;
                        VoucherArray.OrganizationUnitId = LoginDTO.WorkOUId;
                        VoucherArray.PeriodId = LoginDTO.WorkPeriodId;

                        // All header values come from the group's first row. If rows with the same
                        // reference differ in transaction type, date, amount or narration, only
                        // the first row's values reach the header.
                        VoucherArray.BizTransactionTypeId = FilterTempStockToAccountDTO[0].StockAccountBiztransactionTypeId;
                        VoucherArray.VoucherVoucherNumber = "Stock To Account Posting";
                        // Formatting the date as dd-MMM-yyyy and converting it back drops the time
                        // of day, leaving midnight of the reference date. That is also what the
                        // delete worker's date comparison needs to match.
                        VoucherArray.VoucherVoucherDate = Convert.ToDateTime(FilterTempStockToAccountDTO[0].ReferenceDate.ToString("dd-MMM-yyyy"));
                        VoucherArray.VoucherVoucherFCAmount = Convert.ToDouble(FilterTempStockToAccountDTO[0].VoucherAmount);
                        VoucherArray.VoucherVoucherAmount = Convert.ToDouble(FilterTempStockToAccountDTO[0].VoucherAmount);
                        // The currency comes from the OU loaded before the temp-table work. It is
                        // used on the header and on every detail line, with a conversion factor of
                        // 1, so the FC and base amounts are equal.
                        VoucherArray.CurrencyId = OrganizationUnitobj.Currency.Id;
                        VoucherArray.VoucherConversionFactor = 1;
                        VoucherArray.VoucherVoucherFCAmount = Convert.ToDouble(FilterTempStockToAccountDTO[0].VoucherAmount);
                        VoucherArray.VoucherReferenceNumber = FilterTempStockToAccountDTO[0].ReferenceNumber;

                        VoucherArray.VoucherReferenceDate = Convert.ToDateTime(FilterTempStockToAccountDTO[0].ReferenceDate.ToString("dd-MMM-yyyy"));
                        // Voucher no need in stock to account posting as there is no debit \ Credit Accounts 
                        VoucherArray.MainAccountId = -1;
                        // With no main or sub account on the header, the detail lines carry all
                        // the accounts.
                        VoucherArray.SubAccountId = -1;

                        //End Of No Need of Debit and Credit Account

                        VoucherArray.VoucherNarration = FilterTempStockToAccountDTO[0].Narration;
                        VoucherArray.VoucherIsReverse = 0;
                        VoucherArray.VoucherValidTillDate = Convert.ToDateTime("9999-12-31 00:00:00.000");
                        VoucherArray.VoucherCounterOperationId = -1;
                        VoucherArray.VoucherIsAccountPost = 0;
                        VoucherArray.ParameterSetId = -1;
                        VoucherArray.VoucherMaxCreditAccountId = -1;
                        VoucherArray.VoucherMaxDebitAccountId = -1;
                        VoucherArray.VoucherStatus = 1;
                        // VoucherPostedFromType 3 is the value the delete queries filter on
                        // (postedfromtype=3), so a later delete over this period finds and removes
                        // every voucher built here. VoucherPostedFromId takes the first row's
                        // ObjectHeaderId.
                        VoucherArray.VoucherPostedFromType = 3;
                        VoucherArray.VoucherPostedFromId = FilterTempStockToAccountDTO[0].ObjectHeaderId;
                        VoucherArray.PostedBizTransactionTypeId = FilterTempStockToAccountDTO[0].StockAccountBiztransactionTypeId;

                        //preparing voucherdetail array for each transaction for REFERENCE NUMBER LEVEL POSTING
                        List<VoucherDetailDTO> TempVoucherDetailDTO = new List<VoucherDetailDTO>();
                        // Line numbering restarts at 1 for each voucher. Convert.ToInt16 throws
                        // OverflowException once a single reference has more than 32767 rows.
                        int lineSlno = 0;
                        for (int j = 0; j < FilterTempStockToAccountDTO.Count; j++)
                        {
                            VoucherDetailDTO TempVoucherDetail = new VoucherDetailDTO();
                            lineSlno = lineSlno + 1;
                            TempVoucherDetail.VoucherDetailId = 0;
                            TempVoucherDetail.VoucherId = 0;
                            TempVoucherDetail.VoucherDetailSlno = Convert.ToInt16(lineSlno);
                            TempVoucherDetail.VoucherAccountId = FilterTempStockToAccountDTO[j].AccountId;
                            TempVoucherDetail.VoucherAccountCode = FilterTempStockToAccountDTO[j].AccountCode;
                            TempVoucherDetail.SubAccountId = -1;
                            // With a conversion factor of 1, the FC and base amounts on each line
                            // are both the row's VoucherAmount.
                            TempVoucherDetail.VoucherDetailAmountFC = Convert.ToDouble(FilterTempStockToAccountDTO[j].VoucherAmount);
                            TempVoucherDetail.CurrencyId = OrganizationUnitobj.Currency.Id;
                            TempVoucherDetail.VoucherDetailCurrencyConversion = 1;
                            TempVoucherDetail.VoucherDetailAmount = Convert.ToDouble(FilterTempStockToAccountDTO[j].VoucherAmount);
                            TempVoucherDetail.InterOUId = LoginDTO.WorkOUId;
                            TempVoucherDetail.InterAccountId = -1;
                            TempVoucherDetail.InterSubAccountId = -1;
                            TempVoucherDetail.InterVoucherId = -1;
                            TempVoucherDetail.ParameterSetId = -1;
                            TempVoucherDetail.VoucherDetailVoucherLineNarration = FilterTempStockToAccountDTO[j].DetailNarration;
                            // Convert.ToByte accepts DetailType only from 0 to 255; any other
                            // value throws OverflowException and fails the whole run through the
                            // outer catch.
                            TempVoucherDetail.VoucherDetailDetailType = Convert.ToByte(FilterTempStockToAccountDTO[j].DetailType);
                            TempVoucherDetail.CostCenterId = FilterTempStockToAccountDTO[j].CostCenterId;
                            TempVoucherDetail.L1Id = FilterTempStockToAccountDTO[j].L1Id;
                            TempVoucherDetail.L2Id = FilterTempStockToAccountDTO[j].L2Id;
                            TempVoucherDetail.L3Id = FilterTempStockToAccountDTO[j].L3Id;
                            TempVoucherDetail.L4Id = FilterTempStockToAccountDTO[j].L4Id;
                            TempVoucherDetail.L5Id = FilterTempStockToAccountDTO[j].L5Id;

                            //preparing Cost center  array for each transaction for REFERENCE NUMBER LEVEL POSTING
                            List<VoucherCostCenterDTO> TempVoucherCostCenter = new List<VoucherCostCenterDTO>();
                            // A CostCenterId of -1 leaves the line with an empty allocation list.
                            // Otherwise the line gets one allocation under the requested cost
                            // category for the full line amount, so a line of 250.5 on cost center
                            // 7 gets a single allocation of 250.5.
                            if (FilterTempStockToAccountDTO[j].CostCenterId != -1)
                            {
                                VoucherCostCenterDTO TempCostCenter = new VoucherCostCenterDTO();
                                TempCostCenter.VoucherCostCenterId = 0;
                                TempCostCenter.VoucherLineId = 0;
                                TempCostCenter.VoucherCostCenterCostCategorySlno = 1;
                                TempCostCenter.CostCategoryId = CostCategoryId;
                                TempCostCenter.VoucherCostCenterSlno = 1;
                                TempCostCenter.CostCenterId = FilterTempStockToAccountDTO[j].CostCenterId;
                                TempCostCenter.VoucherCostCenterAllocatedAmount = Convert.ToDouble(FilterTempStockToAccountDTO[j].VoucherAmount);
                                TempVoucherCostCenter.Add(TempCostCenter);

                            }

                            // The allocation list is assigned even when it is empty, so
                            // VoucherCostCenterArray is never null on these lines.
                            TempVoucherDetail.VoucherCostCenterArray = TempVoucherCostCenter;

                            TempVoucherDetailDTO.Add(TempVoucherDetail);
                        }

                        VoucherArray.VoucherDetailArray = TempVoucherDetailDTO;

                        TempVoucherDTO.Add(VoucherArray);


                    }
                }
                //-----------------------------------------------END OF VOUCHER GROUPING FOR REFEREENCE NUMBER----------------------------------
                //----------------Save Vouchers in Stock Account Table, Catcherd by Exception Util OF VALIDATION


                string errorMessage = "";
                // Each voucher is saved on its own. A failure only adds a line to errorMessage,
                // and the remaining vouchers are still saved. null is passed where the
                // transaction-wise method passes its caller's DAL object, and that method stops at
                // the first failure.
                for (int Count = 0; Count < TempVoucherDTO.Count; Count++)
                {
                    try
                    {
                        VoucherBLLObj.SaveVoucher(TempVoucherDTO[Count], LoginDTO, null, true, false, -1, 0, 0, 0);
                    }
                    catch (Exception e)
                    {
                        // The inner exception's message is preferred when there is one. Each
                        // failure adds one CRLF-terminated line of the form "Record not saved for
                        // <reference> because of <message>".
                        if (e.InnerException != null)
                        {
                            errorMessage = errorMessage + "Record not saved for " + TempVoucherDTO[Count].VoucherReferenceNumber + " because of " + e.InnerException.Message + "\r\n";
                        }
                        else
                        {
                            errorMessage = errorMessage + "Record not saved for " + TempVoucherDTO[Count].VoucherReferenceNumber + " because of " + e.Message + "\r\n";
                        }

                    }
                }

                // The commit ends the temp-table session. Failed vouchers have been collected in
                // errorMessage, but they do not make the run fail or roll back.
                generic.Commit();




                // this portion is for log action to be kept for event trigger 
                generic = new GenericNhibernateLazyLoadingFrameDAL(StockToAcccountPostDTO.LoginDTO,false,false);
                // A second DAL object is opened after the commit only to read the cost category's
                // name for the event record, and it is committed right after.
                CostCategory TempCostCategoryObj = generic.Get<CostCategory>(CostCategoryId, LoginDTO, null);
                StocktoJVPostDTO StocktoJVPostDtl = new StocktoJVPostDTO();
                // StartTime was taken when the worker began, so StartTime and EndTime span the
                // whole run, including all the saves.
                StocktoJVPostDtl.StartTime = StartTime.ToString("dd-MMM-yyyy HH:mm:ssss");
                StocktoJVPostDtl.EndTime = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ssss");
                StocktoJVPostDtl.FromDate = periodfromdate;
                StocktoJVPostDtl.ToDate = periodtodate;
                StocktoJVPostDtl.CostCategoryName = TempCostCategoryObj.Name;


                generic.Commit();

                // The event trigger fires whether or not any voucher failed; only the mail below
                // differs between the two cases.
                CommonLLObj.PostEventTrigger(StocktoJVPostDtl, Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting),
                        LoginDTO, -1, -1, -1);

                // To generate the Mail, If Out State Field Value is "", Means No Message
                if (errorMessage == "")
                {
                    // LoginDTO here and StockToAcccountPostDTO.LoginDTO in the other branch are
                    // the same instance. The branches differ only in subject and in whether
                    // errorMessage is sent.
                    CommonLLObj.GenerateMail(LoginDTO, "Stock To Account Post Done>>", Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting), null, "", "", "");
                }
                else
                {
                    CommonLLObj.GenerateMail(StockToAcccountPostDTO.LoginDTO, "Stock To Account Post failed to complete", Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting), null, errorMessage, "", "");
                }


                // true is returned even when some vouchers failed to save. Those failures are
                // reported only through errorMessage in the mail.
                return true;
            }
            catch (Exception Ex)
            {
                // Depending on where the failure happened, generic is the first or the second DAL
                // object. A failure before it was created, such as missing criteria, skips the
                // rollback.
                if (generic != null)
                { generic.Rollback(); }

                // The failure path builds the same event record with a fresh DAL object and mails
                // the exception. If anything in this block throws, that new exception leaves the
                // catch in place of Ex.
                StocktoJVPostDTO StocktoJVPostDtl = new StocktoJVPostDTO();
                generic = new GenericNhibernateLazyLoadingFrameDAL(StockToAcccountPostDTO.LoginDTO,false,false);
                CostCategory TempCostCategoryObj = generic.Get<CostCategory>(CostCategoryId, LoginDTO, null);
                StocktoJVPostDtl.StartTime = StartTime.ToString("dd-MMM-yyyy HH:mm:ssss");
                StocktoJVPostDtl.EndTime = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ssss");
                StocktoJVPostDtl.FromDate = periodfromdate;
                StocktoJVPostDtl.ToDate = periodtodate;
                StocktoJVPostDtl.CostCategoryName = TempCostCategoryObj.Name;
                generic.Commit();

                CommonLLObj.PostEventTrigger(StocktoJVPostDtl, Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting),
                        LoginDTO, -1, -1, -1);
                CommonLLObj.GenerateMail(StockToAcccountPostDTO.LoginDTO, "Stock To Account Post failed to complete", Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting), Ex, "", "", "");
                // The exception goes back to whoever called the worker: the AsyncFunc wrapper, or
                // the direct caller in Repost and the scheduler loop, where it ends the loop.
                throw Ex;
            }
            finally
            {

                CommonLLObj = null;
                generic = null;
            }

        }
        #endregion
        #endregion
        #region "StockToAccountDelete"
        #region "StockToAccountDelete"
        /// <summary>
        /// stock To Account Delete
        /// </summary>
        /// <param name="CriteriaDTO"> criteria DTO</param>
        /// <param name="LoginDTO">Login</param>
        /// <returns></returns>
        public bool StockToAccountDelete(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // Create DAL Interface
            ICommonFunctionFrameDAL CommonLLObj = new CommonFunctionFrameDAL();
            LoggingDTO LogObj = new LoggingDTO();
            try
            {

                // Dates are formatted only to test that they are present, as in
                // StockToAccountPost. The worker reads the criteria again itself.
                String periodfromdate = "";
                string periodtodate = "";
                int CostCategoryId = -1;
                //-----------------------CRITERIA SECTION---------------------
                if (CriteriaDTO != null)
                {
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                periodfromdate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                    "yyyy/MM/dd");
                            }

                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                periodtodate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                  "yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "costcategoryid")
                            {
                                CostCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                else
                {
                    throw new NotFoundException("Criteria must be supplied");
                }


                // Only the two period dates are required before the delete is queued.
                if ((periodfromdate == "") || (periodtodate == ""))
                {
                    throw new NotFoundException("PeriodFromdate and PeriodToDate must be supplied..");
                }

                // ISDeleteDuringPost is not set here, so the worker sees whatever value the DTO
                // starts with. It sends its event and mail only when that value is 1.
                StockToAcccountPostDTO StockToAcccountPostobj = new StockToAcccountPostDTO();
                StockToAcccountPostobj.CriteriaDTO = CriteriaDTO;
                StockToAcccountPostobj.LoginDTO = LoginDTO;

                //Invoke Thread
                AsyncFunc<StockToAcccountPostDTO, bool> getresultAsync = new AsyncFunc<StockToAcccountPostDTO, bool>(StockToAccountDeleteAsynch);

                // Here the Complete Event of Asynccall back is filled in
                getresultAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultStockToAccountDelete_Completed);

                LogObj.Write("Calling Stock to Account Delete Event Asynchronously", LogLevel.DebugLevel5, null);

                // Calling Asynchronus Method with input paramter
                getresultAsync.InvokeAsync(StockToAcccountPostobj);

                LogObj.Write("Called Stock to Account Delete Event Event Asynchronously", LogLevel.DebugLevel5, null);

                // true means the delete was queued; its result is logged by
                // getresultStockToAccountDelete_Completed.
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // Dispose the Dal Obj
                CommonLLObj = null;
                LogObj = null;

            }

        }



        /// <summary>
        /// StockToAccountDeleteAsynch Process
        /// </summary>
        /// <param name="StockToAcccountPostDTO"> StockToAcccount Post DTO</param>
        /// <returns></returns>
        private bool StockToAccountDeleteAsynch(StockToAcccountPostDTO StockToAcccountPostDTO)
        {
            // Create DAL Interface
            IGenericLazyLoadingFrameDAL generic = null;
            ICommonFunctionFrameDAL CommonLLObj = new CommonFunctionFrameDAL();
            // A placeholder, replaced by the DTO's LoginDTO before any use.
            LoginDTO LoginDTO = new LoginDTO();
            try
            {
                CriteriaDTO CriteriaDTO = StockToAcccountPostDTO.CriteriaDTO;
                LoginDTO = StockToAcccountPostDTO.LoginDTO;

                // Invoke BLL
                IVoucherBLL VoucherBLLObj = new VoucherBLL();
                // The delete worker uses yyyy/MM/dd because these strings are parsed back with
                // ParseExact below. The procedure calls receive the same format.
                string periodfromdate = "";
                string periodtodate = "";
                int CostCategoryId = -1;
                //-----------------------CRITERIA SECTION---------------------
                if (CriteriaDTO != null)
                {
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                periodfromdate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                    "yyyy/MM/dd");
                            }

                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                periodtodate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                  "yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "costcategoryid")
                            {
                                CostCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                else
                {
                    throw new NotFoundException("Criteria must be supplied");
                }


                // When this worker runs inside the post path, a missing date fails here, before
                // any vouchers are touched.
                if ((periodfromdate == "") || (periodtodate == ""))
                {
                    throw new NotFoundException("PeriodFromdate and PeriodToDate must be supplied..");
                }

                // This first DAL object owns the temp table and is committed before the deletes
                // start on a second one.
                generic =  new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Get the OU Based on the OUId
                OrganizationUnit OrganizationUnitobj = generic.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO, null);
                //Start of transaction created for the purpose of changing NHibernate transaction into SQL transaction
                // so that the long running process may not consume huge nhibernate session resource
                string sql = @"
             IF OBJECT_ID('tempdb.dbo.#TEMPSTOCKTOPOSITION', 'U') IS NOT NULL   DROP TABLE #TEMPSTOCKTOPOSITION ;
            CREATE TABLE #TEMPSTOCKTOPOSITION
            (
            NUMBER BIGINT  ,
            STOCKACCOUNTBIZTRANSACTIONTYPEID INT,
            REFERENCENUMBER VARCHAR(200),
            REFERENCEDATE DATETIME,
            DETAILTYPE INT,
            INVALUE NUMERIC(18,4),
            OUTVALUE NUMERIC(18,4),
            ACCOUNTID INT,
            ACCOUNTCODE VARCHAR(200),
            ACCOUNTNAME VARCHAR(2000),
            COSTCENTERID INT,
            BIZDIMENSIONVALUESETID INT,
            VOUCHERAMOUNT NUMERIC(18,4),
            OBJECTHEADERID      INT,
            OBJECTHEADERTYPEID  INT,
            NARRATION TEXT,
            DETAILNARRATION TEXT
            )";
                // The same temp table and procedure pair as in the post worker are used. Here the
                // rows only feed the earliest and latest date calculation below.
                generic.ExceuteQuery(sql, LoginDTO, null);

                // The OU comes from LoginDTO.WorkOUId, which the scheduler overwrites for each OU
                // before calling this worker.
                sql = @"  insert into #TEMPSTOCKTOPOSITION EXEC  PROCSTOCKTOACCOUNTPOST          :ouid,':periodfromdate',':periodtodate',:objecttypeid,:objectid; 
                insert into #TEMPSTOCKTOPOSITION EXEC  PROCSTOCKTOACCOUNTPOST_TRANSFER :ouid,':periodfromdate',':periodtodate',:objecttypeid,:objectid;";
                string[] strArray = { "periodfromdate", "periodtodate", "ouid", "objecttypeid", "objectid" };
                object[] strValue = { periodfromdate, periodtodate, StockToAcccountPostDTO.LoginDTO.WorkOUId, -1, -1 };
                sql = CommonLLObj.ChangedByNamedParam(sql, strArray, strValue);
                generic.ExceuteQuery(sql, LoginDTO, null);


                //Data From SP, Which is stored in a temporary table for performance.

                string sqlMessageData = @"select
                a.NUMBER as Number,
                a.STOCKACCOUNTBIZTRANSACTIONTYPEID as StockAccountBiztransactionTypeId ,
                a.REFERENCENUMBER as ReferenceNumber ,
                a.REFERENCEDATE as ReferenceDate ,
                a.DETAILTYPE as DetailType ,
                a.INVALUE as InValue ,
                a.OUTVALUE as OutValue ,
                a.ACCOUNTID as AccountId ,
                a.ACCOUNTCODE as AccountCode ,
                a.ACCOUNTNAME as AccountName ,
                a.COSTCENTERID as CostCenterId ,
                a.VOUCHERAMOUNT as VoucherAmount ,
                a.BIZDIMENSIONVALUESETID as BizDimensionSetId,
                a.OBJECTHEADERID       as ObjectHeaderId,    
                a.OBJECTHEADERTYPEID   as ObjectHeaderTypeId,    
                a.NARRATION as Narration,
                A.DETAILNARRATION AS DetailNarration,
                B.V1 AS  L1Id,
                B.V2 AS  L2Id,
                B.V3 AS  L3Id,
                B.V4 AS  L4Id,
                B.V5 AS  L5Id
                from

                #TEMPSTOCKTOPOSITION  a, MBIZDIMENSIONVALUESET B
                WHERE 1=1
                AND A.BIZDIMENSIONVALUESETID=B.BIZDIMENSIONVALUESETID  
";
               

                List<StockToAccountDTO> StockAccountTransactionDTO;

                // Rows are fetched through the same session that created the #table, which is the
                // only connection that can see it.
                StockAccountTransactionDTO = generic.ExceuteSelectQuerySameSession<StockToAccountDTO>(sqlMessageData, LoginDTO, -1, -1, null);

                // Order the stock records by reference date to find the first and last date of the period
                List<StockToAccountDTO> AscendingStockList = StockAccountTransactionDTO.OrderBy(x => x.ReferenceDate).ToList();
                // The list sorted in descending order gives the latest reference date at index 0,
                // just as the ascending list gives the earliest.
                List<StockToAccountDTO> DescendingStockList = StockAccountTransactionDTO.OrderByDescending(x => x.ReferenceDate).ToList();

                DateTime DateFrom = System.DateTime.Now;
                DateTime DateTo = System.DateTime.Now;
                string DateFromText = "";
                string DateToText = "";


                // With no stock rows, DateFrom and DateTo keep the current time and the texts stay
                // empty. Neither value survives, because the next lines replace both.
                if (AscendingStockList.Count > 0)
                {
                    DateFrom = AscendingStockList[0].ReferenceDate;
                    DateFromText = DateFrom.ToString("yyyy-MM-dd");
                }
                if (DescendingStockList.Count > 0)
                {
                    DateTo = DescendingStockList[0].ReferenceDate;
                    DateToText = DateTo.ToString("yyyy-MM-dd");
                }
                // ParseExact uses the same yyyy/MM/dd pattern the criteria loop produced, and a
                // null provider means the current culture on both sides. The '/' is therefore the
                // same date separator in formatting and parsing, and the round trip succeeds.
                DateFrom = DateTime.ParseExact(periodfromdate, "yyyy/MM/dd", null);
                // The yyyy-MM-dd text is compared as a date at midnight. Vouchers from the post
                // worker carry a date cut to midnight, so those on the last day of the period
                // still pass the <= todate test.
                DateFromText = DateFrom.ToString("yyyy-MM-dd");
                DateTo = DateTime.ParseExact(periodtodate, "yyyy/MM/dd", null);
                DateToText = DateTo.ToString("yyyy-MM-dd");


                // The commit ends the session holding the temp table before the deletion session
                // is opened.
                generic.Commit();
                //Delete similar document voucher, if it exists from the period of stock to account conversion
                generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                // The delete range is the requested period, so vouchers of the period are removed
                // even where its stock rows no longer exist.
                if (DateFromText != "" && DateToText != "")
                {
                    // This selects every voucher of the OU stamped with postedfromtype 3 in the
                    // range, whatever document or cost category produced it.
                    sql = "select  VoucherId as VoucherId from TVOUCHER where postedfromtype=3 and VoucherDate>=':fromdate' and VoucherDate<=':todate' and ouid=:ouid";
                    string[] VoucherstrArray = { "fromdate", "todate", "ouid" };
                    object[] VoucherstrValue = { DateFromText, DateToText, LoginDTO.WorkOUId };
                    sql = CommonLLObj.ChangedByNamedParam(sql, VoucherstrArray, VoucherstrValue);
                    IList<VoucherDTO> VoucherList = generic.ExceuteSelectQuery<VoucherDTO>(sql, LoginDTO,-1,-1, null);
                    // For each voucher, the cost center rows of each detail go first, then that
                    // detail, and the header goes last.
                    for (int i = 0; i < VoucherList.Count; i++)
                    {
                        string VoucherdetailSql = "select  VOUCHERDETAILID as VoucherDetailId   from TVOUCHERDETAIL where  voucherid=:voucherid";
                        // Ids are written into the SQL with string Replace. ":voucherid" is not a
                        // substring of ":voucherdetailid", so the order of the two replacements in
                        // the detail delete does not matter.
                        VoucherdetailSql = VoucherdetailSql.Replace(":voucherid", VoucherList[i].VoucherId.ToString());
                        IList<VoucherDetailDTO> VoucherDetailList = generic.ExceuteSelectQuery<VoucherDetailDTO>(VoucherdetailSql, LoginDTO, -1, -1, null);
                        for (int j = 0; j < VoucherDetailList.Count; j++)
                        {
                            string costcentersql = "delete from TVOUCHERCOSTCENTER where VOUCHERDETAILID=:voucherdetailid";
                            costcentersql = costcentersql.Replace(":voucherdetailid", VoucherDetailList[j].VoucherDetailId.ToString());
                            generic.ExceuteQuery(costcentersql, LoginDTO, null);                            
                            string VouchersSql = "Delete from TVOUCHERDETAIL where voucherid= :voucherid and VoucherDetailId=:voucherdetailid";
                            VouchersSql = VouchersSql.Replace(":voucherid", VoucherList[i].VoucherId.ToString());
                            VouchersSql = VouchersSql.Replace(":voucherdetailid", VoucherDetailList[j].VoucherDetailId.ToString());
                            generic.ExceuteQuery(VouchersSql, LoginDTO, null);

                        }
                        string VoucherSql = "Delete from TVOUCHER where voucherid= :voucherid";
                        VoucherSql = VoucherSql.Replace(":voucherid", VoucherList[i].VoucherId.ToString());
                        generic.ExceuteQuery(VoucherSql, LoginDTO, null);
                    }
                    
                }
                // All the deletions of the period are committed together here, after the loop.
                generic.Commit();               

                //END of Deleting similar document voucher, if it exists from the period of stock to account conversion

                // this portion is for log action to be kept for event trigger 
                if (StockToAcccountPostDTO.ISDeleteDuringPost == 1)
                {
                    // Only with ISDeleteDuringPost 1 does the delete send an event, with an empty
                    // StocktoJVPostDTO, and a mail. The post and scheduler paths pass 0, so their
                    // mail comes from the post step alone.
                    StocktoJVPostDTO StocktoJVPostDtl = new StocktoJVPostDTO();
                    CommonLLObj.PostEventTrigger(StocktoJVPostDtl, Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting),
                            LoginDTO, -1, -1, -1);

                    CommonLLObj.GenerateMail(LoginDTO, "Stock To Account Delete Done>>", Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting), null, "", "", "");
                   
                }

                // The caller gets true even when the range held no vouchers.
                return true;
            }
            catch (Exception Ex)
            {
                // Rolls back whichever DAL object was current when the failure occurred. A failure
                // before one existed skips this.
                if (generic != null)
                {
                    generic.Rollback(); 
                }
                // Without flag 1, the rethrown exception is the only report of the failure.
                if (StockToAcccountPostDTO.ISDeleteDuringPost == 1)
                {
                    StocktoJVPostDTO StocktoJVPostDtl = new StocktoJVPostDTO();
                    CommonLLObj.PostEventTrigger(StocktoJVPostDtl, Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting),
                            LoginDTO, -1, -1, -1);
                    CommonLLObj.GenerateMail(StockToAcccountPostDTO.LoginDTO, "Stock To Account Delete failed to complete", Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting), Ex, "", "", "");
                }
                // Inside the post path, this rethrow reaches StockToAccountPost's catch, so the
                // post is never queued.
                throw Ex;
            }
            finally
            {

                CommonLLObj = null;
                generic = null;
            }

        }
        #endregion
        #endregion
        #region "StockToAccountRePost"
        #region "StockToAccountRePost"
        /// <summary>
        /// stock To Account Re-Post
        /// </summary>
        /// <param name="CriteriaDTO"> criteria DTO</param>
        /// <param name="LoginDTO">Login</param>
        /// <returns></returns>
        public bool StockToAccountRepost(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // Create DAL Interface
            LoggingDTO LogObj = new LoggingDTO();
            // LogObj and CommonLLObj serve only validation and logging; the repost itself runs on
            // the AsyncFunc thread.
            ICommonFunctionFrameDAL CommonLLObj = new CommonFunctionFrameDAL();
            try
            {

                String periodfromdate = "";
                string periodtodate = "";
                int CostCategoryId = -1;
                //-----------------------CRITERIA SECTION---------------------
                if (CriteriaDTO != null)
                {
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList.Count; k++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                periodfromdate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                    "yyyy/MM/dd");
                            }

                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                periodtodate = CommonLLObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue)).ToString(
                                  "yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldName.ToLower() == "costcategoryid")
                            {
                                CostCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[k].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                else
                {
                    throw new NotFoundException("Criteria must be supplied");
                }


                if ((periodfromdate == "") || (periodtodate == ""))
                {
                    throw new NotFoundException("PeriodFromdate and PeriodToDate must be supplied..");
                }
                // A cost category is required because the post step of the repost reads it for the
                // allocations and the event record.
                if (CostCategoryId == -1)
                {
                    throw new NotFoundException("Select Cost Category also.");
                }
                // ISDeleteDuringPost keeps the DTO's initial value, so the delete step mails only
                // if that value happens to be 1.
                StockToAcccountPostDTO StockToAcccountPostobj = new StockToAcccountPostDTO();
                StockToAcccountPostobj.CriteriaDTO = CriteriaDTO;
                StockToAcccountPostobj.LoginDTO = LoginDTO;
                

                //Invoke Thread
                AsyncFunc<StockToAcccountPostDTO, bool> getresultAsync = new AsyncFunc<StockToAcccountPostDTO, bool>(StockToAccountRepostAsynch);

                // Here the Complete Event of Asynccall back is filled in
                getresultAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultStockToAccountRepost_Completed);

                LogObj.Write("Calling Stock to Account Re-Post Event Asynchronously", LogLevel.DebugLevel5, null);

                // Calling Asynchronus Method with input paramter
                getresultAsync.InvokeAsync(StockToAcccountPostobj);

                LogObj.Write("Called Stock to Account Re-Post Event Event Asynchronously", LogLevel.DebugLevel5, null);

                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // Dispose the Dal Obj
                LogObj = null;
                CommonLLObj = null;

            }

        }



        /// <summary>
        /// StockToAccountRepostAsynch Process
        /// </summary>
        /// <param name="StockToAcccountPostDTO"> StockToAcccount Post DTO</param>
        /// <returns></returns>
        private bool StockToAccountRepostAsynch(StockToAcccountPostDTO StockToAcccountPostDTO)
        {
            
            try
            {                

                // The delete runs and commits before the post starts. If the delete throws, the
                // post never runs. If the post then fails, the period stays without its vouchers,
                // because the deletion is already committed.
                StockToAccountDeleteAsynch(StockToAcccountPostDTO);

                // The post worker reads the same criteria and LoginDTO again and sends its own
                // event and mail.
                StockToAccountPostAsynch(StockToAcccountPostDTO);


                // Reached only when both steps returned without throwing.
                return true;
            }
            catch (Exception Ex)
            {                
                throw Ex;
            }
             
        }
        #endregion
        #endregion
        #region "Thread Event Functions"
        /// <summary>
        /// getresultAsync_Completed
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e">event param</param>
        private void getresultStockToAccountPost_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            // Create DAL Interface
            LoggingDTO LogObj = new LoggingDTO();

            try
            {

                // Errors are logged at ErrorLevel1 with their message only, while cancellation and
                // success go to DebugLevel5.
                if (e.Error != null)
                {
                    LogObj.Write(e.Error.Message, LogLevel.ErrorLevel1, null);
                }

                else if (e.Cancelled)
                {
                    LogObj.Write("Process Cancelled", LogLevel.DebugLevel5, null);
                }
                else
                {
                    // This handler is also attached to the scheduler's run, so this success line
                    // is written when all OUs finish as well.
                    LogObj.Write("Stock To Account Post Finsihed>>", LogLevel.DebugLevel5, null);
                }
            }
            catch (Exception ex)
            {
                LogObj.Write(ex.Message, LogLevel.DebugLevel5, null);
                // Only a failure of the logging itself reaches this catch, and it is rethrown from
                // the handler.
                throw ex;
            }
            finally
            {
                // Dispose the Dal Obj
                LogObj = null;
            }
        }
        /// <summary>
        /// getresultStockToAccountDelete_Completed
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e">event param</param>
        private void getresultStockToAccountDelete_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            // Create DAL Interface
            LoggingDTO LogObj = new LoggingDTO();

            try
            {

                if (e.Error != null)
                {
                    LogObj.Write(e.Error.Message, LogLevel.ErrorLevel1, null);
                }

                else if (e.Cancelled)
                {
                    LogObj.Write("Process Cancelled", LogLevel.DebugLevel5, null);
                }
                else
                {
                    // Written when the AsyncFunc wrapper reports neither an error nor a
                    // cancellation.
                    LogObj.Write("Stock to Account Delete  Finsihed>>", LogLevel.DebugLevel5, null);
                }
            }
            catch (Exception ex)
            {
                LogObj.Write(ex.Message, LogLevel.DebugLevel5, null);
                throw ex;
            }
            finally
            {
                // Dispose the Dal Obj
                LogObj = null;
            }
        }
        /// <summary>
        /// getresultStockToAccountRepost_Completed
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e">event param</param>
        private void getresultStockToAccountRepost_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            // Create DAL Interface
            LoggingDTO LogObj = new LoggingDTO();

            try
            {

                if (e.Error != null)
                {
                    LogObj.Write(e.Error.Message, LogLevel.ErrorLevel1, null);
                }

                else if (e.Cancelled)
                {
                    LogObj.Write("Process Cancelled", LogLevel.DebugLevel5, null);
                }
                else
                {
                    // The repost reports one completion covering both its delete and post steps.
                    LogObj.Write("Stock to Account Repost  Finsihed>>", LogLevel.DebugLevel5, null);
                }
            }
            catch (Exception ex)
            {
                LogObj.Write(ex.Message, LogLevel.DebugLevel5, null);
                throw ex;
            }
            finally
            {
                // Dispose the Dal Obj
                LogObj = null;
            }
        }
        #endregion

        #region "StockToAccountPostTransactionWise"

        /// <summary>
        /// Posts the stock rows of one document synchronously inside the caller's DAL session. It
        /// deletes that document's earlier vouchers, builds one voucher per reference number, and
        /// saves each with Generic, throwing on the first save that reports Id -1. It neither
        /// commits nor rolls back, leaving both to the caller.
        /// </summary>
        public bool StockToAccountPostTransactionWise(int DocumentId, int CostCategoryId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic)
        {

            ICommonFunctionFrameDAL CommonLLObj = new CommonFunctionFrameDAL();
            // Log Start Time
            DateTime StartTime = DateTime.Now;
            // Invoke BLL
            IVoucherBLL VoucherBLLObj = new VoucherBLL();
            try
            {
                // Flushing the session first sends the caller's pending NHibernate changes to the
                // database before the procedures and the ledger count read it.
                Generic.SessionFlush();
                OrganizationUnit OrganizationUnitobj = Generic.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO, null);
                //Start of transaction created for the purpose of changing NHibernate transaction into SQL transaction
                // so that the long running process may not consume huge nhibernate session resource
                string sql = @"
             IF OBJECT_ID('tempdb.dbo.#TEMPSTOCKTOPOSITION', 'U') IS NOT NULL   DROP TABLE #TEMPSTOCKTOPOSITION ;
            CREATE TABLE #TEMPSTOCKTOPOSITION
            (
            NUMBER BIGINT  ,
            STOCKACCOUNTBIZTRANSACTIONTYPEID INT,
            REFERENCENUMBER VARCHAR(200),
            REFERENCEDATE DATETIME,
            DETAILTYPE INT,
            INVALUE NUMERIC(18,4),
            OUTVALUE NUMERIC(18,4),
            ACCOUNTID INT,
            ACCOUNTCODE VARCHAR(200),
            ACCOUNTNAME VARCHAR(2000),
            COSTCENTERID INT,
            BIZDIMENSIONVALUESETID INT,
            VOUCHERAMOUNT NUMERIC(18,4),
            OBJECTHEADERID      INT,
            OBJECTHEADERTYPEID  INT,
            NARRATION TEXT,
            DETAILNARRATION TEXT
            )";
                Generic.ExceuteQuery(sql, LoginDTO, null);

                sql = @"  insert into #TEMPSTOCKTOPOSITION EXEC  PROCSTOCKTOACCOUNTPOST          :ouid,':periodfromdate',':periodtodate',:objecttypeid,:objectid; 
                insert into #TEMPSTOCKTOPOSITION EXEC  PROCSTOCKTOACCOUNTPOST_TRANSFER :ouid,':periodfromdate',':periodtodate',:objecttypeid,:objectid;";
                string[] strArray = { "periodfromdate", "periodtodate", "ouid", "objecttypeid", "objectid" };
                // The date bounds are fixed literals that span the whole range, and the document
                // is picked by objecttypeid and DocumentId. The same arrays are reused for the
                // ledger count below.
                object[] strValue = { "01-Jan-1899", "31-Dec-9999", LoginDTO.WorkOUId, -1899997952, DocumentId };
                sql = CommonLLObj.ChangedByNamedParam(sql, strArray, strValue);
                Generic.ExceuteQuery(sql, LoginDTO, null);


                //Data From SP, Which is stored in a temporary table for performance.

                string sqlMessageData = @"select
                a.NUMBER as Number,
                a.STOCKACCOUNTBIZTRANSACTIONTYPEID as StockAccountBiztransactionTypeId ,
                a.REFERENCENUMBER as ReferenceNumber ,
                a.REFERENCEDATE as ReferenceDate ,
                a.DETAILTYPE as DetailType ,
                a.INVALUE as InValue ,
                a.OUTVALUE as OutValue ,
                a.ACCOUNTID as AccountId ,
                a.ACCOUNTCODE as AccountCode ,
                a.ACCOUNTNAME as AccountName ,
                a.COSTCENTERID as CostCenterId ,
                a.VOUCHERAMOUNT as VoucherAmount ,
                a.BIZDIMENSIONVALUESETID as BizDimensionSetId,
                a.OBJECTHEADERID       as ObjectHeaderId,    
                a.OBJECTHEADERTYPEID   as ObjectHeaderTypeId,    
                a.NARRATION as Narration,
                A.DETAILNARRATION AS DetailNarration,
                B.V1 AS  L1Id,
                B.V2 AS  L2Id,
                B.V3 AS  L3Id,
                B.V4 AS  L4Id,
                B.V5 AS  L5Id
                from

                #TEMPSTOCKTOPOSITION  a, MBIZDIMENSIONVALUESET B
                WHERE 1=1
                AND A.BIZDIMENSIONVALUESETID=B.BIZDIMENSIONVALUESETID  
";


                List<StockToAccountDTO> StockAccountTransactionDTO;


                //Get the Data from Database and put it in a list. To add new transactions, add the sp in same session and add them to the list as above.
                StockAccountTransactionDTO = Generic.ExceuteSelectQuerySameSession<StockToAccountDTO>(sqlMessageData, LoginDTO, -1, -1, null);
                // When the procedures return nothing and the ledger holds no rows for this
                // document either, the method just carries on and posts nothing; the delete loop
                // below also runs zero times. When ledger rows do exist, the empty result is
                // treated as an error.
                if (StockAccountTransactionDTO.Count == 0)
                {

                    sql = @"select count(*) from TSTOCKLEDGER where OBJECTID =:objectid and OBJECTTYPEID=-1899997952";
                    // All five names are passed, but only :objectid occurs in this SQL.
                    sql = CommonLLObj.ChangedByNamedParam(sql, strArray, strValue);
                    int totalcount = Generic.TotalCountSqlSameSession(sql, LoginDTO, true);
                    if (totalcount == 0)
                    {

                    }
                    else
                    {
                        throw new MethodNotAllowedException("No Record found in Stock to Account posting ,transaction aborted..");
                    }

                }
                //---------------------------------------------GROUP DATA ON REFERENCE NUMBER LEVEL FOR VOUCHER POSTING-------------------------
                List<StockToAccountDTO> TempStockToAccountDTO = (from Current in StockAccountTransactionDTO
                                                                 group Current by new
                                                                 {
                                                                     // This grouping is case-sensitive, unlike the
                                                                     // lower-cased grouping further down. It only decides
                                                                     // how many times the delete loop runs.
                                                                     Current.ReferenceNumber
                                                                 }
                                                         into StockRecords
                                                                 select StockRecords.First()).ToList();


                //Delete similar document voucher, if it exists from the period of stock to account conversion

                for (int i = 0; i < TempStockToAccountDTO.Count; i++)
                {

                    // The query does not depend on i, so every pass selects by POSTEDFROMID =
                    // DocumentId. With three reference groups, the same select runs three times,
                    // and only the first pass finds vouchers to delete.
                    sql = "select  VoucherId as VoucherId from TVOUCHER where postedfromtype=3 and POSTEDFROMID=:postedfromid";
                    string[] VoucherstrArray = { "postedfromid" };
                    object[] VoucherstrValue = { DocumentId };
                    sql = CommonLLObj.ChangedByNamedParam(sql, VoucherstrArray, VoucherstrValue);


                    IList<VoucherDTO> VoucherList = Generic.ExceuteSelectQuery<VoucherDTO>(sql, LoginDTO, -1, -1, null);
                    for (int j = 0; j < VoucherList.Count; j++)
                    {
                        string VoucherdetailSql = "select  VOUCHERDETAILID as VoucherDetailId   from TVOUCHERDETAIL where  voucherid=:voucherid";
                        VoucherdetailSql = VoucherdetailSql.Replace(":voucherid", VoucherList[j].VoucherId.ToString());
                        IList<VoucherDetailDTO> VoucherDetailList = Generic.ExceuteSelectQuery<VoucherDetailDTO>(VoucherdetailSql, LoginDTO, -1, -1, null);
                        // As in the period delete, cost center rows go first, then the detail, and
                        // the header goes last.
                        for (int k = 0; k < VoucherDetailList.Count; k++)
                        {
                            string costcentersql = "delete from TVOUCHERCOSTCENTER where VOUCHERDETAILID=:voucherdetailid";
                            costcentersql = costcentersql.Replace(":voucherdetailid", VoucherDetailList[k].VoucherDetailId.ToString());
                            Generic.ExceuteQuery(costcentersql, LoginDTO, null);
                            string VouchersSql = "Delete from TVOUCHERDETAIL where voucherid= :voucherid and VoucherDetailId=:voucherdetailid";
                            VouchersSql = VouchersSql.Replace(":voucherid", VoucherList[j].VoucherId.ToString());
                            VouchersSql = VouchersSql.Replace(":voucherdetailid", VoucherDetailList[k].VoucherDetailId.ToString());
                            Generic.ExceuteQuery(VouchersSql, LoginDTO, null);

                        }
                        string VoucherSql = "Delete from TVOUCHER where voucherid= :voucherid";
                        VoucherSql = VoucherSql.Replace(":voucherid", VoucherList[j].VoucherId.ToString());
                        Generic.ExceuteQuery(VoucherSql, LoginDTO, null);
                    }

                }



                //END of Deleting similar document voucher, if it exists from the period of stock to account conversion


                List<StockToAccountDTO> TempStockToAccountDTO1 = (from Current in StockAccountTransactionDTO
                                                                  group Current by new
                                                                  {
                                                                      ReferenceNumber = Current.ReferenceNumber.ToLower()
                                                                  }
                                                         into StockRecords
                                                                  select StockRecords.First()).ToList();

                List<VoucherDTO> TempVoucherDTO = new List<VoucherDTO>();

                for (int i = 0; i < TempStockToAccountDTO1.Count; i++)
                {
                    List<StockToAccountDTO> FilterTempStockToAccountDTO = StockAccountTransactionDTO.FindAll(DTO => DTO.ReferenceNumber.ToLower() ==
                        TempStockToAccountDTO1[i].ReferenceNumber.ToLower());
                    if (FilterTempStockToAccountDTO.Count > 0)
                    {
                        //preparing voucher array for each transaction for REFERENCE NUMBER LEVEL POSTING
                        VoucherDTO VoucherArray = new VoucherDTO();
                        VoucherArray.VoucherId = 0;
                        VoucherArray.OrganizationUnitId = LoginDTO.WorkOUId;
                        VoucherArray.PeriodId = LoginDTO.WorkPeriodId;

                        VoucherArray.BizTransactionTypeId = FilterTempStockToAccountDTO[0].StockAccountBiztransactionTypeId;
                        VoucherArray.VoucherVoucherNumber = "Stock To Account Posting";
                        // Unlike the period post, the reference date is used as it is, including
                        // its time part.
                        VoucherArray.VoucherVoucherDate = Convert.ToDateTime(FilterTempStockToAccountDTO[0].ReferenceDate);
                        VoucherArray.VoucherVoucherFCAmount = Convert.ToDouble(FilterTempStockToAccountDTO[0].VoucherAmount);
                        VoucherArray.VoucherVoucherAmount = Convert.ToDouble(FilterTempStockToAccountDTO[0].VoucherAmount);
                        VoucherArray.CurrencyId = OrganizationUnitobj.Currency.Id;
                        VoucherArray.VoucherConversionFactor = 1;
                        VoucherArray.VoucherVoucherFCAmount = Convert.ToDouble(FilterTempStockToAccountDTO[0].VoucherAmount);
                        VoucherArray.VoucherReferenceNumber = FilterTempStockToAccountDTO[0].ReferenceNumber;

                        VoucherArray.VoucherReferenceDate = FilterTempStockToAccountDTO[0].ReferenceDate;
                        // Voucher no need in stock to account posting as there is no debit \ Credit Accounts 
                        VoucherArray.MainAccountId = -1;
                        VoucherArray.SubAccountId = -1;

                        //End Of No Need of Debit and Credit Account

                        VoucherArray.VoucherNarration = FilterTempStockToAccountDTO[0].Narration;
                        VoucherArray.VoucherIsReverse = 0;
                        VoucherArray.VoucherValidTillDate = Convert.ToDateTime("9999-12-31 00:00:00.000");
                        VoucherArray.VoucherCounterOperationId = -1;
                        VoucherArray.VoucherIsAccountPost = 0;
                        VoucherArray.ParameterSetId = -1;
                        VoucherArray.VoucherMaxCreditAccountId = -1;
                        VoucherArray.VoucherMaxDebitAccountId = -1;
                        VoucherArray.VoucherStatus = 1;
                        VoucherArray.VoucherPostedFromType = 3;
                        // PostedFromId is DocumentId, which is exactly what the delete above
                        // selects on, so posting the same document again replaces its vouchers.
                        VoucherArray.VoucherPostedFromId = DocumentId;
                        VoucherArray.PostedBizTransactionTypeId = FilterTempStockToAccountDTO[0].StockAccountBiztransactionTypeId;

                        //preparing voucherdetail array for each transaction for REFERENCE NUMBER LEVEL POSTING
                        List<VoucherDetailDTO> TempVoucherDetailDTO = new List<VoucherDetailDTO>();
                        int lineSlno = 0;
                        for (int j = 0; j < FilterTempStockToAccountDTO.Count; j++)
                        {
                            VoucherDetailDTO TempVoucherDetail = new VoucherDetailDTO();
                            lineSlno = lineSlno + 1;
                            TempVoucherDetail.VoucherDetailId = 0;
                            TempVoucherDetail.VoucherId = 0;
                            TempVoucherDetail.VoucherDetailSlno = Convert.ToInt16(lineSlno);
                            TempVoucherDetail.VoucherAccountId = FilterTempStockToAccountDTO[j].AccountId;
                            TempVoucherDetail.VoucherAccountCode = FilterTempStockToAccountDTO[j].AccountCode;
                            TempVoucherDetail.SubAccountId = -1;
                            TempVoucherDetail.VoucherDetailAmountFC = Convert.ToDouble(FilterTempStockToAccountDTO[j].VoucherAmount);
                            TempVoucherDetail.CurrencyId = OrganizationUnitobj.Currency.Id;
                            TempVoucherDetail.VoucherDetailCurrencyConversion = 1;
                            TempVoucherDetail.VoucherDetailAmount = Convert.ToDouble(FilterTempStockToAccountDTO[j].VoucherAmount);
                            TempVoucherDetail.InterOUId = LoginDTO.WorkOUId;
                            TempVoucherDetail.InterAccountId = -1;
                            TempVoucherDetail.InterSubAccountId = -1;
                            TempVoucherDetail.InterVoucherId = -1;
                            TempVoucherDetail.ParameterSetId = -1;
                            TempVoucherDetail.VoucherDetailVoucherLineNarration = FilterTempStockToAccountDTO[j].DetailNarration;
                            TempVoucherDetail.VoucherDetailDetailType = Convert.ToByte(FilterTempStockToAccountDTO[j].DetailType);
                            TempVoucherDetail.CostCenterId = FilterTempStockToAccountDTO[j].CostCenterId;
                            TempVoucherDetail.L1Id = FilterTempStockToAccountDTO[j].L1Id;
                            TempVoucherDetail.L2Id = FilterTempStockToAccountDTO[j].L2Id;
                            TempVoucherDetail.L3Id = FilterTempStockToAccountDTO[j].L3Id;
                            TempVoucherDetail.L4Id = FilterTempStockToAccountDTO[j].L4Id;
                            TempVoucherDetail.L5Id = FilterTempStockToAccountDTO[j].L5Id;

                            //preparing Cost center  array for each transaction for REFERENCE NUMBER LEVEL POSTING
                            List<VoucherCostCenterDTO> TempVoucherCostCenter = new List<VoucherCostCenterDTO>();
                            if (FilterTempStockToAccountDTO[j].CostCenterId != -1)
                            {
                                VoucherCostCenterDTO TempCostCenter = new VoucherCostCenterDTO();
                                TempCostCenter.VoucherCostCenterId = 0;
                                TempCostCenter.VoucherLineId = 0;
                                TempCostCenter.VoucherCostCenterCostCategorySlno = 1;
                                // The cost category comes from the parameter, not from criteria,
                                // and the caller must supply a valid one.
                                TempCostCenter.CostCategoryId = CostCategoryId;
                                TempCostCenter.VoucherCostCenterSlno = 1;
                                TempCostCenter.CostCenterId = FilterTempStockToAccountDTO[j].CostCenterId;
                                TempCostCenter.VoucherCostCenterAllocatedAmount = Convert.ToDouble(FilterTempStockToAccountDTO[j].VoucherAmount);
                                TempVoucherCostCenter.Add(TempCostCenter);

                            }

                            TempVoucherDetail.VoucherCostCenterArray = TempVoucherCostCenter;

                            TempVoucherDetailDTO.Add(TempVoucherDetail);
                        }

                        VoucherArray.VoucherDetailArray = TempVoucherDetailDTO;

                        TempVoucherDTO.Add(VoucherArray);


                    }
                }



                //-----------------------------------------------END OF VOUCHER GROUPING FOR REFEREENCE NUMBER----------------------------------


                //----------------Save Vouchers in Stock Account Table, Catcherd by Exception Util OF VALIDATION



                for (int Count = 0; Count < TempVoucherDTO.Count; Count++)
                {

                    SuccessDTO SuccessDTO = new SuccessDTO();
                    // SaveVoucher is called with the caller's Generic, so the save runs in the
                    // same session as the deletes above.
                    SuccessDTO = VoucherBLLObj.SaveVoucher(TempVoucherDTO[Count], LoginDTO, Generic, false, false, -1, 0, 0, 0);

                    // An Id of -1 becomes an exception carrying ValidationBody. That stops the
                    // loop, and vouchers saved so far stay in the session for the caller to commit
                    // or roll back.
                    if (SuccessDTO.Id == -1)
                    {
                        throw new MethodNotAllowedException(SuccessDTO.ValidationBody);
                    }


                }


                return true;
            }
            catch (Exception Ex)
            {
                // Every failure, including the empty-result and validation cases, reaches the
                // caller this way.
                throw Ex;
            }
            finally
            {
                //Dispose the Dal Obj
                CommonLLObj = null;
                VoucherBLLObj = null;
            }
        }
        #endregion


        #region "StockToAccountPostScheduler"
        //To be used with scheduler
        public bool StockToAccountPostDailyBasisThroughScheduler(int CostCategoryId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {


            // Create DAL Interface
            LoggingDTO LogObj = new LoggingDTO();
            // Only the cost category and the login travel to the worker. Each OU's criteria are
            // built there.
            StockToAcccountPostThroughSchedulerDTO StockToAcccountPostThroughSchedulerDTO = new StockToAcccountPostThroughSchedulerDTO();
            try
            {
                // This value becomes the costcategoryid criterion for every OU processed by the
                // worker.
                StockToAcccountPostThroughSchedulerDTO.CostCategoryId = CostCategoryId;

                StockToAcccountPostThroughSchedulerDTO.LoginDTO = LoginDTO;
                //Invoke Thread
                AsyncFunc<StockToAcccountPostThroughSchedulerDTO, bool> getresultAsync = new AsyncFunc<StockToAcccountPostThroughSchedulerDTO, bool>(StockToAccountPostDailyBasisThroughSchedulerAsynch);

                // Here the Complete Event of Asynccall back is filled in
                getresultAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultStockToAccountPost_Completed);

                LogObj.Write("Calling Stock to Account Post Event Asynchronously Through Scheduler for all OU", LogLevel.DebugLevel5, null);

                // Calling Asynchronus Method with input paramter
                getresultAsync.InvokeAsync(StockToAcccountPostThroughSchedulerDTO);

                LogObj.Write("Called Stock to Account Post Event Event Asynchronously Through Scheduler for all OU", LogLevel.DebugLevel5, null);

                // true means only that the run for all OUs was queued.
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

        }

        /// <summary>
        /// Runs delete and then post for each active OU for one day, one OU after another on this
        /// thread, and then sends one summary mail. Any exception ends the loop, so OUs after the
        /// failing one are not processed.
        /// </summary>
        private bool StockToAccountPostDailyBasisThroughSchedulerAsynch(StockToAcccountPostThroughSchedulerDTO StockToAcccountPostThroughSchedulerDTO)
        {
            // Create DAL Interface
            ICommonFunctionFrameDAL CommonLLObj = new CommonFunctionFrameDAL();
            LoggingDTO LoggingDTO = new LoggingDTO();
            IGenericLazyLoadingFrameDAL generic = null;
            IList<Evrenia.AdminDAL.DTO.OrganizationUnit.OrganizationUnitDTO> OrganizationUnitDTO = null;
            string swl = "";
            int CostCategoryId = -1;
            LoginDTO LoginDTO = new LoginDTO();
            try
            {
                CostCategoryId = StockToAcccountPostThroughSchedulerDTO.CostCategoryId;
                LoginDTO = StockToAcccountPostThroughSchedulerDTO.LoginDTO;
                generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Takes OUs with STATUS=1, excluding OUID -1, ordered by OUID, which fixes the
                // order they are processed in.
                swl = "select OUID as OrganizationUnitId,ORGANIZATIONUNITCODE as OrganizationUnitCode, ORGANIZATIONUNITNAME as OrganizationUnitName from MORGANIZATIONUNIT where OUID<>-1 and STATUS=1 order by OUID";
                OrganizationUnitDTO = generic.ExceuteSelectQuery<Evrenia.AdminDAL.DTO.OrganizationUnit.OrganizationUnitDTO>(swl, LoginDTO,-1,-1, null);
                // The OU list is fully read before the commit, so the loop no longer needs this
                // session.
                generic.Commit();

                // for Every OU,Stock to Account to be applied

                DateTime CurrentDateWiseDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MMM-dd"));
                // Today's date is first cut to midnight through a yyyy-MMM-dd round trip, and then
                // ServiceOffSet minutes are added. A ServiceOffSet of 330 gives a TimeSpan of 5 h
                // 30 m, so the criteria carry 05:30 of today.
                System.TimeSpan ServiceOffSet = new System.TimeSpan(0, LoginDTO.ServiceOffSet, 0);


                CurrentDateWiseDate = CurrentDateWiseDate.Add(ServiceOffSet);

                // Each OU gets its own CriteriaDTO and StockToAcccountPostDTO, but all of them
                // share one LoginDTO.
                for (int i = 0; i < OrganizationUnitDTO.Count; i++)
                {
                    CriteriaDTO Criteria = new Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO();
                    // Creating section criteria
                    SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                    List<SectionCriteriaDTO> TempSectionCriteriaList = new List<SectionCriteriaDTO>();
                    // Creating Attribute Criteria
                    List<AttributesCriteriaDTO> TempAttributesCriteriaList = new List<AttributesCriteriaDTO>();
                    // Creating an Object and adding it to the Attribute Collection
                    AttributesCriteriaDTO TempAttributesCriteria = new AttributesCriteriaDTO();
                    // Set Field Name
                    TempAttributesCriteria.FieldName = "OUId";
                    // Set Field Operation  to be used
                    TempAttributesCriteria.OperationType = CriteriaDTO.OperationType.Equal;
                    // The OUId attribute is added, but the workers read only periodfromdate,
                    // periodtodate and costcategoryid, ignoring OperationType. The OU actually
                    // used is the one set on LoginDTO.WorkOUId below.
                    TempAttributesCriteria.FieldValue = OrganizationUnitDTO[i].OrganizationUnitId;
                    // Add it to the List
                    TempAttributesCriteriaList.Add(TempAttributesCriteria);

                    TempAttributesCriteria = new AttributesCriteriaDTO();
                    TempAttributesCriteria.FieldName = "PeriodFromDate";
                    TempAttributesCriteria.OperationType = CriteriaDTO.OperationType.GreaterThanEqual;
                    // Both period bounds get the same epoch value, so each run covers a single
                    // day. The workers turn it back with FromEpoch and format only the date part.
                    TempAttributesCriteria.FieldValue = CommonLLObj.ToEpoch(CurrentDateWiseDate);
                    TempAttributesCriteriaList.Add(TempAttributesCriteria);

                    TempAttributesCriteria = new AttributesCriteriaDTO();
                    TempAttributesCriteria.FieldName = "PeriodToDate";
                    TempAttributesCriteria.OperationType = CriteriaDTO.OperationType.GreaterThanEqual;
                    TempAttributesCriteria.FieldValue = CommonLLObj.ToEpoch(CurrentDateWiseDate);
                    TempAttributesCriteriaList.Add(TempAttributesCriteria);

                    TempAttributesCriteria = new AttributesCriteriaDTO();
                    TempAttributesCriteria.FieldName = "CostCategoryId";
                    TempAttributesCriteria.OperationType = CriteriaDTO.OperationType.NotEqual;
                    // The NotEqual operation is ignored. The workers read only FieldValue, so this
                    // becomes the cost category on every allocation.
                    TempAttributesCriteria.FieldValue = CostCategoryId;
                    // Add it to the List
                    TempAttributesCriteriaList.Add(TempAttributesCriteria);

                    SectionCriteria.AttributesCriteriaList = TempAttributesCriteriaList;

                    TempSectionCriteriaList.Add(SectionCriteria);

                    Criteria.SectionCriteriaList = TempSectionCriteriaList;

                    StockToAcccountPostDTO StockToAcccountPostDTO = new StockToAcccountPostDTO();

                    StockToAcccountPostDTO.CriteriaDTO = Criteria;

                    StockToAcccountPostDTO.LoginDTO = LoginDTO;
                    // WorkOUId is overwritten on the shared LoginDTO before each OU's delete and
                    // post. Both workers read it for the procedure call, the delete filter and the
                    // vouchers' OU.
                    LoginDTO.WorkOUId = Convert.ToInt32(OrganizationUnitDTO[i].OrganizationUnitId);
                    StockToAcccountPostDTO.ISDeleteDuringPost = 0;
                    // The workers are called directly, not through AsyncFunc, so each OU finishes
                    // before the next begins. With ISDeleteDuringPost 0, only the post step mails,
                    // once per OU.
                    StockToAccountDeleteAsynch(StockToAcccountPostDTO);
                    StockToAccountPostAsynch(StockToAcccountPostDTO);
                }

                // This summary mail is sent with the shared LoginDTO, whose WorkOUId still holds
                // the last OU processed.
                CommonLLObj.GenerateMail(LoginDTO, "Stock To Account Done for ALL ou for a date " + System.DateTime.Now.ToString("dd-MMM-yyyy"), Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting), null, "", "", "");
                return true;
            }
            catch (Exception Ex)
            {
                // The failure mail carries the exception, which is then rethrown to the AsyncFunc
                // wrapper.
                CommonLLObj.GenerateMail(LoginDTO, "Stock To Account Done for ALL ou falied to complete for a date " + System.DateTime.Now.ToString("dd-MMM-yyyy"), Convert.ToInt32(DocumentPostingType.DocumentPosingTypeEnum.StockToAccountPosting), Ex, "", "", "");
                throw Ex;
            }
        }
        #endregion

        #endregion

    }

}
