/*
 * Holds one master-schedule work-bench row: schedule, item and SKU ids, a detail total quantity
 * and from-date, and an item lead time, as plain properties.
 */
using System;

namespace TalraVia.DTO.MasterSchedule
{
    public class MasterScheduleWorkBenchDTO
    {
        int masterscheduleid;
        int itemid;
        double masterscheduledetailtotalquantity;
        DateTime masterscheduledetailfromdate;
        /// <summary>
        /// ItemLeadTime is a short (-32,768 to 32,767), so an int source needs an explicit cast,
        /// which wraps in an unchecked context: (short)40000 gives -25536.
        /// </summary>
        short itemleadtime;
        int skuid;
        public int MasterScheduleId { get { return this.masterscheduleid; } set { this.masterscheduleid = value; } }
        public int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        public double MasterScheduleDetailTotalQuantity { get { return this.masterscheduledetailtotalquantity; } set { this.masterscheduledetailtotalquantity = value; } }
        public DateTime MasterScheduleDetailFromDate { get { return this.masterscheduledetailfromdate; } set { this.masterscheduledetailfromdate = value; } }
        public short ItemLeadTime { get { return this.itemleadtime; } set { this.itemleadtime = value; } }
        public int SKUId { get { return this.skuid; } set { this.skuid = value; } }
    }
}
