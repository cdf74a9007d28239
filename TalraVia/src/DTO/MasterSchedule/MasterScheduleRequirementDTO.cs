/*
 * Holds one master-schedule requirement row: item and purchase-unit descriptors, a double
 * quantity, a reference number and date, and a sub-period id, name and date. It extends
 * ReportPaginationDTO.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MasterSchedule
{
    public class MasterScheduleRequirementDTO : ReportPaginationDTO
    {
        int itemid;
        string itemcode;
        string itemname;
        int purchaseuomid;
        string purchaseuomcode;
        string purchaseuomname;

        string referencenumber;
        /// <summary>
        /// Unlike the other dates here, referencedate starts at the local time the object is
        /// created (DateTime.Now), so an unset ReferenceDate reads that moment rather than
        /// DateTime.MinValue, while Date still defaults to DateTime.MinValue.
        /// </summary>
        private DateTime referencedate = DateTime.Now;
        private DateTime documentdate = DateTime.Now;
        private double quantity;
        string subperiodname;
        /// <summary>
        /// SubPeriodId and SubPeriodName are set separately; nothing keeps the name matched to the
        /// id.
        /// </summary>
        int subperiodid;
        DateTime date;

        /// <summary>
        /// The item, unit and Quantity properties are virtual and can be overridden; the reference
        /// and sub-period properties below are not.
        /// </summary>
        public virtual int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        public virtual string ItemCode { get { return this.itemcode; } set { this.itemcode = value; } }
        public virtual string ItemName { get { return this.itemname; } set { this.itemname = value; } }
        public virtual int PurchaseUOMId { get { return this.purchaseuomid; } set { this.purchaseuomid = value; } }
        public virtual string PurchaseUOMCode { get { return this.purchaseuomcode; } set { this.purchaseuomcode = value; } }
        public virtual string PurchaseUOMName { get { return this.purchaseuomname; } set { this.purchaseuomname = value; } }

        public virtual double Quantity { get { return this.quantity; } set { this.quantity = value; } }

        public string ReferenceNumber
        {
            get { return this.referencenumber; }
            set { this.referencenumber = value; }
        }

        public DateTime ReferenceDate
        {
            get { return this.referencedate; }
            set { this.referencedate = value; }
        }
        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        public string SubPeriodName
        {
            get { return this.subperiodname; }
            set { this.subperiodname = value; }
        }

        public int SubPeriodId
        {
            get { return this.subperiodid; }
            set { this.subperiodid = value; }
        }
    }
}
