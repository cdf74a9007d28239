/*
 * Holds one row comparing an item's quantity with its master rate and cost for a given party and
 * document. Alongside these it carries the document identity and line number, the item, the UOM,
 * the party account, a currency code and a record count. Amounts and quantities are decimal, so
 * they add exactly in base ten. Every property is a plain stored field.
 */
using System;




namespace TalraVia.DTO.MMHead
{
    public class RateComparisonDTO
    {
        private int documentid;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private string documentnumber;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private DateTime documentdate;

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        /// <summary>
        /// SlNo is a short, so it holds values only up to 32767. A larger source value fits only
        /// through an explicit cast, which wraps or throws depending on the checking context.
        /// </summary>
        private short slno;

        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        /// <summary>
        /// Quantity and MasterRate are stored separately from MasterCost. Nothing here multiplies
        /// them, so MasterCost holds whatever the source supplied.
        /// </summary>
        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private string uom;

        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        private int partyid;

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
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

        private decimal masterrate;

        public decimal MasterRate
        {
            get { return masterrate; }
            set { masterrate = value; }
        }

        private string currencycode;

        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        private decimal mastercost;

        public decimal MasterCost
        {
            get { return mastercost; }
            set { mastercost = value; }
        }

        /// <summary>
        /// NumberOfReocrds is a long stored on each row as given. Nothing here sets it from a count
        /// of rows.
        /// </summary>
        private long numberofreocrds;

        public long NumberOfReocrds
        {
            get { return numberofreocrds; }
            set { numberofreocrds = value; }
        }

    }
}
