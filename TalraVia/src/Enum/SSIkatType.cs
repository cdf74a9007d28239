namespace TalraVia.Enum
{
    /// <summary>
    /// Dyeing kind of a fabric construction row (SSIkatType): SS adds SS wastage, Ikat adds Ikat
    /// wastage, any other value neither.
    /// </summary>
    public enum SSIkatType
    {
        SS = 1,
        Ikat = 2
    }
}
