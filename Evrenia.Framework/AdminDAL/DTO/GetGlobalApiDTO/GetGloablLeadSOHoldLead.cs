namespace Evrenia.AdminDAL.DTO.GetGlobalApiDTO
{
    /// <summary>
    /// A lead of a lead request put on hold.
    /// </summary>
    public class GetGloablLeadSOHoldLead
    {
        public int id;
        public int reason_id;
        public string remark;
    }
}
