/*
 * Carries an organisation-unit id, an indent id and an indent-detail id, a whole-number planned
 * quantity, a decimal final rejected quantity and a transaction type id, each exposed as a plain
 * get/set property.
 */
namespace TalraVia.DTO.Production
{
    public class ProductionClosingDTO
    {
        /// <summary>
        /// Defaults to -1 rather than 0, so an instance whose BiztransactiontypeId is never set
        /// passes -1 on.
        /// </summary>
        private int biztransactiontypeid = -1;

        private int ouid;
        private int indentid;
        private int indentdetailid;
        private int indentdetaildocumentplannedquantity;
        private decimal finalrejectedquantity;

        public int OUId { get => ouid; set => ouid = value; }
        public int IndentId { get => indentid; set => indentid = value; }
        public int IndentDetailId { get => indentdetailid; set => indentdetailid = value; }
        public int IndentDetailDocumentPlannedQuantity { get => indentdetaildocumentplannedquantity; set => indentdetaildocumentplannedquantity = value; }
        public int BiztransactiontypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public decimal FinalRejectedQuantity { get => finalrejectedquantity; set => finalrejectedquantity = value; }
    }
}
