/*
 * A struct, so each assignment copies it, unset strings are null, and setting Id through a List
 * indexer does not compile.
 */
namespace TalraVia.DTO.MeasureType
{
    public struct MeasureTypePicklistDTO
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
