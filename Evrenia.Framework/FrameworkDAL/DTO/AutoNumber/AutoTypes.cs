namespace Evrenia.FrameworkDAL.DTO.AutoNumber
{
    /// <summary>
    /// Keys of the number series that IGenericLazyLoadingFrameDAL.GetNumber draws from (as the callers spell them).
    /// </summary>
    public static class AutoTypes
    {
        public const string ALLOCATION = "ALLOCATION";
    }
}
