/*
 * Holds an item's id, code and name with a list of field code and value pairs. The list starts
 * empty, so a new instance never returns null from ItemWithDynamicAddonFieldDTOs unless null is
 * assigned, and the setter replaces the list reference.
 */
using System.Collections.Generic;
using TalraVia.DTO.Item;

namespace TalraVia.DTO.Item
{
    public class ItemWithDynamicAddonDTO
       
    {
        private int itemId;
        private string itemcode;
        private string itemname;
        private List<ItemWithDynamicAddonFieldDTO> itemwithdynamicaddonfielddtos = new List<ItemWithDynamicAddonFieldDTO>();
        public int ItemId { get => itemId; set => itemId = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public List<ItemWithDynamicAddonFieldDTO> ItemWithDynamicAddonFieldDTOs { get => itemwithdynamicaddonfielddtos; set => itemwithdynamicaddonfielddtos = value; }


    }
}
