/*
 * Holds one row of a paginated report. Each private field sits behind a public property that reads
 * and writes it directly, with no checks and no derived values. These members are added to
 * whatever ReportPaginationDTO carries. Until a setter runs, numbers read 0, strings read null and
 * SubPeriodDate reads DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class DaySalesInventoryReportDTO : ReportPaginationDTO
    {

        private String subperiodname;
        private int id = 0;
        private String code;
        private String name;
        private decimal cogsvalue = 0;
        private decimal avgstockvalue = 0;
        /// <summary>
        /// None of the figures is computed from another. Setting COGSValue or AvgStockValue leaves
        /// DSI unchanged, and DSI holds whatever the caller stores.
        /// </summary>
        private decimal dsi = 0;
        private decimal salesvalue = 0;
        private DateTime subperioddate;
        private Int32 noofdays = 0;
        /// <summary>
        /// Int32 is the same type as int, so the int Type property stores into this field with no
        /// conversion.
        /// </summary>
        private Int32 type = 0;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// This counter is a long, unlike the int fields, so SlNo can hold values above
        /// int.MaxValue (2,147,483,647).
        /// </summary>
        private long slno = 0;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public String SubPeriodName
        {
            get { return subperiodname; }
            set { subperiodname = value; }
        }
        public DateTime SubPeriodDate
        {
            get { return subperioddate; }
            set { subperioddate = value; }
        }
        public String Code
        {
            get { return code; }
            set { code = value; }
        }
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        public decimal COGSValue
        {
            get { return cogsvalue; }
            set { cogsvalue = value; }
        }
        public decimal AvgStockValue
        {
            get { return avgstockvalue; }
            set { avgstockvalue = value; }
        }
        public decimal DSI
        {
            get { return dsi; }
            set { dsi = value; }
        }
        public decimal SalesValue
        {
            get { return salesvalue; }
            set { salesvalue = value; }
        }
        public long SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public int NoofDays
        {
            get { return noofdays; }
            set { noofdays = value; }
        }
    }
}
