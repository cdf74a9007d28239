/*
 * Carries one defect record: a code, name, point value per defect and remarks, plus audit ids,
 * names and dates with sort order, status and version. Every one of these is a plain field-backed
 * property. DefectPicklistDTO is the id, code and name value type for short references.
 */
using System;

namespace TalraVia.DTO.Defect
{
    public class DefectDTO
    {
        int defectid;
        string defectcode;
        string defectname;
        /// <summary>
        /// A double stored as given; nothing here limits its range or multiplies it by a defect
        /// count.
        /// </summary>
        double defectpointperdefect;
        string defectremarks;
        int defectcreatedbyid;
        DateTime defectcreatedon;
        int defectmodifiedbyid;
        DateTime defectmodifiedon;
        /// <summary>
        /// The creator and modifier names are kept apart from their ids, and nothing here keeps
        /// each pair in agreement.
        /// </summary>
        string defectcreatedbyname;
        string defectmodifiedbyname;
        Int16 defectsortorder;
        byte defectstatus;
        Int16 defectversion;

        public int DefectId { get { return defectid; } set { defectid = value; } }
        public string DefectCode { get { return defectcode; } set { defectcode = value; } }
        public string DefectName { get { return defectname; } set { defectname = value; } }
        public double DefectPointPerDefect { get { return defectpointperdefect; } set { defectpointperdefect = value; } }
        public string DefectRemarks { get { return defectremarks; } set { defectremarks = value; } }
        public int DefectCreatedById { get { return defectcreatedbyid; } set { defectcreatedbyid = value; } }
        public DateTime DefectCreatedOn { get { return defectcreatedon; } set { defectcreatedon = value; } }
        public int DefectModifiedById { get { return defectmodifiedbyid; } set { defectmodifiedbyid = value; } }
        public DateTime DefectModifiedOn { get { return defectmodifiedon; } set { defectmodifiedon = value; } }
        public string DefectCreatedByName { get { return defectcreatedbyname; } set { defectcreatedbyname = value; } }
        public string DefectModifiedByName { get { return defectmodifiedbyname; } set { defectmodifiedbyname = value; } }

        public Int16 DefectSortOrder { get { return defectsortorder; } set { defectsortorder = value; } }
        public byte DefectStatus { get { return defectstatus; } set { defectstatus = value; } }
        public Int16 DefectVersion { get { return defectversion; } set { defectversion = value; } }

    }
    /// <summary>
    /// As a struct it is copied on assignment. A default instance has Id 0 with null Code and Name.
    /// </summary>
    public struct DefectPicklistDTO
    {


        int id;
        string code;
        string name;

        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
    }
}
