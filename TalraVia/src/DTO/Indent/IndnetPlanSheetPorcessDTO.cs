/*
 * Holds one process-level scheduling row as flat upper-case auto-properties with no logic.
 * IndentPlanSheetDTO nests instances of this class in its IndnetPlanSheetPorcessDTOs list. The row
 * repeats that class's schedule, document, item and SKU fields and adds process, location,
 * resource, machine, plan, object, allocation, user, planned and actual timing, cost and plan-to
 * values.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class IndnetPlanSheetPorcessDTO
    {
        /// <summary>
        /// MMSCHEDULEID, DOCUMENTNUMBER, ITEMID and SKUID match members of IndentPlanSheetDTO, so a
        /// row can be checked against the parent list that holds it.
        /// </summary>
        public int MMSCHEDULEID { get; set; }
        public string DOCUMENTNUMBER { get; set; }
        public DateTime DOCUMENTDATE { get; set; }
        public int ITEMID { get; set; }
        public string ITEMCODE { get; set; }
        public string ITEMNAME { get; set; }
        public int SKUID { get; set; }
        public string SKUCODE { get; set; }
        public string SKUNAME { get; set; }
        public int PROCESSID { get; set; }
        public string PROCESSCODE { get; set; }
        public string PROCESSNAME { get; set; }
        public string LOCATIONTYPE { get; set; }
        public int PARTYBRANCHID { get; set; }
        public string PARTYBRANCHCODE { get; set; }
        public string PARTYBRANCHNAME { get; set; }
        public int SEQUENCENUMBER { get; set; }
        public int RESOURCETYPEID { get; set; }
        public string RESOURCETYPECODE { get; set; }
        public string RESOURCETYPENAME { get; set; }
        public int MACHINETYPEID { get; set; }
        public string MACHINETYPECODE { get; set; }
        public string MACHINETYPENAME { get; set; }
        public int RESOURCEID { get; set; }
        public string RESOURCECODE { get; set; }
        public string RESOURCENAME { get; set; }
        public int MACHINEID { get; set; }
        public string MACHINECODE { get; set; }
        public string MACHINENAME { get; set; }
        /// <summary>
        /// DURATION is decimal here but int on IndentPlanSheetDTO and IndentPlanSheetUpdateDTO, so
        /// copying between them needs an explicit cast that truncates toward zero, for example
        /// 90.5m becomes 90.
        /// </summary>
        public decimal DURATION { get; set; }
        public int RESOURCEPLANID { get; set; }
        public string PLANNUMBER { get; set; }
        public DateTime PLANDATE { get; set; }
        public string REFERENCENUMBER { get; set; }
        public DateTime REFERENCEDATE { get; set; }
        public int OUID { get; set; }
        public int BIZTRANSACTIONTYPEID { get; set; }
        public int OBJECTHEADERTYPEID { get; set; }
        public int OBJECTHEADERID { get; set; }
        public int OBJECTTYPEID { get; set; }
        public int OBJECTID { get; set; }
        public int ALLOCATIONID { get; set; }
        public int SLNO { get; set; }
        public int WORKTYPEID { get; set; }
        public int EMPLOYEEID { get; set; }
        public int CONTACTID { get; set; }
        public int USERID { get; set; }
        public int USERGROUPID { get; set; }
        public int ROLEID { get; set; }
        public int DAYS { get; set; }
        public int MINUTES { get; set; }
        public DateTime STARTDATE { get; set; }
        /// <summary>
        /// Planned STARTTIME and ENDTIME are decimal, while ACTUALSTARTTIME and ACTUALENDTIME are
        /// int, so comparing planned with actual times converts the int side to decimal.
        /// </summary>
        public decimal STARTTIME { get; set; }
        public DateTime ENDDATE { get; set; }
        public decimal ENDTIME { get; set; }
        /// <summary>
        /// The actual days and minutes are stored apart from the planned DAYS and MINUTES; nothing
        /// here derives either set from the other or from the dates.
        /// </summary>
        public int ACTUALDAYS { get; set; }
        public int ACTUALMINUTES { get; set; }
        public DateTime ACTUALSTARTDATE { get; set; }
        public int ACTUALSTARTTIME { get; set; }
        public DateTime ACTUALENDDATE { get; set; }
        public int ACTUALENDTIME { get; set; }
        /// <summary>
        /// POSTEDCOST and POSTEDVALUE default to 0m, so a row that was never posted reads the same
        /// as one posted at zero.
        /// </summary>
        public decimal POSTEDCOST { get; set; }
        public decimal POSTEDVALUE { get; set; }
        public int TASKSTATUS { get; set; }
        public int STATUS { get; set; }
        public string PARTICULARS { get; set; }
        public int RESOURCELEVEL { get; set; }
        public string RESOURCEMARK { get; set; }
        public int RESOURCESEQUENCE { get; set; }
        public int PARALLELNUMBER { get; set; }
        public int PLANTOBIZTRANSACTIONTYPEID { get; set; }
        public string PLANTONUMBER { get; set; }
        public int PLANTOITEMID { get; set; }
        public int PLANTOSKUID { get; set; }
        public decimal PLANTOQUANTITY { get; set; }
        public string PLANTODESCRIPTION { get; set; }
        public int PRODUCTIONPLANDETAILID { get; set; }
        public string BATCHNUMBER { get; set; }
        public int PERIODID { get; set; }
    }
}
