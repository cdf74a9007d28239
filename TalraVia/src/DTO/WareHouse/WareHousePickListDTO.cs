/*
 * Holds an id, code and name triple as a small mutable value type with plain get/set properties.
 */
namespace TalraVia.DTO.WareHouse
{
    /// <summary>
    /// As a struct it is copied on assignment and when passed by value, so changing a copy leaves
    /// the original unchanged. A default instance has Id 0 and null Code and Name.
    /// </summary>
    public struct WareHousePickListDTO
    {
        private int id;
        private string code;
        private string name;

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public string Code
        {
            get
            {
                return code;
            }

            set
            {
                code = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }
    }
}
