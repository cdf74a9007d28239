/*
 * Holds a detail id, a material type byte and a quantity as read-write properties that pass
 * straight through to private fields.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
    public class ItemTemplateBOMDetailCriteria
    {
        private int itemtemplatebomdetailcriteriaid;
        private byte itemtemplatebomdetailcriteriamaterialtype;
        /// <summary>
        /// The quantity is kept as text, so nothing here parses it or checks that it is numeric.
        /// Callers must convert it themselves, and it is null until set.
        /// </summary>
        private string itemtemplatebomdetailcriteriaquantity;


        public int ItemTemplateBOMDetailCriteriaId
        {
            get { return this.itemtemplatebomdetailcriteriaid; }
            set { this.itemtemplatebomdetailcriteriaid = value; }
        }

        public byte ItemTemplateBOMDetailCriteriaMaterialType
        {
            get { return this.itemtemplatebomdetailcriteriamaterialtype; }
            set { this.itemtemplatebomdetailcriteriamaterialtype = value; }
        }

        public string ItemTemplateBOMDetailCriteriaQuantity
        {
            get { return this.itemtemplatebomdetailcriteriaquantity; }
            set { this.itemtemplatebomdetailcriteriaquantity = value; }
        }
    }
}
