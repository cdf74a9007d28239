/*
 * Holds one item id, a BOM type number, a decimal PorQuantity and a PorDate as plain properties
 * over private fields, which default to 0 and DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.MRPRun
{
    public class MRPRunMakeItemDTO
    {
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }
        public int BomType
        {
            get { return this.bomtype; }
            set { this.bomtype = value; }
        }
        public decimal PorQuantity
        {
            get { return this.porquantity; }
            set { this.porquantity = value; }
        }
        public DateTime PorDate
        {
            get { return this.pordate; }
            set { this.pordate = value; }
        }

        private int itemid;
        private int bomtype;
        private decimal porquantity;
        private DateTime pordate;
    }
}
