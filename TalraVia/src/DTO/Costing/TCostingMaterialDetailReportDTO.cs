/*
 * Holds one material detail entry for a costing report. It carries filter ids, count, color and
 * SKU identity, a stage code, three quantities, and material, process, charges, expense and
 * revenue figures. Every value sits in a private field behind a plain get/set property, so nothing
 * here computes, rounds or validates. Ids and amounts start at 0 and strings at null.
 */
namespace TalraVia.DTO.Costing
{
    public class TCostingMaterialDetailReportDTO
    {
        /// <summary>
        /// FilterItemId and FilterSkuId are only stored, and the class never compares them with
        /// SkuId.
        /// </summary>
        private int filteritemid;
        private int filterskuid;

        /// <summary>
        /// CountId, CountCode and CountName are set separately, like the Color and Sku triples, so
        /// an id and its code or name can disagree.
        /// </summary>
        private int countid;
        private string countcode;
        private string countname;

        private int colorid;
        private string colorcode;
        private string colorname;

        private int skuid;
        private string skucode;
        private string skuname;

        /// <summary>
        /// StageCode is free text with no format or allowed-value check.
        /// </summary>
        private string stagecode;
        /// <summary>
        /// The three quantities are independent. PerProductionQuantity 2 with
        /// RequiredProductionQuantity 50 does not set TotalProducedQuantity to 100 or to anything
        /// else; each keeps what it is given.
        /// </summary>
        private decimal perproductionquantity;
        private decimal requiredproductionquantity;
        private decimal totalproducedquantity;
        
        /// <summary>
        /// MaterialTotalCost, MaterialTotalValue and MaterialProjectedTotalValue are separate
        /// figures, none derived from MaterialCost or a quantity.
        /// </summary>
        private decimal materialtotalcost;
        private decimal materialtotalvalue;        
        private decimal materialprojectedtotalvalue;

        /// <summary>
        /// ProcessValue and ProjectedProcessValue are not derived from ProcessCost, and changing
        /// ProcessCost leaves both as they were.
        /// </summary>
        private decimal processvalue;
        private decimal projectedprocessvalue;
        private decimal chargesvalue;
        private decimal expensevalue;
        /// <summary>
        /// TotalRevenue is stored, not summed from the value fields above.
        /// </summary>
        private decimal totalrevenue;

        /// <summary>
        /// materailcost is exposed as MaterialCost, so the property spelling differs from its
        /// field, and outside code uses MaterialCost.
        /// </summary>
        private decimal materailcost;
        private decimal processcost;

        public int FilterItemId
        {
            get { return filteritemid; }
            set { filteritemid = value; }
        }
        public int FilterSkuId
        {
            get { return filterskuid; }
            set { filterskuid = value; }
        }

        public int CountId
        {
            get { return countid; }
            set { countid = value; }
        }
        public string CountCode
        {
            get { return countcode; }
            set { countcode = value; }
        }
        public string CountName
        {
            get { return countname; }
            set { countname = value; }
        }

        public int ColorId
        {
            get { return colorid; }
            set { colorid = value; }
        }
        public string ColorCode
        {
            get { return colorcode; }
            set { colorcode = value; }
        }
        public string ColorName
        {
            get { return colorname; }
            set { colorname = value; }
        }

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string StageCode
        {
            get { return stagecode; }
            set { stagecode = value; }
        }
        public decimal PerProductionQuantity
        {
            get { return perproductionquantity; }
            set { perproductionquantity = value; }
        }
        public decimal RequiredProductionQuantity
        {
            get { return requiredproductionquantity; }
            set { requiredproductionquantity = value; }
        }
        public decimal TotalProducedQuantity
        {
            get { return totalproducedquantity; }
            set { totalproducedquantity = value; }
        }
        public decimal MaterialTotalCost
        {
            get { return materialtotalcost; }
            set { materialtotalcost = value; }
        }
        public decimal MaterialTotalValue
        {
            get { return materialtotalvalue; }
            set { materialtotalvalue = value; }
        }
        public decimal MaterialProjectedTotalValue
        {
            get { return materialprojectedtotalvalue; }
            set { materialprojectedtotalvalue = value; }
        }

        public decimal ProcessValue
        {
            get { return processvalue; }
            set { processvalue = value; }
        }

        public decimal ProjectedProcessValue
        {
            get { return projectedprocessvalue; }
            set { projectedprocessvalue = value; }
        }

        public decimal ChargesValue
        {
            get { return chargesvalue; }
            set { chargesvalue = value; }
        }

        public decimal ExpenseValue
        {
            get { return expensevalue; }
            set { expensevalue = value; }
        }

        public decimal TotalRevenue
        {
            get { return totalrevenue; }
            set { totalrevenue = value; }
        }

        public decimal MaterialCost
        {
            get { return materailcost; }
            set { materailcost = value; }
        }

        public decimal ProcessCost
        {
            get { return processcost; }
            set { processcost = value; }
        }
    }
}
