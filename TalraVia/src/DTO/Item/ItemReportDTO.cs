/*
 * Holds one item's id, code, name, short name and description for a report through plain get/set
 * properties; an unset string reads null and an unset id reads 0.
 */
namespace TalraVia.DTO.Item
{
    public class ItemReportDTO
    {
          int itemid;
        string itemcode;
        string itemname;
        string itemshortname;
        string itemdescription;


        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public string ItemShortName { get { return itemshortname; } set { itemshortname = value; } }
        public string ItemDescription { get { return itemdescription; } set { itemdescription = value; } }
    }
}
