/*
 * Describes one target for an organisation unit: the Target it belongs to, a primary period with
 * its own from and to dates, a second comparison period with its own dates, and the detail rows in
 * TargetDataDetailArray. The period objects and the date pairs are stored side by side, and
 * nothing here keeps them consistent. A caller that changes one must update the other.
 */
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.GBPeriod;
using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    public class TargetData : GB4Master
    {
        #region "Class Variables"

        private int id;
        private Target target;
        private OrganizationUnit ou;
        private GBPeriodDetail gbperioddetial;
        private DateTime fromdate;
        private DateTime todate;
        /// <summary>
        /// The second period's object and its comparefromdate and comparetodate are independent of
        /// the primary period's fields, and all three may be left unset.
        /// </summary>
        private GBPeriodDetail comparegbperioddetail;
        private DateTime comparefromdate;
        private DateTime comparetodate;
        /// <summary>
        /// This list is null until one is assigned.
        /// </summary>
        private IList<TargetDataDetail> targetdatadetailarray;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual Target Target { get { return target; } set { this.target = value; } }
        public virtual OrganizationUnit OU { get { return ou; } set { this.ou = value; } }
        public virtual GBPeriodDetail GBPeriodDetail { get { return gbperioddetial; } set { this.gbperioddetial = value; } }
        public virtual DateTime FromDate { get { return fromdate; } set { this.fromdate = value; } }
        public virtual DateTime ToDate { get { return todate; } set { this.todate = value; } }
        public virtual GBPeriodDetail CompareGBPeriodDetail { get { return comparegbperioddetail; } set { this.comparegbperioddetail = value; } }
        public virtual DateTime CompareFromDate { get { return comparefromdate; } set { this.comparefromdate = value; } }
        public virtual DateTime CompareToDate { get { return comparetodate; } set { this.comparetodate = value; } }
        public virtual IList<TargetDataDetail> TargetDataDetailArray { get { return targetdatadetailarray; } set { this.targetdatadetailarray = value; } }

        #endregion  

    }
}
