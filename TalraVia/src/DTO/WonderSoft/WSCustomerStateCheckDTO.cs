namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// Represents the WSCustomerStateCheck.
    /// </summary>
    public class WSCustomerStateCheckDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for GSTStateCode.
        /// </summary>
        public string GSTStateCode { get; set; }
    
        #endregion Public Properties 
    }
}
