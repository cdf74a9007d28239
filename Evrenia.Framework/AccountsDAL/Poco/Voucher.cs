/*
 * Holds one accounting voucher as a plain data object: header fields such as number, dates,
 * organisation unit, period, currency and amounts, plus the list of its lines. Every property is a
 * virtual get/set over a private field with no checks or derived values, so whatever is assigned
 * is stored and returned unchanged. Lines are VoucherDetail objects that point back to their
 * voucher. The two directions are separate references, and setting one does not set the other. The
 * class is marked serializable, so its field values, including the line list, travel with it.
 */
using System;
using System.Collections.Generic;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// An accounting voucher (TVOUCHER: journal, payment, receipt, debit or credit note) with its lines.
    /// </summary>
    [Serializable]
    public class Voucher
    {
        #region "Class Variables"

        private int id;
        private string vouchernumber;
        /// <summary>
        /// Date fields are non-nullable DateTime, so one never assigned reads as DateTime.MinValue.
        /// Code that tests for a missing date has to compare against that value rather than null.
        /// </summary>
        private DateTime voucherdate;
        private DateTime validtilldate;
        private string referencenumber;
        private DateTime referencedate;
        private int ouid;
        private int periodid;
        private int biztransactiontypeid;
        private int currencyid;
        /// <summary>
        /// The conversion factor and both amounts are doubles, so totals built from them carry
        /// binary floating-point rounding. No amount here is computed from another through
        /// ConversionFactor.
        /// </summary>
        private double conversionfactor;
        private double voucheramount;
        private double voucherfcamount;
        private string narration;
        /// <summary>
        /// Status and the other byte fields hold whatever codes callers assign; each starts at 0.
        /// </summary>
        private byte status;
        private int version;
        private byte postedfromtype;
        private int postedfromid;
        private int postedbiztransactiontypeid;
        private int mainaccountid;
        private int subaccountid;
        private int counteroperationid;
        private byte isreverse;
        private byte isaccountpost;
        private int createdbyid;
        private DateTime createdon;
        private int modifiedbyid;
        private DateTime modifiedon;
        /// <summary>
        /// Null until a list is assigned, so reading the lines of a new voucher yields null, not an
        /// empty list.
        /// </summary>
        private IList<VoucherDetail> voucherdetailarray;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string VoucherNumber { get { return vouchernumber; } set { this.vouchernumber = value; } }
        public virtual DateTime VoucherDate { get { return voucherdate; } set { this.voucherdate = value; } }
        public virtual DateTime ValidTillDate { get { return validtilldate; } set { this.validtilldate = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { this.referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual int OUId { get { return ouid; } set { this.ouid = value; } }
        public virtual int PeriodId { get { return periodid; } set { this.periodid = value; } }
        public virtual int BizTransactionTypeId { get { return biztransactiontypeid; } set { this.biztransactiontypeid = value; } }
        public virtual int CurrencyId { get { return currencyid; } set { this.currencyid = value; } }
        public virtual double ConversionFactor { get { return conversionfactor; } set { this.conversionfactor = value; } }
        public virtual double VoucherAmount { get { return voucheramount; } set { this.voucheramount = value; } }
        public virtual double VoucherFCAmount { get { return voucherfcamount; } set { this.voucherfcamount = value; } }
        public virtual string Narration { get { return narration; } set { this.narration = value; } }
        public virtual byte Status { get { return status; } set { this.status = value; } }
        public virtual int Version { get { return version; } set { this.version = value; } }
        public virtual byte PostedFromType { get { return postedfromtype; } set { this.postedfromtype = value; } }
        public virtual int PostedFromId { get { return postedfromid; } set { this.postedfromid = value; } }
        public virtual int PostedBizTransactionTypeId { get { return postedbiztransactiontypeid; } set { this.postedbiztransactiontypeid = value; } }
        public virtual int MainAccountId { get { return mainaccountid; } set { this.mainaccountid = value; } }
        public virtual int SubAccountId { get { return subaccountid; } set { this.subaccountid = value; } }
        public virtual int CounterOperationId { get { return counteroperationid; } set { this.counteroperationid = value; } }
        public virtual byte IsReverse { get { return isreverse; } set { this.isreverse = value; } }
        public virtual byte IsAccountPost { get { return isaccountpost; } set { this.isaccountpost = value; } }
        public virtual int CreatedById { get { return createdbyid; } set { this.createdbyid = value; } }
        public virtual DateTime CreatedOn { get { return createdon; } set { this.createdon = value; } }
        public virtual int ModifiedById { get { return modifiedbyid; } set { this.modifiedbyid = value; } }
        public virtual DateTime ModifiedOn { get { return modifiedon; } set { this.modifiedon = value; } }
        /// <summary>
        /// Returns the stored list itself, so adding to or removing from it changes this voucher's
        /// lines directly. Each line's Voucher property has to be set separately.
        /// </summary>
        public virtual IList<VoucherDetail> VoucherDetailArray { get { return voucherdetailarray; } set { this.voucherdetailarray = value; } }

        #endregion
    }
}
