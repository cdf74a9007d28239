/*
 * Holds one pick-list row of id, code, name, stock and net weight, each stored and returned
 * unchanged.
 */
namespace TalraVia.DTO.Item
{
    public class SKUPicklistDTO
    {
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Stock and SKUNetWeight are decimal, while SKUDTO.SKUNetWeight is double. An explicit
        /// cast from double to decimal throws OverflowException for NaN, infinity or values beyond
        /// decimal's range.
        /// </summary>
        private decimal stock;
        private decimal skunetweight;

        /// <summary>
        /// Required cannot fail on Id, Stock or SKUNetWeight. Only Code and Name can fail, when
        /// null, empty or whitespace.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int Id { get { return id; } set { id = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string Code { get { return code; } set { code = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string Name { get { return name; } set { name = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public decimal Stock { get { return stock; } set { stock = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public decimal SKUNetWeight { get { return skunetweight; } set { skunetweight = value; } }
    }
}
