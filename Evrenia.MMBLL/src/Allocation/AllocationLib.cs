/*
 * Builds the allocation rows for one saved document and passes them to AllocationBLL in a single
 * save call. AllocationSave picks one branch by EntityId and converts the untyped DTO and POCO
 * into that entity's own types. Each branch then appends rows to one shared list. The POCO mostly
 * supplies ids and quantities. The DTO mostly supplies transaction classes and allotted links, so
 * both must describe the same document, with their lists in the same order. Branches differ in
 * which classes produce rows and in whether the link fields are checked before a row is kept. Only
 * the MMHead branch reads the transaction type from the database and runs direct TALLOCATION
 * updates before the final save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Allocation;
using TalraVia.DTO.JobCard;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.DTO.ProductionPlan;
using TalraVia.DTO.ProcessGroup;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Production;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.WeavingProduction;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.AllocationAdjust;
using Evrenia.FrameworkDAL.DTO.BIZTransactionClass;

namespace Evrenia.MMBLL.Allocation
{
    /// <summary>
    /// Turns a saved document into allocation rows and hands them to AllocationBLL in one save.
    /// Each entity branch adds two kinds of rows. Status rows carry a positive balance for the
    /// document's own objects and have every Alloted* field set to -1. AllocatedBy rows point at
    /// the document being consumed and carry the same quantity negated.
    /// </summary>
    public partial class AllocationLib : IAllocationLib
    {
        /// <summary>
        /// DTO and POCO are converted to the entity's own types, so their runtime types must match
        /// EntityId. AllocTag is only passed through to AllocationBLL.AllocationSave. An EntityId
        /// that matches no branch saves an empty list and still returns true.
        /// </summary>
        public bool AllocationSave(object DTO, object POCO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // A new AllocationBLL is made on every call. It is used once, for the single save that
            // runs after the chosen branch has finished adding rows.
            IAllocationBLL AllocationBLL = new AllocationBLL();
            // This helper is used only for ConvertObjecttoAny. Each branch calls it twice, to turn
            // the untyped DTO and POCO into the entity's own DTO and POCO types.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Conversion, row building, the MMHead lookups and updates, and the final save all run
            // inside this try. A failure in any branch leaves the save call unreached.
            try
            {
                #region "V12.0.0- Modification Start "Allocation to all modules"
                // Every branch appends to this one list, and rows stay in the order they are
                // added. The MMHead update pass later refers to rows by their index in this list,
                // so rows must not be inserted or removed between building and that pass.
                List<AllocationDTO> AllocationDTOList = new List<AllocationDTO>();
                // This variable is a builder slot. Each row gets a fresh instance through new
                // before its fields are set, so a row already in the list is not changed by later
                // assignments. The instance created here is replaced before any row is added.
                AllocationDTO AllocationDTOObj = new AllocationDTO();
                // Only one branch of this else-if chain runs. Each branch compares EntityId with
                // an entity constant, except the CRM call branch, which compares it with a literal
                // id.
                if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectIndent)
                {
                    #region ObjectIndent
                    // The empty object made here is replaced at once by the converted DTO. Every
                    // branch follows this pattern for both its DTO and its POCO.
                    IndentDTO IndentDTOObj = new IndentDTO();
                    IndentDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<IndentDTO>(DTO);
                    TalraVia.Poco.Indent IndentPocoObj = new TalraVia.Poco.Indent();
                    // In this branch the POCO supplies ids, Nature, quantities and processes. The
                    // DTO supplies the transaction class and the allotted links, read from the
                    // first detail and its first material, or from each detail for the Other App
                    // link.
                    IndentPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.Indent>(POCO);
                    // Holds one row per detail and allowed process: DetailId, ProcessId and the
                    // summed quantity. Only ProcessId and Qty are read later.
                    System.Data.DataTable ProcessAllowDT = new System.Data.DataTable("AllocTableForNewProcessWise");
                    // Rows.Add below passes values by position, so the columns must stay in this
                    // order: detail id, then process id, then quantity.
                    ProcessAllowDT.Columns.Add("DetailId", Type.GetType("System.Int32"));
                    ProcessAllowDT.Columns.Add("ProcessId", Type.GetType("System.Int32"));
                    ProcessAllowDT.Columns.Add("Qty", Type.GetType("System.Double"));

                    #region Process Allowed
                    //06.3.19 For Process Allowed
                    //Only For Store Issue
                    if (IndentPocoObj.Nature != 2 && IndentDTOObj.BizTransactionTypeBIZTransactionTypeClassId != -1499999984)
                    {
                        // Details are visited in POCO order. That order decides which details come
                        // before the break and so contribute allowed-process rows.
                        for (int outer = 0; outer < IndentPocoObj.IndentDetailArray.Count; outer++)
                        {
                            // The scan stops at the first detail that has a process group. Only
                            // the details before it contribute process rows, and none after it do,
                            // even if they have no group.
                            if (IndentPocoObj.IndentDetailArray[outer].ProcessGroup.Id != -1) break;
                            // At most two distinct processes are tracked per detail. Required
                            // materials (TypeOfData 0) on a third or later process are ignored.
                            // For example, processes A, B, A, C give A and B only.
                            int FirstAllowedChildrenProcessId = -1;
                            // Each sum starts at 0 and accumulates FinalQuantity. A process whose
                            // materials sum to 0, for example 5 and -5, ends at 0 and is dropped
                            // by the > 0 checks further down.
                            double FirstAllowedChildrenProcessQuantity = 0;
                            int SecondAllowedChildrenProcessId = -1;
                            double SecondAllowedChildrenProcessQuantity = 0;
                            // This first pass only picks the process ids. The quantities are
                            // summed in the loop that follows it.
                            for (int inner = 0; inner < IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray.Count; inner++)
                            {
                                // Only required materials, TypeOfData 0, can pick a process here.
                                // Materials of any other type are passed over.
                                if (IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].TypeOfData == 0)
                                {
                                    if (FirstAllowedChildrenProcessId == -1)
                                    {
                                        // While the first slot is -1, each required material fills
                                        // it. A material whose Process.Id is -1 therefore leaves
                                        // the slot empty, and the next material can still take it.
                                        FirstAllowedChildrenProcessId = IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].Process.Id;
                                    }
                                    else if (FirstAllowedChildrenProcessId != IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].Process.Id && SecondAllowedChildrenProcessId == -1)
                                    {
                                        // The second slot is filled once, by the first process
                                        // that differs from the first slot. Because of the
                                        // else-if, it can only be filled after the first slot is
                                        // set.
                                        SecondAllowedChildrenProcessId = IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].Process.Id;
                                    }
                                }
                            }
                            // This second pass sums FinalQuantity per tracked process. For
                            // example, A with 10 and 5 plus B with 3 gives rows (A, 15) and (B,
                            // 3).
                            for (int inner = 0; inner < IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray.Count; inner++)
                            {
                                if (IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].TypeOfData == 0)
                                {
                                    // A material is matched against the first slot before the
                                    // second. Materials on any other process add nothing to either
                                    // sum.
                                    if (FirstAllowedChildrenProcessId == IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].Process.Id)
                                    {
                                        FirstAllowedChildrenProcessQuantity = FirstAllowedChildrenProcessQuantity + IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].FinalQuantity;
                                    }
                                    else if (SecondAllowedChildrenProcessId == IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].Process.Id)
                                    {
                                        SecondAllowedChildrenProcessQuantity = SecondAllowedChildrenProcessQuantity + IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].FinalQuantity;
                                    }
                                }
                            }
                            // Processes whose summed quantity is zero or negative produce no row.
                            if (FirstAllowedChildrenProcessId != -1 && FirstAllowedChildrenProcessQuantity > 0)
                            {
                                // Values go in by position: the detail id, the chosen process id
                                // and its summed quantity.
                                ProcessAllowDT.Rows.Add(IndentPocoObj.IndentDetailArray[outer].Id, FirstAllowedChildrenProcessId, FirstAllowedChildrenProcessQuantity);
                            }
                            if (SecondAllowedChildrenProcessId != -1 && SecondAllowedChildrenProcessQuantity > 0)
                            {
                                // A detail can add at most two rows to the table, one per tracked
                                // process. For example, a detail with materials only on process A
                                // adds one row.
                                ProcessAllowDT.Rows.Add(IndentPocoObj.IndentDetailArray[outer].Id, SecondAllowedChildrenProcessId, SecondAllowedChildrenProcessQuantity);
                            }
                        }
                    }
                    #endregion
                    // Unlike the process scan above, this loop visits every detail and has no
                    // break.
                    for (int outer = 0; outer < IndentPocoObj.IndentDetailArray.Count; outer++)
                    {//06/11/17 Station Wise Condition for Station Issue
                        // Only these three classes get Forward and Backward status rows per
                        // detail, each for the full PlannedQuantity.
                        if (IndentDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999995 || IndentDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999984 || IndentDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999993)
                        {
                            #region Indent Header and Detail Status
                            // Two rows are written for each object: index 0 is Forward and index 1
                            // is Backward, both with the same quantity.
                            for (int statusinner = 0; statusinner < 2; statusinner++)
                            {
                                // Each pass of the two-step loop builds a fresh row, so the
                                // Forward and Backward rows are separate objects with the same
                                // identity and quantity.
                                AllocationDTOObj = new AllocationDTO();

                                AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                // Every indent row uses header type -1899997569, with the indent
                                // Id as the header id. Detail-level rows add object type
                                // -1899997529, with the detail Id.
                                AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1899997529;
                                AllocationDTOObj.AllocationObjectId = IndentPocoObj.IndentDetailArray[outer].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                // statusinner only takes the values 0 and 1, so each of the two
                                // rows gets exactly one nature.
                                if (statusinner == 0)
                                {
                                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                }
                                else if (statusinner == 1)
                                {
                                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Backward;
                                }

                                AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                AllocationDTOObj.AllotedHeaderTypeId = -1;
                                AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                AllocationDTOObj.AllotedObjectTypeId = -1;
                                AllocationDTOObj.AllocationAllotedObjectId = -1;

                                // For example, a detail planned at 40 gives a Forward row of 40
                                // and a Backward row of 40.
                                AllocationDTOObj.AllocationQuantity = IndentPocoObj.IndentDetailArray[outer].PlannedQuantity;
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                            #endregion
                        }

                        // This material loop runs for every detail, whatever the transaction
                        // class. The TypeOfData and class tests inside it decide which materials
                        // add rows.
                        for (int inner = 0; inner < IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray.Count; inner++)
                        {
                            #region Fab
                            // Materials with TypeOfData 2 always get a Forward/Backward status
                            // pair, whatever the transaction class.
                            if (IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].TypeOfData == 2)
                            {
                                for (int statusinner = 0; statusinner < 2; statusinner++)
                                {
                                    AllocationDTOObj = new AllocationDTO();

                                    AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                    AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                    AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                    // Material rows switch to object type -1899997494, with the
                                    // material Id. The header type and header id stay those of the
                                    // indent.
                                    AllocationDTOObj.ObjectTypeId = -1899997494;
                                    AllocationDTOObj.AllocationObjectId = IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].Id;

                                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                    if (statusinner == 0)
                                    {
                                        AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                    }
                                    else if (statusinner == 1)
                                    {
                                        AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Backward;
                                    }

                                    AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                    AllocationDTOObj.AllotedHeaderTypeId = -1;
                                    AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                    AllocationDTOObj.AllotedObjectTypeId = -1;
                                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                                    // FinalQuantity is used for both natures. For example, a
                                    // material of 12 gives Forward 12 and Backward 12.
                                    AllocationDTOObj.AllocationQuantity = IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].FinalQuantity;
                                    AllocationDTOList.Add(AllocationDTOObj);
                                }
                            }
                            #endregion
                            #region Required Items
                            // Required materials (TypeOfData 0) get status rows only for class
                            // -1499999984, which is the class excluded from the process-allowed
                            // scan above.
                            if (IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].TypeOfData == 0)
                            {
                                // This row layout matches the TypeOfData 2 block above. The two
                                // blocks never both fire for one material, because they test
                                // different TypeOfData values.
                                if (IndentDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999984)
                                {
                                    for (int statusinner = 0; statusinner < 2; statusinner++)
                                    {
                                        AllocationDTOObj = new AllocationDTO();

                                        AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                        AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                        AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                        AllocationDTOObj.ObjectTypeId = -1899997494;
                                        AllocationDTOObj.AllocationObjectId = IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].Id;

                                        AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                        if (statusinner == 0)
                                        {
                                            AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                        }
                                        else if (statusinner == 1)
                                        {
                                            AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Backward;
                                        }

                                        AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                        AllocationDTOObj.AllotedHeaderTypeId = -1;
                                        AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                        AllocationDTOObj.AllotedObjectTypeId = -1;
                                        AllocationDTOObj.AllocationAllotedObjectId = -1;
                                        // As with the other material rows, the quantity is the
                                        // POCO material's FinalQuantity, the same for both
                                        // natures.
                                        AllocationDTOObj.AllocationQuantity = IndentPocoObj.IndentDetailArray[outer].IndentMaterialArray[inner].FinalQuantity;
                                        AllocationDTOList.Add(AllocationDTOObj);
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    // Everything below reads detail [0] and material [0]. These two count checks
                    // are what make those indexes valid for the POCO.
                    if (IndentPocoObj.IndentDetailArray.Count > 0)
                    {
                        // The counts checked here are the POCO's, but the blocks below also read
                        // the DTO's first detail and first material, so the DTO lists must be at
                        // least that long. If the first detail has no materials, every row in this
                        // block is skipped, including allowed-process rows built from later
                        // details.
                        if (IndentPocoObj.IndentDetailArray[0].IndentMaterialArray.Count > 0)
                        {
                            #region Allowed Children Process
                            // Each allowed-process row becomes a header-level status row.
                            // ObjectTypeId and ObjectId are -1, and ProcessId carries the
                            // identity.
                            for (int inner = 0; inner < ProcessAllowDT.Rows.Count; inner++)
                            {
                                // One status row is added for each table row, so a detail with two
                                // tracked processes yields two rows here.
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                // An ObjectTypeId and AllocationObjectId of -1 make this a
                                // header-level row. The detail id stored in the table is not
                                // carried over.
                                AllocationDTOObj.ObjectTypeId = -1;
                                AllocationDTOObj.AllocationObjectId = -1;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                                AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                AllocationDTOObj.AllotedHeaderTypeId = -1;
                                AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                AllocationDTOObj.AllotedObjectTypeId = -1;
                                AllocationDTOObj.AllocationAllotedObjectId = -1;

                                // ProcessId and Qty are read back with Convert, because DataTable
                                // cells come back typed as object.
                                AllocationDTOObj.ProcessId = Convert.ToInt32(ProcessAllowDT.Rows[inner]["ProcessId"]);
                                // Qty is the summed FinalQuantity. For example, materials of 10
                                // and 5 on the same process give 15.
                                AllocationDTOObj.AllocationQuantity = Convert.ToDouble(ProcessAllowDT.Rows[inner]["Qty"]);
                                AllocationDTOList.Add(AllocationDTOObj);

                                // The allotted link is taken from the first material of the first
                                // detail in the DTO and applied to every process row. All three
                                // ids must be set, or no negative row is added.
                                if (IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionTypeId != -1 && IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId != -1 && IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderTypeId != -1)
                                {
                                    // Each negative row is paired with the status row just added
                                    // for the same table row, and it shares that row's ProcessId.
                                    AllocationDTOObj = new AllocationDTO();
                                    AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                    AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                    AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                    AllocationDTOObj.ObjectTypeId = -1;
                                    AllocationDTOObj.AllocationObjectId = -1;

                                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                                    // Only the allotted transaction type, header type and header
                                    // id are copied. The allotted object fields stay at -1, so the
                                    // link points at the allotted header, not at one of its
                                    // objects.
                                    AllocationDTOObj.AllotedBizTransactionTypeId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionTypeId;
                                    AllocationDTOObj.AllotedHeaderTypeId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderTypeId;
                                    AllocationDTOObj.AllocationAllotedHeaderId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId;
                                    AllocationDTOObj.AllotedObjectTypeId = -1;
                                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                                    // Reusing the table's ProcessId lets the negative row match
                                    // its positive partner by process. For example, (A, 15) gives
                                    // +15 and -15, both on process A.
                                    AllocationDTOObj.ProcessId = Convert.ToInt32(ProcessAllowDT.Rows[inner]["ProcessId"]);
                                    // The expression Q - 2Q is Q negated; for example 40 - 80 =
                                    // -40. Negative quantities mark the consuming (AllocatedBy)
                                    // side throughout this method.
                                    AllocationDTOObj.AllocationQuantity = Convert.ToDouble(ProcessAllowDT.Rows[inner]["Qty"]) - (2 * Convert.ToDouble(ProcessAllowDT.Rows[inner]["Qty"]));
                                    AllocationDTOList.Add(AllocationDTOObj);
                                }
                            }
                            #endregion
                            #region Branch Transfer
                            // For this class, one status row is added for the first detail only,
                            // with its PlannedQuantity.
                            if (IndentDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999997)
                            {
                                // This row has the same identity as the Forward status row that
                                // the three-class loop writes per detail. That loop's classes do
                                // not include -1499999997, so the two never both write it.
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1899997529;
                                AllocationDTOObj.AllocationObjectId = IndentPocoObj.IndentDetailArray[0].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                AllocationDTOObj.AllotedHeaderTypeId = -1;
                                AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                AllocationDTOObj.AllotedObjectTypeId = -1;
                                AllocationDTOObj.AllocationAllotedObjectId = -1;

                                // ProcessId is set to -1 here explicitly. The per-detail status
                                // rows above do not set it.
                                AllocationDTOObj.ProcessId = -1;
                                AllocationDTOObj.AllocationQuantity = IndentPocoObj.IndentDetailArray[0].PlannedQuantity;
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                            // When the first material is allotted against this class, the first
                            // detail's planned quantity is drawn down from the allotted detail.
                            // The header and object types are fixed rather than read from the DTO.
                            if (IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionClassId == -1499999997)
                            {
                                // This test reads the allotted class of the DTO's first material,
                                // not the indent's own class, so it runs independently of the
                                // status row above. Unlike the allowed-process link, it adds its
                                // row without checking that the allotted ids are set.
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1899997529;
                                AllocationDTOObj.AllocationObjectId = IndentPocoObj.IndentDetailArray[0].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                // Only the allotted transaction type, header id and object id come
                                // from the DTO's first material. Both allotted type fields are set
                                // to the fixed values below.
                                AllocationDTOObj.AllotedBizTransactionTypeId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionTypeId;
                                AllocationDTOObj.AllotedHeaderTypeId = -1899997569;
                                AllocationDTOObj.AllocationAllotedHeaderId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId;
                                AllocationDTOObj.AllotedObjectTypeId = -1899997529;
                                AllocationDTOObj.AllocationAllotedObjectId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedObjectId;

                                AllocationDTOObj.ProcessId = -1;
                                // For example, a planned quantity of 40 gives 40 - 80 = -40.
                                AllocationDTOObj.AllocationQuantity = IndentPocoObj.IndentDetailArray[0].PlannedQuantity - (2 * IndentPocoObj.IndentDetailArray[0].PlannedQuantity);
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                            #endregion
                            #region Process And Material wise added for Production,MM,JobCard and Processing Production
                            // For these two classes, a single status row is written on the first
                            // detail, keyed by the indent's own process.
                            if (IndentDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1399999916 || IndentDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1399999908)
                            {
                                // This test is on the indent's own class, while the next block
                                // tests the allotted class of the first material. Both, one or
                                // neither of the two may run.
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1899997529;
                                AllocationDTOObj.AllocationObjectId = IndentPocoObj.IndentDetailArray[0].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                AllocationDTOObj.AllotedHeaderTypeId = -1;
                                AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                AllocationDTOObj.AllotedObjectTypeId = -1;
                                AllocationDTOObj.AllocationAllotedObjectId = -1;

                                // The process comes from the indent header rather than from a
                                // material. The quantity is the first detail's PlannedQuantity
                                // only.
                                AllocationDTOObj.ProcessId = IndentPocoObj.Process.Id;
                                AllocationDTOObj.AllocationQuantity = IndentPocoObj.IndentDetailArray[0].PlannedQuantity;
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                            // When allotted against these classes, every material of the first
                            // detail gets a status row with its own process and FinalQuantity.
                            // Materials of other details are not included.
                            if (IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionClassId == -1399999916 || IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionClassId == -1399999908)
                            {
                                // The loop covers every material of the POCO's first detail,
                                // whatever its TypeOfData, unlike the process scan, which only
                                // looks at TypeOfData 0.
                                for (int ChildMaterialInner = 0; ChildMaterialInner < IndentPocoObj.IndentDetailArray[0].IndentMaterialArray.Count; ChildMaterialInner++)
                                {
                                    AllocationDTOObj = new AllocationDTO();
                                    AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                    AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                    AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                    AllocationDTOObj.ObjectTypeId = -1899997494;
                                    // Each row is keyed by material, using object type -1899997494
                                    // and the material Id.
                                    AllocationDTOObj.AllocationObjectId = IndentPocoObj.IndentDetailArray[0].IndentMaterialArray[ChildMaterialInner].Id;

                                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                    AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                    AllocationDTOObj.AllotedHeaderTypeId = -1;
                                    AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                    AllocationDTOObj.AllotedObjectTypeId = -1;
                                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                                    // The process is the material's own, so materials on different
                                    // processes get separate rows. For example, materials of 6 on
                                    // A and 4 on B give (A, 6) and (B, 4).
                                    AllocationDTOObj.ProcessId = IndentPocoObj.IndentDetailArray[0].IndentMaterialArray[ChildMaterialInner].Process.Id;
                                    AllocationDTOObj.AllocationQuantity = IndentPocoObj.IndentDetailArray[0].IndentMaterialArray[ChildMaterialInner].FinalQuantity;
                                    AllocationDTOList.Add(AllocationDTOObj);
                                }
                            }
                            #endregion
                            #region Purchase Order
                            // A purchase-order link draws down the total planned quantity of all
                            // details in one header-level row. For example, details of 20 and 30
                            // give -50.
                            if (IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionClassId == -1499999998)
                            {
                                // The sum starts at 0, so details all planned at 0 give 0 - 0 = 0,
                                // and the row is still added.
                                double SumOfPlannedQuantity = 0;
                                // All POCO details are summed, not only the first one, whose
                                // material the class test reads.
                                for (int IndentDetailInner = 0; IndentDetailInner < IndentPocoObj.IndentDetailArray.Count; IndentDetailInner++)
                                {
                                    SumOfPlannedQuantity = SumOfPlannedQuantity + IndentPocoObj.IndentDetailArray[IndentDetailInner].PlannedQuantity;
                                }
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                // The indent's own side is also header-level: the object type
                                // repeats the indent header type, and the object id is the indent
                                // Id.
                                AllocationDTOObj.ObjectTypeId = -1899997569;
                                AllocationDTOObj.AllocationObjectId = IndentPocoObj.Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionTypeId;
                                // For this link, the header type and object type are the same
                                // value, and the header object id is used for both. The allotted
                                // object is the header itself.
                                AllocationDTOObj.AllotedHeaderTypeId = -1899997663;
                                AllocationDTOObj.AllocationAllotedHeaderId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId;
                                AllocationDTOObj.AllotedObjectTypeId = -1899997663;
                                AllocationDTOObj.AllocationAllotedObjectId = IndentDTOObj.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId;

                                AllocationDTOObj.ProcessId = -1;
                                AllocationDTOObj.AllocationQuantity = SumOfPlannedQuantity - (2 * SumOfPlannedQuantity);
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                            #endregion
                            #region Other App
                            // The test reads only the first detail's class, but once it passes,
                            // every detail is processed.
                            if (IndentDTOObj.IndentDetailArray[0].AllotedBizTransactionClassId == -1500000000)
                            {
                                // The bound is the POCO detail count, but each pass also indexes
                                // the DTO detail at the same position. The two lists must
                                // therefore have the same length and order.
                                for (int outer = 0; outer < IndentPocoObj.IndentDetailArray.Count; outer++)
                                {
                                    // The material count checked is the DTO detail's. A DTO detail
                                    // with no materials adds no row, even though its POCO detail
                                    // exists.
                                    if (IndentDTOObj.IndentDetailArray[outer].IndentMaterialArray.Count > 0)
                                    {
                                        AllocationDTOObj = new AllocationDTO();
                                        AllocationDTOObj.BizTransactionTypeId = IndentPocoObj.BizTransactionType.Id;
                                        AllocationDTOObj.ObjectHeaderTypeId = -1899997569;
                                        AllocationDTOObj.AllocationObjectHeaderId = IndentPocoObj.Id;
                                        AllocationDTOObj.ObjectTypeId = -1899997529;
                                        // Each row points at its own detail, using object type
                                        // -1899997529 and the POCO detail Id.
                                        AllocationDTOObj.AllocationObjectId = IndentPocoObj.IndentDetailArray[outer].Id;

                                        AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                        // The nature comes from each detail's
                                        // AllotedForProcessOrDespatch rather than being fixed to
                                        // Forward.
                                        AllocationDTOObj.AllocationNature = IndentDTOObj.IndentDetailArray[outer].AllotedForProcessOrDespatch;
                                        AllocationDTOObj.AllotedBizTransactionTypeId = IndentDTOObj.IndentDetailArray[outer].AllotedBizTransactionTypeId;
                                        //06.3.11 For Other App take PCL instead of Process
                                        AllocationDTOObj.AllotedHeaderTypeId = -1899997952;
                                        // The allotted header and object ids come from the detail
                                        // itself, not from its materials, unlike the other indent
                                        // links.
                                        AllocationDTOObj.AllocationAllotedHeaderId = IndentDTOObj.IndentDetailArray[outer].AllotedHeaderObjectId;
                                        AllocationDTOObj.AllotedObjectTypeId = -1899997854;
                                        AllocationDTOObj.AllocationAllotedObjectId = IndentDTOObj.IndentDetailArray[outer].AllotedObjectId;

                                        AllocationDTOObj.ProcessId = -1;
                                        // For example, a planned quantity of 25 gives 25 - 50 =
                                        // -25.
                                        AllocationDTOObj.AllocationQuantity = IndentPocoObj.IndentDetailArray[outer].PlannedQuantity - (2 * IndentPocoObj.IndentDetailArray[outer].PlannedQuantity);

                                        // The row is built anyway but added only when all three
                                        // allotted ids are set. Details without a complete link
                                        // are dropped silently.
                                        if (IndentDTOObj.IndentDetailArray[outer].AllotedBizTransactionTypeId != -1 && IndentDTOObj.IndentDetailArray[outer].AllotedHeaderObjectId != -1 && IndentDTOObj.IndentDetailArray[outer].AllotedObjectId != -1)
                                        {
                                            AllocationDTOList.Add(AllocationDTOObj);
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectProcessGroup)
                {
                    #region ObjectProcessGroup
                    // The group's POCO supplies detail ids, output quantities and the group total.
                    // The DTO details supply the allotted links, read at the same index as the
                    // POCO details.
                    ProcessGroupDTO ProcessGroupDTOObj = new ProcessGroupDTO();
                    ProcessGroupDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<ProcessGroupDTO>(DTO);
                    TalraVia.Poco.ProcessGroup ProcessGroupPocoObj = new TalraVia.Poco.ProcessGroup();
                    ProcessGroupPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.ProcessGroup>(POCO);
                    // The loop is bound by the POCO detail count and indexes the DTO detail at the
                    // same position, so both lists must line up.
                    for (int outer = 0; outer < ProcessGroupPocoObj.ProcessGroupDetailArray.Count; outer++)
                    {
                        AllocationDTOObj = new AllocationDTO();
                        AllocationDTOObj.BizTransactionTypeId = ProcessGroupPocoObj.BizTransactionType.Id;
                        // Process group rows use header type -1899997663 with the group Id, and
                        // object type -1899997633 with the detail Id.
                        AllocationDTOObj.ObjectHeaderTypeId = -1899997663;
                        AllocationDTOObj.AllocationObjectHeaderId = ProcessGroupPocoObj.Id;
                        AllocationDTOObj.ObjectTypeId = -1899997633;
                        AllocationDTOObj.AllocationObjectId = ProcessGroupPocoObj.ProcessGroupDetailArray[outer].Id;

                        AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                        AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                        // All five allotted fields are copied from the DTO detail. No -1 check
                        // follows, so every detail adds a negative row, even when its link fields
                        // are -1.
                        AllocationDTOObj.AllotedBizTransactionTypeId = ProcessGroupDTOObj.ProcessGroupDetailArray[outer].AllotedBizTransactionTypeId;
                        AllocationDTOObj.AllotedHeaderTypeId = ProcessGroupDTOObj.ProcessGroupDetailArray[outer].AllotedHeaderTypeId;
                        AllocationDTOObj.AllocationAllotedHeaderId = ProcessGroupDTOObj.ProcessGroupDetailArray[outer].AllotedHeaderObjectId;
                        AllocationDTOObj.AllotedObjectTypeId = ProcessGroupDTOObj.ProcessGroupDetailArray[outer].AllotedObjectTypeId;
                        AllocationDTOObj.AllocationAllotedObjectId = ProcessGroupDTOObj.ProcessGroupDetailArray[outer].AllotedObjectId;

                        // The process output is negated, for example 12.5 becomes -12.5, so that
                        // it draws down the allotted document's balance.
                        AllocationDTOObj.AllocationQuantity = ProcessGroupPocoObj.ProcessGroupDetailArray[outer].ProcessOutputQuantity - (2 * ProcessGroupPocoObj.ProcessGroupDetailArray[outer].ProcessOutputQuantity);
                        AllocationDTOList.Add(AllocationDTOObj);
                    }
                    // After the loop, one status row for the whole group is added, with the group
                    // as both header and object.
                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = ProcessGroupPocoObj.BizTransactionType.Id;
                    AllocationDTOObj.ObjectHeaderTypeId = -1899997663;
                    AllocationDTOObj.AllocationObjectHeaderId = ProcessGroupPocoObj.Id;
                    AllocationDTOObj.ObjectTypeId = -1899997663;
                    AllocationDTOObj.AllocationObjectId = ProcessGroupPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                    AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                    AllocationDTOObj.AllotedHeaderTypeId = -1;
                    AllocationDTOObj.AllocationAllotedHeaderId = -1;
                    AllocationDTOObj.AllotedObjectTypeId = -1;
                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                    // The status balance is TotalGroupOutputQuantity as stored on the POCO. It is
                    // not computed from the detail outputs used above.
                    AllocationDTOObj.AllocationQuantity = ProcessGroupPocoObj.TotalGroupOutputQuantity;
                    AllocationDTOList.Add(AllocationDTOObj);
                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectProductionPlan)
                {
                    #region ObjectProductionPlan
                    // The DTO decides the mode, through the allotted class of its first detail.
                    // The POCO supplies ids and batch quantities.
                    ProductionPlanDTO ProductionPlanDTOObj = new ProductionPlanDTO();
                    ProductionPlanDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<ProductionPlanDTO>(DTO);
                    TalraVia.Poco.ProductionPlan ProductionPlanPocoObj = new TalraVia.Poco.ProductionPlan();
                    ProductionPlanPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.ProductionPlan>(POCO);
                    // The count checked is the POCO's, while the mode tests read the DTO's first
                    // detail, so the DTO must also have at least one detail.
                    if (ProductionPlanPocoObj.ProductionPlanDetailArray.Count > 0)
                    {
                        // The first detail's allotted class decides the mode for the whole plan.
                        // -1499999995 gives one negative row per detail. -1499999996 gives one
                        // header row for TotalBatchQuantity. Any other class gives no AllocatedBy
                        // rows.
                        if (ProductionPlanDTOObj.ProductionPlanDetailArray[0].AllotedBizTransactionClassId == -1499999995)
                        {
                            // One negative row is built for each POCO detail, linked through the
                            // DTO detail at the same index.
                            for (int outer = 0; outer < ProductionPlanPocoObj.ProductionPlanDetailArray.Count; outer++)
                            {
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = ProductionPlanPocoObj.BizTransactionType.Id;
                                // Plan rows use header type -1899996830 with the plan Id, and
                                // object type -1899996810 with the detail Id.
                                AllocationDTOObj.ObjectHeaderTypeId = -1899996830;
                                AllocationDTOObj.AllocationObjectHeaderId = ProductionPlanPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1899996810;
                                AllocationDTOObj.AllocationObjectId = ProductionPlanPocoObj.ProductionPlanDetailArray[outer].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                // Each detail carries its own allotted link. These rows are added
                                // without any -1 check on the link fields.
                                AllocationDTOObj.AllotedBizTransactionTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedBizTransactionTypeId;
                                AllocationDTOObj.AllotedHeaderTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedHeaderTypeId;
                                AllocationDTOObj.AllocationAllotedHeaderId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedHeaderObjectId;
                                AllocationDTOObj.AllotedObjectTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedObjectTypeId;
                                AllocationDTOObj.AllocationAllotedObjectId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedObjectId;

                                // The batch total is negated, for example 300 becomes -300. This
                                // matches the "* -1" form used in the -1399999931 branch.
                                AllocationDTOObj.AllocationQuantity = ProductionPlanPocoObj.ProductionPlanDetailArray[outer].BatchTotalQuantity - (2 * ProductionPlanPocoObj.ProductionPlanDetailArray[outer].BatchTotalQuantity);
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                        }
                        else if (ProductionPlanDTOObj.ProductionPlanDetailArray[0].AllotedBizTransactionClassId == -1499999996)
                        {
                            // This mode writes a single header-level row. The plan is both header
                            // and object, and the link is taken from the first DTO detail.
                            AllocationDTOObj = new AllocationDTO();
                            AllocationDTOObj.BizTransactionTypeId = ProductionPlanPocoObj.BizTransactionType.Id;
                            AllocationDTOObj.ObjectHeaderTypeId = -1899996830;
                            AllocationDTOObj.AllocationObjectHeaderId = ProductionPlanPocoObj.Id;
                            AllocationDTOObj.ObjectTypeId = -1899996830;
                            AllocationDTOObj.AllocationObjectId = ProductionPlanPocoObj.Id;

                            AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                            AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                            AllocationDTOObj.AllotedBizTransactionTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[0].AllotedBizTransactionTypeId;
                            AllocationDTOObj.AllotedHeaderTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[0].AllotedHeaderTypeId;
                            AllocationDTOObj.AllocationAllotedHeaderId = ProductionPlanDTOObj.ProductionPlanDetailArray[0].AllotedHeaderObjectId;
                            AllocationDTOObj.AllotedObjectTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[0].AllotedObjectTypeId;
                            AllocationDTOObj.AllocationAllotedObjectId = ProductionPlanDTOObj.ProductionPlanDetailArray[0].AllotedObjectId;

                            // For example, a TotalBatchQuantity of 500 gives 500 - 1000 = -500.
                            AllocationDTOObj.AllocationQuantity = ProductionPlanPocoObj.TotalBatchQuantity - (2 * ProductionPlanPocoObj.TotalBatchQuantity);
                            AllocationDTOList.Add(AllocationDTOObj);
                        }
                        else if (ProductionPlanDTOObj.ProductionPlanDetailArray[0].AllotedBizTransactionClassId == -1399999931)
                        {
                            // This branch iterates the DTO detail list but reads quantities from
                            // the POCO list at the same index, so the two lists must line up.
                            for (int outer = 0; outer < ProductionPlanDTOObj.ProductionPlanDetailArray.Count; outer++)
                            {
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = ProductionPlanPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899996830;
                                AllocationDTOObj.AllocationObjectHeaderId = ProductionPlanPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1899996810;
                                // The object id comes from the DTO's ProductionPlanDetailId, not
                                // from the POCO detail Id used in the other branches.
                                AllocationDTOObj.AllocationObjectId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].ProductionPlanDetailId;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                // As in the -1499999995 mode, all five allotted fields come from
                                // the DTO detail and are not checked for -1.
                                AllocationDTOObj.AllotedBizTransactionTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedBizTransactionTypeId;
                                AllocationDTOObj.AllotedHeaderTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedHeaderTypeId;
                                AllocationDTOObj.AllocationAllotedHeaderId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedHeaderObjectId;
                                AllocationDTOObj.AllotedObjectTypeId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedObjectTypeId;
                                AllocationDTOObj.AllocationAllotedObjectId = ProductionPlanDTOObj.ProductionPlanDetailArray[outer].AllotedObjectId;

                                // This has the same effect as Q - 2Q elsewhere: the batch total
                                // becomes negative.
                                AllocationDTOObj.AllocationQuantity = ProductionPlanPocoObj.ProductionPlanDetailArray[outer].BatchTotalQuantity * -1;
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                        }
                    }
                    // Status rows are written for every detail, even when no AllocatedBy rows were
                    // produced above.
                    for (int outer = 0; outer < ProductionPlanPocoObj.ProductionPlanDetailArray.Count; outer++)
                    {
                        // Status rows are keyed by the POCO detail Id, with object type
                        // -1899996810 under the plan header.
                        AllocationDTOObj = new AllocationDTO();

                        AllocationDTOObj.BizTransactionTypeId = ProductionPlanPocoObj.BizTransactionType.Id;
                        AllocationDTOObj.ObjectHeaderTypeId = -1899996830;
                        AllocationDTOObj.AllocationObjectHeaderId = ProductionPlanPocoObj.Id;
                        AllocationDTOObj.ObjectTypeId = -1899996810;
                        AllocationDTOObj.AllocationObjectId = ProductionPlanPocoObj.ProductionPlanDetailArray[outer].Id;

                        AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                        AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                        AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                        AllocationDTOObj.AllotedHeaderTypeId = -1;
                        AllocationDTOObj.AllocationAllotedHeaderId = -1;
                        AllocationDTOObj.AllotedObjectTypeId = -1;
                        AllocationDTOObj.AllocationAllotedObjectId = -1;

                        // The status balance is the detail's positive BatchTotalQuantity. For
                        // example, 300 here stands against -300 on the matching negative row in
                        // the per-detail mode.
                        AllocationDTOObj.AllocationQuantity = ProductionPlanPocoObj.ProductionPlanDetailArray[outer].BatchTotalQuantity;
                        AllocationDTOList.Add(AllocationDTOObj);
                    }
                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectJobCard)
                {
                    #region ObjectJobCard
                    // The DTO supplies the job card's class and the per-detail allotted links. The
                    // POCO supplies detail and material ids and their quantities.
                    JobCardDTO JobCardDTOObj = new JobCardDTO();
                    JobCardDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<JobCardDTO>(DTO);
                    TalraVia.Poco.JobCard JobCardPocoObj = new TalraVia.Poco.JobCard();
                    JobCardPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.JobCard>(POCO);
                    // With no POCO details, no block below adds a row, because each of them either
                    // checks the count or loops over the details.
                    if (JobCardPocoObj.JobCardDetailArray.Count > 0)
                    {
                        // Job cards of class -1499999985 consume their source per detail. Class
                        // -1499999980 only writes material status rows.
                        if (JobCardDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999985)
                        {
                            // Each POCO detail is read together with the DTO detail at the same
                            // index, so the two lists must line up.
                            for (int outer = 0; outer < JobCardPocoObj.JobCardDetailArray.Count; outer++)
                            {
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = JobCardPocoObj.BizTransactionType.Id;
                                // Job card rows use header type -1899996464 with the job card Id,
                                // and object type -1899996434 with the detail Id.
                                AllocationDTOObj.ObjectHeaderTypeId = -1899996464;
                                AllocationDTOObj.AllocationObjectHeaderId = JobCardPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1899996434;
                                AllocationDTOObj.AllocationObjectId = JobCardPocoObj.JobCardDetailArray[outer].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = JobCardDTOObj.JobCardDetailArray[outer].AllotedBizTransactionTypeId;
                                AllocationDTOObj.AllotedHeaderTypeId = JobCardDTOObj.JobCardDetailArray[outer].AllotedHeaderTypeId;
                                AllocationDTOObj.AllocationAllotedHeaderId = JobCardDTOObj.JobCardDetailArray[outer].AllotedHeaderObjectId;
                                AllocationDTOObj.AllotedObjectTypeId = JobCardDTOObj.JobCardDetailArray[outer].AllotedObjectTypeId;
                                AllocationDTOObj.AllocationAllotedObjectId = JobCardDTOObj.JobCardDetailArray[outer].AllotedObjectId;

                                // For example, a TotalQuantity of 8 gives 8 - 16 = -8.
                                AllocationDTOObj.AllocationQuantity = JobCardPocoObj.JobCardDetailArray[outer].TotalQuantity - (2 * JobCardPocoObj.JobCardDetailArray[outer].TotalQuantity);
                                // The negative row is kept only when all five allotted fields are
                                // set.
                                if (JobCardDTOObj.JobCardDetailArray[outer].AllotedBizTransactionTypeId != -1 && JobCardDTOObj.JobCardDetailArray[outer].AllotedHeaderTypeId != -1 && JobCardDTOObj.JobCardDetailArray[outer].AllotedHeaderObjectId != -1 && JobCardDTOObj.JobCardDetailArray[outer].AllotedObjectTypeId != -1 && JobCardDTOObj.JobCardDetailArray[outer].AllotedObjectId != -1)
                                {
                                    AllocationDTOList.Add(AllocationDTOObj);
                                }
                            }
                        }
                    }
                    // This repeats the outer test of the block above. For class -1499999985, each
                    // detail gets a status row even when its negative row was dropped for a
                    // missing link.
                    if (JobCardPocoObj.JobCardDetailArray.Count > 0 && JobCardDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999985)
                    {
                        for (int outer = 0; outer < JobCardPocoObj.JobCardDetailArray.Count; outer++)
                        {
                            AllocationDTOObj = new AllocationDTO();

                            AllocationDTOObj.BizTransactionTypeId = JobCardPocoObj.BizTransactionType.Id;
                            AllocationDTOObj.ObjectHeaderTypeId = -1899996464;
                            AllocationDTOObj.AllocationObjectHeaderId = JobCardPocoObj.Id;
                            AllocationDTOObj.ObjectTypeId = -1899996434;
                            AllocationDTOObj.AllocationObjectId = JobCardPocoObj.JobCardDetailArray[outer].Id;

                            AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                            AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                            AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                            AllocationDTOObj.AllotedHeaderTypeId = -1;
                            AllocationDTOObj.AllocationAllotedHeaderId = -1;
                            AllocationDTOObj.AllotedObjectTypeId = -1;
                            AllocationDTOObj.AllocationAllotedObjectId = -1;

                            // The status balance is the detail's positive TotalQuantity, so a
                            // detail of 8 shows +8 here and -8 on its link row.
                            AllocationDTOObj.AllocationQuantity = JobCardPocoObj.JobCardDetailArray[outer].TotalQuantity;
                            AllocationDTOList.Add(AllocationDTOObj);
                        }
                    }
                    // Status rows per material use Quantity as is. No AllocatedBy rows exist for
                    // this class.
                    if (JobCardDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999980)
                    {
                        // Material status rows cover every material of every detail. The details
                        // themselves get no row for this class.
                        for (int outer = 0; outer < JobCardPocoObj.JobCardDetailArray.Count; outer++)
                        {
                            for (int inner = 0; inner < JobCardPocoObj.JobCardDetailArray[outer].JobCardMaterialArray.Count; inner++)
                            {
                                AllocationDTOObj = new AllocationDTO();

                                AllocationDTOObj.BizTransactionTypeId = JobCardPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899996464;
                                AllocationDTOObj.AllocationObjectHeaderId = JobCardPocoObj.Id;

                                // Material rows use object type -1899996410 with the material Id,
                                // under the job card header.
                                AllocationDTOObj.ObjectTypeId = -1899996410;
                                AllocationDTOObj.AllocationObjectId = JobCardPocoObj.JobCardDetailArray[outer].JobCardMaterialArray[inner].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                AllocationDTOObj.AllotedHeaderTypeId = -1;
                                AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                AllocationDTOObj.AllotedObjectTypeId = -1;
                                AllocationDTOObj.AllocationAllotedObjectId = -1;

                                AllocationDTOObj.AllocationQuantity = JobCardPocoObj.JobCardDetailArray[outer].JobCardMaterialArray[inner].Quantity;
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                        }
                    }
                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectProcessingProduction)
                {
                    #region ObjectProcessingProduction
                    // The DTO supplies the class and the allotted links of each item and material.
                    // The POCO supplies ids and output quantities.
                    ProcessingProductionDTO ProcessingProductionDTOObj = new ProcessingProductionDTO();
                    ProcessingProductionDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);
                    TalraVia.Poco.ProcessingProduction ProcessingProductionPocoObj = new TalraVia.Poco.ProcessingProduction();
                    ProcessingProductionPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.ProcessingProduction>(POCO);

                    // Class -1499999982 works on production items (OutputQuantity). Class
                    // -1499999977 works on their materials (PieceOutputQuantity). Any other class
                    // writes nothing.
                    if (ProcessingProductionPocoObj.ProductionItemArray.Count > 0 && ProcessingProductionDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999982)
                    {
                        // POCO items are read with the DTO item at the same index, so both lists
                        // must line up.
                        for (int outer = 0; outer < ProcessingProductionPocoObj.ProductionItemArray.Count; outer++)
                        {
                            AllocationDTOObj = new AllocationDTO();
                            AllocationDTOObj.BizTransactionTypeId = ProcessingProductionPocoObj.BizTransactionType.Id;
                            // Rows use header type -1899996204 with the document Id. Item rows use
                            // object type -1899996105, and material rows use -1899996100.
                            AllocationDTOObj.ObjectHeaderTypeId = -1899996204;
                            AllocationDTOObj.AllocationObjectHeaderId = ProcessingProductionPocoObj.Id;
                            AllocationDTOObj.ObjectTypeId = -1899996105;
                            AllocationDTOObj.AllocationObjectId = ProcessingProductionPocoObj.ProductionItemArray[outer].Id;

                            AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                            AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                            AllocationDTOObj.AllotedBizTransactionTypeId = ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedBizTransactionTypeId;
                            AllocationDTOObj.AllotedHeaderTypeId = ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedHeaderTypeId;
                            AllocationDTOObj.AllocationAllotedHeaderId = ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedHeaderObjectId;
                            AllocationDTOObj.AllotedObjectTypeId = ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedObjectTypeId;
                            AllocationDTOObj.AllocationAllotedObjectId = ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedObjectId;

                            // For example, an OutputQuantity of 60 gives 60 - 120 = -60.
                            AllocationDTOObj.AllocationQuantity = ProcessingProductionPocoObj.ProductionItemArray[outer].OutputQuantity - (2 * ProcessingProductionPocoObj.ProductionItemArray[outer].OutputQuantity);
                            // Rows without all five allotted fields are built but not added.
                            if (ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedBizTransactionTypeId != -1 && ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedHeaderTypeId != -1 && ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedHeaderObjectId != -1 && ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedObjectTypeId != -1 && ProcessingProductionDTOObj.ProductionItemArray[outer].AllotedObjectId != -1)
                            {
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                        }
                    }
                    else if (ProcessingProductionPocoObj.ProductionItemArray.Count > 0 && ProcessingProductionDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999977)
                    {
                        // Each material of each item gets its own candidate row, linked through
                        // the DTO material at the same item and material positions.
                        for (int outer = 0; outer < ProcessingProductionPocoObj.ProductionItemArray.Count; outer++)
                        {
                            for (int inner = 0; inner < ProcessingProductionPocoObj.ProductionItemArray[outer].ProductionMaterialArray.Count; inner++)
                            {
                                AllocationDTOObj = new AllocationDTO();

                                AllocationDTOObj.BizTransactionTypeId = ProcessingProductionPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899996204;
                                AllocationDTOObj.AllocationObjectHeaderId = ProcessingProductionPocoObj.Id;

                                AllocationDTOObj.ObjectTypeId = -1899996100;
                                AllocationDTOObj.AllocationObjectId = ProcessingProductionPocoObj.ProductionItemArray[outer].ProductionMaterialArray[inner].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedBizTransactionTypeId;
                                AllocationDTOObj.AllotedHeaderTypeId = ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedHeaderTypeId;
                                AllocationDTOObj.AllocationAllotedHeaderId = ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedHeaderObjectId;
                                AllocationDTOObj.AllotedObjectTypeId = ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedObjectTypeId;
                                AllocationDTOObj.AllocationAllotedObjectId = ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedObjectId;

                                // For example, a PieceOutputQuantity of 14 gives 14 - 28 = -14.
                                AllocationDTOObj.AllocationQuantity = ProcessingProductionPocoObj.ProductionItemArray[outer].ProductionMaterialArray[inner].PieceOutputQuantity - (2 * ProcessingProductionPocoObj.ProductionItemArray[outer].ProductionMaterialArray[inner].PieceOutputQuantity);
                                // As for items, a material row is added only when all five of its
                                // allotted fields are set.
                                if (ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedBizTransactionTypeId != -1 && ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedHeaderTypeId != -1 && ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedHeaderObjectId != -1 && ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedObjectTypeId != -1 && ProcessingProductionDTOObj.ProductionItemArray[outer].ProductionMaterialArray[inner].AllotedObjectId != -1)
                                {
                                    AllocationDTOList.Add(AllocationDTOObj);
                                }
                            }
                        }
                    }
                    //Status Allocation
                    if (ProcessingProductionPocoObj.ProductionItemArray.Count > 0 && ProcessingProductionDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999982)
                    {
                        // The status pass follows the same class split as above: items for
                        // -1499999982, materials for -1499999977.
                        for (int outer = 0; outer < ProcessingProductionPocoObj.ProductionItemArray.Count; outer++)
                        {
                            AllocationDTOObj = new AllocationDTO();
                            AllocationDTOObj.BizTransactionTypeId = ProcessingProductionPocoObj.BizTransactionType.Id;
                            AllocationDTOObj.ObjectHeaderTypeId = -1899996204;
                            AllocationDTOObj.AllocationObjectHeaderId = ProcessingProductionPocoObj.Id;
                            AllocationDTOObj.ObjectTypeId = -1899996105;
                            AllocationDTOObj.AllocationObjectId = ProcessingProductionPocoObj.ProductionItemArray[outer].Id;

                            AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                            AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                            AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                            AllocationDTOObj.AllotedHeaderTypeId = -1;
                            AllocationDTOObj.AllocationAllotedHeaderId = -1;
                            AllocationDTOObj.AllotedObjectTypeId = -1;
                            AllocationDTOObj.AllocationAllotedObjectId = -1;

                            // Each item's status balance is its positive OutputQuantity. It is
                            // added whether or not the item's negative row was kept.
                            AllocationDTOObj.AllocationQuantity = ProcessingProductionPocoObj.ProductionItemArray[outer].OutputQuantity;
                            AllocationDTOList.Add(AllocationDTOObj);
                        }
                    }
                    else if (ProcessingProductionPocoObj.ProductionItemArray.Count > 0 && ProcessingProductionDTOObj.BizTransactionTypeBIZTransactionTypeClassId == -1499999977)
                    {
                        for (int outer = 0; outer < ProcessingProductionPocoObj.ProductionItemArray.Count; outer++)
                        {
                            for (int inner = 0; inner < ProcessingProductionPocoObj.ProductionItemArray[outer].ProductionMaterialArray.Count; inner++)
                            {
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = ProcessingProductionPocoObj.BizTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1899996204;
                                AllocationDTOObj.AllocationObjectHeaderId = ProcessingProductionPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1899996100;
                                AllocationDTOObj.AllocationObjectId = ProcessingProductionPocoObj.ProductionItemArray[outer].ProductionMaterialArray[inner].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                AllocationDTOObj.AllotedHeaderTypeId = -1;
                                AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                AllocationDTOObj.AllotedObjectTypeId = -1;
                                AllocationDTOObj.AllocationAllotedObjectId = -1;

                                // Material status rows carry the positive PieceOutputQuantity. For
                                // example, 14 here stands against -14 on the material's link row.
                                AllocationDTOObj.AllocationQuantity = ProcessingProductionPocoObj.ProductionItemArray[outer].ProductionMaterialArray[inner].PieceOutputQuantity;
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                        }
                    }
                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectProduction)
                {
                    #region ObjectProduction
                    // The DTO supplies the class and the allotted links per detail and per item.
                    // The POCO supplies ids and the good, rejected, rework and other quantities.
                    ProductionDTO ProductionDTOObj = new ProductionDTO();
                    ProductionDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<ProductionDTO>(DTO);
                    TalraVia.Poco.Production ProductionPocoObj = new TalraVia.Poco.Production();
                    ProductionPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.Production>(POCO);
                    // Unlike the other entities, production AllocatedBy rows carry positive
                    // quantities, plus separate rejected, rework and other quantities.
                    if (ProductionDTOObj.BIZTransactionTypeBIZTransactionTypeClassId == -1399999911)
                    {
                        // POCO details are read with the DTO details at the same index, so both
                        // lists must line up.
                        for (int outer = 0; outer < ProductionPocoObj.ProductionDetailArray.Count; outer++)
                        {
                            // Details with zero or negative production quantity are skipped for
                            // both AllocatedBy and status rows.
                            if (ProductionPocoObj.ProductionDetailArray[outer].ProductionQuantity > 0)
                            {
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = ProductionPocoObj.BIZTransactionType.Id;
                                // Production rows use header type -1399999705 with the production
                                // Id. Detail rows use object type -1399999703, and item rows use
                                // -1399999648.
                                AllocationDTOObj.ObjectHeaderTypeId = -1399999705;
                                AllocationDTOObj.AllocationObjectHeaderId = ProductionPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1399999703;
                                AllocationDTOObj.AllocationObjectId = ProductionPocoObj.ProductionDetailArray[outer].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = ProductionDTOObj.ProductionDetailArray[outer].AllotedBIZTransactionTypeId;
                                AllocationDTOObj.AllotedHeaderTypeId = ProductionDTOObj.ProductionDetailArray[outer].AllotedHeaderTypeId;
                                AllocationDTOObj.AllocationAllotedHeaderId = ProductionDTOObj.ProductionDetailArray[outer].AllotedHeaderObjectId;
                                AllocationDTOObj.AllotedObjectTypeId = ProductionDTOObj.ProductionDetailArray[outer].AllotedObjectTypeId;
                                AllocationDTOObj.AllocationAllotedObjectId = ProductionDTOObj.ProductionDetailArray[outer].AllotedObjectId;

                                // The four quantities are copied as they stand, with no negation.
                                // For example, production 90, rejected 4, rework 2 and other 1 are
                                // posted as 90, 4, 2 and 1.
                                AllocationDTOObj.AllocationQuantity = ProductionPocoObj.ProductionDetailArray[outer].ProductionQuantity;
                                AllocationDTOObj.AllocationRejectedQuantity = ProductionPocoObj.ProductionDetailArray[outer].RejectedQuantity;
                                AllocationDTOObj.AllocationReworkQuantity = ProductionPocoObj.ProductionDetailArray[outer].ReworkQuantity;
                                AllocationDTOObj.AllocationOtherQuantity = ProductionPocoObj.ProductionDetailArray[outer].OtherQuantity;

                                // ActualQuantity is set to the production quantity, the same value
                                // as AllocationQuantity.
                                AllocationDTOObj.ActualQuantity = ProductionPocoObj.ProductionDetailArray[outer].ProductionQuantity;
                                // The row is kept only when the detail's five allotted fields are
                                // all set.
                                if (ProductionDTOObj.ProductionDetailArray[outer].AllotedBIZTransactionTypeId != -1 && ProductionDTOObj.ProductionDetailArray[outer].AllotedHeaderTypeId != -1 && ProductionDTOObj.ProductionDetailArray[outer].AllotedHeaderObjectId != -1 && ProductionDTOObj.ProductionDetailArray[outer].AllotedObjectTypeId != -1 && ProductionDTOObj.ProductionDetailArray[outer].AllotedObjectId != -1)
                                {
                                    AllocationDTOList.Add(AllocationDTOObj);
                                }
                            }
                        }
                    }
                    // All four blocks test the same class and run in turn, so the rows are listed
                    // as detail links, then item links, then detail status, then item status.
                    if (ProductionDTOObj.BIZTransactionTypeBIZTransactionTypeClassId == -1399999911)
                    {
                        for (int outerHead = 0; outerHead < ProductionPocoObj.ProductionDetailArray.Count; outerHead++)
                        {
                            // Items are nested under their detail. The DTO items are read at the
                            // same detail and item positions.
                            for (int inner = 0; inner < ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray.Count; inner++)
                            {
                                // Items with no good quantity are skipped.
                                if (ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].GoodQuantity > 0)
                                {
                                    AllocationDTOObj = new AllocationDTO();
                                    AllocationDTOObj.BizTransactionTypeId = ProductionPocoObj.BIZTransactionType.Id;
                                    AllocationDTOObj.ObjectHeaderTypeId = -1399999705;
                                    AllocationDTOObj.AllocationObjectHeaderId = ProductionPocoObj.Id;
                                    AllocationDTOObj.ObjectTypeId = -1399999648;
                                    AllocationDTOObj.AllocationObjectId = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].Id;

                                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                    AllocationDTOObj.AllotedBizTransactionTypeId = ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedBizTransactionTypeId;
                                    AllocationDTOObj.AllotedHeaderTypeId = ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedHeaderTypeId;
                                    AllocationDTOObj.AllocationAllotedHeaderId = ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedHeaderObjectId;
                                    AllocationDTOObj.AllotedObjectTypeId = ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedObjectTypeId;
                                    AllocationDTOObj.AllocationAllotedObjectId = ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedObjectId;

                                    // The item's good quantity is the link quantity. Rejected,
                                    // rework and other go into their own fields.
                                    AllocationDTOObj.AllocationQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].GoodQuantity;
                                    AllocationDTOObj.AllocationRejectedQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].RejectedQuantity;
                                    AllocationDTOObj.AllocationReworkQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].ReworkQuantity;
                                    AllocationDTOObj.AllocationOtherQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].OtherQuantity;

                                    AllocationDTOObj.ActualQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].GoodQuantity;
                                    // These repeat the values set a few lines above.
                                    AllocationDTOObj.AllocationRejectedQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].RejectedQuantity;
                                    AllocationDTOObj.AllocationReworkQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].ReworkQuantity;
                                    AllocationDTOObj.AllocationOtherQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].OtherQuantity;
                                    // As for details, an item row is kept only when all five of
                                    // its allotted fields are set.
                                    if (ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedBizTransactionTypeId != -1 && ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedHeaderTypeId != -1 && ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedHeaderObjectId != -1 && ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedObjectTypeId != -1 && ProductionDTOObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].AllotedObjectId != -1)
                                    {
                                        AllocationDTOList.Add(AllocationDTOObj);
                                    }
                                }
                            }
                        }
                    }
                    //Status Allocation
                    if (ProductionDTOObj.BIZTransactionTypeBIZTransactionTypeClassId == -1399999911)
                    {
                        for (int outer = 0; outer < ProductionPocoObj.ProductionDetailArray.Count; outer++)
                        {
                            // The same > 0 test as in the link pass applies, so a detail with
                            // production 0 gets neither a link row nor a status row.
                            if (ProductionPocoObj.ProductionDetailArray[outer].ProductionQuantity > 0)
                            {
                                AllocationDTOObj = new AllocationDTO();
                                AllocationDTOObj.BizTransactionTypeId = ProductionPocoObj.BIZTransactionType.Id;
                                AllocationDTOObj.ObjectHeaderTypeId = -1399999705;
                                AllocationDTOObj.AllocationObjectHeaderId = ProductionPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = -1399999703;
                                AllocationDTOObj.AllocationObjectId = ProductionPocoObj.ProductionDetailArray[outer].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                AllocationDTOObj.AllotedHeaderTypeId = -1;
                                AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                AllocationDTOObj.AllotedObjectTypeId = -1;
                                AllocationDTOObj.AllocationAllotedObjectId = -1;

                                AllocationDTOObj.AllocationQuantity = ProductionPocoObj.ProductionDetailArray[outer].ProductionQuantity;
                                AllocationDTOObj.ActualQuantity = ProductionPocoObj.ProductionDetailArray[outer].ProductionQuantity;

                                // This repeats the quantity already set two lines above.
                                AllocationDTOObj.AllocationQuantity = ProductionPocoObj.ProductionDetailArray[outer].ProductionQuantity;
                                // Status rows also carry the rejected, rework and other
                                // quantities, all positive.
                                AllocationDTOObj.AllocationRejectedQuantity = ProductionPocoObj.ProductionDetailArray[outer].RejectedQuantity;
                                AllocationDTOObj.AllocationReworkQuantity = ProductionPocoObj.ProductionDetailArray[outer].ReworkQuantity;
                                AllocationDTOObj.AllocationOtherQuantity = ProductionPocoObj.ProductionDetailArray[outer].OtherQuantity;

                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                        }
                    }
                    if (ProductionDTOObj.BIZTransactionTypeBIZTransactionTypeClassId == -1399999911)
                    {
                        for (int outerHead = 0; outerHead < ProductionPocoObj.ProductionDetailArray.Count; outerHead++)
                        {
                            for (int inner = 0; inner < ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray.Count; inner++)
                            {
                                // Items with a good quantity of 0 or less get no status row,
                                // matching the item link pass.
                                if (ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].GoodQuantity > 0)
                                {
                                    AllocationDTOObj = new AllocationDTO();

                                    AllocationDTOObj.BizTransactionTypeId = ProductionPocoObj.BIZTransactionType.Id;
                                    AllocationDTOObj.ObjectHeaderTypeId = -1399999705;
                                    AllocationDTOObj.AllocationObjectHeaderId = ProductionPocoObj.Id;

                                    AllocationDTOObj.ObjectTypeId = -1399999648;
                                    // This row takes ObjectTypeId -1399999648 and the item's own
                                    // id, so each item has its own status row.
                                    AllocationDTOObj.AllocationObjectId = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].Id;

                                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                    AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                    AllocationDTOObj.AllotedHeaderTypeId = -1;
                                    AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                    AllocationDTOObj.AllotedObjectTypeId = -1;
                                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                                    AllocationDTOObj.AllocationQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].GoodQuantity;
                                    AllocationDTOObj.ActualQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].GoodQuantity;

                                    // The three extra quantities are set in a different order than
                                    // elsewhere, which does not change their values.
                                    AllocationDTOObj.AllocationReworkQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].ReworkQuantity;
                                    AllocationDTOObj.AllocationRejectedQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].RejectedQuantity;
                                    AllocationDTOObj.AllocationOtherQuantity = ProductionPocoObj.ProductionDetailArray[outerHead].ProductionItemsArray[inner].OtherQuantity;

                                    AllocationDTOList.Add(AllocationDTOObj);
                                }
                            }
                        }
                    }
                    #endregion
                }
                else if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead)
                {
                    #region ObjectMMHead
                    // The DTO supplies the allotted and contract links, the tolerance type, and
                    // the transaction and good quantities. The POCO supplies ids, stock post types
                    // and the four stored quantities.
                    MMHeadDTO MMHeadDTOObj = new MMHeadDTO();
                    MMHeadDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<MMHeadDTO>(DTO);
                    TalraVia.Poco.MMHead MMHeadPocoObj = new TalraVia.Poco.MMHead();
                    MMHeadPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.MMHead>(POCO);
                    // The transaction type is loaded from the database because IsMovementType,
                    // TransferStockPostType and the class id below decide the quantities and the
                    // extra updates.
                    Evrenia.AdminDAL.Poco.BIZTransactionType BIZTransactionTypeObj = GenericDal.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(MMHeadPocoObj.BizTransactionType.Id, LoginDTO);

                    // With no details, no rows are built, so neither update pass below finds
                    // anything to do.
                    if (MMHeadPocoObj.MMDetailArray.Count > 0)
                    {
                        #region "Allocation For Status(Allocation Balance for each detail+Allocation Balance Of Head Without Detail)"
                        // Each MM detail gets a Forward and a Backward status row. Each row
                        // carries actual, rejected, rework and other quantities, all positive.
                        for (int outer = 0; outer < MMHeadPocoObj.MMDetailArray.Count; outer++)
                        {
                            // Each detail gets two rows: index 0 is Forward and index 1 is
                            // Backward, as in the indent branch.
                            for (int statusinner = 0; statusinner < 2; statusinner++)
                            {
                                AllocationDTOObj = new AllocationDTO();

                                AllocationDTOObj.BizTransactionTypeId = MMHeadPocoObj.BizTransactionType.Id;
                                // MM rows use the entity constants ObjectMMHead and ObjectMMDetail
                                // as their header and object types, rather than literal ids.
                                AllocationDTOObj.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMHead;
                                AllocationDTOObj.AllocationObjectHeaderId = MMHeadPocoObj.Id;
                                AllocationDTOObj.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMDetail;
                                AllocationDTOObj.AllocationObjectId = MMHeadPocoObj.MMDetailArray[outer].Id;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                                if (statusinner == 0)
                                {
                                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;
                                }
                                else if (statusinner == 1)
                                {
                                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Backward;
                                }
                                AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                                AllocationDTOObj.AllotedHeaderTypeId = -1;
                                AllocationDTOObj.AllocationAllotedHeaderId = -1;
                                AllocationDTOObj.AllotedObjectTypeId = -1;
                                AllocationDTOObj.AllocationAllotedObjectId = -1;

                                // Both natures carry the same four values. For example, actual 25
                                // and rejected 2 give Forward 25 and 2, and Backward 25 and 2.
                                AllocationDTOObj.AllocationQuantity = MMHeadPocoObj.MMDetailArray[outer].ActualQuantity;
                                AllocationDTOObj.AllocationRejectedQuantity = MMHeadPocoObj.MMDetailArray[outer].RejectedQuantity;
                                AllocationDTOObj.AllocationReworkQuantity = MMHeadPocoObj.MMDetailArray[outer].ReworkQuantity;
                                AllocationDTOObj.AllocationOtherQuantity = MMHeadPocoObj.MMDetailArray[outer].OtherQuantity;

                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                        }
                        #endregion
                        #region "Allocation For Allocation(Detail Structure Allocation)"
                        // Every detail builds one link row. Whether it is kept depends on the
                        // five-field check further down.
                        for (int inner = 0; inner < MMHeadPocoObj.MMDetailArray.Count; inner++)
                        {
                            AllocationDTOObj = new AllocationDTO();

                            AllocationDTOObj.BizTransactionTypeId = MMHeadPocoObj.BizTransactionType.Id;
                            AllocationDTOObj.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMHead;
                            AllocationDTOObj.AllocationObjectHeaderId = MMHeadPocoObj.Id;
                            AllocationDTOObj.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMDetail;
                            AllocationDTOObj.AllocationObjectId = MMHeadPocoObj.MMDetailArray[inner].Id;

                            AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                            // The nature comes from each detail's AllotedForProcessOrDespatch, so
                            // a stock movement can post Forward or otherwise.
                            AllocationDTOObj.AllocationNature = MMHeadDTOObj.MMDetailArray[inner].AllotedForProcessOrDespatch;
                            // All five allotted fields come from the DTO detail at the same index
                            // as the POCO detail.
                            AllocationDTOObj.AllotedBizTransactionTypeId = MMHeadDTOObj.MMDetailArray[inner].AllotedBizTransactionTypeId;
                            AllocationDTOObj.AllotedHeaderTypeId = MMHeadDTOObj.MMDetailArray[inner].AllotedHeaderTypeId;
                            AllocationDTOObj.AllocationAllotedHeaderId = MMHeadDTOObj.MMDetailArray[inner].AllotedHeaderObjectId;
                            AllocationDTOObj.AllotedObjectTypeId = MMHeadDTOObj.MMDetailArray[inner].AllotedObjectTypeId;
                            AllocationDTOObj.AllocationAllotedObjectId = MMHeadDTOObj.MMDetailArray[inner].AllotedObjectId;

                            // All four quantities are negated here, for example actual 25 becomes
                            // -25 and rejected 2 becomes -2. Later steps may override only the
                            // actual and other quantities.
                            AllocationDTOObj.AllocationQuantity = MMHeadPocoObj.MMDetailArray[inner].ActualQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].ActualQuantity);
                            AllocationDTOObj.AllocationRejectedQuantity = MMHeadPocoObj.MMDetailArray[inner].RejectedQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].RejectedQuantity);
                            AllocationDTOObj.AllocationReworkQuantity = MMHeadPocoObj.MMDetailArray[inner].ReworkQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].ReworkQuantity);
                            AllocationDTOObj.AllocationOtherQuantity = MMHeadPocoObj.MMDetailArray[inner].OtherQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].OtherQuantity);

                            // Movement-type transactions always keep the negated actual quantity.
                            if (BIZTransactionTypeObj.IsMovementType == 1)
                            {
                                // The value set here is the same negated actual quantity that was
                                // computed just above.
                                AllocationDTOObj.AllocationQuantity = MMHeadPocoObj.MMDetailArray[inner].ActualQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].ActualQuantity);
                            }
                            else
                            {
                                // For transfers, the side named by TransferStockPostType posts
                                // nothing. When it is 0, details with StockPostType 2 get a
                                // quantity of 0. When it is 1, details with StockPostType 1 get 0.
                                // Any other value keeps the negated quantity.
                                if (BIZTransactionTypeObj.TransferStockPostType == 0)
                                {
                                    // For example, with TransferStockPostType 0, a detail of
                                    // actual 25 and StockPostType 2 posts 0, while one with
                                    // StockPostType 1 keeps -25.
                                    if (MMHeadPocoObj.MMDetailArray[inner].StockPostType == 2)
                                    {
                                        AllocationDTOObj.AllocationQuantity = 0;
                                    }
                                }
                                else if (BIZTransactionTypeObj.TransferStockPostType == 1)
                                {
                                    if (MMHeadPocoObj.MMDetailArray[inner].StockPostType == 1)
                                    {
                                        AllocationDTOObj.AllocationQuantity = 0;
                                    }
                                }
                                else
                                {
                                    // This else branch writes the same negated value that the row
                                    // already holds.
                                    AllocationDTOObj.AllocationQuantity = MMHeadPocoObj.MMDetailArray[inner].ActualQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].ActualQuantity);
                                }
                            }
                            // When the item has a tolerance, the quantity comes from the
                            // transaction's actual quantity, and the overrun goes to the other
                            // quantity. For example, transaction 100 and good 103 give quantity
                            // -100 and other 3. Unlike the other fields, the other quantity here
                            // is positive.
                            if (MMHeadDTOObj.MMDetailArray[inner].ItemTolleranceType != (int)ItemToleranceTypeEnum.None)
                            {
                                // The tolerance quantities come from the DTO detail rather than
                                // from the POCO fields used above. Only the quantity and the other
                                // quantity are replaced, so rejected and rework keep their negated
                                // values.
                                AllocationDTOObj.AllocationQuantity = (MMHeadDTOObj.MMDetailArray[inner].MMDetailTransactionActualQuantity) - (2 * (MMHeadDTOObj.MMDetailArray[inner].MMDetailTransactionActualQuantity));
                                AllocationDTOObj.AllocationOtherQuantity = (MMHeadDTOObj.MMDetailArray[inner].MMDetailGoodQuantity) - (MMHeadDTOObj.MMDetailArray[inner].MMDetailTransactionActualQuantity);

                                // The transfer-side zeroing is applied again, because the
                                // tolerance step above overwrote the quantity. This time it also
                                // clears the other quantity.
                                if (BIZTransactionTypeObj.IsMovementType == 0)
                                {
                                    if (BIZTransactionTypeObj.TransferStockPostType == 0)
                                    {
                                        if (MMHeadPocoObj.MMDetailArray[inner].StockPostType == 2)
                                        {
                                            AllocationDTOObj.AllocationQuantity = 0;
                                            AllocationDTOObj.AllocationOtherQuantity = 0;
                                        }
                                    }
                                    else if (BIZTransactionTypeObj.TransferStockPostType == 1)
                                    {
                                        if (MMHeadPocoObj.MMDetailArray[inner].StockPostType == 1)
                                        {
                                            AllocationDTOObj.AllocationQuantity = 0;
                                            AllocationDTOObj.AllocationOtherQuantity = 0;
                                        }
                                    }
                                }
                            }
                            // The row is kept only with all five allotted fields set. Rows without
                            // them are not added and are not seen by the update pass below.
                            if (MMHeadDTOObj.MMDetailArray[inner].AllotedBizTransactionTypeId != -1 && MMHeadDTOObj.MMDetailArray[inner].AllotedHeaderTypeId != -1 && MMHeadDTOObj.MMDetailArray[inner].AllotedHeaderObjectId != -1 && MMHeadDTOObj.MMDetailArray[inner].AllotedObjectTypeId != -1 && MMHeadDTOObj.MMDetailArray[inner].AllotedObjectId != -1)
                            {
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                            // A contract link adds a second negative row against the contracted MM
                            // detail. Both 0 and -1 mean no contract. This row uses the raw
                            // negated actual quantity, ignoring the tolerance and transfer rules
                            // above.
                            if (MMHeadDTOObj.MMDetailArray[inner].AllotedContractBizTransactionTypeId != -1 && MMHeadDTOObj.MMDetailArray[inner].AllotedContractBizTransactionTypeId != 0)
                            {
                                // A fresh row is built, so the link row added just above keeps its
                                // values.
                                AllocationDTOObj = new AllocationDTO();
                                // The own side and the allotted side both point at the contracted
                                // detail: the same contract type, header id and detail id appear
                                // on each.
                                AllocationDTOObj.BizTransactionTypeId = MMHeadDTOObj.MMDetailArray[inner].AllotedContractBizTransactionTypeId;
                                AllocationDTOObj.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMHead;
                                AllocationDTOObj.AllocationObjectHeaderId = MMHeadDTOObj.MMDetailArray[inner].AllotedContractHeaderObjectId;
                                AllocationDTOObj.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMDetail;
                                AllocationDTOObj.AllocationObjectId = MMHeadDTOObj.MMDetailArray[inner].AllotedContractObjectId;

                                AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                                // The nature follows the detail's AllotedForProcessOrDespatch, as
                                // on the main link row.
                                AllocationDTOObj.AllocationNature = MMHeadDTOObj.MMDetailArray[inner].AllotedForProcessOrDespatch;
                                AllocationDTOObj.AllotedBizTransactionTypeId = MMHeadDTOObj.MMDetailArray[inner].AllotedContractBizTransactionTypeId;
                                AllocationDTOObj.AllotedHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMHead;
                                AllocationDTOObj.AllocationAllotedHeaderId = MMHeadDTOObj.MMDetailArray[inner].AllotedContractHeaderObjectId;
                                AllocationDTOObj.AllotedObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMDetail;
                                AllocationDTOObj.AllocationAllotedObjectId = MMHeadDTOObj.MMDetailArray[inner].AllotedContractObjectId;

                                // All four quantities are negated from the POCO values. For
                                // example, actual 25 gives -25. This row is added without a
                                // five-field check, since only the contract type is tested.
                                AllocationDTOObj.AllocationRejectedQuantity = MMHeadPocoObj.MMDetailArray[inner].RejectedQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].RejectedQuantity);
                                AllocationDTOObj.AllocationReworkQuantity = MMHeadPocoObj.MMDetailArray[inner].ReworkQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].ReworkQuantity);
                                AllocationDTOObj.AllocationOtherQuantity = MMHeadPocoObj.MMDetailArray[inner].OtherQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].OtherQuantity);
                                AllocationDTOObj.AllocationQuantity = MMHeadPocoObj.MMDetailArray[inner].ActualQuantity - (2 * MMHeadPocoObj.MMDetailArray[inner].ActualQuantity);
                                AllocationDTOList.Add(AllocationDTOObj);
                            }
                        }
                        #endregion
                    }

                    // This pass runs only for AllocatedBy rows whose allotted transaction type
                    // belongs to class -1399999951. It writes straight to TALLOCATION before the
                    // main save.
                    List<int> UpdatedAllocationIndexList = new List<int>();
                    // With an empty list there is nothing to look up. The -1799999916 pass after
                    // this block then also works on an empty list.
                    if (AllocationDTOList.Count != 0)
                    {
                        #region "Allocation For Allocation(UPDATE ALLOCATION UPDATION BALANCE)"
                        // This list holds copies of the matching rows, in the order the rows
                        // appear in AllocationDTOList.
                        List<AllocationDTO> UpdateAllocationDTOList = new List<AllocationDTO>();
                        // Each AllocatedBy row costs one query to find the class of its allotted
                        // transaction type. Rows whose type is not found are skipped.
                        for (int inner = 0; inner < AllocationDTOList.Count; inner++)
                        {
                            // Status rows are never looked up, so only main link rows and contract
                            // rows can be topped up.
                            if (AllocationDTOList[inner].AllocationType == (int)AllocationTypeEnum.AllocatedBy)
                            {
                                // The alias makes the class id column fill BIZTransactionClassId
                                // on BIZTransactionClassDTO. The id is an int, so its text is
                                // plain digits.
                                string Query = "select BIZTRANSACTIONCLASSID as  BIZTransactionClassId from mbiztransactiontype where biztransactiontypeid=" + AllocationDTOList[inner].AllotedBizTransactionTypeId.ToString();
                                // The result is a list. An empty list means the allotted
                                // transaction type was not found.
                                List<BIZTransactionClassDTO> BIZTransactionClassDTOList = GenericDal.ExceuteSelectQuery<BIZTransactionClassDTO>(Query, LoginDTO, -1, -1);
                                if (BIZTransactionClassDTOList.Count != 0)
                                {
                                    // Only the class of the first returned row is tested.
                                    if (BIZTransactionClassDTOList[0].BIZTransactionClassId == -1399999951)
                                    {
                                        // The index recorded is the row's position in
                                        // AllocationDTOList. The -1799999916 pass uses it to skip
                                        // rows already handled here.
                                        UpdatedAllocationIndexList.Add(inner);
                                        // The row is copied field by field, so the type and
                                        // quantity changes below do not touch the row that will
                                        // still be saved by AllocationBLL.
                                        AllocationDTO UpdateAllocationDTOObj = new AllocationDTO();

                                        // Every field is copied one by one. A field of
                                        // AllocationDTO not listed here keeps its default in the
                                        // copy.
                                        UpdateAllocationDTOObj.ActualQuantity = AllocationDTOList[inner].ActualQuantity;
                                        UpdateAllocationDTOObj.AllocationAllotedHeaderId = AllocationDTOList[inner].AllocationAllotedHeaderId;
                                        UpdateAllocationDTOObj.AllocationAllotedObjectId = AllocationDTOList[inner].AllocationAllotedObjectId;
                                        UpdateAllocationDTOObj.AllocationId = AllocationDTOList[inner].AllocationId;
                                        UpdateAllocationDTOObj.AllocationNature = AllocationDTOList[inner].AllocationNature;
                                        UpdateAllocationDTOObj.AllocationObjectHeaderId = AllocationDTOList[inner].AllocationObjectHeaderId;
                                        UpdateAllocationDTOObj.AllocationObjectId = AllocationDTOList[inner].AllocationObjectId;
                                        UpdateAllocationDTOObj.AllocationOtherQuantity = AllocationDTOList[inner].AllocationOtherQuantity;
                                        UpdateAllocationDTOObj.AllocationQtyForChecking = AllocationDTOList[inner].AllocationQtyForChecking;
                                        UpdateAllocationDTOObj.AllocationQuantity = AllocationDTOList[inner].AllocationQuantity;
                                        UpdateAllocationDTOObj.AllocationRejectedQuantity = AllocationDTOList[inner].AllocationRejectedQuantity;
                                        UpdateAllocationDTOObj.AllocationReworkQuantity = AllocationDTOList[inner].AllocationReworkQuantity;
                                        UpdateAllocationDTOObj.AllocationType = AllocationDTOList[inner].AllocationType;
                                        UpdateAllocationDTOObj.AllotedAllocationId = AllocationDTOList[inner].AllotedAllocationId;
                                        UpdateAllocationDTOObj.AllotedBizTransactionClassId = AllocationDTOList[inner].AllotedBizTransactionClassId;
                                        UpdateAllocationDTOObj.AllotedBizTransactionTypeId = AllocationDTOList[inner].AllotedBizTransactionTypeId;
                                        UpdateAllocationDTOObj.AllotedHeaderTypeId = AllocationDTOList[inner].AllotedHeaderTypeId;
                                        UpdateAllocationDTOObj.AllotedObjectTypeId = AllocationDTOList[inner].AllotedObjectTypeId;
                                        UpdateAllocationDTOObj.BizTransactionTypeId = AllocationDTOList[inner].BizTransactionTypeId;
                                        UpdateAllocationDTOObj.HeaderDate = AllocationDTOList[inner].HeaderDate;
                                        UpdateAllocationDTOObj.HeaderDetailId = AllocationDTOList[inner].HeaderDetailId;
                                        UpdateAllocationDTOObj.HeaderName = AllocationDTOList[inner].HeaderName;
                                        UpdateAllocationDTOObj.ItemId = AllocationDTOList[inner].ItemId;
                                        UpdateAllocationDTOObj.MachineTypeId = AllocationDTOList[inner].MachineTypeId;
                                        UpdateAllocationDTOObj.ObjectHeaderTypeId = AllocationDTOList[inner].ObjectHeaderTypeId;
                                        UpdateAllocationDTOObj.ObjectTypeId = AllocationDTOList[inner].ObjectTypeId;
                                        UpdateAllocationDTOObj.PartyBranchId = AllocationDTOList[inner].PartyBranchId;
                                        UpdateAllocationDTOObj.PartyId = AllocationDTOList[inner].PartyId;
                                        UpdateAllocationDTOObj.Priority = AllocationDTOList[inner].Priority;
                                        UpdateAllocationDTOObj.ProcessForItemId = AllocationDTOList[inner].ProcessForItemId;
                                        UpdateAllocationDTOObj.ProcessId = AllocationDTOList[inner].ProcessId;
                                        UpdateAllocationDTOObj.ReceivedbyId = AllocationDTOList[inner].ReceivedbyId;
                                        UpdateAllocationDTOObj.RefDate = AllocationDTOList[inner].RefDate;
                                        UpdateAllocationDTOObj.RefNumber = AllocationDTOList[inner].RefNumber;
                                        UpdateAllocationDTOObj.SKUColorId = AllocationDTOList[inner].SKUColorId;
                                        UpdateAllocationDTOObj.SKUCountId = AllocationDTOList[inner].SKUCountId;
                                        UpdateAllocationDTOObj.SKUId = AllocationDTOList[inner].SKUId;
                                        UpdateAllocationDTOObj.WorkCenterId = AllocationDTOList[inner].WorkCenterId;

                                        // Only the copy goes into the update list. The original
                                        // stays in AllocationDTOList for the final save.
                                        UpdateAllocationDTOList.Add(UpdateAllocationDTOObj);
                                    }
                                }
                            }
                        }

                        // Each copy can take up to three queries: find the target allocation, read
                        // it, then update it.
                        for (int inner = 0; inner < UpdateAllocationDTOList.Count; inner++)
                        {
                            // This finds the status allocation (allocationtype 1) at the fixed
                            // object and header types that the allotted object's rows point to.
                            // Only the first match is used.
                            string Query1 = "select allotedallocationid as AllocationId from tallocation where objectid in (select OBJECTID as AllocationId from tallocation where OBJECTHEADERTYPEID=" + UpdateAllocationDTOList[inner].AllotedHeaderTypeId.ToString() + " and OBJECTHEADERID=" + UpdateAllocationDTOList[inner].AllocationAllotedHeaderId.ToString() + " and OBJECTTYPEID=" + UpdateAllocationDTOList[inner].AllotedObjectTypeId.ToString() + " and OBJECTID=" + UpdateAllocationDTOList[inner].AllocationAllotedObjectId.ToString() + " and BIZTRANSACTIONTYPEID=" + UpdateAllocationDTOList[inner].AllotedBizTransactionTypeId.ToString() + ") and allocationtype=1 and OBJECTTYPEID=-1899997854 and OBJECTHEADERTYPEID=-1899997952";
                            // Only the copy is marked Status. It is never saved; it only supplies
                            // the quantity for the UPDATE.
                            UpdateAllocationDTOList[inner].AllocationType = (int)AllocationTypeEnum.Status;
                            // The lookup returns allotedallocationid values aliased as
                            // AllocationId, and only the first one is used.
                            List<AllocationDTO> AllocationDTOList1 = GenericDal.ExceuteSelectQuery<AllocationDTO>(Query1, LoginDTO, -1, -1);
                            // If no allocation matches, the copy is skipped and nothing is updated
                            // for it.
                            if (AllocationDTOList1.Count != 0)
                            {
                                // The target is read by the AllocationId that the lookup above
                                // returned.
                                string Query2 = "select BIZTRANSACTIONTYPEID as BizTransactionTypeId,OBJECTHEADERTYPEID as ObjectHeaderTypeId,OBJECTHEADERID as AllocationObjectHeaderId,OBJECTTYPEID as ObjectTypeId,OBJECTID as AllocationObjectId from tallocation where allocationid=" + AllocationDTOList1[0].AllocationId.ToString();
                                List<AllocationDTO> AllocationDTOList2 = GenericDal.ExceuteSelectQuery<AllocationDTO>(Query2, LoginDTO, -1, -1);
                                if (AllocationDTOList2.Count != 0)
                                {
                                    UpdateAllocationDTOList[inner].BizTransactionTypeId = AllocationDTOList2[0].BizTransactionTypeId;
                                    UpdateAllocationDTOList[inner].ObjectHeaderTypeId = AllocationDTOList2[0].ObjectHeaderTypeId;
                                    UpdateAllocationDTOList[inner].AllocationObjectHeaderId = AllocationDTOList2[0].AllocationObjectHeaderId;
                                    UpdateAllocationDTOList[inner].ObjectTypeId = AllocationDTOList2[0].ObjectTypeId;
                                    UpdateAllocationDTOList[inner].AllocationObjectId = AllocationDTOList2[0].AllocationObjectId;
                                    // The negative consuming quantity is turned positive, so the
                                    // balance is increased. Math.Abs in the query gives the same
                                    // result either way.
                                    if (UpdateAllocationDTOList[inner].AllocationQuantity < 0)
                                    {
                                        UpdateAllocationDTOList[inner].AllocationQuantity = UpdateAllocationDTOList[inner].AllocationQuantity * -1;
                                    }
                                    // The quantity is added to the existing value rather than
                                    // replacing it, so running this save twice adds it twice.
                                    // InvariantCulture keeps a dot as the decimal separator in the
                                    // SQL text, for example 12.5 and not 12,5. ALLOCATIONTYPE is
                                    // also set to 0.
                                    string Query3 = "UPDATE TALLOCATION SET QUANTITY=QUANTITY+" + Math.Abs(UpdateAllocationDTOList[inner].AllocationQuantity).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",ALLOCATIONTYPE=0 WHERE ALLOCATIONID=" + AllocationDTOList1[0].AllocationId.ToString();
                                    // Each matching copy runs its own UPDATE at once. Two copies
                                    // that reach the same target both add to it; for example, -10
                                    // and -5 add 15 in total.
                                    GenericDal.ExceuteUpdateQuery(Query3, LoginDTO);
                                }
                            }
                        }
                        #endregion
                    }

                    // For this stock-movement class, every AllocatedBy row gets the same top-up,
                    // whatever class its allotted transaction has. A row that already passed the
                    // check above is skipped here, so it is topped up only once.
                    if (BIZTransactionTypeObj.BIZTransactionTypeClassId == -1799999916)
                    {
                        // Copies are collected first and looked up afterwards, as in the pass
                        // above.
                        List<AllocationDTO> AllocationDTOList1 = new List<AllocationDTO>();
                        for (int outer = 0; outer < AllocationDTOList.Count; outer++)
                        {
                            // A row qualifies when it is a link row and its index is not in
                            // UpdatedAllocationIndexList.
                            if (AllocationDTOList[outer].AllocationType == (int)AllocationTypeEnum.AllocatedBy && !UpdatedAllocationIndexList.Contains(outer))
                            {
                                // The row is copied field by field, so the Status type set below
                                // stays on the copy and the saved row keeps AllocatedBy.
                                AllocationDTO AllocationDTOObj1 = new AllocationDTO();
                                AllocationDTOObj1.ActualQuantity = AllocationDTOList[outer].ActualQuantity;
                                AllocationDTOObj1.AllocationAllotedHeaderId = AllocationDTOList[outer].AllocationAllotedHeaderId;
                                AllocationDTOObj1.AllocationAllotedObjectId = AllocationDTOList[outer].AllocationAllotedObjectId;
                                AllocationDTOObj1.AllocationId = AllocationDTOList[outer].AllocationId;
                                AllocationDTOObj1.AllocationNature = AllocationDTOList[outer].AllocationNature;
                                AllocationDTOObj1.AllocationObjectHeaderId = AllocationDTOList[outer].AllocationObjectHeaderId;
                                AllocationDTOObj1.AllocationObjectId = AllocationDTOList[outer].AllocationObjectId;
                                AllocationDTOObj1.AllocationOtherQuantity = AllocationDTOList[outer].AllocationOtherQuantity;
                                AllocationDTOObj1.AllocationQtyForChecking = AllocationDTOList[outer].AllocationQtyForChecking;
                                AllocationDTOObj1.AllocationQuantity = AllocationDTOList[outer].AllocationQuantity;
                                AllocationDTOObj1.AllocationRejectedQuantity = AllocationDTOList[outer].AllocationRejectedQuantity;
                                AllocationDTOObj1.AllocationReworkQuantity = AllocationDTOList[outer].AllocationReworkQuantity;
                                AllocationDTOObj1.AllocationType = AllocationDTOList[outer].AllocationType;
                                AllocationDTOObj1.AllotedAllocationId = AllocationDTOList[outer].AllotedAllocationId;
                                AllocationDTOObj1.AllotedBizTransactionClassId = AllocationDTOList[outer].AllotedBizTransactionClassId;
                                AllocationDTOObj1.AllotedBizTransactionTypeId = AllocationDTOList[outer].AllotedBizTransactionTypeId;
                                AllocationDTOObj1.AllotedHeaderTypeId = AllocationDTOList[outer].AllotedHeaderTypeId;
                                AllocationDTOObj1.AllotedObjectTypeId = AllocationDTOList[outer].AllotedObjectTypeId;
                                AllocationDTOObj1.BizTransactionTypeId = AllocationDTOList[outer].BizTransactionTypeId;
                                AllocationDTOObj1.HeaderDate = AllocationDTOList[outer].HeaderDate;
                                AllocationDTOObj1.HeaderDetailId = AllocationDTOList[outer].HeaderDetailId;
                                AllocationDTOObj1.HeaderName = AllocationDTOList[outer].HeaderName;
                                AllocationDTOObj1.ItemId = AllocationDTOList[outer].ItemId;
                                AllocationDTOObj1.MachineTypeId = AllocationDTOList[outer].MachineTypeId;
                                AllocationDTOObj1.ObjectHeaderTypeId = AllocationDTOList[outer].ObjectHeaderTypeId;
                                AllocationDTOObj1.ObjectTypeId = AllocationDTOList[outer].ObjectTypeId;
                                AllocationDTOObj1.PartyBranchId = AllocationDTOList[outer].PartyBranchId;
                                AllocationDTOObj1.PartyId = AllocationDTOList[outer].PartyId;
                                AllocationDTOObj1.Priority = AllocationDTOList[outer].Priority;
                                AllocationDTOObj1.ProcessForItemId = AllocationDTOList[outer].ProcessForItemId;
                                AllocationDTOObj1.ProcessId = AllocationDTOList[outer].ProcessId;
                                AllocationDTOObj1.ReceivedbyId = AllocationDTOList[outer].ReceivedbyId;
                                AllocationDTOObj1.RefDate = AllocationDTOList[outer].RefDate;
                                AllocationDTOObj1.RefNumber = AllocationDTOList[outer].RefNumber;
                                AllocationDTOObj1.SKUColorId = AllocationDTOList[outer].SKUColorId;
                                AllocationDTOObj1.SKUCountId = AllocationDTOList[outer].SKUCountId;
                                AllocationDTOObj1.SKUId = AllocationDTOList[outer].SKUId;
                                AllocationDTOObj1.WorkCenterId = AllocationDTOList[outer].WorkCenterId;
                                AllocationDTOList1.Add(AllocationDTOObj1);
                            }
                        }
                        // Each copy goes through the same three-query sequence as in the pass
                        // above.
                        for (int inner = 0; inner < AllocationDTOList1.Count; inner++)
                        {
                            // The lookup targets the same fixed object and header types as the
                            // first pass.
                            string Query1 = "select allotedallocationid as AllocationId from tallocation where objectid in (select OBJECTID as AllocationId from tallocation where OBJECTHEADERTYPEID=" + AllocationDTOList1[inner].AllotedHeaderTypeId.ToString() + " and OBJECTHEADERID=" + AllocationDTOList1[inner].AllocationAllotedHeaderId.ToString() + " and OBJECTTYPEID=" + AllocationDTOList1[inner].AllotedObjectTypeId.ToString() + " and OBJECTID=" + AllocationDTOList1[inner].AllocationAllotedObjectId.ToString() + " and BIZTRANSACTIONTYPEID=" + AllocationDTOList1[inner].AllotedBizTransactionTypeId.ToString() + ") and allocationtype=1 and OBJECTTYPEID=-1899997854 and OBJECTHEADERTYPEID=-1899997952";
                            AllocationDTOList1[inner].AllocationType = (int)AllocationTypeEnum.Status;
                            List<AllocationDTO> AllocationDTOList2 = GenericDal.ExceuteSelectQuery<AllocationDTO>(Query1, LoginDTO, -1, -1);
                            if (AllocationDTOList2.Count != 0)
                            {
                                // The result of this lookup is used only to confirm that the
                                // target allocation exists before updating.
                                string Query2 = "select BIZTRANSACTIONTYPEID as BizTransactionTypeId,OBJECTHEADERTYPEID as ObjectHeaderTypeId,OBJECTHEADERID as AllocationObjectHeaderId,OBJECTTYPEID as ObjectTypeId,OBJECTID as AllocationObjectId from tallocation where allocationid=" + AllocationDTOList2[0].AllocationId.ToString();
                                List<AllocationDTO> AllocationDTOList3 = GenericDal.ExceuteSelectQuery<AllocationDTO>(Query2, LoginDTO, -1, -1);
                                if (AllocationDTOList3.Count != 0)
                                {
                                    // The absolute value is added. For example, a copy of -7 adds
                                    // 7 to the target's QUANTITY.
                                    string Query3 = "UPDATE TALLOCATION SET QUANTITY=QUANTITY+" + Math.Abs(AllocationDTOList1[inner].AllocationQuantity).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",ALLOCATIONTYPE=0 WHERE ALLOCATIONID=" + AllocationDTOList2[0].AllocationId.ToString();
                                    GenericDal.ExceuteUpdateQuery(Query3, LoginDTO);
                                }
                            }
                        }
                    }
                    #endregion
                }
                else if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectAllocationAdjust)
                {
                    #region ObjectAllocationAdjust
                    // The DTO supplies the adjust type and the allotted allocation id. The POCO
                    // supplies the Id, Nature and both quantities.
                    AllocationAdjustDTO AllocationAdjustDTOObj = new AllocationAdjustDTO();
                    AllocationAdjustDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<AllocationAdjustDTO>(DTO);
                    TalraVia.Poco.AllocationAdjust AllocationAdjustPocoObj = new TalraVia.Poco.AllocationAdjust();
                    AllocationAdjustPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.AllocationAdjust>(POCO);

                    // An adjust always produces exactly one row.
                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = AllocationAdjustPocoObj.BizTransactionType.Id;
                    // The adjust is both header and object, with ObjectAllocationAdjust used for
                    // both types.
                    AllocationDTOObj.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectAllocationAdjust;
                    AllocationDTOObj.AllocationObjectHeaderId = AllocationAdjustPocoObj.Id;

                    AllocationDTOObj.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectAllocationAdjust;
                    AllocationDTOObj.AllocationObjectId = AllocationAdjustPocoObj.Id;

                    // The nature comes from the saved adjust rather than Forward, so an adjust can
                    // post on either side.
                    AllocationDTOObj.AllocationNature = AllocationAdjustPocoObj.Nature;
                    // AllotedAllocationId ties this row to an existing allocation instead of the
                    // header/object id fields used elsewhere.
                    AllocationDTOObj.AllotedAllocationId = AllocationAdjustDTOObj.AllotedAllocationId;

                    // If the adjust type is neither Normal nor AlottedAllocationUpdateOrDelete,
                    // the row is still added, but with AllocationType and AllocationQuantity left
                    // at their defaults.
                    if (AllocationAdjustDTOObj.AllocationAdjustAdjustType == (int)AllocationAdjustAdjustTypeEnum.Normal)
                    {
                        AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                        // A Normal adjust posts its positive Quantity. For example, a Quantity of
                        // 30 gives a status row of 30.
                        AllocationDTOObj.AllocationQuantity = AllocationAdjustPocoObj.Quantity;
                    }
                    else if (AllocationAdjustDTOObj.AllocationAdjustAdjustType == (int)AllocationAdjustAdjustTypeEnum.AlottedAllocationUpdateOrDelete)
                    {
                        AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                        // The adjusted quantity is negated, as on the other AllocatedBy rows. A
                        // Normal adjust instead uses the positive Quantity as a status row.
                        AllocationDTOObj.AllocationQuantity = AllocationAdjustPocoObj.AdjustedQuantity * -1;
                    }
                    // The row is added without any check on AllotedAllocationId.
                    AllocationDTOList.Add(AllocationDTOObj);
                    #endregion
                }
                else if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectWarpingProduction)
                {
                    #region ObjectWarpingProduction
                    // The DTO supplies both the link and the output quantity. The POCO supplies
                    // only the Id and the transaction type.
                    WarpingProductionDTO WarpingProductionDTOObj = new WarpingProductionDTO();
                    WarpingProductionDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<WarpingProductionDTO>(DTO);
                    TalraVia.Poco.WarpingProduction WarpingProductionPocoObj = new TalraVia.Poco.WarpingProduction();
                    WarpingProductionPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.WarpingProduction>(POCO);
                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = WarpingProductionPocoObj.BizTransactionType.Id;
                    // Warping, sizing and weaving each post one header-level AllocatedBy row and
                    // one status row, both with positive output. The AllocatedBy row is kept only
                    // when all five allotted fields are set.
                    AllocationDTOObj.ObjectHeaderTypeId = -1899996639;
                    AllocationDTOObj.AllocationObjectHeaderId = WarpingProductionPocoObj.Id;
                    // Warping rows use -1899996639 for both header type and object type, with the
                    // document Id for both ids.
                    AllocationDTOObj.ObjectTypeId = -1899996639;
                    AllocationDTOObj.AllocationObjectId = WarpingProductionPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                    AllocationDTOObj.AllotedBizTransactionTypeId = WarpingProductionDTOObj.AllotedBizTransactionTypeId;
                    AllocationDTOObj.AllotedHeaderTypeId = WarpingProductionDTOObj.AllotedHeaderTypeId;
                    AllocationDTOObj.AllocationAllotedHeaderId = WarpingProductionDTOObj.AllotedHeaderObjectId;
                    AllocationDTOObj.AllotedObjectTypeId = WarpingProductionDTOObj.AllotedObjectTypeId;
                    AllocationDTOObj.AllocationAllotedObjectId = WarpingProductionDTOObj.AllotedObjectId;

                    // The output is copied as a positive value. For example, an output of 120
                    // gives 120 on both rows.
                    AllocationDTOObj.AllocationQuantity = WarpingProductionDTOObj.WarpingProductionOutputQty;
                    if (WarpingProductionDTOObj.AllotedBizTransactionTypeId != -1 && WarpingProductionDTOObj.AllotedHeaderTypeId != -1 && WarpingProductionDTOObj.AllotedHeaderObjectId != -1 && WarpingProductionDTOObj.AllotedObjectTypeId != -1 && WarpingProductionDTOObj.AllotedObjectId != -1)
                    {
                        AllocationDTOList.Add(AllocationDTOObj);
                    }

                    // The status row is added unconditionally, with the same output quantity as
                    // the link row.
                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = WarpingProductionPocoObj.BizTransactionType.Id;
                    AllocationDTOObj.ObjectHeaderTypeId = -1899996639;
                    AllocationDTOObj.AllocationObjectHeaderId = WarpingProductionPocoObj.Id;
                    AllocationDTOObj.ObjectTypeId = -1899996639;
                    AllocationDTOObj.AllocationObjectId = WarpingProductionPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                    AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                    AllocationDTOObj.AllotedHeaderTypeId = -1;
                    AllocationDTOObj.AllocationAllotedHeaderId = -1;
                    AllocationDTOObj.AllotedObjectTypeId = -1;
                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                    AllocationDTOObj.AllocationQuantity = WarpingProductionDTOObj.WarpingProductionOutputQty;
                    AllocationDTOList.Add(AllocationDTOObj);
                    #endregion
                }
                else if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectSizingProduction)
                {
                    #region "Sizing Production"
                    // Sizing has the same shape as warping: the DTO supplies the link and output
                    // quantity, the POCO the Id and transaction type.
                    SizingProductionDTO SizingProductionDTOObj = new SizingProductionDTO();
                    SizingProductionDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<SizingProductionDTO>(DTO);
                    TalraVia.Poco.SizingProduction SizingProductionPocoObj = new TalraVia.Poco.SizingProduction();
                    SizingProductionPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.SizingProduction>(POCO);

                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = SizingProductionPocoObj.BizTransactionType.Id;
                    // Header type and object type both use ObjectSizingProduction, and both ids
                    // are the sizing document Id.
                    AllocationDTOObj.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectSizingProduction;
                    AllocationDTOObj.AllocationObjectHeaderId = SizingProductionPocoObj.Id;
                    AllocationDTOObj.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectSizingProduction;
                    AllocationDTOObj.AllocationObjectId = SizingProductionPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                    AllocationDTOObj.AllotedBizTransactionTypeId = SizingProductionDTOObj.AllotedBizTransactionTypeId;
                    AllocationDTOObj.AllotedHeaderTypeId = SizingProductionDTOObj.AllotedHeaderTypeId;
                    AllocationDTOObj.AllocationAllotedHeaderId = SizingProductionDTOObj.AllotedHeaderObjectId;
                    AllocationDTOObj.AllotedObjectTypeId = SizingProductionDTOObj.AllotedObjectTypeId;
                    AllocationDTOObj.AllocationAllotedObjectId = SizingProductionDTOObj.AllotedObjectId;

                    AllocationDTOObj.AllocationQuantity = SizingProductionDTOObj.SizingProductionOutputQty;
                    // The link row is kept only when all five allotted fields are set. The status
                    // row below is always added.
                    if (SizingProductionDTOObj.AllotedBizTransactionTypeId != -1 && SizingProductionDTOObj.AllotedHeaderTypeId != -1 && SizingProductionDTOObj.AllotedHeaderObjectId != -1 && SizingProductionDTOObj.AllotedObjectTypeId != -1 && SizingProductionDTOObj.AllotedObjectId != -1)
                    {
                        AllocationDTOList.Add(AllocationDTOObj);
                    }

                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = SizingProductionPocoObj.BizTransactionType.Id;
                    AllocationDTOObj.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectSizingProduction;
                    AllocationDTOObj.AllocationObjectHeaderId = SizingProductionPocoObj.Id;
                    AllocationDTOObj.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectSizingProduction;
                    AllocationDTOObj.AllocationObjectId = SizingProductionPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                    AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                    AllocationDTOObj.AllotedHeaderTypeId = -1;
                    AllocationDTOObj.AllocationAllotedHeaderId = -1;
                    AllocationDTOObj.AllotedObjectTypeId = -1;
                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                    // Both rows carry the same positive SizingProductionOutputQty.
                    AllocationDTOObj.AllocationQuantity = SizingProductionDTOObj.SizingProductionOutputQty;
                    AllocationDTOList.Add(AllocationDTOObj);

                    #endregion
                }
                else if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectWeavingProduction)
                {
                    #region "Weaving Production"
                    // The DTO supplies the link and the link quantity. The POCO supplies the Id,
                    // the transaction type and the status quantity.
                    WeavingProductionDTO WeavingProductionDTOObj = new WeavingProductionDTO();
                    WeavingProductionDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<WeavingProductionDTO>(DTO);
                    TalraVia.Poco.WeavingProduction WeavingProductionPocoObj = new TalraVia.Poco.WeavingProduction();
                    WeavingProductionPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<TalraVia.Poco.WeavingProduction>(POCO);

                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = WeavingProductionPocoObj.BizTransactionType.Id;
                    // Header type and object type both use ObjectWeavingProduction, with the
                    // weaving document Id for both ids.
                    AllocationDTOObj.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectWeavingProduction;
                    AllocationDTOObj.AllocationObjectHeaderId = WeavingProductionPocoObj.Id;
                    AllocationDTOObj.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectWeavingProduction;
                    AllocationDTOObj.AllocationObjectId = WeavingProductionPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                    AllocationDTOObj.AllotedBizTransactionTypeId = WeavingProductionDTOObj.AllotedBizTransactionTypeId;
                    AllocationDTOObj.AllotedHeaderTypeId = WeavingProductionDTOObj.AllotedHeaderTypeId;
                    AllocationDTOObj.AllocationAllotedHeaderId = WeavingProductionDTOObj.AllotedHeaderObjectId;
                    AllocationDTOObj.AllotedObjectTypeId = WeavingProductionDTOObj.AllotedObjectTypeId;
                    AllocationDTOObj.AllocationAllotedObjectId = WeavingProductionDTOObj.AllotedObjectId;

                    // The AllocatedBy row takes the meters from the DTO, while the status row
                    // takes them from the POCO.
                    AllocationDTOObj.AllocationQuantity = WeavingProductionDTOObj.WeavingProductionTotalCalculatedMeters;
                    // This is the same five-field check as for warping and sizing.
                    if (WeavingProductionDTOObj.AllotedBizTransactionTypeId != -1 && WeavingProductionDTOObj.AllotedHeaderTypeId != -1 && WeavingProductionDTOObj.AllotedHeaderObjectId != -1 && WeavingProductionDTOObj.AllotedObjectTypeId != -1 && WeavingProductionDTOObj.AllotedObjectId != -1)
                    {
                        AllocationDTOList.Add(AllocationDTOObj);
                    }

                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = WeavingProductionPocoObj.BizTransactionType.Id;
                    AllocationDTOObj.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectWeavingProduction;
                    AllocationDTOObj.AllocationObjectHeaderId = WeavingProductionPocoObj.Id;
                    AllocationDTOObj.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectWeavingProduction;
                    AllocationDTOObj.AllocationObjectId = WeavingProductionPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                    AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                    AllocationDTOObj.AllotedHeaderTypeId = -1;
                    AllocationDTOObj.AllocationAllotedHeaderId = -1;
                    AllocationDTOObj.AllotedObjectTypeId = -1;
                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                    // TotalCalculatedMeters is read from the POCO and posted as a positive value.
                    AllocationDTOObj.AllocationQuantity = WeavingProductionPocoObj.TotalCalculatedMeters;
                    AllocationDTOList.Add(AllocationDTOObj);
                    #endregion
                }
                else if (EntityId == -1399999508)
                {
                    #region ObjectCRMCall
                    // The CRM call entity is matched by a literal id, which also serves as its
                    // header and object type. The POCO supplies the Id and transaction type, and
                    // the DTO supplies the link and the amount.
                    Evrenia.CRMDAL.DTO.Call.CallDTO CallDTOObj = new Evrenia.CRMDAL.DTO.Call.CallDTO();
                    CallDTOObj = CommonFunctionFrameDAL.ConvertObjecttoAny<Evrenia.CRMDAL.DTO.Call.CallDTO>(DTO);
                    Evrenia.CRMDAL.Poco.Call CallPocoObj = new Evrenia.CRMDAL.Poco.Call();
                    CallPocoObj = CommonFunctionFrameDAL.ConvertObjecttoAny<Evrenia.CRMDAL.Poco.Call>(POCO);
                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = CallPocoObj.BIZTransactionType.Id;
                    AllocationDTOObj.ObjectHeaderTypeId = -1399999508;
                    AllocationDTOObj.AllocationObjectHeaderId = CallPocoObj.Id;
                    AllocationDTOObj.ObjectTypeId = -1399999508;
                    AllocationDTOObj.AllocationObjectId = CallPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.AllocatedBy;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                    AllocationDTOObj.AllotedBizTransactionTypeId = CallDTOObj.AllotedBizTransactionTypeId;
                    AllocationDTOObj.AllotedHeaderTypeId = CallDTOObj.AllotedHeaderTypeId;
                    AllocationDTOObj.AllocationAllotedHeaderId = CallDTOObj.AllotedHeaderObjectId;
                    AllocationDTOObj.AllotedObjectTypeId = CallDTOObj.AllotedObjectTypeId;
                    AllocationDTOObj.AllocationAllotedObjectId = CallDTOObj.AllotedObjectId;

                    // The quantity is the call's total amount, copied as a positive value.
                    AllocationDTOObj.AllocationQuantity = CallDTOObj.CallTotalAmount;
                    // The link row is kept only when all five allotted fields are set.
                    if (CallDTOObj.AllotedBizTransactionTypeId != -1 && CallDTOObj.AllotedHeaderTypeId != -1 && CallDTOObj.AllotedHeaderObjectId != -1 && CallDTOObj.AllotedObjectTypeId != -1 && CallDTOObj.AllotedObjectId != -1)
                    {
                        AllocationDTOList.Add(AllocationDTOObj);
                    }
                    // The status row is always added, with the same CallTotalAmount.
                    AllocationDTOObj = new AllocationDTO();
                    AllocationDTOObj.BizTransactionTypeId = CallPocoObj.BIZTransactionType.Id;
                    AllocationDTOObj.ObjectHeaderTypeId = -1399999508;
                    AllocationDTOObj.AllocationObjectHeaderId = CallPocoObj.Id;
                    AllocationDTOObj.ObjectTypeId = -1399999508;
                    AllocationDTOObj.AllocationObjectId = CallPocoObj.Id;

                    AllocationDTOObj.AllocationType = (int)AllocationTypeEnum.Status;
                    AllocationDTOObj.AllocationNature = (int)AllocationNatureEnum.Forward;

                    AllocationDTOObj.AllotedBizTransactionTypeId = -1;
                    AllocationDTOObj.AllotedHeaderTypeId = -1;
                    AllocationDTOObj.AllocationAllotedHeaderId = -1;
                    AllocationDTOObj.AllotedObjectTypeId = -1;
                    AllocationDTOObj.AllocationAllotedObjectId = -1;

                    AllocationDTOObj.AllocationQuantity = CallDTOObj.CallTotalAmount;
                    AllocationDTOList.Add(AllocationDTOObj);
                    #endregion
                }

                // This is the only save call for every branch. The MMHead branch has already run
                // its direct UPDATE statements on TALLOCATION before this point, so those updates
                // are not part of this save.
                AllocationBLL.AllocationSave(AllocationDTOList, LoginDTO, AllocTag, GenericDal, 0);
                #endregion "V12.0.0- Modification End "Allocation to all modules"
                // This is reached only after the save call returns without throwing.
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown to the caller, so a false return never happens. Updates
                // already run in the MMHead branch are not undone here.
                throw ex;
            }
            finally
            {
                // This only drops the local references. Nothing is disposed.
                AllocationBLL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
