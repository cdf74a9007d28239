/*
 * Holds one registered master-schedule line: the same item, purchase-unit, type, quantity, remarks
 * and schedule-date fields as MasterSchedulePendingDTO, plus a reference number and date and a
 * demand type. All are non-virtual plain properties.
 */
using System;

namespace TalraVia.DTO.MasterSchedule
{
    public class MasterScheduleRegisterDTO
    {
        int itemid;
        string itemcode;
        string itemname;
        int purchaseuomid;
        string purchaseuomcode;
        string purchaseuomname;

        string type;
        string referencenumber;
        /// <summary>
        /// ReferenceDate and ScheduleDate are DateTime structs and read DateTime.MinValue when
        /// unset, while ReferenceNumber and DemandType read null.
        /// </summary>
        DateTime referencedate;

        /// <summary>
        /// Double quantities with no link between them: BalanceQuantity is not computed from
        /// TotalQuantity, and any pair of values is accepted.
        /// </summary>
        double totalquantity;
        double balancequantity;
        string remarks;
        DateTime scheduledate;

        string demandtype;

        public int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        public string ItemCode { get { return this.itemcode; } set { this.itemcode = value; } }
        public string ItemName { get { return this.itemname; } set { this.itemname = value; } }
        public int PurchaseUOMId { get { return this.purchaseuomid; } set { this.purchaseuomid = value; } }
        public string PurchaseUOMCode { get { return this.purchaseuomcode; } set { this.purchaseuomcode = value; } }
        public string PurchaseUOMName { get { return this.purchaseuomname; } set { this.purchaseuomname = value; } }

        public string Type { get { return this.type; } set { this.type = value; } }

        public string ReferenceNumber { get { return this.referencenumber; } set { this.referencenumber = value; } }

        public DateTime ReferenceDate { get { return this.referencedate; } set { this.referencedate = value; } }

        public double TotalQuantity { get { return this.totalquantity; } set { this.totalquantity = value; } }

        public double BalanceQuantity { get { return this.balancequantity; } set { this.balancequantity = value; } }

        public string Remarks { get { return this.remarks; } set { this.remarks = value; } }

        public DateTime ScheduleDate { get { return this.scheduledate; } set { this.scheduledate = value; } }

        public string DemandType { get { return this.demandtype; } set { this.demandtype = value; } }
    }
}
