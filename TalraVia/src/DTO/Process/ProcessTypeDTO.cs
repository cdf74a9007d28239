/*
 * Holds one process type record and its list of detail rows. Every property returns or stores its
 * field with no checks. The detail list starts empty for each new instance, so rows can be added
 * straight away. Its getter returns that same list object, so rows added through it change this
 * record. The creator and the modifier are each kept as an id, a name and a timestamp.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Process
{
    public class ProcessTypeDTO
    {
        #region private member variables
        private int processtypeid;
        private string processtypecode;
        private string processtypename;
        /// <summary>
        /// A double, so charges carry binary floating-point rounding in sums.
        /// </summary>
        private double processtypecharges;
        private int processtypecreatedbyid;
        /// <summary>
        /// DateTime.MinValue until set.
        /// </summary>
        private DateTime processtypecreatedon;
        private string processtypecreatedbyname;
        private int processtypemodifiedbyid;
        private DateTime processtypemodifiedon;
        private string processtypemodifiedbyname;
        /// <summary>
        /// Short sort order, range -32768 to 32767.
        /// </summary>
        private short processtypesortorder;
        /// <summary>
        /// The byte status and short version get no meaning or checks here.
        /// </summary>
        private byte processtypestatus;
        private short processtypeversion;
        /// <summary>
        /// The initializer runs for each instance, so two instances never share a list. Rows keep
        /// the order they were added in.
        /// </summary>
        private List<ProcessTypeDetailDTO> processtypedetail = new List<ProcessTypeDetailDTO>();
        #endregion
        #region public properties

        public int ProcessTypeId
        {
            get
            {
                return processtypeid;
            }
            set
            {
                processtypeid = value;
            }
        }
        public string ProcessTypeCode
        {
            get
            {
                return processtypecode;
            }
            set
            {
                processtypecode = value;
            }
        }
        public string ProcessTypeName
        {
            get
            {
                return processtypename;
            }
            set
            {
                processtypename = value;
            }
        }
        public double ProcessTypeCharges
        {
            get
            {
                return processtypecharges;
            }
            set
            {
                processtypecharges = value;
            }
        }
        public int ProcessTypeCreatedById
        {
            get
            {
                return processtypecreatedbyid;
            }
            set
            {
                processtypecreatedbyid = value;
            }
        }
        public DateTime ProcessTypeCreatedOn
        {
            get
            {
                return processtypecreatedon;
            }
            set
            {
                processtypecreatedon = value;
            }
        }
        public string ProcessTypeCreatedByName
        {
            get
            {
                return processtypecreatedbyname;
            }
            set
            {
                processtypecreatedbyname = value;
            }
        }
        public int ProcessTypeModifiedById
        {
            get
            {
                return processtypemodifiedbyid;
            }
            set
            {
                processtypemodifiedbyid = value;
            }
        }
        public DateTime ProcessTypeModifiedOn
        {
            get
            {
                return processtypemodifiedon;
            }
            set
            {
                processtypemodifiedon = value;
            }
        }
        public string ProcessTypeModifiedByName
        {
            get
            {
                return processtypemodifiedbyname;
            }
            set
            {
                processtypemodifiedbyname = value;
            }
        }
        public short ProcessTypeSortOrder
        {
            get
            {
                return processtypesortorder;
            }
            set
            {
                processtypesortorder = value;
            }
        }
        public byte ProcessTypeStatus
        {
            get
            {
                return processtypestatus;
            }
            set
            {
                processtypestatus = value;
            }
        }
        public short ProcessTypeVersion
        {
            get
            {
                return processtypeversion;
            }
            set
            {
                processtypeversion = value;
            }
        }
        /// <summary>
        /// Returns the list itself, not a copy. Assigning null through the setter replaces the
        /// list, and after that the getter returns null.
        /// </summary>
        public List<ProcessTypeDetailDTO> ProcessTypeDetailArray
        {
            get
            {
                return processtypedetail;
            }
            set
            {
                processtypedetail = value;
            }
        }
        #endregion

    }
}
