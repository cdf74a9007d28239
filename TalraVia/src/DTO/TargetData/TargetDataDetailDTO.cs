/*
 * Holds one line of figures within a target data block: a serial number, quantity, cost and
 * amount, plus analysis dimensions for cost center, item, item category, item subcategory, brand,
 * item group, counter, department, allocation, party and employee. Each dimension is an id with
 * copied descriptive strings, and each is set independently, so a line may fill any subset of
 * them. TargetDataId ties the line to its parent block by value only.
 */
namespace TalraVia.DTO.TargetData
{
    public class TargetDataDetailDTO
    {
        private int targetdatadetailid;
        public int TargetDataDetailId
        {
            get { return targetdatadetailid; }
            set { targetdatadetailid = value; }
        }

        /// <summary>
        /// The serial number is a short. Nothing here assigns it or keeps it unique or contiguous
        /// within the parent's list, so any ordering by it depends on whoever fills it.
        /// </summary>
        private short targetdatadetailslno;
        public short TargetDataDetailSlNo
        {
            get { return targetdatadetailslno; }
            set { targetdatadetailslno = value; }
        }

        /// <summary>
        /// Quantity, cost and amount are doubles, so binary rounding applies; for example, 0.1 +
        /// 0.2 yields 0.30000000000000004. No relation between the three, such as amount equals
        /// quantity times cost, is computed or checked here.
        /// </summary>
        private double targetdatadetailquantity;
        public double TargetDataDetailQuantity
        {
            get { return targetdatadetailquantity; }
            set { targetdatadetailquantity = value; }
        }

        private double targetdatadetailcost;
        public double TargetDataDetailCost
        {
            get { return targetdatadetailcost; }
            set { targetdatadetailcost = value; }
        }

        private double targetdatadetailamount;
        public double TargetDataDetailAmount
        {
            get { return targetdatadetailamount; }
            set { targetdatadetailamount = value; }
        }

        /// <summary>
        /// Holds the parent block's id as a copy. Putting the line into
        /// TargetDataDTO.TargetDataDetailArray does not fill this value.
        /// </summary>
        private int targetdataid;
        public int TargetDataId
        {
            get { return targetdataid; }
            set { targetdataid = value; }
        }

        /// <summary>
        /// Unset dimension ids stay at the int default 0, unlike ItemLevelId and SplitTypeId on
        /// TargetDTO, which start at -1. The code and name beside each id are not refreshed when
        /// the id changes.
        /// </summary>
        private int costcenterid;
        public int CostCenterId
        {
            get { return costcenterid; }
            set { costcenterid = value; }
        }

        private string costcentercode;
        public string CostCenterCode
        {
            get { return costcentercode; }
            set { costcentercode = value; }
        }

        private string costcentername;
        public string CostCenterName
        {
            get { return costcentername; }
            set { costcentername = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private int itemcategoryid;
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }

        private string itemcategorycode;
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }

        private string itemcategoryname;
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }

        private int itemsubcategoryid;
        public int ItemSubCategoryId
        {
            get { return itemsubcategoryid; }
            set { itemsubcategoryid = value; }
        }

        private string itemsubcategorycode;
        public string ItemSubCategoryCode
        {
            get { return itemsubcategorycode; }
            set { itemsubcategorycode = value; }
        }

        private string itemsubcategoryname;
        public string ItemSubCategoryName
        {
            get { return itemsubcategoryname; }
            set { itemsubcategoryname = value; }
        }

        /// <summary>
        /// Brand uses BrandId here, while TargetDataTempDTO names the matching id ItemBrandId. Code
        /// that copies between the two types by property name will not pair this one.
        /// </summary>
        private int brandid;
        public int BrandId
        {
            get { return brandid; }
            set { brandid = value; }
        }

        private string brandcode;
        public string BrandCode
        {
            get { return brandcode; }
            set { brandcode = value; }
        }

        private string brandname;
        public string BrandName
        {
            get { return brandname; }
            set { brandname = value; }
        }

        private int itemgroupid;
        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }

        private string itemgroupcode;
        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }

        private string itemgroupname;
        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }

        private int counterid;
        public int CounterId
        {
            get { return counterid; }
            set { counterid = value; }
        }

        private string countercode;
        public string CounterCode
        {
            get { return countercode; }
            set { countercode = value; }
        }

        private string countername;
        public string CounterName
        {
            get { return countername; }
            set { countername = value; }
        }

        private int departmentid;
        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }

        private string departmentcode;
        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }

        private string departmentname;
        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        /// <summary>
        /// Allocation carries a short name in place of a code. Code that treats every dimension as
        /// an id/code/name triple must handle this one separately.
        /// </summary>
        private int allocationid;
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        private string allocationshortname;
        public string AllocationShortName
        {
            get { return allocationshortname; }
            set { allocationshortname = value; }
        }

        private string allocationname;
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        /// <summary>
        /// The party and employee references below follow the same id, code and name pattern, with
        /// ids defaulting to 0.
        /// </summary>
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private int employeeid;
        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }

        private string employeecode;
        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }

        private string employeename;
        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }
    }
}
