namespace TalraVia.DTO.Xeno
{
    /// <summary>
    /// Represents an order from Xeno sytem.
    /// </summary>
    public class XenoOrderCustomerDataDTO
    {

        /// <summary>
        /// Gets or sets the customer_data for Customer_data.
        /// </summary>
        public TalraVia.DTO.Xeno.XenoOrderDataDTO customer_data { get; set; }
            
    }
}
