/*
 * Describes an item by category, store and unit of measure, together with a bin id and bin number.
 * It inherits from ReportPaginationDTO, so whatever that base class declares travels with these
 * fields. The expression-bodied accessors read and write the private fields exactly as the block
 * accessors in the other classes do.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemStock
{
    public class UnAssignedItemDTO : ReportPaginationDTO
    {
        /// <summary>
        /// All int fields start at 0 and all string fields at null. Unlike ItemStockDTO, binid has
        /// no -1 start, so an unset BinId reads 0.
        /// </summary>
        private int categoryid;
        private string categorycode;
        private string categoryname;
        private int storeid;
        private string storecode;
        private string storename;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int uomid;
        private string uomcode;
        private string uomname;
        private int binid;
        private string binnumber;

        /// <summary>
        /// Required without arguments never fails on the int properties here, even at 0. It reports
        /// the string properties only when they are null, empty or whitespace.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public int CategoryId { get => categoryid; set => categoryid = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string CategoryCode { get => categorycode; set => categorycode = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string CategoryName { get => categoryname; set => categoryname = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public int StoreId { get => storeid; set => storeid = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string StoreCode { get => storecode; set => storecode = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string StoreName { get => storename; set => storename = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public int ItemId { get => itemid; set => itemid = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string ItemCode { get => itemcode; set => itemcode = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string ItemName { get => itemname; set => itemname = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public int UOMId { get => uomid; set => uomid = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string UOMCode { get => uomcode; set => uomcode = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string UOMName { get => uomname; set => uomname = value; }

        /// <summary>
        /// BinId and BinNumber are set independently, and nothing here checks that the number
        /// belongs to the id.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public int BinId { get => binid; set => binid = value; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public string BinNumber { get => binnumber; set => binnumber = value; }
    }
}
