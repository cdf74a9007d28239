/*
 * Holds a line, work center and calendar detail for one date, with allotted durations and with
 * start and end times kept as ints rather than DateTime values.
 */
using System;

namespace TalraVia.DTO.Routing
{
    public class RoutingCategorywiseResourceDTO
    {
        public int LINEID { get; set; }
        public int WORKCENTERID { get; set; }
        public int CALENDARDETAILID { get; set; }
        public DateTime DETAILDATE { get; set; }
        public int ALLOTEDDURATION { get; set; }
        public int PREALLOTEDDURATION { get; set; }
        public int STARTTIME { get; set; }
        public int ENDTIME { get; set; }
    }
}
