
/*
 * Holds one picklist row: an id and number plus the item's id, design number, code and ordered
 * metres, each a plain stored value starting at 0 or null.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMHeadMultiPicklistDTO
    {
        private int id;
        public int Id
        {
            get { return id; }
            set
            { id = value; }
        }

        private string number;
        public string Number
        {
            get { return number; }
            set
            { number = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set
            { itemid = value; }
        }
        private string designno;
        public string DesignNo
        {
            get { return designno; }
            set
            { designno = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set
            { itemcode = value; }
        }
        /// <summary>
        /// A decimal, so a metre quantity such as 12.35 is kept exactly, with no binary rounding.
        /// </summary>
        private decimal ordmtrs;
        public decimal OrdMtrs
        {
            get { return ordmtrs; }
            set
            { ordmtrs = value; }
        }

    }
}
