/*
 * Describes one report row holding an item code, item name and BOM type, all strings. It inherits
 * whatever ReportPaginationDTO declares. Nothing is computed or checked, and unset values stay
 * null.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BOM
{
    public class MakeItemWithoutActiveBOMAndRoutingDTO : ReportPaginationDTO
    {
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
        /// BOMType is free text with no set of allowed values enforced here.
        /// </summary>
        private string bomtype;

        public string BOMType
        {
            get { return bomtype; }
            set { bomtype = value; }
        }


    }
}
