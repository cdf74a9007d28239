using TalraVia.DTO.Xeno;


namespace TalraVia.DTO.Xeno
{
    /// <summary>
    /// A wrapper that places the customer under the customer_data key. Its type comes from the
    /// imported Nornetra namespace.
    /// </summary>
    public class XenoCustomerDataDTO
    {
        public XenoDataDTO customer_data { get; set; }
    }
}
