/*
 * Holds one serial-numbered line of a DutyTariffVersion that pairs a DutyTariff with a DutyTable.
 * The class declares no base class, so its explicit : base() call goes to object.
 */
using System;

namespace TalraVia.Poco
{
    public class DutyTariffVersionDetail

    {
        private System.Int32 id;
        private DutyTariffVersion dutytariffversion;
        /// <summary>
        /// Slno is a 16-bit integer, and nothing here keeps serial numbers unique or in sequence
        /// within a version.
        /// </summary>
        private System.Int16 slno;
        private DutyTariff dutytariff;
        private DutyTable dutytable;

        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }

        public virtual DutyTariffVersion DutyTariffVersion
        {
            get { return this.dutytariffversion; }
            set { this.dutytariffversion = value; }
        }

        public virtual System.Int16 Slno
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        public virtual DutyTariff DutyTariff
        {
            get { return this.dutytariff; }
            set { this.dutytariff = value; }
        }

        public virtual DutyTable DutyTable
        {
            get { return this.dutytable; }
            set { this.dutytable = value; }
        }


        public DutyTariffVersionDetail()
            : base()
        {

        }
    }

}
