/*
 * Carries an address in the shape reports read it: five free-text lines, contact numbers, tax and
 * excise registration strings, two byte-valued kinds, and links to a city, a state, a country and
 * a standard region, each of those another report class. Every property is a virtual pass-through
 * to its private field with no validation, so empty or null strings reach the report as they are.
 * The class is marked Serializable, so its linked report objects are serialized along with it.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// An address as reports show it.
    /// </summary>
    [Serializable]
    public class AddressReport
    {
        #region Fields
        private int id;
        private string line1;
        private string line2;
        private string line3;
        private string line4;
        private string line5;
        /// <summary>
        /// Both kinds are bytes, so they hold only 0 to 255 and are 0 when never set.
        /// </summary>
        private byte addressNature;
        private byte addressType;
        /// <summary>
        /// Excise, tax and registration numbers are strings rather than numbers, so leading zeros
        /// and letters are kept unchanged.
        /// </summary>
        private string exciseCircle;
        private string exciseCodeNumber;
        private string exciseCollectrate;
        private string exciseDivision;
        private string exciseNotification;
        private string exciseRange;
        private string exciseRegisterNumber;
        private string fax;
        private string geoCode;
        private string mail;
        private string mobile;
        private string pAN;
        private string phone;
        private string serviceTaxNumber;
        private string tAN;
        private string vATCSTNumber;
        private string vATTINNumber;
        private string web;
        private string zipCode;
        /// <summary>
        /// The owner of the address is kept only as two plain ints, not an object link, so a report
        /// cannot navigate to it from here; both are 0 when unset.
        /// </summary>
        private int objectId;
        private int objectTypeId;
        private string gSTIn;
        /// <summary>
        /// Each link is null until set, so a report that reads City.Name or the like must expect a
        /// missing object.
        /// </summary>
        private CityReport city;
        private CountryReport country;
        /// <summary>
        /// State carries its own Country, so an address reaches a country both directly and through
        /// its state; nothing here keeps the two the same.
        /// </summary>
        private RegionReport standardRegion;
        private StateReport state;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Line1 { get { return line1; } set { line1 = value; } }
        public virtual string Line2 { get { return line2; } set { line2 = value; } }
        public virtual string Line3 { get { return line3; } set { line3 = value; } }
        public virtual string Line4 { get { return line4; } set { line4 = value; } }
        public virtual string Line5 { get { return line5; } set { line5 = value; } }
        public virtual byte AddressNature { get { return addressNature; } set { addressNature = value; } }
        public virtual byte AddressType { get { return addressType; } set { addressType = value; } }
        public virtual string ExciseCircle { get { return exciseCircle; } set { exciseCircle = value; } }
        public virtual string ExciseCodeNumber { get { return exciseCodeNumber; } set { exciseCodeNumber = value; } }
        public virtual string ExciseCollectrate { get { return exciseCollectrate; } set { exciseCollectrate = value; } }
        public virtual string ExciseDivision { get { return exciseDivision; } set { exciseDivision = value; } }
        public virtual string ExciseNotification { get { return exciseNotification; } set { exciseNotification = value; } }
        public virtual string ExciseRange { get { return exciseRange; } set { exciseRange = value; } }
        public virtual string ExciseRegisterNumber { get { return exciseRegisterNumber; } set { exciseRegisterNumber = value; } }
        public virtual string Fax { get { return fax; } set { fax = value; } }
        public virtual string GeoCode { get { return geoCode; } set { geoCode = value; } }
        public virtual string Mail { get { return mail; } set { mail = value; } }
        public virtual string Mobile { get { return mobile; } set { mobile = value; } }
        public virtual string PAN { get { return pAN; } set { pAN = value; } }
        public virtual string Phone { get { return phone; } set { phone = value; } }
        public virtual string ServiceTaxNumber { get { return serviceTaxNumber; } set { serviceTaxNumber = value; } }
        public virtual string TAN { get { return tAN; } set { tAN = value; } }
        public virtual string VATCSTNumber { get { return vATCSTNumber; } set { vATCSTNumber = value; } }
        public virtual string VATTINNumber { get { return vATTINNumber; } set { vATTINNumber = value; } }
        public virtual string Web { get { return web; } set { web = value; } }
        public virtual string ZipCode { get { return zipCode; } set { zipCode = value; } }
        public virtual int ObjectId { get { return objectId; } set { objectId = value; } }
        public virtual int ObjectTypeId { get { return objectTypeId; } set { objectTypeId = value; } }
        /// <summary>
        /// GSTIn, like the other registration numbers, is a free string with no format check here.
        /// </summary>
        public virtual string GSTIn { get { return gSTIn; } set { gSTIn = value; } }
        public virtual CityReport City { get { return city; } set { city = value; } }
        public virtual CountryReport Country { get { return country; } set { country = value; } }
        public virtual RegionReport StandardRegion { get { return standardRegion; } set { standardRegion = value; } }
        public virtual StateReport State { get { return state; } set { state = value; } }
        #endregion
    }
}
