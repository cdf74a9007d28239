/*
 * Defines a duty tariff with a code, a name, remarks, a Gcm value named duty drawback and a tariff
 * type byte. It derives from GB4Master and holds data only.
 */
using System;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Gcm;

namespace TalraVia.Poco
{
    public class DutyTariff : GB4Master
    {
        private System.Int32 id;
        private System.String code;
        private System.String name;
        private System.String remarks;
        private Gcm dutydrawback;
        /// <summary>
        /// Tariff type is stored as a raw byte from 0 to 255 with no check, and the meaning of each
        /// value is up to the code that sets and reads it.
        /// </summary>
        private System.Byte tarifftype;

        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }

        public virtual System.String Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public virtual System.String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public virtual System.String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }

        public virtual Gcm DutyDrawBack
        {
            get { return this.dutydrawback; }
            set { this.dutydrawback = value; }
        }

        public virtual System.Byte TariffType
        {
            get { return this.tarifftype; }
            set { this.tarifftype = value; }
        }

        public DutyTariff() : base() { }
    }

}
