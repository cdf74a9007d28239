/*
 * Holds one voucher line together with its account details and three child lists: bill
 * allocations, instruments and cost-centre splits. Every scalar is a direct read and write of a
 * private field, with no checks or derived values, and the account's code, name and group sit
 * beside its id as copies that the class never refreshes from the id. The child lists start empty
 * and are exposed by reference, so callers add to them in place.
 */
using System;
using System.Collections.Generic;

namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// One line of a voucher: the account, debit or credit (VoucherDetailType) and amount, with its bill allocations, instruments and cost centres.
    /// </summary>
    public class VoucherDetailDTO
    {
        int voucherdetailid;
        public int VoucherDetailId
        {
            get { return voucherdetailid; }
            set { voucherdetailid = value; }
        }

        int voucherid;
        public int VoucherId
        {
            get { return voucherid; }
            set { voucherid = value; }
        }

        DateTime vouchervoucherdate;
        /// <summary>The date of the voucher the line belongs to.</summary>
        public DateTime VoucherVoucherDate
        {
            get { return vouchervoucherdate; }
            set { vouchervoucherdate = value; }
        }

        /// <summary>
        /// Reads DateTime.MinValue until set, since a DateTime field cannot be null.
        /// </summary>
        DateTime voucherdetailvalidtilldate;
        public DateTime VoucherDetailValidTillDate
        {
            get { return voucherdetailvalidtilldate; }
            set { voucherdetailvalidtilldate = value; }
        }

        /// <summary>
        /// Serial number of the line within its voucher, backed by the field VoucherDetailSlNo also
        /// uses; the class does not check order or gaps.
        /// </summary>
        int voucherdetailslno;
        public int VoucherDetailSlno
        {
            get { return voucherdetailslno; }
            set { voucherdetailslno = value; }
        }

        /// <summary>The same serial number as VoucherDetailSlno.</summary>
        public int VoucherDetailSlNo
        {
            // Setting VoucherDetailSlNo to 3 makes VoucherDetailSlno read 3 too; if both are
            // assigned with different values, the later assignment wins.
            get { return voucherdetailslno; }
            set { voucherdetailslno = value; }
        }

        int voucheraccountid;
        public int VoucherAccountId
        {
            get { return voucheraccountid; }
            set { voucheraccountid = value; }
        }

        string voucheraccountcode;
        public string VoucherAccountCode
        {
            get { return voucheraccountcode; }
            set { voucheraccountcode = value; }
        }

        string voucheraccountname;
        public string VoucherAccountName
        {
            get { return voucheraccountname; }
            set { voucheraccountname = value; }
        }

        /// <summary>
        /// Byte codes copied from the account; the class accepts any value from 0 to 255 and
        /// attaches no meaning to them.
        /// </summary>
        byte voucheraccounttype;
        public byte VoucherAccountType
        {
            get { return voucheraccounttype; }
            set { voucheraccounttype = value; }
        }

        byte voucheraccountbillallocationtype;
        public byte VoucherAccountBillAllocationType
        {
            get { return voucheraccountbillallocationtype; }
            set { voucheraccountbillallocationtype = value; }
        }

        int voucheraccountaccountgroupid;
        public int VoucherAccountAccountGroupId
        {
            get { return voucheraccountaccountgroupid; }
            set { voucheraccountaccountgroupid = value; }
        }

        /// <summary>
        /// TDS category id and name are kept apart; changing the id does not update the name.
        /// </summary>
        int voucheraccounttdscategoryid;
        public int VoucherAccountTDSCategoryId
        {
            get { return voucheraccounttdscategoryid; }
            set { voucheraccounttdscategoryid = value; }
        }

        string voucheraccounttdscategoryname;
        public string VoucherAccountTDSCategoryName
        {
            get { return voucheraccounttdscategoryname; }
            set { voucheraccounttdscategoryname = value; }
        }

        /// <summary>
        /// A byte, not a bool; 0 until set.
        /// </summary>
        byte voucheraccountistdsapplicable;
        public byte VoucherAccountIsTDSApplicable
        {
            get { return voucheraccountistdsapplicable; }
            set { voucheraccountistdsapplicable = value; }
        }

        /// <summary>
        /// Sub-account id kept apart from VoucherAccountId; 0 when unset.
        /// </summary>
        int subaccountid;
        public int SubAccountId
        {
            get { return subaccountid; }
            set { subaccountid = value; }
        }

        /// <summary>
        /// Starts at 0, which is VoucherDetailType.Debit, so a new line counts as a debit until it
        /// is set to VoucherDetailType.Credit (1).
        /// </summary>
        byte voucherdetaildetailtype;
        public byte VoucherDetailDetailType
        {
            get { return voucherdetaildetailtype; }
            set { voucherdetaildetailtype = value; }
        }

        /// <summary>
        /// The amount and its foreign-currency counterpart are stored independently; no member
        /// converts one into the other using the conversion rates below.
        /// </summary>
        double voucherdetailamount;
        public double VoucherDetailAmount
        {
            get { return voucherdetailamount; }
            set { voucherdetailamount = value; }
        }

        double voucherdetailamountfc;
        public double VoucherDetailAmountFC
        {
            get { return voucherdetailamountfc; }
            set { voucherdetailamountfc = value; }
        }

        int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        /// <summary>
        /// Code and name copied beside CurrencyId; changing the id leaves them as they were.
        /// </summary>
        string currencycode;
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        string currencyname;
        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }

        /// <summary>
        /// Two separate rates kept side by side; both start at 0 rather than 1, so a caller
        /// multiplying an amount by an unset rate gets 0, e.g. 250 × 0 = 0.
        /// </summary>
        double voucherdetailcurrencyconversion;
        public double VoucherDetailCurrencyConversion
        {
            get { return voucherdetailcurrencyconversion; }
            set { voucherdetailcurrencyconversion = value; }
        }

        double voucherdetailaccurrencyconversion;
        public double VoucherDetailAcCurrencyConversion
        {
            get { return voucherdetailaccurrencyconversion; }
            set { voucherdetailaccurrencyconversion = value; }
        }

        string voucherdetailvoucherlinenarration;
        public string VoucherDetailVoucherLineNarration
        {
            get { return voucherdetailvoucherlinenarration; }
            set { voucherdetailvoucherlinenarration = value; }
        }

        /// <summary>
        /// A byte flag kept apart from the cost-centre fields and VoucherCostCenterArray; the class
        /// does not check them against each other.
        /// </summary>
        byte voucherdetailcostcenterapplicable;
        public byte VoucherDetailCostCenterApplicable
        {
            get { return voucherdetailcostcenterapplicable; }
            set { voucherdetailcostcenterapplicable = value; }
        }

        /// <summary>
        /// A single cost centre held directly on the line, separate from the splits in
        /// VoucherCostCenterArray.
        /// </summary>
        int costcenterid;
        public int CostCenterId
        {
            get { return costcenterid; }
            set { costcenterid = value; }
        }

        string costcentercode;
        public string CostCenterCode
        {
            get { return costcentercode; }
            set { costcentercode = value; }
        }

        string costcentername;
        public string CostCenterName
        {
            get { return costcentername; }
            set { costcentername = value; }
        }

        int parametersetid;
        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }

        /// <summary>
        /// Four plain ids held together; each is 0 when unset, and the class does not link them to
        /// one another or to the line's own account.
        /// </summary>
        int interouid;
        public int InterOUId
        {
            get { return interouid; }
            set { interouid = value; }
        }

        int interaccountid;
        public int InterAccountId
        {
            get { return interaccountid; }
            set { interaccountid = value; }
        }

        int intersubaccountid;
        public int InterSubAccountId
        {
            get { return intersubaccountid; }
            set { intersubaccountid = value; }
        }

        int intervoucherid;
        public int InterVoucherId
        {
            get { return intervoucherid; }
            set { intervoucherid = value; }
        }

        /// <summary>
        /// Five groups of the same shape follow, each an id with a code and a name; the groups are
        /// independent fields, and a code or name is not refreshed when its id changes.
        /// </summary>
        int l1id;
        public int L1Id
        {
            get { return l1id; }
            set { l1id = value; }
        }

        string l1code;
        public string L1Code
        {
            get { return l1code; }
            set { l1code = value; }
        }

        string l1name;
        public string L1Name
        {
            get { return l1name; }
            set { l1name = value; }
        }

        int l2id;
        public int L2Id
        {
            get { return l2id; }
            set { l2id = value; }
        }

        string l2code;
        public string L2Code
        {
            get { return l2code; }
            set { l2code = value; }
        }

        string l2name;
        public string L2Name
        {
            get { return l2name; }
            set { l2name = value; }
        }

        int l3id;
        public int L3Id
        {
            get { return l3id; }
            set { l3id = value; }
        }

        string l3code;
        public string L3Code
        {
            get { return l3code; }
            set { l3code = value; }
        }

        string l3name;
        public string L3Name
        {
            get { return l3name; }
            set { l3name = value; }
        }

        int l4id;
        public int L4Id
        {
            get { return l4id; }
            set { l4id = value; }
        }

        string l4code;
        public string L4Code
        {
            get { return l4code; }
            set { l4code = value; }
        }

        string l4name;
        public string L4Name
        {
            get { return l4name; }
            set { l4name = value; }
        }

        int l5id;
        public int L5Id
        {
            get { return l5id; }
            set { l5id = value; }
        }

        string l5code;
        public string L5Code
        {
            get { return l5code; }
            set { l5code = value; }
        }

        string l5name;
        public string L5Name
        {
            get { return l5name; }
            set { l5name = value; }
        }

        byte ismaterialaccount;
        public byte IsMaterialAccount
        {
            get { return ismaterialaccount; }
            set { ismaterialaccount = value; }
        }

        /// <summary>
        /// IsDebitMerge and IsCreditMerge are separate bytes, both 0 until set; each holds its own
        /// value, independent of the other and of VoucherDetailDetailType.
        /// </summary>
        byte isdebitmerge;
        public byte IsDebitMerge
        {
            get { return isdebitmerge; }
            set { isdebitmerge = value; }
        }

        byte iscreditmerge;
        public byte IsCreditMerge
        {
            get { return iscreditmerge; }
            set { iscreditmerge = value; }
        }

        /// <summary>
        /// An int, unlike the byte VoucherAccountType, so any int fits; nothing in the class copies
        /// one into the other.
        /// </summary>
        int tempaccounttype;
        public int TempAccountType
        {
            get { return tempaccounttype; }
            set { tempaccounttype = value; }
        }

        /// <summary>
        /// A free-text name carried with the line; no member of this class reads it.
        /// </summary>
        string payconfigurationheadname;
        public string PayConfigurationHeadName
        {
            get { return payconfigurationheadname; }
            set { payconfigurationheadname = value; }
        }

        /// <summary>
        /// Starts empty so allocations can be added at once; the getter returns the list itself,
        /// and the setter stores any list given, null included, so a caller that replaces it with
        /// null must check before adding.
        /// </summary>
        List<VoucherBillAllocationDTO> voucherbillallocationarray = new List<VoucherBillAllocationDTO>();
        public List<VoucherBillAllocationDTO> VoucherBillAllocationArray
        {
            get { return voucherbillallocationarray; }
            set { voucherbillallocationarray = value; }
        }

        /// <summary>
        /// Follows the allocation list: created empty, returned by reference, replaced wholesale by
        /// the setter.
        /// </summary>
        List<VoucherInstrumentDTO> voucherinstrumentarray = new List<VoucherInstrumentDTO>();
        public List<VoucherInstrumentDTO> VoucherInstrumentArray
        {
            get { return voucherinstrumentarray; }
            set { voucherinstrumentarray = value; }
        }

        /// <summary>
        /// Follows the same pattern; the splits here are not summed or checked against
        /// VoucherDetailAmount.
        /// </summary>
        List<VoucherCostCenterDTO> vouchercostcenterarray = new List<VoucherCostCenterDTO>();
        public List<VoucherCostCenterDTO> VoucherCostCenterArray
        {
            get { return vouchercostcenterarray; }
            set { vouchercostcenterarray = value; }
        }
    }
}
