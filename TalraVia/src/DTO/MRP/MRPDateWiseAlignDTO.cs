/*
 * Holds one item's figures for a single date as plain get/set properties. The figures are lead
 * time, lot size, low-level code, and the gross, scheduled-requirement, allotted and opening-stock
 * quantities, all as double. No field has an initializer, so a new instance has ItemId 0, Date
 * DateTime.MinValue and every quantity 0.0.
 */
using System;

namespace TalraVia.DTO.MRP
{
    public class MRPDateWiseAlignDTO
    {
        #region Properties

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private DateTime date;
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        private double leadtime;
        public double LeadTime
        {
            get { return leadtime; }
            set { leadtime = value; }
        }

        private double lotsize;
        public double LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }

        /// <summary>
        /// LowLevelCode is stored as a double like the quantities, so a fractional value is kept
        /// exactly as given rather than rounded to a whole level.
        /// </summary>
        private double lowlevelcode;
        public double LowLevelCode
        {
            get { return lowlevelcode; }
            set { lowlevelcode = value; }
        }

        private double grossqty;
        public double GrossQty
        {
            get { return grossqty; }
            set { grossqty = value; }
        }

        private double schedulereqqty;
        public double ScheduleReqQty
        {
            get { return schedulereqqty; }
            set { schedulereqqty = value; }
        }

        private double allotedqty;
        public double AllotedQty
        {
            get { return allotedqty; }
            set { allotedqty = value; }
        }

        private double openingstock;
        public double OpeningStock
        {
            get { return openingstock; }
            set { openingstock = value; }
        }

        #endregion

        #region Constructor

        public MRPDateWiseAlignDTO()
        {
        }

        #endregion
    }
}
