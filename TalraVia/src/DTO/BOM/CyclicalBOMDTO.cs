/*
 * Carries one row pairing a BOM with one of its detail lines: the BOM id, a production item's code
 * and name, a second item's code and name, and the detail line id. It has no base type and no
 * logic, so unset ids read 0 and unset text reads null.
 */
namespace TalraVia.DTO.BOM
{
    public class CyclicalBOMDTO
    {
        private int bomid;
        public int BomId
        {
            get { return bomid; }
            set { bomid = value; }
        }

        private string proudctionitemcode;
        public string ProudctionItemCode
        {
            get { return proudctionitemcode; }
            set { proudctionitemcode = value; }
        }

        private string proudctionitemname;
        public string ProudctionItemName
        {
            get { return proudctionitemname; }
            set { proudctionitemname = value; }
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
        /// The only member tying a row to a particular line within the BOM. Two rows with the same
        /// BomId are told apart by this value.
        /// </summary>
        private int bomdetaillineid;
        public int BomDetailLineId
        {
            get { return bomdetaillineid; }
            set { bomdetaillineid = value; }
        }
    }
}
