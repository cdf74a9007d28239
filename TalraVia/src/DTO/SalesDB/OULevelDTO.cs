/*
 * Holds sales figures for one OuCode: values, realisation, quantities, Cogs, gross margin, bill
 * and customer counts, bill-value averages and extremes, returns and net totals, plus string
 * versions of six money values. Every property is a plain get/set over a private field, so no
 * figure is computed from another here and the caller fills each one. Unset decimals and ints read
 * as 0 and strings as null.
 */
namespace TalraVia.DTO.SalesDB
{
    public class OULevelDTO
    {
        private string oucode;
        public string OuCode
        {
            get { return oucode; }
            set { oucode = value; }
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

        /// <summary>
        /// GrossMarginValue and GmPercentage are stored separately, and nothing here derives them
        /// from SalesValue and Cogs. A caller that changes SalesValue must also set the margin
        /// fields, or they keep their old values.
        /// </summary>
        private decimal grossmarginvalue;
        public decimal GrossMarginValue
        {
            get { return grossmarginvalue; }
            set { grossmarginvalue = value; }
        }

        private decimal gmpercentage;
        public decimal GmPercentage
        {
            get { return gmpercentage; }
            set { gmpercentage = value; }
        }

        private int numberofbills;
        public int NumberOfBills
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
        /// AverageNoOfLineItems is an int while AverageBillValue is decimal, so a fractional
        /// average must be converted before it is stored; an explicit cast truncates, so (int)3.6m
        /// gives 3.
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

        /// <summary>
        /// NetSaleValue is spelled without the s used in NetSalesQuantity and in SalesDetailDTO's
        /// NetSalesValue, so code that copies between the two classes by property name does not
        /// pair it.
        /// </summary>
        private decimal netsalevalue;
        public decimal NetSaleValue
        {
            get { return netsalevalue; }
            set { netsalevalue = value; }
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
        /// The Short strings are separate from their decimal counterparts. Setting SalesValue does
        /// not refresh SalesValueShort, so both must be assigned together to stay consistent.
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

        /// <summary>
        /// NetSalesValueShort keeps the Sales spelling while its decimal partner here is
        /// NetSaleValue, so the pair cannot be matched by trimming the Short suffix.
        /// </summary>
        private string netsalesvalueshort;
        public string NetSalesValueShort
        {
            get { return netsalesvalueshort; }
            set { netsalesvalueshort = value; }
        }
    }
}
