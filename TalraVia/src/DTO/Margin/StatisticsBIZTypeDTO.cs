/*
 * Holds the document counts for one class in a statistics report: a class name, code and name,
 * then integer counts of unapproved, active, cancelled and amended documents, a Totalnumber, and
 * pending rows and pending documents.
 */
namespace TalraVia.DTO.Margin
{
    public class StatisticsBIZTypeDTO
    {
        private string classname;
        public string ClassName
        {
            get { return classname; }
            set { classname = value; }
        }
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Counts are plain ints that default to 0. Nothing ensures they are non-negative or that
        /// Totalnumber equals the status counts: with UnApproved 2, Active 5, Cancelled 1 and
        /// Amended 0, Totalnumber stays 0 until it is set.
        /// </summary>
        private int unapproved;
        public int UnApproved
        {
            get { return unapproved; }
            set { unapproved = value; }
        }
        private int active;
        public int Active
        {
            get { return active; }
            set { active = value; }
        }
        private int cancelled;
        public int Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }
        private int amended;
        public int Amended
        {
            get { return amended; }
            set { amended = value; }
        }
        private int totalnumber;
        public int Totalnumber
        {
            get { return totalnumber; }
            set { totalnumber = value; }
        }
        /// <summary>
        /// PendingRows and PendingDocuments are stored independently; neither is derived from the
        /// other or from the status counts.
        /// </summary>
        private int pendingrows;
        public int PendingRows
        {
            get { return pendingrows; }
            set { pendingrows = value; }
        }
        private int pendingdocuments;
        public int PendingDocuments
        {
            get { return pendingdocuments; }
            set { pendingdocuments = value; }
        }
    }
}
