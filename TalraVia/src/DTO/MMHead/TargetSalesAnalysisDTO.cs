/*
 * Holds one row of a target-versus-sales report for an OU and an employee. Each row carries sales
 * and collection targets with month and day actuals, receivables split into pending amounts,
 * overdue and profit figures, and opening, inward, outward and closing stock quantities and
 * values. It inherits ReportPaginationDTO, so rows can be passed wherever that base type is
 * expected. Fields sit in a first partial declaration and properties in a second, each a direct
 * get/set with no calculation, so figures such as Profit or TotalClosingStock hold only what the
 * filling code stores.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public partial class TargetSalesAnalysisDTO:ReportPaginationDTO
    {
        private int ouid;
        private string oucode;
        private string ouname;
        private int employeeid;
        private string employeename;
        private string employeecode;
        /// <summary>
        /// slno is a long, while the OU and employee ids are int.
        /// </summary>
        private long slno;
        private decimal salestarget;
        private decimal monthsales;
        private decimal daysales;
        private decimal monthbasicvalue;
        private decimal todaybasic;
        private decimal cogs;
        /// <summary>
        /// This field backs the CollectionTarget property; the field name keeps its own spelling.
        /// </summary>
        private decimal collectiontraget;
        private decimal collectionformonth;
        private decimal collectiontoday;
        private decimal receivable;
        private decimal payamt;
        /// <summary>
        /// The three pending amounts are named 30, 60 and 120. They are independent decimals, and
        /// nothing here ties them to the three Age values or checks that they add up to Receivable
        /// or Overdue.
        /// </summary>
        private decimal amountpending30;
        private decimal amountpending60;
        private decimal amountpending120;
        private decimal overdue;
        private decimal profit;
        /// <summary>
        /// The three age values are int, while every money and stock figure in this class is
        /// decimal.
        /// </summary>
        private int age1value;
        private int age2value;
        private int age3value;
        /// <summary>
        /// Each stock total is set on its own. Closing is not computed from opening plus inward
        /// minus outward, so opening 100, inward 40 and outward 30 can be stored with any closing
        /// value, not only 70 + 40 = 110.
        /// </summary>
        private decimal totalopeningstock;
        private decimal totalopeningvalue;
        private decimal totalinwardquantity;
        private decimal totalinwardpostedvalue;
        private decimal totaloutwardquantity;
        private decimal totaloutwardpostedvalue;
        private decimal totalclosingstock;
        private decimal totalclosingvalue;
        /// <summary>
        /// A single decimal for the previous month's closing, kept apart from TotalClosingStock and
        /// TotalClosingValue.
        /// </summary>
        private decimal lastmonthclosing;

    }
}
namespace TalraVia.DTO.MMHead
{
    public partial class TargetSalesAnalysisDTO:ReportPaginationDTO
    {
        /// <summary>
        /// Both partial declarations name ReportPaginationDTO as the base. C# requires partial
        /// declarations to agree on their base class, so changing it means changing both.
        /// </summary>
        public int OUId { get => ouid; set => ouid = value; }
        public string OUCode { get => oucode; set => oucode = value; }
        public string OUName { get => ouname; set => ouname = value; }
        public int EmployeeId { get => employeeid; set => employeeid = value; }
        public string EmployeeCode { get => employeecode; set => employeecode = value; }
        public string EmployeeName { get => employeename; set => employeename = value; }
        public long SlNo { get => slno; set => slno = value; }
        public int Age1Value { get => age1value; set => age1value = value; }
        public int Age2Value { get => age2value; set => age2value = value; }
        public int Age3Value { get => age3value; set => age3value = value; }
        public decimal SalesTarget { get => salestarget; set => salestarget = value; }
        public decimal MonthSales { get => monthsales; set => monthsales = value; }
        public decimal DaySales { get => daysales; set => daysales = value; }
        public decimal MonthBasicValue { get => monthbasicvalue; set => monthbasicvalue = value; }
        public decimal TodayBasic { get => todaybasic; set => todaybasic = value; }
        public decimal COGS { get => cogs; set => cogs = value; }
        public decimal CollectionTarget { get => collectiontraget; set => collectiontraget = value; }
        public decimal CollectionForMonth { get => collectionformonth; set => collectionformonth = value; }
        public decimal CollectionToday { get => collectiontoday; set => collectiontoday = value; }
        public decimal Receivable { get => receivable; set => receivable = value; }
        public decimal PayAmt { get => payamt; set => payamt = value; }
        public decimal AmountPending30 { get => amountpending30; set => amountpending30 = value; }
        public decimal AmountPending60 { get => amountpending60; set => amountpending60 = value; }
        public decimal AmountPending120 { get => amountpending120; set => amountpending120 = value; }
        public decimal Overdue { get => overdue; set => overdue = value; }
        public decimal Profit { get => profit; set => profit = value; }

        public decimal TotalOpeningStock { get => totalopeningstock; set => totalopeningstock = value; }
        public decimal TotalOpeningValue { get => totalopeningvalue; set => totalopeningvalue = value; }
        public decimal TotalInwardQuantity { get => totalinwardquantity; set => totalinwardquantity = value; }
        public decimal TotalInwardPostedValue { get => totalinwardpostedvalue ; set => totalinwardpostedvalue = value; }
        public decimal TotalOutwardQuantity { get => totaloutwardquantity; set => totaloutwardquantity = value; }
        public decimal TotalOutwardPostedValue { get => totaloutwardpostedvalue; set => totaloutwardpostedvalue = value; }
        public decimal TotalClosingStock { get => totalclosingstock; set => totalclosingstock = value; }
        public decimal TotalClosingValue { get => totalclosingvalue; set => totalclosingvalue = value; }
        public decimal LastMonthClosing { get => lastmonthclosing;set => lastmonthclosing = value; }
    }
}
