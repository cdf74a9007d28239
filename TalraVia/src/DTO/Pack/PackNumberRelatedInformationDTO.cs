/*
 * Gathers what is known about one pack number: item, SKU, unit of measure, lot, the bin holding
 * it, the pack type and the store, plus a quantity. Each reference is an id, beside its code,
 * number or name where the class has one. The class declares no constructor, so the
 * compiler-supplied parameterless one is used. Every member starts at its default: ids and the
 * quantity at zero, strings at null.
 */
namespace TalraVia.DTO.Pack
{
    public class PackNumberRelatedInformationDTO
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
        /// <summary>
        /// Members here use Sku and Uom casing, unlike the SKU and UOM casing of PutAwayDTO. C#
        /// names are case-sensitive, so copying between the two classes has to map each pair by
        /// hand or by a case-insensitive match.
        /// </summary>
        private int skuid;

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skucode;

        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        private string skuname;

        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private int uomid;

        public int UomId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        private string uomcode;

        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        private string uomname;

        public string UomName
        {
            get { return uomname; }
            set { uomname = value; }
        }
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
        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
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
        private int packid;

        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }
        private string packcode;

        public string PackCode
        {
            get { return packcode; }
            set { packcode = value; }
        }
        private string packname;

        public string PackName
        {
            get { return packname; }
            set { packname = value; }
        }
        /// <summary>
        /// PackNumberId is the only reference to the pack number itself; no pack-number text is
        /// kept here.
        /// </summary>
        private int packnumberid;
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }
        /// <summary>
        /// StoreId comes without a code or name, unlike most other references in this class.
        /// </summary>
        private int storeid;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }



    }
}
