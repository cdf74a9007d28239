/*
 * Holds one row of a prescription report combined with register data. It carries MRD, document and
 * OU identities, several dates, contact and OU names, the bill value, advice status, location,
 * user name, and OD/OS glass type and preference text. It derives from ReportPaginationDTO, and
 * each property passes straight through to its field with no validation or derived values.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public  class PrescriptionWithRegisterReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The three int ids are declared together ahead of their properties, and each defaults to
        /// zero when not assigned.
        /// </summary>
        private int documentid;
        private int mrdid;
        private int ouid;

        public int MRDId
        {
            get { return mrdid; }
            set { mrdid = value; }
        }
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        
        private string mrdnumber;

        public string MRDNumber
        {
            get { return mrdnumber; }
            set { mrdnumber = value; }
        }
        private string documentnumber;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        private DateTime documentdate;

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        /// <summary>
        /// Date, DocumentDate and RDate are three separate DateTime values. None is copied from
        /// another, and each reads DateTime.MinValue if never set.
        /// </summary>
        private DateTime date;

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        private string contactfirstname;

        public string ContactFirstName
        {
            get { return contactfirstname; }
            set { contactfirstname = value; }
        }
        private string ouname;

        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        private string allocationname;

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
        /// <summary>
        /// BillValue is a decimal that reads zero until assigned.
        /// </summary>
        private decimal billvalue;

        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }
        /// <summary>
        /// GBAdviceStatus is free text; the class places no limit on which values it may hold.
        /// </summary>
        private string gbadvicestatus;

        public string GBAdviceStatus
        {
            get { return gbadvicestatus; }
            set { gbadvicestatus = value; }
        }

        private string location;

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        private string username;

        public string UserName
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// rdate has no access modifier, and class members default to private in C#, so it is as
        /// hidden as the other fields.
        /// </summary>
        DateTime rdate;

        public DateTime RDate
        {
            get { return rdate; }
            set { rdate = value; }
        }

        /// <summary>
        /// The OD and OS values are kept in separate fields, so setting one side's glass type or
        /// preference leaves the other side unchanged.
        /// </summary>
        private string odglasstype;

        public string ODGlassType
        {
            get { return odglasstype; }
            set { odglasstype = value; }
        }
        private string osglasstype;

        public string OSGlassType
        {
            get { return osglasstype; }
            set { osglasstype = value; }
        }
        private string odglasspreference;

        public string ODGlassPreference
        {
            get { return odglasspreference; }
            set { odglasspreference = value; }
        }
        private string osglasspreference;

        public string OSGlassPreference
        {
            get { return osglasspreference; }
            set { osglasspreference = value; }
        }
        /// <summary>
        /// Incharge is a string stored as given, null when unset.
        /// </summary>
        private string incharge;

        public string Incharge
        {
            get { return incharge; }
            set { incharge = value; }
        }

    }
}
