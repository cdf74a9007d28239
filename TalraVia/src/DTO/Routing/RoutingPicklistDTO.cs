/*
 * Holds an Id, Code and Name triple as a value type, with plain pass-through properties.
 */
namespace TalraVia.DTO.Routing
{
    /// <summary>
    /// As a struct it is copied on assignment, so changing a copy read from a list leaves the
    /// stored element as it was. default(RoutingPicklistDTO) has Id 0 and null strings.
    /// </summary>
    public struct RoutingPicklistDTO
    {
        #region Private Variables
        private int id;
        private string code;
        private string name;
        #endregion

        #region Public Variables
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
        #endregion
    }
}
