namespace TalraVia.DTO.Xeno
{
    /// <summary>
    /// Represents an order from Xeno sytem.
    /// </summary>
    public class XenoPaymentModeDTO
    {
    
        /// <summary>
        /// Gets or sets the code for amount.
        /// </summary>
        public string amount { get; set; }
    
        /// <summary>
        /// Gets or sets the code for mode.
        /// </summary>
        public string mode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for tender code.
        /// </summary>
        public string code { get; set; }
    
        /// <summary>
        /// Gets or sets the tender type.
        /// </summary>
        public string subTenderType { get; set; }

        /// <summary>
        /// Gets or sets the currency code.
        /// </summary>
        public string currencyCode { get; set; }

    }
}
