/*
 * Holds an id, code and name as a struct, so assigning or passing it copies the value and its
 * default has Id 0 and null Code and Name. Changing a copy taken from a collection leaves the
 * stored element unchanged.
 */
namespace TalraVia.DTO.MasterSchedule
{
    public struct MasterSchedulePicklistDTO
    {
        int id;
        string code;
        string name;

        public int Id { get { return this.id; } set { this.id = value; } }

        public string Code { get { return this.code; } set { this.code = value; } }

        public string Name { get { return this.name; } set { this.name = value; } }

    }
}
