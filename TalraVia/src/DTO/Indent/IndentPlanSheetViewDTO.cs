/*
 * Holds one calendar and resource-plan entry as flat auto-properties with no logic. Calendar event
 * fields in mixed case are followed by upper-case fields for the resource, blocked range, start
 * and end, planned object and batch.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class IndentPlanSheetViewDTO
    {
        public int CalendarEventId { get; set; }
        public DateTime StartOn { get; set; }
        public DateTime EndOn { get; set; }
        public DateTime TimeStamp { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime LastModifiedOn { get; set; }
        public string Summary { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public int WORKCENTERID { get; set; }
        public int RESOURCENATURE { get; set; }
        public int RESOURCETYPEID { get; set; }
        public string RESOURCETYPECODE { get; set; }
        public string RESOURCETYPENAME { get; set; }
        public int RESOURCEID { get; set; }
        public string RESOURCECODE { get; set; }
        public string RESOURCENAME { get; set; }
        public DateTime DETAILDATE { get; set; }
        public int CALENDARDETAILID { get; set; }
        /// <summary>
        /// The blocked range is stored twice, as strings in BLOCKYYMMDDFROM and BLOCKYYMMDDTO and
        /// as DateTime values in BLOCKDATETIMEFROM and BLOCKATETIMETO; nothing keeps the two forms
        /// in step.
        /// </summary>
        public string BLOCKYYMMDDFROM { get; set; }
        public string BLOCKYYMMDDTO { get; set; }
        public DateTime BLOCKDATETIMEFROM { get; set; }
        public DateTime BLOCKATETIMETO { get; set; }
        public string RESOURCEMARK { get; set; }
        public int RESOURCESEQUENCE { get; set; }
        public int PARALLELNUMBER { get; set; }
        public string PARTICULARS { get; set; }
        /// <summary>
        /// STARTDATE and ENDDATE hold dates, while STARTTIME and ENDTIME are separate ints; DAYS
        /// and MINUTES are stored values and are not computed from them.
        /// </summary>
        public DateTime STARTDATE { get; set; }
        public int STARTTIME { get; set; }
        public DateTime ENDDATE { get; set; }
        public int ENDTIME { get; set; }
        public int DAYS { get; set; }
        public int MINUTES { get; set; }
        public int RESOURCEPLANID { get; set; }
        public int OBJECTHEADERTYPEID { get; set; }
        public int OBJECTHEADERID { get; set; }
        public int OBJECTTYPEID { get; set; }
        public int OBJECTID { get; set; }
        public string PLANTONUMBER { get; set; }
        public int PLANTOITEMID { get; set; }
        public int PLANTOSKUID { get; set; }
        public decimal PLANTOQUANTITY { get; set; }
        public string PLANTODESCRIPTION { get; set; }
        public int PRODUCTIONPLANDETAILID { get; set; }
        public string BATCHNUMBER { get; set; }
        /// <summary>
        /// ISALLOTED is an int rather than a bool, so tests on it compare numbers, and an unset
        /// instance holds 0.
        /// </summary>
        public int ISALLOTED { get; set; }
    }
}
