/*
 * Holds a scheme master record: its code, name, several byte-coded settings, and a validity window
 * given as dates plus short time values. It also holds a party criteria, a price list type,
 * remarks, and two child lists of organization units and items. Properties are virtual
 * pass-throughs to private fields, with no check that the window is ordered or that the lists are
 * non-null. Each child SchemeOU and SchemeItem holds its own Scheme reference, which this class
 * does not set when the lists are assigned.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.LogisticsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Criteria;
using TalraVia.Poco;

namespace TalraVia.Poco
{
    public  class Scheme : GB4Master
    {
        #region Variables
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Nature, IsSlab, BasedOn and SchemeType are raw bytes, so any value from 0 to 255 is
        /// accepted. Nothing here maps them to cases or ties them to the child lists.
        /// </summary>
        private byte nature;
        private byte isslab;
        private byte basedon;
        /// <summary>
        /// Dates start at DateTime.MinValue and times at 0 on a new instance. Nothing checks that
        /// the from values precede the to values, so an inverted window is stored as given.
        /// </summary>
        private DateTime validfromdate;
        private DateTime validtodate;
        /// <summary>
        /// The times are shorts kept apart from the dates, so their range is -32768 to 32767. How
        /// they combine with the dates is left to callers.
        /// </summary>
        private short validfromtime;
        private short validtotime;
        /// <summary>
        /// The field name ends in id but holds the CriteriaConfig object exposed as PartyCriteria.
        /// Likewise, pricelisttypeid below holds the PriceListType object.
        /// </summary>
        private CriteriaConfig partycriteriaid;
        private PriceListType pricelisttypeid;
        private string remarks;
        /// <summary>
        /// Both child lists are null until assigned. The setters store the caller's list reference,
        /// so later edits to that list show through the properties.
        /// </summary>
        private IList<SchemeOU> schemeoudetailarray;
        private IList<SchemeItem> schemeitemdetailarray;
        private byte schemetype;
        #endregion
        #region Properties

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

        public virtual string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public virtual byte Nature
        {
            get
            {
                return nature;
            }
            set
            {
                nature = value;
            }
        }

        public virtual byte IsSlab
        {
            get
            {
                return isslab;
            }
            set
            {
                isslab = value;
            }
        }


        public virtual byte BasedOn
        {
            get
            {
                return basedon;
            }
            set
            {
                basedon = value;
            }
        }

        public virtual DateTime ValidFromDate
        {
            get
            {
                return validfromdate;
            }
            set
            {
                validfromdate = value;
            }
        }

        public virtual DateTime ValidToDate
        {
            get
            {
                return validtodate;
            }
            set
            {
                validtodate = value;
            }
        }
        public virtual short ValidFromTime
        {
            get
            {
                return validfromtime;
            }
            set
            {
                validfromtime = value;
            }
        }
        public virtual short ValidToTime
        {
            get
            {
                return validtotime;
            }
            set
            {
                validtotime = value;
            }
        }

        public virtual CriteriaConfig PartyCriteria
        {
            get
            {
                return partycriteriaid;
            }
            set
            {
                partycriteriaid = value;
            }
        }

        public virtual PriceListType PriceListType
        {
            get
            {
                return pricelisttypeid;
            }
            set
            {
                pricelisttypeid = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }


        public virtual IList<SchemeOU> SchemeOUDetailArray
        {
            get
            {
                return schemeoudetailarray;
            }
            set
            {
                schemeoudetailarray = value;
            }
        }

        public virtual IList<SchemeItem> SchemeItemDetailArray
        {
            get
            {
                return schemeitemdetailarray;
            }
            set
            {
                schemeitemdetailarray = value;
            }
        }
        public virtual byte SchemeType
        {
            get
            {
                return schemetype;
            }
            set
            {
                schemetype = value;
            }
        }
        #endregion

    }
}
