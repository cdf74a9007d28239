/*
 * Describes an excise register header: its name, register type, page and entry type bytes, audit
 * fields for creation and modification, sort order, status, version, and a list of ExciseDetailDTO
 * rows. All properties are plain field accessors. The detail list is created empty with each
 * instance and is the only member that is neither a value type nor a string.
 */
namespace TalraVia.DTO.Excise
{
    using System;
    using System.Collections.Generic;

    public class ExciseDTO
    {
        private int exciseid;
        private string excisename;
        private string registertypename;
        private byte pagetype;
        private byte entrytype;
        private int excisecreatedbyid;
        /// <summary>
        /// DateTime fields default to DateTime.MinValue until they are set, so an unset created or
        /// modified time can be told from a real one only by that value.
        /// </summary>
        private DateTime excisecreatedon;
        private string excisecreatedbyname;
        private int excisemodifiedbyid;
        private DateTime excisemodifiedon;
        private string excisemodifiedbyname;
        private short excisesortorder;
        private byte excisestatus;
        private short exciseversion;
        /// <summary>
        /// Created empty for each instance; the setter keeps the caller's list object rather than a
        /// copy, so later edits to that list show up here too.
        /// </summary>
        private List<ExciseDetailDTO> excisedetailarray = new List<ExciseDetailDTO>();
        private int registertypeid;
        public int ExciseId { get { return exciseid; } set { exciseid = value; } }
        public string ExciseName { get { return excisename; } set { excisename = value; } }
        public int RegisterTypeId { get { return registertypeid; } set { registertypeid = value; } }
        public string RegisterTypeName { get { return registertypename; } set { registertypename = value; } }
        public byte PageType { get { return pagetype; } set { pagetype = value; } }
        public byte EntryType { get { return entrytype; } set { entrytype = value; } }
        public int ExciseCreatedById { get { return excisecreatedbyid; } set { excisecreatedbyid = value; } }
        public DateTime ExciseCreatedOn { get { return excisecreatedon; } set { excisecreatedon = value; } }
        public string ExciseCreatedByName { get { return excisecreatedbyname; } set { excisecreatedbyname = value; } }
        public int ExciseModifiedById { get { return excisemodifiedbyid; } set { excisemodifiedbyid = value; } }
        public DateTime ExciseModifiedOn { get { return excisemodifiedon; } set { excisemodifiedon = value; } }
        public string ExciseModifiedByName { get { return excisemodifiedbyname; } set { excisemodifiedbyname = value; } }
        public short ExciseSortOrder { get { return excisesortorder; } set { excisesortorder = value; } }
        public byte ExciseStatus { get { return excisestatus; } set { excisestatus = value; } }
        public short ExciseVersion { get { return exciseversion; } set { exciseversion = value; } }
        public List<ExciseDetailDTO> ExciseDetailArray { get { return excisedetailarray; } set { excisedetailarray = value; } }
    }
}
