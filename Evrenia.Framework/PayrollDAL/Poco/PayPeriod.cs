/*
 * Carries one pay period as a serializable object whose virtual properties each read and write
 * their own private field directly.
 */
using System;

namespace Evrenia.PayrollDAL.Poco
{
    /// <summary>
    /// A pay period (MPAYPERIOD): the dates it runs from and to.
    /// </summary>
    [Serializable]
    public class PayPeriod
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private DateTime fromdate;
        private DateTime todate;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        /// <summary>
        /// No setter compares the two dates, so a FromDate later than ToDate is kept as set; both
        /// DateTime fields hold DateTime.MinValue until assigned.
        /// </summary>
        public virtual DateTime FromDate { get { return fromdate; } set { this.fromdate = value; } }
        public virtual DateTime ToDate { get { return todate; } set { this.todate = value; } }

        #endregion
    }
}
