namespace TalraVia.DTO.Xeno
{
    /// <summary>
    /// The customer block of a v2 loyalty order (order_data.customer). The lowercase, snake_case
    /// names are the wire field names, so they keep this spelling.
    /// </summary>
    public class V2XenoOrderCustomerDTO
    {
        public string country_code { get; set; }

        public string external_customer_id { get; set; }

        public string phone_number { get; set; }

        public string email_id { get; set; }

        public string name { get; set; }

        public string gender { get; set; }

        public string country { get; set; }

        public string city { get; set; }

        public string state { get; set; }

        public string pincode { get; set; }

        public string birthday { get; set; }

        public string nationality { get; set; }

        public string language { get; set; }
    }
}
