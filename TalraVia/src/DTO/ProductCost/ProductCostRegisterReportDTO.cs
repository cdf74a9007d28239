/*
 * Describes one row of the product cost register report along with report-wide totals. Each row
 * carries the item and SKU, per-row material, process, charges and revenue figures, matching Total
 * fields, production quantity, and item category and group details. Paging members come from
 * ReportPaginationDTO. Each property only reads or writes its private field and no figure is
 * computed here, so whatever fills a row sets every per-row value and every total itself.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ProductCost
{
    public class ProductCostRegisterReportDTO: ReportPaginationDTO
    {
        /// <summary>
        /// Ids start at 0 and codes and names start null, so a row that is not filled reports zero
        /// ids with null text.
        /// </summary>
        private int itemid = 0;
        private string itemcode;
        private string itemname;
        private int skuid = 0;
        private string skucode;
        private string skuname;
        /// <summary>
        /// The Material fields form one set of cost components, and ProcessCost, ChargesCost and
        /// Revenue form another. Both sets, along with TotalCost and MaterialTotalCost, are stored
        /// separately, and nothing here checks that a total equals the sum of its parts.
        /// </summary>
        private decimal materialcost = 0;
        private decimal materialprocesscost = 0;
        private decimal materialchargescost = 0;
        private decimal materialrevenue = 0;
        private decimal materialtotalcost = 0;
        private decimal totalcost = 0;

        private decimal processcost = 0;
        private decimal chargescost = 0;
        private decimal revenue = 0;
        /// <summary>
        /// CostAnalysisCode and CostAnalysisId are set independently, so nothing keeps the code
        /// matching the id.
        /// </summary>
        private string costanalysiscode;
        private string uomcode;
        /// <summary>
        /// FromDate has no initializer and stays DateTime.MinValue when unset.
        /// </summary>
        private DateTime fromdate;

        private int costanalysisid = 0;
        /// <summary>
        /// ProcessInhouse and ProcessSubcontract are stored apart from ProcessCost, and nothing
        /// here adds them together.
        /// </summary>
        private decimal processinhouse = 0;
        private decimal processsubcontract = 0;
        /// <summary>
        /// Each Total field sits beside the per-row field with the same name minus the prefix, for
        /// example TotalProcessCost beside ProcessCost. Because they are separate fields, one row
        /// can carry both its own figure and the report total.
        /// </summary>
        private decimal totalmaterialcost = 0;
        private decimal totalmaterialprocesscost = 0;
        private decimal totalmaterialchargescost = 0;
        private decimal totalmaterialrevenue = 0;
        private decimal totalmaterialtotalcost = 0;
        private decimal totaltotalcost = 0;
        private decimal totalprocesscost = 0;
        private decimal totalchargescost = 0;
        private decimal totalrevenue = 0;

        /// <summary>
        /// TotalSumCost has no per-row counterpart in this class, while TotalProcessInhouse and
        /// TotalProcessSubcontract pair with ProcessInhouse and ProcessSubcontract.
        /// </summary>
        private decimal totalsumcost = 0;
        private decimal totalprocessinhouse = 0;
        private decimal totalprocesssubcontract = 0;

        /// <summary>
        /// ProductionQty is a decimal, so fractional quantities are kept exactly as given.
        /// </summary>
        private decimal productionqty = 0;
        /// <summary>
        /// Category and group each carry an id, a code and a name that are set one by one, with
        /// nothing tying the code and name to the id.
        /// </summary>
        private int categoryid = 0;
        private string itemcategorycode;
        private string itemcategoryname;
        private int itemgroupid = 0;
        private string itemgroupcode;
        private string itemgroupname;
        /// <summary>
        /// MakeOrBuy is free text; the class accepts any string, including null.
        /// </summary>
        private string makeorbuy;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }

        public decimal MaterialCost { get => materialcost; set => materialcost = value; }
        public decimal MaterialProcessCost { get => materialprocesscost; set => materialprocesscost = value; }
        public decimal MaterialChargesCost { get => materialchargescost; set => materialchargescost = value; }
        public decimal MaterialRevenue { get => materialrevenue; set => materialrevenue = value; }
        public decimal MaterialTotalCost { get => materialtotalcost; set => materialtotalcost = value; }
        public decimal TotalCost { get => totalcost; set => totalcost = value; }
        public decimal ProcessCost { get => processcost; set => processcost = value; }
        public decimal ChargesCost { get => chargescost; set => chargescost = value; }
        public decimal Revenue { get => revenue; set => revenue = value; }
        public string CostAnalysisCode { get => costanalysiscode; set => costanalysiscode = value; }
        public DateTime FromDate { get => fromdate; set => fromdate = value; }
        public int CostAnalysisId { get => costanalysisid; set => costanalysisid = value; }

        public decimal ProcessInhouse { get => processinhouse; set => processinhouse = value; }
        public decimal ProcessSubcontract { get => processsubcontract; set => processsubcontract = value; }
        public decimal TotalMaterialCost { get => totalmaterialcost; set => totalmaterialcost = value; }
        public decimal TotalMaterialProcessCost { get => totalmaterialprocesscost; set => totalmaterialprocesscost = value; }
        public decimal TotalMaterialChargesCost { get => totalmaterialchargescost; set => totalmaterialchargescost = value; }
        public decimal TotalMaterialRevenue { get => totalmaterialrevenue; set => totalmaterialrevenue = value; }
        public decimal TotalMaterialTotalCost { get => totalmaterialtotalcost; set => totalmaterialtotalcost = value; }
        public decimal TotalTotalCost { get => totaltotalcost; set => totaltotalcost = value; }
        public decimal TotalProcessCost { get => totalprocesscost; set => totalprocesscost = value; }
        public decimal TotalChargesCost { get => totalchargescost; set => totalchargescost = value; }
        public decimal TotalRevenue { get => totalrevenue; set => totalrevenue = value; }

      
        public decimal TotalSumCost { get => totalsumcost; set => totalsumcost = value; }
        public decimal TotalProcessInhouse { get => totalprocessinhouse; set => totalprocessinhouse = value; }
        public decimal TotalProcessSubcontract { get => totalprocesssubcontract; set => totalprocesssubcontract = value; }
        public decimal ProductionQty { get => productionqty; set => productionqty = value; }
        public int CategoryId { get => categoryid; set => categoryid = value; }
        public string ItemCategoryCode { get => itemcategorycode; set => itemcategorycode = value; }
        public string ItemCategoryName { get => itemcategoryname; set => itemcategoryname = value; }
        public int ItemGroupId { get => itemgroupid; set => itemgroupid = value; }
        public string ItemGroupCode { get => itemgroupcode; set => itemgroupcode = value; }
        public string ItemGroupName { get => itemgroupname; set => itemgroupname = value; }
        public string MakeOrBuy { get => makeorbuy; set => makeorbuy = value; }
    
    }
}
