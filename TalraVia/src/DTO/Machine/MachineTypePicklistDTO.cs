/*
 * Holds an id, code and name in a mutable struct whose property names carry the
 * MachineTypePicklist prefix, unlike the plain Id, Code and Name of the other picklist structs;
 * code that binds by property name has to use these longer names. A default instance has id 0 and
 * null text.
 */
namespace TalraVia.DTO.Machine
{
    public struct MachineTypePicklistDTO
    {
        int machinetypepicklistid;
        string machinetypepicklistcode;
        string machinetypepicklistname;

        public int MachineTypePicklistId
        {
            get
            {
                return machinetypepicklistid;
            }
            set
            {
                machinetypepicklistid = value;
            }
        }

        public string MachineTypePicklistCode
        {
            get
            {
                return machinetypepicklistcode;
            }
            set
            {
                machinetypepicklistcode = value;
            }
        }

        public string MachineTypePicklistName
        {
            get
            {
                return machinetypepicklistname;
            }
            set
            {
                machinetypepicklistname = value;
            }
        }
    }
}
