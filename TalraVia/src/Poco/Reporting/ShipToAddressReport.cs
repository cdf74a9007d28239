/*
 * Holds one address of a party branch for reporting: five free-text lines, zip code, city and
 * country, contact channels, and a series of tax and excise registration strings. ObjectTypeId,
 * AddressType and AddressNature are stored as plain numbers beside the PartyBranch reference.
 * Every property returns and stores its field directly, so formatting, validation and lookups are
 * left to the code that fills or reads the object.
 */
namespace TalraVia.Poco.Reporting
{
    using Evrenia.AccountsDAL.Poco.Reporting;
    using Evrenia.FrameworkDAL.Poco.Reporting;

    public class ShipToAddressReport
    {
        #region Private Variables
        /// <summary>
        /// A new instance has Id, ObjectTypeId and the byte codes at 0, and every string and
        /// reference at null.
        /// </summary>
        int id;
        int objecttypeid;
        /// <summary>
        /// The PartyBranch reference starts null; this class neither requires it nor reads anything
        /// from it.
        /// </summary>
        PartyBranchReport partybranch;
        /// <summary>
        /// AddressType and AddressNature are bytes, so each holds a code from 0 to 255, with no
        /// check against a fixed set.
        /// </summary>
        byte addresstype;
        byte addressnature;
        /// <summary>
        /// The five lines are separate strings. Any of them may be null, and none is joined or
        /// trimmed here, so code that prints the address must handle gaps such as Line2 being null
        /// between a filled Line1 and Line3.
        /// </summary>
        string line1;
        string line2;
        string line3;
        string line4;
        string line5;
        /// <summary>
        /// ZipCode is text, so leading zeros and letters are kept as entered.
        /// </summary>
        string zipcode;
        /// <summary>
        /// City and Country are independent references; nothing checks that the city lies in the
        /// stored country.
        /// </summary>
        CityReport city;
        CountryReport country;
        /// <summary>
        /// Phone, mobile, fax, web, geo code and mail are all plain strings with no format check.
        /// </summary>
        string phone;
        string mobile;
        string fax;
        string web;
        string geocode;
        string mail;
        /// <summary>
        /// The tax and excise identifiers from here to the end are stored as strings, so any text
        /// is accepted and none is parsed as a number.
        /// </summary>
        string vattinnumber;
        string vatcstnumber;
        string pan;
        string tan;
        string servicetaxnumber;
        string excisedivision;
        string exciserange;
        string excisecodenumber;
        string excisenotification;
        string excisecircle;
        /// <summary>
        /// ExciseCollectrate is held as text, so a rate such as 12.5 stays the string the caller
        /// gave, and no arithmetic is done on it.
        /// </summary>
        string excisecollectrate;
        string exciseregisternumber;
        #endregion

        #region Public Variables
        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual int ObjectTypeId
        {
            get { return objecttypeid; }
            set { this.objecttypeid = value; }
        }
        public virtual PartyBranchReport PartyBranch
        {
            get { return partybranch; }
            set { this.partybranch = value; }
        }
        public virtual byte AddressType
        {
            get { return addresstype; }
            set { this.addresstype = value; }
        }
        public virtual byte AddressNature
        {
            get { return addressnature; }
            set { this.addressnature = value; }
        }
        public virtual string Line1
        {
            get { return line1; }
            set { this.line1 = value; }
        }
        public virtual string Line2
        {
            get { return line2; }
            set { this.line2 = value; }
        }
        public virtual string Line3
        {
            get { return line3; }
            set { this.line3 = value; }
        }
        public virtual string Line4
        {
            get { return line4; }
            set { this.line4 = value; }
        }
        public virtual string Line5
        {
            get { return line5; }
            set { this.line5 = value; }
        }
        public virtual string ZipCode
        {
            get { return zipcode; }
            set { this.zipcode = value; }
        }
        public virtual CityReport City
        {
            get { return city; }
            set { this.city = value; }
        }
        public virtual CountryReport Country
        {
            get { return country; }
            set { this.country = value; }
        }
        public virtual string Phone
        {
            get { return phone; }
            set { this.phone = value; }
        }
        public virtual string Mobile
        {
            get { return mobile; }
            set { this.mobile = value; }
        }
        public virtual string Fax
        {
            get { return fax; }
            set { this.fax = value; }
        }
        public virtual string Web
        {
            get { return web; }
            set { this.web = value; }
        }
        public virtual string GeoCode
        {
            get { return geocode; }
            set { this.geocode = value; }
        }
        public virtual string Mail
        {
            get { return mail; }
            set { this.mail = value; }
        }
        public virtual string VATTINNumber
        {
            get { return vattinnumber; }
            set { this.vattinnumber = value; }
        }
        public virtual string VATCSTNumber
        {
            get { return vatcstnumber; }
            set { this.vatcstnumber = value; }
        }
        public virtual string PAN
        {
            get { return pan; }
            set { this.pan = value; }
        }
        public virtual string TAN
        {
            get { return tan; }
            set { this.tan = value; }
        }
        public virtual string ServiceTaxNumber
        {
            get { return servicetaxnumber; }
            set { this.servicetaxnumber = value; }
        }
        public virtual string ExciseDivision
        {
            get { return excisedivision; }
            set { this.excisedivision = value; }
        }
        public virtual string ExciseRange
        {
            get { return exciserange; }
            set { this.exciserange = value; }
        }
        public virtual string ExciseCodeNumber
        {
            get { return excisecodenumber; }
            set { this.excisecodenumber = value; }
        }
        public virtual string ExciseNotification
        {
            get { return excisenotification; }
            set { this.excisenotification = value; }
        }
        public virtual string ExciseCircle
        {
            get { return excisecircle; }
            set { this.excisecircle = value; }
        }
        public virtual string ExciseCollectrate
        {
            get { return excisecollectrate; }
            set { this.excisecollectrate = value; }
        }
        public virtual string ExciseRegisterNumber
        {
            get { return exciseregisternumber; }
            set { this.exciseregisternumber = value; }
        }
        #endregion
    }
}
