/*
 * A value type holding the id, code and name of a process type. Copies are independent, and
 * default(ProcessTypePicklistDTO) gives id 0 and null strings.
 */
namespace TalraVia.DTO.Process
{
    public struct ProcessTypePicklistDTO
    {
        private int id;
        private string code;
        private string name;

        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
    }
}
