namespace TalraVia.CustomCode.Indent
{
    /// <summary>
    /// Link type of an indent detail (TINDENTDETAIL.LINKTYPEID): the entity of the document the
    /// line comes from.
    /// </summary>
    public enum LinkTypes
    {
        /// <summary>
        /// No source document: the item is ordered directly (MMDetailId -1).
        /// </summary>
        None = -1899997952
    }
}
