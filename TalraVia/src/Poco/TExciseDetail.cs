/*
 * Holds one line of an excise transaction: a back link to its TExcise header, a serial number, a
 * link into the Excise register with that register's own serial number, a type code, particulars,
 * a duty tariff and six separate amounts. The amounts are independent doubles and no total is
 * computed here, so any sum across them is done by the caller.
 */
using Evrenia.AccountsDAL.Poco;
using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class TExciseDetail : GB4Transaction
    {
        #region "Class Variables"

        private int id;
        /// <summary>
        /// Back reference to the header. Adding this row to the header's TExciseDetailArray does
        /// not set it, so both are assigned.
        /// </summary>
        private TExcise excise;
        private short slno;
        private Excise exciseregister;
        /// <summary>
        /// Stored separately from slno. Both are shorts, so neither can hold a value above 32767.
        /// </summary>
        private short exciseregisterslno;
        private byte type;
        private string particulars;
        private DutyTariff dutytariff;
        private double bedamount;
        private double aedamount;
        private double cessamount;
        private double hecessamount;
        private double miscamount;
        private double stamount;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual TExcise Excise { get { return excise; } set { this.excise = value; } }
        public virtual short Slno { get { return slno; } set { this.slno = value; } }
        public virtual Excise ExciseRegister { get { return exciseregister; } set { this.exciseregister = value; } }
        public virtual short ExciseRegisterSlno { get { return exciseregisterslno; } set { this.exciseregisterslno = value; } }
        public virtual byte Type { get { return type; } set { this.type = value; } }
        public virtual string Particulars { get { return particulars; } set { this.particulars = value; } }
        public virtual DutyTariff DutyTariff { get { return dutytariff; } set { this.dutytariff = value; } }
        public virtual double BedAmount { get { return bedamount; } set { this.bedamount = value; } }
        public virtual double AedAmount { get { return aedamount; } set { this.aedamount = value; } }
        public virtual double CessAmount { get { return cessamount; } set { this.cessamount = value; } }
        public virtual double HecessAmount { get { return hecessamount; } set { this.hecessamount = value; } }
        public virtual double MiscAmount { get { return miscamount; } set { this.miscamount = value; } }
        public virtual double StAmount { get { return stamount; } set { this.stamount = value; } }

        #endregion  
    }
}
