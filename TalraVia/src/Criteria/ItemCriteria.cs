/*
 * Carries an id, a code, a name, a short name and a description for item criteria. Each property
 * reads and writes its own backing field with no checks. Unset strings stay null and the id stays
 * 0, so a caller can fill only the members a lookup needs.
 */
namespace TalraVia.Criteria
{
    public class ItemCriteria
    {
        private int itemcriteriaid;
        public int ItemCriteriaId
        {
            get { return itemcriteriaid; }
            set { itemcriteriaid = value; }
        }

        private string itemcriteriacode;
        public string ItemCriteriaCode
        {
            get { return itemcriteriacode; }
            set { itemcriteriacode = value; }
        }

        private string itemcriterianame;
        public string ItemCriteriaName
        {
            get { return itemcriterianame; }
            set { itemcriterianame = value; }
        }

        private string itemcriteriashortname;
        public string ItemCriteriaShortName
        {
            get { return itemcriteriashortname; }
            set { itemcriteriashortname = value; }
        }

        private string itemcriteriadescription;
        public string ItemCriteriaDescription
        {
            get { return itemcriteriadescription; }
            set { itemcriteriadescription = value; }
        }
    }
}
