/*
 * Holds a period set's id, its overall from and to dates and a short period type. Each
 * GBPeriodDetail points back to it.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.GBPeriod
{
    /// <summary>
    /// A period set: a calendar split into period details.
    /// </summary>
    [Serializable]
    public class GBPeriod
    {
        #region Fields
        private int id;
        /// <summary>
        /// Nothing here checks that the from date is on or before the to date.
        /// </summary>
        private DateTime gbperiodfromdate;
        private DateTime gbperiodtodate;
        private short periodtype;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual DateTime GBPeriodFromDate { get { return gbperiodfromdate; } set { gbperiodfromdate = value; } }
        public virtual DateTime GBPeriodToDate { get { return gbperiodtodate; } set { gbperiodtodate = value; } }
        public virtual short PeriodType { get { return periodtype; } set { periodtype = value; } }
        #endregion
    }
}
