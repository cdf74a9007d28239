/*
 * Holds token fields as strings, so issued_at and the rest are stored unparsed, exactly as
 * assigned.
 */
namespace TalraVia.DTO.SalesForce
{
    public class SalesForceTokenDTO
    {
        public string access_token { get; set; }
        public string instance_url { get; set; }
        public string id { get; set; }
        public string token_type { get; set; }
        public string issued_at { get; set; }
        public string signature { get; set; }
    }
}
