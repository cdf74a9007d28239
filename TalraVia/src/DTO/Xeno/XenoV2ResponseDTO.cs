/*
 * Two plain data classes shape a response: a success flag and message, plus a nested data object
 * holding numeric event and merchant ids and string bill, phone, date and status fields.
 */
namespace TalraVia.DTO.Xeno
{
    /// <summary>
    /// Represents the response from the Xeno system.
    /// </summary>
    public class XenoV2ResponseDTO
    {

        /// <summary>
        /// Properties.
        /// </summary>
        public bool success { get; set; }
        
        public string message { get; set; }

        /// <summary>
        /// No default is set, so this stays null until assigned.
        /// </summary>
        public XenoV2Data data { get; set; }
            
    }

    public class XenoV2Data
    {

        public int event_id { get; set; }

        public int merchant_id { get; set; }
  
        public string bill_no { get; set; }
    
        public string phone { get; set; }
    
        /// <summary>
        /// Kept as text with no parsing here.
        /// </summary>
        public string order_date { get; set; }

        public string txn_status { get; set; }

    }

}
