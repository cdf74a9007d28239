namespace TalraVia.DTO.Scheme
{
    /// <summary>
    /// A struct holding an Id, Code and Name; copies are independent, so setting Name on a copy
    /// leaves the original unchanged, and default(SchemePicklistDTO) has Id 0 and null strings.
    /// </summary>
    public struct SchemePicklistDTO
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
