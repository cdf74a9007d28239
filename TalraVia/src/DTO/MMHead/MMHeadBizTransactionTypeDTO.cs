/*
 * Holds a transaction type id, code and name together with several linked ids and a selection
 * byte, as plain get and set pairs.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMHeadBizTransactionTypeDTO
    {
        private int biztransactiontypeid;
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        private string biztransactiontypecode;
        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        /// <summary>
        /// The backing fields keep their own spellings, bizTransactiontypename and workcenteid, so
        /// code that reaches fields by reflection must use those names rather than the property
        /// names.
        /// </summary>
        private string bizTransactiontypename;
        public string BizTransactionTypeName
        {
            get { return bizTransactiontypename; }
            set { bizTransactiontypename = value; }
        }

        /// <summary>
        /// StoreId, ProcessId, WorkCenterId, PartyId and the two charge ids all default to 0, with
        /// no -1 initializer like the one in MMDocumentScheduleDTO, so an unset link reads as 0.
        /// </summary>
        private int storeid;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        private int processid;
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private int workcenteid;
        public int WorkCenterId
        {
            get { return workcenteid; }
            set { workcenteid = value; }
        }

        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private int additionalchargesid;
        public int AdditionalChargesId
        {
            get { return additionalchargesid; }
            set { additionalchargesid = value; }
        }

        private int otherchargesid;
        public int OtherChargesId
        {
            get { return otherchargesid; }
            set { otherchargesid = value; }
        }

        /// <summary>
        /// SelectionType is a byte with no enum behind it, so any value from 0 to 255 is accepted.
        /// </summary>
        private byte selectiontype;
        public byte SelectionType
        {
            get { return selectiontype; }
            set { selectiontype = value; }
        }
    }
}
