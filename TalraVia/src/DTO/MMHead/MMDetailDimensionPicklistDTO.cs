/*
 * Carries one picklist row of up to five levels, L1 through L5, each stored as an id, code and
 * name triple behind pass-through properties with no checks. Level 1 has no initializer, so it
 * starts at 0 and null, while levels 2 to 5 start at -1 and empty strings.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMDetailDimensionPicklistDTO
    {
        int l1id;
        string l1code;
        string l1name;
        /// <summary>
        /// For a row filled only at level 1, L2Id through L5Id read -1 and their codes and names
        /// read "" rather than null, so string operations on them do not meet a null. L1Code and
        /// L1Name, by contrast, are null until set.
        /// </summary>
        int l2id = -1;
        string l2code = "";
        string l2name = "";
        int l3id = -1;
        string l3code = "";
        string l3name = "";
        int l4id = -1;
        string l4code = "";
        string l4name = "";
        int l5id = -1;
        string l5code = "";
        string l5name = "";
        /// <summary>
        /// Setters store values unchanged, so assigning null to a property such as L2Code replaces
        /// its empty-string default with null.
        /// </summary>
        public int L1Id
        {
            get { return l1id; }
            set { l1id = value; }
        }

        public string L1Code
        {
            get { return l1code; }
            set { l1code = value; }
        }

        public string L1Name
        {
            get { return l1name; }
            set { l1name = value; }
        }

        public int L2Id
        {
            get { return l2id; }
            set { l2id = value; }
        }

        public string L2Code
        {
            get { return l2code; }
            set { l2code = value; }
        }

        public string L2Name
        {
            get { return l2name; }
            set { l2name = value; }
        }

        public int L3Id
        {
            get { return l3id; }
            set { l3id = value; }
        }

        public string L3Code
        {
            get { return l3code; }
            set { l3code = value; }
        }

        public string L3Name
        {
            get { return l3name; }
            set { l3name = value; }
        }

        public int L4Id
        {
            get { return l4id; }
            set { l4id = value; }
        }

        public string L4Code
        {
            get { return l4code; }
            set { l4code = value; }
        }

        public string L4Name
        {
            get { return l4name; }
            set { l4name = value; }
        }

        public int L5Id
        {
            get { return l5id; }
            set { l5id = value; }
        }

        public string L5Code
        {
            get { return l5code; }
            set { l5code = value; }
        }

        public string L5Name
        {
            get { return l5name; }
            set { l5name = value; }
        }
    }
}
