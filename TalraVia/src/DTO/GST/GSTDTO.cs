/*
 * Holds two unrelated sets of plain data with no behaviour. GSTDTONew pairs an integer Id with
 * GSTIn and LegalName strings. GSTEventDTO carries seven string fields about a posting event.
 * Neither class refers to the other, and no property validates or converts what it is given.
 */
namespace TalraVia.DTO.GST
{
    /// <summary>
    /// A new instance has Id 0 and null GSTIn and LegalName, and nothing checks that an assigned
    /// GSTIn is non-empty or well formed.
    /// </summary>
    public class GSTDTONew        
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string gstin;

        public string GSTIn
        {
            get { return gstin; }
            set { gstin = value; }
        }
        private string legalname;

        public string LegalName
        {
            get { return legalname; }
            set { legalname = value; }
        }
    }

    public class GSTEventDTO
    {
        private string servername;

        public string ServerName
        {
            get { return servername; }
            set { servername = value; }
        }

        private string databasename;

        public string DatabaseName
        {
            get { return databasename; }
            set { databasename = value; }
        }

        private string period;

        public string Period
        {
            get { return period; }
            set { period = value; }
        }
        private string user;

        public string User
        {
            get { return user; }
            set { user = value; }
        }

        /// <summary>
        /// The post time is kept as a string, not a DateTime, so this class does no parsing or
        /// format check and returns whatever text was assigned.
        /// </summary>
        private string postdateandtime;

        public string PostDateAndTime
        {
            get { return postdateandtime; }
            set { postdateandtime = value; }
        }
        private string status;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        private string failurereason;

        public string FailureReason
        {
            get { return failurereason; }
            set { failurereason = value; }
        }
    }
}
