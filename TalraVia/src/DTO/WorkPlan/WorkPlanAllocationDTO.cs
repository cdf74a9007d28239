namespace TalraVia.DTO.WorkPlan
{
    /// <summary>
    /// Represents the WorkPlan.
    /// </summary>
    public class WorkPlanAllocationDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for WorkPlanAllocationId.
        /// </summary>
        public int WorkPlanAllocationId { get; set; }

        /// <summary>
        /// Gets or sets the code for WorkPlanDetailId.
        /// </summary>
        public int WorkPlanDetailId { get; set; }

        /// <summary>
        /// Gets or sets the code for WorkPlanAllocationActionType.
        /// </summary>
        public byte WorkPlanAllocationActionType { get; set; }

        /// <summary>
        /// Gets or sets the code for WorkPlanAllocationAllotedQuantity.
        /// </summary>
        public double WorkPlanAllocationAllotedQuantity { get; set; }


        /// <summary>
        /// Gets or sets the code for StoreId.
        /// </summary>
        public int StoreId { get; set; } = -1;

        /// <summary>
        /// Gets or sets the code for StoreCode.
        /// </summary>
        public string StoreCode { get; set; }

        /// <summary>
        /// Gets or sets the code for StoreName.
        /// </summary>
        public string StoreName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProcessId.
        /// </summary>
        public int ProcessId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for ProcessCode.
        /// </summary>
        public string ProcessCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProcessName.
        /// </summary>
        public string ProcessName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for GeneratedDocumentTypeId.
        /// </summary>
        public int GeneratedDocumentTypeId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for GeneratedDocumentTypeCode.
        /// </summary>
        public string GeneratedDocumentTypeCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for GeneratedDocumentTypeName.
        /// </summary>
        public string GeneratedDocumentTypeName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkPlanAllocationGeneratedDocumentId.
        /// </summary>
        public int WorkPlanAllocationGeneratedDocumentId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for PartyBranchId.
        /// </summary>
        public int PartyBranchId { get; set; } = -1;

        /// <summary>
        /// Gets or sets the code for PartyBranchCode.
        /// </summary>
        public string PartyBranchCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for PartyBranchName.
        /// </summary>
        public string PartyBranchName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterId.
        /// </summary>
        public int WorkCenterId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for WorkCenterCode.
        /// </summary>
        public string WorkCenterCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterName.
        /// </summary>
        public string WorkCenterName { get; set; }

        #endregion Public Properties 
    }
}
