/*
 * Holds one row of a periodic analysis report: a date and period name, the item code and name, and
 * decimal quantity and money columns. It derives from ReportPaginationDTO, so each row also
 * carries that base type's members alongside its own. All columns are stored values, and none is
 * computed from another here.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class MMPeriodicAnalysisReportDTO:ReportPaginationDTO
    {
        private DateTime date;
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        private string periodname;
        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }
        
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal cost;
        public decimal Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        /// <summary>
        /// Realisation, Cost and NetAmount are filled separately; no margin or net figure is
        /// derived from them in this class.
        /// </summary>
        private decimal realisation;
        public decimal Realisation
        {
            get { return realisation; }
            set { realisation = value; }
        }

        private decimal netamount;
        public decimal NetAmount
        {
            get { return netamount; }
            set { netamount = value; }
        }


        /// <summary>
        /// BasicValue, ItemMinus and BasicAfterDisc are independent fields: BasicAfterDisc is not
        /// derived from BasicValue minus ItemMinus in this class, so whatever fills them has to
        /// keep them consistent.
        /// </summary>
        private decimal basicvalue;
        public decimal BasicValue
        {
            get { return basicvalue; }
            set { basicvalue = value; }
        }

        private decimal itemminus;
        public decimal ItemMinus
        {
            get { return itemminus; }
            set { itemminus = value; }
        }

        private decimal basicafterdisc;
        public decimal BasicAfterDisc
        {
            get { return basicafterdisc; }
            set { basicafterdisc = value; }
        }
    }
}
