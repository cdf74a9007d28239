/*
 * Holds one document detail line as plain mutable values; each property reads or writes its
 * private field without validation, and unset fields keep defaults such as 0 and
 * DateTime.MinValue.
 */
using System;
using TalraVia;
using TalraVia.DTO.MMHead;

namespace TalraVia.DTO.MMHead
{
    public class MMDetailItemDTO
    {
        private int documentid;
        private DateTime documentdate;
        private int documentdetailid;
        private int itemid;
        /// <summary>
        /// Decimal here but double in MMDetailItemWiseDTO, so copying a value between the two types
        /// needs an explicit cast.
        /// </summary>
        private decimal goodquantity;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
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
    }
}
