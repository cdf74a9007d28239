/*
 * Stores the values for one category-level cost row: the parent item and its category, the BOM
 * code and name, the component item with its category and SKU, a unit name, a net quantity, and
 * material, process and total cost and value figures. Every property is a plain get/set over one
 * private field, with no arithmetic or validation. The total figures are therefore independent of
 * the material and process figures unless the caller keeps them in step. Properties may be
 * assigned in any order.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BOM
{
    /// <summary>
    /// Public and derived from ReportPaginationDTO. It adds storage only and overrides nothing.
    /// </summary>
    public class CategoryWiseBOMReportDTO : ReportPaginationDTO
    {
        private string parentitemcode;
        private string parentitemname;
        private string itemcategorycode;
        private string itemcategoryname;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;

        /// <summary>
        /// netquantity starts at 0 and no cost or value field is derived from it here.
        /// </summary>
        private decimal netquantity;

        /// <summary>
        /// The cost trio is not linked: storing MaterialCost 30 and ProcessCost 12 leaves TotalCost
        /// at its previous value, or 0, not 42.
        /// </summary>
        private decimal materialcost;
        private decimal processcost;
        private decimal totalcost;

        /// <summary>
        /// The value trio is stored separately from the cost trio, so a value figure is not derived
        /// from a cost figure multiplied by NetQuantity.
        /// </summary>
        private decimal materialvalue;
        private decimal processvalue;
        private decimal totalvalue;

        /// <summary>
        /// The three ids have no initialisers and read 0 until set, so an unassigned id and an
        /// assigned 0 look the same.
        /// </summary>
        private int itemcategoryid;
        private int itemid;
        private int skuid;

        private string uomname;

        /// <summary>
        /// The parent's category code and name are stored separately from the component's category
        /// fields, and nothing copies between them.
        /// </summary>
        private string parentitemcategorycode;
        private string parentitemcategoryname;

        private string bomcode;
        private string bomname;

        public string ParentItemCategoryCode
        {
            get
            {
                return this.parentitemcategorycode;
            }
            set
            {
                this.parentitemcategorycode = value;
            }
        }
        public string ParentItemCategoryName
        {
            get
            {
                return this.parentitemcategoryname;
            }
            set
            {
                this.parentitemcategoryname = value;
            }
        }
        /// <summary>
        /// Like every property in this class, this is a pass-through that stores and returns the
        /// value unchanged, null included.
        /// </summary>
        public string BOMCode
        {
            get
            {
                return this.bomcode;
            }
            set
            {
                this.bomcode = value;
            }
        }
        public string BOMName
        {
            get
            {
                return this.bomname;
            }
            set
            {
                this.bomname = value;
            }
        }

        public int SKUId
        {
            get
            {
                return this.skuid;
            }
            set
            {
                this.skuid = value;
            }
        }
        public int ItemId
        {
            get
            {
                return this.itemid;
            }
            set
            {
                this.itemid = value;
            }
        }
        public int ItemCategoryId
        {
            get
            {
                return this.itemcategoryid;
            }
            set
            {
                this.itemcategoryid = value;
            }
        }
        public string ParentItemCode
        {
            get
            {
                return this.parentitemcode;
            }
            set
            {
                this.parentitemcode = value;
            }
        }

        public string ParentItemName
        {
            get
            {
                return this.parentitemname;
            }
            set
            {
                this.parentitemname = value;
            }
        }

        public string ItemCategoryCode
        {
            get
            {
                return this.itemcategorycode;
            }
            set
            {
                this.itemcategorycode = value;
            }
        }

        public string ItemCategoryName
        {
            get
            {
                return this.itemcategoryname;
            }
            set
            {
                this.itemcategoryname = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return this.itemcode;
            }
            set
            {
                this.itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return this.itemname;
            }
            set
            {
                this.itemname = value;
            }
        }

        public string SKUCode
        {
            get
            {
                return this.skucode;
            }
            set
            {
                this.skucode = value;
            }
        }

        public string SKUName
        {
            get
            {
                return this.skuname;
            }
            set
            {
                this.skuname = value;
            }
        }

        /// <summary>
        /// Accepts any decimal, including negatives, because no range is checked.
        /// </summary>
        public decimal NetQuantity
        {
            get
            {
                return this.netquantity;
            }
            set
            {
                this.netquantity = value;
            }
        }

        public decimal MaterialCost
        {
            get
            {
                return this.materialcost;
            }
            set
            {
                this.materialcost = value;
            }
        }

        public decimal MaterialValue
        {
            get
            {
                return this.materialvalue;
            }
            set
            {
                this.materialvalue = value;
            }
        }

        public decimal ProcessCost
        {
            get
            {
                return this.processcost;
            }
            set
            {
                this.processcost = value;
            }
        }

        public decimal ProcessValue
        {
            get
            {
                return this.processvalue;
            }
            set
            {
                this.processvalue = value;
            }
        }
        /// <summary>
        /// Returns only what was assigned; it is not recomputed from MaterialCost and ProcessCost
        /// on read.
        /// </summary>
        public decimal TotalCost
        {
            get
            {
                return this.totalcost;
            }
            set
            {
                this.totalcost = value;
            }
        }

        /// <summary>
        /// Returns only what was assigned; it is not recomputed from MaterialValue and ProcessValue
        /// on read.
        /// </summary>
        public decimal TotalValue
        {
            get
            {
                return this.totalvalue;
            }
            set
            {
                this.totalvalue = value;
            }
        }

        /// <summary>
        /// The unit name is just a label. No quantity in this class is converted or rounded
        /// according to it.
        /// </summary>
        public string UOMName
        {
            get
            {
                return this.uomname;
            }
            set
            {
                this.uomname = value;
            }
        }
    }
}
