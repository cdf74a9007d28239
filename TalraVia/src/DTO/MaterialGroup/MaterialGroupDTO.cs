/*
 * Holds a material group record and a lighter picklist form of it. MaterialGroupDTO is a class of
 * get/set properties for id, code, name, audit, sort, status and version values.
 * MaterialGroupPicklistDTO keeps only id, code and name. Because the picklist is a struct,
 * assigning it or passing it to a method copies the three values, so changing a copy's property
 * leaves the original unchanged.
 */
using System;

namespace TalraVia.DTO.MaterialGroup
{
    public class MaterialGroupDTO
    {
        #region Properties

        private int materialgroupid;
        public int MaterialGroupId
        {
            get { return materialgroupid; }
            set { materialgroupid = value; }
        }

        private string materialgroupcode;
        public string MaterialGroupCode
        {
            get { return materialgroupcode; }
            set { materialgroupcode = value; }
        }

        private string materialgroupname;
        public string MaterialGroupName
        {
            get { return materialgroupname; }
            set { materialgroupname = value; }
        }

        private int materialgroupcreatedbyid;
        public int MaterialGroupCreatedById
        {
            get { return materialgroupcreatedbyid; }
            set { materialgroupcreatedbyid = value; }
        }

        /// <summary>
        /// Created and modified dates are DateTime value types, so unset ones read as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime materialgroupcreatedon;
        public DateTime MaterialGroupCreatedOn
        {
            get { return materialgroupcreatedon; }
            set { materialgroupcreatedon = value; }
        }

        private string materialgroupcreatedbyname;
        public string MaterialGroupCreatedByName
        {
            get { return materialgroupcreatedbyname; }
            set { materialgroupcreatedbyname = value; }
        }

        private int materialgroupmodifiedbyid;
        public int MaterialGroupModifiedById
        {
            get { return materialgroupmodifiedbyid; }
            set { materialgroupmodifiedbyid = value; }
        }

        private DateTime materialgroupmodifiedon;
        public DateTime MaterialGroupModifiedOn
        {
            get { return materialgroupmodifiedon; }
            set { materialgroupmodifiedon = value; }
        }

        private string materialgroupmodifiedbyname;
        public string MaterialGroupModifiedByName
        {
            get { return materialgroupmodifiedbyname; }
            set { materialgroupmodifiedbyname = value; }
        }

        /// <summary>
        /// Sort order and version are shorts and status is a byte, so they hold at most 32767 and
        /// 255 respectively.
        /// </summary>
        private short materialgroupsortorder;
        public short MaterialGroupSortOrder
        {
            get { return materialgroupsortorder; }
            set { materialgroupsortorder = value; }
        }

        private byte materialgroupstatus;
        public byte MaterialGroupStatus
        {
            get { return materialgroupstatus; }
            set { materialgroupstatus = value; }
        }
        private short materialgroupversion;
        public short MaterialGroupVersion
        {
            get { return materialgroupversion; }
            set { materialgroupversion = value; }
        }

        #endregion

        #region Constructor

        public MaterialGroupDTO()
        {
        }

        #endregion
    }
    /// <summary>
    /// A struct value is never null, so a default value of this type, such as an element of a new
    /// array, has Id 0 and null Code and Name. Because the struct is mutable, setting a property on
    /// a value read out of a List changes only a copy, and C# rejects writing such an assignment
    /// directly on the indexer result.
    /// </summary>
    public struct MaterialGroupPicklistDTO
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

    }
}
