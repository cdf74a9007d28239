/*
 * Holds one row of a master schedule list report: the schedule's id, code and name and its
 * organization unit. Everything else the row carries comes from ReportPaginationDTO.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MasterSchedule
{
    /// <summary>
    /// All fields here start at their type defaults: 0 for ids, null for strings.
    /// </summary>
    public class MasterScheduleListReportDTO: ReportPaginationDTO
    {
        private int masterscheduleid;
        public int MasterScheduleId
        {
            get { return masterscheduleid; }
            set { masterscheduleid = value; }
        }
        private string masterschedulecode;
        public string MasterScheduleCode
        {
            get { return masterschedulecode; }
            set { masterschedulecode = value; }
        }
        private string masterschedulename;
        public string MasterScheduleName
        {
            get { return masterschedulename; }
            set { masterschedulename = value; }
        }
        /// <summary>
        /// Named OuId here but OUId on MasterScheduleDTO. A copy that pairs properties by exact
        /// name will not carry the value between the two, and this one starts at 0, not -1.
        /// </summary>
        private int ouid;
        public int OuId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
    }
}
