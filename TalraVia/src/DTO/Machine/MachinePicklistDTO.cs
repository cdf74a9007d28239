/*
 * Holds an id, code and name as a mutable struct, so each copy, including one read from a list, is
 * separate; changing a copy's Name leaves the stored element unchanged.
 */
namespace TalraVia.DTO.Machine
{
    public struct MachinePicklistDTO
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
