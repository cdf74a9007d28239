/*
 * Holds one sub-period of a GBPeriod: its serial number, a name, and its own from and to dates.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.GBPeriod
{
    /// <summary>
    /// One period of a period set.
    /// </summary>
    [Serializable]
    public class GBPeriodDetail
    {
        #region Fields
        private int id;
        /// <summary>
        /// The link runs only from detail to set; GBPeriod holds no list of its details.
        /// </summary>
        private GBPeriod gbperiod;
        /// <summary>
        /// Nothing here keeps serial numbers unique within a set or keeps the sub-period dates
        /// inside the set's range.
        /// </summary>
        private short slno;
        private string subperiodname;
        private DateTime subperiodfromdate;
        private DateTime subperiodtodate;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual GBPeriod GBPeriod { get { return gbperiod; } set { gbperiod = value; } }
        public virtual short SlNo { get { return slno; } set { slno = value; } }
        public virtual string SubPeriodName { get { return subperiodname; } set { subperiodname = value; } }
        public virtual DateTime SubPeriodFromDate { get { return subperiodfromdate; } set { subperiodfromdate = value; } }
        public virtual DateTime SubPeriodToDate { get { return subperiodtodate; } set { subperiodtodate = value; } }
        #endregion
    }
}
