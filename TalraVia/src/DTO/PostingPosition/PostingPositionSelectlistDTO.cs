/*
 * Describes one posting for a select list: its id, number and date, an employee and a party with
 * branch by id and name, a reference number, a from and to date, and a posting type name. It is a
 * struct, so reading it from a list or passing it to a method hands over a copy, and changes to
 * that copy do not reach the original. With no initializers, ids default to 0, strings to null and
 * the three dates to DateTime.MinValue.
 */
using System;
namespace TalraVia.DTO.PostingPosition
{
    public  struct PostingPositionSelectlistDTO
    {
        private Int32 postingid;
        public Int32 PostingId
        {
            get { return postingid; }
            set { postingid = value; }
        }
        private string postingnumber;

        public string PostingNumber
        {
            get { return postingnumber; }
            set { postingnumber = value; }
        }
        /// <summary>
        /// PostingDate is independent of FromDate and ToDate, and nothing checks that it lies
        /// between them.
        /// </summary>
        private DateTime postingdate;

        public DateTime PostingDate
        {
            get { return postingdate; }
            set { postingdate = value; }
        }
        /// <summary>
        /// The employee fields hold a code and a name beside the id, while the party and branch
        /// fields carry only an id and a name.
        /// </summary>
        private Int32 employeeid;

        public Int32 EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }
        private string employeecode;

        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }
        private string employeename;

        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }
        private Int32 partyid;

        public Int32 PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private string partyname;

        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        private Int32 partybranchid;

        public Int32 PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        private string partybranchname;

        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        private string referencenumber;

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        /// <summary>
        /// FromDate and ToDate are separate values, and nothing here checks that FromDate falls on
        /// or before ToDate, so a range whose ToDate comes first is stored unchanged.
        /// </summary>
        private DateTime fromdate;

        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }
        private DateTime todate;

        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }
        private string postingtypename;

        public string PostingTypeName
        {
            get { return postingtypename; }
            set { postingtypename = value; }
        }
    }
}
