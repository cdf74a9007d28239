namespace TalraVia.DTO.Xeno
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Represents the product details.
    /// </summary>
    public class XenoOderProductInputDTO
    {

        /// <summary>
        /// Gets or sets the Subcategory.
        /// </summary>
        public string subcategory_id { get; set; }

        /// <summary>
        /// Gets or sets the below subcategory.
        /// </summary>
        public string subcategory_name { get; set; }

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        public string category_name { get; set; }

        /// <summary>
        /// Gets or sets the code for Category.
        /// </summary>
        public string category_id { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProductId.
        /// </summary>
        public string product_id { get; set; }
    
        /// <summary>
        /// Gets or sets the code for Product_name.
        /// </summary>
        public string product_name { get; set; }
    
        /// <summary>
        /// Gets or sets the code for product_quantity.
        /// </summary>
        public string product_quantity { get; set; }
    
        /// <summary>
        /// Gets or sets the code for Product_Amount.
        /// </summary>
        public string product_amount { get; set; }
    
        /// <summary>
        /// Gets or sets the code for DiscountAmount.
        /// </summary>
        public double product_discount { get; set; }

        /// <summary>
        /// Gets or sets the department details.
        /// </summary>
        public string department_id { get; set; }

        /// <summary>
        /// Gets or sets the name of the department.
        /// </summary>
        public string department_name { get; set; }

        /// <summary>
        /// Gets or sets the productMerchantAttributes for ProductMerchantAttributes.
        /// </summary>
        public List<XenoOrderMerchantAttributesDTO> productMerchantAttributes
        {
            // Returns the backing list, which starts empty. Callers adding attributes here modify
            // this product directly.
            get
            {
                return this.ProductMerchantAttributes;
            }

            // Keeps the caller's list reference, so later changes to that list show up here. Null
            // is stored and returned as is.
            set
            {
                this.ProductMerchantAttributes = value;
            }
        }
            

        #region Private Members

        /// <summary>
        /// The Class
        /// </summary>
        private List<XenoOrderMerchantAttributesDTO> ProductMerchantAttributes = new List<XenoOrderMerchantAttributesDTO>();
            
        #endregion Private Members
    }
}
