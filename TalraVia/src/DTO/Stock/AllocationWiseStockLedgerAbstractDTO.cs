/*
 * Carries one row of a stock movement summary for a single allocation. A row holds the
 * allocation's id, name and description, its opening, inward, outward and closing quantities, and
 * grand totals for the same four figures. It derives from ReportPaginationDTO and adds only
 * pass-through properties, so no balance is computed or checked here.
 */
using System; //DateTime
namespace TalraVia.DTO.Stock
{
    public class AllocationWiseStockLedgerAbstractDTO : Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO
    {
        #region Private Variables
        private int allocationid;
        private string allocationname;
        private string description;
        private decimal opening;
        private decimal inward;
        private decimal outward;
        /// <summary>
        /// Closing is stored as assigned. The class does not compute it from Opening, Inward and
        /// Outward, so keeping those four figures consistent is up to whatever fills the row.
        /// </summary>
        private decimal closing;
        /// <summary>
        /// The four totals are repeated on each row instance, and updating them on one row does not
        /// change any other row.
        /// </summary>
        private decimal totalopening;
        private decimal totalinward;
        private decimal totaloutward;
        private decimal totalclosing;
        #endregion
        #region Public Properties 
        /// <summary>
        /// Every setter in this class stores the value unchanged, so a zero or negative id and
        /// negative quantities are accepted.
        /// </summary>
        public int AllocationId
        {
            get
            {
                return allocationid;
            }
            set
            {
                this.allocationid = value;
            }
        }
        public string AllocationName
        {
            get
            {
                return allocationname;
            }
            set
            {
                this.allocationname = value;
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                this.description = value;
            }
        }
        public decimal Opening
        {
            get
            {
                return opening;
            }
            set
            {
                this.opening = value;
            }
        }
        public decimal Inward
        {
            get
            {
                return inward;
            }
            set
            {
                this.inward = value;
            }
        }
        public decimal Outward
        {
            get
            {
                return outward;
            }
            set
            {
                this.outward = value;
            }
        }
        public decimal Closing
        {
            get
            {
                return closing;
            }
            set
            {
                this.closing = value;
            }
        }
        public decimal TotalOpening
        {
            get
            {
                return totalopening;
            }
            set
            {
                this.totalopening = value;
            }
        }
        public decimal TotalInward
        {
            get
            {
                return totalinward;
            }
            set
            {
                this.totalinward = value;
            }
        }
        public decimal TotalOutward
        {
            get
            {
                return totaloutward;
            }
            set
            {
                this.totaloutward = value;
            }
        }
        public decimal TotalClosing
        {
            get
            {
                return totalclosing;
            }
            set
            {
                this.totalclosing = value;
            }
        }
        #endregion
    }
}
