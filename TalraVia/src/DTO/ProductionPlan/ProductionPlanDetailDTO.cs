/*
 * Holds production-plan data in two plain, mutable classes. BatchCommitmentDTO carries batch
 * counts for one machine type, with a priority and a report label. ProductionPlanDetailDTO carries
 * one plan line, with the header, indent, process group, SKU, machine, item, document and
 * allotment values it refers to copied in next to their ids. Every property is a getter/setter
 * pair over a private field, so nothing is validated, converted or computed; values read back
 * exactly as they were assigned. The only non-default state a new instance has is the -1 start on
 * many id fields and the two UtcNow dates.
 */
using System;

namespace TalraVia.DTO.ProductionPlan
{
    /// <summary>
    /// One row of batch totals for a machine type. A new instance has MachineTypeId -1; every other
    /// value is at its type default, with null strings and zero numbers.
    /// </summary>
    public class BatchCommitmentDTO
    {
        string machinetypename;
        int noofmachines;
        int totalbatches;
        /// <summary>
        /// Priority is a byte, so it holds 0 to 255. An int assigned to it needs an explicit cast,
        /// which wraps out-of-range values, such as 300 becoming 44, unless the code runs in a
        /// checked context.
        /// </summary>
        byte priority;
        string reporttype;
        public int MachineTypeId { get { return machinetypeid; } set { machinetypeid = value; } }
        public string MachineTypeName { get { return machinetypename; } set { machinetypename = value; } }
        public int NoOfMachines { get { return noofmachines; } set { noofmachines = value; } }
        public int TotalBatches { get { return totalbatches; } set { totalbatches = value; } }
        public byte Priority { get { return priority; } set { priority = value; } }
        public string ReportType { get { return reporttype; } set { reporttype = value; } }
        /// <summary>
        /// Declared after the properties, yet still set before any constructor body runs, because
        /// C# field initialisers run at construction wherever they sit in the class. MachineTypeId
        /// therefore reads -1 until it is assigned.
        /// </summary>
        int machinetypeid = -1;

    }





    /// <summary>
    /// One production-plan line. Codes, names and numbers from related records are flattened in
    /// beside their ids, so one object carries both the keys and the display values.
    /// </summary>
    public class ProductionPlanDetailDTO
    {
        /// <summary>
        /// The plan ids, serial number, duration and plan type have no initialiser, so they read 0
        /// on a new instance, unlike the -1 ids further down.
        /// </summary>
        int productionplandetailid, productionplanid;
        string productionplanproductionplannumber;
        DateTime productionplanproductionplandate;
        int productionplanbiztransactiontypeid;
        short productionplandetailslno;
        byte productionplandetailproductionplantype;
        short productionplandetailduration;

        /// <summary>
        /// These indent ids start at -1, not 0, so code that tests whether one has been assigned
        /// must compare it with -1.
        /// </summary>
        int indentmaterialid = -1, indentmaterialindentdetailid = -1, indentmaterialindentdetailindentid = -1, indentmaterialindentdetailmmdetailitemid = -1;
        string  indentmaterialindentdetailindentindentnumber;
        string  indentmaterialindentdetailmmdetailitemname;
       
        int processgroupid = -1;
        string processgroupprocessgroupnumber;

        int skuid = -1;
        string skucode;
        string skuname;

        /// <summary>
        /// SKUColorId and SKUCountId have no initialiser and start at 0, while SKUId starts at -1.
        /// A test written for one default will not match the other.
        /// </summary>
        int skucolorid;
        string skucolorname;

        int skucountid;
        string skucountname;

        /// <summary>
        /// This is a raw byte kept apart from the plan-type byte. The class gives neither a range
        /// beyond 0 to 255 or any named values.
        /// </summary>
        byte productionplandetailmachineplantype;

        int machinetypeid = -1;
        string machinetypecode;
        string machinetypename;
        
        string partybranchcode;
        string partybranchname;
        int machineid = -1;
        string machinecode;
        string machinename;

        /// <summary>
        /// Batch size, number of batches and total quantity are separate doubles. Nothing here
        /// derives the total: setting size 2.5 and batches 4 leaves the total at whatever was last
        /// assigned, not 10.
        /// </summary>
        double productionplandetailbatchsize;
        double productionplandetailnumberofbatches;
        double productionplandetailbatchtotalquantity;
        /// <summary>
        /// Number of days is a short, so it caps at 32767. Total duration is a long and can hold
        /// far more than the short per-line duration field.
        /// </summary>
        short productionplandetailnumberofdays;
        byte productionplandetailpriority;
        long productionplandetailtotalnumberofduration;
        double productionplandetailtotalnumberqty;
        
        /// <summary>
        /// Both dates are filled from DateTime.UtcNow when the object is constructed, so they carry
        /// Kind Utc and the creation moment. The two separate calls can differ slightly, and
        /// neither is a real schedule until assigned.
        /// </summary>
        DateTime productionplandetailfromdate = DateTime.UtcNow;
        DateTime productionplandetailtodate = DateTime.UtcNow;
        
        int itemid = -1;
        string itemcode;
        string itemname;
        int partybranchid = -1;
        
        /// <summary>
        /// Document and allotment ids all start at -1. No rule here links the allotment type,
        /// class, header and object ids, so any mix of them can be stored.
        /// </summary>
        int documentdetailid = -1;
        int documentdetaildocumentid = -1;
        string documentdetaildocumentnumber;
        int allotedbiztransactiontypeid = -1;
        int allotedbiztransactionclassid = -1;
        int allotedheadertypeid = -1;
        int allotedheaderobjectid = -1;
        int allotedobjecttypeid = -1;
        int allotedobjectid = -1;

        public int ProductionPlanDetailId { get { return productionplandetailid; } set { productionplandetailid = value; } }
        public int ProductionPlanId { get { return productionplanid; } set { productionplanid = value; } }
        /// <summary>
        /// String and string name the same System.String type, so the mixed spelling across these
        /// properties changes nothing.
        /// </summary>
        public String ProductionPlanProductionPlanNumber { get { return productionplanproductionplannumber; } set { productionplanproductionplannumber = value; } }
        public DateTime ProductionPlanProductionPlanDate { get { return productionplanproductionplandate; } set { productionplanproductionplandate = value; } }
        public int ProductionPlanBizTransactionTypeId { get { return productionplanbiztransactiontypeid; } set { productionplanbiztransactiontypeid = value; } }
        /// <summary>
        /// The serial number is a short, so values above 32767 cannot be stored without a cast that
        /// wraps.
        /// </summary>
        public short ProductionPlanDetailSlNo { get { return productionplandetailslno; } set { productionplandetailslno = value; } }
        public short ProductionPlanDetailDuration { get { return productionplandetailduration; } set { productionplandetailduration = value; } }
        public byte ProductionPlanDetailProductionPlanType { get { return productionplandetailproductionplantype; } set { productionplandetailproductionplantype = value; } }
        

        public int IndentMaterialId { get { return indentmaterialid; } set { indentmaterialid = value; } }

        public int IndentMaterialIndentDetailId { get { return indentmaterialindentdetailid; } set { indentmaterialindentdetailid = value; } }
        public string IndentMaterialIndentDetailIndentIndentNumber { get { return indentmaterialindentdetailindentindentnumber; } set { indentmaterialindentdetailindentindentnumber = value; } }
        public int IndentMaterialIndentDetailIndentId { get { return indentmaterialindentdetailindentid; } set { indentmaterialindentdetailindentid = value; } }
        public int IndentMaterialIndentDetailMMDetailItemId { get { return indentmaterialindentdetailmmdetailitemid; } set { indentmaterialindentdetailmmdetailitemid = value; } }
        public string IndentMaterialIndentDetailMMDetailItemName { get { return indentmaterialindentdetailmmdetailitemname; } set { indentmaterialindentdetailmmdetailitemname = value; } }

        public int ProcessGroupId { get { return processgroupid; } set { processgroupid = value; } }
        public string ProcessGroupProcessGroupNumber { get { return processgroupprocessgroupnumber; } set { processgroupprocessgroupnumber = value; } }

        public int SKUId { get { return skuid; } set { skuid = value; } }
        public String SKUName { get { return skuname; } set { skuname = value; } }
        public int SKUColorId { get { return skucolorid; } set { skucolorid = value; } }
        public String SKUColorName { get { return skucolorname; } set { skucolorname = value; } }
        public int SKUCountId { get { return skucountid; } set { skucountid = value; } }
        public String SKUCountName { get { return skucountname; } set { skucountname = value; } }

        public byte ProductionPlanDetailMachinePlanType { get { return productionplandetailmachineplantype; } set { productionplandetailmachineplantype = value; } }

        public int MachineTypeId { get { return machinetypeid; } set { machinetypeid = value; } }
        public string MachineTypeCode { get { return machinetypecode; } set { machinetypecode = value; } }
        public string MachineTypeName { get { return machinetypename; } set { machinetypename = value; } }
        
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }

        public int MachineId { get { return machineid; } set { machineid = value; } }
        public string MachineCode { get { return machinecode; } set { machinecode = value; } }
        public string MachineName { get { return machinename; } set { machinename = value; } }


       
        public double ProductionPlanDetailBatchSize { get { return productionplandetailbatchsize; } set { productionplandetailbatchsize = value; } }
        public double ProductionPlanDetailNumberOfBatches { get { return productionplandetailnumberofbatches; } set { productionplandetailnumberofbatches = value; } }
        public double ProductionPlanDetailBatchTotalQuantity { get { return productionplandetailbatchtotalquantity; } set { productionplandetailbatchtotalquantity = value; } }
        public short ProductionPlanDetailNumberOfDays { get { return productionplandetailnumberofdays; } set { productionplandetailnumberofdays = value; } }
        public long ProductionPlanDetailTotalNumberOfDuration { get { return productionplandetailtotalnumberofduration; } set { productionplandetailtotalnumberofduration = value; } }
        public double ProductionPlanDetailTotalNumberQty { get { return productionplandetailtotalnumberqty; } set { productionplandetailtotalnumberqty = value; } }

        /// <summary>
        /// From and To dates are not compared; a ToDate earlier than FromDate is kept as given.
        /// </summary>
        public DateTime ProductionPlanDetailFromDate { get { return productionplandetailfromdate; }  set { productionplandetailfromdate = value; } }
        public DateTime ProductionPlanDetailToDate { get { return productionplandetailtodate; } set { productionplandetailtodate = value; } }
        public byte ProductionPlanDetailPriority { get { return productionplandetailpriority; } set { productionplandetailpriority = value; } }
      

        public int ItemId { get { return itemid; } set { itemid = value; } }
        public String ItemCode { get { return itemcode; } set { itemcode = value; } }
        public String ItemName { get { return itemname; } set { itemname = value; } }
        

        public int DocumentDetailId { get { return documentdetailid; } set { documentdetailid = value; } }
        public int DocumentDetailDocumentId { get { return documentdetaildocumentid; } set { documentdetaildocumentid = value; } }
        public String DocumentDetailDocumentNumber { get { return documentdetaildocumentnumber; } set { documentdetaildocumentnumber = value; } }

        public int AllotedBizTransactionTypeId { get { return allotedbiztransactiontypeid; } set { allotedbiztransactiontypeid = value; } }
        public int AllotedBizTransactionClassId { get { return allotedbiztransactionclassid; } set { allotedbiztransactionclassid = value; } }
        public int AllotedHeaderTypeId { get { return allotedheadertypeid; } set { allotedheadertypeid = value; } }
        public int AllotedHeaderObjectId { get { return allotedheaderobjectid; } set { allotedheaderobjectid = value; } }
        public int AllotedObjectTypeId { get { return allotedobjecttypeid; } set { allotedobjecttypeid = value; } }
        public int AllotedObjectId { get { return allotedobjectid; } set { allotedobjectid = value; } }

    }
}
