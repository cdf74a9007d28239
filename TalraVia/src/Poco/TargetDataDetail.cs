/*
 * Holds one row of a TargetData: a back link to its header, a serial number, a set of dimension
 * references (item, category, sub-category, brand, group, counter, department, cost centre,
 * allocation, party, employee) and three figures, quantity, cost and amount. It derives from no
 * base class. Each reference stays null unless set. Nothing relates the figures, so amount is not
 * derived from quantity and cost, and whatever produces the row sets each one.
 */
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.PayrollDAL.Poco;

namespace TalraVia.Poco
{
    public class TargetDataDetail
    {
        #region "Class Variables"

        private int id;
        /// <summary>
        /// Back reference to the header. It is not filled in when the row is added to
        /// TargetDataDetailArray, so both are assigned.
        /// </summary>
        private TargetData targetdata;
        private short slno;
        private Item item;
        private ItemCategory itemcategory;
        private ItemSubCategory itemsubcategory;
        private ItemBrand brand;
        private ItemGroup itemgroup;
        private Counter counter;
        private Department department;
        private CostCenter costcenter;
        private MAllocation allocation;
        private Party party;
        private Employee employee;
        /// <summary>
        /// Quantity, cost and amount default to 0 when unset, so a stored 0 cannot be told apart
        /// from a missing figure.
        /// </summary>
        private double quantity;
        private double cost;
        private double amount;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual TargetData TargetData { get { return targetdata; } set { this.targetdata = value; } }
        public virtual short SlNo { get { return slno; } set { this.slno = value; } }
        public virtual Item Item { get { return item; } set { this.item = value; } }
        public virtual ItemCategory ItemCategory { get { return itemcategory; } set { this.itemcategory = value; } }
        public virtual ItemSubCategory ItemSubCategory { get { return itemsubcategory; } set { this.itemsubcategory = value; } }
        public virtual ItemBrand Brand { get { return brand; } set { this.brand = value; } }
        public virtual ItemGroup ItemGroup { get { return itemgroup; } set { this.itemgroup = value; } }
        public virtual Counter Counter { get { return counter; } set { this.counter = value; } }
        public virtual Department Department { get { return department; } set { this.department = value; } }
        public virtual CostCenter CostCenter { get { return costcenter; } set { this.costcenter = value; } }
        public virtual MAllocation Allocation { get { return allocation; } set { this.allocation = value; } }
        public virtual Party Party { get { return party; } set { this.party = value; } }
        public virtual Employee Employee { get { return employee; } set { this.employee = value; } }
        public virtual double Quantity { get { return quantity; } set { this.quantity = value; } }
        public virtual double Cost { get { return cost; } set { this.cost = value; } }
        public virtual double Amount { get { return amount; } set { this.amount = value; } }

        #endregion  
    }
}
