/*
 * Carries a voucher head and its lines through the layers as one object. Every head field is a
 * plain get/set pair with no checks, and the lines live in VoucherDetailArray, which starts empty;
 * each VoucherDetailDTO has its own VoucherId and VoucherVoucherDate fields, which this class does
 * not fill from the head. Amounts, conversion factor and totals are stored as given and never
 * recomputed from the lines.
 */
using System;
using System.Collections.Generic;

namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// A voucher as it travels between the layers: its head and its lines (VoucherDetailArray).
    /// </summary>
    public class VoucherDTO
    {
        int voucherid;
        public int VoucherId
        {
            get { return voucherid; }
            set { voucherid = value; }
        }

        string vouchervouchernumber;
        public string VoucherVoucherNumber
        {
            get { return vouchervouchernumber; }
            set { vouchervouchernumber = value; }
        }

        /// <summary>
        /// A DateTime field reads DateTime.MinValue until set, not null; the same holds for the
        /// valid-till and reference dates below.
        /// </summary>
        DateTime vouchervoucherdate;
        public DateTime VoucherVoucherDate
        {
            get { return vouchervoucherdate; }
            set { vouchervoucherdate = value; }
        }

        DateTime vouchervalidtilldate;
        public DateTime VoucherValidTillDate
        {
            get { return vouchervalidtilldate; }
            set { vouchervalidtilldate = value; }
        }

        string voucherreferencenumber;
        public string VoucherReferenceNumber
        {
            get { return voucherreferencenumber; }
            set { voucherreferencenumber = value; }
        }

        DateTime voucherreferencedate;
        public DateTime VoucherReferenceDate
        {
            get { return voucherreferencedate; }
            set { voucherreferencedate = value; }
        }

        int organizationunitid;
        public int OrganizationUnitId
        {
            get { return organizationunitid; }
            set { organizationunitid = value; }
        }

        int periodid;
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        int biztransactiontypeid;
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        int biztransactionclassid;
        public int BizTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }

        int postedbiztransactiontypeid;
        public int PostedBizTransactionTypeId
        {
            get { return postedbiztransactiontypeid; }
            set { postedbiztransactiontypeid = value; }
        }

        int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        /// <summary>
        /// Stored on its own; no member multiplies or divides amounts by it, so
        /// VoucherVoucherAmount and VoucherVoucherFCAmount are set separately by the caller.
        /// </summary>
        double voucherconversionfactor;
        public double VoucherConversionFactor
        {
            get { return voucherconversionfactor; }
            set { voucherconversionfactor = value; }
        }

        /// <summary>
        /// Held as a double, so a total built from line amounts can carry binary rounding, e.g. 0.1
        /// + 0.2 gives 0.30000000000000004; compare totals with a tolerance.
        /// </summary>
        double vouchervoucheramount;
        public double VoucherVoucherAmount
        {
            get { return vouchervoucheramount; }
            set { vouchervoucheramount = value; }
        }

        double vouchervoucherfcamount;
        public double VoucherVoucherFCAmount
        {
            get { return vouchervoucherfcamount; }
            set { vouchervoucherfcamount = value; }
        }

        string vouchernarration;
        public string VoucherNarration
        {
            get { return vouchernarration; }
            set { vouchernarration = value; }
        }

        /// <summary>
        /// Starts at 0, which is VoucherStatus.Pending. Inside this class the bare name
        /// VoucherStatus means this byte property, so the constants class must be named with its
        /// namespace here, or VoucherStatus.Approved does not compile.
        /// </summary>
        byte voucherstatus;
        public byte VoucherStatus
        {
            get { return voucherstatus; }
            set { voucherstatus = value; }
        }

        /// <summary>
        /// A plain number the caller sets; the class never raises it.
        /// </summary>
        int voucherversion;
        public int VoucherVersion
        {
            get { return voucherversion; }
            set { voucherversion = value; }
        }

        byte voucherpostedfromtype;
        public byte VoucherPostedFromType
        {
            get { return voucherpostedfromtype; }
            set { voucherpostedfromtype = value; }
        }

        int voucherpostedfromid;
        public int VoucherPostedFromId
        {
            get { return voucherpostedfromid; }
            set { voucherpostedfromid = value; }
        }

        /// <summary>
        /// Two account ids stored on the head; the class does not work them out from the debit and
        /// credit lines.
        /// </summary>
        int vouchermaxdebitaccountid;
        public int VoucherMaxDebitAccountId
        {
            get { return vouchermaxdebitaccountid; }
            set { vouchermaxdebitaccountid = value; }
        }

        int vouchermaxcreditaccountid;
        public int VoucherMaxCreditAccountId
        {
            get { return vouchermaxcreditaccountid; }
            set { vouchermaxcreditaccountid = value; }
        }

        /// <summary>
        /// Byte flags starting at 0; the class accepts any byte and gives the values no meaning of
        /// its own.
        /// </summary>
        byte voucherisreverse;
        public byte VoucherIsReverse
        {
            get { return voucherisreverse; }
            set { voucherisreverse = value; }
        }

        byte voucherisaccountpost;
        public byte VoucherIsAccountPost
        {
            get { return voucherisaccountpost; }
            set { voucherisaccountpost = value; }
        }

        int vouchercounteroperationid;
        public int VoucherCounterOperationId
        {
            get { return vouchercounteroperationid; }
            set { vouchercounteroperationid = value; }
        }

        int mainaccountid;
        public int MainAccountId
        {
            get { return mainaccountid; }
            set { mainaccountid = value; }
        }

        int subaccountid;
        public int SubAccountId
        {
            get { return subaccountid; }
            set { subaccountid = value; }
        }

        int parametersetid;
        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }

        /// <summary>
        /// A total the caller fills; nothing in this class computes or reads it.
        /// </summary>
        double temptotalnetvalue;
        public double TempTotalNetValue
        {
            get { return temptotalnetvalue; }
            set { temptotalnetvalue = value; }
        }

        int clinicaldatapostnumberid;
        public int ClinicalDataPostNumberId
        {
            get { return clinicaldatapostnumberid; }
            set { clinicaldatapostnumberid = value; }
        }

        /// <summary>
        /// A bool, false until set; the class itself does nothing with it.
        /// </summary>
        bool bulkimport;
        public bool BulkImport
        {
            get { return bulkimport; }
            set { bulkimport = value; }
        }

        /// <summary>
        /// Starts as an empty list so lines can be added at once. The getter hands out the list
        /// itself, so adding to it changes this voucher, and the setter stores any list given, null
        /// included, by reference.
        /// </summary>
        List<VoucherDetailDTO> voucherdetailarray = new List<VoucherDetailDTO>();
        public List<VoucherDetailDTO> VoucherDetailArray
        {
            get { return voucherdetailarray; }
            set { voucherdetailarray = value; }
        }
    }
}
