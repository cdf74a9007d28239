using System.Collections.Generic;

namespace Evrenia.AdminDAL.DTO.GetGlobalApiDTO
{
    /// <summary>
    /// Body posted to the global service to mark a lead request fulfilled.
    /// </summary>
    public class GetGloablLeadFullfilledDTO
    {
        public List<GetGloablLeadSOFullfilledLead> leads;
        public int modified_by;
        public string updated_at;
    }
}
