namespace Evrenia.AdminDAL.DTO.GetGlobalApiDTO
{
    /// <summary>
    /// A lead of a lead request marked fulfilled.
    /// </summary>
    public class GetGloablLeadSOFullfilledLead
    {
        public int id;
        public int reason_id;
        public string remark;
    }
}
