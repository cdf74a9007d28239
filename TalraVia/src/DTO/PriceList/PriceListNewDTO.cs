/*
 * Holds a price-list id with its version serial number and version number, all starting at zero
 * and set through plain properties.
 */
using System;

namespace TalraVia.DTO.PriceList
{
    public class PriceListNewDTO
    {
        private Int64 pricelistid = 0;
        /// <summary>
        /// Both version fields are Int16, so they hold at most 32767; a larger number cannot be
        /// stored without a wider type.
        /// </summary>
        private Int16 pricelistversionslno = 0;
        private Int16 pricelistversion = 0;
        public Int64 PriceListId { get => pricelistid; set => pricelistid = value; }
        public Int16 PriceListVersionSlNo { get => pricelistversionslno; set => pricelistversionslno = value; }
        public Int16 PriceListVersion { get => pricelistversion; set => pricelistversion = value; }
    }
}
