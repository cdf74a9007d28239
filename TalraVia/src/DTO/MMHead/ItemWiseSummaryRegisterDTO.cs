/*
 * Carries one row of an item-wise summary: the item's id, code and name with two quantities and
 * two money values. Each is a plain get/set property over a private field, with no checks and no
 * derived values. A new instance has zero numbers and null strings until they are set.
 */
using System.Data.SqlClient;
using Omu.ValueInjecter;

namespace TalraVia.DTO.MMHead
{
    public class ItemWiseSummaryRegisterDTO
    {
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
        /// Quantities and values are double, so totals summed from many rows can carry binary
        /// rounding error, unlike the decimal figures of the other summary types in this namespace.
        /// </summary>
        private double goodquantity;

        public double GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        
        private double packquantity;

        public double PackQuantity
        {
            get { return packquantity; }
            set { packquantity = value; }
        }
        
        private double itembasicvalue;

        public double ItemBasicValue
        {
            get { return itembasicvalue; }
            set { itembasicvalue = value; }
        }

        private double itemcostvalue;

        public double ItemCostValue
        {
            get { return itemcostvalue; }
            set { itemcostvalue = value; }
        }
    }
}
