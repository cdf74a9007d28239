namespace TalraVia.Enum
{
    /// <summary>
    /// Kind of an indent material line (TINDENTMATERIAL.MATERIALTYPE), as the registers name it.
    /// </summary>
    public enum RmOrFgTypes
    {
        RawMaterial = 0
    }
}
