namespace Evrenia.CostingDAL.Poco
{
    /// <summary>
    /// What a resource type is (ResourceType.ResourceNature, MRESOURCETYPE.RESOURCENATURE).
    /// </summary>
    public enum ResourceNature : byte
    {
        Machine = 0,
        Employee = 1,
        Others = 2
    }
}
