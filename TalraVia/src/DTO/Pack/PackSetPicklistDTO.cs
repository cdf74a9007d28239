/*
 * Holds an id, code and name. Unlike the struct-based picklist types beside it, this is a class,
 * so assignment shares one object rather than copying its values.
 */
namespace TalraVia.DTO.Pack
{
    public class PackSetPicklistDTO
    {
        private int id;
        private string code;
        private string name;

        public int Id
        {
            set { id = value; }
            get { return id; }
        }

        public string Code
        {
            set { code = value; }
            get { return code; }
        }

        public string Name
        {
            set { name = value; }
            get { return name; }
        }
    }
}
