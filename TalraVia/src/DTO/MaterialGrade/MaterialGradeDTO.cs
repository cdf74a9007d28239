/*
 * Holds one material grade: code, name, remarks, its material group, a linked item, sort order,
 * status, version, source type and audit fields. All members are plain stores. The group's id,
 * code and name are copied onto the grade, and nothing here keeps them in step with the group
 * itself.
 */
using System;

using Omu.ValueInjecter;

using TalraVia.DTO.MaterialGroup;

namespace TalraVia.DTO.MaterialGrade
{
     /// <summary>
     /// No field has an initializer. Unset ids read 0, strings null, and dates DateTime.MinValue.
     /// </summary>
     public class MaterialGradeDTO
    {
         private int materialgradeid;
        public int MaterialGradeId
        {
            get { return materialgradeid; }
            set { materialgradeid = value; }
        }
        private string materialgradecode;
        public string MaterialGradeCode
        {
            get { return materialgradecode; }
            set { materialgradecode = value; }
        }
        private string materialgradename;
        public string MaterialGradeName
        {
            get { return materialgradename; }
            set { materialgradename = value; }
        }
        private string materialgraderemarks;
        public string MaterialGradeRemarks
        {
            get { return materialgraderemarks; }
            set { materialgraderemarks = value; }
        }
        /// <summary>
        /// The three group properties are virtual, so a subclass can change how the grade reports
        /// its group.
        /// </summary>
        private int materialgroupid;
        public virtual int MaterialGroupId
        {
            get { return materialgroupid; }
            set { materialgroupid = value; }
        }
        private string materialgroupcode;
        public virtual string MaterialGroupCode
        {
            get { return materialgroupcode; }
            set { materialgroupcode = value; }
        }
        private string materialgroupname;
        public virtual string MaterialGroupName
        {
            get { return materialgroupname; }
            set { materialgroupname = value; }
        }
        /// <summary>
        /// Starts at 0, unlike the -1 item ids on the master schedule detail classes.
        /// </summary>
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// A short, so sort order spans -32768 to 32767. Nothing here checks that values are
        /// unique.
        /// </summary>
        private short materialgradesortorder;
        public short MaterialGradeSortOrder
        {
            get { return materialgradesortorder; }
            set { materialgradesortorder = value; }
        }

        private byte materialgradestatus;
        public byte MaterialGradeStatus
        {
            get { return materialgradestatus; }
            set { materialgradestatus = value; }
        }
        /// <summary>
        /// A short version, stored as given. Nothing here increments it on change.
        /// </summary>
        private short materialgradeversion;
        public short MaterialGradeVersion
        {
            get { return materialgradeversion; }
            set { materialgradeversion = value; }
        }
        private byte materialgradesourcetype;
        public byte MaterialGradeSourceType
        {
            get { return materialgradesourcetype; }
            set { materialgradesourcetype = value; }
        }

        private int materialgradecreatedbyid;
        public int MaterialGradeCreatedById
        {
            get { return materialgradecreatedbyid; }
            set { materialgradecreatedbyid = value; }
        }
        /// <summary>
        /// Reads DateTime.MinValue until set. The created and modified times are not stamped
        /// automatically.
        /// </summary>
        private DateTime materialgradecreatedon;
        public DateTime MaterialGradeCreatedOn
        {
            get { return materialgradecreatedon; }
            set { materialgradecreatedon = value; }
        }
        private int materialgrademodifiedbyid;
        public int MaterialGradeModifiedById
        {
            get { return materialgrademodifiedbyid; }
            set { materialgrademodifiedbyid = value; }
        }
        private DateTime materialgrademodifiedon;
        public DateTime MaterialGradeModifiedOn
        {
            get { return materialgrademodifiedon; }
            set { materialgrademodifiedon = value; }
        }
    }
}
