namespace TalraVia.DTO.WorkPlan
{
    /// <summary>
    /// Represents the picklist information for WorkPlan.
    /// </summary>
    public struct WorkPlanPicklistDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the code for WorkPlanNumber.
        /// </summary>
        public string WorkPlanNumber { get; set; }
        #endregion Public Properties 
    }
}
