/*
 * Describes one component line of a nesting plan for reporting: its serial number, type, item and
 * SKU, quantity, unit and total weight, dimension text and remarks. NestingPlanReport holds these
 * lines in its NestingPlanDetailReportArray.
 */
namespace TalraVia.Poco.Reporting
{
    using System;

    public class NestingPlanDetailReport
    {
        int id;         //Stdid
        short slno;     //Stdsalno
        byte type;       //Stdtype
        ItemReport item;   //Stdcomponentitem
        SKUReport sku;      //Stdcomponentsku
        /// <summary>
        /// Quantity is a short, so it holds whole counts from -32768 to 32767, while the weights
        /// are doubles.
        /// </summary>
        short quantity; //Stdquantity
        double weight;   //Stdweight
        /// <summary>
        /// TotalWeight is stored, not computed: with Quantity 4 and Weight 2.5 it stays whatever
        /// was assigned rather than becoming 10.
        /// </summary>
        double totalweight;    //Stdtotalweight
        string remarks;  //Stdremarks
        string dimension; //Stddimension

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual short SlNo
        {
            get { return slno; }
            set { this.slno = value; }
        }
        public virtual byte Type
        {
            get { return type; }
            set { this.type = value; }
        }
        public virtual ItemReport Item
        {
            get { return item; }
            set { this.item = value; }
        }
        public virtual SKUReport SKU
        {
            get { return sku; }
            set { this.sku = value; }
        }
        public virtual short Quantity
        {
            get { return quantity; }
            set { this.quantity = value; }
        }
        public virtual double Weight
        {
            get { return weight; }
            set { this.weight = value; }
        }
        public virtual double TotalWeight
        {
            get { return totalweight; }
            set { this.totalweight = value; }
        }
        public virtual string Remarks
        {
            get { return remarks; }
            set { this.remarks = value; }
        }
        public virtual string Dimension
        {
            get { return dimension; }
            set { this.dimension = value; }
        }
    }
}
