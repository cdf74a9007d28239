/*
 * Carries one row of a production planning report keyed by store, item and SKU. It holds store
 * stock, SO and DC quantities with their values, manual and plan quantities, and pending SO
 * figures. It also holds add-or-less adjustments, a net requirement and its value, plan SOH and
 * schedule receipt figures, an MRP rate, remarks, a document date, and party and unit codes. Every
 * property is a plain get/set over its own field, so all figures are produced wherever the row is
 * filled, not here.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// A class deriving from ReportPaginationDTO, so each row also carries that base type's
    /// members, and rows are shared by reference rather than copied.
    /// </summary>
    public class ProductionPlanningReportDTO : ReportPaginationDTO
    {
        private int storeid;
        private string storecode;
        private string storename;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// The quantities and their matching values (StockValue, SOValue, DCValue) are stored
        /// separately. With StoreStockQuantity 10 and ItemMRPRate 12.5, nothing here sets
        /// StockValue to 125; it stays 0 until assigned.
        /// </summary>
        private decimal storestockquantity;
        private decimal soquantity;
        private decimal dcquantity;

        private decimal manualplanquantity;
        private decimal planquantity;
        private decimal planpendingsoquantity;
        private decimal itemmrprate;
        private decimal stockvalue;
        private decimal sovalue;
        private decimal dcvalue;
        /// <summary>
        /// A signed decimal with no range check, so positive and negative figures are both stored
        /// as given. PlanAddOrLessValue is not computed from it.
        /// </summary>
        private decimal planaddorlessqty;
        private decimal planaddorlessvalue;
        /// <summary>
        /// The net requirement is not computed here from stock, SO, DC or plan figures. If those
        /// change after it is set, ProductionPlanNetRequirement and its value keep their old
        /// numbers.
        /// </summary>
        private decimal productionplannetrequirement;
        private decimal productionplannetrequirementvalue;

        private decimal pendingsoquantity;
        private decimal pendingsovalue;
        private decimal manualplancalculatevalue;
        private decimal plansoh;
        private decimal planschedulereceipt;
        private string detailremarks;
        /// <summary>
        /// DateTime, so an unset DocumentDate reads as DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime documentdate;

        private string partycode;
        private string partyname;
        private string uomcode;

        public int StoreId { get => storeid; set => storeid = value; }
        public string StoreCode { get => storecode; set => storecode = value; }
        public string StoreName { get => storename; set => storename = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public decimal StoreStockQuantity { get => storestockquantity; set => storestockquantity = value; }
        public decimal SOQuantity { get => soquantity; set => soquantity = value; }
        public decimal DCQuantity { get => dcquantity; set => dcquantity = value; }
        public decimal ManualPlanQuantity { get => manualplanquantity; set => manualplanquantity = value; }
        public decimal PlanQuantity { get => planquantity; set => planquantity = value; }
        public decimal PlanPendingSOQuantity { get => planpendingsoquantity; set => planpendingsoquantity = value; }
        public decimal ItemMRPRate { get => itemmrprate; set => itemmrprate = value; }
        public decimal StockValue { get => stockvalue; set => stockvalue = value; }
        public decimal SOValue { get => sovalue; set => sovalue = value; }
        public decimal DCValue { get => dcvalue; set => dcvalue = value; }
        public decimal PlanAddOrLessQty { get => planaddorlessqty; set => planaddorlessqty = value; }
        public decimal PlanAddOrLessValue { get => planaddorlessvalue; set => planaddorlessvalue = value; }
        public decimal ProductionPlanNetRequirement { get => productionplannetrequirement; set => productionplannetrequirement = value; }
        public decimal ProductionPlanNetRequirementValue { get => productionplannetrequirementvalue; set => productionplannetrequirementvalue = value; }
        public decimal PendingSOQuantity { get => pendingsoquantity; set => pendingsoquantity = value; }
        public decimal PendingSOValue { get => pendingsovalue; set => pendingsovalue = value; }
        public decimal ManualPlanCalculateValue { get => manualplancalculatevalue; set => manualplancalculatevalue = value; }
        public decimal PlanSOH { get => plansoh; set => plansoh = value; }
        public decimal PlanScheduleReceipt { get => planschedulereceipt; set => planschedulereceipt = value; }
        public string DetailRemarks { get => detailremarks; set => detailremarks = value; }
        public System.DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
    }
}
