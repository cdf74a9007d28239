/*
 * Carries an item's identity and descriptive attributes as one flat record: code, names and
 * description, MRP rate, quantity with its unit name, and group, model, colour, size set, brand,
 * pack and lot values. Each private field is paired with a read/write property that stores and
 * returns the value unchanged. String members stay null and numeric members stay 0 until they are
 * set.
 */
namespace TalraVia.DTO.Item
{
    public class ItemForBarCodeDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string itemdescription;
        /// <summary>
        /// ItemMRPRate and Quantity are double, so fractional amounts are kept, but with binary
        /// floating-point rounding; for example, 0.1 is not stored exactly.
        /// </summary>
        private double itemmrprate;
        private double quantity;
        private string uomname;
        private string itemgroupcode;
        private string itemgroupname;
        private string itemmodelcode;
        private string itemmodelname;
        private string itemcolorcode;
        private string itemcolorname;
        /// <summary>
        /// The size set value is held as text, not as a number, so no numeric range applies to it.
        /// </summary>
        private string itemsizesetsize;
        private string itembrandcode;
        private string itembrandname;
        private string itempackcode;
        private string lotnumber;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ItemShortName { get => itemshortname; set => itemshortname = value; }
        public string ItemDescription { get => itemdescription; set => itemdescription = value; }
        public double ItemMRPRate { get => itemmrprate; set => itemmrprate = value; }
        public double Quantity { get => quantity; set => quantity = value; }
        public string UOMName { get => uomname; set => uomname = value; }
        public string ItemGroupCode { get => itemgroupcode; set => itemgroupcode = value; }
        public string ItemGroupName { get => itemgroupname; set => itemgroupname = value; }
        public string ItemModelCode { get => itemmodelcode; set => itemmodelcode = value; }
        public string ItemModelName { get => itemmodelname; set => itemmodelname = value; }
        public string ItemColorCode { get => itemcolorcode; set => itemcolorcode = value; }
        public string ItemColorName { get => itemcolorname; set => itemcolorname = value; }
        public string ItemSizesetSize { get => itemsizesetsize; set => itemsizesetsize = value; }
        public string ItemBrandCode { get => itembrandcode; set => itembrandcode = value; }
        public string ItemBrandName { get => itembrandname; set => itembrandname = value; }
        public string ItemPackCode { get => itempackcode; set => itempackcode = value; }
        public string LotNumber { get => lotnumber; set => lotnumber = value; }
    }
}
