/*
 * Holds a usage document header: period, organisation unit, business transaction type, a number
 * and usage date, reference number and date, a start and end date, and its UsageDetail rows. Each
 * UsageDetail carries its own start and end dates, and nothing here keeps them within the header's
 * range.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    public class Usage : GB4Transaction 
    {
        #region "Class Variables"

        private int id;
        private Period period;
        private OrganizationUnit ou;
        private BIZTransactionType biztransactiontype;
        private string number;
        private DateTime usagedate;
        private string referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// Start and end dates default to DateTime.MinValue when unset. An end earlier than the
        /// start is stored as given.
        /// </summary>
        private DateTime startdate;
        private DateTime enddate;
        /// <summary>
        /// This list is null until one is assigned. Each row's Usage back link is set separately.
        /// </summary>
        private IList<UsageDetail> usagedetailarray;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual Period Period { get { return period; } set { this.period = value; } }
        public virtual OrganizationUnit OU { get { return ou; } set { this.ou = value; } }
        public virtual BIZTransactionType BizTransactionType { get { return biztransactiontype; } set { this.biztransactiontype = value; } }
        public virtual string Number { get { return number; } set { this.number = value; } }
        public virtual DateTime UsageDate { get { return usagedate; } set { this.usagedate = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { this.referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual DateTime StartDate { get { return startdate; } set { this.startdate = value; } }
        public virtual DateTime EndDate { get { return enddate; } set { this.enddate = value; } }
        public virtual IList<UsageDetail> UsageDetailArray { get { return usagedetailarray; } set { this.usagedetailarray = value; } }

        #endregion      
    }
}
