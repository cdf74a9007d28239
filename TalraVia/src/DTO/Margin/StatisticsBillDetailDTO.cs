/*
 * Describes one bill in a statistics report's detail list: the document's date, number and
 * reference, the party's code and name, an address line, city, ZIP code, phone, mail, a name and
 * mobile number, the total net value and an employee name. Every field is a plain stored value
 * with no validation.
 */
using System;

namespace TalraVia.DTO.Margin
{
    public class StatisticsBillDetailDTO
    {
        /// <summary>
        /// DocumentDate is a non-nullable DateTime, so an unset date reads DateTime.MinValue.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        /// <summary>
        /// Detail is an int to which the class gives no meaning; it defaults to 0.
        /// </summary>
        private int detail;
        public int Detail
        {
            get { return detail; }
            set { detail = value; }
        }
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        /// <summary>
        /// The address and contact fields are free text. ZIPCode, Phone and MobileNo are strings,
        /// so leading zeros and separators are kept as given and no format is checked.
        /// </summary>
        private string line1;
        public string Line1
        {
            get { return line1; }
            set { line1 = value; }
        }
        private string city;
        public string City
        {
            get { return city; }
            set { city = value; }
        }
        private string zipcode;
        public string ZIPCode
        {
            get { return zipcode; }
            set { zipcode = value; }
        }
        private string phone;
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        private string mail;
        public string Mail
        {
            get { return mail; }
            set { mail = value; }
        }
        /// <summary>
        /// Name is a separate field from PartyName and EmployeeName, and the class does not relate
        /// it to either.
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string mobileno;
        public string MobileNo
        {
            get { return mobileno; }
            set { mobileno = value; }
        }
        private decimal totalnetvalue;
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }
        private string employeename;
        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }
    }
}
