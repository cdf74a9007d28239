/*
 * Describes one order: the customer, bill numbers and dates, amounts, channel and store, plus
 * lists of payment modes, merchant attributes, products and customer custom attributes. Amounts
 * and dates are strings, so no parsing or arithmetic happens here, and their format is whatever
 * the caller writes.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Xeno
{
    public class V2XenoOrderDTO
    {
        /// <summary>
        /// Unlike the list properties, the customer starts null and must be assigned before it is
        /// read through.
        /// </summary>
        private V2XenoOrderCustomerDTO Customer;
        public V2XenoOrderCustomerDTO customer
        {
            get { return Customer; }
            set { Customer = value; }
        }

        public string referralCode { get; set; }

        public string currency_code { get; set; }

        /// <summary>
        /// amount, gross_amount, net_amount and tax_amount are independent strings; nothing checks
        /// that they add up.
        /// </summary>
        public string amount { get; set; }

        public string gross_amount { get; set; }

        public string net_amount { get; set; }

        public string tax_amount { get; set; }

        public string order_type { get; set; }

        public string bill_number { get; set; }

        public string reference_bill_number { get; set; }

        public string order_datetime { get; set; }

        public string order_date { get; set; }

        public string order_time { get; set; }

        public string discount { get; set; }

        public string coupon_code { get; set; }


        /// <summary>
        /// Each list is created empty when the object is built, so callers can Add straight away;
        /// assigning null through the setter replaces the list with null.
        /// </summary>
        private List<XenoPaymentModeDTO> Payment_Modes = new List<XenoPaymentModeDTO>();
        public List<XenoPaymentModeDTO> payment_modes
        {
            get { return Payment_Modes; }
            set { Payment_Modes = value; }
        }

        public string store_id { get; set; }

        public string channel { get; set; }

        public string entryPoint {get;set;}


        private List<XenoOrderMerchantAttributesDTO> Order_Merchant_Attributes = new List<XenoOrderMerchantAttributesDTO>();
        public List<XenoOrderMerchantAttributesDTO> order_merchant_attributes
        {
            get { return Order_Merchant_Attributes; }
            set { Order_Merchant_Attributes = value; }
        }


        private List<V2XenoOrderProductDTO> Products = new List<V2XenoOrderProductDTO>();
        public List<V2XenoOrderProductDTO> products
        {
            get { return Products; }
            set { Products = value; }
        }

        private List<V2XenoOrderCustomerCustomAttributesDTO> Customer_Custom_Attributes = new List<V2XenoOrderCustomerCustomAttributesDTO>();
        public List<V2XenoOrderCustomerCustomAttributesDTO> customer_custom_attributes
        {
            get { return Customer_Custom_Attributes; }
            set { Customer_Custom_Attributes = value; }
        }

    }
}
