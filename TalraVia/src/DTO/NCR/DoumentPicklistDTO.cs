/*
 * Holds an integer Id and a string Name as a plain pair, with no checks on either value.
 */
namespace TalraVia.DTO.NCR
{
	public class DoumentPicklistDTO
	{
        private int id;
        private string name;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
