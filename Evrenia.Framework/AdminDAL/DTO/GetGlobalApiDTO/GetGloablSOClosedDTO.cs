namespace Evrenia.AdminDAL.DTO.GetGlobalApiDTO
{
    /// <summary>
    /// Body posted to the global service to close a service-order role.
    /// </summary>
    public class GetGloablSOClosedDTO
    {
        public int reason_id;
        public string remarks;
        public int modified_by;
        public string updated_at;
    }
}
