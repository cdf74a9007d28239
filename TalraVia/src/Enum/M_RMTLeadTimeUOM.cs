namespace TalraVia.Enum
{
    /// <summary>
    /// Unit of a routing step's manufacturing lead time (LEADTIMEUOM), the same codes as the
    /// framework's time units.
    /// </summary>
    public enum M_RMTLeadTimeUOM
    {
        Seconds = 0,
        Minutes = 1,
        Hours = 2,
        Days = 3,
        Weeks = 4
    }
}
