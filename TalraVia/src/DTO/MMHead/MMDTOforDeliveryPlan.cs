/*
 * Holds the delivery-plan values for one document line: plan date and time, delivery OU and store,
 * instructions, delivery time, a reason, a booking id and related flags. All backing fields are
 * declared together at the top with their defaults, and the properties only read and write them,
 * with no checks. Seven integer ids start at -1 instead of 0, so an instance never filled in shows
 * -1 for DeliveryOUId, DeliveryStoreId, DocumentDetailId, DocumentId, ReasonId, ParentCommentId
 * and BookingIdForUpdation.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMDTOforDeliveryPlan
    {
        /// <summary>
        /// No initialiser, so the plan date reads DateTime.MinValue until set.
        /// </summary>
        private DateTime plandeliverydatetime;
        private int deliveryouid = -1;
        private string deliveryoucode;
        private string deliveryouname;
        private int deliverystoreid = -1;
        private string deliverystorecode;
        private string deliverystorename;
        private string deliveryinstructions;
        /// <summary>
        /// deliverytime is a short defaulting to 0, while deliverytimehrsmins below is a separate
        /// string; nothing converts between them, so a caller that sets one has to set the other
        /// itself if both are read.
        /// </summary>
        private short deliverytime;
        private int documentdetailid = -1;
        private int documentid = -1;
        private int reasonid = -1;
        private string reasoncode;
        private string reasonname;
        /// <summary>
        /// An int rather than a bool, initialised to 0; the property accepts any integer, not only
        /// 0 and 1.
        /// </summary>
        private int triggersmsfordatechange = 0;
        private string documentnumber;
        private string deliverytimehrsmins;
        private int parentcommentid = -1;
        /// <summary>
        /// deliverytype is a byte with no initialiser, so it reads 0 until set and accepts only 0
        /// to 255.
        /// </summary>
        private byte deliverytype;
        private int bookingidforupdation = -1;



        public DateTime PlanDeliverydatetime
        {
            get { return plandeliverydatetime; }
            set { plandeliverydatetime = value; }
        }
        
        public int DeliveryOUId
        {
            get { return deliveryouid; }
            set { deliveryouid = value; }
        }
        
        public string DeliveryOUCode
        {
            get { return deliveryoucode; }
            set { deliveryoucode = value; }
        }
        
        public string DeliveryOUName
        {
            get { return deliveryouname; }
            set { deliveryouname = value; }
        }

        public int DeliveryStoreId
        {
            get { return deliverystoreid; }
            set { deliverystoreid = value; }
        }
        
        public string DeliveryStoreCode
        {
            get { return deliverystorecode; }
            set { deliverystorecode = value; }
        }
        
        public string DeliveryStoreName
        {
            get { return deliverystorename; }
            set { deliverystorename = value; }
        }
        
        public string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }
        
        public short DeliveryTime
        {
            get { return deliverytime; }
            set { deliverytime = value; }
        }
        
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        public int ReasonId
        {
            get { return reasonid; }
            set { reasonid = value; }
        }
        
        public string ReasonCode
        {
            get { return reasoncode; }
            set { reasoncode = value; }
        }
        
        public string ReasonName
        {
            get { return reasonname;  }
            set { reasonname = value; }
        }

        public int TriggerSMSForDateChange
        {
            get { return triggersmsfordatechange; }
            set { triggersmsfordatechange = value;  }
        }
        
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public string DeliveryTimeHrsMins
        {
            get { return deliverytimehrsmins; }
            set { deliverytimehrsmins = value; }
        }

        public int ParentCommentId
        {
            get { return parentcommentid;  }
            set { parentcommentid = value; }
        }

        public byte DeliveryType
        {
            get { return deliverytype; }
            set { deliverytype = value; }
        }

        public int BookingIdForUpdation
        {
            get { return bookingidforupdation;  }
            set { bookingidforupdation = value;  }
        }        
        
    }
}
