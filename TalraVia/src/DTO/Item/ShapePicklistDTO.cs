/*
 * Holds the id, code and name of one shape for a pick list, with plain get and set access and no
 * checks.
 */
namespace TalraVia.DTO.Item
{
    public class ShapePicklistDTO
    {
        /// <summary>
        /// These fields have no initializers, so Code and Name read null until assigned, unlike
        /// classes here that start strings empty.
        /// </summary>
        int id;
        string code;
        string name;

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
