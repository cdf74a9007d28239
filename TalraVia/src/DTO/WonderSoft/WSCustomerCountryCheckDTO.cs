namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// Represents the WSCustomerCountryCheck.
    /// </summary>
    public class WSCustomerCountryCheckDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for CountryCode.
        /// </summary>
        public string CountryCode { get; set; }
    
        #endregion Public Properties 
    }
}
