/*
 * Holds one pairing of an item with a detail item. It carries each side's name and plan method,
 * the detail item's lead time, lot size and low level code, plus an SKU id, a final quantity and a
 * make-or-buy value. All members are plain get/set properties over private fields, with no checks
 * or side effects. Values read back exactly as they were last assigned, in whatever order they
 * were set.
 */
namespace TalraVia.DTO.BOM
{
    public class BOMMRPDTO
    {
        #region private members
        private int itemid;

        private string itemname;

        /// <summary>
        /// The plan method fields, the low level code and MakeOrBuy are all bytes, so they accept
        /// any value from 0 to 255 with no check against particular codes.
        /// </summary>
        private byte itemmasterplanmethod;

        private int detailitemid;

        private string detailitemname;

        /// <summary>
        /// As a short, lead time ranges from -32768 to 32767. An int must be cast explicitly to be
        /// assigned, and in an unchecked context an out-of-range value wraps.
        /// </summary>
        private short detailitemleadtime;

        /// <summary>
        /// Lot size and FinalQuantity are double, so they accept fractions but store them in binary
        /// floating point, which cannot represent a value such as 0.1 exactly.
        /// </summary>
        private double detailitemlotsize;

        private byte detailitemlowlevelcode;

        private byte detailitemmasterplanmethod;

        /// <summary>
        /// Starts at -1 rather than 0, so SKUId reads -1 until assigned, whereas ItemId and
        /// DetailItemId start at 0.
        /// </summary>
        private int skuid = -1;

        private double finalquantity;

        private byte makeorbuy;
        #endregion

        #region  public members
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
        public byte ItemMasterPlanMethod
        {
            get
            {
                return itemmasterplanmethod;
            }
            set
            {
                itemmasterplanmethod = value;
            }
        }
        public int DetailItemId
        {
            get
            {
                return detailitemid;
            }
            set
            {
                detailitemid = value;
            }
        }

        public string DetailItemName
        {
            get
            {
                return detailitemname;
            }
            set
            {
                detailitemname = value;
            }
        }
        public short DetailItemLeadTime
        {
            get
            {
                return detailitemleadtime;
            }
            set
            {
                detailitemleadtime = value;
            }
        }
        public double DetailItemLotSize
        {
            get
            {
                return detailitemlotsize;
            }
            set
            {
                detailitemlotsize = value;
            }
        }
        public byte DetailItemLowLevelCode
        {
            get
            {
                return detailitemlowlevelcode;
            }
            set
            {
                detailitemlowlevelcode = value;
            }
        }
        public byte DetailItemMasterPlanMethod
        {
            get
            {
                return detailitemmasterplanmethod;
            }
            set
            {
                detailitemmasterplanmethod = value;
            }
        }
        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public double FinalQuantity
        {
            get
            {
                return finalquantity;
            }
            set
            {
                finalquantity = value;
            }
        }
        public byte MakeOrBuy
        {
            get
            {
                return makeorbuy;
            }
            set
            {
                makeorbuy = value;
            }
        }
        #endregion
    }
}
