/*
 * Describes a delivery route whose origin and destination are each given at three levels: country,
 * port and city. It also holds a type byte, a mode of delivery byte and a number of days. Every
 * member is a virtual property over a private field on GB4Master, so the class holds data only and
 * does not check whether the from and to sides differ or agree.
 */
using System;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.City;
using Evrenia.FrameworkDAL.Poco.Country;
using Evrenia.FrameworkDAL.Poco.Port;
using TalraVia.Poco;

namespace TalraVia.Poco
{
    public class Delivery : GB4Master
    {
        private System.Int32 id;
        private System.Byte type;
        private Country fromcountry;
        private Country tocountry;
        private Port fromport;
        private Port toport;
        private System.Byte modeofdelivery;
        /// <summary>
        /// Number of days is a byte, so it can hold only 0 to 255. Assigning a larger int needs an
        /// explicit cast, which wraps in an unchecked context; for example, (byte)300 becomes 44.
        /// </summary>
        private System.Byte noofdays;
        private City fromcity;
        private City tocity;


        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }
        public virtual System.Byte Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public virtual Country FromCountry
        {
            get { return this.fromcountry; }
            set { this.fromcountry = value; }
        }

        public virtual Country ToCountry
        {
            get { return this.tocountry; }
            set { this.tocountry = value; }
        }

        public virtual Port FromPort
        {
            get { return this.fromport; }
            set { this.fromport = value; }
        }

        public virtual Port ToPort
        {
            get { return this.toport; }
            set { this.toport = value; }
        }
        public virtual City FromCity
        {
            get { return this.fromcity; }
            set { this.fromcity = value; }
        }

        public virtual City ToCity
        {
            get { return this.tocity; }
            set { this.tocity = value; }
        }

        public virtual System.Byte ModeOfDelivery
        {
            get { return this.modeofdelivery; }
            set { this.modeofdelivery = value; }
        }

        public virtual System.Byte NoOfDays
        {
            get { return this.noofdays; }
            set { this.noofdays = value; }
        }

        public Delivery()
            : base()
        {

        }
    }
    
}
