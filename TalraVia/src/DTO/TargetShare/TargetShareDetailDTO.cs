/*
 * Carries the same five fields as TargetShareDTO but stores the percentage as decimal rather than
 * double. Converting between the two therefore needs an explicit cast, and double to decimal
 * throws OverflowException for NaN, infinity or out-of-range values. Decimal keeps base-ten
 * fractions exact, so 0.1 + 0.2 is exactly 0.3.
 */
using System;

namespace TalraVia.DTO.TargetShare
{
    public class TargetShareDetailDTO
    {
        private int targetshareid;
        public int TargetShareId
        {
            get { return targetshareid; }
            set { targetshareid = value; }
        }

        private short targetshareslno;
        public short TargetShareSlNo
        {
            get { return targetshareslno; }
            set { targetshareslno = value; }
        }

        private DateTime targetshareforthdate;
        public DateTime TargetShareForthdate
        {
            get { return targetshareforthdate; }
            set { targetshareforthdate = value; }
        }

        private decimal targetsharesharepercentage;
        public decimal TargetShareSharePercentage
        {
            get { return targetsharesharepercentage; }
            set { targetsharesharepercentage = value; }
        }

        private int targetdataid;
        public int TargetDataId
        {
            get { return targetdataid; }
            set { targetdataid = value; }
        }
    }
}
