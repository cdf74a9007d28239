/*
 * Describes one incoming product line with the same fields as V2XenoOrderProductDTO, except
 * product_amount and line_item_attributes.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Xeno
{
    public class V2XenoOrderProductInputDTO
    {
        public string subcategory_id { get; set; }

        public string subcategory_name { get; set; }

        public string category_name { get; set; }

        public string category_id { get; set; }



        public string product_id { get; set; }



        public string product_name { get; set; }

        /// <summary>
        /// Quantity and amounts are kept as strings and are not parsed here; product_discount is a
        /// double that defaults to 0.
        /// </summary>
        public string product_quantity { get; set; }



        public string product_net_amount { get; set; }

        public string product_gross_amount { get; set; }

        public string product_tax_amount { get; set; }

        public double product_discount { get; set; }


        public string department_id { get; set; }


        public string department_name { get; set; }


        public string product_line_item_id { get; set; }


        public string product_serial_number { get; set; }


        public string delivery_type { get; set; }


        /// <summary>
        /// The list starts empty, so callers can add attributes without creating it first;
        /// assigning null replaces it.
        /// </summary>
        private List<XenoOrderMerchantAttributesDTO> ProductMerchantAttributes = new List<XenoOrderMerchantAttributesDTO>();
        public List<XenoOrderMerchantAttributesDTO> product_merchant_attributes
        {
            get { return ProductMerchantAttributes; }
            set { ProductMerchantAttributes = value; }
        }

    }
}
