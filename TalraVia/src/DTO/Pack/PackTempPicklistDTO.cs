/*
 * Describes one pending line offered for a pick list: the item and SKU with their codes and names,
 * the document and document-detail ids it comes from, a pending quantity and a serial number.
 */
namespace TalraVia.DTO.Pack
{
    public class PackTempPicklistDTO
    {
        public PackTempPicklistDTO()
        {
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        /// <summary>
        /// DocumentDetailId and SKUId start at -1 rather than 0, so a row whose detail or SKU was
        /// never assigned can be told apart from one set to 0. DocumentId and ItemId still start at
        /// 0.
        /// </summary>
        private int documentdetailid = -1;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private int skuid = -1;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        private decimal pendingquantity;
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }

        /// <summary>
        /// SlNo is a short, so it holds serial numbers up to 32767.
        /// </summary>
        private short slno;
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

    }
}
