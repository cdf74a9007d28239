namespace TalraVia.DTO.WonderSoft
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the Customers.
    /// </summary>
    public class CustomersDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the pageSummary for PageSummary.
        /// </summary>
        public WSPageSummaryDTO PageSummary
        {
            // Null on a new instance, because the backing field is never initialised here.
            get
            {
                return this.pagesummary;
            }

            set
            {
                this.pagesummary = value;
            }
        }

        /// <summary>
        /// Gets or sets the customer for Customer.
        /// </summary>
        public List<WSCustomerDTO> Customer
        {
            // Starts as null, not an empty list, unlike the list properties in the order and work
            // plan types. Callers must check for null before they iterate or add.
            get
            {
                return this.customer;
            }

            // Stores the given list reference unchanged.
            set
            {
                this.customer = value;
            }
        }

        #endregion Public Properties 

        #region Private Members

        /// <summary>
        /// The page summary
        /// </summary>
        private WSPageSummaryDTO pagesummary;

        /// <summary>
        /// The customer list
        /// </summary>
        private List<WSCustomerDTO> customer;

        #endregion Private Members
    }
}
