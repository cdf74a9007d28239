/*
 * Describes a customer record: contact number, e-mail, name, location, channel and store, personal
 * dates, language and a single address string. It also has a list of extra attributes, which
 * starts empty while every other member starts null.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Xeno
{
    public class XenoCustomerDTO
    {
        public string number { get; set; }


        public string country { get; set; }


        public string city { get; set; }

        public string state { get; set; }

        public string entryPoint { get; set; }


        public string email_id { get; set; }


        public string name { get; set; }


        public string gender { get; set; }


        public string channel { get; set; }


        public string store_id { get; set; }


        public string admin_id { get; set; }


        /// <summary>
        /// birthday and anniversary are plain strings, so no date format is enforced.
        /// </summary>
        public string birthday { get; set; }


        public string anniversary { get; set; }


        public string nationality { get; set; }


        public string language { get; set; }


        public string pincode { get; set; }


        /// <summary>
        /// address is one string, unlike the four separate lines of CustomerAccountDTO.
        /// </summary>
        public string address { get; set; }


        public string photo_url { get; set; }

        private List<XenoCustomerAttributesDTO> CUSTOMER_CUSTOM_ATTRIBUTES = new List<XenoCustomerAttributesDTO>();
        public List<XenoCustomerAttributesDTO> customer_custom_attributes
        {
            get { return CUSTOMER_CUSTOM_ATTRIBUTES; }
            set { CUSTOMER_CUSTOM_ATTRIBUTES = value; }
        }
    }
}
