namespace TalraVia.DTO.Xeno
{
    /// <summary>
    /// Represents an order from Xeno sytem.
    /// </summary>
    public class XenoOrderResponseDTO
    {
    
        /// <summary>
        /// Gets or sets the bill_number for Bill_Number.
        /// </summary>
        public string bill_number { get; set; }
    
        /// <summary>
        /// Gets or sets the code for Phone.
        /// </summary>
        public string phone { get; set; }
    
        /// <summary>
        /// Gets or sets the code for Status.
        /// </summary>
        public int status { get; set; }
    
        /// <summary>
        /// Gets or sets the order_date for Order_Date.
        /// </summary>
        public string order_date { get; set; }
    
        /// <summary>
        /// Gets or sets the message for Message.
        /// </summary>
        public string message { get; set; }
            
    }
}
