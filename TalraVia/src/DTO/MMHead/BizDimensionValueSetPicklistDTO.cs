/*
 * Holds one picklist entry made of an id plus up to five levels, each with an id and a name. Each
 * property only reads or writes its own field, so nothing links a level's id to its name or one
 * level to the next.
 */
namespace TalraVia.DTO.MMHead
{
    public class BizDimensionValueSetPicklistDTO
    {
        /// <summary>
        /// Id is separate from every level id; setting L1Id does not change it, nor the reverse.
        /// </summary>
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Levels that are not filled in stay at 0 and null, so an entry with only two levels reads
        /// L3Id through L5Id as 0.
        /// </summary>
        private int l1id;
        public int L1Id
        {
            get { return l1id; }
            set { l1id = value; }
        }
        private string l1name;
        public string L1Name
        {
            get { return l1name; }
            set { l1name = value; }
        }
        private int l2id;
        public int L2Id
        {
            get { return l2id; }
            set { l2id = value; }
        }
        private string l2name;
        public string L2Name
        {
            get { return l2name; }
            set { l2name = value; }
        }
        private int l3id;
        public int L3Id
        {
            get { return l3id; }
            set { l3id = value; }
        }
        private string l3name;
        public string L3Name
        {
            get { return l3name; }
            set { l3name = value; }
        }
        private int l4id;
        public int L4Id
        {
            get { return l4id; }
            set { l4id = value; }
        }
        private string l4name;
        public string L4Name
        {
            get { return l4name; }
            set { l4name = value; }
        }
        private int l5id;
        public int L5Id
        {
            get { return l5id; }
            set { l5id = value; }
        }
        private string l5name;
        public string L5Name
        {
            get { return l5name; }
            set { l5name = value; }
        }
    }
}
