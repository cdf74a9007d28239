/*
 * Carries an id, a code and a name for item brand criteria as plain get/set properties. Nothing is
 * validated: the strings stay null and the id stays 0 until a caller sets them.
 */
namespace TalraVia.Criteria
{
    public class ItemBrandCriteria
    {
        private int itembrandcriteriaid;
        public int ItemBrandCriteriaId
        {
            get { return itembrandcriteriaid; }
            set { itembrandcriteriaid = value; }
        }

        private string itembrandcriteriacode;
        public string ItemBrandCriteriaCode
        {
            get { return itembrandcriteriacode; }
            set { itembrandcriteriacode = value; }
        }

        private string itembrandcriterianame;
        public string ItemBrandCriteriaName
        {
            get { return itembrandcriterianame; }
            set { itembrandcriterianame = value; }
        }
    }
}
