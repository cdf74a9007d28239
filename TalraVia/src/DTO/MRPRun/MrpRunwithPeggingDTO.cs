/*
 * Holds one pegging row of an MRP run: the item and SKU it concerns, an allocation id, the
 * quantity pegged and a default BOM id. All of these are plain settable fields that start at zero
 * or null.
 */
namespace TalraVia.DTO.MRPRun
{
    public class MrpRunwithPeggingDTO
    {
        int itemid;

        public int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        string itemname;

        public string ItemName { get { return this.itemname; } set { this.itemname = value; } }
        int skuid;

        public int SKUId { get { return this.skuid; } set { this.skuid = value; } }
        /// <summary>
        /// This field backs the AllocationId property even though its spelling differs.
        /// </summary>
        int alloationid;

        public int AllocationId { get { return this.alloationid; } set { this.alloationid = value; } }

        decimal peggingquantity;
        public decimal PeggingQuantity { get { return this.peggingquantity; } set { this.peggingquantity = value; } }
        int defaultbomid;

        public int DefaultBomId { get { return this.defaultbomid; } set { this.defaultbomid = value; } }
    }
}
