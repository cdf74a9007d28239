/*
 * Holds one row of a purchase requirement calculation report: item, SKU, material account, brand
 * and unit-of-measure identifiers, plus sales, stock, projection, receipt, requirement and
 * lot-size quantities. Each value is stored as given through a pass-through property. No quantity
 * here is derived from the others, so NetRequirement stays zero unless a caller sets it, whatever
 * SalesQty, SOH or ScheduledReceipt hold.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MRPRun
{
   /// <summary>
   /// Inherits ReportPaginationDTO, so an instance carries that base class's members alongside
   /// these row values and can be passed wherever the base type is expected.
   /// </summary>
   public class PurchaseRequirementCalculationReportDTO:ReportPaginationDTO
    {
       int itemid;

        public int ItemId{ get{ return this.itemid; } set{ this.itemid=value;}}

       string itemcode;

        public string ItemCode{ get{ return this.itemcode; } set{ this.itemcode=value;}}

       string itemname;

        public string ItemName{ get{ return this.itemname; } set{ this.itemname=value;}}

       int materialaccountid;

        public int MaterialAccountId{ get{ return this.materialaccountid; } set{ this.materialaccountid=value;}}

       int skuid;

        public int SKUId{ get{ return this.skuid; } set{ this.skuid=value;}}

       string skucode;

        public string SKUCode{ get{ return this.skucode; } set{ this.skucode=value;}}

       string skuname;

        public string SKUName{ get{ return this.skuname; } set{ this.skuname=value;}}

       /// <summary>
       /// SalesQty and AVGSalesQty are separate fields, and setting one does not update the other.
       /// </summary>
       decimal salesqty;

        public decimal SalesQty{ get{ return this.salesqty; } set{ this.salesqty=value;}}

       decimal soh;

        public decimal SOH{ get{ return this.soh; } set{ this.soh=value;}}

       decimal projectedsale;

        public decimal ProjectedSale{ get{ return this.projectedsale; } set{ this.projectedsale=value;}}

       decimal scheduledreceipt;

        public decimal ScheduledReceipt{ get{ return this.scheduledreceipt; } set{ this.scheduledreceipt=value;}}

       decimal netrequirement;

        public decimal NetRequirement{ get{ return this.netrequirement; } set{ this.netrequirement=value;}}

       int itembrandid;

        public int ItemBrandId{ get{ return this.itembrandid; } set{ this.itembrandid=value;}}

        string itembrandcode;
        public string ItemBrandCode { get { return this.itembrandcode; } set { this.itembrandcode = value; } }

        string itembrandname;
        public string ItemBrandName { get { return this.itembrandname; } set { this.itembrandname = value; } }

        decimal avgsalesqty;

        public decimal AVGSalesQty { get { return this.avgsalesqty; } set { this.avgsalesqty = value; } }

        decimal projectedreq;
        public decimal ProjectedReq { get { return this.projectedreq; } set { this.projectedreq = value; } }

        /// <summary>
        /// LotSize is only stored; nothing here rounds NetRequirement or ProjectedReq up to a
        /// multiple of it.
        /// </summary>
        decimal lotsize;
        public decimal LotSize { get { return this.lotsize; } set { this.lotsize = value; } }

       int uomid;

        public int UomId{ get{ return this.uomid; } set{ this.uomid=value;}}

       string uomcode;

        public string UomCode{ get{ return this.uomcode; } set{ this.uomcode=value;}}

       string uomname;

        public string UomName{ get{ return this.uomname; } set{ this.uomname=value;}}

    }
}
