namespace TalraVia.DTO.Xeno
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Represents an order from Xeno sytem.
    /// </summary>
    public class XenoOderInputDTO
    {
    
        /// <summary>
        /// Gets or sets the code for Name.
        /// </summary>
        public string AcName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for Mobile.
        /// </summary>
        public string Mobile { get; set; }
        
        
        public string CountryName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for CityName.
        /// </summary>
        public string CityName { get; set; }
    
        
        public string StateName { get; set; }
    
        
        public string EMail { get; set; }
        
        
        public string EntryFrom { get; set; }
    
        
        public string BranchCode { get; set; }
        
        
        public string Nanationality { get; set; }
    
        
        public string Language { get; set; }

        
        public string CurrencyCode { get; set; }

        
        /// <summary>
        /// Amount and Discount are strings, not numbers, so any arithmetic on them needs a parse
        /// that copes with empty or badly formed text.
        /// </summary>
        public string Amount { get; set; }
    
        
        public string Discount { get; set; }
    
        
        public string BillNo { get; set; }
    
        
        public string BillDateTime { get; set; }
    
        
        public string BillDate { get; set; }
    
        
        public string BillTime { get; set; }
    
        
        public string Salutation { get; set; }
    
        /// <summary>
        /// Gets or sets the payment_modes for Payment_Modes.
        /// </summary>
        public List<XenoPaymentModeDTO> payment_modes
        {
            // Returns the backing list itself, so callers that add items change this order
            // directly. A new instance starts with an empty list, never null.
            get
            {
                return this.Payment_Modes;
            }

            // Stores the given reference as is. Assigning null makes the getter return null, so
            // readers that iterate must then check for it.
            set
            {
                this.Payment_Modes = value;
            }
        }
            
        /// <summary>
        /// Gets or sets the product for Product.
        /// </summary>
        public List<XenoOderProductInputDTO> product
        {
            // Returns the live product list, which starts empty. Lines added through this getter
            // become part of the order.
            get
            {
                return this.Product;
            }

            // Replaces the list reference without copying it. A null value here is handed back
            // unchanged by the getter.
            set
            {
                this.Product = value;
            }
        }

        #region Private Members

        /// <summary>
        /// The Class
        /// </summary>
        private List<XenoPaymentModeDTO> Payment_Modes = new List<XenoPaymentModeDTO>();
            
        /// <summary>
        /// The Class
        /// </summary>
        private List<XenoOderProductInputDTO> Product = new List<XenoOderProductInputDTO>();
        #endregion Private Members
    }
}
