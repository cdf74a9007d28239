/*
 * Holds the id, code and name of one material-group criterion as three properties that read and
 * write their own fields with no checks.
 */
namespace TalraVia.Criteria
{
    public class MaterialGroupCriteria
    {
        /// <summary>
        /// Fields start at 0 and empty strings, so a new instance never returns null from its
        /// getters unless a caller assigns null; setters store any value as given.
        /// </summary>
        int materialgroupcriteriaid = 0;
        string materialgroupcriteriacode = string.Empty;
        string materialgroupcriterianame = string.Empty;

        public int MaterialGroupCriteriaId
        {
            get
            {
                return materialgroupcriteriaid;
            }
            set
            {
                materialgroupcriteriaid = value;
            }
        }
        public string MaterialGroupCriteriaCode
        {
            get
            {
                return materialgroupcriteriacode;
            }
            set
            {
                materialgroupcriteriacode = value;
            }
        }
        public string MaterialGroupCriteriaName
        {
            get
            {
                return materialgroupcriterianame;
            }
            set
            {
                materialgroupcriterianame = value;
            }
        }
    }
}
