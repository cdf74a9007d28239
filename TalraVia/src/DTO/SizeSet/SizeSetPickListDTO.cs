/*
 * A minimal size set entry for pick lists that holds only an id, code and name. As a struct it is
 * copied on assignment.
 */
namespace TalraVia.DTO.SizeSet
{
    public struct SizeSetPickListDTO
    {
        int id;
        string code;
        string name;
        
        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }        
    }
}
