/*
 * One row of an efficiency setting: a serial number, a from value, a to value and a percentage,
 * linked back to its parent through EfficiencyId.
 */
namespace TalraVia.DTO.Efficiency
{
    public class EfficiencyDetailDTO
    {
        private int efficiencydetailid;
        private int efficiencyid;
        private short efficiencydetailslno;
        /// <summary>
        /// The bounds are not checked against each other, so a row with ValueFrom 10 and ValueTo 5
        /// is stored as given, and nothing checks that sibling rows do not overlap.
        /// </summary>
        private double efficiencydetailvaluefrom;
        private double efficiencydetailvalueto;
        private double efficiencydetailpercentage;
        public int EfficiencyDetailId { get { return efficiencydetailid; } set { efficiencydetailid = value; } }
        public int EfficiencyId { get { return efficiencyid; } set { efficiencyid = value; } }
        public short EfficiencyDetailSlNo { get { return efficiencydetailslno; } set { efficiencydetailslno = value; } }
        public double EfficiencyDetailValueFrom { get { return efficiencydetailvaluefrom; } set { efficiencydetailvaluefrom = value; } }
        public double EfficiencyDetailValueTo { get { return efficiencydetailvalueto; } set { efficiencydetailvalueto = value; } }
        public double EfficiencyDetailPercentage { get { return efficiencydetailpercentage; } set { efficiencydetailpercentage = value; } }
    }
}
