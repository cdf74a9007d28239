/*
 * Holds an id and a success value, both as strings, so success is compared as text.
 */
namespace TalraVia.DTO.SalesForce
{
    public class SalesForceResponseDTO
    {
        public string id { get; set; }
        public string success { get; set; }
    }
}
