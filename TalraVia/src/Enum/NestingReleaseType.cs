namespace TalraVia.Enum
{
    /// <summary>
    /// Release status of a work order line (TINDENTDETAIL.RELEASESTATUS), as the registers name it.
    /// </summary>
    public enum NestingReleaseType
    {
        Planned = 0,
        FirmPlanned = 1,
        ReadyToRelease = 2,
        Released = 3,
        Completed = 4,
        Closed = 5,
        Processing = 6,
        Settlement = 7
    }
}
