namespace TalraVia.DTO.WorkPlan
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the WorkPlan.
    /// </summary>
    public class WorkPlanDetailDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for WorkPlanDetailId.
        /// </summary>
        public int WorkPlanDetailId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkPlanId.
        /// </summary>
        public int WorkPlanId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkPlanWorkPlanNumber.
        /// </summary>
        public string WorkPlanWorkPlanNumber { get; set; }
    
        /// <summary>
        /// Gets or sets the code for LinkTypeId.
        /// </summary>
        public int LinkTypeId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for LinkTypeCode.
        /// </summary>
        public string LinkTypeCode { get; set; }
    
        /// <summary>
        /// Gets or sets the code for LinkTypeName.
        /// </summary>
        public string LinkTypeName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkPlanDetailSlNo.
        /// </summary>
        public short WorkPlanDetailSlNo { get; set; }
    
        /// <summary>
        /// Gets or sets the code for ProcessGroupId.
        /// </summary>
        public int ProcessGroupId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for ProcessGroupProcessGroupNumber.
        /// </summary>
        public string ProcessGroupProcessGroupNumber { get; set; }
    
        /// <summary>
        /// Gets or sets the code for MMDetailId.
        /// </summary>
        public int MMDetailId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for IndentDetailId.
        /// </summary>
        public int IndentDetailId { get; set; } = -1;

        /// <summary>
        /// Gets or sets the code for IndentDetailIndentId.
        /// </summary>
        public int IndentDetailIndentId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentDetailIndentIndentNumber.
        /// </summary>
        public string IndentDetailIndentIndentNumber { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentDetailMMDetailDocumentPartyId.
        /// </summary>
        public int IndentDetailMMDetailDocumentPartyId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentDetailMMDetailDocumentPartyName.
        /// </summary>
        public string IndentDetailMMDetailDocumentPartyName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentDetailMMDetailDocumentMerchandiserId.
        /// </summary>
        public int IndentDetailMMDetailDocumentMerchandiserId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentDetailMMDetailDocumentMerchandiserName.
        /// </summary>
        public string IndentDetailMMDetailDocumentMerchandiserName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentDetailMMDetailDocumentNumber.
        /// </summary>
        public string IndentDetailMMDetailDocumentNumber { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentDetailMMDetailItemName.
        /// </summary>
        public string IndentDetailMMDetailItemName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentMaterialId.
        /// </summary>
        public int IndentMaterialId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for IndentMaterialItemId.
        /// </summary>
        public int IndentMaterialItemId { get; set; }

        /// <summary>
        /// Gets or sets the code for IndentMaterialSKUCountId.
        /// </summary>
        public int IndentMaterialSKUCountId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentMaterialSKUCountName.
        /// </summary>
        public string IndentMaterialSKUCountName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentMaterialSKUColorId.
        /// </summary>
        public int IndentMaterialSKUColorId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentMaterialSKUColorName.
        /// </summary>
        public string IndentMaterialSKUColorName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for IndentMaterialProcessId.
        /// </summary>
        public int IndentMaterialProcessId { get; set; }
    
        /// <summary>
        /// Gets or sets the code for SKUId.
        /// </summary>
        public int SKUId { get; set; } = -1;
    
        /// <summary>
        /// Gets or sets the code for SKUName.
        /// </summary>
        public string SKUName { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkPlanDetailRequiredQuantity.
        /// </summary>
        public double WorkPlanDetailRequiredQuantity { get; set; }
    
        /// <summary>
        /// Gets or sets the code for WorkPlanDetailPlannedQuantity.
        /// </summary>
        public double WorkPlanDetailPlannedQuantity { get; set; }

        /// <summary>
        /// Gets or sets the workplanallocationarray for WorkPlanAllocationArray.
        /// </summary>
        public List<WorkPlanAllocationDTO> WorkPlanAllocationArray
        {
            // Returns the live allocation list. A new detail starts with an empty list, so a
            // detail with no allocations still iterates safely.
            get
            {
                return this.workplanallocationarray;
            }

            // Replaces the list reference without copying it. A null value is stored and returned
            // by the getter, so loops over allocations must check for it.
            set
            {
                this.workplanallocationarray = value;
            }
        }

        #endregion Public Properties 

        #region Private Members

        /// <summary>
        /// The class
        /// </summary>
        private List<WorkPlanAllocationDTO> workplanallocationarray = new List<WorkPlanAllocationDTO>();

        #endregion Private Members
    }
}
