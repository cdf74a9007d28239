/*
 * Holds an id and a version name as two read-write properties backed by private fields, with no
 * validation. The name starts null and the id at 0.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
    public class ItemTemplateBOMCriteria
    {
        private int itemtemplatebomcriteriaid;
        private string itemtemplatebomcriteriaversionname;


        public int ItemTemplateBOMCriteriaId
        {
            get { return this.itemtemplatebomcriteriaid; }
            set { this.itemtemplatebomcriteriaid = value; }
        }

        public string ItemTemplateBOMCriteriaVersionName
        {
            get { return this.itemtemplatebomcriteriaversionname; }
            set { this.itemtemplatebomcriteriaversionname = value; }
        }
    }
}
