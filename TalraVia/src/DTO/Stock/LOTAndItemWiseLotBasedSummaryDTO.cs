/*
 * Holds one lot-level summary row for an item. It carries the item code and name, the lot, a
 * posted cost, and opening, inward, outward and closing quantity/value pairs. Every property is a
 * pass-through over its private field, so the class computes nothing. ClosingQty is not derived
 * from OpeningQty plus InwardQty minus OutwardQty, and no value is quantity times ItemPostedCost.
 * Unset figures read 0 and strings read null.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class LOTAndItemWiseLotBasedSummaryDTO : ReportPaginationDTO
    {

        private String itemcode;
        private String itemname;
        /// <summary>
        /// The lot has both an int id and a string number. The item has no id field here and is
        /// carried only by its code and name.
        /// </summary>
        private int lotid = 0;
        private String lotnumber;
        private decimal itempostedcost = 0;
        /// <summary>
        /// Each quantity has its own value field, stored independently. OpeningQty 4 with
        /// ItemPostedCost 2.5 does not produce OpeningValue 10 unless 10 is set.
        /// </summary>
        private decimal openingqty = 0;
        private decimal openingvalue = 0;
        private decimal inwardqty = 0;
        private decimal inwardvalue = 0;
        private decimal outwardqty = 0;
        private decimal outwardvalue = 0;
        private decimal closingqty = 0;
        private decimal closingvalue = 0;

        public String ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        public String LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
        public decimal ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }
        public decimal OpeningQty
        {
            get { return openingqty; }
            set { openingqty = value; }
        }
        public decimal OpeningValue
        {
            get { return openingvalue; }
            set { openingvalue = value; }
        }
        public decimal InwardQty
        {
            get { return inwardqty; }
            set { inwardqty = value; }
        }
        public decimal InwardValue
        {
            get { return inwardvalue; }
            set { inwardvalue = value; }
        }
        public decimal OutwardQty
        {
            get { return outwardqty; }
            set { outwardqty = value; }
        }
        public decimal OutwardValue
        {
            get { return outwardvalue; }
            set { outwardvalue = value; }
        }
        public decimal ClosingQty
        {
            get { return closingqty; }
            set { closingqty = value; }
        }
        public decimal ClosingValue
        {
            get { return closingvalue; }
            set { closingvalue = value; }
        }

    }
}
