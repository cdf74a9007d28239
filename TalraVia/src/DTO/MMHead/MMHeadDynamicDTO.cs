/*
 * Wraps a single string, Data, behind a plain get/set property with no parsing of its content.
 */
namespace TalraVia.DTO.MMHead
{
   public class MMHeadDynamicDTO
    {
        private string data;

        public string Data { get => data; set => data = value; }
    }
}
