/*
 * Holds one feature row of an item: the feature's own id, serial number and description, along
 * with the owning item's id, code, name and short name. Each value is exposed through a plain
 * get/set property with no checks.
 */
namespace TalraVia.DTO.Item
{
    public class ItemFeatureDTO
    {
        int itemfeatureid;
        int itemid;
        string itemcode;
        string itemname;
        string itemshortname;
        /// <summary>
        /// The serial number is a short, so values above 32767 do not fit.
        /// </summary>
        short itemfeatureslno;
        string itemfeaturefeaturedescription;


        public int ItemFeatureId { get { return itemfeatureid; } set { itemfeatureid = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public string ItemShortName { get { return itemshortname; } set { itemshortname = value; } }
        public short ItemFeatureSlno { get { return itemfeatureslno; } set { itemfeatureslno = value; } }
        public string ItemFeatureFeatureDescription { get { return itemfeaturefeaturedescription; } set { itemfeaturefeaturedescription = value; } }

    }

}
