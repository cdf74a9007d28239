/*
 * Holds one share entry for a target data block: a serial number, a date and a percentage, linked
 * to its block only through the TargetDataId value. The percentage is a double. Nothing here
 * checks its range or that the shares of one block add up to any total.
 */
using System;

namespace TalraVia.DTO.TargetShare
{
    public class TargetShareDTO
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

        private double targetsharesharepercentage;
        public double TargetShareSharePercentage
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
