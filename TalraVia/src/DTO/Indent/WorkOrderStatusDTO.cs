/*
 * Holds ids for an indent, its detail and its resource, a byte release status with its date, and a
 * start and an end. Each start and end is split into a DateTime date and a string time.
 * IndentResourceId starts at -1 rather than 0, and every other field takes its type default, with
 * dates at DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class WorkOrderStatusDTO
    {
        #region Properties


        private int indentid;

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }



        private int indentdetailid;
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }


        private byte relesestatus;

        public byte ReleseStatus
        {
            get { return relesestatus; }
            set { relesestatus = value; }
        }

        private DateTime relesedate;

        public DateTime ReleseDate
        {
            get { return relesedate; }
            set { relesedate = value; }
        }


        
        private int indentresourceid = -1;

        public int IndentResourceId
        {
            get { return indentresourceid; }
            set { indentresourceid = value; }
        }


        private DateTime startdate;

        public DateTime StartDate
        {
            get { return startdate; }
            set { startdate = value; }
        }

        /// <summary>
        /// StartTime and EndTime are strings, unlike the short times in
        /// WorkOrderResourcePendingDTO, so nothing here parses them or checks that the end follows
        /// the start.
        /// </summary>
        private string starttime;

        public string StartTime
        {
            get { return starttime; }
            set { starttime = value; }
        }

        private DateTime enddate;

        public DateTime EndDate
        {
            get { return enddate; }
            set { enddate = value; }
        }

        private string endtime;

        public string EndTime
        {
            get { return endtime; }
            set { endtime = value; }
        }
        #endregion
    }
}
