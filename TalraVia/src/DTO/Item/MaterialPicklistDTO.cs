/*
 * Holds one picklist entry as an integer Id with a Code and Name; the properties store values
 * unchanged, and unset strings stay null.
 */
namespace TalraVia.DTO.Item
{
    public class MaterialPicklistDTO
    {
        private int id;
        private string code;
        private string name;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

    }
}
