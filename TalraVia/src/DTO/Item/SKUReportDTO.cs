/*
 * Carries a SKU cut down to a report row: its id, code and name plus count and color codes and
 * names. It has no item, process, brand or measure data. Properties only store and return values.
 */
namespace TalraVia.DTO.Item
{
    public class SKUReportDTO
    {
        /// <summary>
        /// skuid starts at 0 and the strings at null. Required rejects a null, empty or whitespace
        /// string here but can never reject SKUId.
        /// </summary>
        private int skuid;
        private string skucode;
        private string skuname;
        private string countcode;
        private string countname;
        private string colorcode;
        private string colorname;

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int SKUId { get { return skuid; } set { skuid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUCode { get { return skucode; } set { skucode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUName { get { return skuname; } set { skuname = value; } }

        /// <summary>
        /// Count and color come only as code and name; their ids are not carried, so a row cannot
        /// be joined back by count or color id from this class alone.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string CountCode { get { return countcode; } set { countcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string CountName { get { return countname; } set { countname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ColorCode { get { return colorcode; } set { colorcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ColorName { get { return colorname; } set { colorname = value; } }
    }
}
