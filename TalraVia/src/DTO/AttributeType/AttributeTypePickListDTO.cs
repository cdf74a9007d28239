/*
 * Carries an id, code and name for an attribute type pick list; the id starts at 0 and both
 * strings at null.
 */
namespace TalraVia.DTO.AttributeType
{
    public class AttributeTypePickListDTO
    {
        private int id;
        private string code;
        private string name;

        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }        
    }
}
