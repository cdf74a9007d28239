namespace Evrenia.AdminDAL.DTO.GetGlobalApiDTO
{
    /// <summary>
    /// Body posted to the global service to mark a service-order role fulfilled.
    /// </summary>
    public class GetGloablSOFullfilledDTO
    {
        public int reason_id;
        public int modified_by;
        public string updated_at;
    }
}
