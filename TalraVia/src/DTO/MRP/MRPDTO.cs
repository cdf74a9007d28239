/*
 * Holds one MRP record as a set of properties, each reading and writing its own private field with
 * no validation or conversion. Besides the record's own id, code, name and flags, it carries the
 * id, code and name of a linked organization unit, unit group and master schedule. It also holds
 * audit, sort, status and version values. Nothing is computed here: every value comes from whoever
 * fills the object. A new instance starts from the field initializers, which give -1 for the three
 * linked ids, 1 for the two stock inclusion flags, and type defaults for everything else.
 */
using System;

namespace TalraVia.DTO.MRP
{
    public class MRPDTO
    {
        #region Properties

        private int mrpid;
        public int MRPId
        {
            get { return mrpid; }
            set { mrpid = value; }
        }

        private string mrpcode;
        public string MRPCode
        {
            get { return mrpcode; }
            set { mrpcode = value; }
        }

        private string mrpname;
        public string MRPName
        {
            get { return mrpname; }
            set { mrpname = value; }
        }

        /// <summary>
        /// The flag and type properties are bytes, not bool, so any value from 0 to 255 is
        /// accepted. This class gives no meaning to particular values.
        /// </summary>
        private byte mrpisautorelease;
        public byte MRPIsAutoRelease
        {
            get { return mrpisautorelease; }
            set { mrpisautorelease = value; }
        }

        private byte mrpistrackconversion;
        public byte MRPIsTrackConversion
        {
            get { return mrpistrackconversion; }
            set { mrpistrackconversion = value; }
        }

        private byte mrpoverwritetype;
        public byte MRPOverWriteType
        {
            get { return mrpoverwritetype; }
            set { mrpoverwritetype = value; }
        }

        private byte mrporganizationtype;
        public byte MRPOrganizationType
        {
            get { return mrporganizationtype; }
            set { mrporganizationtype = value; }
        }

        /// <summary>
        /// Starts at -1 rather than 0, so a new instance reports -1 until an id is assigned. The
        /// same initializer applies to OUGroupId and MasterScheduleId.
        /// </summary>
        private int ouid = -1;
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

        private int ougroupid = -1;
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

        private int masterscheduleid = -1;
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

        private byte mrpispending;
        public byte MRPIsPending
        {
            get { return mrpispending; }
            set { mrpispending = value; }
        }


        /// <summary>
        /// The four inclusion flags have explicit initializers. Lead time and lot size start at 0,
        /// while stock in transit and stock start at 1. A caller that never sets them therefore
        /// sends the two stock flags as 1.
        /// </summary>
        private byte mrpincludeleadtime = 0;

        public byte MRPIncludeLeadTime
        {
            get { return mrpincludeleadtime; }
            set { mrpincludeleadtime = value; }
        }

        private byte mrpincludelotsize = 0;

        public byte MRPIncludeLotSize
        {
            get { return mrpincludelotsize; }
            set { mrpincludelotsize = value; }
        }

        private byte mrpincludestockintransit = 1;

        public byte MRPIncludeStockInTransit
        {
            get { return mrpincludestockintransit; }
            set { mrpincludestockintransit = value; }
        }

        private byte mrpincludestock = 1;

        public byte MRPIncludeStock
        {
            get { return mrpincludestock; }
            set { mrpincludestock = value; }
        }


        private int mrpcreatedbyid;
        public int MRPCreatedById
        {
            get { return mrpcreatedbyid; }
            set { mrpcreatedbyid = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset created or modified date reads as
        /// DateTime.MinValue, never null.
        /// </summary>
        private DateTime mrpcreatedon;
        public DateTime MRPCreatedOn
        {
            get { return mrpcreatedon; }
            set { mrpcreatedon = value; }
        }

        private int mrpmodifiedbyid;
        public int MRPModifiedById
        {
            get { return mrpmodifiedbyid; }
            set { mrpmodifiedbyid = value; }
        }

        private DateTime mrpmodifiedon;
        public DateTime MRPModifiedOn
        {
            get { return mrpmodifiedon; }
            set { mrpmodifiedon = value; }
        }

        private string mrpcreatedbyname;
        public string MRPCreatedByName
        {
            get { return mrpcreatedbyname; }
            set { mrpcreatedbyname = value; }
        }

        private string mrpmodifiedbyname;
        public string MRPModifiedByName
        {
            get { return mrpmodifiedbyname; }
            set { mrpmodifiedbyname = value; }
        }

        /// <summary>
        /// Sort order and version are 16-bit shorts, so they are limited to -32768 through 32767.
        /// Status is a byte.
        /// </summary>
        private short mrpsortorder;
        public short MRPSortOrder
        {
            get { return mrpsortorder; }
            set { mrpsortorder = value; }
        }

        private byte mrpstatus;
        public byte MRPStatus
        {
            get { return mrpstatus; }
            set { mrpstatus = value; }
        }
        private short mrpversion;
        public short MRPVersion
        {
            get { return mrpversion; }
            set { mrpversion = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The empty constructor leaves every field at its initializer, so the defaults above hold
        /// for any instance built with new MRPDTO().
        /// </summary>
        public MRPDTO()
        {
        }

        #endregion
    }
}
