/*
 * Carries the criteria for one master schedule request: source type, date range, overwrite flag,
 * id lists as strings, transaction and forecast ids, and the caller's login. Every field has a
 * default, so a filter built with no setters still carries -1 ids, empty id strings and an early
 * fixed date at both ends of the range.
 */
using System;

using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.MasterSchedule
{
    public class  MasterScheduleFilterDTO
    {
        /// <summary>
        /// Starts at -1. A filter with no source type set carries -1, not 0.
        /// </summary>
        private int sourcetype = -1;
        public int SourceType
        {
            get { return sourcetype; }
            set { sourcetype = value; }
        }
        /// <summary>
        /// Parsed by Convert.ToDateTime with the current culture on each construction. FromDate and
        /// ToDate get the same early fixed value, so an untouched filter has a zero-length range.
        /// </summary>
        private DateTime fromdate = Convert.ToDateTime("1899-01-01 00:00:00.000");
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }
        private DateTime todate = Convert.ToDateTime("1899-01-01 00:00:00.000");
        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        private bool isoverwrite = false;
        public bool IsOverWrite
        {
            get { return isoverwrite; }
            set { isoverwrite = value; }
        }
        /// <summary>
        /// Ids are passed as strings starting empty, not null. Their separator and format are not
        /// set here, so the reader of this filter decides them.
        /// </summary>
        private string salesorderids = "";
        public string SalesOrderIds
        {
            get { return salesorderids; }
            set { salesorderids = value; }
        }
        private string itemids = "";
        public string ItemIds
        {
            get { return itemids; }
            set { itemids = value; }
        }       
        private string biztransactiontypeid = "";
        public string BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        private int masterscheduleid = -1;
        public int MasterScheduleId
        {
            get { return masterscheduleid; }
            set { masterscheduleid = value; }
        }
        private int biztransactionid=-1;
        public int BizTransactionId
        {
            get { return biztransactionid; }
            set { biztransactionid = value; }
        }
        /// <summary>
        /// A string holding "-1", while the other ids here are ints holding -1. A comparison
        /// against the int -1 will not match this value.
        /// </summary>
        private string biztransactionclassid = "-1";
        public string BizTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }
        private int forecastid=-1;
        public int ForeCastId
        {
            get { return forecastid; }
            set { forecastid =value; }
        }
        /// <summary>
        /// No initializer, so this is null until the caller assigns a LoginDTO.
        /// </summary>
        private LoginDTO logindto;
        public LoginDTO LoginDTO
        {
            get { return logindto; }
            set { logindto = value; }
        }
    }
}
