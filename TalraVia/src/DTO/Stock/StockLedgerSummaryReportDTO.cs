/*
 * Holds one row of a stock ledger summary report together with report-wide totals, and extends
 * ReportPaginationDTO. A row has an Id, a WIP int, code and name, opening, inward, outward and
 * closing quantities and values, a UOM string and a Type. The Total properties repeat those eight
 * figures for the whole report on each instance. Every property is a bare get/set, so neither the
 * row closings nor the totals are computed here.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerSummaryReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Id starts at -1, so an instance whose Id is never assigned reads -1. Code that tests
        /// whether Id was set must compare against -1, unlike the int ids of the other DTOs here,
        /// which start at 0.
        /// </summary>
        private int id = -1;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private int wip;

        public int WIP
        {
            get { return wip; }
            set { wip = value; }
        }

        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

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

        /// <summary>
        /// ClosingStock and ClosingValue are not derived from the opening, inward and outward
        /// figures; with opening 20, inward 15 and outward 5, ClosingStock stays 0 until 30 is
        /// assigned.
        /// </summary>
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

        private string uom;

        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        private int type;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// The Total properties sit on each row rather than on a separate summary object. Nothing
        /// here sums the rows' figures into them, so totals set on one instance are not seen by the
        /// others.
        /// </summary>
        private decimal totalopeningvalue;

        public decimal TotalOpeningValue
        {
            get { return totalopeningvalue; }
            set { totalopeningvalue = value; }
        }
        private decimal totalinwardpostedvalue;

        public decimal TotalInwardPostedValue
        {
            get { return totalinwardpostedvalue; }
            set { totalinwardpostedvalue = value; }
        }

        private decimal totaloutwardpostedvalue;

        public decimal TotalOutwardPostedValue
        {
            get { return totaloutwardpostedvalue; }
            set { totaloutwardpostedvalue = value; }
        }

        private decimal totalclosingvalue;

        public decimal TotalClosingValue
        {
            get { return totalclosingvalue; }
            set { totalclosingvalue = value; }
        }

        /// <summary>
        /// TotalOpeningStock through TotalClosingStock hold quantity totals beside the value totals
        /// above, and they too are set independently of each other.
        /// </summary>
        private decimal totalopeningstock;
        public decimal TotalOpeningStock
        {
            get { return totalopeningstock; }
            set { totalopeningstock = value; }
        }

        private decimal totalinwardquantity;

        public decimal TotalInwardQuantity
        {
            get { return totalinwardquantity; }
            set { totalinwardquantity = value; }
        }

        private decimal totaloutwardquantity;

        public decimal TotalOutwardQuantity
        {
            get { return totaloutwardquantity; }
            set { totaloutwardquantity = value; }
        }

        private decimal totalclosingstock;

        public decimal TotalClosingStock
        {
            get { return totalclosingstock; }
            set { totalclosingstock = value; }
        }

    }
}
