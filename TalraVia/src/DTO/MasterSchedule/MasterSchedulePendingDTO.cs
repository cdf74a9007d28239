/*
 * Holds one pending master-schedule line: item and purchase-unit descriptors, a type string, a
 * schedule date, total and balance quantities and remarks, each as a property over its own field.
 */
using System;

namespace TalraVia.DTO.MasterSchedule
{
    public class MasterSchedulePendingDTO
    {
        int itemid;
        string itemcode;
        string itemname;
        int purchaseuomid;
        string purchaseuomcode;
        string purchaseuomname;

        string type;
        DateTime scheduledate;

        /// <summary>
        /// The quantities are double, so they are binary approximations, and they are unrelated
        /// here: BalanceQuantity is never derived from TotalQuantity.
        /// </summary>
        double totalquantity;
        double balancequantity;
        string remarks;

        // Constructor
        public MasterSchedulePendingDTO()
        {
        }

        // Properties
        public virtual int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        /// <summary>
        /// Like ItemId above, every property in this class is virtual, so a subclass can override
        /// any of them, for example to add the checks this class omits.
        /// </summary>
        public virtual string ItemCode { get { return this.itemcode; } set { this.itemcode = value; } }
        public virtual string ItemName { get { return this.itemname; } set { this.itemname = value; } }
        public virtual int PurchaseUOMId { get { return this.purchaseuomid; } set { this.purchaseuomid = value; } }
        public virtual string PurchaseUOMCode { get { return this.purchaseuomcode; } set { this.purchaseuomcode = value; } }
        public virtual string PurchaseUOMName { get { return this.purchaseuomname; } set { this.purchaseuomname = value; } }

        public virtual string Type { get { return this.type; } set { this.type = value; } }

        public virtual DateTime ScheduleDate { get { return this.scheduledate; } set { this.scheduledate = value; } }
        public virtual double TotalQuantity { get { return this.totalquantity; } set { this.totalquantity = value; } }
        public virtual double BalanceQuantity { get { return this.balancequantity; } set { this.balancequantity = value; } }
        public virtual string Remarks { get { return this.remarks; } set { this.remarks = value; } }
    }
}
