namespace TalraVia.DTO.Xeno
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Represents an order from Xeno sytem.
    /// </summary>
    public class XenoOrderDTO
    {

        /// <summary>
        /// Gets or sets the code for number.
        /// </summary>
        public string number { get; set; }

        /// <summary>
        /// Gets or sets the code for name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Gets or sets the code for gender.
        /// </summary>
        public string gender { get; set; }

        /// <summary>
        /// Gets or sets the string.
        /// </summary>
        public string country { get; set; }

        /// <summary>
        /// Gets or sets the code for city.
        /// </summary>
        public string city { get; set; }

        /// <summary>
        /// Gets or sets the code for state.
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// Gets or sets the code for nationality.
        /// </summary>
        public string nationality { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public string language { get; set; }

        /// <summary>
        /// Gets or sets the code for Currency_Code.
        /// </summary>
        public string currency_code { get; set; }

        /// <summary>
        /// Gets or sets the code for amount.
        /// </summary>
        public string amount { get; set; }

        /// <summary>
        /// Gets or sets the bill_number for Bill_Number.
        /// </summary>
        public string bill_number { get; set; }

        /// <summary>
        /// Gets or sets the code for birthday.
        /// </summary>
        public string birthday { get; set; }

        /// <summary>
        /// Gets or sets the anniversary.
        /// </summary>
        public string anniversary { get; set; }

        /// <summary>
        /// Gets or sets the order_date for Order_Date.
        /// </summary>
        public string order_date { get; set; }

        /// <summary>
        /// Gets or sets the code for order_time.
        /// </summary>
        public string order_time { get; set; }

        /// <summary>
        /// Gets or sets the order_datetime for Order_DateTime.
        /// </summary>
        public string order_datetime { get; set; }

        /// <summary>
        /// Gets or sets the email_id for EMail.
        /// </summary>
        public string email_id { get; set; }

        /// <summary>
        /// Gets or sets the code for Discount.
        /// </summary>
        public string discount { get; set; }

        /// <summary>
        /// Gets or sets the coupon_code for Coupon_Code.
        /// </summary>
        public string coupon_code { get; set; }

        /// <summary>
        /// Gets or sets the code for adminId.
        /// </summary>
        public string admin_id { get; set; }

        /// <summary>
        /// Gets or sets the code for storeId.
        /// </summary>
        public string store_id { get; set; }

        /// <summary>
        /// Gets or sets the code for department.
        /// </summary>
        public string department { get; set; }

        /// <summary>
        /// Gets or sets the string.
        /// </summary>
        public string channel { get; set; }

        /// <summary>
        /// Gets or sets the entryPoint for EntryPoint.
        /// </summary>
        public string entryPoint { get; set; }

        /// <summary>
        /// Gets or sets the payment_modes for Payment_Modes.
        /// </summary>
        public List<XenoPaymentModeDTO> payment_modes
        {
            // Gives out the live payment list, which a new order starts with as an empty list, not
            // null.
            get
            {
                return this.Payment_Modes;
            }

            // Replaces the reference without copying. After a null assignment the getter returns
            // null, so code that sums or loops over payments must check for it.
            set
            {
                this.Payment_Modes = value;
            }
        }
            
        /// <summary>
        /// Gets or sets the order_merchant_attributes for Order_Merchant_Attributes.
        /// </summary>
        public List<XenoOrderMerchantAttributesDTO> order_merchant_attributes
        {
            // Returns the backing attribute list, which starts empty. Entries added through the
            // getter are kept on this order.
            get
            {
                return this.Order_Merchant_Attributes;
            }

            // Stores the given list reference unchanged, so the caller and this order share one
            // list. Null is accepted and returned.
            set
            {
                this.Order_Merchant_Attributes = value;
            }
        }
            
        /// <summary>
        /// Gets or sets the product for Product.
        /// </summary>
        public List<XenoOrderProductDTO> product
        {
            // Returns the live product list, which starts empty. Each product carries its own
            // attribute lists, which also start empty.
            get
            {
                return this.Product;
            }

            // Takes the caller's list as is, with no copy and no null check. A null here leaves
            // the order with no list rather than an empty one.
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
        private List<XenoOrderMerchantAttributesDTO> Order_Merchant_Attributes = new List<XenoOrderMerchantAttributesDTO>();
            
        /// <summary>
        /// The Class
        /// </summary>
        private List<XenoOrderProductDTO> Product = new List<XenoOrderProductDTO>();
            
        #endregion Private Members
    }
}
