/*
 * Holds a rate sheet header: its number and date, a reference number and date, the period,
 * organization unit and business transaction type, the FromDate to ToDate window it covers and the
 * City it applies to. Its lines are RateDetail rows in RateDetailArray, each pointing back through
 * Rate and carrying its own currency. It derives from GB4Transaction, and every accessor here only
 * stores or returns its field.
 */
using System;
using System.Collections.Generic;

using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.City;

namespace TalraVia.Poco
{
    /// <summary>
    /// The constructor sets nothing, so a new rate has DateTime.MinValue for all four dates, null
    /// references and a null detail list.
    /// </summary>
    public class Rate : GB4Transaction
    {
        public Rate()
        {
        }

        private int id;
        private Period period;
        private OrganizationUnit ou;
        private BIZTransactionType biztransactiontype;
        private string ratenumber;
        private DateTime ratedate;
        private string referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// FromDate and ToDate are not checked against each other or against RateDate. With both
        /// unset they both equal DateTime.MinValue, and the window is a single instant.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        /// <summary>
        /// Holds at most one City, and null leaves the rate tied to none.
        /// </summary>
        private City city;
        /// <summary>
        /// Declared through the imported IList, the same type the property spells out in full, and
        /// it starts null.
        /// </summary>
        private IList<RateDetail> ratedetailarray;

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public virtual Period Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
            }
        }

        public virtual OrganizationUnit OU
        {
            get
            {
                return ou;
            }
            set
            {
                ou = value;
            }
        }

        public virtual BIZTransactionType BizTransactionType
        {
            get
            {
                return biztransactiontype;
            }
            set
            {
                biztransactiontype = value;
            }
        }

        public virtual string RateNumber
        {
            get
            {
                return ratenumber;
            }
            set
            {
                ratenumber = value;
            }
        }

        public virtual DateTime RateDate
        {
            get
            {
                return ratedate;
            }
            set
            {
                ratedate = value;
            }
        }

        public virtual string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }

        public virtual DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }

        public virtual DateTime FromDate
        {
            get
            {
                return fromdate;
            }
            set
            {
                fromdate = value;
            }
        }

        public virtual DateTime ToDate
        {
            get
            {
                return todate;
            }
            set
            {
                todate = value;
            }
        }

        public virtual City City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }

        public virtual System.Collections.Generic.IList<RateDetail> RateDetailArray
        {
            get
            {
                return ratedetailarray;
            }
            set
            {
                ratedetailarray = value;
            }
        }

    }
}
