/*
 * Turns one stored MM head document into an accounting voucher and returns that voucher as JSON. A
 * stored procedure first fills a session temp table with summary rows of account, cost center,
 * dimension set, detail type and amount. Those rows are joined with the account and dimension
 * masters, and each row becomes one voucher detail line. A second pass renumbers the lines, makes
 * amounts positive, sets bill-allocation signs from the detail type, attaches instruments and sums
 * the total. The voucher then goes through auto allocation, and the single lazy-loading DAL
 * instance commits on success or rolls back on any exception. Every query, lookup, commit and
 * rollback runs through that one DAL instance, so the temp table and the transaction share a
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MMHead;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.AccountsBLL;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AdminDAL.Poco;

using System.Data.SqlClient;
using System.Data.Odbc;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Static, so a single mutex object is shared by every MMHeadBLL instance and every thread
        /// in the process.
        /// </summary>
        private static System.Threading.Mutex _sessionMutexForMMHeadGet = new System.Threading.Mutex();

        /// <summary>
        /// DocumentId is the MMHead id. LoginDTO supplies the database type, the working
        /// organization unit and the working period. The JSON of the voucher returned by auto
        /// allocation is the result, and nothing is returned if any step throws.
        /// </summary>
        public string VoucherFormingFromMMHeadProcedureBased(int DocumentId, LoginDTO LoginDTO)
        {
            string Query = "";
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IList<MMToAccountPostDTO> MMToAccountPostDTOs = new List<MMToAccountPostDTO>();

            IGenericLazyLoadingFrameDAL GenericDALLazyLoading = null;
            MMHeadLib MMHeadLib = new MMHeadLib();
            string ResultJson = "";
            try
            {

                // Created inside the try block, so a failure here is still caught, and the null
                // check in the catch block then skips the rollback.
                GenericDALLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,false);

                // The head DTO supplies the transaction type, number, dates, party, currency, any
                // supplied bill allocations and any supplied instruments used in the rest of the
                // method.
                TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO = CommonDAL.GenericConversionPocoToDToFast<TalraVia.DTO.MMHead.MMHeadDTO>(GenericDALLazyLoading.Get<TalraVia.Poco.MMHead>(DocumentId, LoginDTO, null));
                // Loaded up front because its IsCashCredit flag decides, after both loops, whether
                // a default instrument is added.
                AdminDAL.Poco.BIZTransactionType BIZTransactionType = GenericDALLazyLoading.Get<AdminDAL.Poco.BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);
               

                    // The script below relies on T-SQL temp tables and EXEC. Any other database
                    // type throws here before any query runs.
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                    {
                        throw new MethodNotAllowedException("Option is not given for given db..Pl check Biztype setting account post type should be Yes..");
                    }
                    // Drops any #TEMPMM2SUMMARY left over from an earlier call on the same
                    // session, then recreates it and fills it with the procedure's result set. The
                    // procedure's output columns must match the six table columns in order and
                    // type.
                    Query = @"IF OBJECT_ID('TEMPDB.DBO.#TEMPMM2SUMMARY', 'U') IS NOT NULL DROP TABLE #TEMPMM2SUMMARY ;
              CREATE TABLE #TEMPMM2SUMMARY (ACCOUNTID INT,ACCOUNTNAME VARCHAR(2000),COSTCENTERID INT ,BIZDIMENSIONVALUESETID INT ,	DETAILTYPE INT,	AMOUNT NUMERIC(18,4))
             insert into #TEMPMM2SUMMARY  Exec MM2AccountPost :documentid, 0";
                    // The id is spliced into the text as a number. For example, DocumentId 125
                    // yields "Exec MM2AccountPost 125, 0".
                    Query = Query.Replace(":documentid", DocumentId.ToString());


                    // Must run before the select below and on the same session, because a # temp
                    // table is visible only to the connection that created it.
                    GenericDALLazyLoading.ExceuteQuery(Query, LoginDTO, null);

                    // Uses inner joins, so a summary row whose account or any of its five
                    // dimension values V1 to V5 has no matching master row is left out of the
                    // voucher. The column aliases must match the MMToAccountPostDTO property names
                    // for the mapping to fill them.
                    Query = @"select A.ACCOUNTID AS AccountId,
             C.ACCOUNTCODE AS AccountCode,
             A.ACCOUNTNAME AS AccountName,
             C.ACCOUNTGROUPID as AccountGroupId,
             C.BILLALLOCATIONTYPE as BillAllocationType,
             A.COSTCENTERID AS CostCenterId,
             A.BIZDIMENSIONVALUESETID AS BizDimensionValueSetId,
             B.V1 AS L1Id,
             l1. BIZDIMENSIONVALUECODE as L1Code,
             l1. BIZDIMENSIONVALUECODE as L1Name,
             B.V2 AS L2Id,
             l2. BIZDIMENSIONVALUECODE as L2Code,
             l2. BIZDIMENSIONVALUECODE as L2Name,
             B.V3 AS L3Id,
             l3. BIZDIMENSIONVALUECODE as L3Code,
             l3. BIZDIMENSIONVALUECODE as L3Name,
             B.V4 AS L4Id,
             l4. BIZDIMENSIONVALUECODE as L4Code,
             l4. BIZDIMENSIONVALUECODE as L4Name,
             B.V5 AS L5Id,
             l5. BIZDIMENSIONVALUECODE as L5Code,
             l5. BIZDIMENSIONVALUECODE as L5Name,

             A.DETAILTYPE AS DetailType,
             A.AMOUNT as Amount,
             c.AccountType as AccountType

              from #TEMPMM2SUMMARY a,MbizdimensionValueSet b,MACCOUNT C
            , MBIZDIMENSIONVALUE l1
            , MBIZDIMENSIONVALUE l2
            , MBIZDIMENSIONVALUE l3
            , MBIZDIMENSIONVALUE l4
            , MBIZDIMENSIONVALUE l5
             where 1=1
             and a.BIZDIMENSIONVALUESETID=b.BIZDIMENSIONVALUESETID
             and a.AccountId=C.AccountId
             and b.V1=l1.BIZDIMENSIONVALUEID
             and b.V2=l2.BIZDIMENSIONVALUEID
             and b.V3=l3.BIZDIMENSIONVALUEID
             and b.V4=l4.BIZDIMENSIONVALUEID
             and b.V5=l5.BIZDIMENSIONVALUEID";


                    // Each result row maps by column alias onto one MMToAccountPostDTO, in the
                    // order the database returns them.
                    MMToAccountPostDTOs = GenericDALLazyLoading.ExceuteSelectQuery<MMToAccountPostDTO>(Query, LoginDTO,-1, -1, null);

                    AccountsDAL.DTO.Voucher.VoucherDTO VoucherDTO = new AccountsDAL.DTO.Voucher.VoucherDTO();

                    VoucherDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                    // The voucher reuses the head's number. The voucher date, reference date and
                    // valid-till date all take the head date.
                    VoucherDTO.VoucherVoucherNumber = MMHeadDTO.MMHeadNumber;
                    VoucherDTO.OrganizationUnitId = LoginDTO.WorkOUId;
                    VoucherDTO.TempTotalNetValue = MMHeadDTO.MMHeadTotalNetValue;
                    VoucherDTO.VoucherVoucherDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.VoucherReferenceDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.VoucherValidTillDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.PeriodId = LoginDTO.WorkPeriodId;
                    VoucherDTO.VoucherReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                    VoucherDTO.VoucherId = 0;
                    VoucherDTO.VoucherVersion = 0;

                    // Together with the next line, this records this MM head document as the
                    // voucher's source.
                    VoucherDTO.VoucherPostedFromType = 1;
                    VoucherDTO.VoucherPostedFromId = DocumentId;


                    // Only declared here. The sum is built in the second loop, after the amounts
                    // have been made positive.
                    decimal TotalAmount = 0;
                    // First pass: one detail line per summary row, with codes and names copied
                    // from the row and the remaining masters looked up by id.
                    for (int H = 0; H < MMToAccountPostDTOs.Count; H++)
                    {
                        AccountsDAL.DTO.Voucher.VoucherDetailDTO VoucherDetailDTO = new AccountsDAL.DTO.Voucher.VoucherDetailDTO();
                        VoucherDetailDTO.VoucherAccountId = MMToAccountPostDTOs[H].AccountId;


                        // The account is read for its TDS fields and type. TDSCategory is
                        // dereferenced without a check, so every posted account needs one.
                        AccountsDAL.Poco.Account Account = GenericDALLazyLoading.Get<AccountsDAL.Poco.Account>(VoucherDetailDTO.VoucherAccountId, LoginDTO, null);
                        VoucherDetailDTO.VoucherAccountTDSCategoryId = Account.TDSCategory.Id;
                        VoucherDetailDTO.VoucherAccountTDSCategoryName = Account.TDSCategory.Name;
                        VoucherDetailDTO.VoucherAccountIsTDSApplicable = Account.IsTDSApplicable;

                        VoucherDetailDTO.VoucherAccountType = Account.Type;

                        VoucherDetailDTO.InterOUId = LoginDTO.WorkOUId;
                        VoucherDetailDTO.VoucherAccountCode = MMToAccountPostDTOs[H].AccountCode;
                        VoucherDetailDTO.VoucherAccountName = MMToAccountPostDTOs[H].AccountName;
                        // Convert.ToByte throws OverflowException for values outside 0 to 255,
                        // which would end in a rollback.
                        VoucherDetailDTO.VoucherAccountBillAllocationType = Convert.ToByte(MMToAccountPostDTOs[H].BillAllocationType);
                        VoucherDetailDTO.VoucherAccountAccountGroupId = MMToAccountPostDTOs[H].AccountGroupId;
                        VoucherDetailDTO.VoucherDetailDetailType = Convert.ToByte(MMToAccountPostDTOs[H].DetailType);
                        // The sign from the procedure is kept here and removed in the second loop.
                        // The FC amount equals the base amount because the conversion factor is 1.
                        VoucherDetailDTO.VoucherDetailAmount = Convert.ToDouble(MMToAccountPostDTOs[H].Amount);
                        VoucherDetailDTO.VoucherDetailAmountFC = Convert.ToDouble(MMToAccountPostDTOs[H].Amount);
                        VoucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                        // The currency is always the head's currency, so this lookup returns the
                        // same row for every line.
                        AdminDAL.Poco.Currency Currency= GenericDALLazyLoading.Get<AdminDAL.Poco.Currency>(VoucherDetailDTO.CurrencyId, LoginDTO, null);
                        VoucherDetailDTO.CurrencyCode = Currency.Code;
                        VoucherDetailDTO.CurrencyName = Currency.Name;
                        VoucherDetailDTO.VoucherDetailCurrencyConversion = 1;
                        // A provisional serial number. The second loop renumbers every line from 1
                        // anyway.
                        VoucherDetailDTO.VoucherDetailSlno = Convert.ToInt16(H + 1);

                        VoucherDetailDTO.CostCenterId = MMToAccountPostDTOs[H].CostCenterId;



                        // Code and Name are read straight from the loaded cost center, so
                        // CostCenterId must refer to an existing row.
                        AccountsDAL.Poco.CostCenter CostCenter = GenericDALLazyLoading.Get<AccountsDAL.Poco.CostCenter>(VoucherDetailDTO.CostCenterId, LoginDTO, null);
                        VoucherDetailDTO.CostCenterCode = CostCenter.Code;
                        VoucherDetailDTO.CostCenterName = CostCenter.Name;




                        VoucherDetailDTO.L1Id = MMToAccountPostDTOs[H].L1Id;
                        VoucherDetailDTO.L1Code = MMToAccountPostDTOs[H].L1Code;
                        VoucherDetailDTO.L1Name = MMToAccountPostDTOs[H].L1Name;
                        VoucherDetailDTO.L2Id = MMToAccountPostDTOs[H].L2Id;
                        VoucherDetailDTO.L2Code = MMToAccountPostDTOs[H].L2Code;
                        VoucherDetailDTO.L2Name = MMToAccountPostDTOs[H].L2Name;
                        VoucherDetailDTO.L3Id = MMToAccountPostDTOs[H].L3Id;
                        VoucherDetailDTO.L3Code = MMToAccountPostDTOs[H].L3Code;
                        VoucherDetailDTO.L3Name = MMToAccountPostDTOs[H].L3Name;
                        VoucherDetailDTO.L4Id = MMToAccountPostDTOs[H].L4Id;
                        VoucherDetailDTO.L4Code = MMToAccountPostDTOs[H].L4Code;
                        VoucherDetailDTO.L4Name = MMToAccountPostDTOs[H].L4Name;
                        VoucherDetailDTO.L5Id = MMToAccountPostDTOs[H].L5Id;
                        VoucherDetailDTO.L5Code = MMToAccountPostDTOs[H].L5Code;
                        VoucherDetailDTO.L5Name = MMToAccountPostDTOs[H].L5Name;
                        VoucherDetailDTO.VoucherDetailVoucherLineNarration = "";


                        // Any cost-category condition on the account's group sets
                        // CostCenterApplicable to 0. An empty result sets it to 1.
                        IList<CostCategoryCondition> CostCategoryCondition = GenericDALLazyLoading.GetCondition<CostCategoryCondition>("AccountGroup.Id",
                            VoucherDetailDTO.VoucherAccountAccountGroupId, FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0, null);
                        if (CostCategoryCondition.Count != 0)
                        {
                            VoucherDetailDTO.VoucherDetailCostCenterApplicable = 0;
                        }
                        else
                        {
                            VoucherDetailDTO.VoucherDetailCostCenterApplicable = 1;
                        }

                        // Bill allocations are attached only to a line whose account has a
                        // non-zero bill allocation type and is also the head's party account.
                        if (VoucherDetailDTO.VoucherAccountBillAllocationType != 0)
                        {
                            if (MMHeadDTO.PartyId == VoucherDetailDTO.VoucherAccountId)
                            {

                                // With no supplied allocations, one allocation is built from this
                                // line. Otherwise the head's own list is used.
                                if (MMHeadDTO.VoucherBillAllocationDTOs == null || MMHeadDTO.VoucherBillAllocationDTOs.Count == 0)
                                {
                                    // Falls back to the head number when the reference number is
                                    // null or empty. For example, reference "" and head number
                                    // "MM/12" give bill number "MM/12".
                                    string BillNumber = VoucherDTO.VoucherReferenceNumber;
                                    if ((BillNumber == "") || (BillNumber == null))
                                    {
                                        BillNumber = MMHeadDTO.MMHeadNumber;
                                    }

                                    AccountsDAL.DTO.Voucher.VoucherBillAllocationDTO VoucherBillAllocationDTO = new AccountsDAL.DTO.Voucher.VoucherBillAllocationDTO();
                                    VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = BillNumber;
                                    // An empty voucher reference leads to the party reference
                                    // number. Otherwise BillNumber, which then equals the voucher
                                    // reference, is used.
                                    if (VoucherDTO.VoucherReferenceNumber == "" || VoucherDTO.VoucherReferenceNumber == null)
                                    {
                                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                    }
                                    else
                                    {
                                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = BillNumber;
                                    }

                                    // A non-empty agreement number replaces the detail number. If
                                    // AgreementNumber is null or empty, the bill number is kept.
                                    if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                                    {
                                        VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                                    }

                                    // The amounts are still signed here. The second loop
                                    // overwrites both from the positive line amount, using the
                                    // line's detail type to set the sign.
                                    VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = VoucherDetailDTO.VoucherDetailAmountFC;
                                    VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = VoucherDetailDTO.VoucherDetailAmountFC;
                                    VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = VoucherDTO.VoucherVoucherDate;
                                    // Formatting to yyyy-MM-dd and parsing back gives today's date
                                    // with a midnight time. The plan and reference dates below get
                                    // the same value.
                                    VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));

                                    VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
                                    VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
                                    VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;
                                    VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                                    VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                                    VoucherBillAllocationDTO.PriceCategoryId = -1;

                                    // Adds to the list that already exists on the new detail DTO,
                                    // rather than assigning a new list as the else branch does.
                                    VoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                                }
                                else if (MMHeadDTO.VoucherBillAllocationDTOs.Count > 0)
                                {
                                    // The list is assigned, not copied, so the sign changes in the
                                    // second loop act on the head's own allocation objects.
                                    VoucherDetailDTO.VoucherBillAllocationArray = MMHeadDTO.VoucherBillAllocationDTOs;
                                }
                            }
                        }




                        // Lines are appended in the order the query returned the rows.
                        VoucherDTO.VoucherDetailArray.Add(VoucherDetailDTO);

                    }


                    //Total Amount 
                    TotalAmount = 0;
                    // Second pass: normalizes each line and builds the total. Serial numbers
                    // restart at 1, so three lines get 1, 2 and 3.
                    int VoucherDetailSlno = 1;
                    for (int d = 0; d < VoucherDTO.VoucherDetailArray.Count; d++)
                    {

                        VoucherDTO.VoucherDetailArray[d].IsCreditMerge = 0;
                        VoucherDTO.VoucherDetailArray[d].IsDebitMerge = 0;
                        VoucherDTO.VoucherDetailArray[d].VoucherDetailSlno = Convert.ToInt16(VoucherDetailSlno); ;

                        // Direction is carried by DetailType, not by the sign. For example, an
                        // amount of -500 becomes 500.
                        VoucherDTO.VoucherDetailArray[d].VoucherDetailAmount = Math.Abs(VoucherDTO.VoucherDetailArray[d].VoucherDetailAmount);
                        VoucherDTO.VoucherDetailArray[d].VoucherDetailAmountFC = Math.Abs(VoucherDTO.VoucherDetailArray[d].VoucherDetailAmountFC);


                        // A zero conversion factor on either field is replaced by 1, so a line
                        // never carries a zero factor.
                        if (VoucherDTO.VoucherDetailArray[d].VoucherDetailAcCurrencyConversion == 0)
                        {
                            VoucherDTO.VoucherDetailArray[d].VoucherDetailAcCurrencyConversion = 1;
                        }
                        if (VoucherDTO.VoucherDetailArray[d].VoucherDetailCurrencyConversion == 0)
                        {
                            VoucherDTO.VoucherDetailArray[d].VoucherDetailCurrencyConversion = 1;
                        }

                        // Only lines with DetailType 0 count toward the total. For example, a
                        // DetailType 0 line of 1000 and a DetailType 1 line of 1000 give a total
                        // of 1000.
                        if (VoucherDTO.VoucherDetailArray[d].VoucherDetailDetailType == 0)
                        {
                            TotalAmount = TotalAmount + Convert.ToDecimal(VoucherDTO.VoucherDetailArray[d].VoucherDetailAmount);
                        }

                        // For generated allocations, a DetailType 0 line gets its positive amount
                        // and any other line gets the negated amount, so 500 becomes -500.
                        // Supplied allocations are negated in place for DetailType values other
                        // than 0 and left as they are for 0.
                        for (int c = 0; c < VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray.Count; c++)
                        {
                            if (MMHeadDTO.VoucherBillAllocationDTOs == null || MMHeadDTO.VoucherBillAllocationDTOs.Count == 0)
                            {

                                if (VoucherDTO.VoucherDetailArray[d].VoucherDetailDetailType == 0)
                                {
                                    VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray[c].VoucherBillAllocationFullAmount = VoucherDTO.VoucherDetailArray[d].VoucherDetailAmount;
                                    VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray[c].VoucherBillAllocationAllocatedAmount = VoucherDTO.VoucherDetailArray[d].VoucherDetailAmount;
                                }
                                else
                                {
                                    VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray[c].VoucherBillAllocationFullAmount = VoucherDTO.VoucherDetailArray[d].VoucherDetailAmount * -1;
                                    VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray[c].VoucherBillAllocationAllocatedAmount = VoucherDTO.VoucherDetailArray[d].VoucherDetailAmount * -1;
                                }
                            }
                            else
                            {
                                if (VoucherDTO.VoucherDetailArray[d].VoucherDetailDetailType != 0)
                                {
                                    VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray[c].VoucherBillAllocationFullAmount = VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray[c].VoucherBillAllocationFullAmount * -1;
                                    VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray[c].VoucherBillAllocationAllocatedAmount = VoucherDTO.VoucherDetailArray[d].VoucherBillAllocationArray[c].VoucherBillAllocationAllocatedAmount * -1;
                                }
                            }
                        }
                        // Each supplied instrument is attached to every line whose account matches
                        // its AccountId. VoucherInstrumentDTOs is read without a null check.
                        for (int I = 0; I < MMHeadDTO.VoucherInstrumentDTOs.Count; I++)
                        {
                            if (VoucherDTO.VoucherDetailArray[d].VoucherAccountId == MMHeadDTO.VoucherInstrumentDTOs[I].AccountId)
                            {
                                VoucherDTO.VoucherDetailArray[d].VoucherInstrumentArray.Add(MMHeadDTO.VoucherInstrumentDTOs[I]);
                            }
                        }





                        VoucherDetailSlno = VoucherDetailSlno + 1;
                    }

                    // When IsCashCredit is 0 and the payment mode is 0, one default instrument is
                    // added to the first line. Indexing [0] throws ArgumentOutOfRangeException if
                    // the query returned no rows.
                    if (BIZTransactionType.IsCashCredit == 0)
                    {
                        if (MMHeadDTO.MMHeadModeOfPayment == 0)
                        {

                            AccountsDAL.DTO.Voucher.VoucherInstrumentDTO VoucherInstrumentDTO = new AccountsDAL.DTO.Voucher.VoucherInstrumentDTO();
                            VoucherInstrumentDTO.AccountId = VoucherDTO.VoucherDetailArray[0].VoucherAccountId;
                            VoucherInstrumentDTO.BankAccountId = VoucherDTO.VoucherDetailArray[0].VoucherAccountId;
                            VoucherInstrumentDTO.VoucherInstrumentSlno = 1;
                            // The first instrument of type 0 is used. If there is none,
                            // InstrumentId keeps its default value.
                            string QueryForAccountId = "select INSTRUMENTID as InstrumentId from MINSTRUMENT where INSTRUMENTTYPE=0";
                            List<AccountsDAL.DTO.Instrument.InstrumentDTO> AccountsDTOs = GenericDALLazyLoading.ExceuteSelectQuery<AccountsDAL.DTO.Instrument.InstrumentDTO>(QueryForAccountId, LoginDTO, -1, -1, null);

                            if (AccountsDTOs.Count != 0)
                            {
                                VoucherInstrumentDTO.InstrumentId = AccountsDTOs[0].InstrumentId;
                            }


                            // Every instrument date takes the voucher date.
                            VoucherInstrumentDTO.VoucherInstrumentDate = VoucherDTO.VoucherVoucherDate;
                            VoucherInstrumentDTO.VoucherDate = VoucherDTO.VoucherVoucherDate;
                            VoucherInstrumentDTO.VoucherInstrumentBouncedDate = VoucherDTO.VoucherVoucherDate;
                            VoucherInstrumentDTO.VoucherInstrumentCancelDate = VoucherDTO.VoucherVoucherDate;
                            VoucherInstrumentDTO.VoucherInstrumentDepositDate = VoucherDTO.VoucherVoucherDate;
                            VoucherInstrumentDTO.VoucherInstrumentRealisedDate = VoucherDTO.VoucherVoucherDate;
                            VoucherInstrumentDTO.VoucherInstrumentDrawnOnBank = "";
                            VoucherInstrumentDTO.VoucherInstrumentDrawnOnBranch = "";
                            // Taken from the first line after the second loop, so the amount is
                            // already positive.
                            VoucherInstrumentDTO.VoucherInstrumentAmount = VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount;
                            VoucherInstrumentDTO.VoucherInstrumentNumber = "";

                            VoucherInstrumentDTO.VoucherInstrumentFCAmount = VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC;

                            VoucherDTO.VoucherDetailArray[0].VoucherInstrumentArray.Add(VoucherInstrumentDTO);
                        }
                    }
                


                // The header amount is the DetailType 0 total computed in the second loop, and the
                // FC amount has the same value.
                VoucherDTO.VoucherVoucherAmount = Convert.ToDouble(TotalAmount);
                VoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(TotalAmount);
                VoucherDTO.CurrencyId = MMHeadDTO.CurrencyId;
                VoucherDTO.VoucherConversionFactor = MMHeadDTO.MMHeadCurrencyConversion;

                    VoucherDTO.VoucherStatus = 1;

                // The head DTO keeps this object. A different object returned by the call below is
                // not assigned back to it.
                MMHeadDTO.VoucherDTO = VoucherDTO;

                // Gets the same DAL instance, so any reads or writes made there share this session
                // and transaction. Its return value becomes the voucher that is serialized.
                VoucherDTO = MMHeadLib.AutoAllocationFormaingIfSettingFound(VoucherDTO, LoginDTO, GenericDALLazyLoading);
                // Reached only after forming and auto allocation have both finished without an
                // exception.
                GenericDALLazyLoading.Commit();
                ResultJson = CommonDAL.SerializeJosn(VoucherDTO);

                return ResultJson;
            }
            catch (Exception ee)
            {
                // The DAL is null only if its constructor threw, and in that case there is nothing
                // to roll back.
                if (GenericDALLazyLoading != null)
                {
                    GenericDALLazyLoading.Rollback();
                }

                // Rethrown after the rollback, so the caller still sees the failure.
                throw ee;
            }
            finally
            {
                // Runs after the return value has been computed, so clearing ResultJson here does
                // not change the string returned.
                Query = "";
                CommonDAL = null;
                MMToAccountPostDTOs = null;
                GenericDALLazyLoading = null;
                MMHeadLib = null;
                ResultJson = "";
            }

        }


    }

}
