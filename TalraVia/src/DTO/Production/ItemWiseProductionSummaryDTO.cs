/*
 * Carries one item's production summary for a paginated report: identity and unit-of-measure
 * strings plus six decimal quantities, each a private field exposed through a pass-through get/set
 * property, with the class deriving from ReportPaginationDTO.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class ItemWiseProductionSummaryDTO :ReportPaginationDTO 
    {
        #region Private members

        private int itemid;
        private string itemcode;
        private string itemname;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// The quantities are decimals that default to 0 and accept negative values without any
        /// check.
        /// </summary>
        private decimal produced;
        private decimal accepted;
        private decimal rejected;
        private decimal wip;
        private decimal rework;
        private decimal  balance;

        #endregion
        #region Public Properties

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        public decimal Produced
        {
            get { return produced; }
            set { produced = value; }
        }

        public decimal Accepted
        {
            get { return accepted; }
            set { accepted = value; }
        }

        public decimal Rejected
        {
            get { return rejected; }
            set { rejected = value; }
        }

        public decimal WIP
        {
            get { return wip; }
            set { wip = value; }
        }

        public decimal Rework
        {
            get { return rework; }
            set { rework = value; }
        }

        /// <summary>
        /// Balance is stored, not calculated: with Produced 100, Accepted 80 and Rejected 5,
        /// Balance still reads whatever was last assigned, or 0 if nothing was.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; }
        }

        #endregion
    }
}
