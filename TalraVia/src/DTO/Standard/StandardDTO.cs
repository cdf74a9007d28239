/*
 * Holds one standard record, with its type's id, code and name and its audit values, as plain
 * mutable data. Every property only stores and returns its private field. Nothing is validated,
 * converted or derived, and setting one property never changes another, so callers may fill it in
 * any order. Fields that are never set keep their defaults: 0 for numbers, null for strings and
 * DateTime.MinValue for dates.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.DTO.Standard
{
    public class StandardDTO
    {
        /// <summary>
        /// StandardId starts at 0 on a new instance, so a 0 cannot be told apart from an id that
        /// was never assigned.
        /// </summary>
        private int standardid;
        private string standardcode;
        private string standardname;
        private string standardremarks;
        /// <summary>
        /// The type is held as three independent values: id, code and name. Changing StandardTypeId
        /// from 3 to 8 leaves StandardTypeCode and StandardTypeName as they were, so a caller must
        /// set all three together.
        /// </summary>
        private int standardtypeid;
        private string standardtypecode;
        private string standardtypename;
        /// <summary>
        /// StandardNature is a free string, and no set of allowed values is checked here.
        /// </summary>
        private string standardnature;
        /// <summary>
        /// As a short, the sort order spans -32768 to 32767. Assigning an int needs an explicit
        /// cast, and in an unchecked context (short)40000 becomes -25536.
        /// </summary>
        private short standardsortorder;
        /// <summary>
        /// Status and source type are bytes and hold only 0 to 255. In an unchecked context
        /// (byte)256 wraps to 0.
        /// </summary>
        private byte standardstatus;
        private short standardversion;
        private byte standardsourcetype;
        /// <summary>
        /// Nothing here stamps the audit values, so the created and modified ids and times are only
        /// what a caller assigns.
        /// </summary>
        private int standardcreatedbyid;
        private DateTime standardcreatedon;
        private int standardmodifiedbyid;
        private DateTime standardmodifiedon;
        public int StandardId
        {
            get
            {
                return standardid;
            }
            set
            {
                standardid = value;
            }
        }
        public string StandardCode
        {
            get
            {
                return standardcode;
            }
            set
            {
                standardcode = value;
            }
        }
        public string StandardName
        {
            get
            {
                return standardname;
            }
            set
            {
                standardname = value;
            }
        }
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
        public string StandardNature
        {
            get
            {
                return standardnature;
            }
            set
            {
                standardnature = value;
            }
        }
        public string StandardRemarks
        {
            get
            {
                return standardremarks;
            }
            set
            {
                standardremarks = value;
            }
        }
        public short StandardSortOrder
        {
            get
            {
                return standardsortorder;
            }
            set
            {
                standardsortorder = value;
            }
        }
        public byte StandardStatus
        {
            get
            {
                return standardstatus;
            }
            set
            {
                standardstatus = value;
            }
        }
        public short StandardVersion
        {
            get
            {
                return standardversion;
            }
            set
            {
                standardversion = value;
            }
        }
        public byte StandardSourceType
        {
            get
            {
                return standardsourcetype;
            }
            set
            {
                standardsourcetype = value;
            }
        }
        public int StandardCreatedById
        {
            get
            {
                return standardcreatedbyid;
            }
            set
            {
                standardcreatedbyid = value;
            }
        }
        public DateTime StandardCreatedOn
        {
            get
            {
                return standardcreatedon;
            }
            set
            {
                standardcreatedon = value;
            }
        }
        public int StandardModifiedById
        {
            get
            {
                return standardmodifiedbyid;
            }
            set
            {
                standardmodifiedbyid = value;
            }
        }
        public DateTime StandardModifiedOn
        {
            get
            {
                return standardmodifiedon;
            }
            set
            {
                standardmodifiedon = value;
            }
        }
    }
}
