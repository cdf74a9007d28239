/*
 * Holds one total row of an item cost sheet as plain mutable values: an item type given by id,
 * code and name, a level-one value with its percentage, the item and SKU ids, a material weight,
 * and a final cost with its percentage. Each property reads and writes its own private field with
 * no checks and no derived values, so every percentage and total is stored exactly as the caller
 * supplies it.
 */
namespace TalraVia.DTO.Costing
{
    public class ItemCostSheetReportDTOTotalDTO
    {
        private int itemtypeid;
        private string itemtypecode;
        private string itemtypename;
        /// <summary>
        /// ValueLevel1 and ValueLevel1Percentage are separate fields, and so are FinalCost and
        /// FinalCostPercentage. Setting one never changes its partner, so a caller that changes a
        /// value must also set the matching percentage.
        /// </summary>
        private decimal valuelevel1;
        private decimal valuelevel1percentage;
        private int itemid;
        private int skuid;
        private decimal materialweight;
        private decimal finalcost;
        private decimal finalcostpercentage;



        public int ItemTypeId
        {
            get { return itemtypeid; }
            set { itemtypeid = value; }
        }

        public string ItemTypeCode
        {
            get { return itemtypecode; }
            set { itemtypecode = value; }
        }

        public string ItemTypeName
        {
            get { return itemtypename; }
            set { itemtypename = value; }
        }

        public decimal ValueLevel1
        {
            get { return valuelevel1; }
            set { valuelevel1 = value; }
        }

        public decimal ValueLevel1Percentage
        {
            get { return valuelevel1percentage; }
            set { valuelevel1percentage = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public decimal MaterialWeight
        {
            get { return materialweight; }
            set { materialweight = value; }
        }

        public decimal FinalCost
        {
            get { return finalcost; }
            set { finalcost = value; }
        }

        public decimal FinalCostPercentage
        {
            get { return finalcostpercentage; }
            set { finalcostpercentage = value; }
        }

    }

}
