namespace TalraVia.DTO.Allocation
{
    /// <summary>
    /// To get pending qty for Indent Material Allocation
    /// </summary>
   public class IndnetAllocationPendingDTO
    {
        public decimal TotalQuantity { get; set; }
        public decimal PendingQuantity { get; set; }
        public decimal TotalAvailabletoWork { get; set; }
        public decimal MaterialRequiredPer { get; set; }
        public decimal MaxIssueForCurrentStage { get; set; }
        public decimal AlreadyIssueForCurrentStage { get; set; }
    }
}
