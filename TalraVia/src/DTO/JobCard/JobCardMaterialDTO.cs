/*
 * Holds one material row under a job card detail: its serial number, quantity and weight, and the
 * store, lot and pack it is drawn from. The link to its detail row and every lookup id start at
 * -1, so a new row reports -1 for each until assigned, while JobCardMaterialId starts at 0.
 */
namespace TalraVia.DTO.JobCard
{
    public class JobCardMaterialDTO
    {
        #region Members
        private int jobcardmaterialid;
        private int jobcarddetailid = -1;
        private short jobcardmaterialslno;
        /// <summary>
        /// Quantity and weight are doubles, so fractional values such as 2.5 fit, unlike the int
        /// quantities on BOM lines. The two are independent, and neither is derived from the other.
        /// </summary>
        private double jobcardmaterialquantity;
        private double jobcardmaterialweight;
        private int storeid = -1;
        private string storecode;
        private string storename;
        private int lotid = -1;
        private string lotlotnumber;
        /// <summary>
        /// The pack is held both as an id and as a number string, set separately, so PackNumber
        /// stays null when only PackNumberId is assigned.
        /// </summary>
        private int packnumberid = -1;
        private string packnumber;
        #endregion

        #region Properties

        public int JobCardMaterialId
        {
            get { return jobcardmaterialid; }
            set { jobcardmaterialid = value; }
        }

        public int JobCardDetailId
        { 
            get { return jobcarddetailid; }
            set { jobcarddetailid = value; }
        }

        public short JobCardMaterialSlNo
        { 
            get { return jobcardmaterialslno; }
            set { jobcardmaterialslno = value; }
        }

        public double JobCardMaterialQuantity
        { 
            get { return jobcardmaterialquantity; }
            set { jobcardmaterialquantity = value; }
        }

        public double JobCardMaterialWeight
        { 
            get { return jobcardmaterialweight; }
            set { jobcardmaterialweight = value; }
        }

        public int StoreId
        { 
            get { return storeid; }
            set { storeid = value; }
        }

        public string StoreCode
        { 
            get { return storecode; }
            set { storecode = value; }
        }

        public string StoreName
        { 
            get { return storename; }
            set { storename = value; }
        }

        public int LotId
        { 
            get { return lotid; }
            set { lotid = value; }
        }

        public string LotLotNumber
        { 
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }

        public int PackNumberId
        { 
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        public string PackNumber
        { 
            get { return packnumber; }
            set { packnumber = value; }
        }
        #endregion
    }
}
