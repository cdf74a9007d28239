/*
 * Groups four values for one item in a routing: an item id, a process id, a routing detail id and
 * a version. Each is a plain get/set over its own field with no checks. Unset ids read 0.
 */
namespace TalraVia.DTO.BIllOfResource
{
    public class BillOfResourceCustomDTO
    {
        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private int processid;

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private int routingdetailid;

        public int RoutingDetailId
        {
            get { return routingdetailid; }
            set { routingdetailid = value; }
        }

        /// <summary>
        /// The version is a short, so it tops out at 32767. An int from a data source must be
        /// narrowed with an explicit cast before it can be assigned.
        /// </summary>
        private short version;

        public short Version
        {
            get { return version; }
            set { version = value; }
        }
    }
}
