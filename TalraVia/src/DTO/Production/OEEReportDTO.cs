/*
 * Carries one row of an equipment effectiveness report and derives from ReportPaginationDTO. A row
 * holds equipment and work-center identity, a date, time figures, quantity figures and four ratio
 * fields. Every value is a private field behind a get/set property. As a result, Availability,
 * Performance, Quality and OEE are only stored and are never computed from the times and
 * quantities held beside them.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class OEEReportDTO : ReportPaginationDTO
    {
        #region Private members

        /// <summary>
        /// EquipmentType is a bare int; no enumeration limits which codes are valid.
        /// </summary>
        private int equipmenttype;
        private int equipmentid;
        private string equipmentcode;
        private string equipmentname;
        private string workcentercode;
        private string workcentername;
        private DateTime date;
        private decimal plannedproductiontime;
        /// <summary>
        /// RunTime is an int while PlannedProductionTime is a decimal; a fractional decimal needs
        /// an explicit cast to go into RunTime, and that cast truncates toward zero, so 12.9
        /// becomes 12.
        /// </summary>
        private int runtime;
        private decimal availability;
        private decimal productionquantity;
        /// <summary>
        /// GoodQuantity, RejectedQuantity and ReworkQuantity are not checked to add up to
        /// ProductionQuantity.
        /// </summary>
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal standardduration;
        private decimal performance;
        private decimal quality;
        /// <summary>
        /// Because OEE is stored independently, setting Availability 0.9, Performance 0.8 and
        /// Quality 0.95 leaves OEE at its prior value (0 if never set) rather than 0.684, their
        /// product.
        /// </summary>
        private decimal oee;
        #endregion
        #region Public Properties
        public int EquipmentId
        {
            get { return equipmentid; }
            set { equipmentid = value; }
        }
        public int EquipmentType
        {
            get { return equipmenttype; }
            set { equipmenttype = value; }
        }
        public string EquipemntCode
        {
            get { return equipmentcode; }
            set { equipmentcode = value; }
        }
        public string EquipmentName
        {
            get { return equipmentname; }
            set { equipmentname = value; }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }
        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }
        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }
        public decimal PlannedProductionTime
        {
            get { return plannedproductiontime; }
            set { plannedproductiontime = value; }
        }
        public int RunTime
        {
            get { return runtime; }
            set { runtime = value; }
        }
        public decimal Availability
        {
            get { return availability; }
            set { availability = value; }
        }
        public decimal ProductionQuantity
        {
            get { return productionquantity; }
            set { productionquantity = value; }
        }

        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public decimal StandardDuration
        {
            get { return standardduration; }
            set { standardduration = value; }
        }
        public decimal Performance
        {
            get { return performance; }
            set { performance = value; }
        }
        public decimal Quality
        {
            get { return quality; }
            set { quality = value; }
        }

        public decimal OEE
        {
            get { return oee; }
            set { oee = value; }
        }
        #endregion

    }
}
