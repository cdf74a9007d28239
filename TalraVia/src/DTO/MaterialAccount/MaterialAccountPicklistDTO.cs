/*
 * Holds an id, code and name in a mutable struct with the same shape and property names as
 * MachinePicklistDTO, but the two are distinct types, so one cannot be assigned to the other
 * without copying each property.
 */
namespace TalraVia.DTO.MaterialAccount
{
    public struct MaterialAccountPicklistDTO
    {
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
