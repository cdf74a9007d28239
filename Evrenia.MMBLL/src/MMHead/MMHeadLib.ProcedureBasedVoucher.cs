/*
 * Turns a material-management head record into accounting documents through raw SQL run by the
 * passed IGenericLazyLoadingFrameDAL. VoucherFormingFromMMHeadProcedureBased has the
 * MM2AccountPost stored procedure fill a session temp table, joins those summary rows with account
 * and dimension masters, and turns each row into a voucher detail line with bill allocations and
 * instruments. It then normalises the lines, totals them and attaches the voucher to the head
 * before running the allocation helpers. FormDimesionForVoucher stamps one set of L1–L5 dimension
 * ids on every voucher line, taken from the first MM detail for bulk imports or from the store's
 * default dimension value set otherwise. FormingGSTAdvancePayment loads the posted vouchers of the
 * documents listed in GSTDocumentIds and builds an unsaved payment with one detail per account
 * line they share with the head's voucher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using System.Collections;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.MMHead;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsDAL.CustomCode.Voucher;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.AccountsDAL.DTO.Payment;
using Evrenia.AdminDAL.Poco;
using System.Data;
using DatabaseType = Evrenia.FrameworkDAL.Constant.DatabaseTypeConstant;
// Start: 4037-For Purchase Order Issue
// End: 4037

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadLib : IMMHeadLib
    {
        #region IMMVoucherGen Members

        //START: 3860-Issue Within OU- Wrong Account Posting
        public MMHeadDTO VoucherFormingFromMMHeadProcedureBased(MMHeadDTO MMHeadDTO, string DocumentNumber, BIZTransactionType biztype, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null)
        {
            // Holds each SQL batch in turn: first the temp-table build, then the summary select.
            string WhereClause90 = "";

            ICommonFunctionFrameDAL CommonFunctions9 = new CommonFunctionFrameDAL();
            // declaration of the list
            IList<MMToAccountPostDTO> MMToAccountPostDTOs = new List<MMToAccountPostDTO>();
            

            
            try
            {
                // Only SQL Server is accepted, because the batches below use T-SQL features
                // (OBJECT_ID on tempdb, local temp tables, INSERT ... EXEC). Any other
                // DatabaseType raises MethodNotAllowedException before any query runs.
                if (LoginDTO.DatabaseType != DatabaseType.SQLDatabase)
                {
                    throw new MethodNotAllowedException("Option is not given for given db..Pl check Biztype setting account post type should be Yes..");
                }
                // GenericLazy1 must be non-null: despite its null default it is used without a
                // check from here on, first to flush its session before the raw SQL batches run.
                GenericLazy1.SessionFlush();
               
                // Drops any #TEMPMM2SUMMARY left over on this connection, recreates it, and fills
                // it with INSERT ... EXEC of MM2AccountPost for this document with 0 as the second
                // argument. INSERT ... EXEC maps columns by position, so the six CREATE TABLE
                // columns must stay in the order of the procedure's result set.
                WhereClause90 = @"IF OBJECT_ID('TEMPDB.DBO.#TEMPMM2SUMMARY', 'U') IS NOT NULL DROP TABLE #TEMPMM2SUMMARY ;
              CREATE TABLE #TEMPMM2SUMMARY (ACCOUNTID INT,ACCOUNTNAME VARCHAR(2000),COSTCENTERID INT ,BIZDIMENSIONVALUESETID INT ,	DETAILTYPE INT,	AMOUNT NUMERIC(18,4))
             insert into #TEMPMM2SUMMARY  Exec MM2AccountPost :documentid, 0";

                // The :documentid token is replaced as text. For example, MMHeadId 125 turns the
                // last line into "Exec MM2AccountPost 125, 0".
                WhereClause90 = WhereClause90.Replace(":documentid", MMHeadDTO.MMHeadId.ToString());
                // This batch returns nothing; only the filled temp table matters. SQL Server keeps
                // a # table only for the connection that created it, so the select below must run
                // on that same connection.
                GenericLazy1.ExceuteQuery(WhereClause90, LoginDTO);

                // Each alias matches an MMToAccountPostDTO property read in the loop below. All
                // joins are inner joins. A summary row whose dimension value set, account, or any
                // one of its five dimension values is missing from the masters drops out of the
                // voucher. The Code and Name columns for each level both take
                // BIZDIMENSIONVALUECODE.
                WhereClause90 = @"select A.ACCOUNTID AS AccountId,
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

                // One DTO per joined row. The select has no ORDER BY, so the database's row order
                // becomes the order of the voucher lines.
                MMToAccountPostDTOs = GenericLazy1.ExceuteSelectQuery<MMToAccountPostDTO>(WhereClause90, LoginDTO);

                // Header fields come from the head, except OU and period, which come from the
                // login's working OU and working period.
                Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO AccountsVoucherDTO = new Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO();

                AccountsVoucherDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                // The voucher number stays empty. DocumentNumber is used only to find an already
                // posted voucher and as a bill-allocation fallback.
                AccountsVoucherDTO.VoucherVoucherNumber = "";
                AccountsVoucherDTO.OrganizationUnitId = LoginDTO.WorkOUId;
                AccountsVoucherDTO.TempTotalNetValue = MMHeadDTO.MMHeadTotalNetValue;
                AccountsVoucherDTO.VoucherVoucherDate = MMHeadDTO.MMHeadDate;
                AccountsVoucherDTO.VoucherReferenceDate = MMHeadDTO.MMHeadDate;
                AccountsVoucherDTO.VoucherValidTillDate = MMHeadDTO.MMHeadDate;
                AccountsVoucherDTO.PeriodId = LoginDTO.WorkPeriodId;
                AccountsVoucherDTO.VoucherReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                AccountsVoucherDTO.BizTransactionClassId = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;

                // For an existing head, a voucher already stored under DocumentNumber in the same
                // OU, period and transaction type supplies its id and version. The built voucher
                // then carries that existing voucher's identity. A null DocumentNumber becomes an
                // empty string, and single quotes are doubled so the value stays one SQL string
                // literal.
                if (MMHeadDTO.MMHeadId != 0)
                {
                    string voucher = "Select VoucherId as Id,version as Version  from TVOUCHER where VOUCHERNUMBER in ('" + (DocumentNumber ?? "").Replace("'", "''") + "') and OUID=" + AccountsVoucherDTO.OrganizationUnitId + " and PERIODID=" + AccountsVoucherDTO.PeriodId + " and BIZTRANSACTIONTYPEID=" + AccountsVoucherDTO.BizTransactionTypeId + "";
                    IList<Evrenia.AccountsDAL.Poco.Voucher> VoucherPOCO1 = GenericLazy1.ExceuteSelectQuery<Evrenia.AccountsDAL.Poco.Voucher>(voucher, LoginDTO);
                    // If several vouchers match, the first row wins. If none match, VoucherId and
                    // VoucherVersion keep their defaults.
                    if (VoucherPOCO1.Count > 0)
                    {
                        AccountsVoucherDTO.VoucherId = VoucherPOCO1[0].Id;
                        AccountsVoucherDTO.VoucherVersion = VoucherPOCO1[0].Version;
                    }
                }


                // Builds one voucher line per summary row. The serial number set here is
                // reassigned in the second pass below.
                for (int i = 0; i < MMToAccountPostDTOs.Count; i++)
                {
                    Evrenia.AccountsDAL.DTO.Voucher.VoucherDetailDTO AccountsVoucherDetailDTO = new Evrenia.AccountsDAL.DTO.Voucher.VoucherDetailDTO();
                    AccountsVoucherDetailDTO.VoucherAccountId = MMToAccountPostDTOs[i].AccountId;
                    AccountsVoucherDetailDTO.InterOUId = LoginDTO.WorkOUId;
                    AccountsVoucherDetailDTO.VoucherAccountCode = MMToAccountPostDTOs[i].AccountCode;
                    AccountsVoucherDetailDTO.VoucherAccountName = MMToAccountPostDTOs[i].AccountName;
                    // Convert.ToByte throws OverflowException for values outside 0–255, so
                    // BillAllocationType and DetailType must fit in a byte.
                    AccountsVoucherDetailDTO.VoucherAccountBillAllocationType = Convert.ToByte(MMToAccountPostDTOs[i].BillAllocationType);
                    AccountsVoucherDetailDTO.VoucherAccountAccountGroupId = MMToAccountPostDTOs[i].AccountGroupId;
                    AccountsVoucherDetailDTO.VoucherDetailDetailType = Convert.ToByte(MMToAccountPostDTOs[i].DetailType);
                    // The same amount goes into both the local and the foreign-currency fields,
                    // with the line conversion rate fixed at 1 below. The sign coming from the
                    // procedure is kept until the second pass.
                    AccountsVoucherDetailDTO.VoucherDetailAmount = Convert.ToDouble(MMToAccountPostDTOs[i].Amount);
                    AccountsVoucherDetailDTO.VoucherDetailAmountFC = Convert.ToDouble(MMToAccountPostDTOs[i].Amount);
                    AccountsVoucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                    AccountsVoucherDetailDTO.CurrencyCode = "";
                    AccountsVoucherDetailDTO.CurrencyName = "";
                    AccountsVoucherDetailDTO.VoucherDetailCurrencyConversion = 1;
                    AccountsVoucherDetailDTO.VoucherDetailSlno = Convert.ToInt16(i + 1);
                    AccountsVoucherDetailDTO.CostCenterId = MMToAccountPostDTOs[i].CostCenterId;
                    AccountsVoucherDetailDTO.L1Id = MMToAccountPostDTOs[i].L1Id;
                    AccountsVoucherDetailDTO.L2Id = MMToAccountPostDTOs[i].L2Id;
                    AccountsVoucherDetailDTO.L3Id = MMToAccountPostDTOs[i].L3Id;
                    AccountsVoucherDetailDTO.L4Id = MMToAccountPostDTOs[i].L4Id;
                    AccountsVoucherDetailDTO.L5Id = MMToAccountPostDTOs[i].L5Id;
                    AccountsVoucherDetailDTO.TempAccountType = MMToAccountPostDTOs[i].AccountType;
                    // Runs one query per line for CostCategoryCondition rows tied to the line's
                    // account group. Any match sets the cost-center-applicable flag to 0, and no
                    // match sets it to 1.
                    IList<CostCategoryCondition> CostCons = GenericLazy1.GetCondition<CostCategoryCondition>("AccountGroup.Id", AccountsVoucherDetailDTO.VoucherAccountAccountGroupId, OperationType.Equal, LoginDTO);
                    if (CostCons.Count != 0)
                    {
                        AccountsVoucherDetailDTO.VoucherDetailCostCenterApplicable = 0;
                    }
                    else
                    {
                        AccountsVoucherDetailDTO.VoucherDetailCostCenterApplicable = 1;
                    }
                    // Bill allocations are attached only to a line whose account has a non-zero
                    // bill allocation type and whose account id equals the head's PartyId.
                    if (AccountsVoucherDetailDTO.VoucherAccountBillAllocationType != 0)
                    {
                        if (MMHeadDTO.PartyId == AccountsVoucherDetailDTO.VoucherAccountId)
                        {
                            // When the head brings no allocations, exactly one is generated for
                            // this line. Otherwise the head's allocation list is assigned to the
                            // line as it stands.
                            if (MMHeadDTO.VoucherBillAllocationDTOs.Count == 0 || MMHeadDTO.VoucherBillAllocationDTOs == null)
                            {
                                // Worked case: with an empty voucher reference, DocumentNumber
                                // "D-9", party reference "P-1" and no agreement, the detail number
                                // is "D-9" and the reference is "P-1". With voucher reference
                                // "R-5", both become "R-5". A non-empty AgreementNumber then
                                // replaces the detail number in either case.
                                string DetailNumber = AccountsVoucherDTO.VoucherReferenceNumber;
                                if (DetailNumber == "" || DetailNumber == null)
                                {
                                    DetailNumber = DocumentNumber;
                                }
                                VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                                VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = DetailNumber;
                                if (AccountsVoucherDTO.VoucherReferenceNumber == "" || AccountsVoucherDTO.VoucherReferenceNumber == null)
                                {
                                    VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                }
                                else
                                {
                                    VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = DetailNumber;
                                }
                                if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                                {
                                    VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                                }
                                // These amounts start at the signed FC amount. When the head
                                // supplied no allocations, the second pass overwrites them from
                                // the line's absolute amount.
                                VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = AccountsVoucherDetailDTO.VoucherDetailAmountFC;
                                VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = AccountsVoucherDetailDTO.VoucherDetailAmountFC;
                                VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = AccountsVoucherDTO.VoucherVoucherDate;
                                // Formatting to yyyy-MM-dd and parsing back strips the time of
                                // day. Due, plan and reference dates are therefore today at
                                // midnight, while the detail date is the voucher date.
                                VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;
                                VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                                VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                                VoucherBillAllocationDTO.PriceCategoryId = -1;
                                AccountsVoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                            }
                            else if (MMHeadDTO.VoucherBillAllocationDTOs.Count > 0)
                            {
                                AccountsVoucherDetailDTO.VoucherBillAllocationArray = MMHeadDTO.VoucherBillAllocationDTOs;
                            }
                        }

                    }
                    // Each line is added even when no allocation or instrument was attached.
                    AccountsVoucherDTO.VoucherDetailArray.Add(AccountsVoucherDetailDTO);
                }
                // The second pass clears the merge flags and renumbers lines from 1 in list order.
                // It makes every amount non-negative, turns zero conversion factors into 1, and
                // sums the detail-type-0 amounts into TotalAmount.
                decimal TotalAmount = 0;
                int Ctr = 1;
                for (int zz = 0; zz < AccountsVoucherDTO.VoucherDetailArray.Count; zz++)
                {
                    AccountsVoucherDTO.VoucherDetailArray[zz].IsCreditMerge = 0;
                    AccountsVoucherDTO.VoucherDetailArray[zz].IsDebitMerge = 0;
                    AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailSlno = Convert.ToInt16(Ctr);
                    // After these two lines, every line amount is non-negative, whatever sign the
                    // procedure returned.
                    AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmount = Math.Abs(AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmount);
                    AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmountFC = Math.Abs(AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmountFC);

                    if (AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAcCurrencyConversion == 0)
                    {
                        AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAcCurrencyConversion = 1;
                    }
                    if (AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailCurrencyConversion == 0)
                    {
                        AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailCurrencyConversion = 1;
                    }

                    // Only detail-type-0 lines count. For example, lines (type 0, -500), (type 0,
                    // 200) and (type 1, 700) give 500 + 200 = 700, the figure later used as the
                    // voucher amount.
                    if (AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailDetailType == 0)
                    {
                        TotalAmount = TotalAmount + Convert.ToDecimal(AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmount);
                    }

                    // For generated allocations, a type-0 line gets its absolute amount and any
                    // other type gets it negated; for example, a type-1 line of 700 gets -700. For
                    // head-supplied allocations, a type-0 line keeps its amounts and any other
                    // type has them negated.
                    for (int xx = 0; xx < AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray.Count; xx++)
                    {
                        if (MMHeadDTO.VoucherBillAllocationDTOs.Count == 0)
                        {
                            if (AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailDetailType == 0)
                            {
                                AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray[xx].VoucherBillAllocationFullAmount = AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmount;
                                AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray[xx].VoucherBillAllocationAllocatedAmount = AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmount;
                            }
                            else
                            {
                                AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray[xx].VoucherBillAllocationFullAmount = AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmount * -1;
                                AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray[xx].VoucherBillAllocationAllocatedAmount = AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailAmount * -1;
                            }
                        }
                        else
                        {
                            if (AccountsVoucherDTO.VoucherDetailArray[zz].VoucherDetailDetailType == 0)
                            {

                            }
                            else
                            {
                                AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray[xx].VoucherBillAllocationFullAmount = AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray[xx].VoucherBillAllocationFullAmount * -1;
                                AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray[xx].VoucherBillAllocationAllocatedAmount = AccountsVoucherDTO.VoucherDetailArray[zz].VoucherBillAllocationArray[xx].VoucherBillAllocationAllocatedAmount * -1;
                            }
                        }

                    }

                    // Each head instrument is added to every line whose account id equals the
                    // instrument's AccountId. If several lines share that account, the same
                    // instrument is attached to each of them.
                    for (int ccn = 0; ccn < MMHeadDTO.VoucherInstrumentDTOs.Count; ccn++)
                    {
                        if (AccountsVoucherDTO.VoucherDetailArray[zz].VoucherAccountId == MMHeadDTO.VoucherInstrumentDTOs[ccn].AccountId)
                        {
                            AccountsVoucherDTO.VoucherDetailArray[zz].VoucherInstrumentArray.Add(MMHeadDTO.VoucherInstrumentDTOs[ccn]);
                        }
                    }

                    Ctr = Ctr + 1;
                }

                // Runs only when the transaction type's IsCashCredit is 0 and the head's mode of
                // payment is 0. It builds one instrument from the first voucher line's account and
                // amounts, so at least one line must exist, or indexing [0] throws
                // ArgumentOutOfRangeException.
                if (biztype.IsCashCredit == 0)
                {
                    if (MMHeadDTO.MMHeadModeOfPayment == 0)
                    {
                        VoucherInstrumentDTO Instrument = new VoucherInstrumentDTO();
                        Instrument.AccountId = AccountsVoucherDTO.VoucherDetailArray[0].VoucherAccountId;
                        Instrument.BankAccountId = AccountsVoucherDTO.VoucherDetailArray[0].VoucherAccountId;
                        Instrument.VoucherInstrumentSlno = 1;
                        // Takes the first MINSTRUMENT row with INSTRUMENTTYPE 0. With no such row,
                        // InstrumentId keeps its default.
                        string InstrumentList = "select INSTRUMENTID as InstrumentId from MINSTRUMENT where INSTRUMENTTYPE=0";
                        List<Evrenia.AccountsDAL.DTO.Instrument.InstrumentDTO> InstruDTO = GenericLazy1.ExceuteSelectQuery<Evrenia.AccountsDAL.DTO.Instrument.InstrumentDTO>(InstrumentList, LoginDTO);
                        if (InstruDTO.Count != 0)
                        {
                            Instrument.InstrumentId = InstruDTO[0].InstrumentId;
                        }
                        Instrument.VoucherInstrumentDate = AccountsVoucherDTO.VoucherVoucherDate;
                        Instrument.VoucherDate = AccountsVoucherDTO.VoucherVoucherDate;
                        Instrument.VoucherInstrumentBouncedDate = AccountsVoucherDTO.VoucherVoucherDate;
                        Instrument.VoucherInstrumentCancelDate = AccountsVoucherDTO.VoucherVoucherDate;
                        Instrument.VoucherInstrumentDepositDate = AccountsVoucherDTO.VoucherVoucherDate;
                        Instrument.VoucherInstrumentRealisedDate = AccountsVoucherDTO.VoucherVoucherDate;
                        Instrument.VoucherInstrumentDrawnOnBank = "";
                        Instrument.VoucherInstrumentDrawnOnBranch = "";
                        Instrument.VoucherInstrumentAmount = AccountsVoucherDTO.VoucherDetailArray[0].VoucherDetailAmount;
                        Instrument.VoucherInstrumentNumber = "";
                        Instrument.VoucherInstrumentFCAmount = AccountsVoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC;
                        // The same instrument instance is added to every line whose
                        // TempAccountType is 1, so a change to it on one line shows on all of
                        // them.
                        for (int xxx = 0; xxx < AccountsVoucherDTO.VoucherDetailArray.Count; xxx++)
                        {
                            if (AccountsVoucherDTO.VoucherDetailArray[xxx].TempAccountType == 1)
                            {
                                AccountsVoucherDTO.VoucherDetailArray[xxx].VoucherInstrumentArray.Add(Instrument);
                            }
                        }
                    }
                }

                // Both voucher amounts equal the detail-type-0 total from the second pass.
                // Currency and conversion factor come from the head.
                AccountsVoucherDTO.VoucherVoucherAmount = Convert.ToDouble(TotalAmount);
                AccountsVoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(TotalAmount);
                AccountsVoucherDTO.CurrencyId = MMHeadDTO.CurrencyId;
                AccountsVoucherDTO.VoucherConversionFactor = Convert.ToDouble(MMHeadDTO.MMHeadCurrencyConversion);
                AccountsVoucherDTO.VoucherStatus = 1;
                // The voucher is attached to the head before the allocation helpers run. Their
                // return values go only into the local AccountsVoucherDTO, not back into
                // MMHeadDTO.VoucherDTO.
                MMHeadDTO.VoucherDTO = AccountsVoucherDTO;

                // Bulk imports get AutoAdustDetailWithAllocation first.
                // AutoAllocationFormaingIfSettingFound then runs for every head.
                if (MMHeadDTO.BulkImport)
                {
                    AccountsVoucherDTO = AutoAdustDetailWithAllocation(AccountsVoucherDTO, LoginDTO, GenericLazy1);
                }
                //3217--Automatically Unlink outstanding if unlinking issue
                AccountsVoucherDTO = AutoAllocationFormaingIfSettingFound(AccountsVoucherDTO, LoginDTO, GenericLazy1);

                MMHeadDTO.VoucherDTO.BulkImport = MMHeadDTO.BulkImport;


                // Returns the same head instance it received, now carrying the voucher in
                // VoucherDTO and IsAccountPosting set to 3.
                MMHeadDTO.IsAccountPosting = 3;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        //END: 3860-Issue Within OU- Wrong Account Posting


        /// <summary>
        /// Form Dimesion For Voucher In MM
        /// </summary>
        public AccountsDAL.DTO.Voucher.VoucherDTO FormDimesionForVoucher(MMHeadDTO MMHeadDTO, int StoreId, AccountsDAL.DTO.Voucher.VoucherDTO VoucherDTO, IGenericLazyLoadingFrameDAL GenericLazy, LoginDTO LoginDTO)
        {
            string sqlquery = "";
            // -1 stands for "no dimension value set found" throughout this method and leaves the
            // voucher lines untouched.
            int Bizdimensionvaluesetid = -1;
            IList<BizDimensionValueSetPicklistDTO> BizPick = new List<BizDimensionValueSetPicklistDTO>();
            try
            {
                // For a bulk import, every voucher line copies L1–L5 from the first MM detail. If
                // MMDetailArray is empty, the lines keep their current ids.
                if (MMHeadDTO.BulkImport)
                {
                    for (int aa = 0; aa < VoucherDTO.VoucherDetailArray.Count; aa++)
                    {
                        if (MMHeadDTO.MMDetailArray.Count > 0)
                        {
                            VoucherDTO.VoucherDetailArray[aa].L1Id = MMHeadDTO.MMDetailArray[0].L1Id;
                            VoucherDTO.VoucherDetailArray[aa].L2Id = MMHeadDTO.MMDetailArray[0].L2Id;
                            VoucherDTO.VoucherDetailArray[aa].L3Id = MMHeadDTO.MMDetailArray[0].L3Id;
                            VoucherDTO.VoucherDetailArray[aa].L4Id = MMHeadDTO.MMDetailArray[0].L4Id;
                            VoucherDTO.VoucherDetailArray[aa].L5Id = MMHeadDTO.MMDetailArray[0].L5Id;
                        }
                    }


                }
                else
                {
                    // StoreId -1 skips the lookup and returns the voucher unchanged.
                    if (StoreId != -1)
                    {
                        sqlquery = @"select DEFAULTBIZDIMENSIONVALUESETID from Mstore where  storeid =" + StoreId.ToString() + @"";


                        // The non-generic select yields the scalar DEFAULTBIZDIMENSIONVALUESETID
                        // values; only the first is used. If the store is not found or its default
                        // set is -1, nothing changes.
                        IList Store = GenericLazy.ExceuteSelectQuery(sqlquery, LoginDTO);
                        if (Store.Count > 0)
                        {
                            Bizdimensionvaluesetid = Convert.ToInt32(Store[0]);
                            if (Bizdimensionvaluesetid != -1)
                            {
                                // Resolves the set into its five dimension value ids with inner
                                // joins, so a set missing any one of its five values returns no
                                // row and leaves the lines unchanged.
                                sqlquery = @"select
          aa.BIZDIMENSIONVALUESETID as Id,    
          v1.BIZDIMENSIONVALUEID as L1Id,    
          v1.BIZDIMENSIONVALUENAME as L1Name,  
          v2.BIZDIMENSIONVALUEID as L2Id,   
          v2.BIZDIMENSIONVALUENAME as L2Name,   
          v3.BIZDIMENSIONVALUEID as L3Id,   
          v3.BIZDIMENSIONVALUENAME as L3Name,    
          v4.BIZDIMENSIONVALUEID as L4Id,   
          v4.BIZDIMENSIONVALUENAME as L4Name,    
          v5.BIZDIMENSIONVALUEID as L5Id,   
          v5.BIZDIMENSIONVALUENAME as L5Name

          from
            MBIZDIMENSIONVALUESET aa,
            MBIZDIMENSIONVALUE v1,
            MBIZDIMENSIONVALUE v2,
            MBIZDIMENSIONVALUE v3,
            MBIZDIMENSIONVALUE v4,
            MBIZDIMENSIONVALUE v5
          where 1=1
           and aa.v1 = v1.BIZDIMENSIONVALUEID
           and aa.v2 = v2.BIZDIMENSIONVALUEID
          and aa.v3 = v3.BIZDIMENSIONVALUEID
           and aa.v4 = v4.BIZDIMENSIONVALUEID
           and aa.v5 = v5.BIZDIMENSIONVALUEID
";
                                // The set id is appended as a number on its own line, after the
                                // last join condition.
                                sqlquery = sqlquery + "\r\n and aa.BIZDIMENSIONVALUESETID=" + Bizdimensionvaluesetid.ToString();
                                // Unlike the other reads in this method, this one uses
                                // ExceuteSelectQuerySameSession.
                                BizPick = GenericLazy.ExceuteSelectQuerySameSession<BizDimensionValueSetPicklistDTO>(sqlquery, LoginDTO);
                                if (BizPick.Count > 0)
                                {
                                    // All lines receive identical L1–L5 values, replacing whatever
                                    // the voucher-forming step put there.
                                    for (int aa = 0; aa < VoucherDTO.VoucherDetailArray.Count; aa++)
                                    {
                                        VoucherDTO.VoucherDetailArray[aa].L1Id = BizPick[0].L1Id;
                                        VoucherDTO.VoucherDetailArray[aa].L2Id = BizPick[0].L2Id;
                                        VoucherDTO.VoucherDetailArray[aa].L3Id = BizPick[0].L3Id;
                                        VoucherDTO.VoucherDetailArray[aa].L4Id = BizPick[0].L4Id;
                                        VoucherDTO.VoucherDetailArray[aa].L5Id = BizPick[0].L5Id;
                                    }
                                }
                            }

                        }
                    }
                }

                // Returns the same VoucherDTO instance it was given, modified in place.
                return VoucherDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        // End: 4037-For Purchase Order Issue

        public PaymentDTO FormingGSTAdvancePayment(MMHeadDTO MMHeadDTO, int BizTransactionTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null)
        {
            try
            {
                PaymentDTO PaymentDTO = new PaymentDTO();
                List<VoucherDTO> VoucherDTOs = new List<VoucherDTO>();
                List<Evrenia.AccountsDAL.DTO.Payment.PaymentDetailDTO> PaymentDetailDTOs = new List<Evrenia.AccountsDAL.DTO.Payment.PaymentDetailDTO>();
                // Null becomes "" through + "". The text is split on commas and trimmed, and only
                // pieces that parse as long are kept; for example, " 12, x,34 ," becomes "12,34".
                // If no piece parses, the IN list is empty and SQL Server rejects the query as a
                // syntax error.
                string GSTDocumentIds = string.Join(",", (MMHeadDTO.GSTDocumentIds + "").Split(',').Select(s => s.Trim()).Where(s => { long n; return long.TryParse(s, out n); }));
                string SqlquAdvance = @"SELECT VOUCHERID AS Id FROM TMMHEAD WHERE DOCUMENTID IN (" + GSTDocumentIds + ")";
                // Returns one VOUCHERID per TMMHEAD row of the listed documents.
                List<VoucherPicklistDTO> VoucherPickList = GenericLazy.ExceuteSelectQuery<VoucherPicklistDTO>(SqlquAdvance, LoginDTO);
                double VoucherAmount = 0;
                // No rows raises "Document is not available!". A row with voucher id -1 raises a
                // validation error that stops the whole method, even when the other documents have
                // vouchers.
                if (VoucherPickList.Count != 0)
                {
                    IVoucherDAL VoucherDAL = new VoucherDAL();
                    for (int i = 0; i < VoucherPickList.Count; i++)
                    {
                        if (VoucherPickList[i].Id != -1)
                        {
                            List<VoucherDTO> PDTOs = new List<VoucherDTO>();

                            // Loads the full voucher and uses only the first DTO returned. An
                            // empty result would throw on PDTOs[0].
                            PDTOs = VoucherDAL.GetSelectedVoucher(VoucherPickList[i].Id, LoginDTO);
                            VoucherDTOs.Add(PDTOs[0]);
                        }
                        else
                        {
                            throw new ValidationFaliedException("Make Sure Voucher is posted for Advance.Please enable account posting for Advance biztrasnaction type");
                        }

                    }
                }
                else
                {
                    throw new ValidationFaliedException("Document is not available!");
                }
                VoucherAmount = 0;
                for (int ss = 0; ss < VoucherDTOs.Count; ss++)
                {
                    for (int jj = 0; jj < VoucherDTOs[ss].VoucherDetailArray.Count; jj++)
                    {
                        if (VoucherDTOs[ss].VoucherDetailArray[jj].VoucherAccountType != AccountType.TaxAccountType && jj > 1)
                        {
                            VoucherAmount = VoucherDTOs[ss].VoucherDetailArray[jj].VoucherDetailAmount;
                        }
                    }
                }
                // Details are built only when the head's IsAccountPosting is 0 and it has a
                // VoucherDTO. Each pair of an advance voucher line and a head voucher line with
                // the same account id yields one detail. For example, two advance lines on account
                // 40 against one head line on account 40 give two details.
                if (MMHeadDTO.IsAccountPosting == 0)
                {
                    if (MMHeadDTO.VoucherDTO != null)
                    {
                        for (int mm = 0; mm < VoucherDTOs.Count; mm++)
                        {
                            for (int bb = 0; bb < VoucherDTOs[mm].VoucherDetailArray.Count; bb++)
                            {
                                for (int yy = 0; yy < MMHeadDTO.VoucherDTO.VoucherDetailArray.Count; yy++)
                                {
                                    if (MMHeadDTO.VoucherDTO.VoucherDetailArray[yy].VoucherAccountId == VoucherDTOs[mm].VoucherDetailArray[bb].VoucherAccountId)
                                    {
                                        Evrenia.AccountsDAL.DTO.Payment.PaymentDetailDTO PayDetail = new Evrenia.AccountsDAL.DTO.Payment.PaymentDetailDTO();
                                        PayDetail.PayToAccountId = MMHeadDTO.VoucherDTO.VoucherDetailArray[yy].VoucherAccountId;
                                        // The amount comes from the advance voucher line, while
                                        // the remarks come from the matching head line's
                                        // narration.
                                        PayDetail.PaymentDetailAmountRequired = VoucherDTOs[mm].VoucherDetailArray[bb].VoucherDetailAmount;
                                        PayDetail.PaymentDetailRemarks = MMHeadDTO.VoucherDTO.VoucherDetailArray[yy].VoucherDetailVoucherLineNarration;
                                        PaymentDetailDTOs.Add(PayDetail);
                                    }

                                }
                            }

                        }
                    }
                }
                // OU and period come from the head itself here, not from the login as in the
                // voucher-forming method.
                PaymentDTO.BizTransactionTypeId = BizTransactionTypeId;
                PaymentDTO.PaymentId = 0;
                PaymentDTO.OUId = MMHeadDTO.OUId;
                PaymentDTO.PeriodId = MMHeadDTO.MMHeadPeriodId;
                PaymentDTO.PaymentNumber = "";
                PaymentDTO.PaymentDate = MMHeadDTO.MMHeadDate;
                PaymentDTO.PaymentReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                PaymentDTO.PaymentReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                PaymentDTO.PreparedById = MMHeadDTO.InchargeId;
                PaymentDTO.PaymentStatus = PaymentStatus.Saved;

                // Every detail gets serial number 1 and zero ids and paid amount, is linked to
                // this head as an MMHead object, and has -1 for instrument and voucher.
                for (int i = 0; i < PaymentDetailDTOs.Count; i++)
                {
                    PaymentDetailDTOs[i].PaymentDetailId = 0;
                    PaymentDetailDTOs[i].PaymentId = 0;
                    PaymentDetailDTOs[i].PaymentDetailSlNo = 1;
                    PaymentDetailDTOs[i].PaymentDetailPaymentType = 0;
                    PaymentDetailDTOs[i].ObjectTypeId = EntityConstant.ObjectMMHead;
                    PaymentDetailDTOs[i].PaymentDetailObjectId = MMHeadDTO.MMHeadId;
                    PaymentDetailDTOs[i].InstrumentId = -1;
                    PaymentDetailDTOs[i].PaymentDetailRequiredDate = MMHeadDTO.MMHeadDate;
                    PaymentDetailDTOs[i].PaymentDetailAmountPaid = 0;
                    PaymentDetailDTOs[i].PaymentDetailPaymentStatus = 0;
                    PaymentDetailDTOs[i].VoucherId = -1;
                }

                PaymentDTO.PaymentDetailArray = PaymentDetailDTOs;

                // This check runs after the details are built. A head whose IsAccountPosting is
                // non-zero, or that has no VoucherDTO, therefore always ends in this validation
                // error.
                if (PaymentDetailDTOs.Count == 0)
                {
                    throw new ValidationFaliedException("GST Advance Payment not Posted.Please check settings.");
                }
                // The payment is only built and returned with status Saved; this method issues no
                // write for it.
                return PaymentDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
