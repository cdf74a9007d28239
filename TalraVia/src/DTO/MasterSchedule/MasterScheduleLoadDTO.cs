/*
 * Holds one demand row read in for a master schedule: item, SKU, source document with its number
 * and date, good and scheduled quantities, delivery and schedule dates, party, allocation and two
 * int markers. Fields are plain stores with no checks.
 */
using System;

namespace TalraVia.DTO.MasterSchedule
{
    public class MasterScheduleLoadDTO
    {
        /// <summary>
        /// Unlike the detail line classes, no id here starts at -1. Unset ids read 0.
        /// </summary>
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private int skuid;
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// Both quantities are decimal, while MasterScheduleDetailDTO holds quantities as double.
        /// Moving a value across means converting it, and very large or very precise values can
        /// lose precision on the way.
        /// </summary>
        private decimal goodquantity;
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        private decimal schedulequantity;
        public decimal ScheduleQuantity
        {
            get { return schedulequantity; }
            set { schedulequantity = value; }
        }

        private DateTime deliverydate;
        public DateTime DeliveryDate
        {
            get { return deliverydate; }
            set { deliverydate = value; }
        }
        private DateTime scheduledate;
        public DateTime ScheduleDate
        {
            get { return scheduledate; }
            set { scheduledate = value; }
        }
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private int allocationid;
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        /// <summary>
        /// An int rather than a bool or byte, so any int value is stored as given.
        /// </summary>
        private int isforecastconsume;
        public int ISForeCastConsume
        {
            get { return isforecastconsume; }
            set { isforecastconsume = value; }
        }
        /// <summary>
        /// An int here, while the matching source type on MasterScheduleDetailDTO is a byte. A
        /// value above 255 fits here but not there.
        /// </summary>
        private int detailsourcetype;
        public int DetailSourceType
        {
            get { return detailsourcetype; }
            set { detailsourcetype = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
    }
}
