/*
 * Pairs an item's id, code and name with a stock-on-hand figure, a Rol figure and its unit of
 * measure. The class compares nothing; any test of StockOnHand against Rol belongs to the code
 * that fills or reads it.
 */
using System;
using System.Dynamic;

namespace TalraVia.DTO.ItemStock
{
    public class CriticalItemStockDTO
    {
        private Int32 itemid;
        private String itemcode;
        private String itemname;
        /// <summary>
        /// StockOnHand and Rol are Double here but Decimal in TempItemStockDTO, so moving values
        /// between them needs a cast.
        /// </summary>
        private Double stockonhand;
        private Double rol;
        private Int32 uomid;
        private String uomcode;
        private String uomname;

        /// <summary>
        /// Required with no arguments leaves AllowEmptyStrings false. The string properties fail on
        /// null, empty or whitespace with the library's default message, while the Int32 and Double
        /// ones never fail.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 ItemId { get { return itemid; } set { itemid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String ItemCode { get { return itemcode; } set { itemcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String ItemName { get { return itemname; } set { itemname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Double StockOnHand { get { return stockonhand; } set { stockonhand = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Double Rol { get { return rol; } set { rol = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 UOMId { get { return uomid; } set { uomid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String UOMCode { get { return uomcode; } set { uomcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String UOMName { get { return uomname; } set { uomname = value; } }
    }
}
