/*
 * Wraps a single picklist line id, stored as an int that starts at 0 until assigned.
 */
namespace TalraVia.DTO.BOM
{
    public class BOMDetailPicklistDTO
    {
        int bomdetailpicklistlineid;
        public int BOMDetailPicklistLineId
        {
            get { return bomdetailpicklistlineid; }
            set { bomdetailpicklistlineid = value; }
        }
    }
}
