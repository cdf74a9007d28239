/*
 * Holds one detail row of a run: an item and SKU with their codes and names, a demand type, level
 * values, a required period and a set of double-typed quantities, plus lead time, safety stock and
 * a make-or-buy byte. MRPRunId ties a row to the header whose MRPRunDetailArray holds it, but
 * nothing here checks that the two match. Properties only read and write their fields, which sit
 * at the bottom of the class; the item and SKU ids start at -1.
 */
using System;

namespace TalraVia.DTO.MRPRun
{
    public class MRPRunDetailDTO
    {
        public int MRPRunDetailId
        {
            get { return this.mrprundetailid; }
            set { this.mrprundetailid = value; }
        }

        /// <summary>
        /// Set independently of the owning header object, so a row added to
        /// MRPRunDTO.MRPRunDetailArray keeps whatever value it was given here, 0 by default.
        /// </summary>
        public int MRPRunId
        {
            get { return this.mrprunid; }
            set { this.mrprunid = value; }
        }

        /// <summary>
        /// The class does not check this value for uniqueness or order within a run.
        /// </summary>
        public int MRPRunDetailSlNo
        {
            get { return this.mrprundetailslno; }
            set { this.mrprundetailslno = value; }
        }

        /// <summary>
        /// Byte-typed, like the level, low-level-code and make-or-buy values, so each must lie in 0
        /// to 255.
        /// </summary>
        public byte MRPRunDetailDemandType
        {
            get { return this.mrprundetaildemandtype; }
            set { this.mrprundetaildemandtype = value; }
        }

        public int PlanItemId
        {
            get { return this.planitemid; }
            set { this.planitemid = value; }
        }

        public string PlanItemCode
        {
            get { return this.planitemcode; }
            set { this.planitemcode = value; }
        }

        public string PlanItemName
        {
            get { return this.planitemname; }
            set { this.planitemname = value; }
        }

        public string PlanItemShortName
        {
            get { return this.planitemshortname; }
            set { this.planitemshortname = value; }
        }

        public int PlanSKUId
        {
            get { return this.planskuid; }
            set { this.planskuid = value; }
        }

        public string PlanSKUName
        {
            get { return this.planskuname; }
            set { this.planskuname = value; }
        }

        public string PlanSKUCode
        {
            get { return this.planskucode; }
            set { this.planskucode = value; }
        }

        public byte MRPRunDetailLevel
        {
            get { return this.mrprundetaillevel; }
            set { this.mrprundetaillevel = value; }
        }

        public byte MRPRunDetailLowLevelCode
        {
            get { return this.mrprundetaillowlevelcode; }
            set { this.mrprundetaillowlevelcode = value; }
        }

        /// <summary>
        /// Reads DateTime.MinValue when never set, because the field has no initializer.
        /// </summary>
        public DateTime MRPRunDetailRequiredPeriod
        {
            get { return this.mrprundetailrequiredperiod; }
            set { this.mrprundetailrequiredperiod = value; }
        }

        /// <summary>
        /// Quantities here are double while both report DTOs use decimal, so moving a value across
        /// needs an explicit cast and may show binary rounding; for example, 0.1 + 0.2 gives
        /// 0.30000000000000004 as a double.
        /// </summary>
        public double MRPRunDetailTotalGrossRequirement
        {
            get { return this.mrprundetailtotalgrossrequirement; }
            set { this.mrprundetailtotalgrossrequirement = value; }
        }

        /// <summary>
        /// The four independent and dependent fields are separate values; nothing in the class sums
        /// them into MRPRunDetailTotalGrossRequirement.
        /// </summary>
        public double MRPRunDetailIndependentPlanDemand
        {
            get { return this.mrprundetailindependentplandemand; }
            set { this.mrprundetailindependentplandemand = value; }
        }
        public double MRPRunDetailIndependentCustomerOrder
        {
            get { return this.mrprundetailindependentcustomerorder; }
            set { this.mrprundetailindependentcustomerorder = value; }
        }
        public double MRPRunDetailDependentPlanDemand
        {
            get { return this.mrprundetaildependentplandemand; }
            set { this.mrprundetaildependentplandemand = value; }
        }
        public double MRPRunDetailDependentCustomerOrder
        {
            get { return this.mrprundetaildependentcustomerorder; }
            set { this.mrprundetaildependentcustomerorder = value; }
        }

        public double MRPRunDetailAllocation
        {
            get { return this.mrprundetailallocation; }
            set { this.mrprundetailallocation = value; }
        }

        public double MRPRunDetailScheduledReceipts
        {
            get { return this.mrprundetailscheduledreceipts; }
            set { this.mrprundetailscheduledreceipts = value; }
        }

        public double MRPRunDetailProjectedSOH
        {
            get { return this.mrprundetailprojectedsoh; }
            set { this.mrprundetailprojectedsoh = value; }
        }

        public double MRPRunDetailNetRequirement
        {
            get { return this.mrprundetailnetrequirement; }
            set { this.mrprundetailnetrequirement = value; }
        }

        public double MRPRunDetailPlannedOrderReceipts
        {
            get { return this.mrprundetailplannedorderreceipts; }
            set { this.mrprundetailplannedorderreceipts = value; }
        }

        public double MRPRunDetailPlannedOrderReleases
        {
            get { return this.mrprundetailplannedorderreleases; }
            set { this.mrprundetailplannedorderreleases = value; }
        }

        public double MRPRunDetailSOH
        {
            get { return this.mrprundetailsoh; }
            set { this.mrprundetailsoh = value; }
        }
        public double MRPRunDetailWIP
        {
            get { return this.mrprundetailwip; }
            set { this.mrprundetailwip = value; }
        }

        /// <summary>
        /// Int16 limits lead time to -32768 to 32767, narrower than the int LeadTime of
        /// MRPRunWithActionReportDTO. Copying that value in needs an explicit cast, which wraps
        /// values above 32767 in an unchecked context.
        /// </summary>
        public short MRPRunDetailLeadTime
        {
            get { return this.mrprundetailleadtime; }
            set { this.mrprundetailleadtime = value; }
        }

        public double MRPRunDetailSafetyStock
        {
            get { return this.mrprundetailsafetystock; }
            set { this.mrprundetailsafetystock = value; }
        }

        /// <summary>
        /// Byte here but int on both report DTOs; assigning from here to there widens implicitly,
        /// while the other direction needs a cast.
        /// </summary>
        public byte IsMakeOrBuy
        {
            get { return this.ismakeorbuy; }
            set { this.ismakeorbuy = value; }
        }
        
        #region Private Members
        private Int32 mrprundetailid;
        private Int32 mrprunid;
        private Int32 mrprundetailslno;
        private Byte mrprundetaildemandtype;
        /// <summary>
        /// Plan item and SKU ids start at -1 rather than 0, so an unset row reports -1 for both.
        /// </summary>
        private Int32 planitemid = -1;
        private string planitemcode;
        private string planitemname;
        private string planitemshortname;
        private Int32 planskuid = -1;
        private string planskuname;
        private string planskucode;
        private Byte mrprundetaillevel;
        private Byte mrprundetaillowlevelcode;
        private DateTime mrprundetailrequiredperiod;
        private Double mrprundetailtotalgrossrequirement;
        private Double mrprundetailindependentplandemand;
        private Double mrprundetailindependentcustomerorder;
        private Double mrprundetaildependentplandemand;
        private Double mrprundetaildependentcustomerorder;
        private Double mrprundetailallocation;
        private Double mrprundetailscheduledreceipts;
        private Double mrprundetailprojectedsoh;
        private Double mrprundetailnetrequirement;
        private Double mrprundetailplannedorderreceipts;
        private Double mrprundetailplannedorderreleases;
        private Double mrprundetailsoh;
        private Double mrprundetailwip;
        private Int16 mrprundetailleadtime;
        private Double mrprundetailsafetystock;
        private Byte ismakeorbuy;
        #endregion
    }
}
