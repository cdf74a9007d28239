namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// Represents the WSCustomerCityCheck.
    /// </summary>
    public class WSCustomerCityCheckDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for CityCode.
        /// </summary>
        public string CityCode { get; set; }
    
        #endregion Public Properties 
    }
}
