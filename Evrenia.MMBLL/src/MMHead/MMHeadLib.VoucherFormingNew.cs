/*
 * Turns an MMHeadDTO, with its detail lines and charges, into a VoucherDTO of debit and credit
 * rows, attaches it to the head and returns the head. VoucherFormingFromMMHeadNew first adds the
 * party (or cash) row, then one row per distinct detail account, and signs each amount from the
 * head's transaction class id so that the party row and the account rows carry opposite signs.
 * Head-level and line-level charges are then folded into those rows, or collected, merged per
 * account and appended as rows of their own. The folding has to run before the charge rows are
 * appended, because it finds rows by index, by flag and by account. A last pass numbers the rows,
 * strips the signs, sets bill allocation amounts and totals the debits as the voucher amount, and
 * the voucher then goes through the two allocation helpers before the head is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.AccountsDAL.DTO.Party;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.AccountsDAL.DTO.Instrument;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AdminDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkBLL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AccountsDAL.DTO.Voucher;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using Evrenia.AccountsDAL.DTO.Account;
using TalraVia.DTO.Item;
using TalraVia.DTO.Item;
using Evrenia.AccountsDAL.DTO;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Process;
using TalraVia.DTO.BOM;
using TalraVia.DTO.Batch;
using TalraVia.DTO.Production;
using TalraVia.DTO.GateEntry;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.TransactionType;
using YesNo = Evrenia.FrameworkDAL.Constant.MMSetConstant.YesOrNO;
using AccountBillAllocationType = Evrenia.AccountsDAL.Poco.AccountBillAllocationType;

namespace Evrenia.MMBLL.MMHead
{
   public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary>
        /// Builds the voucher for MMHeadDTO, stores it in MMHeadDTO.VoucherDTO, sets
        /// IsAccountPosting to No and returns the same head object it was given. DocumentNumber
        /// serves two purposes: it finds an existing voucher for a saved head, and it is the
        /// fallback bill reference. biztype supplies the cash/credit flag and the cash account.
        /// GenericLazy1 is dereferenced on every path (the party fetch runs unconditionally), so
        /// callers must pass an instance despite the null default. Amounts stay signed while rows
        /// are built, with the class id choosing the sign, and become unsigned only in the final
        /// pass.
        /// </summary>
        private MMHeadDTO VoucherFormingFromMMHeadNew(MMHeadDTO MMHeadDTO, string DocumentNumber, BIZTransactionType biztype, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null)
        {
            try
            {
                // COBJ is used only to turn the head's detail list into a List<MMDetailDTO> that
                // can be grouped by account.
                ICommonFunctionFrameDAL COBJ = new CommonFunctionFrameDAL();
                VoucherDTO VoucherDTO = new VoucherDTO();
                VoucherDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                // The voucher number is left empty. For a saved head only the id and version of
                // the existing voucher are looked up below.
                VoucherDTO.VoucherVoucherNumber = "";
                // Organisation unit and period come from the login, not from the head. The lookup
                // below filters on these same values, so a voucher stored under another unit or
                // period is not matched.
                VoucherDTO.OrganizationUnitId = LoginDTO.WorkOUId;
                VoucherDTO.TempTotalNetValue = MMHeadDTO.MMHeadTotalNetValue;
                // The voucher, reference and valid-till dates all take the head date. The bill
                // allocation due, plan and reference dates set below use today's date instead.
                VoucherDTO.VoucherVoucherDate = MMHeadDTO.MMHeadDate;
                VoucherDTO.VoucherReferenceDate = MMHeadDTO.MMHeadDate;
                VoucherDTO.VoucherValidTillDate = MMHeadDTO.MMHeadDate;
                VoucherDTO.PeriodId = LoginDTO.WorkPeriodId;
                // The head's reference number also drives every bill reference below. When it is
                // empty or null, those references fall back to DocumentNumber.
                VoucherDTO.VoucherReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;


                // Only a saved head (nonzero MMHeadId) looks for its earlier voucher. A new head
                // leaves VoucherId and VoucherVersion at their defaults. The match uses voucher
                // number, unit, period and transaction type, and the first returned row wins if
                // several match.
                if (MMHeadDTO.MMHeadId != 0)
                {
                    // Single quotes in DocumentNumber are doubled so the value stays one SQL
                    // string literal, and a null number becomes an empty literal. For example,
                    // AB'12 is sent as 'AB''12'. The numeric ids are inserted as they are.
                    String str = "Select VoucherId as Id,version as Version  from TVOUCHER where VOUCHERNUMBER in ('" + (DocumentNumber ?? "").Replace("'", "''") + "') and OUID=" + VoucherDTO.OrganizationUnitId + " and PERIODID=" + VoucherDTO.PeriodId + " and BIZTRANSACTIONTYPEID=" + VoucherDTO.BizTransactionTypeId + "";
                    var Query = GenericLazy1.ExceuteSelectQuery<Evrenia.AccountsDAL.Poco.Voucher>(str, LoginDTO, -1, -1, null);
                    // With no matching row, VoucherId keeps its default and the voucher is treated
                    // like a new one downstream.
                    if (Query.Count > 0)
                    {
                        VoucherDTO.VoucherId = Query[0].Id;
                        VoucherDTO.VoucherVersion = Query[0].Version;
                    }
                }


                VoucherDetailDTO VoucherDetailDTO = new VoucherDetailDTO();
                // The party named on the head supplies the account for the first voucher row.
                Evrenia.AccountsDAL.Poco.Party PartyDetails = GenericLazy1.Get<Evrenia.AccountsDAL.Poco.Party>(MMHeadDTO.PartyId,LoginDTO,null);
                
                // An AccountLink id of -1 marks a party with no linked account. The method stops
                // here with a validation exception before any row is built.
                if (PartyDetails.AccountLink.Id == -1)
                {
                    throw new ValidationFaliedException("Account Link is not linked in party.Please check.");
                }

                VoucherDetailDTO.VoucherAccountId = PartyDetails.AccountLink.Id;

                // The account is replaced only when the transaction type is not flagged
                // cash/credit and the head is paid in cash. Row 0 then posts to the type's cash
                // account instead of the party's account, and the cash instrument block near the
                // end attaches to that same row.
                if (biztype.IsCashCredit == YesNo.No)
                {
                    if (MMHeadDTO.MMHeadModeOfPayment == ModeOfPayment.Cash)
                    {
                        VoucherDetailDTO.VoucherAccountId = biztype.CashAccount.Id;
                    }
                }

                // Both values start from the total item basic value, not from MMHeadTotalNetValue,
                // which only fills TempTotalNetValue. Charges reach the rows through later
                // adjustments. amount feeds the party row, and TempAmount feeds the single-account
                // row.
                decimal amount = Convert.ToDecimal(MMHeadDTO.MMHeadTotalItemBasicValue);
                decimal TempAmount = Convert.ToDecimal(MMHeadDTO.MMHeadTotalItemBasicValue);
                // For the first group of seven class ids, the party amount is negated. A basic
                // value of 1000 becomes -1000.
                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923)
                   || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936) 
                   || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903)
                   || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999919) 
                   || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999837)
                   || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999921) 
                   || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999948)
                   )
                {
                    amount *= -1;
                }
                // For the second group of class ids, the party amount is made positive: 1000 stays
                // 1000 and -1000 becomes 1000. A class id in neither group keeps the sign as
                // entered. These same two groups decide the direction of every charge adjustment
                // and charge row below.
                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904) 
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999924) 
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999922) 
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999855) 
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999836)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                   )
                {
                    amount = Math.Abs(amount);
                }
                // The signed decimal is stored as a double in both the base and the FC amount.
                // Both columns hold the same figure throughout this method.
                VoucherDetailDTO.VoucherDetailAmount = Convert.ToDouble(amount);
                VoucherDetailDTO.VoucherDetailAmountFC = Convert.ToDouble(amount);
                // Only three of the first group's ids make the party row a credit. Every other
                // class, including the remaining four ids of the first group and any id outside
                // both groups, makes it a debit. The account rows built below always take the
                // opposite type.
                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936)
                    )
                {
                    VoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                }
                else
                {
                    VoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                }

                //Setting BillAllocation
                Evrenia.AccountsDAL.Poco.Account AccountDetails = GenericLazy1.Get<Evrenia.AccountsDAL.Poco.Account>(VoucherDetailDTO.VoucherAccountId,LoginDTO,null);
                if (AccountDetails.BillAllocationType != AccountBillAllocationType.NoBillAllocation)
                {

                    // Allocations supplied on the head take precedence. Only when the head has
                    // none is a single allocation for the whole row amount built here.
                    if (MMHeadDTO.VoucherBillAllocationDTOs.Count == 0 || MMHeadDTO.VoucherBillAllocationDTOs == null)
                    {
                        // The bill number is the voucher reference number, or DocumentNumber when
                        // that reference is empty or null.
                        String BillRefrenceNumber = VoucherDTO.VoucherReferenceNumber;
                        if (BillRefrenceNumber == "" || BillRefrenceNumber == null)
                        {
                            BillRefrenceNumber = DocumentNumber;
                        }
                        VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = BillRefrenceNumber;
                        // The allocation reference uses the party's own reference number when the
                        // head has no reference number. Otherwise it uses the head reference,
                        // which is also the bill number here.
                        if ((VoucherDTO.VoucherReferenceNumber == "") || (VoucherDTO.VoucherReferenceNumber == null))
                        {
                            VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                        }
                        else
                        {
                            VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = BillRefrenceNumber;
                        }

                        // An agreement number, when present, replaces only the detail number. The
                        // reference number set above is kept.
                        if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                        {
                            VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                        }

                        // Takes the row amount as signed at this point, e.g. -1000 in the first
                        // class group. When the head supplied no allocations, the final pass
                        // overwrites both figures with the unsigned row amount, signed by debit or
                        // credit.
                        VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = VoucherDetailDTO.VoucherDetailAmountFC;
                        VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = VoucherDetailDTO.VoucherDetailAmountFC;
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = VoucherDTO.VoucherVoucherDate;
                        // Formatting today's date as yyyy-MM-dd and parsing it back drops the time
                        // of day. The due, plan and reference dates are therefore today at
                        // midnight, whatever the head date is.
                        VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;

                        VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                        VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                        // Price category -1 is set on every allocation this method builds.
                        VoucherBillAllocationDTO.PriceCategoryId = -1;

                        VoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                    }
                    else if (MMHeadDTO.VoucherBillAllocationDTOs.Count > 0)
                    {
                        // The head's allocations are used as supplied. Their amounts change only
                        // in the final pass, where the allocations of credit rows are negated.
                        VoucherDetailDTO.VoucherBillAllocationArray = MMHeadDTO.VoucherBillAllocationDTOs;
                    }
                }
                // Row 0 is the party or cash row, because it is the first row this method adds.
                // Later steps address it by index: head charge folding uses VoucherDetailArray[0],
                // and so does the cash instrument.
                VoucherDTO.VoucherDetailArray.Add(VoucherDetailDTO);

                List<MMDetailDTO> MMDTOs = new List<MMDetailDTO>();
                List<MMDetailDTO> TempUniqueMMdetaildtos = new List<MMDetailDTO>();
                List<MMDetailDTO> TempMMDetailDTOs = new List<MMDetailDTO>();

                TempMMDetailDTOs = COBJ.ConvertILisTToList(MMHeadDTO.MMDetailArray);
                // GroupBy keeps groups in the order their keys first appear.
                // TempUniqueMMdetaildtos therefore holds one representative detail per AccountId,
                // in the order the accounts first occur on the head.
                TempUniqueMMdetaildtos = TempMMDetailDTOs.GroupBy(Current => new { Current.AccountId }).Select(EmployeeRecords => EmployeeRecords.First()).ToList<MMDetailDTO>();

                // Sums the basic values of all detail lines sharing each account. For example,
                // details A 100, B 50 and A 30 give MMDTOs of A 130 and B 50. Code and name come
                // from the first detail of each account.
                for (int i = 0; i < TempUniqueMMdetaildtos.Count; i++)
                {
                    List<MMDetailDTO> TempMMDetailDtofind = TempMMDetailDTOs.FindAll(delegate(MMDetailDTO DTO)
                    {
                        return DTO.AccountId == TempUniqueMMdetaildtos[i].AccountId;
                    });
                    decimal amt = 0;
                    for (int j = 0; j < TempMMDetailDtofind.Count; j++)
                    {
                        amt = amt + Convert.ToDecimal(TempMMDetailDtofind[j].MMDetailItemBasicValue);
                    }
                    // The new entry carries only amount, account id, code and name. Other detail
                    // fields, including the line charges, stay on MMHeadDTO.MMDetailArray, which
                    // the charge steps read directly.
                    MMDetailDTO TempMMDETaildto = new MMDetailDTO();
                    TempMMDETaildto.MMDetailItemBasicValue = Convert.ToDouble(amt);
                    TempMMDETaildto.AccountId = TempUniqueMMdetaildtos[i].AccountId;
                    TempMMDETaildto.AccountCode = TempUniqueMMdetaildtos[i].AccountCode;
                    TempMMDETaildto.AccountName = TempUniqueMMdetaildtos[i].AccountName;

                    MMDTOs.Add(TempMMDETaildto);
                }

                // With exactly one distinct account, one row is built for the head's total basic
                // value rather than the summed detail value. With two or more accounts, one row is
                // built per account from its sum. With no detail lines, no account row is added
                // and the party row stands alone.
                if (MMDTOs.Count == 1)
                {
                    VoucherDetailDTO TempvoucherDetailDTO = new VoucherDetailDTO();
                    // IsMaterialAccount 0 marks these account rows. The line-level contra charge
                    // steps match only rows flagged 0 whose account equals the detail line's
                    // account.
                    TempvoucherDetailDTO.IsMaterialAccount = 0;
                    if (MMHeadDTO.MMDetailArray.Count != 0)
                    {
                        TempvoucherDetailDTO.VoucherAccountId = MMHeadDTO.MMDetailArray[0].AccountId;
                        TempvoucherDetailDTO.VoucherAccountCode = MMHeadDTO.MMDetailArray[0].AccountCode;
                        TempvoucherDetailDTO.VoucherAccountName = MMHeadDTO.MMDetailArray[0].AccountName;
                    }
                    // Signs mirror the party row. The first group takes the absolute value and the
                    // second group negates. With a basic value of 1000, the first group gives
                    // party -1000 and this row +1000; the second group gives party +1000 and this
                    // row -1000.
                    if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999919)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999837)
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999921) 
                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999948)
                    )
                    {
                        TempAmount = Math.Abs(TempAmount);
                    }
                    if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999924)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999922)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999855)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999836) 
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                        )
                    {
                        TempAmount = TempAmount * -1;
                    }
                    TempvoucherDetailDTO.VoucherDetailAmount = Convert.ToDouble(TempAmount);
                    TempvoucherDetailDTO.VoucherDetailAmountFC = Convert.ToDouble(TempAmount);
                    // The detail type is the opposite of the party row's: debit for the three ids
                    // that credit the party, and credit for every other class.
                    if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936)
                        )
                    {
                        TempvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                    }
                    else
                    {
                        TempvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                    }
                    //Setting BillAllocation
                    Evrenia.AccountsDAL.Poco.Account TempAccountDetails = GenericLazy1.Get<Evrenia.AccountsDAL.Poco.Account>(TempvoucherDetailDTO.VoucherAccountId,LoginDTO,null);
                    // Builds an allocation when this row's account uses bill allocation. Unlike
                    // row 0, head-supplied allocations are never used for account rows.
                    if (TempAccountDetails.BillAllocationType != AccountBillAllocationType.NoBillAllocation)
                    {
                        String BillRefrenceNumber = VoucherDTO.VoucherReferenceNumber;
                        if (BillRefrenceNumber == "" || BillRefrenceNumber == null)
                        {
                            BillRefrenceNumber = DocumentNumber;
                        }
                        VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                        // Detail and reference numbers both take the same bill number, with the
                        // DocumentNumber fallback applied. An agreement number then overrides only
                        // the detail number.
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = BillRefrenceNumber;
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = BillRefrenceNumber;
                        if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                        {
                            VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                        }
                        // The allocation takes the row amount with its sign flipped, so a +1000
                        // row gives -1000. When the head supplied no allocations, the final pass
                        // replaces this with the unsigned row amount, negated for a credit row.
                        VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = TempvoucherDetailDTO.VoucherDetailAmountFC * (-1);
                        VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = TempvoucherDetailDTO.VoucherDetailAmountFC * (-1);
                        // Unlike the allocation on row 0, the detail date here is today rather
                        // than the voucher date.
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;

                        VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                        VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                        VoucherBillAllocationDTO.PriceCategoryId = -1;

                        TempvoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                    }
                    VoucherDTO.VoucherDetailArray.Add(TempvoucherDetailDTO);
                }
                else if (MMDTOs.Count > 1)
                {
                    // Follows the same sign, type and allocation rules as the single-account case,
                    // except that each row's amount is that account's summed basic value. For
                    // example, A 130 and B 50 in the first group give rows +130 and +50, each
                    // typed opposite to the party row.
                    for (int i = 0; i < MMDTOs.Count; i++)
                    {
                        VoucherDetailDTO TempvoucherDetailDTO = new VoucherDetailDTO();
                        TempvoucherDetailDTO.IsMaterialAccount = 0;
                        TempvoucherDetailDTO.VoucherAccountId = MMDTOs[i].AccountId;
                        TempvoucherDetailDTO.VoucherAccountCode = MMDTOs[i].AccountCode;
                        TempvoucherDetailDTO.VoucherAccountName = MMDTOs[i].AccountName;
                        decimal TempForAmount = 0;
                        TempForAmount = Convert.ToDecimal(MMDTOs[i].MMDetailItemBasicValue);

                        if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999919)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999837)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999921) 
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999948)
                        )
                        {
                            TempForAmount = Math.Abs(TempForAmount);
                        }

                        if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999924)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999922)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999855)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999836) 
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                        )
                        {
                            TempForAmount = TempForAmount * -1;
                        }
                        TempvoucherDetailDTO.VoucherDetailAmount = Convert.ToDouble(TempForAmount);
                        TempvoucherDetailDTO.VoucherDetailAmountFC = Convert.ToDouble(TempForAmount);
                        if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903)
                        || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936)
                        )
                        {
                            TempvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                        }
                        else
                        {
                            TempvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                        }
                        //Setting BillAllocation
                        Evrenia.AccountsDAL.Poco.Account TempAccountDetails = GenericLazy1.Get<Evrenia.AccountsDAL.Poco.Account>(TempvoucherDetailDTO.VoucherAccountId,LoginDTO,null);
                        if (TempAccountDetails.BillAllocationType != AccountBillAllocationType.NoBillAllocation)
                        {
                            String BillRefrenceNumber = VoucherDTO.VoucherReferenceNumber;
                            if (BillRefrenceNumber == "" || BillRefrenceNumber == null)
                            {
                                BillRefrenceNumber = DocumentNumber;
                            }
                            VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                            VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = BillRefrenceNumber;
                            VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = BillRefrenceNumber;
                            if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                            {
                                VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                            }
                            VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = TempvoucherDetailDTO.VoucherDetailAmountFC * (-1);
                            VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = TempvoucherDetailDTO.VoucherDetailAmountFC * (-1);
                            VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                            VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                            VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                            VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                            VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;
                            VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                            VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                            VoucherBillAllocationDTO.PriceCategoryId = -1;

                            TempvoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                        }

                        VoucherDTO.VoucherDetailArray.Add(TempvoucherDetailDTO);
                    }
                }



                //FOR LINE CHARGES 

                List<ChargesFormingAccountDTO> LineChargesinDebit = new List<ChargesFormingAccountDTO>();
                List<ChargesFormingAccountDTO> LineChargesinCredit = new List<ChargesFormingAccountDTO>();

                if (MMHeadDTO.MMChargesArray.Count != 0)
                {
                    for (int i = 0; i < MMHeadDTO.MMChargesArray.Count; i++)
                    {
                        // Charges with operation type 2 or a zero value are skipped here and in
                        // every later charge step, so they never move an amount or create a row. A
                        // PartyAccountId of -1 means the charge has no party-side account.
                        if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType != 2 && MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue != 0)
                        {
                            if (MMHeadDTO.MMChargesArray[i].PartyAccountId != -1)
                            {
                                ChargesFormingAccountDTO PartyAccount1DTO = new ChargesFormingAccountDTO();
                                PartyAccount1DTO.ChargeAccountId = MMHeadDTO.MMChargesArray[i].PartyAccountId;
                                PartyAccount1DTO.ChargeAccountName = MMHeadDTO.MMChargesArray[i].PartyAccountName;
                                PartyAccount1DTO.PartyAccountType = MMHeadDTO.MMChargesArray[i].ChargeDetailPartyAccountType;
                                PartyAccount1DTO.ChargeBillAllocationType = MMHeadDTO.MMChargesArray[i].ChargeDetailPartyAccountBillAllocationType;
                                // Both entries copy the party and the contra account type. Later
                                // steps read PartyAccountType for the party-side list and
                                // ContraAccountType for the contra-side list.
                                PartyAccount1DTO.ContraAccountType = MMHeadDTO.MMChargesArray[i].ChargeDetailContraAccountType;
                                PartyAccount1DTO.ChargeAccountOpType = MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType;
                                PartyAccount1DTO.ChargeAccountAmt = MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue;
                                PartyAccount1DTO.ChargeDetailContraAccountMerge = MMHeadDTO.MMChargesArray[i].ChargeDetailContraAccountMerge;
                                PartyAccount1DTO.ChargeDetailPartyAccountMerge = MMHeadDTO.MMChargesArray[i].ChargeDetailPartyAccountMerge;
                                // PartyContra 0 marks an entry that came from a head-level charge,
                                // and line-level entries get 1. In this method the value is only
                                // carried through the merge.
                                PartyAccount1DTO.PartyContra = 0;
                                LineChargesinDebit.Add(PartyAccount1DTO);
                            }
                        }
                        if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType != 2 && MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue != 0)
                        {
                            if (MMHeadDTO.MMChargesArray[i].ContraAccountId != -1)
                            {
                                ChargesFormingAccountDTO PartyAccountDTO = new ChargesFormingAccountDTO();
                                PartyAccountDTO.ChargeAccountId = MMHeadDTO.MMChargesArray[i].ContraAccountId;
                                PartyAccountDTO.ChargeAccountName = MMHeadDTO.MMChargesArray[i].ContraAccountName;
                                PartyAccountDTO.PartyAccountType = MMHeadDTO.MMChargesArray[i].ChargeDetailPartyAccountType;
                                PartyAccountDTO.ChargeBillAllocationType = MMHeadDTO.MMChargesArray[i].ChargeDetailContraAccountBillAllocationType;
                                PartyAccountDTO.ContraAccountType = MMHeadDTO.MMChargesArray[i].ChargeDetailContraAccountType;
                                PartyAccountDTO.ChargeAccountOpType = MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType;
                                PartyAccountDTO.ChargeAccountAmt = MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue;
                                PartyAccountDTO.ChargeDetailContraAccountMerge = MMHeadDTO.MMChargesArray[i].ChargeDetailContraAccountMerge;
                                PartyAccountDTO.ChargeDetailPartyAccountMerge = MMHeadDTO.MMChargesArray[i].ChargeDetailPartyAccountMerge;
                                PartyAccountDTO.PartyContra = 0;
                                LineChargesinCredit.Add(PartyAccountDTO);
                            }
                        }
                    }
                }

                // This runs before any charge row is appended, so index 0 is still the party row.
                // Head charges whose party account type is 0 are folded into that row rather than
                // getting a row of their own. The charge row step only adds party types 1 and 2.
                if (VoucherDTO.VoucherDetailArray.Count != 0)
                {
                    //for amount add in material credit or debit

                    for (int i = 0; i < MMHeadDTO.MMChargesArray.Count; i++)
                    {
                        if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType != 2 && MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue != 0)
                        {
                            if (MMHeadDTO.MMChargesArray[i].ChargeDetailPartyAccountType == 0)
                            {
                                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936)
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999919)
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999837) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999921) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999948)
                                    )
                                {
                                    // First group: operation 0 subtracts and operation 1 adds. The
                                    // party row is negative here, so with a charge of 50,
                                    // operation 0 turns -1000 into -1050 (1050 after the final
                                    // pass) and operation 1 gives -950.
                                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 0)
                                    {
                                        VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount) - Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                        VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC) - Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                    }
                                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 1)
                                    {
                                        VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount) + Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                        VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC) + Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));

                                    }
                                }
                                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999924) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999922)
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999855) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999836)
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                                    )
                                {
                                    // Second group: the party row is positive, so operation 0 adds
                                    // (1000 to 1050) and operation 1 subtracts (1000 to 950). In
                                    // both groups operation 0 enlarges and operation 1 reduces the
                                    // party amount, as long as the sign does not cross zero.
                                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 0)
                                    {
                                        VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount) + Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                        VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC) + Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                    }
                                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 1)
                                    {
                                        VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount) - Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                        VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC) - Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));

                                    }
                                }
                            }
                        }
                    }
                }

                // vcount points at the last row present before charge rows are appended. That is
                // the last account row, or the party row when there are no detail lines. Head
                // charges with contra type 0 are folded into that one row only, even when several
                // account rows exist.
                if (VoucherDTO.VoucherDetailArray.Count != 0)
                {
                    //for amount add in misc credit or debit

                    int vcount = VoucherDTO.VoucherDetailArray.Count - 1;
                    for (int i = 0; i < MMHeadDTO.MMChargesArray.Count; i++)
                    {
                        if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType != 2 && MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue != 0)
                        {
                            if (MMHeadDTO.MMChargesArray[i].ChargeDetailContraAccountType == 0)
                            {
                                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999919) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999837) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999921)
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999948)
                                    )
                                {
                                    // First group: account rows are positive, so operation 0 adds.
                                    // With a charge of 50, 1000 becomes 1050, matching the 1050
                                    // the same charge put on the party row. Operation 1 subtracts.
                                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 0)
                                    {
                                        VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmount) + Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                        VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmountFC) + Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                    }
                                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 1)
                                    {
                                        VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmount) - Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                        VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmountFC) - Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                    }
                                }

                                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999924) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999922) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999855) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999836) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                                    )
                                {
                                    // Second group: account rows are negative, so operation 0
                                    // subtracts (-1000 to -1050) and operation 1 adds. The
                                    // magnitude moves the same way as in the first group.
                                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 0)
                                    {
                                        VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmount) - Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                        VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmountFC) - Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                    }
                                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 1)
                                    {
                                        VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmount) + Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                        VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[vcount].VoucherDetailAmountFC) + Convert.ToDecimal(MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue));
                                    }
                                }
                            }
                        }

                    }
                }


                // Line-level charges are added to the same two lists, marked PartyContra 1, and
                // charges of account type 0 are folded into existing rows. Charge rows are still
                // not appended, so the k loop visits only the party row and the account rows.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    if (MMHeadDTO.MMDetailArray[i].MMChargesArray.Count != 0)
                    {
                        for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; j++)
                        {
                            // Applies the same filter as the head level: operation type 2 and zero
                            // values are ignored.
                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType != 2 && MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue != 0)
                            {
                                if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].PartyAccountId != -1)
                                {
                                    ChargesFormingAccountDTO PartyAccount1DTO = new ChargesFormingAccountDTO();
                                    PartyAccount1DTO.ChargeAccountId = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].PartyAccountId;
                                    PartyAccount1DTO.ChargeAccountName = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].PartyAccountName;
                                    PartyAccount1DTO.PartyAccountType = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailPartyAccountType;
                                    PartyAccount1DTO.ChargeBillAllocationType = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailPartyAccountBillAllocationType;
                                    PartyAccount1DTO.ContraAccountType = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailContraAccountType;
                                    PartyAccount1DTO.ChargeAccountOpType = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType;
                                    PartyAccount1DTO.ChargeAccountAmt = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue;
                                    PartyAccount1DTO.ChargeDetailContraAccountMerge = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailContraAccountMerge;
                                    PartyAccount1DTO.ChargeDetailPartyAccountMerge = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailPartyAccountMerge;
                                    PartyAccount1DTO.PartyContra = 1;
                                    LineChargesinDebit.Add(PartyAccount1DTO);
                                }
                            }
                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType != 2 && MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue != 0)
                            {
                                if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ContraAccountId != -1)
                                {
                                    ChargesFormingAccountDTO PartyAccountDTO1 = new ChargesFormingAccountDTO();
                                    PartyAccountDTO1.ChargeAccountId = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ContraAccountId;
                                    PartyAccountDTO1.ChargeAccountName = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ContraAccountName;
                                    PartyAccountDTO1.PartyAccountType = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailPartyAccountType;
                                    PartyAccountDTO1.ChargeBillAllocationType = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailContraAccountBillAllocationType;
                                    PartyAccountDTO1.ContraAccountType = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailContraAccountType;
                                    PartyAccountDTO1.ChargeAccountOpType = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType;
                                    PartyAccountDTO1.ChargeAccountAmt = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue;
                                    PartyAccountDTO1.ChargeDetailContraAccountMerge = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailContraAccountMerge;
                                    PartyAccountDTO1.ChargeDetailPartyAccountMerge = MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailPartyAccountMerge;
                                    PartyAccountDTO1.PartyContra = 1;
                                    LineChargesinCredit.Add(PartyAccountDTO1);
                                }
                            }

                            // Every row is tested against each line charge. Whether a row changes
                            // depends on its IsMaterialAccount flag and, for contra charges, on
                            // its account.
                            for (int k = 0; k < VoucherDTO.VoucherDetailArray.Count; k++)
                            {
                                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999919) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999837) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999921)
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999948)
                                    )
                                {
                                    if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType != 2 && MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue != 0)
                                    {
                                        // A line charge with party type 0 changes every row whose
                                        // IsMaterialAccount is 1. Operation 0 subtracts and
                                        // operation 1 adds, as on the party row at head level.
                                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailPartyAccountType == 0 && VoucherDTO.VoucherDetailArray[k].IsMaterialAccount == 1)
                                        {
                                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType == 0)
                                            {
                                                VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                            }
                                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType == 1)
                                            {
                                                VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));

                                            }
                                        }
                                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType != 2 && MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue != 0)
                                        {
                                            // A line charge with contra type 0 changes only a row
                                            // flagged 0 whose account equals the detail line's
                                            // AccountId, which is that detail's own account row.
                                            // In the first group, row A at +130 with an
                                            // operation-0 charge of 10 becomes 140.
                                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailContraAccountType == 0 && VoucherDTO.VoucherDetailArray[k].IsMaterialAccount == 0 && VoucherDTO.VoucherDetailArray[k].VoucherAccountId == MMHeadDTO.MMDetailArray[i].AccountId)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType == 0)
                                                {
                                                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                }
                                                if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType == 1)
                                                {
                                                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                }
                                            }
                                        }
                                    }
                                }
                                // Second group: the same row tests apply with the additions and
                                // subtractions reversed, because rows there carry the opposite
                                // sign.
                                if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999924) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999922) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999855) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999836) 
                                    || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                                    )
                                {
                                    if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType != 2 && MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue != 0)
                                    {
                                        // Second group, party type 0: operation 0 adds and
                                        // operation 1 subtracts on rows flagged IsMaterialAccount
                                        // 1.
                                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailPartyAccountType == 0 && VoucherDTO.VoucherDetailArray[k].IsMaterialAccount == 1)
                                        {
                                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType == 0)
                                            {
                                                VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                            }
                                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType == 1)
                                            {
                                                VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));

                                            }
                                        }
                                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType != 2 && MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue != 0)
                                        {
                                            // Second group, contra type 0: the detail's own
                                            // account row is negative, so operation 0 subtracts
                                            // and operation 1 adds.
                                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailContraAccountType == 0 && VoucherDTO.VoucherDetailArray[k].IsMaterialAccount == 0 && VoucherDTO.VoucherDetailArray[k].VoucherAccountId == MMHeadDTO.MMDetailArray[i].AccountId)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType == 0)
                                                {
                                                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesFCCalculatedValue));
                                                }
                                                if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailOperationType == 1)
                                                {
                                                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Convert.ToDouble(Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }



                // Both lists can hold several entries for one account. They are merged next into
                // one entry per ChargeAccountId before rows are made from them.
                List<ChargesFormingAccountDTO> newLineChargesinDebit = new List<ChargesFormingAccountDTO>();
                List<ChargesFormingAccountDTO> newLineChargesinCredit = new List<ChargesFormingAccountDTO>();

                // Groups come out in first-appearance order, as in the detail grouping. The
                // representative entry supplies every field except the amount.
                List<ChargesFormingAccountDTO> TempChargesFormingAccountDTOs = LineChargesinDebit.GroupBy(Current => new { Current.ChargeAccountId }).Select(EmployeeRecords => EmployeeRecords.First()).ToList<ChargesFormingAccountDTO>();

                for (int i = 0; i < TempChargesFormingAccountDTOs.Count; i++)
                {
                    List<ChargesFormingAccountDTO> LEOFinddto = LineChargesinDebit.FindAll(delegate(ChargesFormingAccountDTO DTO)
                    {
                        return DTO.ChargeAccountId == TempChargesFormingAccountDTOs[i].ChargeAccountId;
                    });
                    decimal amt = 0;
                    // Amounts are summed as stored, whatever each entry's own operation type. The
                    // merged entry keeps the first entry's operation type, account types and
                    // PartyContra. For example, two entries of 20 and 30 on one account give a
                    // single entry of 50.
                    for (int j = 0; j < LEOFinddto.Count; j++)
                    {
                        amt = amt + Convert.ToDecimal(LEOFinddto[j].ChargeAccountAmt);
                    }
                    ChargesFormingAccountDTO LEODTO = new ChargesFormingAccountDTO();
                    LEODTO.ChargeAccountAmt = Convert.ToDouble(amt);
                    LEODTO.ChargeAccountId = TempChargesFormingAccountDTOs[i].ChargeAccountId;
                    LEODTO.ChargeAccountName = TempChargesFormingAccountDTOs[i].ChargeAccountName;
                    LEODTO.ChargeAccountOpType = TempChargesFormingAccountDTOs[i].ChargeAccountOpType;
                    LEODTO.ChargeBillAllocationType = TempChargesFormingAccountDTOs[i].ChargeBillAllocationType;
                    LEODTO.ChargeDetailContraAccountMerge = TempChargesFormingAccountDTOs[i].ChargeDetailContraAccountMerge;
                    LEODTO.ChargeDetailPartyAccountMerge = TempChargesFormingAccountDTOs[i].ChargeDetailPartyAccountMerge;
                    LEODTO.ContraAccountType = TempChargesFormingAccountDTOs[i].ContraAccountType;
                    LEODTO.PartyAccountType = TempChargesFormingAccountDTOs[i].PartyAccountType;
                    LEODTO.PartyContra = TempChargesFormingAccountDTOs[i].PartyContra;
                    newLineChargesinDebit.Add(LEODTO);
                }


                // Applies the same merge to the contra-side list, reusing the temporary list.
                TempChargesFormingAccountDTOs = LineChargesinCredit.GroupBy(Current => new { Current.ChargeAccountId }).Select(EmployeeRecords => EmployeeRecords.First()).ToList<ChargesFormingAccountDTO>();

                for (int i = 0; i < TempChargesFormingAccountDTOs.Count; i++)
                {
                    List<ChargesFormingAccountDTO> LEOFinddto = LineChargesinCredit.FindAll(delegate(ChargesFormingAccountDTO DTO)
                    {
                        return DTO.ChargeAccountId == TempChargesFormingAccountDTOs[i].ChargeAccountId;
                    });
                    decimal amt = 0;
                    for (int j = 0; j < LEOFinddto.Count; j++)
                    {
                        amt = amt + Convert.ToDecimal(LEOFinddto[j].ChargeAccountAmt);
                    }
                    ChargesFormingAccountDTO LEODTO = new ChargesFormingAccountDTO();
                    LEODTO.ChargeAccountAmt = Convert.ToDouble(amt);
                    LEODTO.ChargeAccountId = TempChargesFormingAccountDTOs[i].ChargeAccountId;
                    LEODTO.ChargeAccountName = TempChargesFormingAccountDTOs[i].ChargeAccountName;
                    LEODTO.ChargeAccountOpType = TempChargesFormingAccountDTOs[i].ChargeAccountOpType;
                    LEODTO.ChargeBillAllocationType = TempChargesFormingAccountDTOs[i].ChargeBillAllocationType;
                    LEODTO.ChargeDetailContraAccountMerge = TempChargesFormingAccountDTOs[i].ChargeDetailContraAccountMerge;
                    LEODTO.ChargeDetailPartyAccountMerge = TempChargesFormingAccountDTOs[i].ChargeDetailPartyAccountMerge;
                    LEODTO.ContraAccountType = TempChargesFormingAccountDTOs[i].ContraAccountType;
                    LEODTO.PartyAccountType = TempChargesFormingAccountDTOs[i].PartyAccountType;
                    LEODTO.PartyContra = TempChargesFormingAccountDTOs[i].PartyContra;
                    newLineChargesinCredit.Add(LEODTO);
                }

                // Each merged party-side entry becomes a row of its own only when its party
                // account type is 1 or 2. Type 0 was already folded into existing rows. The amount
                // is copied unsigned; its sign is cleared in the final pass either way.
                if (newLineChargesinDebit.Count != 0)
                {
                    for (int i = 0; i < newLineChargesinDebit.Count; i++)
                    {
                        VoucherDetailDTO PartyvoucherDetailDTO = new VoucherDetailDTO();
                        PartyvoucherDetailDTO.VoucherAccountId = newLineChargesinDebit[i].ChargeAccountId;
                        PartyvoucherDetailDTO.VoucherDetailAmount = newLineChargesinDebit[i].ChargeAccountAmt;
                        PartyvoucherDetailDTO.VoucherDetailAmountFC = newLineChargesinDebit[i].ChargeAccountAmt;
                        if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999919) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999837) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999921)
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999948)
                            )
                        {
                            // First group: operation 0 gives a credit and operation 1 a debit. The
                            // credit preset remains for any other operation value.
                            if ((newLineChargesinDebit[i].PartyAccountType == 1) || (newLineChargesinDebit[i].PartyAccountType == 2))
                            {
                                PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                                if (newLineChargesinDebit[i].ChargeAccountOpType == 0)
                                {
                                    PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                                }
                                else if (newLineChargesinDebit[i].ChargeAccountOpType == 1)
                                {
                                    PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                                }
                                VoucherDTO.VoucherDetailArray.Add(PartyvoucherDetailDTO);
                            }
                        }
                        if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999924) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999922) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999855) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999836) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                            )
                        {
                            // Second group: operation 0 gives a debit and operation 1 a credit.
                            // For a class id in neither group, no row is added for this entry.
                            if ((newLineChargesinDebit[i].PartyAccountType == 1) || (newLineChargesinDebit[i].PartyAccountType == 2))
                            {
                                PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                                if (newLineChargesinDebit[i].ChargeAccountOpType == 0)
                                {
                                    PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                                }
                                else if (newLineChargesinDebit[i].ChargeAccountOpType == 1)
                                {
                                    PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                                }
                                VoucherDTO.VoucherDetailArray.Add(PartyvoucherDetailDTO);
                            }
                        }
                    }
                }
                // Each merged contra-side entry becomes a row only when its contra account type is
                // 1 or 2.
                if (newLineChargesinCredit.Count != 0)
                {
                    for (int i = 0; i < newLineChargesinCredit.Count; i++)
                    {
                        VoucherDetailDTO PartyvoucherDetailDTO = new VoucherDetailDTO();
                        PartyvoucherDetailDTO.VoucherAccountId = newLineChargesinCredit[i].ChargeAccountId;
                        PartyvoucherDetailDTO.VoucherDetailAmount = newLineChargesinCredit[i].ChargeAccountAmt;
                        PartyvoucherDetailDTO.VoucherDetailAmountFC = newLineChargesinCredit[i].ChargeAccountAmt;
                        if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999923) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999936) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999903) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999919) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999837) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999921) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999948)
                            )
                        {
                            // First group: operation 0 gives a debit and operation 1 a credit,
                            // opposite to the party-side row. A charge with both accounts at types
                            // 1 or 2 therefore posts its amount once on each side.
                            if ((newLineChargesinCredit[i].ContraAccountType == 1) || (newLineChargesinCredit[i].ContraAccountType == 2))
                            {
                                PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                                if (newLineChargesinCredit[i].ChargeAccountOpType == 0)
                                {
                                    PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                                }
                                else if (newLineChargesinCredit[i].ChargeAccountOpType == 1)
                                {
                                    PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                                }
                                VoucherDTO.VoucherDetailArray.Add(PartyvoucherDetailDTO);
                            }
                        }
                        if ((MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999924) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999922) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999855) 
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999836)
                            || (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999949)
                            )
                        {
                            // Second group: the types are reversed, with operation 0 as credit and
                            // operation 1 as debit.
                            if ((newLineChargesinCredit[i].ContraAccountType == 1) || (newLineChargesinCredit[i].ContraAccountType == 2))
                            {
                                PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                                if (newLineChargesinCredit[i].ChargeAccountOpType == 0)
                                {
                                    PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Credit;
                                }
                                else if (newLineChargesinCredit[i].ChargeAccountOpType == 1)
                                {
                                    PartyvoucherDetailDTO.VoucherDetailDetailType = VoucherDetailType.Debit;
                                }
                                VoucherDTO.VoucherDetailArray.Add(PartyvoucherDetailDTO);
                            }
                        }
                    }
                }


                // The final pass covers every row, including charge rows. It resets the merge
                // flags, numbers rows 1, 2, 3 in list order, makes amounts positive, replaces zero
                // conversion rates with 1, and sums debit amounts into TAmount.
                decimal TAmount = 0;
                short j1 = 1;
                for (int k = 0; k < VoucherDTO.VoucherDetailArray.Count; k++)
                {


                    //credit merge
                    VoucherDTO.VoucherDetailArray[k].IsCreditMerge = 0;
                    VoucherDTO.VoucherDetailArray[k].IsDebitMerge = 0;
                    VoucherDTO.VoucherDetailArray[k].VoucherDetailSlno = Convert.ToInt16(j1);
                    // From here the row's direction lives only in VoucherDetailDetailType. For
                    // example, -1050 becomes 1050.
                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount = Math.Abs(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount);
                    VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC = Math.Abs(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmountFC);
                    // A conversion rate of 0 is treated as unset. A rate of 1 leaves amounts
                    // unchanged when converted.
                    if (VoucherDTO.VoucherDetailArray[k].VoucherDetailAcCurrencyConversion == 0)
                    {
                        VoucherDTO.VoucherDetailArray[k].VoucherDetailAcCurrencyConversion = 1;
                    }
                    if (VoucherDTO.VoucherDetailArray[k].VoucherDetailCurrencyConversion == 0)
                    {
                        VoucherDTO.VoucherDetailArray[k].VoucherDetailCurrencyConversion = 1;
                    }
                    // Only debit rows are summed, so the voucher amount is the debit total. Debit
                    // rows of 1050 and 50 give 1100.
                    if (VoucherDTO.VoucherDetailArray[k].VoucherDetailDetailType == VoucherDetailType.Debit)
                    {
                        TAmount = TAmount + Convert.ToDecimal(VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount);

                    }
                    // When the head supplied no allocations, every allocation on the row is reset
                    // to the row amount: positive for a debit and negative for a credit, so a
                    // credit of 1050 gives -1050. This replaces the figures set when the
                    // allocations were built.
                    for (int p = 0; p < VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray.Count; p++)
                    {

                        if (MMHeadDTO.VoucherBillAllocationDTOs.Count == 0)
                        {
                            if (VoucherDTO.VoucherDetailArray[k].VoucherDetailDetailType == VoucherDetailType.Debit)
                            {
                                VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray[p].VoucherBillAllocationFullAmount = VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount;
                                VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray[p].VoucherBillAllocationAllocatedAmount = VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount;
                            }
                            else
                            {
                                VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray[p].VoucherBillAllocationFullAmount = VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount * (-1);
                                VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray[p].VoucherBillAllocationAllocatedAmount = VoucherDTO.VoucherDetailArray[k].VoucherDetailAmount * (-1);
                            }
                        }
                        else
                        {
                            // When the head supplied allocations, debit rows keep their figures
                            // and every allocation on a credit row is negated, whatever its
                            // current sign. This also applies to allocations built here for
                            // account rows.
                            if (VoucherDTO.VoucherDetailArray[k].VoucherDetailDetailType == VoucherDetailType.Debit)
                            {
                            }
                            else
                            {
                                VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray[p].VoucherBillAllocationFullAmount = VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray[p].VoucherBillAllocationFullAmount * (-1);
                                VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray[p].VoucherBillAllocationAllocatedAmount = VoucherDTO.VoucherDetailArray[k].VoucherBillAllocationArray[p].VoucherBillAllocationAllocatedAmount * (-1);
                            }
                        }
                    }

                    // Head instruments are matched to rows by account id. An instrument matching
                    // several rows is added to each of them, and one matching no row is not
                    // attached.
                    for (int y = 0; y < MMHeadDTO.VoucherInstrumentDTOs.Count; y++)
                    {
                        if (VoucherDTO.VoucherDetailArray[k].VoucherAccountId == MMHeadDTO.VoucherInstrumentDTOs[y].AccountId)
                        {
                            VoucherDTO.VoucherDetailArray[k].VoucherInstrumentArray.Add(MMHeadDTO.VoucherInstrumentDTOs[y]);
                        }

                    }

                    j1++;
                }


                // The same condition as the account substitution above, so row 0 is the cash
                // account row here. A row 0 always exists, because the party row is added before
                // any check that could skip it.
                if (biztype.IsCashCredit == YesNo.No)
                {
                    if (MMHeadDTO.MMHeadModeOfPayment == ModeOfPayment.Cash)
                    {
                        VoucherInstrumentDTO TempVoucherInstrumentDTO = new VoucherInstrumentDTO();
                        // The instrument's account and bank account are both set to the cash
                        // account on row 0.
                        TempVoucherInstrumentDTO.AccountId = VoucherDTO.VoucherDetailArray[0].VoucherAccountId;
                        TempVoucherInstrumentDTO.BankAccountId = VoucherDTO.VoucherDetailArray[0].VoucherAccountId;
                        TempVoucherInstrumentDTO.VoucherInstrumentSlno = 1;
                        // The instrument id comes from the first MINSTRUMENT row with
                        // INSTRUMENTTYPE 0. With no such row, InstrumentId keeps its default. The
                        // query has no ORDER BY, so with several matching rows the database
                        // decides which one is first.
                        String TempQuery = "select INSTRUMENTID as InstrumentId from MINSTRUMENT where INSTRUMENTTYPE=0";
                        List<InstrumentDTO> TempInstrumentDTOs = GenericLazy1.ExceuteSelectQuery<InstrumentDTO>(TempQuery,LoginDTO,-1,-1,null);
                        if (TempInstrumentDTOs.Count != 0)
                        {
                            TempVoucherInstrumentDTO.InstrumentId = TempInstrumentDTOs[0].InstrumentId;
                        }
                        // Every instrument date takes the voucher date, and the bank, branch and
                        // number texts are empty.
                        TempVoucherInstrumentDTO.VoucherInstrumentDate = VoucherDTO.VoucherVoucherDate;
                        TempVoucherInstrumentDTO.VoucherDate = VoucherDTO.VoucherVoucherDate;
                        TempVoucherInstrumentDTO.VoucherInstrumentBouncedDate = VoucherDTO.VoucherVoucherDate;
                        TempVoucherInstrumentDTO.VoucherInstrumentCancelDate = VoucherDTO.VoucherVoucherDate;
                        TempVoucherInstrumentDTO.VoucherInstrumentDepositDate = VoucherDTO.VoucherVoucherDate;
                        TempVoucherInstrumentDTO.VoucherInstrumentRealisedDate = VoucherDTO.VoucherVoucherDate;
                        TempVoucherInstrumentDTO.VoucherInstrumentDrawnOnBank = "";
                        TempVoucherInstrumentDTO.VoucherInstrumentDrawnOnBranch = "";
                        // The amount is read after the final pass, so it is positive and already
                        // includes the head charges folded into row 0.
                        TempVoucherInstrumentDTO.VoucherInstrumentAmount = VoucherDTO.VoucherDetailArray[0].VoucherDetailAmount;
                        TempVoucherInstrumentDTO.VoucherInstrumentNumber = "";
                        TempVoucherInstrumentDTO.VoucherInstrumentFCAmount = VoucherDTO.VoucherDetailArray[0].VoucherDetailAmountFC;


                        VoucherDTO.VoucherDetailArray[0].VoucherInstrumentArray.Add(TempVoucherInstrumentDTO);
                    }
                }
                // Both voucher amounts are the debit total. The FC amount is not converted here,
                // and the head's conversion factor is stored separately.
                VoucherDTO.VoucherVoucherAmount = Convert.ToDouble(TAmount);
                VoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(TAmount);
                VoucherDTO.CurrencyId = MMHeadDTO.CurrencyId;
                VoucherDTO.VoucherConversionFactor = MMHeadDTO.MMHeadCurrencyConversion;
                VoucherDTO.VoucherStatus = VoucherStatus.Pending;
                // The head references this voucher object before the two calls below. Changes
                // those calls make to this object show through the head, but a different object
                // they return reaches only the local variable.
                MMHeadDTO.VoucherDTO = VoucherDTO;

                // Only bulk imports are passed to AutoAdustDetailWithAllocation, with the voucher,
                // the login and the data access object.
                if (MMHeadDTO.BulkImport)
                {
                    VoucherDTO = AutoAdustDetailWithAllocation(VoucherDTO, LoginDTO, GenericLazy1);
                }


                // Every voucher is passed to AutoAllocationFormaingIfSettingFound after the
                // optional bulk step. Its result is kept in the local variable.
                VoucherDTO = AutoAllocationFormaingIfSettingFound(VoucherDTO, LoginDTO, GenericLazy1);

                // This is set through MMHeadDTO.VoucherDTO, which is the object attached to the
                // head above.
                MMHeadDTO.VoucherDTO.BulkImport = MMHeadDTO.BulkImport;
                // IsAccountPosting is set to No on every head this method returns.
                MMHeadDTO.IsAccountPosting = YesNo.No;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                // Any exception, including the validation exception for an unlinked party and
                // failures in the lookups, leaves the method, and no partly built head is
                // returned.
                throw ex;
            }
        }
    }
}
