namespace TalraVia.Enum
{
    /// <summary>
    /// Nature of a resource type (MRESOURCETYPE.RESOURCENATURE), as the production registers
    /// name it: 0 machine, 1 employee, 2 others (tools), 3 asset.
    /// </summary>
    public enum M_RCTResourceNature
    {
        Machine = 0,
        Employee = 1,
        Tools = 2,
        Asset = 3
    }
}
