namespace TalraVia.DTO.WorkCenter
{
    using System;

    /// <summary>
    /// Represents the WorkCenter.
    /// </summary>
    public class WorkCenterDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for WorkCenterId.
        /// </summary>
        public int WorkCenterId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterCode.
        /// </summary>
        public string WorkCenterCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterName.
        /// </summary>
        public string WorkCenterName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for OrganizationUnitId.
        /// </summary>
        public int OrganizationUnitId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for OrganizationUnitCode.
        /// </summary>
        public string OrganizationUnitCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for OrganizationUnitName.
        /// </summary>
        public string OrganizationUnitName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for DepartmentId.
        /// </summary>
        public int DepartmentId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for DepartmentCode.
        /// </summary>
        public string DepartmentCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for DepartmentName.
        /// </summary>
        public string DepartmentName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProcessId.
        /// </summary>
        public int ProcessId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProcessCode.
        /// </summary>
        public string ProcessCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProcessName.
        /// </summary>
        public string ProcessName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterNumberOfUnits.
        /// </summary>
        public short WorkCenterNumberOfUnits { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterAvailableCapacity.
        /// </summary>
        public double WorkCenterAvailableCapacity { get; set; }
    
        /// <summary>
        /// Gets or sets the code for UOMId.
        /// </summary>
        public int UOMId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for UOMCode.
        /// </summary>
        public string UOMCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for UOMName.
        /// </summary>
        public string UOMName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterWorkingMinutes.
        /// </summary>
        public short WorkCenterWorkingMinutes { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterUtilizationPercentage.
        /// </summary>
        public double WorkCenterUtilizationPercentage { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterEfficiencyPercentage.
        /// </summary>
        public double WorkCenterEfficiencyPercentage { get; set; }

        /// <summary>
        /// Gets or sets the code for WorkCenterStartTime.
        /// </summary>
        public short WorkCenterStartTime { get; set; }
    
        /// <summary>
        /// Gets or sets the code for CostCenterId.
        /// </summary>
        public int CostCenterId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for CostCenterCode.
        /// </summary>
        public string CostCenterCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for CostCenterName.
        /// </summary>
        public string CostCenterName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for InchargeId.
        /// </summary>
        public int InchargeId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for InchargeCode.
        /// </summary>
        public string InchargeCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for InchargeName.
        /// </summary>
        public string InchargeName { get; set; }

        /// <summary>
        /// Gets or sets the code for CalendarId.
        /// </summary>
        public int CalendarId { get; set; } = -1;

        /// <summary>
        /// Gets or sets the code for CalendarCode.
        /// </summary>
        public string CalendarCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for CalendarName.
        /// </summary>
        public string CalendarName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterCreatedById.
        /// </summary>
        public int WorkCenterCreatedById { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterCreatedByName.
        /// </summary>
        public string WorkCenterCreatedByName { get; set; }
    
        /// <summary>
        /// Gets or sets the workcentercreatedon for WorkCenterCreatedOn.
        /// </summary>
        public DateTime WorkCenterCreatedOn { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterModifiedById.
        /// </summary>
        public int WorkCenterModifiedById { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterModifiedByName.
        /// </summary>
        public string WorkCenterModifiedByName { get; set; }
    
        /// <summary>
        /// Gets or sets the workcentermodifiedon for WorkCenterModifiedOn.
        /// </summary>
        public DateTime WorkCenterModifiedOn { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterSortOrder.
        /// </summary>
        public short WorkCenterSortOrder { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterStatus.
        /// </summary>
        public byte WorkCenterStatus { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkCenterVersion.
        /// </summary>
        public short WorkCenterVersion { get; set; }

        /// <summary>
        /// Gets or sets the code for WorkCenterSourceType.
        /// </summary>
        public byte WorkCenterSourceType { get; set; }

        #endregion Public Properties 
    }
}
