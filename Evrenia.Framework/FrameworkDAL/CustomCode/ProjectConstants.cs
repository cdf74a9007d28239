namespace Evrenia.FrameworkDAL.CustomCode
{
    /// <summary>
    /// Values shared by the documents of the project.
    /// </summary>
    public static class ProjectConstants
    {
        /// <summary>
        /// Document status (STATUS): Cancle marks the stored copy of an amended document (3,
        /// "Amended" in the status lists).
        /// </summary>
        public enum Status
        {
            Cancle = 3
        }
    }
}
