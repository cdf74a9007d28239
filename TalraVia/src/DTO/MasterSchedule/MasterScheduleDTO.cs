/*
 * Holds one master schedule header: its organization unit and group, flag and status bytes, audit
 * fields, and the detail lines that belong to it. Header and lines are linked only by keeping
 * MasterScheduleDetailDTO objects in MasterScheduleDetailArray. Each line also carries its own
 * MasterScheduleId, code and name, and nothing here keeps those in step with the header. Every
 * member is a plain field-backed property with no checks, so any consistency must come from the
 * code that fills it.
 */
using System;

using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.MasterSchedule
{
    /// <summary>
    /// Ints left unset read 0, except OUId and OUGroupId, which start at -1. Unset DateTime fields
    /// read DateTime.MinValue, except MasterScheduleValidTillDate.
    /// </summary>
    public class MasterScheduleDTO
    {
        private int masterscheduleid;
        public int MasterScheduleId
        {
            get { return masterscheduleid; }
            set { masterscheduleid = value; }
        }
        private string masterschedulecode;
        public string MasterScheduleCode
        {
            get { return masterschedulecode; }
            set { masterschedulecode = value; }
        }
        private string masterschedulename;
        public string MasterScheduleName
        {
            get { return masterschedulename; }
            set { masterschedulename = value; }
        }
        private byte masterscheduleorganizationtype;
        public byte MasterScheduleOrganizationType
        {
            get { return masterscheduleorganizationtype; }
            set { masterscheduleorganizationtype = value; }
        }
        /// <summary>
        /// Starts at -1, not the int default 0. A header built without an organization unit
        /// therefore carries -1 here, and a test for 0 will not treat it as unset.
        /// </summary>
        private int ouid=-1;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        /// <summary>
        /// Same -1 start as OUId. The group and the unit are set separately, and nothing here
        /// checks that they match each other.
        /// </summary>
        private int ougroupid=-1;
        public int OUGroupId
        {
            get { return ougroupid; }
            set { ougroupid = value; }
        }
        private string ougroupcode;
        public string OUGroupCode
        {
            get { return ougroupcode; }
            set { ougroupcode = value; }
        }
        private string ougroupname;
        public string OUGroupName
        {
            get { return ougroupname; }
            set { ougroupname = value; }
        }
        /// <summary>
        /// These flags are bytes, not bools, so any value from 0 to 255 is stored as given. Nothing
        /// in this class limits them to 0 and 1.
        /// </summary>
        private byte masterscheduleisincludeinatp;
        public byte MasterScheduleIsIncludeInATP
        {
            get { return masterscheduleisincludeinatp; }
            set { masterscheduleisincludeinatp = value; }
        }
        private byte masterscheduleistrackconversion;
        public byte MasterScheduleIsTrackConversion
        {
            get { return masterscheduleistrackconversion; }
            set { masterscheduleistrackconversion = value; }
        }
        private byte masterscheduleisautorelease;
        public byte MasterScheduleIsAutoRelease
        {
            get { return masterscheduleisautorelease; }
            set { masterscheduleisautorelease = value; }
        }
        private byte masterscheduleispending;
        public byte MasterScheduleIsPending
        {
            get { return masterscheduleispending; }
            set { masterscheduleispending = value; }
        }
        private byte masterscheduledemandtype;
        public byte MasterScheduleDemandType
        {
            get { return masterscheduledemandtype; }
            set { masterscheduledemandtype = value; }
        }
        /// <summary>
        /// Parsed by Convert.ToDateTime every time an instance is built, using the current culture.
        /// A header with no end date set therefore reads as valid until a fixed far-future date,
        /// not DateTime.MinValue.
        /// </summary>
        private DateTime masterschedulevalidtilldate = Convert.ToDateTime("9999/12/31");
        /// <summary>
        /// Virtual, so a subclass can replace how this date is read or stored. Callers may then not
        /// get the field value set above.
        /// </summary>
        public virtual DateTime MasterScheduleValidTillDate
        {
            get { return masterschedulevalidtilldate; }
            set { masterschedulevalidtilldate = value; }
        }
        private int masterschedulecreatedbyid;
        public int MasterScheduleCreatedById
        {
            get { return masterschedulecreatedbyid; }
            set { masterschedulecreatedbyid = value; }
        }
        /// <summary>
        /// No initializer, so this reads DateTime.MinValue until set. This differs from the detail
        /// lines, which stamp DateTime.Now when they are built.
        /// </summary>
        private DateTime masterschedulecreatedon;
        public DateTime MasterScheduleCreatedOn
        {
            get { return masterschedulecreatedon; }
            set { masterschedulecreatedon = value; }
        }
        private int masterschedulemodifiedbyid;
        public int MasterScheduleModifiedById
        {
            get { return masterschedulemodifiedbyid; }
            set { masterschedulemodifiedbyid = value; }
        }
        private DateTime masterschedulemodifiedon;
        public DateTime MasterScheduleModifiedOn
        {
            get { return masterschedulemodifiedon; }
            set { masterschedulemodifiedon = value; }
        }
        private string masterschedulecreatedbyname;
        public string MasterScheduleCreatedByName
        {
            get { return masterschedulecreatedbyname; }
            set { masterschedulecreatedbyname = value; }
        }
        private string masterschedulemodifiedbyname;
        public string MasterScheduleModifiedByName
        {
            get { return masterschedulemodifiedbyname; }
            set { masterschedulemodifiedbyname = value; }
        }
        private short masterschedulesortorder;
        public short MasterScheduleSortOrder
        {
            get { return masterschedulesortorder; }
            set { masterschedulesortorder = value; }
        }
        private byte masterschedulestatus;
        public byte MasterScheduleStatus
        {
            get { return masterschedulestatus; }
            set { masterschedulestatus = value; }
        }
        /// <summary>
        /// The version is a short, so it can only reach 32767. Nothing here increments it or
        /// compares it on update.
        /// </summary>
        private short masterscheduleversion;
        public short MasterScheduleVersion
        {
            get { return masterscheduleversion; }
            set { masterscheduleversion = value; }
        }
        /// <summary>
        /// Starts as an empty list, so a new header never returns null here. The setter stores the
        /// caller's list reference as is, so later changes to that list show up in this header.
        /// Assigning null makes the getter return null.
        /// </summary>
        private List<MasterScheduleDetailDTO> masterscheduledetail = new List<MasterScheduleDetailDTO>();
        public List<MasterScheduleDetailDTO> MasterScheduleDetailArray
        {
            get { return masterscheduledetail; }
            set { masterscheduledetail = value; }
        }
        
    }
}
