/*
 * Holds a customer's account details as plain strings: name, contact numbers, e-mail, web address,
 * salutation, a four-line address with pincode, and city, district, state and country names, plus
 * branch and entry-source values. Every property is a get/set pair over a private field with no
 * validation, trimming or default, so each value starts null until it is assigned.
 */
namespace TalraVia.DTO.Xeno
{
    public class CustomerAccountDTO
    {
        private string acname;
        
        
        public string AcName
        {
            get { return acname; }
            set { acname = value; }
        }

        private string countryname;


        public string CountryName
        {
            get { return countryname; }
            set { countryname = value; }
        }


        private string cityname;


        public string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }


        private string statename;


        public string StateName
        {
            get { return statename; }
            set { statename = value; }
        }


        private string email;


        public string EMail
        {
            get { return email; }
            set { email = value; }
        }


        private string entryfrom;


        public string EntryFrom
        {
            get { return entryfrom; }
            set { entryfrom = value; }
        }


        private string branchcode;


        public string BranchCode
        {
            get { return branchcode; }
            set { branchcode = value; }
        }


        /// <summary>
        /// Mobile and AlternateMobile are separate fields; nothing here requires one when the other
        /// is set, or checks either one's format.
        /// </summary>
        private string mobile;


        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }


        /// <summary>
        /// Pincode is a string, so leading zeros survive and no numeric range is enforced.
        /// </summary>
        private string pincode;


        public string Pincode
        {
            get { return pincode; }
            set { pincode = value; }
        }


        /// <summary>
        /// The address is kept as four independent lines, and a null or empty line is stored as
        /// given, so callers joining them must skip the gaps themselves.
        /// </summary>
        private string add1;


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


        private string web;


        public string Web
        {
            get { return web; }
            set { web = value; }
        }


        /// <summary>
        /// Salutation, AlternateMobile and DistrictName parallel in name the three fields of
        /// XenoCustomerAttributesDTO: salutation, alternate_number and districtname.
        /// </summary>
        private string salutation;


        public string Salutation
        {
            get { return salutation; }
            set { salutation = value; }
        }

        private string alternatemobile;


        public string AlternateMobile
        {
            get { return alternatemobile; }
            set { alternatemobile = value; }
        }


        private string districtname;


        public string DistrictName
        {
            get { return districtname; }
            set { districtname = value; }
        }



    }
}
