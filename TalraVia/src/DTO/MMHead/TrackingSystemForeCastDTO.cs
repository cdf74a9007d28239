/*
 * Holds one row of a tracking report that sets an employee's forecast quantity for an item against
 * production and sales quantities. Each row also carries their dates, a lead time, two ages and a
 * balance quantity. It inherits ReportPaginationDTO and computes nothing, so BalanceToSalesQty,
 * SalesAge and RMAge are stored exactly as given.
 */
namespace TalraVia.DTO.MMHead
{
    using System;
    using Evrenia.DevadminDAL.DTO.Base;

    public class TrackingSystemForeCastDTO : ReportPaginationDTO
    {
        private string employeecode;
        private string employeename;
        private string itemcode;
        private string itemname;
        private decimal quantity;
        /// <summary>
        /// The three DateTime fields hold DateTime.MinValue when never assigned, so an unset date
        /// is not null and can only be told apart by that value.
        /// </summary>
        private DateTime forecasttodate;
        private decimal productiongoodquantity;
        private DateTime productiondate;
        /// <summary>
        /// LeadTime is a short, while SalesAge and RMAge are int.
        /// </summary>
        private short leadtime;
        private decimal salesgoodquantity;
        private DateTime salesdate;
        private int salesage;
        private decimal balancetosalesqty;
        private int rmage;

        public string EmployeeCode { get => employeecode; set => employeecode = value; }
        public string EmployeeName { get => employeename; set => employeename = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public decimal Quantity { get => quantity; set => quantity = value; }
        public DateTime ForecastToDate { get => forecasttodate; set => forecasttodate = value; }
        public decimal ProductionGoodQuantity { get => productiongoodquantity; set => productiongoodquantity = value; }
        public DateTime ProductionDate { get => productiondate; set => productiondate = value; }
        public short LeadTime { get => leadtime; set => leadtime = value; }
        public decimal SalesGoodQuantity { get => salesgoodquantity; set => salesgoodquantity = value; }
        public DateTime SalesDate { get => salesdate; set => salesdate = value; }
        public int SalesAge { get => salesage; set => salesage = value; }
        public decimal BalanceToSalesQty { get => balancetosalesqty; set => balancetosalesqty = value; }
        public int RMAge { get => rmage; set => rmage = value; }
    }
}
