/*
 * Ties a scheme to an organization unit or organization group, with its own validity dates and
 * short time values. Properties pass straight through to fields. Nothing checks that OU or OUGroup
 * is set, that the window is ordered, or that it lies within the parent Scheme's window.
 */
using System;
using Evrenia.AdminDAL.Poco;

namespace TalraVia.Poco
{
    public  class SchemeOU
    {
        #region Variables

        private int id;
        /// <summary>
        /// The field names end in id but hold the Scheme and OrganizationUnit objects exposed as
        /// Scheme and OU.
        /// </summary>
        private Scheme schemeid;
        private OrganizationUnit ouid;
        /// <summary>
        /// Dates start at DateTime.MinValue and times at 0 until set. These values are separate
        /// from Scheme's ValidFromDate and ValidToDate and are not copied from them.
        /// </summary>
        private DateTime validfrom;
        private DateTime validto;
        private short validfromtime;
        private short validtotime;
        private OrganizationGroup ougroup;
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
        public virtual Scheme Scheme
        {
            get
            {
                return schemeid;
            }
            set
            {
                schemeid = value;
            }
        }

        public virtual OrganizationUnit OU
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }
        public virtual DateTime ValidFrom
        {
            get
            {
                return validfrom;
            }
            set
            {
                validfrom = value;
            }
        }

        public virtual DateTime ValidTo
        {
            get
            {
                return validto;
            }
            set
            {
                validto = value;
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

        public virtual OrganizationGroup OUGroup
        {
            get
            {
                return ougroup;
            }
            set
            {
                ougroup = value;
            }
        }
        #endregion
    }
}
