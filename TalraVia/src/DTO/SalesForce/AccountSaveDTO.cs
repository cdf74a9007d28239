/*
 * Holds one account's details as plain strings in get/set properties, with no validation, defaults
 * or logic of its own.
 */
namespace TalraVia.DTO.SalesForce
{
    /// <summary>
    /// Each backing field starts as null, so any property a caller never sets reads back as null
    /// rather than an empty string.
    /// </summary>
    public class AccountSaveDTO
    {
        private string clientcode;
        public string ClientCode
        {
            get { return clientcode; }
            set { clientcode = value; }
        }
        private string branchcode;
        public string BranchCode
        {
            get { return branchcode; }
            set { branchcode = value; }
        }
        private string accode;
        public string AcCode
        {
            get { return accode; }
            set { accode = value; }
        }
        private string acname;
        public string AcName
        {
            get { return acname; }
            set { acname = value; }
        }
        private string add1;
        /// <summary>
        /// The address is kept as four separate lines, Add1 to Add4, which are never joined or
        /// reordered here.
        /// </summary>
        public string Add1
        {
            get { return add1; }
            set { add1 = value; }
        }
        private string add2;
        public string Add2
        {
            get { return add2; }
            set { add2 = value; }
        }
        private string add3;
        public string Add3
        {
            get { return add3; }
            set { add3 = value; }
        }
        private string add4;
        public string Add4
        {
            get { return add4; }
            set { add4 = value; }
        }
        private string gstin;
        /// <summary>
        /// GSTIN is stored exactly as given, with no length, case or format check.
        /// </summary>
        public string GSTIN
        {
            get { return gstin; }
            set { gstin = value; }
        }
        private string landmark;
        public string LandMark
        {
            get { return landmark; }
            set { landmark = value; }
        }
        private string email;
        public string EMail
        {
            get { return email; }
            set { email = value; }
        }
        private string web;
        public string Web
        {
            get { return web; }
            set { web = value; }
        }
        private string countryname;
        /// <summary>
        /// Country, district, city, taluk and area are names rather than ids, so matching them to
        /// master records depends on the exact text supplied.
        /// </summary>
        public string CountryName
        {
            get { return countryname; }
            set { countryname = value; }
        }
        private string districtname;
        public string DistrictName
        {
            get { return districtname; }
            set { districtname = value; }
        }
        private string cityname;
        public string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }
        private string talukname;
        public string TalukName
        {
            get { return talukname; }
            set { talukname = value; }
        }
        private string salutation;
        public string Salutation
        {
            get { return salutation; }
            set { salutation = value; }
        }
        private string panno;
        public string PanNo
        {
            get { return panno; }
            set { panno = value; }
        }
        private string mobile;
        /// <summary>
        /// Mobile, AlternateMobile and Phone are strings rather than numbers, so leading zeros, a
        /// '+' prefix or spaces pass through unchanged.
        /// </summary>
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }
        private string alternatemobile;
        public string AlternateMobile
        {
            get { return alternatemobile; }
            set { alternatemobile = value; }
        }
        private string phone;
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        private string areaname;
        public string AreaName
        {
            get { return areaname; }
            set { areaname = value; }
        }
        private string pincode;
        /// <summary>
        /// PinCode is also a string, so a value such as "012345" keeps its leading zero.
        /// </summary>
        public string PinCode
        {
            get { return pincode; }
            set { pincode = value; }
        }
    }
}
