using System;

namespace Evrenia.AdminDAL.DTO.GetGlobalApiDTO
{
    /// <summary>
    /// One sales-order line closed in the ERP, with the ids
    /// the global service knows its lead, lead request, user and service-order role by (Z_GETMAP).
    /// </summary>
    public class GetGloablLeadSOClosedFlatDTO
    {
        public int LEADID { get; set; }
        public int LEADREQUESTID { get; set; }
        public int USERID { get; set; }
        public DateTime MODIFIEDON { get; set; }
        public int SOLREOLEID { get; set; }
        public string DETAILREMARKS { get; set; }
        public int REASONID { get; set; }
    }
}
