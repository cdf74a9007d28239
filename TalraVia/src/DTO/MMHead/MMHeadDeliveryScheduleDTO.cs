/*
 * Holds one delivery schedule entry for an item: the planned delivery date, the schedule date, the
 * good quantity and the scheduled quantity, each as a plain get/set property without validation.
 */
using System;
using TalraVia;
using TalraVia.DTO.MMHead;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadDeliveryScheduleDTO
    {
        private DateTime plandeliverydate;
        private DateTime scheduledate;
        private int itemid;
        private decimal goodquantity;
        /// <summary>
        /// Separate from goodquantity; no code here checks that the scheduled amount stays within
        /// the good quantity.
        /// </summary>
        private decimal schedulequantity;

        public DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }
        public DateTime ScheduleDate
        {
            get { return scheduledate; }
            set { scheduledate = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        public decimal ScheduleQuantity
        {
            get { return schedulequantity; }
            set { schedulequantity = value; }
        }
    }
}
