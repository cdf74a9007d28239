/*
 * Holds one payment instrument of a voucher line as a plain data object: its number, date,
 * amounts, bank and account references, and the dates of its later handling. It points back to its
 * owning VoucherDetail, which lists it in VoucherInstrumentArray, and the two references are set
 * independently. Properties are virtual pass-throughs with no checks.
 */
using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// One payment instrument (cheque, draft) of a voucher line (TVOUCHERINSTRUMENT).
    /// </summary>
    [Serializable]
    public class VoucherInstrument
    {
        #region "Class Variables"

        private int id;
        /// <summary>
        /// Back-reference to the owning line; null until assigned.
        /// </summary>
        private VoucherDetail voucherdetail;
        private int slno;
        private int instrumentid;
        private int accountid;
        private int bankaccountid;
        private int currencyid;
        private string number;
        private DateTime date;
        /// <summary>
        /// Amount and FCAmount are separate doubles; neither is derived from the other here.
        /// </summary>
        private double amount;
        private double fcamount;
        private string drawnonbank;
        private string drawnonbranch;
        private string particulars;
        /// <summary>
        /// The deposit, realised, bounced and cancel dates are non-nullable, so a step that has not
        /// happened reads as DateTime.MinValue. Code that asks whether an instrument was deposited
        /// or bounced has to test against that value.
        /// </summary>
        private DateTime depositdate;
        private DateTime realiseddate;
        private DateTime bounceddate;
        private DateTime canceldate;

        #endregion

        #region "Properties"

        /// <summary>
        /// Every property is virtual, so a subclass or runtime proxy can override it.
        /// </summary>
        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual VoucherDetail VoucherDetail { get { return voucherdetail; } set { this.voucherdetail = value; } }
        public virtual int Slno { get { return slno; } set { this.slno = value; } }
        public virtual int InstrumentId { get { return instrumentid; } set { this.instrumentid = value; } }
        public virtual int AccountId { get { return accountid; } set { this.accountid = value; } }
        public virtual int BankAccountId { get { return bankaccountid; } set { this.bankaccountid = value; } }
        public virtual int CurrencyId { get { return currencyid; } set { this.currencyid = value; } }
        public virtual string Number { get { return number; } set { this.number = value; } }
        public virtual DateTime Date { get { return date; } set { this.date = value; } }
        public virtual double Amount { get { return amount; } set { this.amount = value; } }
        public virtual double FCAmount { get { return fcamount; } set { this.fcamount = value; } }
        public virtual string DrawnOnBank { get { return drawnonbank; } set { this.drawnonbank = value; } }
        public virtual string DrawnOnBranch { get { return drawnonbranch; } set { this.drawnonbranch = value; } }
        public virtual string Particulars { get { return particulars; } set { this.particulars = value; } }
        public virtual DateTime DepositDate { get { return depositdate; } set { this.depositdate = value; } }
        public virtual DateTime RealisedDate { get { return realiseddate; } set { this.realiseddate = value; } }
        public virtual DateTime BouncedDate { get { return bounceddate; } set { this.bounceddate = value; } }
        public virtual DateTime CancelDate { get { return canceldate; } set { this.canceldate = value; } }

        #endregion
    }
}
