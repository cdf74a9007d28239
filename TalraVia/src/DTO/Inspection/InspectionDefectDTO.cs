/*
 * Holds one inspection defect line as plain mutable values. Every property reads and writes only
 * its own private field, with no checks, conversions or links between fields. A caller gets back
 * exactly what was last assigned, or the type default (0 for numbers, null for strings) if nothing
 * was.
 */
namespace TalraVia.DTO.Inspection
{
    public class InspectionDefectDTO
    {
        private int inspectiondefectid;
        private int inspectiondetailid;
        /// <summary>
        /// A short limits the serial number and the counts and points below to -32768..32767. An
        /// int cast into one wraps in an unchecked context, e.g. (short)40000 becomes -25536.
        /// </summary>
        private short inspectiondefectslno;
        private double inspectiondefectquantitymark;

        private int defectid;
        private string defectcode;
        private string defectname;

        /// <summary>
        /// The plain and After counts and points are separate fields, and setting one never updates
        /// its pair. Any difference between them must be worked out by the caller.
        /// </summary>
        private short inspectiondefectnumberofdefects;
        private short inspectiondefectpoints;
        private short inspectiondefectnumberofdefectsafter;
        private short inspectiondefectpointsafter;

        public int InspectionDefectId
        {
            get { return inspectiondefectid; }
            set { inspectiondefectid = value; }
        }

        public int InspectionDetailId
        {
            get { return inspectiondetailid; }
            set { inspectiondetailid = value; }
        }

        public short InspectionDefectSlNo
        {
            get { return inspectiondefectslno; }
            set { inspectiondefectslno = value; }
        }

        public double InspectionDefectQuantityMark
        {
            get { return inspectiondefectquantitymark; }
            set { inspectiondefectquantitymark = value; }
        }

        public int DefectId
        {
            get { return defectid; }
            set { defectid = value; }
        }

        public string DefectCode
        {
            get { return defectcode; }
            set { defectcode = value; }
        }

        public string DefectName
        {
            get { return defectname; }
            set { defectname = value; }
        }

        public short InspectionDefectNumberOfDefects
        {
            get { return inspectiondefectnumberofdefects; }
            set { inspectiondefectnumberofdefects = value; }
        }

        public short InspectionDefectPoints
        {
            get { return inspectiondefectpoints; }
            set { inspectiondefectpoints = value; }
        }

        public short InspectionDefectNumberOfDefectsAfter
        {
            get { return inspectiondefectnumberofdefectsafter; }
            set { inspectiondefectnumberofdefectsafter = value; }
        }

        public short InspectionDefectPointsAfter
        {
            get { return inspectiondefectpointsafter; }
            set { inspectiondefectpointsafter = value; }
        }
    }
}
