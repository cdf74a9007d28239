/*
 * A value-type triple of id, code and name. Being a struct, it is copied on assignment, and
 * default(BinTypePicklistDTO) has Id 0 with a null Code and Name.
 */
namespace TalraVia.DTO.BinType
{
    public struct BinTypePicklistDTO
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

    }
}
