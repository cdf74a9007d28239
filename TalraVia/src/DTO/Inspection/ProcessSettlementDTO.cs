/*
 * Holds one process settlement line as five plain fields behind get/set properties, with no
 * validation, computation or shared state, so any value a caller sets is returned unchanged.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Inspection
{
    public class ProcessSettlementDTO 
    {
        #region Variables

        private string processname;

        private decimal rate;

        private decimal quantity;

        private decimal basicvalue;
        private int documentid;

        #endregion

        #region Public Properties

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// BasicValue is not derived from Rate and Quantity. With Rate 2.5 and Quantity 4 it still
        /// reads 0 until set, so any agreement between the three is kept by the caller.
        /// </summary>
        public decimal BasicValue
        {
            get { return basicvalue; }
            set { basicvalue = value; }
        }

        #endregion
    }
}
