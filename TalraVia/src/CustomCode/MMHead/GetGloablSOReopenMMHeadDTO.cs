/*
 * Plain data holder for a reason id, remarks, modifying user and update time.
 */
namespace TalraVia.CustomCode.MMHead 
{
    public class GetGloablSOReopenMMHeadDTO
    {
		public int reason_id;
		public string remarks;
		public int modified_by ;
        public string updated_at ;
    }
}
