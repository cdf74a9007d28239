/*
 * Describes one detail line of a simplified posting: item code, transaction UOM code, quantities
 * and a quality status, keyed by detail and schedule serial numbers. Properties store and return
 * their fields without checks.
 */
namespace TalraVia.DTO.MMHead
{
    public class PostToMMDetailFromSimpleDTO
    {
        private short mmdetailslno;
        public short MMDetailSlNo
        {
            get { return mmdetailslno; }
            set { mmdetailslno = value; }
        }

        /// <summary>
        /// The schedule serial number starts at 1, so a line that never sets it reads 1;
        /// MMDetailSlNo has no initialiser and starts at 0.
        /// </summary>
        private short mmscheduleslno = 1;
        public short MMScheduleSlNo
        {
            get { return mmscheduleslno; }
            set { mmscheduleslno = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string transactionuomcode;
        public string TransactionUOMCode
        {
            get { return transactionuomcode; }
            set { transactionuomcode = value; }
        }
        
        /// <summary>
        /// Quantities here are double rather than decimal, so fractional values can carry binary
        /// rounding error; the explicit 0 on MMDetailActualQuantity equals the default.
        /// </summary>
        private double mmdetailtransactionactualquantity;
        public double MMDetailTransactionActualQuantity
        {
            get { return mmdetailtransactionactualquantity; }
            set { mmdetailtransactionactualquantity = value; }
        }

        private double mmdetailactualquantity = 0;
        public double MMDetailActualQuantity
        {
            get { return mmdetailactualquantity; }
            set { mmdetailactualquantity = value; }
        }

        /// <summary>
        /// Defaults to the string OK, so a caller has to overwrite it to report any other status.
        /// </summary>
        private string materialqualitystatus = "OK";
        public string MaterialQualityStatus
        {
            get { return materialqualitystatus; }
            set { materialqualitystatus = value; }
        }

        private double oldquantity;
        public double OldQuantity
        {
            get { return oldquantity; }
            set { oldquantity = value; }
        }                
    }
}
