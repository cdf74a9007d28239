/*
 * Carries one alias picklist row, an Id plus five display strings, as a struct with plain get/set
 * properties.
 */
namespace TalraVia.DTO.ItemAlias
{
    /// <summary>
    /// As a struct it is copied on assignment, so setting a property on a copy, such as one read
    /// out of a list, leaves the stored row unchanged. A default(ItemAliasPicklistDTO) has Id 0 and
    /// null strings.
    /// </summary>
    public struct ItemAliasPicklistDTO
    {
        #region Variables
        private int id;
        private string aliasitemname;
        private string aliasitemdescription;
        private string drawingno;
        private string cataloguenumber;
        private string groupname;
        #endregion
         public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string AliasItemName
        {
            get { return aliasitemname; }
            set { aliasitemname = value; }
        }
        public string AliasItemDescription
        {
            get { return aliasitemdescription; }
            set { aliasitemdescription = value; }
        }
        public string DrawingNo
        {
            get { return drawingno; }
            set { drawingno = value; }
        }
        public string CatalogueNumber
        {
            get { return cataloguenumber; }
            set { cataloguenumber = value; }
        }
        public string GroupName
        {
            get { return groupname; }
            set { groupname = value; }
        }
    }
}
