/*
 * Carries one cost-centre allocation row for reporting: the ids of the object it belongs to, the
 * cost category as both a byte number and a CostCategoryReport reference, a serial number and an
 * allocated quantity. Each is exposed through a plain virtual property.
 */
namespace TalraVia.Poco.Reporting
{
    using Evrenia.AccountsDAL.Poco.Reporting;

    public class CostCenterAllocationEmployeeReport
    {
        int id;     //CAEid
        int objectheaderid; //CAEobject
        int objectid;
        /// <summary>
        /// This byte and the CostCategory reference are set separately, and nothing keeps them
        /// pointing at the same category.
        /// </summary>
        byte costcategoryslno;  //CAECC
        CostCategoryReport costcategory;     //CAEccslno
        /// <summary>
        /// A short, so the serial number is limited to -32768 through 32767.
        /// </summary>
        short slno;
        double allocatedquantity;   //CAEunits

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual int ObjectHeaderId
        {
            get { return objectheaderid; }
            set { this.objectheaderid = value; }
        }
        public virtual int ObjectId
        {
            get { return objectid; }
            set { this.objectid = value; }
        }
        public virtual byte CostCategorySlno
        {
            get { return costcategoryslno; }
            set { this.costcategoryslno = value; }
        }
        public virtual CostCategoryReport CostCategory
        {
            get { return costcategory; }
            set { this.costcategory = value; }
        }
        public virtual short Slno
        {
            get { return slno; }
            set { this.slno = value; }
        }
        public virtual double AllocatedQuantity
        {
            get { return allocatedquantity; }
            set { this.allocatedquantity = value; }
        }
    }
}
