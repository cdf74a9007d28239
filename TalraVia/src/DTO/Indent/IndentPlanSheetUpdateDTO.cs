/*
 * Carries the editable values for one plan-sheet entry: an id and object type id, sequence and
 * duration, start and end each split into a DateTime date and an int time, remarks, and BOM and
 * routing ids, each a plain pass-through to its private field.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class IndentPlanSheetUpdateDTO
    {
        private int id;
        private int objecttypeid;
        private int sequence;
        private int duration;
        /// <summary>
        /// StartTime and EndTime are ints, while IndnetPlanSheetPorcessDTO stores STARTTIME and
        /// ENDTIME as decimal, so moving values from there needs an explicit cast that drops any
        /// fraction.
        /// </summary>
        private DateTime startdate;
        private int starttime;
        private DateTime enddate;
        private int endtime;
        private string remarks;
        private int bomid;
        private int routingid;
        public int Id { get { return id; } set { id = value; } }
        public int ObjecttypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public int Sequence { get { return sequence; } set { sequence = value; } }
        public int Duration { get { return duration; } set { duration = value; } }
        public DateTime StartDate { get { return startdate; } set { startdate = value; } }
        public int StartTime { get { return starttime; } set { starttime = value; } }
        public DateTime EndDate { get { return enddate; } set { enddate = value; } }
        public int EndTime { get { return endtime; } set { endtime = value; } }
        public string Remarks { get { return remarks; } set { remarks = value; } }
        public int BomId { get { return bomid; } set { bomid = value; } }
        public int RoutingId { get { return routingid; } set { routingid = value; } }
    }
}
