/*
 * Carries one flat record of document-line data: a document's id, number and date, a line serial
 * number, item and SKU ids, codes and names, a head document number and date, account id, code and
 * name, and quantity, unit, rate, currency and net cost. Each public property reads and writes
 * only its own private field, with no checks and no derived values, so an instance is filled one
 * property at a time and returns exactly what was set.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class DocumentHistoryDTO
    {
        private int documentid;
        /// <summary>
        /// Unset DateTime fields hold DateTime.MinValue rather than null, so a missing date is only
        /// recognisable by comparing with that value.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        /// <summary>
        /// Int16 holds -32768 to 32767; assigning a larger int needs an explicit cast, which wraps
        /// in an unchecked context, so 40000 becomes -25536.
        /// </summary>
        private Int16 slno;
        private int itemid;
        /// <summary>
        /// String fields stay null until set, so callers reading names or codes must handle null.
        /// </summary>
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skuCode;
        private string skuname;
        private string headdocumentnumber;
        private DateTime headdocumentdate;
        private int accountid;
        private string accountcode;
        private string accountname ;
        /// <summary>
        /// Quantity, rate and net cost are double here, while the other two types in this namespace
        /// use decimal; moving a value across needs an explicit decimal cast, and values such as
        /// 0.1 are not stored exactly.
        /// </summary>
        private double quantity;
        private string uom;
        private double ratefc;
        private string currency;
        private double itemnetcost;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skuCode; }
            set { skuCode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string HeadDocumentNumber
        {
            get { return headdocumentnumber; }
            set { headdocumentnumber = value; }
        }

        public DateTime HeadDocumentDate
        {
            get { return headdocumentdate; }
            set { headdocumentdate = value; }
        }

        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }

        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }

        public double Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        public double RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }

        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        public double ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }
    }
}
