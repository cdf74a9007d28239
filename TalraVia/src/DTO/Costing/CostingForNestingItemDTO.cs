/*
 * Carries one row of nesting-based material costing: the item and SKU, the unit, the sheet item
 * the row draws on with that sheet's weight and rate, the quantity, weights, waste figures,
 * material cost and two filter ids. All weights and money values are decimal and are stored as
 * given. None is computed from another, so TotalWeight or MaterialCost keeps whatever was written
 * even after Quantity or Weight change. Level and Slno are plain numbers, and no order or nesting
 * between rows is enforced here.
 */
using System;
namespace TalraVia.DTO.Costing
{
	[Serializable()]
	public class CostingForNestingItemDTO
	{
        #region Variables
        /// <summary>
        /// Slno is an int here, while CostHeadSetDTO keeps its serial number in a short.
        /// </summary>
        private int slno;
        /// <summary>
        /// level is a byte, so Level runs from 0 to 255; casting a larger int in an unchecked
        /// context wraps, e.g. 256 becomes 0.
        /// </summary>
        private byte level;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Type and ItemOrTemplate are free strings, and nothing limits them to a fixed set of
        /// values.
        /// </summary>
        private string type;
        private string itemortemplate;
        private int sheetitemid;
        private string sheetitemcode;
        private string sheetitemname;
        /// <summary>
        /// decimal stores base-10 values exactly up to 28-29 significant digits, so weights such as
        /// 0.1m + 0.2m add to exactly 0.3m, unlike the double amounts in CostExpancesDTO.
        /// </summary>
        private decimal sheetweight;
        /// <summary>
        /// Quantity is an int while the weights are decimal; multiplying them gives a decimal, e.g.
        /// 3 * 1.25m = 3.75m.
        /// </summary>
        private int quantity;
        private decimal weight;
        /// <summary>
        /// TotalWeight, TotalWasteForItem and TotalWastePerQuantity are stored values, not derived
        /// ones; changing Quantity or Weight leaves them as they were.
        /// </summary>
        private decimal totalweight;
        private decimal totalwasteforitem;
        /// <summary>
        /// This field is named totalwasteforperquantity but backs the property
        /// TotalWastePerQuantity, so search for the field's name when tracing it inside the class.
        /// </summary>
        private decimal totalwasteforperquantity;
        /// <summary>
        /// MaterialCost and SheetRate are independent: setting SheetRate or SheetWeight does not
        /// recompute MaterialCost.
        /// </summary>
        private decimal materialcost;
        private decimal sheetrate;
        /// <summary>
        /// FilterItemId and FilterSkuId are separate from ItemId and SkuId. All four default to 0
        /// and are not kept in step with one another.
        /// </summary>
        private int filteritemid;
        private int filterskuid;
        #endregion

        #region Constructor

        public CostingForNestingItemDTO()
        {
        }

        #endregion

        #region Properties

        public int Slno
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }
        public byte Level
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
            }
        }

        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        public int SkuId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }

        public string SkuCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        public string SkuName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }
        public int UomId
        {
            get
            {
                return uomid;
            }
            set
            {
                uomid = value;
            }
        }

        public string UomCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }

        public string UomName
        {
            get
            {
                return uomname;
            }
            set
            {
                uomname = value;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public string ItemOrTemplate
        {
            get
            {
                return itemortemplate;
            }
            set
            {
                itemortemplate = value;
            }
        }
        public int SheetItemId
        {
            get
            {
                return sheetitemid;
            }
            set
            {
                sheetitemid = value;
            }
        }

        public string SheetItemCode
        {
            get
            {
                return sheetitemcode;
            }
            set
            {
                sheetitemcode = value;
            }
        }

        public string SheetItemName
        {
            get
            {
                return sheetitemname;
            }
            set
            {
                sheetitemname = value;
            }
        }

        public decimal SheetWeight
        {
            get
            {
                return sheetweight;
            }
            set
            {
                sheetweight = value;
            }
        }
        public int Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }

        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }

        public decimal TotalWeight
        {
            get
            {
                return totalweight;
            }
            set
            {
                totalweight = value;
            }
        }

        public decimal TotalWasteForItem
        {
            get
            {
                return totalwasteforitem;
            }
            set
            {
                totalwasteforitem = value;
            }
        }

        /// <summary>
        /// The getter and setter use totalwasteforperquantity, so the property name and the field
        /// name differ by the word "for".
        /// </summary>
        public decimal TotalWastePerQuantity
        {
            get
            {
                return totalwasteforperquantity;
            }
            set
            {
                totalwasteforperquantity = value;
            }
        }
        public decimal MaterialCost
        {
            get
            {
                return materialcost;
            }
            set
            {
                materialcost = value;
            }
        }

        public decimal SheetRate
        {
            get
            {
                return sheetrate;
            }
            set
            {
                sheetrate = value;
            }
        }

        public int FilterItemId
        {
            get
            {
                return filteritemid;
            }
            set
            {
                filteritemid = value;
            }
        }

        public int FilterSkuId
        {
            get
            {
                return filterskuid;
            }
            set
            {
                filterskuid = value;
            }
        }
        #endregion
    }
}
