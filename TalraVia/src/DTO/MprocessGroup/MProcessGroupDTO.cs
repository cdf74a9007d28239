/*
 * Holds a process group record and a small picklist entry as plain property objects.
 * MProcessGroupDTO carries code, name and remarks, four byte type fields, an optional parameter
 * set, sort order, version, status and audit fields. The parameter set id and both audit user ids
 * start at -1, while its other numbers start at 0. MProcessGroupPickListDTO is a class, so copying
 * a reference to it shares one object rather than making a copy.
 */
using System;
namespace TalraVia.DTO.MprocessGroup
{
    public class MProcessGroupDTO
    {
        private int mprocessgroupid;
        private string mprocessgroupcode;
        private string mprocessgroupname;
        private string mprocessgroupremarks;
        /// <summary>
        /// The four type fields are raw bytes from 0 to 255, with no values defined in this class.
        /// </summary>
        private Byte mprocessgroupproducttype;
        private Byte mprocessgroupprocesstype;
        private Byte mprocessgroupresourcetype;
        private Byte mprocessgrouppatterntype;
        
        /// <summary>
        /// Starts at -1, so a group with no parameter set reads -1 rather than 0.
        /// </summary>
        private int parametersetid = -1;
        /// <summary>
        /// Unlike the -1 id, the parameter set code and name start as null, so a fresh object
        /// returns null from both.
        /// </summary>
        private string parametersetname;
        private string parametersetcode;
        /// <summary>
        /// Sort order and version are Int16 values, and status is a byte. None of them is checked
        /// or incremented here.
        /// </summary>
        private Int16 mprocessgroupsortorder;
        private Int16 mprocessgroupversion;
        private Byte mprocessgroupstatus;
        /// <summary>
        /// The creator id starts at -1 and its name at null. Setting the id does not fill the name.
        /// </summary>
        private int mprocessgroupcreatedbyid = -1;
        private string mprocessgroupcreatedbyname;
        /// <summary>
        /// Reads DateTime.MinValue until assigned.
        /// </summary>
        private DateTime mprocessgroupcreatedon;
        /// <summary>
        /// The modifier id also starts at -1, so an object that was never modified reads -1 for it.
        /// </summary>
        private int mprocessgroupmodifiedbyid = -1;
        private string mprocessgroupmodifiedbyname;
        private DateTime mprocessgroupmodifiedon;
        public int MProcessGroupId
        {
            get { return mprocessgroupid; }
            set { mprocessgroupid = value; }
        }
        public string MProcessGroupCode
        {
            get { return mprocessgroupcode; }
            set { mprocessgroupcode = value; }
        }
        public string MProcessGroupName
        {
            get { return mprocessgroupname; }
            set { mprocessgroupname = value; }
        }
        public string MProcessGroupRemarks
        {
            get { return mprocessgroupremarks; }
            set { mprocessgroupremarks = value; }
        }
        public Byte MProcessGroupProductType
        {
            get { return mprocessgroupproducttype; }
            set { mprocessgroupproducttype = value; }
        }
        public Byte MProcessGroupProcessType
        {
            get { return mprocessgroupprocesstype; }
            set { mprocessgroupprocesstype = value; }
        }
        public Byte MProcessGroupResourceType
        {
            get { return mprocessgroupresourcetype; }
            set { mprocessgroupresourcetype = value; }
        }
        public Byte MProcessGroupPatternType
        {
            get { return mprocessgrouppatterntype; }
            set { mprocessgrouppatterntype = value; }
        }
        /// <summary>
        /// Returns -1 until assigned, as set by the field initializer.
        /// </summary>
        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }
        public string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }
        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }
        public Int16 MProcessGroupSortOrder
        {
            get { return mprocessgroupsortorder; }
            set { mprocessgroupsortorder = value; }
        }
        public Byte MProcessGroupStatus
        {
            get { return mprocessgroupstatus; }
            set { mprocessgroupstatus = value; }
        }
        public Int16 MProcessGroupVersion
        {
            get { return mprocessgroupversion; }
            set { mprocessgroupversion = value; }
        }
    
        public int MProcessGroupCreatedById
        {
            get { return mprocessgroupcreatedbyid; }
            set { mprocessgroupcreatedbyid = value; }
        }
        public string MProcessGroupCreatedByName
        {
            get { return mprocessgroupcreatedbyname; }
            set { mprocessgroupcreatedbyname = value; }
        }
        public DateTime MProcessGroupCreatedOn
        {
            get { return mprocessgroupcreatedon; }
            set { mprocessgroupcreatedon = value; }
        }
        public int MProcessGroupModifiedById
        {
            get { return mprocessgroupmodifiedbyid; }
            set { mprocessgroupmodifiedbyid = value; }
        }
        public string MProcessGroupModifiedByName
        {
            get { return mprocessgroupmodifiedbyname; }
            set { mprocessgroupmodifiedbyname = value; }
        }
        public DateTime MProcessGroupModifiedOn
        {
            get { return mprocessgroupmodifiedon; }
            set { mprocessgroupmodifiedon = value; }
        }
    }
    /// <summary>
    /// A class, unlike the MRPPartyTypePicklistDTO struct. Elements in a list can be changed in
    /// place, and a default reference is null rather than a zeroed value.
    /// </summary>
    public class MProcessGroupPickListDTO
    {
        private int id;
        private string code;
        private string name;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
