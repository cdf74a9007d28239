/*
 * Holds one postal address with its contact numbers and its VAT and excise registration details.
 * The address hangs off a record named by the ObjectTypeId and ObjectId pair, as comments and
 * event-log rows name theirs. City, StandardRegion and Country are references to whole objects,
 * not names or ids, so reading a city name needs City to be set. Nothing here validates or formats
 * any value.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Address
{
    /// <summary>
    /// A postal address.
    /// </summary>
    [Serializable]
    public class Address
    {
        #region Fields
        /// <summary>
        /// Reads 0 until assigned, as the int default.
        /// </summary>
        private int id;
        /// <summary>
        /// The five address lines are plain strings with no length or content check; any of them
        /// may stay null.
        /// </summary>
        private string line1;
        private string line2;
        private string line3;
        private string line4;
        private string line5;
        private string zipcode;
        /// <summary>
        /// A null City, StandardRegion or Country leaves that part of the address unset, and
        /// reading a member through it then throws.
        /// </summary>
        private City.City city;
        private Region.Region standardregion;
        private Country.Country country;
        /// <summary>
        /// A pair read together: this field gives the kind of owning record, and objectid gives
        /// that record's id.
        /// </summary>
        private int objecttypeid;
        private int objectid;
        private string phone;
        private string mobile;
        private string fax;
        private string web;
        /// <summary>
        /// All registration values are strings, so leading zeros and letters are kept as entered.
        /// </summary>
        private string vattinnumber;
        private string vatcstnumber;
        private string excisedivision;
        private string exciserange;
        private string excisecodenumber;
        private string excisenotification;
        private string excisecircle;
        private string excisecollectrate;
        private string exciseregisternumber;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Line1 { get { return line1; } set { line1 = value; } }
        public virtual string Line2 { get { return line2; } set { line2 = value; } }
        public virtual string Line3 { get { return line3; } set { line3 = value; } }
        public virtual string Line4 { get { return line4; } set { line4 = value; } }
        public virtual string Line5 { get { return line5; } set { line5 = value; } }
        public virtual string ZipCode { get { return zipcode; } set { zipcode = value; } }
        public virtual City.City City { get { return city; } set { city = value; } }
        /// <summary>Region (state/province) the address lies in.</summary>
        public virtual Region.Region StandardRegion { get { return standardregion; } set { standardregion = value; } }
        public virtual Country.Country Country { get { return country; } set { country = value; } }
        public virtual int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public virtual int ObjectId { get { return objectid; } set { objectid = value; } }
        public virtual string Phone { get { return phone; } set { phone = value; } }
        public virtual string Mobile { get { return mobile; } set { mobile = value; } }
        public virtual string Fax { get { return fax; } set { fax = value; } }
        public virtual string Web { get { return web; } set { web = value; } }
        /// <summary>VAT and excise registration of the address (the as-such annexure reads them).</summary>
        public virtual string VATTINNumber { get { return vattinnumber; } set { vattinnumber = value; } }
        public virtual string VATCSTNumber { get { return vatcstnumber; } set { vatcstnumber = value; } }
        public virtual string ExciseDivision { get { return excisedivision; } set { excisedivision = value; } }
        public virtual string ExciseRange { get { return exciserange; } set { exciserange = value; } }
        public virtual string ExciseCodeNumber { get { return excisecodenumber; } set { excisecodenumber = value; } }
        public virtual string ExciseNotification { get { return excisenotification; } set { excisenotification = value; } }
        public virtual string ExciseCircle { get { return excisecircle; } set { excisecircle = value; } }
        public virtual string ExciseCollectrate { get { return excisecollectrate; } set { excisecollectrate = value; } }
        public virtual string ExciseRegisterNumber { get { return exciseregisternumber; } set { exciseregisternumber = value; } }
        #endregion
    }
}
