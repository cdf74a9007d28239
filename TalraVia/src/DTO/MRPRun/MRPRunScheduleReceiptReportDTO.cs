/*
 * Holds one row of a schedule receipt report: an item and SKU, each given as id, code and name, a
 * schedule date, and a pending quantity for each of many source document kinds. Every member is a
 * private field behind a pass-through property, so nothing is computed, totalled or checked here.
 * Each quantity column is filled separately by whoever builds the row, and unset columns read as
 * zero.
 */
using System;

namespace TalraVia.DTO.MRPRun
{
   public class MRPRunScheduleReceiptReportDTO
    {
        /// <summary>
        /// Ids are plain ints that start at 0, while the code and name strings start null, so a row
        /// that was never filled shows null text next to a zero id.
        /// </summary>
        int itemid;

        public int ItemId{ get{ return this.itemid; } set{ this.itemid=value;}}
        string itemcode;

        public string ItemCode{ get{ return this.itemcode; } set{ this.itemcode=value;}}
        string itemname;

        public string ItemName{ get{ return this.itemname; } set{ this.itemname=value;}}
        int skuid;

        public int SkuId{ get{ return this.skuid; } set{ this.skuid=value;}}
        string skucode;

        public string SkuCode{ get{ return this.skucode; } set{ this.skucode=value;}}
        string skuname;

        public string SkuName{ get{ return this.skuname; } set{ this.skuname=value;}}
        /// <summary>
        /// DateTime is not nullable, so a row whose date was never assigned reports
        /// DateTime.MinValue rather than an empty value.
        /// </summary>
        DateTime scheduledate;

        public DateTime ScheduleDate{ get{ return this.scheduledate; } set{ this.scheduledate=value;}}
        /// <summary>
        /// The pending columns from here on are independent decimals with no setter checks, so
        /// negative or fractional values are kept as given. There is no total column, so any sum
        /// across document kinds must be done by the consumer.
        /// </summary>
        decimal purchaseorder_schedulepending;

        public decimal PurchaseOrder_SchedulePending{ get{ return this.purchaseorder_schedulepending; } set{ this.purchaseorder_schedulepending=value;}}
        decimal purchasecontract_schedulepending;

        public decimal PurchaseContract_SchedulePending{ get{ return this.purchasecontract_schedulepending; } set{ this.purchasecontract_schedulepending=value;}}
        decimal workorder_schedulepending;

        public decimal WorkOrder_SchedulePending{ get{ return this.workorder_schedulepending; } set{ this.workorder_schedulepending=value;}}
        decimal purchaserequisition_schedulepending;

        public decimal PurchaseRequisition_SchedulePending{ get{ return this.purchaserequisition_schedulepending; } set{ this.purchaserequisition_schedulepending=value;}}
        decimal inspection_schedulepending;

        public decimal Inspection_SchedulePending{ get{ return this.inspection_schedulepending; } set{ this.inspection_schedulepending=value;}}
        decimal materialinward_schedulepending;

        public decimal MaterialInward_SchedulePending{ get{ return this.materialinward_schedulepending; } set{ this.materialinward_schedulepending=value;}}

        decimal subcontractindent_schedulepending;

        public decimal SubContractIndent_SchedulePending{ get{ return this.subcontractindent_schedulepending; } set{ this.subcontractindent_schedulepending=value;}}

        /// <summary>
        /// MinInspection_SchedulePending and SubContractMinInspection_SchedulePending are separate
        /// fields, so a quantity set in one is not reflected in the other.
        /// </summary>
        decimal mininspection_schedulepending;

        public decimal MinInspection_SchedulePending{ get{ return this.mininspection_schedulepending; } set{ this.mininspection_schedulepending=value;}}

        decimal subcontractinspection_schedulepending;

        public decimal SubContractInspection_SchedulePending{ get{ return this.subcontractinspection_schedulepending; } set{ this.subcontractinspection_schedulepending=value;}}

        decimal subcontractorder_schedulepending;

        public decimal SubContractOrder_SchedulePending{ get{ return this.subcontractorder_schedulepending; } set{ this.subcontractorder_schedulepending=value;}}

        /// <summary>
        /// SubContractDC_SchedulePending and SubContractReworkDC_SchedulePending are likewise
        /// independent, and setting either leaves SubContractOrder_SchedulePending unchanged.
        /// </summary>
        decimal subcontractdc_schedulepending;

        public decimal SubContractDC_SchedulePending{ get{ return this.subcontractdc_schedulepending; } set{ this.subcontractdc_schedulepending=value;}}

        decimal subcontractmin_schedulepending;

        public decimal SubContractMin_SchedulePending{ get{ return this.subcontractmin_schedulepending; } set{ this.subcontractmin_schedulepending=value;}}

        decimal subcontractmininspection_schedulepending;

        public decimal SubContractMinInspection_SchedulePending{ get{ return this.subcontractmininspection_schedulepending; } set{ this.subcontractmininspection_schedulepending=value;}}

        decimal subcontractreworkdc_schedulepending;

        public decimal SubContractReworkDC_SchedulePending{ get{ return this.subcontractreworkdc_schedulepending; } set{ this.subcontractreworkdc_schedulepending=value;}}
    }
}
