/*
 * Holds one row of a warping beam stock report as plain get/set properties over private fields,
 * with no logic, validation or state shared between instances. Values go in and come out
 * unchanged. Any member left unset keeps its C# default: 0 for numbers, null for strings and
 * DateTime.MinValue for WarpingDate.
 */
namespace TalraVia.DTO.WarpingProduction
{
    public class WarpingBeamStockReportDTO
    {
        #region Fields

        private int warpingproductionid;
        private int indentdetailid;
        private string indentnumber;
        private int colors;
        private string warpingnumber;
        /// <summary>
        /// No Kind or time zone is set or checked here, and the value is returned exactly as it was
        /// assigned.
        /// </summary>
        private System.DateTime warpingdate;
        private string beamno;
        private int machineid;
        private int fabricid;
        private string design;
        private string counts;
        /// <summary>
        /// TotalEnds, ProducedMtrs and BeamWidth are decimal, so a value such as 0.1 is held
        /// exactly in base ten rather than approximated as a binary double would be.
        /// </summary>
        private decimal totalends;
        private decimal producedmtrs;
        /// <summary>
        /// Reed and Pick are short (-32768 to 32767) and BeamType is a byte (0 to 255). Casting a
        /// larger int into them wraps in an unchecked context and throws OverflowException in a
        /// checked one.
        /// </summary>
        private short reed;
        private short pick;
        private byte beamtype;
        private decimal beamwidth;
        /// <summary>
        /// Declared long, so it can hold counts above int.MaxValue (2147483647) that an int field
        /// could not.
        /// </summary>
        private long numberofreocrds;

        #endregion Fields

        #region Properties

        public int WarpingProductionId
        {
            get { return warpingproductionid; }
            set { warpingproductionid = value; }
        }
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }
        public int Colors
        {
            get { return colors; }
            set { colors = value; }
        }
        public string WarpingNumber
        {
            get { return warpingnumber; }
            set { warpingnumber = value; }
        }
        public System.DateTime WarpingDate
        {
            get { return warpingdate; }
            set { warpingdate = value; }
        }
        public string BeamNo
        {
            get { return beamno; }
            set { beamno = value; }
        }
        public int MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }
        public int FabricId
        {
            get { return fabricid; }
            set { fabricid = value; }
        }
        public string Design
        {
            get { return design; }
            set { design = value; }
        }
        public string Counts
        {
            get { return counts; }
            set { counts = value; }
        }
        public decimal TotalEnds
        {
            get { return totalends; }
            set { totalends = value; }
        }
        public decimal ProducedMtrs
        {
            get { return producedmtrs; }
            set { producedmtrs = value; }
        }
        public short Reed
        {
            get { return reed; }
            set { reed = value; }
        }
        public short Pick
        {
            get { return pick; }
            set { pick = value; }
        }
        public byte BeamType
        {
            get { return beamtype; }
            set { beamtype = value; }
        }
        public decimal BeamWidth
        {
            get { return beamwidth; }
            set { beamwidth = value; }
        }
        /// <summary>
        /// Any code that maps to this class by property name has to use NumberOfReocrds exactly as
        /// it is spelled here.
        /// </summary>
        public long NumberOfReocrds
        {
            get { return numberofreocrds; }
            set { numberofreocrds = value; }
        }

        #endregion Properties
    }
}
