/*
 * Carries one flat row pairing a document line with an adjusting document's data. The line part
 * covers document and reference number and date, party, item, rate, net cost, currency, ordered
 * quantity, unit and pending amount. The adjusting part covers number, dates and adjusted and
 * accepted quantities, plus a row position and a record count. Each property only reads or writes
 * its own private field; Pending is not derived from OrderQuantity or the adjusted quantities
 * here, so all values are stored exactly as assigned.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class DocumentWhereUsedDTO
    {
        private int documentid;
        private string documentnumber;
        /// <summary>
        /// Unset dates, including the Adj dates, read as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime documentdate;
        private string referencenumber;
        private DateTime referencedate;
        private int partyid;
        private string accountcode;
        private string accountname;
        /// <summary>
        /// SlNo is Int16, holding -32768 to 32767; an int cast into it beyond that wraps in an
        /// unchecked context.
        /// </summary>
        private Int16 slno;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Rate, net cost and quantities are decimal here, while DocumentHistoryDTO uses double, so
        /// copying from that type needs an explicit decimal cast.
        /// </summary>
        private decimal rate;
        private decimal itemnetcost;
        private string currencycode;
        private decimal orderquantity;
        private string uom;
        /// <summary>
        /// pending is independent of orderquantity and adjquantity; an order of 10 with 4 adjusted
        /// keeps pending at 0 unless 6 is set.
        /// </summary>
        private decimal pending;

        /// <summary>
        /// row is a long with no default other than 0; nothing here checks that it is positive or
        /// at most numberofreocrds.
        /// </summary>
        private long row;

        private string adjdocumentnumber;
        private DateTime adjdocumentdate;
        private string adjreferencenumber;
        private DateTime adjreferencedate;
        private decimal adjquantity;
        /// <summary>
        /// Accepted quantity is not checked against adjquantity, so it can be set larger than the
        /// adjusted quantity.
        /// </summary>
        private decimal adjacceptedquantity;
        
        /// <summary>
        /// numberofreocrds is stored per instance as a long, so each row carries its own count and
        /// nothing keeps counts on different rows equal.
        /// </summary>
        private long numberofreocrds;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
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

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public decimal ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }

        public string CurrencyCode
        {
            get {  return currencycode; }
            set { currencycode = value; }
        }

        public decimal OrderQuantity
        {
            get { return orderquantity; }
            set { orderquantity = value; }
        }

        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        public decimal Pending
        {
            get { return pending; }
            set { pending = value; }
        }

        public long Row
        {
            get { return row; }
            set { row = value; }
        }

        public string AdjDocumentNumber
        {
            get{ return adjdocumentnumber; }
            set { adjdocumentnumber = value; }
        }

        public DateTime AdjDocumentDate
        {
            get { return adjdocumentdate; }
            set { adjdocumentdate = value; }
        }

        public string AdjReferenceNumber
        {
            get { return adjreferencenumber; }
            set { adjreferencenumber = value; }
        }

        public DateTime AdjReferenceDate
        {
            get { return adjreferencedate; }
            set { adjreferencedate = value; }
        }

        public decimal AdjQuantity
        {
            get { return adjquantity; }
            set { adjquantity = value; }
        }

        public decimal AdjAcceptedQuantity
        {
            get { return adjacceptedquantity; }
            set { adjacceptedquantity = value; }
        }

        public long NumberOfReocrds
        {
            get { return numberofreocrds; }
            set { numberofreocrds = value; }
        }
    }
}
