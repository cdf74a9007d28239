/*
 * Stores one cost-center allocation row as get/set properties with no logic. The row names a
 * header type and header id, an object type and object id, and a cost category and cost center,
 * each with code and name copies. It also holds two serial numbers and an allocated quantity.
 * Nothing checks that these ids exist or that the codes and names match their ids.
 */
namespace TalraVia.DTO.CostCenterAllocation
{
    public class CostCenterAllocationDTO
    {
        #region Variables
        /// <summary>
        /// The header and object ids sit beside their type ids, so one allocation points to a typed
        /// header and a typed object; the types share no value here.
        /// </summary>
        private int costcenterallocationid; private int objectheadertypeid; private string objectheadertypecode; private string objectheadertypename; private int costcenterallocationobjectheaderid;
        private int objecttypeid; private string objecttypecode; private string objecttypename; private int costcenterallocationobjectid;
        /// <summary>
        /// The cost-category serial is a byte, so it holds only 0 to 255, and a cast from a larger
        /// number wraps silently.
        /// </summary>
        private byte costcenterallocationcostcategoryslno; private int costcategoryid; private string costcategorycode; private string costcategoryname;
        /// <summary>
        /// The allocation serial is a short (-32768 to 32767) and is kept separate from the
        /// category serial, so rows under one category can be ordered. The quantity is a double
        /// with no sign or range check.
        /// </summary>
        private short costcenterallocationslno; private int costcenterid; private string costcentercode; private string costcentername; private double costcenterallocationallocatedquantity;
        #endregion
        #region Properties
        public int CostCenterAllocationId { get { return costcenterallocationid; } set { costcenterallocationid = value; } }
        public int ObjectHeaderTypeId { get { return objectheadertypeid; } set { objectheadertypeid = value; } }
        public string ObjectHeaderTypeCode { get { return objectheadertypecode; } set { objectheadertypecode = value; } }
        public string ObjectHeaderTypeName { get { return objectheadertypename; } set { objectheadertypename = value; } }
        public int CostCenterAllocationObjectHeaderId { get { return costcenterallocationobjectheaderid; } set { costcenterallocationobjectheaderid = value; } }
        public int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public string ObjectTypeCode { get { return objecttypecode; } set { objecttypecode = value; } }
        public string ObjectTypeName { get { return objecttypename; } set { objecttypename = value; } }
        public int CostCenterAllocationObjectId { get { return costcenterallocationobjectid; } set { costcenterallocationobjectid = value; } }
        public byte CostCenterAllocationCostCategorySlno { get { return costcenterallocationcostcategoryslno; } set { costcenterallocationcostcategoryslno = value; } }
        public int CostCategoryId { get { return costcategoryid; } set { costcategoryid = value; } }
        public string CostCategoryCode { get { return costcategorycode; } set { costcategorycode = value; } }
        public string CostCategoryName { get { return costcategoryname; } set { costcategoryname = value; } }
        public short CostCenterAllocationSlno { get { return costcenterallocationslno; } set { costcenterallocationslno = value; } }
        public int CostCenterId { get { return costcenterid; } set { costcenterid = value; } }
        public string CostCenterCode { get { return costcentercode; } set { costcentercode = value; } }
        public string CostCenterName { get { return costcentername; } set { costcentername = value; } }
        public double CostCenterAllocationAllocatedQuantity { get { return costcenterallocationallocatedquantity; } set { costcenterallocationallocatedquantity = value; } }
        #endregion
    }
}
