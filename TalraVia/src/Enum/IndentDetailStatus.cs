namespace TalraVia.Enum
{
    /// <summary>
    /// Release status of an indent detail line (TINDENTDETAIL.RELEASESTATUS), as the registers
    /// name it. NearToInProcess is the status a line gets once its resources are planned.
    /// </summary>
    public enum IndentDetailStatus
    {
        Planned = 0,
        FirmPlanned = 1,
        ReadyToRelease = 2,
        NearToInProcess = ReadyToRelease,
        Released = 3,
        Completed = 4,
        Closed = 5,
        Processing = 6,
        Settlement = 7
    }
}
