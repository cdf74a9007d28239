/*
 * Holds one row of stock in a bin. It identifies an item, SKU, lot, pack and pack number with
 * their display names and codes, the bin id and number, and a total quantity alongside good,
 * rejected, rework and other quantities. Each member is a plain get/set with no checks or derived
 * values. Unset ids read 0 and unset strings read null.
 */
namespace TalraVia.DTO.BinMaster
{
    public class BinPicklistFromBinLedgerDTO
    {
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

        private int skuid;

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skuname;

        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        /// <summary>
        /// LotId and LotNumber, PackId and PackName, and PackNumberId and PackNumber are each kept
        /// as an id plus its display text. Nothing here keeps the text in step with the id.
        /// </summary>
        private int lotid;

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotnumber;

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }



        private int packid;

        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }

        private string packname;

        public string PackName
        {
            get { return packname; }
            set { packname = value; }
        }

        private int binid;

        public int BinId
        {
            get { return binid; }
            set { binid = value; }
        }

        private string binnumber;

        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

        /// <summary>
        /// PackNumberId is a field distinct from PackId. A row can carry a pack and a specific pack
        /// number as two separate references.
        /// </summary>
        private int packnumberid;

        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        private string packnumber;

        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }

        /// <summary>
        /// Quantity is not computed from the four split quantities below. A row with GoodQuantity 8
        /// and RejectedQuantity 2 keeps whatever Quantity was assigned, so totals match only if the
        /// filler sets them together.
        /// </summary>
        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Good, rejected, rework and other are independent decimals. No rule here forces them to
        /// be non-negative or to add up to Quantity.
        /// </summary>
        private decimal goodquantity;

        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        private decimal rejectedquantity;

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        private decimal reworkquantity;

        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        private decimal otherquantity;

        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
    }
}
