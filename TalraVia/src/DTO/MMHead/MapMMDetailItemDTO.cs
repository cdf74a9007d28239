/*
 * Carries one item's id, code, name, short name and description as private fields behind plain
 * get/set properties, with no checks. The strings start null and the id starts at 0.
 */
namespace TalraVia.DTO.MMHead
{
    public class MapMMDetailItemDTO
    {

        /// <summary>
        /// These fields have no access modifier, so they are private, and ItemId is the only
        /// non-string member.
        /// </summary>
        int itemid;
        string itemcode;
        string itemname;
        string itemshortname;
        string itemdescription;
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }
        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }
        public string ItemShortName
        {
            get
            {
                return itemshortname;
            }
            set
            {
                itemshortname = value;
            }
        }
        public string ItemDescription
        {
            get
            {
                return itemdescription;
            }
            set
            {
                itemdescription = value;
            }
        }
    }
}
