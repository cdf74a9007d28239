/*
 * Holds one store entry for a pick list as an id, a code and a name, each behind a plain get/set
 * property.
 */
namespace TalraVia.DTO.Store
{
    /// <summary>
    /// This class declares no base class, so unlike the report rows it carries only these three
    /// values.
    /// </summary>
    public class StorePicklistDTO 
    {
        private int id;
        private string code;
        private string name;

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
