/*
 * Holds one payment instrument: its number, date, name and type, a sub account, a bank account and
 * an account each given as id, code and name, the bank drawn on, and an amount. All members are
 * plain get and set pairs with no validation, so ids start at 0, strings at null and the date at
 * DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMDocumentVoucherInstrumentDTO
    {
        private string instrumentnumber;
        public string InstrumentNumber
        {
            get { return instrumentnumber; }
            set { instrumentnumber = value; }
        }

        private DateTime instrumentdate;
        public DateTime InstrumentDate
        {
            get { return instrumentdate; }
            set { instrumentdate = value; }
        }

        private string instrumentname;
        public string InstrumentName
        {
            get { return instrumentname; }
            set { instrumentname = value; }
        }

        /// <summary>
        /// InstrumentType is a byte with no enum behind it, so every value from 0 to 255 is
        /// accepted, and this type gives the values no names.
        /// </summary>
        private byte instrumenttype;
        public byte InstrumentType
        {
            get { return instrumenttype; }
            set { instrumenttype = value; }
        }

        private int subaccountid;
        public int SubAccountId
        {
            get { return subaccountid; }
            set { subaccountid = value; }
        }

        private string subaccountcode;
        public string SubAccountCode
        {
            get { return subaccountcode; }
            set { subaccountcode = value; }
        }

        private string subaccountname;
        public string SubAccountName
        {
            get { return subaccountname; }
            set { subaccountname = value; }
        }

        private int bankaccountid;
        public int BankAccountId
        {
            get { return bankaccountid; }
            set { bankaccountid = value; }
        }

        private string bankaccountcode;
        public string BankAccountCode
        {
            get { return bankaccountcode; }
            set { bankaccountcode = value; }
        }

        private string bankaccountname;
        public string BankAccountName
        {
            get { return bankaccountname; }
            set { bankaccountname = value; }
        }

        private int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        private string accountcode;
        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }

        private string accountname;
        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }

        /// <summary>
        /// DrawOnBank is free text with no link to BankAccountId, so the two can name different
        /// banks.
        /// </summary>
        private string drawonbank;
        public string DrawOnBank
        {
            get { return drawonbank; }
            set { drawonbank = value; }
        }

        /// <summary>
        /// InstrumentAmount is double, so an amount like 19.99 is stored as the nearest binary
        /// value, and moving it into a decimal needs an explicit cast; zero and negative amounts
        /// are kept as given.
        /// </summary>
        private double instrumentamount;
        public double InstrumentAmount
        {
            get { return instrumentamount; }
            set { instrumentamount = value; }
        }
    }
}
