/*
 * Holds an id and a name for one excise pick-list entry; being a struct, it is copied on
 * assignment, and its Name is null until set.
 */
namespace TalraVia.DTO.Excise
{
    public struct ExcisePicklistDTO
    {
        int id;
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
