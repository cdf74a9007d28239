namespace TalraVia.DTO.AllocationAdjust
{
    /// <summary>
    /// AllocationAdjustDTO.AllocationAdjustAdjustType: a Normal adjust adds a Status row; the other
    /// updates or deletes an alloted allocation through an AllocatedBy row.
    /// </summary>
    public enum AllocationAdjustAdjustTypeEnum
    {
        Normal = 0,
        AlottedAllocationUpdateOrDelete = 1
    }
}
