/*
 * Carries one cycle class record: a string in CycleClassCycleClasso, a description, a percentage
 * of items, an interval in days and a source type. It also holds the usual sort order, status,
 * version and audit ids and dates. The properties only pass values to and from their backing
 * fields. CycleClassPicklistDTO offers the id, CycleClasso and description trio as a value type.
 */
using System;

namespace TalraVia.DTO.CycleClass
{
    public class CycleClassDTO
    {
        int cycleclassid;
        string cycleclasscycleclasso;
        string cycleclassdescription;
        /// <summary>
        /// Stored as a double with no range check, so a value outside 0 to 100 is accepted as
        /// given.
        /// </summary>
        double cycleclasspercentageofitems;
        /// <summary>
        /// This is an Int64, so the interval is not limited to int range, and negative values are
        /// not rejected here.
        /// </summary>
        Int64 cycleclassintervaldays;
        byte cycleclasssourcetype;
        Int16 cycleclasssortorder;
        byte cycleclassstatus;
        Int16 cycleclassversion;
        int cycleclasscreatedbyid;
        DateTime cycleclasscreatedon;
        int cycleclassmodifiedbyid;
        DateTime cycleclassmodifiedon;

        public int CycleClassId { get { return cycleclassid; } set { cycleclassid = value; } }
        public string CycleClassCycleClasso { get { return cycleclasscycleclasso; } set { cycleclasscycleclasso = value; } }
        public string CycleClassDescription { get { return cycleclassdescription; } set { cycleclassdescription = value; } }
        public Int64 CycleClassIntervalDays { get { return cycleclassintervaldays; } set { cycleclassintervaldays = value; } }
        public double CycleClassPercentageOfItems { get { return cycleclasspercentageofitems; } set { cycleclasspercentageofitems = value; } }
        public byte CycleClassSourceType { get { return cycleclasssourcetype; } set { cycleclasssourcetype = value; } }
        public Int16 CycleClassSortOrder { get { return cycleclasssortorder; } set { cycleclasssortorder = value; } }
        public byte CycleClassStatus { get { return cycleclassstatus; } set { cycleclassstatus = value; } }
        public Int16 CycleClassVersion { get { return cycleclassversion; } set { cycleclassversion = value; } }
        public int CycleClassCreatedById { get { return cycleclasscreatedbyid; } set { cycleclasscreatedbyid = value; } }
        public DateTime CycleClassCreatedOn { get { return cycleclasscreatedon; } set { cycleclasscreatedon = value; } }
        public int CycleClassModifiedById { get { return cycleclassmodifiedbyid; } set { cycleclassmodifiedbyid = value; } }
        public DateTime CycleClassModifiedOn { get { return cycleclassmodifiedon; } set { cycleclassmodifiedon = value; } }

    }
    /// <summary>
    /// The text fields are CycleClasso and Description, unlike the Code and Name pickers in the
    /// neighbouring DTOs, so shared display code has to map them separately.
    /// </summary>
    public struct CycleClassPicklistDTO
    {
        int id;
        string cycleclasso;
        string description;

        public int Id { get { return id; } set { id = value; } }
        public string CycleClasso { get { return cycleclasso; } set { cycleclasso = value; } }
        public string Description { get { return description; } set { description = value; } }
    }
}
