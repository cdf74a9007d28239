/*
 * Holds one stoppage line for a weaving detail row as plain get/set properties with no logic. The
 * line has a serial number, a reason given as id, code and name, stoppage minutes, warp and weft
 * stoppage counts, and remarks. Nothing here assigns WeavingDetailId or the serial number, so both
 * start at 0 until set.
 */
namespace TalraVia.DTO.WeavingProduction
{
    public class WeavingStoppageDTO
    {
        #region Process Detail Members

        private int weavingstoppageid;
        private int weavingdetailid;
        /// <summary>
        /// A short, so it holds up to 32767. Nothing here keeps serial numbers unique or in order
        /// within a detail row.
        /// </summary>
        private short weavingstoppageslno;
        /// <summary>
        /// ReasonId, ReasonCode and ReasonName are stored separately, so changing the id does not
        /// refresh the code or the name.
        /// </summary>
        private int reasonid;
        private string reasoncode;
        private string reasonname;
        /// <summary>
        /// The minutes and both stoppage counts are short (-32768 to 32767). For example, a
        /// stoppage of 600 minutes fits, and nothing here rejects negative values.
        /// </summary>
        private short weavingstoppagestoppageminutes;
        private short weavingstoppagenumberofwarpstoppage;
        private short weavingstoppagenumberofweftstoppage;
        private string weavingstoppagestoppageremarks;

        #endregion Process Detail Members

        #region Process Detail Members Properties

        public int WeavingStoppageId
        {
            get { return weavingstoppageid; }
            set { weavingstoppageid = value; }
        }
        public int WeavingDetailId
        {
            get { return weavingdetailid; }
            set { weavingdetailid = value; }
        }
        public short WeavingStoppageSlNo
        {
            get { return weavingstoppageslno; }
            set { weavingstoppageslno = value; }
        }
        public int ReasonId
        {
            get { return reasonid; }
            set { reasonid = value; }
        }
        public string ReasonCode
        {
            get { return reasoncode; }
            set { reasoncode = value; }
        }
        public string ReasonName
        {
            get { return reasonname; }
            set { reasonname = value; }
        }
        public short WeavingStoppageStoppageMinutes
        {
            get { return weavingstoppagestoppageminutes; }
            set { weavingstoppagestoppageminutes = value; }
        }
        public short WeavingStoppageNumberOfWarpStoppage
        {
            get { return weavingstoppagenumberofwarpstoppage; }
            set { weavingstoppagenumberofwarpstoppage = value; }
        }
        public short WeavingStoppageNumberOfWeftStoppage
        {
            get { return weavingstoppagenumberofweftstoppage; }
            set { weavingstoppagenumberofweftstoppage = value; }
        }
        public string WeavingStoppageStoppageRemarks
        {
            get { return weavingstoppagestoppageremarks; }
            set { weavingstoppagestoppageremarks = value; }
        }

        #endregion Process Detail Members Properties
    }
}
