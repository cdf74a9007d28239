/*
 * Defines a target as a plain data object derived from GB4Master, with each member a virtual
 * property over a private field and no logic. It holds a main period and a comparison period, each
 * given both as a GBPeriod reference and as from and to dates. Byte flags choose quantity, cost
 * and value, and references name an item level, a split type, a cost category and an allocation
 * type.
 */
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity; using Evrenia.FrameworkDAL.Poco.Gcm; using Evrenia.FrameworkDAL.Poco.GBPeriod;
using System;

namespace TalraVia.Poco
{
    public class Target : GB4Master
    {
        private Int32 id;
        private String code;
        private String name;
        private Gcm itemlevel;
        /// <summary>
        /// PeriodType is a Byte stored next to both the GBPeriod references and the explicit dates;
        /// this class doesn't decide which of them applies or keep them in agreement.
        /// </summary>
        private Byte periodtype;
        private GBPeriod gbperiod;
        private GBPeriod comparegbperiod;
        /// <summary>
        /// The dates aren't checked against each other, so a FromDate after its ToDate is accepted;
        /// unset dates read as DateTime.MinValue.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        private DateTime comparefromdate;
        private DateTime comparetodate;
        /// <summary>
        /// IsQuantity, IsCost and IsValue are Bytes with no check, so several can be set at once
        /// and any value from 0 to 255 is stored.
        /// </summary>
        private Byte isquantity;
        private Byte iscost;
        private Byte isvalue;
        private Gcm splittype;
        private CostCategory costcategory;
        private AllocationType allocationtype;
        private String remarks;

        public virtual Int32 Id { get { return id; } set { id = value; } }
        public virtual String Code { get { return code; } set { code = value; } }
        public virtual String Name { get { return name; } set { name = value; } }
        public virtual Gcm ItemLevel { get { return itemlevel; } set { itemlevel = value; } }
        public virtual Byte PeriodType { get { return periodtype; } set { periodtype = value; } }
        public virtual GBPeriod GBPeriod { get { return gbperiod; } set { gbperiod = value; } }
        public virtual GBPeriod CompareGBPeriod { get { return comparegbperiod; } set { comparegbperiod = value; } }
        public virtual DateTime FromDate { get { return fromdate; } set { fromdate = value; } }
        public virtual DateTime ToDate { get { return todate; } set { todate = value; } }
        public virtual DateTime CompareFromDate { get { return comparefromdate; } set { comparefromdate = value; } }
        public virtual DateTime CompareToDate { get { return comparetodate; } set { comparetodate = value; } }
        public virtual Byte IsQuantity { get { return isquantity; } set { isquantity = value; } }
        public virtual Byte IsCost { get { return iscost; } set { iscost = value; } }
        public virtual Byte IsValue { get { return isvalue; } set { isvalue = value; } }
        public virtual Gcm SplitType { get { return splittype; } set { splittype = value; } }
        public virtual CostCategory CostCategory { get { return costcategory; } set { costcategory = value; } }
        public virtual AllocationType AllocationType { get { return allocationtype; } set { allocationtype = value; } }
        public virtual String Remarks { get { return remarks; } set { remarks = value; } }
    }
}
