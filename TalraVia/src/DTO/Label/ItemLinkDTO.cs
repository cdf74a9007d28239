/*
 * Holds two item references as plain values: an item's id, name and code, and a second item's id,
 * name and code under the LinkItem prefix, plus ItemLinkSlno as a short, ItemLinkLinkType as a
 * byte and remarks text. Each property reads or writes its own private field directly with no
 * checks, so any value, null strings included, passes through unchanged.
 */
namespace TalraVia.DTO.Label
{
    public class ItemLinkDTO
    {
        /// <summary>
        /// No constructor or initializer assigns anything, so every int field here starts at 0 and
        /// every string at null until set.
        /// </summary>
        int itemlinkid;
        int itemid;
        string itemname;
        string itemcode;
        int linkitemid;
        string linkitemname;
        string linkitemcode;
        /// <summary>
        /// short field: casting an int variable holding 40000 to short yields -25536 in an
        /// unchecked context, so values above 32767 do not fit.
        /// </summary>
        short itemlinkslno;
        /// <summary>
        /// byte field, holding 0 to 255; nothing here restricts it to a smaller set of values.
        /// </summary>
        byte itemlinklinktype;
        string itemlinkremarks;
        #region properties

        public int ItemLinkId
        {
            get
            {
                return itemlinkid;
            }
            set
            {
                itemlinkid = value;
            }
        }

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

        public int LinkItemId
        {
            get
            {
                return linkitemid;
            }
            set
            {
                linkitemid = value;
            }
        }

        public string LinkItemName
        {
            get
            {
                return linkitemname;
            }
            set
            {
                linkitemname = value;
            }
        }

        public string LinkItemCode
        {
            get
            {
                return linkitemcode;
            }
            set
            {
                linkitemcode = value;
            }
        }

        public short ItemLinkSlno
        {
            get
            {
                return itemlinkslno;
            }
            set
            {
                itemlinkslno = value;
            }
        }

        public string ItemLinkRemarks
        {
            get
            {
                return itemlinkremarks;
            }
            set
            {
                itemlinkremarks = value;
            }
        }

        public byte ItemLinkLinkType
        {
            get
            {
                return itemlinklinktype;
            }
            set
            {
                itemlinklinktype = value;
            }
        }
        #endregion
    }
}
