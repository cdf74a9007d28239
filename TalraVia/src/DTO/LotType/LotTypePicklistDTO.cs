/*
 * Pairs an id with a name in a mutable struct; each copy carries both values, and the default
 * instance has Id 0 and Name null.
 */
namespace TalraVia.DTO.LotType
{
    public struct LotTypePicklistDTO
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
