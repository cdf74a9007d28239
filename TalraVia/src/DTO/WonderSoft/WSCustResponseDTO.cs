namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// Represents the WSCustResponse.
    /// </summary>
    public class WSCustResponseDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for Result.
        /// </summary>
        public string Result
        {
            // Null until it is set, since the backing field has no initial value.
            get
            {
                return this.result;
            }

            set
            {
                this.result = value;
            }
        }

        /// <summary>
        /// Gets or sets the code for FailureReason.
        /// </summary>
        public string FailureReason
        {
            // Null until it is set. It is a plain string with no link enforced to Result.
            get
            {
                return this.failurereason;
            }

            set
            {
                this.failurereason = value;
            }
        }

        /// <summary>
        /// Gets or sets the customer for Customers.
        /// </summary>
        public CustomersDTO Customers
        {
            // Null until it is set. Unlike the list properties in the order types, nothing here
            // creates a default instance, so callers must check before reading
            // Customers.PageSummary or Customers.Customer.
            get
            {
                return this.customers;
            }

            // Keeps the caller's reference without copying it.
            set
            {
                this.customers = value;
            }
        }

        #endregion Public Properties 

        #region Private Members

        /// <summary>
        /// The result
        /// </summary>
        private string result;

        /// <summary>
        /// The failure reason
        /// </summary>
        private string failurereason;

        /// <summary>
        /// The customers
        /// </summary>
        private CustomersDTO customers;

        #endregion Private Members
    }
}
