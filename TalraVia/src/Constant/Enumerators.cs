namespace TalraVia.Constant
{
    /// <summary>
    /// Codes that report criteria carry as plain integers (the "IssueType", "FromInventory",
    /// "MMDescription" and "SKUType" fields) and the LoginDTO.DatabaseType code.
    /// </summary>
    public class Enumerators
    {
        /// <summary>
        /// Issue type of a work-order issue; demand based is the default of the issue register.
        /// </summary>
        public enum IssueTypes
        {
            DemandBased = 0
        }

        /// <summary>
        /// Whether the register rows come from inventory; only then is the list ordered.
        /// </summary>
        public enum FromInventory
        {
            Yes = 1
        }

        /// <summary>
        /// Detail lists every line; summary groups by the chosen document.
        /// </summary>
        public enum MMDescription
        {
            Detail = 0,
            Summary = 1
        }

        /// <summary>
        /// LoginDTO.DatabaseType: 1 is Oracle (dd-MMM-yyyy dates, nvl).
        /// </summary>
        public enum DatabaseTypes
        {
            Oracle = 1
        }

        /// <summary>
        /// "0" keeps lines with a SKU, "1" lines without one (skuid -1), as in the other registers.
        /// </summary>
        public enum SKUType
        {
            WithSKU = 0,
            WithoutSKU = 1
        }
    }
}
