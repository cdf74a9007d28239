/*
 * Holds three extra customer values: a salutation, an alternate number and a district name.
 */
namespace TalraVia.DTO.Xeno
{
    public class XenoCustomerAttributesDTO
    {
        public string salutation { get; set; }


        public string alternate_number { get; set; }


        public string districtname { get; set; }
    }
}
