/*
 * Holds one row of a periodic stock ledger report for an item and SKU within a sub-period, and
 * extends ReportPaginationDTO. Each row carries opening, inward, outward and closing figures as
 * separate quantity and value pairs. It also holds a UOM string, a serial number and the
 * sub-period's name and bounds. All properties are plain get/set over private fields, with no
 * checks or calculations.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerPeriodicReportDTO : ReportPaginationDTO
    {
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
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

        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skucode;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skuname;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        /// <summary>
        /// ClosingStock is not derived here from OpeningStock, InwardQuantity and OutwardQuantity;
        /// with opening 10, inward 5 and outward 3, ClosingStock stays 0 until the caller assigns
        /// 12, and the same holds for ClosingValue.
        /// </summary>
        private decimal openingstock;
        public decimal OpeningStock
        {
            get { return openingstock; }
            set { openingstock = value; }
        }

        private decimal openingvalue;

        public decimal OpeningValue
        {
            get { return openingvalue; }
            set { openingvalue = value; }
        }

        private decimal inwardquantity;

        public decimal InwardQuantity
        {
            get { return inwardquantity; }
            set { inwardquantity = value; }
        }

        private decimal inwardpostedvalue;

        public decimal InwardPostedValue
        {
            get { return inwardpostedvalue; }
            set { inwardpostedvalue = value; }
        }

        private decimal outwardquantity;

        public decimal OutwardQuantity
        {
            get { return outwardquantity; }
            set { outwardquantity = value; }
        }

        private decimal outwardpostedvalue;

        public decimal OutwardPostedValue
        {
            get { return outwardpostedvalue; }
            set { outwardpostedvalue = value; }
        }

        private decimal closingstock;

        public decimal ClosingStock
        {
            get { return closingstock; }
            set { closingstock = value; }
        }

        private decimal closingvalue;

        public decimal ClosingValue
        {
            get { return closingvalue; }
            set { closingvalue = value; }
        }

        /// <summary>
        /// UOM is a single string here, rather than the id, code and name triple that
        /// SalesOrderPlanDTO and StockAgeingReportDTO use.
        /// </summary>
        private string uom;

        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        /// <summary>
        /// SlNo is a plain int set by the caller; the class does not number rows itself.
        /// </summary>
        private int slno;

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        private string subperiodname;

        public string SubPeriodName
        {
            get { return subperiodname; }
            set { subperiodname = value; }
        }

        /// <summary>
        /// SubPeriodFromDate and SubPeriodToDate read DateTime.MinValue when unset, and nothing
        /// checks that the from date is not after the to date.
        /// </summary>
        private DateTime subperiodfromdate;

        public DateTime SubPeriodFromDate
        {
            get { return subperiodfromdate; }
            set { subperiodfromdate = value; }
        }

        private DateTime subperiodtodate;

        public DateTime SubPeriodToDate
        {
            get { return subperiodtodate; }
            set { subperiodtodate = value; }
        }
    }
}
