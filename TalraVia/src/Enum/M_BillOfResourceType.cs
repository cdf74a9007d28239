namespace TalraVia.Enum
{
    /// <summary>
    /// Kind of a bill-of-resource line (MBILLOFRESOURCE type). Operation (0) is the routing line
    /// matched on its item; types 1 and 2 are saved without versions, Specification among them.
    /// </summary>
    public enum M_BillOfResourceType
    {
        Operation = 0,
        Specification = 1,
        Cutting = 3,
        WorkCenter = 4,
        AssetActivity = 5,
        Activity = 6
    }
}
