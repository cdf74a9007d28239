namespace TalraVia.DTO.InspectionArea
{
    /// <summary>
    /// Id and area of an inspection area, for filling selection lists.
    /// </summary>
    public class InspectionAreaPicklistDTO
    {
        #region Members
        private int id;
        private string area;
        #endregion

        #region Properties

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Area
        {
            get { return area; }
            set { area = value; }
        }
        #endregion
    }
}
