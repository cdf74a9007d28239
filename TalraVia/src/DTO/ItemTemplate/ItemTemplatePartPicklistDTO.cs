namespace TalraVia.DTO.ItemTemplate
{
    /// <summary>
    /// Id, code and name of an item template part, for filling selection lists.
    /// </summary>
    public class ItemTemplatePartPicklistDTO
    {
        #region Members
        private int id;
        private string code;
        private string name;
        #endregion

        #region Properties

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion
    }
}
