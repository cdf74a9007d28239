/*
 * Holds one cost-centre allocation row as plain get/set properties over private fields. It carries
 * ids with matching code and name strings for object header type, object type, cost category and
 * cost centre, two serial numbers, and an allocated quantity. No field is derived from another and
 * nothing validates them, so codes and names match their ids only when whoever fills the object
 * sets them together.
 */
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Enum;
namespace TalraVia.DTO.MMHead
{
	public class MMDocumentCostCenterAllocationDTO
	{
		#region Member Variables
		/// <summary>
		/// Every int id here defaults to 0 and every string to null; unlike the charges row, no
		/// field starts at -1.
		/// </summary>
		int costcenterallocationid;
		int objectheadertypeid;
		string objectheadertypecode;
		string objectheadertypename;
		int costcenterallocationobjectheaderid;
		int objecttypeid;
		string objecttypecode;
		string objecttypename;
		int costcenterallocationobjectid;
		/// <summary>
		/// The cost category serial number is a byte (0 to 255), while the allocation serial number
		/// below is a short. An int assigned here needs a cast, and in an unchecked context
		/// (byte)300 gives 44.
		/// </summary>
		byte costcenterallocationcostcategoryslno;
		int costcategoryid;
		string costcategorycode;
		string costcategoryname;
		string costcategoryshortname;
		short costcenterallocationslno;
		int costcenterid;
		string costcentercode;
		string costcentername;
		string costcentershortname;
		/// <summary>
		/// The allocated quantity is a double, unlike the decimal quantities of the bin ledger
		/// rows, so a value such as 0.1 is stored only approximately.
		/// </summary>
		double costcenterallocationallocatedquantity;
		#endregion
		#region Public Variables
		/// <summary>
		/// Each property passes straight through to its field with no checks, so assignment order
		/// never matters.
		/// </summary>
		public int CostCenterAllocationId
		{
			get { return costcenterallocationid; }
			set { costcenterallocationid = value; }
		}
		public int ObjectHeaderTypeId
		{
			get { return objectheadertypeid; }
			set { objectheadertypeid = value; }
		}
		public string ObjectHeaderTypeCode
		{
			get { return objectheadertypecode; }
			set { objectheadertypecode = value; }
		}
		public string ObjectHeaderTypeName
		{
			get { return objectheadertypename; }
			set { objectheadertypename = value; }
		}
		public int CostCenterAllocationObjectHeaderId
		{
			get { return costcenterallocationobjectheaderid; }
			set { costcenterallocationobjectheaderid = value; }
		}
		public int ObjectTypeId
		{
			get { return objecttypeid; }
			set { objecttypeid = value; }
		}
		public string ObjectTypeCode
		{
			get { return objecttypecode; }
			set { objecttypecode = value; }
		}
		public string ObjectTypeName
		{
			get { return objecttypename; }
			set { objecttypename = value; }
		}
		public int CostCenterAllocationObjectId
		{
			get { return costcenterallocationobjectid; }
			set { costcenterallocationobjectid = value; }
		}
		public byte CostCenterAllocationCostCategorySlno
		{
			get { return costcenterallocationcostcategoryslno; }
			set { costcenterallocationcostcategoryslno = value; }
		}
		public int CostCategoryId
		{
			get { return costcategoryid; }
			set { costcategoryid = value; }
		}
		public string CostCategoryCode
		{
			get { return costcategorycode; }
			set { costcategorycode = value; }
		}
		public string CostCategoryName
		{
			get { return costcategoryname; }
			set { costcategoryname = value; }
		}
		public string CostCategoryShortName
		{
			get { return costcategoryshortname; }
			set { costcategoryshortname = value; }
		}
		public short CostCenterAllocationSlno
		{
			get { return costcenterallocationslno; }
			set { costcenterallocationslno = value; }
		}
		public int CostCenterId
		{
			get { return costcenterid; }
			set { costcenterid = value; }
		}
		public string CostCenterCode
		{
			get { return costcentercode; }
			set { costcentercode = value; }
		}
		public string CostCenterName
		{
			get { return costcentername; }
			set { costcentername = value; }
		}
		public string CostCenterShortName
		{
			get { return costcentershortname; }
			set { costcentershortname = value; }
		}
		public double CostCenterAllocationAllocatedQuantity
		{
			get { return costcenterallocationallocatedquantity; }
			set { costcenterallocationallocatedquantity = value; }
		}
		#endregion
	}
}
