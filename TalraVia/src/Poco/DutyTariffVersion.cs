/*
 * Represents a dated version of duty tariffs. It holds a with-effect-from and with-effect-to date
 * pair and a list of detail lines, where each DutyTariffVersionDetail points back to its version.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class DutyTariffVersion : GB4Master
    {
        private System.Int32 id;
        private System.DateTime witheffectfrom;
        /// <summary>
        /// No check keeps the end date after the start date, and a date that was never set reads as
        /// DateTime.MinValue. The detail list starts null until it is assigned.
        /// </summary>
        private System.DateTime witheffectto;
        //Aggregation
        private IList<TalraVia.Poco.DutyTariffVersionDetail> dutytariffversiondetailarray;

        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }

        public virtual System.DateTime WithEffectFrom
        {
            get { return this.witheffectfrom; }
            set { this.witheffectfrom = value; }
        }

        public virtual System.DateTime WithEffectTo
        {
            get { return this.witheffectto; }
            set { this.witheffectto = value; }
        }

        //Aggregation
        public virtual IList<TalraVia.Poco.DutyTariffVersionDetail> DutyTariffVersionDetailArray
        {
            get { return this.dutytariffversiondetailarray; }
            set { this.dutytariffversiondetailarray = value; }
        }

        public DutyTariffVersion()
            : base()
        {

        }
    }

}
