namespace Evrenia.AdminDAL.DTO.GetGlobalApiDTO
{
    /// <summary>
    /// Body posted to the global service to put a service-order role on hold.
    /// </summary>
    public class GetGloablSOHoldDTO
    {
        public int reason_id;
        public int modified_by;
        public string updated_at;
    }
}
