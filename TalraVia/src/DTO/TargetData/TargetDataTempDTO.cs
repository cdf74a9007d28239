/*
 * Holds one row that pairs a decimal Amount with a NumberOfRecords count and a Label. The row is
 * keyed by item level, split type, target and the same analysis dimensions as TargetDataDetailDTO.
 * It has no serial number, quantity, cost or parent data id, and brand is named differently, so
 * converting a detail line into this type means mapping fields one by one. The class does no
 * calculation or validation itself.
 */
namespace TalraVia.DTO.TargetData
{
    public class TargetDataTempDTO
    {
        /// <summary>
        /// Amount is decimal, whereas TargetDataDetailDTO.TargetDataDetailAmount is double. Copying
        /// a detail amount in needs an explicit (decimal) cast, which throws OverflowException for
        /// NaN, infinity or values beyond decimal's range.
        /// </summary>
        private decimal amount;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        /// <summary>
        /// Stored as a long, so counts above int.MaxValue (2147483647) fit. Nothing here divides
        /// Amount by it; a caller that does must guard against 0, because decimal division by zero
        /// throws DivideByZeroException.
        /// </summary>
        private long numberofrecords;
        public long NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

        /// <summary>
        /// Label is the only field with an initializer, so it is non-null on a new instance. The
        /// setter still accepts null.
        /// </summary>
        private string label = "";
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// ItemLevelId and SplitTypeId start at 0 here, but TargetDTO starts its properties of the
        /// same names at -1. An unset value therefore reads differently depending on which type it
        /// came from.
        /// </summary>
        private int itemlevelid;
        public int ItemLevelId
        {
            get { return itemlevelid; }
            set { itemlevelid = value; }
        }

        private int splittypeid;
        public int SplitTypeId
        {
            get { return splittypeid; }
            set { splittypeid = value; }
        }

        /// <summary>
        /// The target is carried as an id with a copied code and name. Changing one does not update
        /// the others.
        /// </summary>
        private int targetid;
        public int TargetId
        {
            get { return targetid; }
            set { targetid = value; }
        }

        private string targetcode;
        public string TargetCode
        {
            get { return targetcode; }
            set { targetcode = value; }
        }

        private string targetname;
        public string TargetName
        {
            get { return targetname; }
            set { targetname = value; }
        }

        /// <summary>
        /// The dimension properties from here on mirror TargetDataDetailDTO name for name, with
        /// ItemBrandId as the only differing id. Unset ids read 0.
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
        /// Named ItemBrandId, while its code and name stay BrandCode and BrandName as in
        /// TargetDataDetailDTO.
        /// </summary>
        private int itembrandid;

        public int ItemBrandId
        {
            get { return itembrandid; }
            set { itembrandid = value; }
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

        private int allocationid;
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        /// <summary>
        /// As in the detail line, allocation uses a short name where other dimensions use a code.
        /// </summary>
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
