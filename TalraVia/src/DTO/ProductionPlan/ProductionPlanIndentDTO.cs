/*
 * Holds one indent entry for a production plan: priority, process, process group, work center,
 * machine type, number of batches and batch total quantity. Each property returns or stores its
 * field unchecked.
 */
namespace TalraVia.DTO.ProductionPlan
{
    public class ProductionPlanIndentDTO
    {
        /// <summary>
        /// The empty constructor leaves every field at 0, including the ids, unlike
        /// ProductionPlanDTO, whose ids start at -1.
        /// </summary>
        public ProductionPlanIndentDTO()
        {
        }

        /// <summary>
        /// Priority is a byte, so it holds 0 to 255.
        /// </summary>
        private byte priority;
        private int processid;
        private int processgroupid;
        private int workcenterid;
        private int machinetypeid;
        /// <summary>
        /// Batch count and quantity are doubles, so fractional batches such as 1.5 are stored as
        /// given.
        /// </summary>
        private double numberofbatches;
        private double batchtotalquantity;

        public byte Priority
        {
            get { return priority; }
            set { priority = value; }
        }
        public int ProcessId { get { return processid; } set { processid = value; } }
        public int ProcessGroupId { get { return processgroupid; } set { processgroupid = value; } }
        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        public int MachineTypeId { get { return machinetypeid; } set { machinetypeid = value; } }
        public double NumberOfBatches { get { return numberofbatches; } set { numberofbatches = value; } }
        public double BatchTotalQuantity { get { return batchtotalquantity; } set { batchtotalquantity = value; } }
    }
}
