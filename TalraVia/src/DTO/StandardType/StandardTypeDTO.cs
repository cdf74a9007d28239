/*
 * Holds one standard type record, with its remarks, ordering, status, version, source type and
 * audit values, as plain mutable data whose properties only store and return their fields.
 * StandardDTO repeats this type's id, code and name in its own StandardType properties. Nothing
 * here copies them across, so a changed StandardTypeDTO leaves an already filled StandardDTO
 * untouched.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.DTO.StandardType
{
    public class StandardTypeDTO
    {
        /// <summary>
        /// A new instance has StandardTypeId 0 and a null code, name and remarks until a caller
        /// assigns them.
        /// </summary>
        private int standardtypeid;
        private string standardtypecode;
        private string standardtypename;
        private string standardtyperemarks;
        /// <summary>
        /// The sort order is a short, from -32768 to 32767. An int such as 40000, cast in an
        /// unchecked context, arrives as -25536.
        /// </summary>
        private short standardtypesortorder;
        /// <summary>
        /// Status and source type are bytes, so only 0 to 255 fit, and no allowed values are
        /// checked.
        /// </summary>
        private byte standardtypestatus;
        /// <summary>
        /// The version is a short that is never incremented here; it changes only when a caller
        /// sets it.
        /// </summary>
        private short standardtypeversion;
        private byte standardtypesourcetype;
        /// <summary>
        /// Audit ids stay 0, and the created and modified times stay DateTime.MinValue, unless a
        /// caller sets them.
        /// </summary>
        private int standardtypecreatedbyid;
        private DateTime standardtypecreatedon;
        private int standardtypemodifiedbyid;
        private DateTime standardtypemodifiedon;
        public int StandardTypeId
        {
            get
            {
                return standardtypeid;
            }
            set
            {
                standardtypeid = value;
            }
        }
        public string StandardTypeCode
        {
            get
            {
                return standardtypecode;
            }
            set
            {
                standardtypecode = value;
            }
        }
        public string StandardTypeName
        {
            get
            {
                return standardtypename;
            }
            set
            {
                standardtypename = value;
            }
        }
        public string StandardTypeRemarks
        {
            get
            {
                return standardtyperemarks;
            }
            set
            {
                standardtyperemarks = value;
            }
        }
        public short StandardTypeSortOrder
        {
            get
            {
                return standardtypesortorder;
            }
            set
            {
                standardtypesortorder = value;
            }
        }
        public byte StandardTypeStatus
        {
            get
            {
                return standardtypestatus;
            }
            set
            {
                standardtypestatus = value;
            }
        }
        public short StandardTypeVersion
        {
            get
            {
                return standardtypeversion;
            }
            set
            {
                standardtypeversion = value;
            }
        }
        public byte StandardTypeSourceType
        {
            get
            {
                return standardtypesourcetype;
            }
            set
            {
                standardtypesourcetype = value;
            }
        }
        public int StandardTypeCreatedById
        {
            get
            {
                return standardtypecreatedbyid;
            }
            set
            {
                standardtypecreatedbyid = value;
            }
        }
        public DateTime StandardTypeCreatedOn
        {
            get
            {
                return standardtypecreatedon;
            }
            set
            {
                standardtypecreatedon = value;
            }
        }
        public int StandardTypeModifiedById
        {
            get
            {
                return standardtypemodifiedbyid;
            }
            set
            {
                standardtypemodifiedbyid = value;
            }
        }
        public DateTime StandardTypeModifiedOn
        {
            get
            {
                return standardtypemodifiedon;
            }
            set
            {
                standardtypemodifiedon = value;
            }
        }
    }
}
