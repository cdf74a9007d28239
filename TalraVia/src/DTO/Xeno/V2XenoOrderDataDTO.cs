/*
 * Wraps a single order under the order_data property, which starts null.
 */
namespace TalraVia.DTO.Xeno
{
    public class V2XenoOrderDataDTO
    {
        public V2XenoOrderDTO order_data { get; set; }
    }
}
