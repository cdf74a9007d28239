namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// Represents the WSCustomerCheck.
    /// </summary>
    public class WSCustomerCheckDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for PartyId.
        /// </summary>
        public int PartyId { get; set; }

        #endregion Public Properties 
    }
}
