using System.Collections.Generic;

namespace Evrenia.AdminDAL.DTO.GetGlobalApiDTO
{
    /// <summary>
    /// Body posted to the global service to put a lead request on hold.
    /// </summary>
    public class GetGloablLeadHoldDTO
    {
        public List<GetGloablLeadSOHoldLead> leads;
        public int modified_by;
        public string updated_at;
    }
}
