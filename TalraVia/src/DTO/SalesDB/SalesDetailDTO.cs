/*
 * Holds one row of a sales breakdown: a DetailType and Particulars label, a FromDate to ToDate
 * period, and the same sales, margin, bill, return and net measures as OULevelDTO, with string
 * versions of six money values. The properties are plain get/set pairs over private fields with no
 * calculation, so each value is whatever the caller assigned. FromDate and ToDate are never
 * checked against each other.
 */
using System;

namespace TalraVia.DTO.SalesDB
{
    public class SalesDetailDTO
    {
        private int detailtype;
        public int DetailType
        {
            get { return detailtype; }
            set { detailtype = value; }
        }

        private string particulars;
        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }

        /// <summary>
        /// An unset FromDate or ToDate reads as DateTime.MinValue, which a reader has to tell apart
        /// from a real period bound.
        /// </summary>
        private DateTime fromdate;
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        private DateTime todate;
        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        private decimal salesvalue;
        public decimal SalesValue
        {
            get { return salesvalue; }
            set { salesvalue = value; }
        }

        private decimal salesrealisation;
        public decimal SalesRealisation
        {
            get { return salesrealisation; }
            set { salesrealisation = value; }
        }

        private decimal salesquantity;
        public decimal SalesQuantity
        {
            get { return salesquantity; }
            set { salesquantity = value; }
        }

        private decimal cogs;
        public decimal Cogs
        {
            get { return cogs; }
            set { cogs = value; }
        }

        private decimal grossmarginvalue;
        public decimal GrossMarginValue
        {
            get { return grossmarginvalue; }
            set { grossmarginvalue = value; }
        }

        /// <summary>
        /// GmPercentage is not derived from GrossMarginValue and SalesValue here. With SalesValue
        /// 200 and GrossMarginValue 50, it stays 0 until a caller assigns a value such as 25.
        /// </summary>
        private decimal gmpercentage;
        public decimal GmPercentage
        {
            get { return gmpercentage; }
            set { gmpercentage = value; }
        }

        private int numberofbills;
        /// <summary>
        /// The name is NumberoOfBills, unlike OULevelDTO's NumberOfBills, so mapping by property
        /// name between the two classes does not carry this count across.
        /// </summary>
        public int NumberoOfBills
        {
            get { return numberofbills; }
            set { numberofbills = value; }
        }

        private int numberofcustomers;
        public int NumberOfCustomers
        {
            get { return numberofcustomers; }
            set { numberofcustomers = value; }
        }

        private decimal averagebillvalue;
        public decimal AverageBillValue
        {
            get { return averagebillvalue; }
            set { averagebillvalue = value; }
        }

        private int numberofcancelbills;
        public int NumberOfCancelBills
        {
            get { return numberofcancelbills; }
            set { numberofcancelbills = value; }
        }

        /// <summary>
        /// AverageNoOfLineItems is an int, so an average such as 3.6 must be converted before
        /// assignment; (int)3.6m truncates to 3, while Math.Round(3.6m) gives 4.
        /// </summary>
        private int averagenooflineitems;
        public int AverageNoOfLineItems
        {
            get { return averagenooflineitems; }
            set { averagenooflineitems = value; }
        }

        private decimal minbillvalue;
        public decimal MinBillValue
        {
            get { return minbillvalue; }
            set { minbillvalue = value; }
        }

        private decimal maxbillvalue;
        public decimal MaxBillValue
        {
            get { return maxbillvalue; }
            set { maxbillvalue = value; }
        }

        /// <summary>
        /// Returns and net figures are independent. NetSalesValue is not computed as SalesValue
        /// minus SalesReturnValue, and NetSalesQuantity is not SalesQuantity minus
        /// SalesReturnQuantity, unless the caller sets them that way.
        /// </summary>
        private decimal salesreturnvalue;
        public decimal SalesReturnValue
        {
            get { return salesreturnvalue; }
            set { salesreturnvalue = value; }
        }

        private decimal salesreturnquantity;
        public decimal SalesReturnQuantity
        {
            get { return salesreturnquantity; }
            set { salesreturnquantity = value; }
        }

        private decimal netsalesvalue;
        public decimal NetSalesValue
        {
            get { return netsalesvalue; }
            set { netsalesvalue = value; }
        }

        private decimal netsalesquantity;
        public decimal NetSalesQuantity
        {
            get { return netsalesquantity; }
            set { netsalesquantity = value; }
        }

        private decimal netcogs;
        public decimal NetCogs
        {
            get { return netcogs; }
            set { netcogs = value; }
        }


        /// <summary>
        /// Each Short string is stored apart from its decimal. Changing the decimal leaves the
        /// string as it was, so both need assigning together.
        /// </summary>
        private string salesvalueshort;
        public string SalesValueShort
        {
            get { return salesvalueshort; }
            set { salesvalueshort = value; }
        }

        private string salesrealisationshort;
        public string SalesRealisationShort
        {
            get { return salesrealisationshort; }
            set { salesrealisationshort = value; }
        }

        private string cogsshort;
        public string CogsShort
        {
            get { return cogsshort; }
            set { cogsshort = value; }
        }


        private string grossmarginvalueshort;
        public string GrossMarginValueShort
        {
            get { return grossmarginvalueshort; }
            set { grossmarginvalueshort = value; }
        }

        private string salesreturnvalueshort;
        public string SalesReturnValueShort
        {
            get { return salesreturnvalueshort; }
            set { salesreturnvalueshort = value; }
        }

        private string netsalesvalueshort;
        public string NetSalesValueShort
        {
            get { return netsalesvalueshort; }
            set { netsalesvalueshort = value; }
        }
    }
}
