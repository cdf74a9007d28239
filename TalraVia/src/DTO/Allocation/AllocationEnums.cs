namespace TalraVia.DTO.Allocation
{
    /// <summary>
    /// AllocationDTO.AllocationType: a Status row records a document's own quantity; an AllocatedBy
    /// row links it to the document it was allotted from.
    /// </summary>
    public enum AllocationTypeEnum
    {
        Status = 0, Material = Status,
        AllocatedBy = 1
    }

    /// <summary>
    /// AllocationDTO.AllocationNature: the direction of a Status row.
    /// </summary>
    public enum AllocationNatureEnum
    {
        Forward = 0, Allocation = Forward,
        Backward = 1, Availabilty = Backward
    }

    /// <summary>
    /// MMDetailDTO.ItemTolleranceType of an item with no tolerance.
    /// </summary>
    public enum ItemToleranceTypeEnum
    {
        None = 0
    }

    /// <summary>
    /// MMDetailDTO.ItemTolleranceType of a tolerance given in percent.
    /// </summary>
    public enum ToleranceTypeEnum
    {
        PERCENTAGE = 1
    }

    /// <summary>
    /// Object type ids written to allocation and stock position rows.
    /// </summary>
    public static class ObjectEntityEnum
    {
        public enum ObjectType
        {
            Indent = -1899997569
        }
    }
}
