/*
 * Holds three order-customer address strings: street, province and additional street.
 */
namespace TalraVia.DTO.Xeno
{
    public class V2XenoOrderCustomerCustomAttributesDTO
    {
        public string street { get; set; }

        public string province { get; set; }

        public string additional_street { get; set; }

    }
}
