/*
 * Carries one payment instrument of a voucher line as a plain bag of get/set properties with no
 * logic or validation. The instrument, the ledger and bank accounts and the currency are named by
 * integer ids, not object references. A base amount and a foreign-currency amount are kept side by
 * side. The voucher's own date is carried next to the instrument's dates.
 */
using System;

namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// One payment instrument line (cheque, draft) of a voucher line.
    /// </summary>
    public class VoucherInstrumentDTO
    {
        /// <summary>
        /// An int field reads 0 until assigned, so a 0 serial number means the caller has not set
        /// it yet.
        /// </summary>
        int voucherinstrumentslno;
        public int VoucherInstrumentSlno
        {
            get { return voucherinstrumentslno; }
            set { voucherinstrumentslno = value; }
        }

        int instrumentid;
        public int InstrumentId
        {
            get { return instrumentid; }
            set { instrumentid = value; }
        }

        int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        int bankaccountid;
        public int BankAccountId
        {
            get { return bankaccountid; }
            set { bankaccountid = value; }
        }

        int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        /// <summary>
        /// The number is a string, so leading zeros and letters in an instrument number are kept as
        /// entered.
        /// </summary>
        string voucherinstrumentnumber;
        public string VoucherInstrumentNumber
        {
            get { return voucherinstrumentnumber; }
            set { voucherinstrumentnumber = value; }
        }

        DateTime voucherinstrumentdate;
        public DateTime VoucherInstrumentDate
        {
            get { return voucherinstrumentdate; }
            set { voucherinstrumentdate = value; }
        }

        DateTime voucherdate;
        public DateTime VoucherDate
        {
            get { return voucherdate; }
            set { voucherdate = value; }
        }

        /// <summary>
        /// Amounts are doubles, so sums over many instruments can carry binary rounding error;
        /// compare totals within a tolerance, not with ==.
        /// </summary>
        double voucherinstrumentamount;
        public double VoucherInstrumentAmount
        {
            get { return voucherinstrumentamount; }
            set { voucherinstrumentamount = value; }
        }

        /// <summary>
        /// This amount and VoucherInstrumentAmount are set independently; nothing here converts one
        /// into the other using CurrencyId.
        /// </summary>
        double voucherinstrumentfcamount;
        public double VoucherInstrumentFCAmount
        {
            get { return voucherinstrumentfcamount; }
            set { voucherinstrumentfcamount = value; }
        }

        string voucherinstrumentdrawnonbank;
        public string VoucherInstrumentDrawnOnBank
        {
            get { return voucherinstrumentdrawnonbank; }
            set { voucherinstrumentdrawnonbank = value; }
        }

        string voucherinstrumentdrawnonbranch;
        public string VoucherInstrumentDrawnOnBranch
        {
            get { return voucherinstrumentdrawnonbranch; }
            set { voucherinstrumentdrawnonbranch = value; }
        }

        string voucherinstrumentparticulars;
        public string VoucherInstrumentParticulars
        {
            get { return voucherinstrumentparticulars; }
            set { voucherinstrumentparticulars = value; }
        }

        /// <summary>
        /// DateTime cannot be null, so an unset deposit, realised, bounced or cancel date reads as
        /// DateTime.MinValue; callers must test for that value to tell an event that has not
        /// happened.
        /// </summary>
        DateTime voucherinstrumentdepositdate;
        public DateTime VoucherInstrumentDepositDate
        {
            get { return voucherinstrumentdepositdate; }
            set { voucherinstrumentdepositdate = value; }
        }

        DateTime voucherinstrumentrealiseddate;
        public DateTime VoucherInstrumentRealisedDate
        {
            get { return voucherinstrumentrealiseddate; }
            set { voucherinstrumentrealiseddate = value; }
        }

        DateTime voucherinstrumentbounceddate;
        public DateTime VoucherInstrumentBouncedDate
        {
            get { return voucherinstrumentbounceddate; }
            set { voucherinstrumentbounceddate = value; }
        }

        DateTime voucherinstrumentcanceldate;
        public DateTime VoucherInstrumentCancelDate
        {
            get { return voucherinstrumentcanceldate; }
            set { voucherinstrumentcanceldate = value; }
        }

        /// <summary>
        /// A raw byte with no constants shown for it; it reads 0 when unset.
        /// </summary>
        byte tempinstrumentstatus;
        public byte TempInstrumentStatus
        {
            get { return tempinstrumentstatus; }
            set { tempinstrumentstatus = value; }
        }
    }
}
