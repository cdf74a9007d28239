/*
 * Describes a delivery route for reporting: origin and destination as country and port references,
 * plus a mode, a day count and a type. Each is exposed through a virtual property that stores its
 * value without checks.
 */
namespace TalraVia.Poco.Reporting
{
    using Evrenia.FrameworkDAL.Poco.Reporting;
    using System;

    public class DeliveryReport
    {
        #region Private Variables
        int id;//Dtid
        byte type;//Dttype
        /// <summary>
        /// The country and port references start null and are assigned independently, so this class
        /// does not require a port to match the country held beside it.
        /// </summary>
        CountryReport fromcountry;//Dtfromcountry
        CountryReport tocountry;//Dttocountry
        PortReport fromport;//Dtfromport
        PortReport toport;//Dttoport
        byte modeofdelivery;//Dtmode
        /// <summary>
        /// A byte, so the number of days runs from 0 to 255 and cannot be negative.
        /// </summary>
        byte noofdays;//Dtdays
        #endregion

        #region Public Variables
        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual byte Type
        {
            get { return type; }
            set { this.type = value; }
        }
        public virtual CountryReport FromCountry
        {
            get { return fromcountry; }
            set { this.fromcountry = value; }
        }
        public virtual CountryReport ToCountry
        {
            get { return tocountry; }
            set { this.tocountry = value; }
        }
        public virtual PortReport FromPort
        {
            get { return fromport; }
            set { this.fromport = value; }
        }
        public virtual PortReport ToPort
        {
            get { return toport; }
            set { this.toport = value; }
        }
        public virtual byte ModeOfDelivery
        {
            get { return modeofdelivery; }
            set { this.modeofdelivery = value; }
        }
        public virtual byte NoOfDays
        {
            get { return noofdays; }
            set { this.noofdays = value; }
        }
        #endregion
    }
}
