/*
 * Holds one report row with an item category's code and name, an item's code and name, and a
 * planner's code and name. Every member is a plain string property, and it inherits
 * ReportPaginationDTO. No value is validated, and unset fields read null.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BOM
{
    public class POItemWithoutActiveQuotationDTO : ReportPaginationDTO
    {
        private string itemcategorycode;

        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }

        private string itemcategoryname;

        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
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
        /// Only the planner's code and name are kept; the class has no planner id. Matching a row
        /// back to a planner record has to go through these strings.
        /// </summary>
        private string plannercode;

        public string PlannerCode
        {
            get { return plannercode; }
            set { plannercode = value; }
        }

        private string plannername;

        public string PlannerName
        {
            get { return plannername; }
            set { plannername = value; }
        }


    }
}
