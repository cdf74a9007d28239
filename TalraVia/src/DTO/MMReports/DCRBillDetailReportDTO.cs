/*
 * Holds one row of a DCR bill detail report. The row gives a day as both an int key and a
 * DateTime, the organisational unit and branch, a bill category and subcategory by code and name,
 * and sales, return and net figures by quantity and by value. Properties are plain pass-throughs
 * to private fields, so the class computes and checks no totals.
 */
using System;

namespace TalraVia.DTO.MMReports
{
    public class DCRBillDetailReportDTO
    {
        /// <summary>
        /// DateKey and Date are stored independently and neither is derived from the other, so a
        /// filler must set both to agree.
        /// </summary>
        private int datekey;
        private DateTime date;
        private string billcategorycode;
        private string billcategoryname;
        private string billsubcategorycode;
        private string billsubcategoryname;
        private int numberofbill;
        private decimal salesquantity;
        private decimal salesvalue;
        private decimal salesreturnquantity;
        private decimal salesreturnvalue;
        /// <summary>
        /// Net figures are stored, not calculated as sales minus returns. If a filler leaves them
        /// unset they read 0, even when SalesValue is not 0.
        /// </summary>
        private decimal netsalesquantity;
        private decimal netsalesvalue;

        private string oucode;
        private string ouname;

        private string branchshortname;
        /// <summary>
        /// The month figures sit beside the day figures on the same row. Nothing here links them or
        /// accumulates one from the other.
        /// </summary>
        private decimal monthsalesvalue;
        private decimal monthsalesquantity;


        public string BranchShortName
        {
            get => branchshortname;
            set => branchshortname = value;
        }

        public string OUCode
        {
            get => oucode;
            set => oucode = value;
        }

        public string OUName
        {
            get => ouname;
            set => ouname = value;
        }

        public int DateKey
        {
            get => datekey;
            set => datekey = value;
        }

        public DateTime Date
        {
            get => date;
            set => date = value;
        }

        /// <summary>
        /// The name has a lowercase 'of' ('Numberof'). C# names are case-sensitive, so any code
        /// that refers to it by name must use it as written.
        /// </summary>
        public int NumberofBill
        {
            get => numberofbill;
            set => numberofbill = value;
        }

        public string BillCategoryCode
        {
            get => billcategorycode;
            set  => billcategorycode = value;
        }

        public string BillCategoryName
        {
            get => billcategoryname;
            set => billcategoryname = value;
        }

        public string BillSubCategoryCode
        {
            get => billsubcategorycode;
            set => billsubcategorycode = value;
        }

        public string BillSubCategoryName
        {
            get => billsubcategoryname;
            set => billsubcategoryname = value;
        }

        public decimal SalesQuantity
        {
            get => salesquantity;
            set => salesquantity = value;
        }

        public decimal SalesValue
        {
            get => salesvalue;
            set => salesvalue = value;
        }

        public decimal SalesReturnQuantity
        {
            get => salesreturnquantity;
            set => salesreturnquantity = value;
        }

        public decimal SalesReturnValue
        {
            get => salesreturnvalue;
            set => salesreturnvalue = value;
        }

        public decimal NetSalesQuantity
        {
            get => netsalesquantity;
            set => netsalesquantity = value;
        }

        public decimal NetSalesValue
        {
            get => netsalesvalue;
            set => netsalesvalue = value;
        }

        public decimal MonthSalesValue { get => monthsalesvalue; set => monthsalesvalue = value; }

        public decimal MonthSalesQuantity { get => monthsalesquantity; set => monthsalesquantity = value; }
    }
}
