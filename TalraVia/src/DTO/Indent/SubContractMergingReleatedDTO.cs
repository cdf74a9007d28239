/*
 * Holds three plain ints: a routing step's serial number, a combined indent id and a generated
 * allocation id.
 */
namespace TalraVia.DTO.Indent
{
    public class SubContractMergingReleatedDTO
    {
        private int routingdetailslno;
        private int combineindentid;
        /// <summary>
        /// Each property is a pass-through to its own field, and every value defaults to 0 when
        /// unset.
        /// </summary>
        private int generatedallocationid;

        public int RoutingDetailSlNo { get { return routingdetailslno; } set { routingdetailslno = value; } }
        public int CombineIndentId { get { return combineindentid; } set { combineindentid = value; } }
        public int GeneratedAllocationId { get { return generatedallocationid; } set { generatedallocationid = value; } }

    }
}
