/*
 * Records a rate change for one item within a transaction class: the item's code and name with the
 * old and new rate as doubles.
 */
namespace TalraVia.DTO.MMHead
{
   public class MMHeadRateEditLogDTO
    {
        private int biztransactionclassid;
        /// <summary>
        /// Old and new rate are stored separately and no difference is computed here; on a new
        /// instance both read 0.
        /// </summary>
        private double oldrate;
        private double newrate;
        private string itemcode;
        private string itemname;

        public int BiztransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }
        public double OldRate { get => oldrate; set => oldrate = value; }
        public double NewRate { get => newrate; set => newrate = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
    }
}
