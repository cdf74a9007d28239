/*
 * Holds one code and value pair of strings; both read null until set.
 */
namespace TalraVia.DTO.Item
{
    public class ItemWithDynamicAddonFieldDTO
    {
        private string fieldcode;
        private string fieldvalue;
        public string FieldCode { get => fieldcode; set => fieldcode = value; }
        public string FieldValue { get => fieldvalue; set => fieldvalue = value; }
    }
}
