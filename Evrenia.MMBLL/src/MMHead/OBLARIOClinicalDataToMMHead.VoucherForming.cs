/*
 * Turns a document header and its detail lines into an accounting voucher attached to that header,
 * unless the header is already flagged as posted. CustomVoucherFormingFromMMHead writes one line
 * per distinct detail account, holding the summed rates. It then adds an optional COD line against
 * the party's linked account and one line per instrument, and Type flips which side each group
 * falls on. CustomVoucherFormingFromMMHeadAdvance instead puts all detail rates on a single line
 * against the transaction type's fixed account, opposite one line per instrument. Both reuse the
 * id and version of a stored voucher with the same number when the header already has an id, and
 * add a bill allocation to each line whose account has a nonzero BillAllocationType. Each ends by
 * setting header totals and storing the voucher on MMHeadDTO.VoucherDTO, which is the method's
 * only output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkBLL;

using Evrenia.FrameworkDAL.Poco.Lock;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using TalraVia.DTO.Charge;
using Evrenia.AdminDAL.DTO.Currency;

namespace Evrenia.MMBLL.MMHead
{
    public partial class OBLARIOClinicalDataToMMHead
    {

        /// <summary>
        /// Type selects the sides: 0 puts the account lines on detail type 1 and the COD and
        /// instrument lines on type 0, and any other value swaps them. GenericLazy1 is dereferenced
        /// for the account lookups whenever there are detail lines, so callers pass a working
        /// instance despite the null default. The same MMHeadDTO instance comes back with
        /// VoucherDTO filled in.
        /// </summary>
        public MMHeadDTO CustomVoucherFormingFromMMHead(int Type, MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null)
        {
            // A nonzero IsAccountPosting returns the header untouched, so VoucherDTO keeps
            // whatever value it had and no lookups run.
            if(MMHeadDTO.IsAccountPosting != 0)
                return MMHeadDTO;
            // Sign multiplier for bill allocation amounts. Each line branch below sets it before
            // an allocation reads it, so its starting value never reaches an amount.
            int Sigh = 1;
            try
            {
                // The voucher header takes its number, dates, period and organization unit from
                // the document header, and all three voucher dates are the document date.
                VoucherDTO VoucherDTO = new VoucherDTO();
                VoucherDTO.BizTransactionTypeId = Convert.ToInt32(MMHeadDTO.BizTransactionTypeId);
                // The voucher number is the document number, which is also the value the
                // stored-voucher lookup below matches on.
                VoucherDTO.VoucherVoucherNumber = MMHeadDTO.MMHeadNumber;

                VoucherDTO.TempTotalNetValue = MMHeadDTO.MMHeadTotalNetValue;

                VoucherDTO.VoucherVoucherDate = Convert.ToDateTime(MMHeadDTO.MMHeadDate);
                VoucherDTO.VoucherReferenceDate = Convert.ToDateTime(MMHeadDTO.MMHeadDate);
                VoucherDTO.VoucherValidTillDate = Convert.ToDateTime(MMHeadDTO.MMHeadDate);
                VoucherDTO.PeriodId = Convert.ToInt32(MMHeadDTO.MMHeadPeriodId);
                VoucherDTO.OrganizationUnitId = Convert.ToInt32(MMHeadDTO.OUId);
                VoucherDTO.VoucherReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                // Only a header that already has an id looks for a stored voucher. When one
                // matches number, OU, period and transaction type, its id and version are copied
                // onto the new VoucherDTO, tying it to that stored record instead of leaving the
                // id at its default.
                if (MMHeadDTO.MMHeadId != 0)
                {
                    // Single quotes in the document number are doubled so the number stays one SQL
                    // string literal, and a null number becomes an empty literal. The numeric
                    // filters use the Int32 values already converted onto the voucher header.
                    string sql = "Select VoucherId as Id,version as Version  from TVOUCHER where VOUCHERNUMBER in ('" + (MMHeadDTO.MMHeadNumber ?? "").Replace("'", "''") + "') and OUID=" + VoucherDTO.OrganizationUnitId + " and PERIODID=" + VoucherDTO.PeriodId + " and BIZTRANSACTIONTYPEID=" + VoucherDTO.BizTransactionTypeId;
                    var result = GenericLazy1.ExceuteSelectQuery<Voucher>(sql, LoginDTO);
                    // With several matching rows only the first is used. With none, the voucher
                    // keeps its default id and version.
                    if (result.Count > 0)
                    {
                        VoucherDTO.VoucherId = result[0].Id;
                        VoucherDTO.VoucherVersion = result[0].Version;
                    }
                }
                VoucherDetailDTO VoucherDetailDTO = new VoucherDetailDTO();
                #region CODED
                List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();
                // The detail array must hold a List<MMDetailDTO> at runtime, otherwise this cast
                // throws InvalidCastException.
                MMDetailDTOs = (List<MMDetailDTO>)MMHeadDTO.MMDetailArray;

                // GroupBy keeps groups in order of first appearance, and First picks one
                // representative per AccountId, so this yields one entry per distinct account. For
                // details on accounts 7, 9, 7 it gives the entries for 7 and 9, in that order.
                var TempUnqiueClinicalWithAccount = MMDetailDTOs.GroupBy(Current => new { Current.AccountId }).Select(EmployeeRecords => EmployeeRecords.First()).ToList();

                for (int i = 0; i < TempUnqiueClinicalWithAccount.Count; i++)
                {
                    VoucherDetailDTO = new VoucherDetailDTO();
                    // All details sharing the representative's account are collected and their
                    // rates summed. Continuing the example, rates 100 and 50 on account 7 give a
                    // line of 150, and a rate of 30 on account 9 gives a line of 30.
                    var AccountSpecificClinical = MMDetailDTOs.FindAll(x => x.AccountId == TempUnqiueClinicalWithAccount[i].AccountId);
                    double TotalAmountOfSingleAccount = 0;
                    for (int j = 0; j < AccountSpecificClinical.Count; j++)
                    {
                        TotalAmountOfSingleAccount += AccountSpecificClinical[j].MMDetailRate;
                    }
                    // Line ids are zero on every new line, also when the header voucher id was
                    // copied from a stored voucher above.
                    VoucherDetailDTO.VoucherDetailId = 0;
                    VoucherDetailDTO.VoucherId = 0;
                    // Every account line gets serial number 1, however many distinct accounts
                    // there are. The COD and instrument lines are numbered from 2 upward through
                    // Index.
                    VoucherDetailDTO.VoucherDetailSlno = Convert.ToInt16(1);
                    VoucherDetailDTO.VoucherAccountId = TempUnqiueClinicalWithAccount[i].AccountId;
                    VoucherDetailDTO.VoucherAccountCode = string.Empty;
                    // The -1 values fill the sub-account, inter-account, inter-voucher and
                    // parameter set fields on every line built in both methods.
                    VoucherDetailDTO.SubAccountId = -1;
                    VoucherDetailDTO.VoucherDetailAmountFC = TotalAmountOfSingleAccount;
                    VoucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                    // Conversion is fixed at 1, so the local amount equals the foreign-currency
                    // amount on each line.
                    VoucherDetailDTO.VoucherDetailCurrencyConversion = 1;
                    VoucherDetailDTO.VoucherDetailAmount = TotalAmountOfSingleAccount;
                    VoucherDetailDTO.InterOUId = MMHeadDTO.OUId;
                    VoucherDetailDTO.InterAccountId = -1;
                    VoucherDetailDTO.InterSubAccountId = -1;
                    VoucherDetailDTO.InterVoucherId = -1;
                    VoucherDetailDTO.ParameterSetId = -1;
                    VoucherDetailDTO.VoucherDetailVoucherLineNarration = String.Empty;
                    // With Type 0 the account lines take detail type 1 and their allocations are
                    // negated, so a 150 line gets allocation amounts of -150. Any other Type gives
                    // detail type 0 and +150.
                    if (Type == 0)
                    {
                        VoucherDetailDTO.VoucherDetailDetailType = 1;
                        Sigh = -1;
                    }
                    else
                    {
                        VoucherDetailDTO.VoucherDetailDetailType = 0;
                        Sigh = 1;
                    }
                    // The account is loaded per line to read BillAllocationType. A nonzero value
                    // adds one bill allocation, and zero leaves the line without any.
                    Account Account = GenericLazy1.Get<Account>(VoucherDetailDTO.VoucherAccountId, LoginDTO);
                    if (Account.BillAllocationType != 0)
                    {
                        string VoucherBillAllocationReferenceNumber;
                        // An empty or null reference number falls back to the document number, so
                        // a header without a reference number still gives the allocation the
                        // document number.
                        if (VoucherDTO.VoucherReferenceNumber == "" || VoucherDTO.VoucherReferenceNumber == null)
                        {
                            VoucherBillAllocationReferenceNumber = MMHeadDTO.MMHeadNumber;
                        }
                        else
                        {
                            VoucherBillAllocationReferenceNumber = VoucherDTO.VoucherReferenceNumber;
                        }
                        VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.MMHeadNumber;
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = VoucherBillAllocationReferenceNumber;
                        // A non-empty agreement number replaces the document number as the
                        // allocation detail number. A null one keeps the document number.
                        if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                        {
                            VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                        }
                        // Full and allocated amounts are both the whole line amount with the
                        // line's sign, so each allocation covers its line completely.
                        VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = VoucherDetailDTO.VoucherDetailAmountFC * Sigh;
                        VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = VoucherDetailDTO.VoucherDetailAmountFC * Sigh;
                        // Formatting DateTime.Now as yyyy-MM-dd and parsing it back drops the time
                        // of day, leaving today's date at midnight. All four allocation dates use
                        // it, not the document date.
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        // Currency, in-charge and route come from the document header, and the
                        // price category is set to -1.
                        VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;
                        VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                        VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                        VoucherBillAllocationDTO.PriceCategoryId = -1;
                        VoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                    }
                    // The line is added whether or not it got an allocation, in the order of the
                    // distinct accounts.
                    VoucherDTO.VoucherDetailArray.Add(VoucherDetailDTO);
                }

                // Index counts serial numbers after the account lines. A COD line takes 2, and
                // instruments continue from the next value, so they start at 3 with a COD line or
                // at 2 without one.
                int Index = 1;
                // A zero COD amount adds no line. A nonzero one, negative included, adds a line
                // for exactly that amount.
                if (MMHeadDTO.MMHeadCODAmount != 0)
                {
                    Index++;
                    VoucherDetailDTO = new VoucherDetailDTO();
                    VoucherDetailDTO.VoucherDetailId = 0;
                    VoucherDetailDTO.VoucherId = 0;
                    VoucherDetailDTO.VoucherDetailSlno = Convert.ToInt16(Index);
                    // The COD line posts to the account linked to the document's party, so the
                    // party must exist and carry an AccountLink for the Id read to succeed.
                    Party Party = GenericLazy1.Get<Party>(MMHeadDTO.PartyId, LoginDTO);
                    VoucherDetailDTO.VoucherAccountId = Party.AccountLink.Id;
                    VoucherDetailDTO.VoucherAccountCode = string.Empty;
                    VoucherDetailDTO.SubAccountId = -1;
                    VoucherDetailDTO.VoucherDetailAmountFC = MMHeadDTO.MMHeadCODAmount;
                    VoucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                    VoucherDetailDTO.VoucherDetailCurrencyConversion = Convert.ToDouble(1);
                    VoucherDetailDTO.VoucherDetailAmount = MMHeadDTO.MMHeadCODAmount;
                    VoucherDetailDTO.InterOUId = MMHeadDTO.OUId;
                    VoucherDetailDTO.InterAccountId = -1;
                    VoucherDetailDTO.InterSubAccountId = -1;
                    VoucherDetailDTO.InterVoucherId = -1;
                    VoucherDetailDTO.ParameterSetId = -1;
                    VoucherDetailDTO.VoucherDetailVoucherLineNarration = String.Empty;
                    // The COD line always sits on the side opposite the account lines. Type 0
                    // gives detail type 0 and a positive allocation, and any other Type gives
                    // detail type 1 and a negative one.
                    if (Type == 0)
                    {
                        VoucherDetailDTO.VoucherDetailDetailType = 0;
                        Sigh = 1;
                    }
                    else
                    {
                        VoucherDetailDTO.VoucherDetailDetailType = 1;
                        Sigh = -1;
                    }
                    Account Account = GenericLazy1.Get<Account>(VoucherDetailDTO.VoucherAccountId, LoginDTO);
                    if (Account.BillAllocationType != 0)
                    {
                        string VoucherBillAllocationReferenceNumber;
                        // Allocation building repeats the account-line rules for reference number,
                        // detail number, dates and header fields; only the sign differs.
                        if (VoucherDTO.VoucherReferenceNumber == "" || VoucherDTO.VoucherReferenceNumber == null)
                        {
                            VoucherBillAllocationReferenceNumber = MMHeadDTO.MMHeadNumber;
                        }
                        else
                        {
                            VoucherBillAllocationReferenceNumber = VoucherDTO.VoucherReferenceNumber;
                        }
                        VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.MMHeadNumber;
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = VoucherBillAllocationReferenceNumber;
                        if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                        {
                            VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                        }
                        VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = VoucherDetailDTO.VoucherDetailAmountFC * Sigh;
                        VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = VoucherDetailDTO.VoucherDetailAmountFC * Sigh;
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;
                        VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                        VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                        VoucherBillAllocationDTO.PriceCategoryId = -1;
                        VoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                    }
                    VoucherDTO.VoucherDetailArray.Add(VoucherDetailDTO);
                }
                // Instrument lines take the account and amount of the instrument itself and are
                // numbered after the COD line through Index, one serial number per instrument.
                for (int i = 0; i < MMHeadDTO.VoucherInstrumentDTOs.Count; i++)
                {
                    VoucherDetailDTO = new VoucherDetailDTO();
                    Index++;
                    VoucherDetailDTO.VoucherDetailId = 0;
                    VoucherDetailDTO.VoucherId = 0;
                    VoucherDetailDTO.VoucherDetailSlno = Convert.ToInt16(Index);
                    VoucherDetailDTO.VoucherAccountId = MMHeadDTO.VoucherInstrumentDTOs[i].AccountId;
                    VoucherDetailDTO.VoucherAccountCode = string.Empty;
                    VoucherDetailDTO.SubAccountId = -1;
                    VoucherDetailDTO.VoucherDetailAmountFC = MMHeadDTO.VoucherInstrumentDTOs[i].VoucherInstrumentAmount;
                    VoucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                    VoucherDetailDTO.VoucherDetailCurrencyConversion = Convert.ToDouble(1);
                    VoucherDetailDTO.VoucherDetailAmount = MMHeadDTO.VoucherInstrumentDTOs[i].VoucherInstrumentAmount;
                    VoucherDetailDTO.InterOUId = MMHeadDTO.OUId;
                    VoucherDetailDTO.InterAccountId = -1;
                    VoucherDetailDTO.InterSubAccountId = -1;
                    VoucherDetailDTO.InterVoucherId = -1;
                    VoucherDetailDTO.ParameterSetId = -1;
                    VoucherDetailDTO.VoucherDetailVoucherLineNarration = String.Empty;
                    // Instruments share the COD line's side, opposite the account lines, with the
                    // same Type rule and signs.
                    if (Type == 0)
                    {
                        VoucherDetailDTO.VoucherDetailDetailType = 0;
                        Sigh = 1;
                    }
                    else
                    {
                        VoucherDetailDTO.VoucherDetailDetailType = 1;
                        Sigh = -1;
                    }
                    // Each instrument's account is loaded separately for the allocation check, one
                    // lookup per instrument.
                    Account Account = GenericLazy1.Get<Account>(VoucherDetailDTO.VoucherAccountId, LoginDTO);
                    if (Account.BillAllocationType != 0)
                    {
                        string VoucherBillAllocationReferenceNumber;
                        if (VoucherDTO.VoucherReferenceNumber == "" || VoucherDTO.VoucherReferenceNumber == null)
                        {
                            VoucherBillAllocationReferenceNumber = MMHeadDTO.MMHeadNumber;
                        }
                        else
                        {
                            VoucherBillAllocationReferenceNumber = VoucherDTO.VoucherReferenceNumber;
                        }
                        VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.MMHeadNumber;
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = VoucherBillAllocationReferenceNumber;
                        if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                        {
                            VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                        }
                        VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = VoucherDetailDTO.VoucherDetailAmountFC * Sigh;
                        VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = VoucherDetailDTO.VoucherDetailAmountFC * Sigh;
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;
                        VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                        VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                        VoucherBillAllocationDTO.PriceCategoryId = -1;
                        VoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                    }
                    // Only the line's own instrument is attached to it. Two instruments on the
                    // same account therefore each get a line, each carrying its own instrument.
                    VoucherDetailDTO.VoucherInstrumentArray.Add(MMHeadDTO.VoucherInstrumentDTOs[i]);
                    VoucherDTO.VoucherDetailArray.Add(VoucherDetailDTO);
                }
                #endregion

                #region Voucher Amounts and Currency

                // The header amount is the total of all document line rates.
                VoucherDTO.VoucherVoucherAmount = Convert.ToDouble(MMDetailDTOs.Sum(x => x.MMDetailRate));
                // The foreign-currency total repeats the same rate sum, and COD and instrument
                // amounts are added into neither header amount. With the earlier example both are
                // 180.
                VoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(MMDetailDTOs.Sum(x => x.MMDetailRate));
                VoucherDTO.CurrencyId = MMHeadDTO.CurrencyId;
                // The header conversion factor comes from the document, while each line above
                // keeps a conversion of 1.
                VoucherDTO.VoucherConversionFactor = Convert.ToDouble(MMHeadDTO.MMHeadCurrencyConversion);
                VoucherDTO.VoucherStatus = 1;
                // Storing the voucher is the last step in the try block, so if any lookup or
                // conversion throws, MMHeadDTO.VoucherDTO is left as it was before the call.
                MMHeadDTO.VoucherDTO = VoucherDTO;
                #endregion
            }
            catch (Exception ex)
            {
                // The exception goes back to the caller, and no partial voucher is attached.
                throw ex;
            }
            return MMHeadDTO;
        }

        /// <summary>
        /// There is no Type parameter here, so the sides are fixed: the summed detail line is on
        /// detail type 1 and every instrument line is on detail type 0. It needs a
        /// BIZTransactionType for the header's transaction type id, because that type's
        /// FixedAccount supplies the single line's account.
        /// </summary>
        public MMHeadDTO CustomVoucherFormingFromMMHeadAdvance(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null)
        {
            if(MMHeadDTO.IsAccountPosting != 0)
                return MMHeadDTO;
            try
            {
                // Header fields and the stored-voucher lookup follow the same rules as in
                // CustomVoucherFormingFromMMHead.
                VoucherDTO VoucherDTO = new VoucherDTO();
                VoucherDTO.BizTransactionTypeId = Convert.ToInt32(MMHeadDTO.BizTransactionTypeId);
                VoucherDTO.VoucherVoucherNumber = MMHeadDTO.MMHeadNumber;
                VoucherDTO.TempTotalNetValue = MMHeadDTO.MMHeadTotalNetValue;
                VoucherDTO.VoucherVoucherDate = Convert.ToDateTime(MMHeadDTO.MMHeadDate);
                VoucherDTO.VoucherReferenceDate = Convert.ToDateTime(MMHeadDTO.MMHeadDate);
                VoucherDTO.VoucherValidTillDate = Convert.ToDateTime(MMHeadDTO.MMHeadDate);
                VoucherDTO.PeriodId = Convert.ToInt32(MMHeadDTO.MMHeadPeriodId);
                VoucherDTO.OrganizationUnitId = Convert.ToInt32(MMHeadDTO.OUId);
                VoucherDTO.VoucherReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                if (MMHeadDTO.MMHeadId != 0)
                {
                    string sql = "Select VoucherId as Id,version as Version  from TVOUCHER where VOUCHERNUMBER in ('" + (MMHeadDTO.MMHeadNumber ?? "").Replace("'", "''") + "') and OUID=" + VoucherDTO.OrganizationUnitId + " and PERIODID=" + VoucherDTO.PeriodId + " and BIZTRANSACTIONTYPEID=" + VoucherDTO.BizTransactionTypeId;
                    var result = GenericLazy1.ExceuteSelectQuery<Voucher>(sql, LoginDTO);
                    if (result.Count > 0)
                    {
                        VoucherDTO.VoucherId = result[0].Id;
                        VoucherDTO.VoucherVersion = result[0].Version;
                    }
                }
                VoucherDetailDTO VoucherDetailDTO = new VoucherDetailDTO();
                // The transaction type is loaded only to take its FixedAccount, which receives the
                // whole document amount.
                BIZTransactionType BIZTransactionType = GenericLazy1.Get<BIZTransactionType>(VoucherDTO.BizTransactionTypeId, LoginDTO);
                // Sum totals every detail rate regardless of account, so rates 40 and 60 on
                // different accounts give one line of 100.
                double Sum = 0;
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    Sum = Sum + MMHeadDTO.MMDetailArray[i].MMDetailRate;
                }
                VoucherDetailDTO.VoucherDetailId = 0;
                VoucherDetailDTO.VoucherId = 0;
                VoucherDetailDTO.VoucherDetailSlno = Convert.ToInt16(1);
                VoucherDetailDTO.VoucherAccountId = BIZTransactionType.FixedAccount.Id;
                VoucherDetailDTO.VoucherAccountCode = string.Empty;
                VoucherDetailDTO.SubAccountId = -1;
                VoucherDetailDTO.VoucherDetailAmountFC = Sum;
                VoucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                VoucherDetailDTO.VoucherDetailCurrencyConversion = 1;
                VoucherDetailDTO.VoucherDetailAmount = Sum;
                VoucherDetailDTO.InterOUId = MMHeadDTO.OUId;
                VoucherDetailDTO.InterAccountId = -1;
                VoucherDetailDTO.InterSubAccountId = -1;
                VoucherDetailDTO.InterVoucherId = -1;
                VoucherDetailDTO.ParameterSetId = -1;
                VoucherDetailDTO.VoucherDetailVoucherLineNarration = String.Empty;
                // Detail type is fixed at 1 here, matching the account lines of the other method
                // when Type is 0.
                VoucherDetailDTO.VoucherDetailDetailType = 1;
                Account Account = GenericLazy1.Get<Account>(VoucherDetailDTO.VoucherAccountId, LoginDTO);

                if (Account.BillAllocationType != 0)
                {
                    string VoucherBillAllocationReferenceNumber;
                    if (VoucherDTO.VoucherReferenceNumber == "" || VoucherDTO.VoucherReferenceNumber == null)
                    {
                        VoucherBillAllocationReferenceNumber = MMHeadDTO.MMHeadNumber;
                    }
                    else
                    {
                        VoucherBillAllocationReferenceNumber = VoucherDTO.VoucherReferenceNumber;
                    }
                    VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                    VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.MMHeadNumber;
                    VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = VoucherBillAllocationReferenceNumber;
                    if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                    {
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                    }
                    // Allocation amounts on the fixed-account line are negated, so the line of 100
                    // gets -100 as both full and allocated amount.
                    VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = VoucherDetailDTO.VoucherDetailAmountFC * -1;
                    VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = VoucherDetailDTO.VoucherDetailAmountFC * -1;
                    VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                    VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                    VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                    VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                    VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;
                    VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                    VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                    VoucherBillAllocationDTO.PriceCategoryId = -1;
                    VoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                }

                // The fixed-account line is added first, before any instrument lines, even when
                // Sum is zero or the detail array is empty.
                VoucherDTO.VoucherDetailArray.Add(VoucherDetailDTO);
                for (int i = 0; i < MMHeadDTO.VoucherInstrumentDTOs.Count; i++)
                {
                    VoucherDetailDTO = new VoucherDetailDTO();
                    VoucherDetailDTO.VoucherDetailId = 0;
                    VoucherDetailDTO.VoucherId = 0;
                    // Every instrument line gets serial number 2, unlike the increasing numbers in
                    // the other method.
                    VoucherDetailDTO.VoucherDetailSlno = Convert.ToInt16(2);
                    VoucherDetailDTO.VoucherAccountId = MMHeadDTO.VoucherInstrumentDTOs[i].AccountId;
                    VoucherDetailDTO.VoucherAccountCode = string.Empty;
                    VoucherDetailDTO.SubAccountId = -1;
                    VoucherDetailDTO.VoucherDetailAmountFC = MMHeadDTO.VoucherInstrumentDTOs[i].VoucherInstrumentAmount;
                    VoucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                    VoucherDetailDTO.VoucherDetailCurrencyConversion = 1;
                    VoucherDetailDTO.VoucherDetailAmount = MMHeadDTO.VoucherInstrumentDTOs[i].VoucherInstrumentAmount;
                    VoucherDetailDTO.InterOUId = MMHeadDTO.OUId;
                    VoucherDetailDTO.InterAccountId = -1;
                    VoucherDetailDTO.InterSubAccountId = -1;
                    VoucherDetailDTO.InterVoucherId = -1;
                    VoucherDetailDTO.ParameterSetId = -1;
                    VoucherDetailDTO.VoucherDetailVoucherLineNarration = String.Empty;
                    // Instrument lines are fixed on detail type 0, and their allocations keep the
                    // instrument amount unchanged through the multiplication by 1 below.
                    VoucherDetailDTO.VoucherDetailDetailType = 0;
                    
                    // The Account variable from the fixed-account line is reused for each
                    // instrument's account.
                    Account = GenericLazy1.Get<Account>(VoucherDetailDTO.VoucherAccountId, LoginDTO);
                    if (Account.BillAllocationType != 0)
                    {
                        string VoucherBillAllocationReferenceNumber;
                        if (VoucherDTO.VoucherReferenceNumber == "" || VoucherDTO.VoucherReferenceNumber == null)
                        {
                            VoucherBillAllocationReferenceNumber = MMHeadDTO.MMHeadNumber;
                        }
                        else
                        {
                            VoucherBillAllocationReferenceNumber = VoucherDTO.VoucherReferenceNumber;
                        }
                        VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.MMHeadNumber;
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = VoucherBillAllocationReferenceNumber;
                        if (!string.IsNullOrEmpty(MMHeadDTO.AgreementNumber))
                        {
                            VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = MMHeadDTO.AgreementNumber;
                        }
                        VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = VoucherDetailDTO.VoucherDetailAmountFC * 1;
                        VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = VoucherDetailDTO.VoucherDetailAmountFC * 1;
                        VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        VoucherBillAllocationDTO.CurrencyId = MMHeadDTO.CurrencyId;
                        VoucherBillAllocationDTO.InChargeId = MMHeadDTO.InchargeId;
                        VoucherBillAllocationDTO.RouteId = MMHeadDTO.RouteId;
                        VoucherBillAllocationDTO.PriceCategoryId = -1;
                        VoucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                    }
                    // As in the other method, only the line's own instrument is attached, so
                    // instruments that share an account each appear on their own line only.
                    VoucherDetailDTO.VoucherInstrumentArray.Add(MMHeadDTO.VoucherInstrumentDTOs[i]);
                    VoucherDTO.VoucherDetailArray.Add(VoucherDetailDTO);
                }

                #region Voucher Amounts and Currency

                // Header amount is the total of all document lines, taken from Sum.
                VoucherDTO.VoucherVoucherAmount = Convert.ToDouble(Sum);
                // Both header amounts equal Sum, so instrument amounts do not change the header
                // total.
                VoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(Sum);
                VoucherDTO.CurrencyId = MMHeadDTO.CurrencyId;
                VoucherDTO.VoucherConversionFactor = Convert.ToDouble(MMHeadDTO.MMHeadCurrencyConversion);
                VoucherDTO.VoucherStatus = 1;
                // As in the other method, the voucher is attached only after every step has
                // succeeded, leaving VoucherDTO unchanged on failure.
                MMHeadDTO.VoucherDTO = VoucherDTO;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Returns the same header instance that was passed in, now carrying the voucher.
            return MMHeadDTO;
        }
    }
}
