namespace TalraVia.Enum
{
    /// <summary>
    /// Nature of an indent or work order (TINDENT.NATURE), as the registers name it.
    /// </summary>
    public enum IndentNature
    {
        Planning = 0,
        InHouseProduction = 1,
        JobWork = 2,
        JobOrder = 3
    }
}
