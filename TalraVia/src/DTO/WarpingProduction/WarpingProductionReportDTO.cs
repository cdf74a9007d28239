/*
 * Holds one row of a warping-production report as plain data, using expression-bodied get/set
 * properties over private fields. Nothing is computed here: totals, balance and breakage figures
 * are stored as given. They agree with each other only if the code filling the object makes them
 * agree.
 */
using System;
namespace TalraVia.DTO.WarpingProduction
{
    /// <summary>
    /// A mutable reference type with no validation. Unset numbers stay 0, strings null and dates
    /// DateTime.MinValue.
    /// </summary>
    public class WarpingProductionReportDTO
    {
        private int warpprodid;
        private int beamid;
        private DateTime warpproddate;
        private string beamname;
        private string beamnumber;
        private short conerunout;
        /// <summary>
        /// Total ends is a double, so fractional values are kept, and decimal fractions are stored
        /// approximately.
        /// </summary>
        private double totalends;
        private string design;
        /// <summary>
        /// Design and counts are free text. Any structure inside them is decided by the code that
        /// fills the row.
        /// </summary>
        private string counts;
        private double tapemtr;
        private double producedmtrs;
        /// <summary>
        /// The balance is not derived from the tape and produced metres. For example, TapeMtr 1000
        /// and ProducedMtrs 600 leave BalanceMtr at 0 until a caller sets it to 400.
        /// </summary>
        private double balancemtr;
        private double kgs;
        /// <summary>
        /// IsSizing is an int here, so it takes any int value. This class gives no value a meaning.
        /// </summary>
        private int issizing;
        private double breakage;
        /// <summary>
        /// BPM is stored separately from Breakage. Nothing here calculates one from the other.
        /// </summary>
        private double bpm;
        private double beamwidth;
        /// <summary>
        /// Duration is a double while DownTime is an int, so a fractional downtime must be rounded
        /// or truncated before it is assigned. A cast turns 2.9 into 2.
        /// </summary>
        private double duration;
        private int downtime;
        /// <summary>
        /// The from and to dates have no ordering check and default to DateTime.MinValue.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;


        public int WarpProdId { get => warpprodid; set => warpprodid = value; }
        public DateTime WarpProdDate { get => warpproddate; set => warpproddate = value; }
        public int BeamId { get => beamid; set => beamid = value; }
        public string BeamName { get => beamname; set => beamname = value; }
        public string BeamNumber { get => beamnumber; set => beamnumber = value; }
        public short ConeRunOut { get => conerunout; set => conerunout = value; }
        public double TotalEnds { get => totalends; set => totalends = value; }
        public string Design { get => design; set => design = value; }
        public string Counts { get => counts; set => counts = value; }
        public double TapeMtr { get => tapemtr; set => tapemtr = value; }
        public double ProducedMtrs { get => producedmtrs; set => producedmtrs = value; }
        public double BalanceMtr { get => balancemtr; set => balancemtr = value; }
        public double Kgs { get => kgs; set => kgs = value; }
        public int IsSizing { get => issizing; set => issizing = value; }
        public double Breakage { get => breakage; set => breakage = value; }
        public double BPM { get => bpm; set => bpm = value; }
        public double BeamWidth { get => beamwidth; set => beamwidth = value; }
        public double Duration { get => duration; set => duration = value; }
        public int DownTime { get => downtime; set => downtime = value; }

        public DateTime FromDate
        {
            get => fromdate;
            set => fromdate = value;
        }

        public DateTime ToDate
        {
            get => todate;
            set => todate = value;
        }
    }
}
