namespace TalraVia.DTO.Xeno
{
    /// <summary>
    /// Represents an order from Xeno sytem.
    /// </summary>
    public class XenoOrderMerchantAttributesDTO
    {

        /// <summary>
        /// Gets or sets the name of the attribute.
        /// </summary>
        public string attribute_name { get; set; }

        /// <summary>
        /// Gets or sets the code for AttributeValue.
        /// </summary>
        public string attribute_value { get; set; }
            
    }
}
