/*
 * Passes an item category's id, code and name through unchanged: each getter returns exactly what
 * its setter last stored.
 */
namespace TalraVia.DTO.ItemCategory
{
    /// <summary>
    /// Id, code and name of an item category, for filling selection lists.
    /// </summary>
    public class ItemCategoryPicklistDTO
    {
        /// <summary>
        /// Defaults to 0, so an unfilled entry shows id 0 rather than failing.
        /// </summary>
        private int id;
        /// <summary>
        /// Null until assigned; callers that display code or name must handle null.
        /// </summary>
        private string code;
        private string name;

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
