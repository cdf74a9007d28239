/*
 * Id, code and name triple used to list targets. As a struct it is copied on assignment, and its
 * default value has Id 0 and null Code and Name.
 */
namespace TalraVia.DTO.Target
{
    public struct TargetPicklistDTO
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
