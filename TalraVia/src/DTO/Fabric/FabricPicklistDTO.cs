/*
 * A value type pairing an id with a name, so assigning or passing it copies both fields; its
 * default instance has id 0 and a null name.
 */
namespace TalraVia.DTO.Fabric
{
    public struct FabricPicklistDTO
    {
        private int fabricpicklistid;
        private string fabricpicklistname;
        


        public int FabricPicklistId
        {
            get { return fabricpicklistid; }
            set { fabricpicklistid = value; }
        }
        public string FabricPicklistName
        {
            get { return fabricpicklistname; }
            set { fabricpicklistname = value; }
        }
    }
}
