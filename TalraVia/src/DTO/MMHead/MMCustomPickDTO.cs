/*
 * Holds one pick record: transaction type and class ids, store and OU ids, the MM head id, number
 * and party reference number, and an actual quantity. Each property stores and returns its private
 * field as is, with no validation, so ids read 0 and strings null until assigned.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMCustomPickDTO
    {
        private int biztransactiontypeid;
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        private int storeid;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        private int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private int biztransactionclassid;
        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }

        private int mmheadid;
        public int MMHeadId
        {
            get { return mmheadid; }
            set { mmheadid = value; }
        }

        private string mmheadnumber;
        public string MMHeadNumber
        {
            get { return mmheadnumber; }
            set { mmheadnumber = value; }
        }

        private string mmheadpartyreferencenumber;
        public string MMHeadPartyReferenceNumber
        {
            get { return mmheadpartyreferencenumber; }
            set { mmheadpartyreferencenumber = value; }
        }

        /// <summary>
        /// A decimal, so fractional quantities keep exact decimal precision; it is not tied to any
        /// other field here.
        /// </summary>
        private decimal actualquantity;
        public decimal ActualQuantity
        {
            get { return actualquantity; }
            set { actualquantity = value; }
        }

    }
}
