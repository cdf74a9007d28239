namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Object: Table [IV_DISTRIBUTIONSALESMODELNUMBER] (DTO Class Database Access Layer)
    /// </summary>
    public class MMMaxDTO
    {
        /// <summary>
        /// The parameterless constructor lets callers create the object and then set EntryNo
        /// separately.
        /// </summary>
        public MMMaxDTO()
        { }

        #region DTO Members
        /// <summary>
        /// Reads 0 until assigned, so an unset instance cannot be told apart from a real entry
        /// number of zero.
        /// </summary>
        private int entryno;
        #endregion
        #region DTO Properties
        public int EntryNo
        {
            get { return entryno; }
            set { entryno = value; }
        }
        #endregion
    }
}
