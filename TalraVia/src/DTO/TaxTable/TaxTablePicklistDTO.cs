/*
 * Id, code and name triple used to list tax tables. The struct's default value has Id 0 and null
 * Code and Name, and assigning it copies all three fields.
 */
namespace TalraVia.DTO.TaxTable
{
    public struct TaxTablePicklistDTO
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
