/*
 * Wraps a single id in a read-write property over a private field; it starts at 0 and nothing is
 * validated.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
    public class ItemTemplatePartVsParameterCriteria
    {
        private int itemtemplatepartvsparametercriteriaid;

        public int ItemTemplatePartVsParameterCriteriaId
        {
            get { return this.itemtemplatepartvsparametercriteriaid; }
            set { this.itemtemplatepartvsparametercriteriaid = value; }
        }
    }
}
