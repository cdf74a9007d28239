namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Status of a material document (TMMHEAD.STATUS, MMHeadDTO.MMHeadStatus): a new document
    /// becomes verified (1); the registers count status 2 as cancelled.
    /// </summary>
    public enum MMHeadStatusDTO
    {
        Verified = 1,
        Cancelled = 2
    }
}
