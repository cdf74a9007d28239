namespace TalraVia.DTO.Xeno
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Represents an order from Xeno sytem.
    /// </summary>
    public class XenoOrderProductDTO
    {
    
        /// <summary>
        /// Gets or sets the code for SubCategoryId.
        /// </summary>
        public string subcategory_id { get; set; }
    
        /// <summary>
        /// Gets or sets the code for SubCategoryName.
        /// </summary>
        public string subcategory_name { get; set; }
    
        /// <summary>
        /// Gets or sets the code for CategoryName.
        /// </summary>
        public string category_name { get; set; }
    
        /// <summary>
        /// Gets or sets the code for CategoryId.
        /// </summary>
        public string category_id { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProductId.
        /// </summary>
        public string product_id { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProductName.
        /// </summary>
        public string product_name { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProductQuantity.
        /// </summary>
        public string product_quantity { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProductAmount.
        /// </summary>
        public string product_amount { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProductDiscount.
        /// </summary>
        public double product_discount { get; set; }
    
        /// <summary>
        /// Gets or sets the code for DepartmentId.
        /// </summary>
        public string department_id { get; set; }
    
        /// <summary>
        /// Gets or sets the code for DepartmentName.
        /// </summary>
        public string department_name { get; set; }
    
        /// <summary>
        /// Gets or sets the lineItemAttributes for Line_ItemAttributes.
        /// </summary>
        public List<XenoOrderMerchantAttributesDTO> lineItemAttributes
        {
            // Returns the backing list of line item attributes, which starts empty for each new
            // product.
            get
            {
                return this.LineItemAttributes;
            }

            // Keeps the given reference, so the caller's list and this product share one list.
            // Null passes through to the getter.
            set
            {
                this.LineItemAttributes = value;
            }
        }
            
        /// <summary>
        /// Gets or sets the productMerchantAttributes for ProductMerchantAttributes.
        /// </summary>
        public List<XenoOrderMerchantAttributesDTO> productMerchantAttributes
        {
            // Returns the backing list of product attributes. It is kept apart from the line item
            // attributes and also starts empty.
            get
            {
                return this.ProductMerchantAttributes;
            }

            // Stores the reference unchanged. Assigning null makes the getter return null instead
            // of an empty list.
            set
            {
                this.ProductMerchantAttributes = value;
            }
        }

        #region Private Members

        /// <summary>
        /// The Class
        /// </summary>
        private List<XenoOrderMerchantAttributesDTO> LineItemAttributes = new List<XenoOrderMerchantAttributesDTO>();
            
        /// <summary>
        /// The Class
        /// </summary>
        private List<XenoOrderMerchantAttributesDTO> ProductMerchantAttributes = new List<XenoOrderMerchantAttributesDTO>();
            
        #endregion Private Members
    }
}
