/*
 * Holds one row of an expanded process-detail costing report as plain properties with no
 * calculation. Each row describes an item or SKU at a tree level and carries its parent's item,
 * quantity, unit and cost totals. Its own cost, quantity, value and a breakdown into material,
 * in-house process, subcontract process, charges and revenue sit alongside. A second set of split
 * amounts, item type fields, and filter item and SKU ids travel with the row. Stage and step text
 * is grouped apart from the other properties.
 */
using System;

namespace TalraVia.DTO.Costing
{
    public class ProcessDetailExpandedReportDTO
    {
        #region Variables
        /// <summary>
        /// The serial and level together give row order and depth. Level is a byte, so depths above
        /// 255 cannot be stored.
        /// </summary>
        private int slno;
        private byte level;
        private int itemid; private string itemcode; private string itemname;
        /// <summary>
        /// Parent fields repeat data about the row above in the tree, so each row can be read alone
        /// without walking back up.
        /// </summary>
        private int parentitemid; private string parentitemcode; private string parentitemname;
        private decimal parentquantity; private int parentuomid; private string parentuomcode; private string parentuomname;
        private string parenttype; private string parentitemortemplate;
        /// <summary>
        /// The current parent totals and the previous ones below are separate fields; nothing in
        /// this class derives one from the other or from the row's own amounts.
        /// </summary>
        private decimal parentprocesscost; private decimal parentsubcontractprocesscost; private decimal parentcharges; private decimal parentrevenue;
        private decimal parentpreviousprocesscost; private decimal parentpreviouscharges; private decimal parentpreviousrevenue;
        /// <summary>
        /// The item id and the SKU id are both kept, so a row can name an item, a SKU, or both,
        /// each with its own unit.
        /// </summary>
        private int skuid; private string skucode; private string skuname; private int uomid; private string uomcode; private string uomname;
        private string type;
        private string itemortemplate;
        /// <summary>
        /// The value lives in a field called mvalue, exposed as the property Value. Cost, quantity
        /// and value are stored independently, so for example cost 2 and quantity 5 do not set
        /// value to 10 here.
        /// </summary>
        private decimal cost; private decimal quantity; private decimal mvalue;
        /// <summary>
        /// The tree code and level code are free strings; any ordering or nesting they express is
        /// handled outside this class.
        /// </summary>
        private string treecode; private string levelcode;
        private string stage; private string step;
        /// <summary>
        /// This breakdown is stored as given, so it is not forced to add up to Cost or Value.
        /// </summary>
        private decimal materialcost; private decimal processcostinhouse; private decimal processcostsubcontract; private decimal charges; private decimal revenue;

        private string itemtypecode; private string itemtypename;
        /// <summary>
        /// The split amounts are a parallel breakdown next to the one above and are exposed through
        /// the Split Known Unknown properties at the end of the class.
        /// </summary>
        private decimal splitmaterialcost; private decimal splitprocesscostinhouse; private decimal splitprocesscostsubcontract; private decimal splitchargescost; private decimal splitreveneucost;

        /// <summary>
        /// The filter ids sit on every row beside the row's own item and SKU ids, with no link
        /// between them in this class.
        /// </summary>
        private int filteritemid; private int filterskuid;
        #endregion
        #region Custom Properties
        /// <summary>
        /// Stage and step are only strings, with no tie to Level or LevelCode.
        /// </summary>
        public string Stage { get { return stage; } set { stage = value; } }
        public string Step { get { return step; } set { step = value; } }
        #endregion
        #region Properties
        public int Slno { get { return slno; } set { slno = value; } }
        public byte Level { get { return level; } set { level = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int ParentItemId { get { return parentitemid; } set { parentitemid = value; } }
        public string ParentItemCode { get { return parentitemcode; } set { parentitemcode = value; } }
        public string ParentItemName { get { return parentitemname; } set { parentitemname = value; } }
        public decimal ParentQuantity { get { return parentquantity; } set { parentquantity = value; } }
        public int ParentUomId { get { return parentuomid; } set { parentuomid = value; } }
        public string ParentUomCode { get { return parentuomcode; } set { parentuomcode = value; } }
        public string ParentUomName { get { return parentuomname; } set { parentuomname = value; } }
        public string ParentType { get { return parenttype; } set { parenttype = value; } }
        public string ParentItemOrTemplate { get { return parentitemortemplate; } set { parentitemortemplate = value; } }
        public decimal ParentProcessCost { get { return parentprocesscost; } set { parentprocesscost = value; } }
        public decimal ParentSubContractProcessCost { get { return parentsubcontractprocesscost; } set { parentsubcontractprocesscost = value; } }
        public decimal ParentCharges { get { return parentcharges; } set { parentcharges = value; } }
        public decimal ParentRevenue { get { return parentrevenue; } set { parentrevenue = value; } }
        public decimal ParentPreviousProcessCost { get { return parentpreviousprocesscost; } set { parentpreviousprocesscost = value; } }
        public decimal ParentPreviousCharges { get { return parentpreviouscharges; } set { parentpreviouscharges = value; } }
        public decimal ParentPreviousRevenue { get { return parentpreviousrevenue; } set { parentpreviousrevenue = value; } }
        public int SkuId { get { return skuid; } set { skuid = value; } }
        public string SkuCode { get { return skucode; } set { skucode = value; } }
        public string SkuName { get { return skuname; } set { skuname = value; } }
        public int UomId { get { return uomid; } set { uomid = value; } }
        public string UomCode { get { return uomcode; } set { uomcode = value; } }
        public string UomName { get { return uomname; } set { uomname = value; } }
        public string Type { get { return type; } set { type = value; } }
        public string ItemOrTemplate { get { return itemortemplate; } set { itemortemplate = value; } }
        public decimal Cost { get { return cost; } set { cost = value; } }
        public decimal Quantity { get { return quantity; } set { quantity = value; } }
        /// <summary>
        /// This property reads and writes mvalue, so a search for a field named value will not find
        /// it.
        /// </summary>
        public decimal Value { get { return mvalue; } set { mvalue = value; } }
        public string TreeCode { get { return treecode; } set { treecode = value; } }
        public string LevelCode { get { return levelcode; } set { levelcode = value; } }
        public decimal MaterialCost { get { return materialcost; } set { materialcost = value; } }
        public decimal ProcessCostInHouse { get { return processcostinhouse; } set { processcostinhouse = value; } }
        public decimal ProcessCostSubcontract { get { return processcostsubcontract; } set { processcostsubcontract = value; } }
        public decimal Charges { get { return charges; } set { charges = value; } }
        public decimal Revenue { get { return revenue; } set { revenue = value; } }

        /// <summary>
        /// The filter ids default to 0 like the other ints here, so a row that was never given a
        /// filter reports 0.
        /// </summary>
        public int FilterItemId { get { return filteritemid; } set { filteritemid = value; } }
        public int FilterSkuId { get { return filterskuid; } set { filterskuid = value; } }
        
        #endregion
        #region Split Known Unknown
        /// <summary>
        /// The item type code and name are copies with no id field, unlike most other references in
        /// this class.
        /// </summary>
        public string ItemTypeCode { get { return itemtypecode; } set { itemtypecode = value; } }
        public string ItemTypeName { get { return itemtypename; } set { itemtypename = value; } }
        public decimal SplitMaterialCost { get { return splitmaterialcost; } set { splitmaterialcost = value; } }
        public decimal SplitProcessCostInHouse { get { return splitprocesscostinhouse; } set { splitprocesscostinhouse = value; } }
        public decimal SplitProcessCostSubcontract { get { return splitprocesscostsubcontract; } set { splitprocesscostsubcontract = value; } }
        public decimal SplitChargesCost { get { return splitchargescost; } set { splitchargescost = value; } }
        /// <summary>
        /// This property name matches its field splitreveneucost, so a rename must change both to
        /// keep them paired.
        /// </summary>
        public decimal SplitReveneuCost { get { return splitreveneucost; } set { splitreveneucost = value; } }
        #endregion
    }
}
