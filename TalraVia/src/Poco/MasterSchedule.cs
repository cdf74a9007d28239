/*
 * Holds the header of a master schedule: code, name, an organization type with a unit and a group,
 * four byte flags, a demand type, a validity date and the list of MasterScheduleDetail rows.
 * Properties are virtual pass-throughs with no validation. The detail list starts null and is
 * stored by reference. Each detail's MasterSchedule back-reference must be set separately, because
 * nothing here links the two sides.
 */
using System;
using System.Collections.Generic;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class MasterSchedule : GB4Master
    {
        int id;
        string code;
        string name;
        /// <summary>
        /// OrganizationType is stored beside both OU and OUGroup. Nothing ensures that only one of
        /// them is set or that the set one matches the type, so both may be filled or both may be
        /// null.
        /// </summary>
        byte organizationtype;
        OrganizationUnit ou;
        OrganizationGroup ougroup;
        /// <summary>
        /// IsIncludeInATP, IsTrackConversion, IsAutoRelease and IsPending are bytes. Any value from
        /// 0 to 255 is stored, not only 0 and 1.
        /// </summary>
        byte isincludeinatp;
        byte istrackconversion;
        byte isautorelease;
        byte ispending;
        byte demandtype;
        /// <summary>
        /// ValidTillDate reads DateTime.MinValue until set, and no comparison with any detail date
        /// happens here.
        /// </summary>
        DateTime validtilldate;
        /// <summary>
        /// Backs MasterScheduleDetailArray and is null until assigned. The setter keeps the
        /// caller's list itself, so later changes to that list are visible here.
        /// </summary>
        IList<MasterScheduleDetail> masterscheduledetail;

        public virtual int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        public virtual string Code
        {
            set
            {
                code = value;
            }
            get
            {
                return code;
            }
        }
        public virtual string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }
        public virtual byte OrganizationType
        {
            set
            {
                organizationtype = value;
            }
            get
            {
                return organizationtype;
            }
        }
        public virtual OrganizationUnit OU
        {
            set
            {
                ou = value;
            }
            get
            {
                return ou;
            }
        }
        public virtual OrganizationGroup OUGroup
        {
            set
            {
                ougroup = value;
            }
            get
            {
                return ougroup;
            }
        }
        public virtual byte IsIncludeInATP
        {
            set
            {
                isincludeinatp = value;
            }
            get
            {
                return isincludeinatp;
            }
        }
        public virtual byte IsTrackConversion
        {
            set
            {
                istrackconversion = value;
            }
            get
            {
                return istrackconversion;
            }
        }
        public virtual byte IsAutoRelease
        {
            set
            {
                isautorelease = value;
            }
            get
            {
                return isautorelease;
            }
        }
        public virtual byte IsPending
        {
            set
            {
                ispending = value;
            }
            get
            {
                return ispending;
            }
        }
        public virtual byte DemandType
        {
            set
            {
                demandtype = value;
            }
            get
            {
                return demandtype;
            }
        }
        public virtual DateTime ValidTillDate
        {
            set
            {
                validtilldate = value;
            }
            get
            {
                return validtilldate;
            }
        }

        public virtual IList<MasterScheduleDetail> MasterScheduleDetailArray
        {
            set
            {
                masterscheduledetail = value;
            }
            get
            {
                return masterscheduledetail;
            }
        }
    }
}
