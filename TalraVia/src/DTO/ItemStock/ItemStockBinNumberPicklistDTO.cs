/*
 * Holds one bin choice as an id and its number as text. Because BinNumber is a string, values with
 * letters or leading zeros stay exactly as given.
 */
using System;
using System.Dynamic;

namespace TalraVia.DTO.ItemStock
{
    public class ItemStockBinNumberPicklistDTO
    {
        private Int32 binid;
        private String binnumber;

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public Int32 BinId { get { return binid; } set { binid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required]
        public String BinNumber { get { return binnumber; } set { binnumber = value; } }
    }
}
