/*
 * Describes one line of a lens-and-frame scheme result: item, quantity, MRP, item value and net
 * value as decimals, a Free flag, the scheme item and free ids that produced it, and an optional
 * lot. No value is computed here; NetValue, for instance, is stored and not derived from Quantity,
 * MRP or ItemValue.
 */
namespace TalraVia.DTO.Scheme
{
    public class SchemeLensFrameDTO
    {
        /// <summary>
        /// TypeName is free text and is not checked against any list.
        /// </summary>
        private string typename;
        public string TypeName
        {
            get { return typename; }
            set { typename = value; }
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
        /// Quantity, MRP, ItemValue and NetValue are decimals defaulting to 0.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal mrp;
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; }
        }

        private decimal itemvalue;
        public decimal ItemValue
        {
            get { return itemvalue; }
            set { itemvalue = value; }
        }

        /// <summary>
        /// Free is the string "No" by default rather than a bool, so any other text a caller sets
        /// is kept as is.
        /// </summary>
        private string free = "No";
        public string Free
        {
            get { return free; }
            set { free = value; }
        }

        private decimal netvalue;
        public decimal NetValue
        {
            get { return netvalue; }
            set { netvalue = value; }
        }

        /// <summary>
        /// SchemeItemId, SchemeFreeId and SchemeFreeType default to 0, not -1 as in SchemeItemDTO
        /// and SchemeFreeDTO.
        /// </summary>
        private int schemeitemid;
        public int SchemeItemId
        {
            get { return schemeitemid; }
            set { schemeitemid = value; }
        }

        private int schemefreeid;
        public int SchemeFreeId
        {
            get { return schemefreeid; }
            set { schemefreeid = value; }
        }

        private int schemefreetype;
        public int SchemeFreeType
        {
            get { return schemefreetype; }
            set { schemefreetype = value; }
        }

        /// <summary>
        /// LotId starts at -1 and LotNumber at "", so a line with no lot reads as -1 and an empty
        /// string rather than 0 and null.
        /// </summary>
        private int lotid = -1;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotnumber = "";
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

    }
}
