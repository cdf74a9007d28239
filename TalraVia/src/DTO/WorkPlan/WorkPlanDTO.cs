namespace TalraVia.DTO.WorkPlan
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the WorkPlan.
    /// </summary>
    public class WorkPlanDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for WorkPlanId.
        /// </summary>
        public int WorkPlanId { get; set; }

        /// <summary>
        /// Gets or sets the code for BizTransactionTypeId.
        /// </summary>
        public int BizTransactionTypeId { get; set; } = -1;

        /// <summary>
        /// Gets or sets the code for BizTransactionTypeCode.
        /// </summary>
        public string BizTransactionTypeCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for BizTransactionTypeName.
        /// </summary>
        public string BizTransactionTypeName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for OUId.
        /// </summary>
        public int OUId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for OUCode.
        /// </summary>
        public string OUCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for OUName.
        /// </summary>
        public string OUName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for PeriodId.
        /// </summary>
        public int PeriodId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for PeriodCode.
        /// </summary>
        public string PeriodCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for PeriodName.
        /// </summary>
        public string PeriodName { get; set; }
    
        /// <summary>
        /// Gets or sets the periodfromdate for PeriodFromDate.
        /// </summary>
        public DateTime PeriodFromDate { get; set; } = DateTime.UtcNow;
    
        /// <summary>
        /// Gets or sets the periodtodate for PeriodToDate.
        /// </summary>
        public DateTime PeriodToDate { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Gets or sets the code for WorkPlanWorkPlanNumber.
        /// </summary>
        public string WorkPlanWorkPlanNumber { get; set; }

        /// <summary>
        /// Gets or sets the workplandate for WorkPlanWorkPlanDate.
        /// </summary>
        public DateTime WorkPlanWorkPlanDate { get; set; } = DateTime.UtcNow;
    
        /// <summary>
        /// Gets or sets the code for WorkPlanReferenceNumber.
        /// </summary>
        public string WorkPlanReferenceNumber { get; set; }
    
        /// <summary>
        /// Gets or sets the workplanreferencedate for WorkPlanReferenceDate.
        /// </summary>
        public DateTime WorkPlanReferenceDate { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Gets or sets the code for WorkPlanCreatedById.
        /// </summary>
        public int WorkPlanCreatedById { get; set; }
    
        /// <summary>
        /// Gets or sets the workplancreatedon for WorkPlanCreatedOn.
        /// </summary>
        public DateTime WorkPlanCreatedOn { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkPlanModifiedById.
        /// </summary>
        public int WorkPlanModifiedById { get; set; }
    
        /// <summary>
        /// Gets or sets the workplanmodifiedon for WorkPlanModifiedOn.
        /// </summary>
        public DateTime WorkPlanModifiedOn { get; set; }

        /// <summary>
        /// Gets or sets the code for WorkPlanStatus.
        /// </summary>
        public byte WorkPlanStatus { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkPlanVersion.
        /// </summary>
        public short WorkPlanVersion { get; set; }

        /// <summary>
        /// Gets or sets the workplandetail for WorkPlanDetailArray.
        /// </summary>
        public List<WorkPlanDetailDTO> WorkPlanDetailArray
        {
            // Returns the live list of details, which starts empty. Each detail in turn holds its
            // own allocation list, which also starts empty.
            get
            {
                return this.workplandetail;
            }

            // Stores the given list reference, so later changes by the caller show up in this
            // plan. Null is accepted unchanged.
            set
            {
                this.workplandetail = value;
            }
        }

        #endregion Public Properties 

        #region Private Members

        /// <summary>
        /// The class
        /// </summary>
        private List<WorkPlanDetailDTO> workplandetail = new List<WorkPlanDetailDTO>();

        #endregion Private Members
    }
}
