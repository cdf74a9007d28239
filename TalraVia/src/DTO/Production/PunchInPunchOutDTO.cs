/*
 * Carries one row of a punch-in/punch-out report and derives from ReportPaginationDTO. A row holds
 * employee, indent, item and SKU identity, and the resource start and end as DateTime values plus
 * separate time strings. It also holds stoppage details and total durations. Numeric durations and
 * stoppage times are kept beside string fields prefixed Call. Each field is reachable only through
 * a pass-through get/set property, so no numeric value is ever converted into its string partner
 * here, and a row's two forms match only if whoever fills it sets both.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class PunchInPunchOutDTO : ReportPaginationDTO
    {
        #region Private members

        private string employeecode;
        private string employeename;
        private string indentnumber;
        private DateTime indentdate;
        /// <summary>
        /// ResourceStartDate and ResourceStartTime are independent: the DateTime is not updated
        /// from the time string, nor the string from the DateTime.
        /// </summary>
        private DateTime resourcestartdate;
        private DateTime resourceenddate;
        private string resourcestarttime;
        private string resourceendtime;
        private int skuid;
        private string skucode;
        private string skuname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int resourceduration;
        /// <summary>
        /// Int16 holds -32768 to 32767, and an int assigned here needs an explicit cast; in an
        /// unchecked context 40000 wraps to -25536, while in a checked context the same cast throws
        /// OverflowException.
        /// </summary>
        private Int16 stoppageduration;
        private string stoppageremarks;
        /// <summary>
        /// StoppageStartTime and StoppageEndTime are Int16 numbers, not DateTime values, and
        /// nothing checks that the end comes after the start.
        /// </summary>
        private Int16 stoppagestarttime;
        private Int16 stoppageendtime;
        private string reason;
        private int productionresourceid;
        /// <summary>
        /// Id, Code, Name and Type are generic identity fields that hold whatever the filler puts
        /// in them; no Type values are defined here.
        /// </summary>
        private int id;
        private string code;
        private string name;
        private string type;
        /// <summary>
        /// Each Call* string is stored separately from its numeric counterpart: assigning
        /// ResourceDuration 90 leaves CallResourceDuration unchanged, or null if it was never set.
        /// </summary>
        private string callresourceduration;
        private string callstoppageduration;
        private string callstoppagestarttime;
        private string callstoppageendtime;
        /// <summary>
        /// TotalStoppage, TotalResourceDuration and FinalTotalStoppage are stored totals; the class
        /// does not sum StoppageDuration or ResourceDuration across rows.
        /// </summary>
        private int totalstoppage;
        private int totalresourceduration;
        private int finaltotalstoppage;
        private string calltotalresourceduration;
        private string callfinaltotalstoppage;
        /// <summary>
        /// IndentId is held apart from IndentNumber, which is a separate string set on its own.
        /// </summary>
        private int indentid;
        private string calltotalstoppage;
        

        #endregion
        #region Public Properties
        public int TotalResourceDuration
        {
            get { return totalresourceduration; }
            set { totalresourceduration = value; }
        }

        /// <summary>
        /// FinalTotalStoppage and TotalStoppage are both kept, and neither is derived from the
        /// other inside this class.
        /// </summary>
        public int FinalTotalStoppage
        {
            get { return finaltotalstoppage; }
            set { finaltotalstoppage = value; }
        }

        public string CallTotalResourceDuration
        {
            get { return calltotalresourceduration; }
            set { calltotalresourceduration = value; }
        }

        public string CallFinalTotalStoppage
        {
            get { return callfinaltotalstoppage; }
            set { callfinaltotalstoppage = value; }
        }

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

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

        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }

        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        public DateTime ResourceStartDate
        {
            get { return resourcestartdate; }
            set { resourcestartdate = value; }
        }

        public DateTime ResourceEndDate
        {
            get { return resourceenddate; }
            set { resourceenddate = value; }
        }

        public string ResourceStartTime
        {
            get { return resourcestarttime; }
            set { resourcestarttime = value; }
        }

        public string ResourceEndTime
        {
            get { return resourceendtime; }
            set { resourceendtime = value; }
        }

        public int ProductionResourceId
        {
            get { return productionresourceid; }
            set { productionresourceid = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public int ResourceDuration
        {
            get { return resourceduration; }
            set { resourceduration = value; }
        }

        public Int16 StoppageDuration
        {
            get { return stoppageduration; }
            set { stoppageduration = value; }
        }

        public string StoppageRemarks
        {
            get { return stoppageremarks; }
            set { stoppageremarks = value; }
        }

        public Int16 StoppageStartTime
        {
            get { return stoppagestarttime; }
            set { stoppagestarttime = value; }
        }

        public Int16 StoppageEndTime
        {
            get { return stoppageendtime; }
            set { stoppageendtime = value; }
        }

        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        public string CallResourceDuration
        {
            get { return callresourceduration; }
            set { callresourceduration = value; }
        }

        public string CallStoppageDuration
        {
            get { return callstoppageduration; }
            set { callstoppageduration = value; }
        }

        public string CallStoppageStartTime
        {
            get { return callstoppagestarttime; }
            set { callstoppagestarttime = value; }
        }

        public string CallStoppageEndTime
        {
            get { return callstoppageendtime; }
            set { callstoppageendtime = value; }
        }

        public int TotalStoppage
        {
            get { return totalstoppage; }
            set { totalstoppage = value; }
        }

        /// <summary>
        /// CallTotalStoppage has no automatic link to TotalStoppage, so it matches only if both are
        /// set.
        /// </summary>
        public string CallTotalStoppage
        {
            get { return calltotalstoppage; }
            set { calltotalstoppage = value; }
        }
        #endregion
    }
}
