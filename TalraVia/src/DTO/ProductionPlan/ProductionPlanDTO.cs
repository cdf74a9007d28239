/*
 * Holds one production plan header and its detail lines. The header covers the OU, business
 * transaction type, plan date and number, reference number and date, process, work center,
 * planner, period, batch totals and audit fields. Properties return or store their fields with no
 * checks. Some are written on one line and some in block form, and both behave the same. Six link
 * ids start at -1 while the other numbers start at 0. The detail list starts empty for each
 * instance and is returned by reference.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.ProductionPlan
{
    public class ProductionPlanDTO
    {
        #region private member variables

        private int productionplanid;
        /// <summary>
        /// OU, business transaction type, process, work center, planned-by and period ids start at
        /// -1, so a fresh plan reports -1 for each.
        /// </summary>
        private int ouid = -1;
        private string oucode;
        private string ouname;
        private int biztransactiontypeid = -1;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// Starts at 0, unlike BizTransactionTypeId, which starts at -1. Setting the type id does
        /// not fill this or the code, name and number generation type.
        /// </summary>
        private int biztransactiontypebiztransactiontypeclassid;
        /// <summary>
        /// A byte, limited to 0 to 255. This class gives its values no meaning.
        /// </summary>
        private byte biztransactiontypenogenerationtype;
        /// <summary>
        /// Written as System.DateTime, which is the same type as DateTime. It is MinValue until
        /// set.
        /// </summary>
        private System.DateTime productionplanproductionplandate;
        private string productionplanproductionplannumber;
        private string productionplanreferencenumber;
        /// <summary>
        /// The reference date is also MinValue until set.
        /// </summary>
        private System.DateTime productionplanreferencedate;
        private int processid = -1;
        private string processcode;
        private string processname;
        private int workcenterid = -1;
        private string workcentercode;
        private string workcentername;
        private int plannedbyid = -1;
        private string plannedbycode;
        private string plannedbyname;
        /// <summary>
        /// The totals are doubles set on their own. They are not computed from
        /// ProductionPlanDetailArray, so adding or removing lines leaves them unchanged. A count
        /// such as 2.5 batches is not refused.
        /// </summary>
        private double productionplantotalnumberofbatches;
        /// <summary>
        /// A double, so quantity sums carry binary rounding.
        /// </summary>
        private double productionplantotalbatchquantity;
        private string productionplanremarks;
        private int periodid = -1;
        private string periodcode;
        private string periodname;
        private int productionplancreatedbyid;
        private DateTime productionplancreatedon;
        private int productionplanmodifiedbyid;
        private DateTime productionplanmodifiedon;
        /// <summary>
        /// A byte status and a short version, with no meaning or checks here.
        /// </summary>
        private byte productionplanstatus;
        private short productionplanversion;
        /// <summary>
        /// A separate empty list is created for each instance, so plans do not share detail lines.
        /// </summary>
        private List<ProductionPlanDetailDTO> productionplandetail = new List<ProductionPlanDetailDTO>();
        #endregion

        #region public properties

        public int ProductionPlanId { get { return productionplanid; } set { productionplanid = value; } }
        public DateTime ProductionPlanProductionPlanDate { get { return productionplanproductionplandate; } set { productionplanproductionplandate = value; } }
        public int OUId
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }
        public string OUCode { get { return oucode; } set { oucode = value; } }
        public string OUName { get { return ouname; } set { ouname = value; } }
        public int BizTransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }
        public string BizTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }
        public string BizTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }
        public int BizTransactionTypeBIZTransactionTypeClassId { get { return biztransactiontypebiztransactiontypeclassid; } set { biztransactiontypebiztransactiontypeclassid = value; } }
        public byte BizTransactionTypeNOGenerationType { get { return biztransactiontypenogenerationtype; } set { biztransactiontypenogenerationtype = value; } }
        public string ProductionPlanProductionPlanNumber { get { return productionplanproductionplannumber; } set { productionplanproductionplannumber = value; } }
        public string ProductionPlanReferenceNumber { get { return productionplanreferencenumber; } set { productionplanreferencenumber = value; } }
        public DateTime ProductionPlanReferenceDate { get { return productionplanreferencedate; } set { productionplanreferencedate = value; } }
        public int ProcessId
        {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }
        public string ProcessCode { get { return processcode; } set { processcode = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public int WorkCenterId
        {
            get
            {
                return workcenterid;
            }
            set
            {
                workcenterid = value;
            }
        }
        public string WorkCenterCode { get { return workcentercode; } set { workcentercode = value; } }
        public string WorkCenterName { get { return workcentername; } set { workcentername = value; } }
        public int PlannedById
        {
            get
            {
                return plannedbyid;
            }
            set
            {
                plannedbyid = value;
            }
        }
        public string PlannedByCode { get { return plannedbycode; } set { plannedbycode = value; } }
        public string PlannedByName { get { return plannedbyname; } set { plannedbyname = value; } }
        public double ProductionPlanTotalNumberOfBatches { get { return productionplantotalnumberofbatches; } set { productionplantotalnumberofbatches = value; } }
        public double ProductionPlanTotalBatchQuantity { get { return productionplantotalbatchquantity; } set { productionplantotalbatchquantity = value; } }
        public string ProductionPlanRemarks { get { return productionplanremarks; } set { productionplanremarks = value; } }
        public int PeriodId
        {
            get
            {
                return periodid;
            }
            set
            {
                periodid = value;
            }
        }
        public string PeriodCode { get { return periodcode; } set { periodcode = value; } }
        public string PeriodName { get { return periodname; } set { periodname = value; } }
        public int ProductionPlanCreatedById { get { return productionplancreatedbyid; } set { productionplancreatedbyid = value; } }
        public DateTime ProductionPlanCreatedOn { get { return productionplancreatedon; } set { productionplancreatedon = value; } }
        public int ProductionPlanModifiedById { get { return productionplanmodifiedbyid; } set { productionplanmodifiedbyid = value; } }
        public DateTime ProductionPlanModifiedOn { get { return productionplanmodifiedon; } set { productionplanmodifiedon = value; } }
        public byte ProductionPlanStatus { get { return productionplanstatus; } set { productionplanstatus = value; } }
        public short ProductionPlanVersion { get { return productionplanversion; } set { productionplanversion = value; } }
        /// <summary>
        /// Returns the list itself, not a copy, so lines added through it belong to this plan. The
        /// setter can replace it with another list or null.
        /// </summary>
        public List<ProductionPlanDetailDTO> ProductionPlanDetailArray
        {
            get
            {
                return productionplandetail;
            }
            set
            {
                productionplandetail = value;
            }
        }
        #endregion

    }
}
