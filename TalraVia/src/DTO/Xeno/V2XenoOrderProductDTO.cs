/*
 * Describes one product line of an order: category, subcategory and department ids and names,
 * product id and name, quantity and amounts, serial number, delivery type, and two attribute
 * lists.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Xeno
{
    public class V2XenoOrderProductDTO
    {

        public string subcategory_id { get; set; }

        public string subcategory_name { get; set; }

        public string category_name { get; set; }

        public string category_id { get; set; }
        public string product_id { get; set; }

        public string product_name { get; set; }

        /// <summary>
        /// Quantity and amounts are strings, while product_discount below is a double that defaults
        /// to 0, so the two kinds need different handling when they are filled.
        /// </summary>
        public string product_quantity { get; set; }

        public string product_amount { get; set; }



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
        /// Both attribute lists use XenoOrderMerchantAttributesDTO and start empty; they are
        /// separate lists, so adding to one leaves the other unchanged.
        /// </summary>
        private List<XenoOrderMerchantAttributesDTO> LineItemAttributes = new List<XenoOrderMerchantAttributesDTO>();
        public List<XenoOrderMerchantAttributesDTO> line_item_attributes
        {
            get { return LineItemAttributes; }
            set { LineItemAttributes = value; }
        }


        private List<XenoOrderMerchantAttributesDTO> ProductMerchantAttributes = new List<XenoOrderMerchantAttributesDTO>();
        public List<XenoOrderMerchantAttributesDTO> product_merchant_attributes
        {
            get { return ProductMerchantAttributes; }
            set { ProductMerchantAttributes = value; }
        }



    }
}
