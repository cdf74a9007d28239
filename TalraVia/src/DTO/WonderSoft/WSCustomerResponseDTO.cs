namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// Represents the WSCustomerResponse.
    /// </summary>
    public class WSCustomerResponseDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the response for Response.
        /// </summary>
        public WSCustResponseDTO Response
        {
            // Returns whatever was last assigned. The backing field has no initial value, so this
            // is null on a new instance.
            get
            {
                return this.response;
            }

            // Stores the reference as is, with no null check.
            set
            {
                this.response = value;
            }
        }

        #endregion Public Properties 

        #region Private Members

        /// <summary>
        /// The response
        /// </summary>
        private WSCustResponseDTO response;

        #endregion Private Members
    }
}
