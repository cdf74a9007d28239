/*
 * Turns one saved business document into a list of allocation records and saves them all with a
 * single call to AllocationBLL.AllocationSave. EntityId picks exactly one branch, which converts
 * the incoming object to its concrete DTO and appends records to one shared list; AllocTag,
 * LoginDTO and GenericDal go through to that save unchanged. Records with AllocationType 0 carry
 * the document's own quantity and set every alloted field to -1. Records with AllocationType 1
 * point at another transaction through the alloted type, header and object ids, and in many
 * branches carry the quantity negated. The material-movement branch also reads its transaction
 * type and class, and runs select and update queries on tallocation through GenericDal before the
 * list is saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.FrameworkDAL.DTO.BIZTransactionClass;
using TalraVia.DTO.Allocation;
using TalraVia.DTO.AllocationAdjust;
using TalraVia.DTO.Indent;
using TalraVia.DTO.JobCard;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.ProcessGroup;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.DTO.Production;
using TalraVia.DTO.ProductionPlan;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.WeavingProduction;

namespace Evrenia.MMBLL.Allocation
{
    public partial class AllocationLib : IAllocationLib
    {
        /// <summary>
        /// Returns true whenever the list is built and handed to the save, and every failure
        /// surfaces as an exception instead of false. DTO is the document itself and is
        /// reinterpreted by each branch. EntityId is compared against EntityConstant values and two
        /// literal ids to choose that branch. AllocTag is only passed on. An EntityId that matches
        /// no branch still reaches the final save, with an empty list.
        /// </summary>
        public bool AllocationSave<T>(T DTO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Both helpers are created fresh on every call. frameCommFunDal is used only to
            // convert the generic DTO into the branch's concrete type, and allocationBll only for
            // the final save. The finally block drops both references whether the call succeeds or
            // throws.
            ICommonFunctionFrameDAL frameCommFunDal = new CommonFunctionFrameDAL();
            IAllocationBLL allocationBll = new AllocationBLL();
            try
            {
                // Shared by all branches: records are appended in the order they are built, and
                // that order is the order handed to the save. The single allocationDTO variable is
                // given a new instance before each record is filled. This matters because the list
                // holds references, so filling without that fresh instance would overwrite a
                // record already added.
                List<AllocationDTO> AllocationDTOList = new List<AllocationDTO>();
                AllocationDTO allocationDTO = new AllocationDTO();
                // The indent branch runs in three stages. It first builds an optional per-process
                // quantity table, then adds records for every detail and material, and last adds
                // records that depend on the first detail and its first material. Every record it
                // makes uses header type -1899997569 with the indent's own id as header id.
                if (EntityId == EntityConstant.ObjectIndent)
                {
                    IndentDTO indentDTO = new IndentDTO();
                    // Every later read in this branch goes through the converted indentDTO; the
                    // instance created just before is replaced here.
                    indentDTO = frameCommFunDal.ConvertObjecttoAny<IndentDTO>(DTO);
                    // Collects one row per indent detail and process, holding the summed material
                    // quantity for that process. DetailId is written to each row, but the loop
                    // that turns rows into records reads only ProcessId and Qty. The table exists
                    // only for the length of this call.
                    DataTable dt = new DataTable("AllocTableForNewProcessWise");
                    dt.Columns.Add("DetailId", Type.GetType("System.Int32"));
                    dt.Columns.Add("ProcessId", Type.GetType("System.Int32"));
                    dt.Columns.Add("Qty", Type.GetType("System.Double"));

                    // The table is filled only when IndentNature is not 2 and the transaction
                    // class is not -1499999984. In either skipped case dt stays empty, so the
                    // process-wise loop further down adds nothing even when the first detail has
                    // materials.
                    if (!(indentDTO.IndentNature == 2 || indentDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999984))
                    {
                        for (int i = 0; i < indentDTO.IndentDetailArray.Count; i++)
                        {
                            // The break ends the whole detail scan, not just this detail, at the
                            // first detail whose ProcessGroupId is not -1. With ProcessGroupId
                            // values -1, 5, -1, only the first detail yields table rows and the
                            // third is never looked at. Both still get their own records in the
                            // loop that follows.
                            if (indentDTO.IndentDetailArray[i].ProcessGroupId != -1)
                            {
                                break;
                            }

                            // find if there are more than one process id for an indent detail
                            int pid1 = -1, pid2 = -1;
                            // pqty1 and pqty2 sum the final quantities of the materials on pid1
                            // and pid2; both start at 0 and stay there when no material matches.
                            double pqty1 = 0, pqty2 = 0;
                            // The first pass only picks ids. pid1 takes the process of the first
                            // type-of-data 0 material, pid2 the first different process after it,
                            // and any further distinct process is ignored. For materials on
                            // processes 7, 7, 9, 4 this gives pid1 = 7 and pid2 = 9, and process 4
                            // never gets a row.
                            for (int k = 0; k < indentDTO.IndentDetailArray[i].IndentMaterialArray.Count; k++)
                            {
                                if (indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialTypeOfData == 0)
                                {
                                    if (pid1 == -1)
                                    {
                                        pid1 = indentDTO.IndentDetailArray[i].IndentMaterialArray[k].ProcessId;
                                    }
                                    else if (pid1 != indentDTO.IndentDetailArray[i].IndentMaterialArray[k].ProcessId && pid2 == -1)
                                    {
                                        pid2 = indentDTO.IndentDetailArray[i].IndentMaterialArray[k].ProcessId;
                                    }
                                }
                            }
                            // The second pass adds each type-of-data 0 material's final quantity
                            // into whichever of the two ids it matches. With materials (process 7,
                            // qty 10), (9, 3) and (7, 5), pqty1 becomes 15 and pqty2 becomes 3.
                            // Materials on a third process, or with another type of data, add
                            // nothing.
                            for (int k = 0; k < indentDTO.IndentDetailArray[i].IndentMaterialArray.Count; k++)
                            {
                                if (indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialTypeOfData == 0)
                                {
                                    if (pid1 == indentDTO.IndentDetailArray[i].IndentMaterialArray[k].ProcessId)
                                    {
                                        pqty1 += indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialFinalQuantity;
                                    }
                                    else if (pid2 == indentDTO.IndentDetailArray[i].IndentMaterialArray[k].ProcessId)
                                    {
                                        pqty2 += indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialFinalQuantity;
                                    }
                                }
                            }
                            // A row is written only for a process that was found and whose total
                            // is above zero, so a process whose materials sum to 0 or less leaves
                            // no row. When pid2 was never set, a material on process -1 can still
                            // add to pqty2, but the pid2 check keeps that sum out of the table.
                            if (pid1 != -1 && pqty1 > 0)
                            {
                                // At most two rows per detail, pid1's first, which is the order
                                // the process-wise records are later built in.
                                dt.Rows.Add(new object[] { indentDTO.IndentDetailArray[i].IndentDetailId, pid1, pqty1 });
                            }
                            if (pid2 != -1 && pqty2 > 0)
                            {
                                dt.Rows.Add(new object[] { indentDTO.IndentDetailArray[i].IndentDetailId, pid2, pqty2 });
                            }
                        }
                    }
                    // This loop covers every detail, whatever the break in the table scan did. It
                    // adds detail-level pairs for some transaction classes and material-level
                    // pairs for some materials.
                    for (int i = 0; i < indentDTO.IndentDetailArray.Count; i++)
                    {
                        // By De Morgan the test is true exactly when the class is -1499999995,
                        // -1499999984 or -1499999993. For a class of -1499999990 both inequalities
                        // hold, so the negated part is false and the last comparison fails too,
                        // and the detail gets no detail-level pair.
                        if (!(indentDTO.BizTransactionTypeBIZTransactionTypeClassId != -1499999995 && indentDTO.BizTransactionTypeBIZTransactionTypeClassId != -1499999984) ||
                            indentDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999993)
                        {
                            // Builds two records for the detail that differ only in
                            // AllocationNature, 0 on the first pass and 1 on the second. j takes
                            // no other value, so the else-if always sets 1 on the second record.
                            for (int j = 0; j < 2; j++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                // In this branch the header type is always -1899997569 with the
                                // indent id. Object type -1899997529 goes with a detail id and
                                // -1899997494 with a material id.
                                allocationDTO.ObjectHeaderTypeId = -1899997569;
                                allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                allocationDTO.ObjectTypeId = -1899997529;
                                allocationDTO.AllocationObjectId = indentDTO.IndentDetailArray[i].IndentDetailId;
                                allocationDTO.AllocationType = 0;
                                if (j == 0)
                                {
                                    allocationDTO.AllocationNature = 0;
                                }
                                else if (j == 1)
                                {
                                    allocationDTO.AllocationNature = 1;
                                }
                                // A type 0 record links to nothing, so all five alloted fields are
                                // -1; the same pattern marks every unlinked record in this method.
                                allocationDTO.AllotedBizTransactionTypeId = -1;
                                allocationDTO.AllotedHeaderTypeId = -1;
                                allocationDTO.AllocationAllotedHeaderId = -1;
                                allocationDTO.AllotedObjectTypeId = -1;
                                allocationDTO.AllocationAllotedObjectId = -1;
                                // The detail-level pair carries the detail's planned quantity
                                // unchanged and positive in both natures.
                                allocationDTO.AllocationQuantity = indentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                        // Each material gives at most one pair. TypeOfData 2 always does, and
                        // TypeOfData 0 does only for class -1499999984, because one material has a
                        // single TypeOfData value. Materials of any other type add nothing here.
                        for (int k = 0; k < indentDTO.IndentDetailArray[i].IndentMaterialArray.Count; k++)
                        {
                            if (indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialTypeOfData == 2)
                            {
                                for (int j = 0; j < 2; j++)
                                {
                                    allocationDTO = new AllocationDTO();
                                    allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                    allocationDTO.ObjectHeaderTypeId = -1899997569;
                                    allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                    allocationDTO.ObjectTypeId = -1899997494;
                                    allocationDTO.AllocationObjectId = indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialId;
                                    allocationDTO.AllocationType = 0;
                                    if (j == 0)
                                    {
                                        allocationDTO.AllocationNature = 0;
                                    }
                                    else if (j == 1)
                                    {
                                        allocationDTO.AllocationNature = 1;
                                    }
                                    allocationDTO.AllotedBizTransactionTypeId = -1;
                                    allocationDTO.AllotedHeaderTypeId = -1;
                                    allocationDTO.AllocationAllotedHeaderId = -1;
                                    allocationDTO.AllotedObjectTypeId = -1;
                                    allocationDTO.AllocationAllotedObjectId = -1;
                                    // Material pairs carry the material's own final quantity, not
                                    // the planned quantity of the detail they belong to.
                                    allocationDTO.AllocationQuantity = indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialFinalQuantity;
                                    AllocationDTOList.Add(allocationDTO);
                                }
                            }
                            // For class -1499999984 the table stage was skipped, so type-of-data 0
                            // materials get individual material-level pairs here instead of being
                            // summed by process.
                            if ((indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialTypeOfData == 0) && (indentDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999984))
                            {
                                for (int j = 0; j < 2; j++)
                                {
                                    allocationDTO = new AllocationDTO();
                                    allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                    allocationDTO.ObjectHeaderTypeId = -1899997569;
                                    allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                    allocationDTO.ObjectTypeId = -1899997494;
                                    allocationDTO.AllocationObjectId = indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialId;
                                    allocationDTO.AllocationType = 0;
                                    if (j == 0)
                                    {
                                        allocationDTO.AllocationNature = 0;
                                    }
                                    else if (j == 1)
                                    {
                                        allocationDTO.AllocationNature = 1;
                                    }
                                    allocationDTO.AllotedBizTransactionTypeId = -1;
                                    allocationDTO.AllotedHeaderTypeId = -1;
                                    allocationDTO.AllocationAllotedHeaderId = -1;
                                    allocationDTO.AllotedObjectTypeId = -1;
                                    allocationDTO.AllocationAllotedObjectId = -1;
                                    allocationDTO.AllocationQuantity = indentDTO.IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialFinalQuantity;
                                    AllocationDTOList.Add(allocationDTO);
                                }
                            }
                        }
                    }
                    // Every read of IndentDetailArray[0] and of its IndentMaterialArray[0] below
                    // depends on these two checks. If the first detail has no materials, the whole
                    // stage is skipped, including any process rows that later details put into dt.
                    if (indentDTO.IndentDetailArray.Count > 0)
                    {
                        if (indentDTO.IndentDetailArray[0].IndentMaterialArray.Count > 0)
                        {
                            // Each table row becomes a header-level record whose ProcessId says
                            // which process the quantity belongs to. Two details on the same
                            // process give two separate records, because the table holds one row
                            // per detail and process.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899997569;
                                allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                // ObjectTypeId and AllocationObjectId of -1 leave the record tied
                                // to no detail or material; only the header and the process
                                // identify it.
                                allocationDTO.ObjectTypeId = -1;
                                allocationDTO.AllocationObjectId = -1;
                                allocationDTO.AllocationType = 0;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = -1;
                                allocationDTO.AllotedHeaderTypeId = -1;
                                allocationDTO.AllocationAllotedHeaderId = -1;
                                allocationDTO.AllotedObjectTypeId = -1;
                                allocationDTO.AllocationAllotedObjectId = -1;
                                allocationDTO.ProcessId = Convert.ToInt32(dt.Rows[i]["ProcessId"]);
                                allocationDTO.AllocationQuantity = Convert.ToDouble(dt.Rows[i]["Qty"]);
                                AllocationDTOList.Add(allocationDTO);

                                // The link test reads the first material of the first detail, so
                                // it gives the same answer for every table row: either every row
                                // gets a linked counterpart or none does. The alloted transaction
                                // type, header id and header type must all be other than -1, and
                                // AllotedObjectId is not part of the test.
                                if (indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionTypeId != -1 && indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId != -1 && indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderTypeId != -1)
                                {
                                    allocationDTO = new AllocationDTO();
                                    allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                    allocationDTO.ObjectHeaderTypeId = -1899997569;
                                    allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                    allocationDTO.ObjectTypeId = -1;
                                    allocationDTO.AllocationObjectId = -1;
                                    // The linked counterpart copies the alloted transaction type,
                                    // header type and header id from that first material, leaves
                                    // the alloted object fields at -1, and keeps the same process
                                    // as the plain record it follows.
                                    allocationDTO.AllocationType = 1;
                                    allocationDTO.AllocationNature = 0;
                                    allocationDTO.AllotedBizTransactionTypeId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionTypeId;
                                    allocationDTO.AllotedHeaderTypeId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderTypeId;
                                    allocationDTO.AllocationAllotedHeaderId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId;
                                    allocationDTO.AllotedObjectTypeId = -1;
                                    allocationDTO.AllocationAllotedObjectId = -1;
                                    allocationDTO.ProcessId = Convert.ToInt32(dt.Rows[i]["ProcessId"]);
                                    // q - 2q is just -q, so a row quantity of 12.5 is saved as
                                    // -12.5 on the linked record while the plain record above
                                    // keeps 12.5. The same pattern negates quantities throughout
                                    // this method.
                                    allocationDTO.AllocationQuantity = Convert.ToDouble(dt.Rows[i]["Qty"]) - (2 * Convert.ToDouble(dt.Rows[i]["Qty"]));
                                    AllocationDTOList.Add(allocationDTO);
                                }
                            }
                            // Adds one detail-level record for the first detail only, with
                            // ProcessId -1 and that detail's planned quantity. Further details get
                            // nothing from this check.
                            if (indentDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999997)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899997569;
                                allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                allocationDTO.ObjectTypeId = -1899997529;
                                allocationDTO.AllocationObjectId = indentDTO.IndentDetailArray[0].IndentDetailId;
                                allocationDTO.AllocationType = 0;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = -1;
                                allocationDTO.AllotedHeaderTypeId = -1;
                                allocationDTO.AllocationAllotedHeaderId = -1;
                                allocationDTO.AllotedObjectTypeId = -1;
                                allocationDTO.AllocationAllotedObjectId = -1;
                                allocationDTO.ProcessId = -1;
                                allocationDTO.AllocationQuantity = indentDTO.IndentDetailArray[0].IndentDetailPlannedQuantity;
                                AllocationDTOList.Add(allocationDTO);
                            }
                            // Linked counterpart chosen by the first material's alloted class. Its
                            // alloted header and object types are fixed to the constants this
                            // branch uses for its own header and detail, and the alloted ids come
                            // from the first material rather than from each detail.
                            if (indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionClassId == -1499999997)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899997569;
                                allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                allocationDTO.ObjectTypeId = -1899997529;
                                allocationDTO.AllocationObjectId = indentDTO.IndentDetailArray[0].IndentDetailId;
                                allocationDTO.AllocationType = 1;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionTypeId;
                                allocationDTO.AllotedHeaderTypeId = -1899997569;
                                allocationDTO.AllocationAllotedHeaderId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId;
                                allocationDTO.AllotedObjectTypeId = -1899997529;
                                allocationDTO.AllocationAllotedObjectId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedObjectId;
                                allocationDTO.ProcessId = -1;
                                // The first detail's planned quantity negated: 30 becomes -30.
                                allocationDTO.AllocationQuantity = indentDTO.IndentDetailArray[0].IndentDetailPlannedQuantity - (2 * indentDTO.IndentDetailArray[0].IndentDetailPlannedQuantity);
                                AllocationDTOList.Add(allocationDTO);
                            }
                            // For these two classes the detail-level record carries the indent
                            // header's ProcessId instead of -1, together with the first detail's
                            // planned quantity.
                            if (indentDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999916 || indentDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999908)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899997569;
                                allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                allocationDTO.ObjectTypeId = -1899997529;
                                allocationDTO.AllocationObjectId = indentDTO.IndentDetailArray[0].IndentDetailId;
                                allocationDTO.AllocationType = 0;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = -1;
                                allocationDTO.AllotedHeaderTypeId = -1;
                                allocationDTO.AllocationAllotedHeaderId = -1;
                                allocationDTO.AllotedObjectTypeId = -1;
                                allocationDTO.AllocationAllotedObjectId = -1;
                                allocationDTO.ProcessId = indentDTO.ProcessId;
                                allocationDTO.AllocationQuantity = indentDTO.IndentDetailArray[0].IndentDetailPlannedQuantity;
                                AllocationDTOList.Add(allocationDTO);
                            }
                            // Unlike the material pairs above, this loop gives each material of
                            // the first detail a single record of nature 0, tagged with the
                            // material's own ProcessId and final quantity. Materials of later
                            // details are not covered.
                            if (indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionClassId == -1399999916 ||
                                indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionClassId == -1399999908)
                            {
                                for (int k = 0; k < indentDTO.IndentDetailArray[0].IndentMaterialArray.Count; k++)
                                {
                                    allocationDTO = new AllocationDTO();
                                    allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                    allocationDTO.ObjectHeaderTypeId = -1899997569;
                                    allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                    allocationDTO.ObjectTypeId = -1899997494;
                                    allocationDTO.AllocationObjectId = indentDTO.IndentDetailArray[0].IndentMaterialArray[k].IndentMaterialId;
                                    allocationDTO.AllocationType = 0;
                                    allocationDTO.AllocationNature = 0;
                                    allocationDTO.AllotedBizTransactionTypeId = -1;
                                    allocationDTO.AllotedHeaderTypeId = -1;
                                    allocationDTO.AllocationAllotedHeaderId = -1;
                                    allocationDTO.AllotedObjectTypeId = -1;
                                    allocationDTO.AllocationAllotedObjectId = -1;
                                    allocationDTO.ProcessId = indentDTO.IndentDetailArray[0].IndentMaterialArray[k].ProcessId;
                                    allocationDTO.AllocationQuantity = indentDTO.IndentDetailArray[0].IndentMaterialArray[k].IndentMaterialFinalQuantity;
                                    AllocationDTOList.Add(allocationDTO);
                                }
                            }
                            // Sums the planned quantities of every detail into one header-level
                            // link whose object is the indent itself. With details planning 100
                            // and 40, totqty is 140 and the record carries -140.
                            if (indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionClassId == -1499999998)
                            {
                                Double totqty = 0;
                                for (int k = 0; k < indentDTO.IndentDetailArray.Count; k++)
                                {
                                    totqty += indentDTO.IndentDetailArray[k].IndentDetailPlannedQuantity;
                                }
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899997569;
                                allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                // Header type and object type are both -1899997569 and both ids
                                // are the indent id, so this link is about the whole indent rather
                                // than a detail.
                                allocationDTO.ObjectTypeId = -1899997569;
                                allocationDTO.AllocationObjectId = indentDTO.IndentId;
                                allocationDTO.AllocationType = 1;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedBizTransactionTypeId;
                                // Both alloted type fields use -1899997663, the value the process
                                // group branch uses as header and object type of its own
                                // group-level record. Both alloted ids come from the first
                                // material's AllotedHeaderObjectId.
                                allocationDTO.AllotedHeaderTypeId = -1899997663;
                                allocationDTO.AllocationAllotedHeaderId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId;
                                allocationDTO.AllotedObjectTypeId = -1899997663;
                                allocationDTO.AllocationAllotedObjectId = indentDTO.IndentDetailArray[0].IndentMaterialArray[0].AllotedHeaderObjectId;
                                allocationDTO.ProcessId = -1;
                                allocationDTO.AllocationQuantity = totqty - (2 * totqty);
                                AllocationDTOList.Add(allocationDTO);
                            }
                            // The class is read from the first detail, but the loop covers every
                            // detail. A detail without materials is skipped, and a built record is
                            // kept only when its alloted type, header and object ids are all other
                            // than -1. AllocationNature comes from the detail's
                            // AllotedForProcessOrDespatch instead of a fixed 0.
                            if (indentDTO.IndentDetailArray[0].AllotedBizTransactionClassId == -1500000000)
                            {
                                for (int k = 0; k < indentDTO.IndentDetailArray.Count; k++)
                                {
                                    if (indentDTO.IndentDetailArray[k].IndentMaterialArray.Count > 0)
                                    {
                                        allocationDTO = new AllocationDTO();
                                        allocationDTO.BizTransactionTypeId = indentDTO.BizTransactionTypeId;
                                        allocationDTO.ObjectHeaderTypeId = -1899997569;
                                        allocationDTO.AllocationObjectHeaderId = indentDTO.IndentId;
                                        allocationDTO.ObjectTypeId = -1899997529;
                                        allocationDTO.AllocationObjectId = indentDTO.IndentDetailArray[k].IndentDetailId;
                                        allocationDTO.AllocationType = 1;
                                        allocationDTO.AllocationNature = indentDTO.IndentDetailArray[k].AllotedForProcessOrDespatch;
                                        allocationDTO.AllotedBizTransactionTypeId = indentDTO.IndentDetailArray[k].AllotedBizTransactionTypeId;
                                        // These fixed alloted header and object types are the same
                                        // pair the material-movement branch's tallocation query
                                        // filters on when it looks up linked rows.
                                        allocationDTO.AllotedHeaderTypeId = -1899997952;
                                        allocationDTO.AllocationAllotedHeaderId = indentDTO.IndentDetailArray[k].AllotedHeaderObjectId;
                                        allocationDTO.AllotedObjectTypeId = -1899997854;
                                        allocationDTO.AllocationAllotedObjectId = indentDTO.IndentDetailArray[k].AllotedObjectId;
                                        allocationDTO.ProcessId = -1;
                                        // A detail planning 60 is stored as -60.
                                        allocationDTO.AllocationQuantity = indentDTO.IndentDetailArray[k].IndentDetailPlannedQuantity - (2 * indentDTO.IndentDetailArray[k].IndentDetailPlannedQuantity);
                                        if (indentDTO.IndentDetailArray[k].AllotedBizTransactionTypeId != -1 && indentDTO.IndentDetailArray[k].AllotedHeaderObjectId != -1 && indentDTO.IndentDetailArray[k].AllotedObjectId != -1)
                                        {
                                            AllocationDTOList.Add(allocationDTO);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectProcessGroup)
                {
                    // The process group branch adds one negated linked record per detail, each
                    // pointing at that detail's own alloted target, followed by one group-level
                    // plain record with the group total.
                    ProcessGroupDTO processGroupDTO = new ProcessGroupDTO();
                    processGroupDTO = frameCommFunDal.ConvertObjecttoAny<ProcessGroupDTO>(DTO);
                    for (int i = 0; i < processGroupDTO.ProcessGroupDetailArray.Count; i++)
                    {
                        allocationDTO = new AllocationDTO();
                        allocationDTO.BizTransactionTypeId = processGroupDTO.BizTransactionTypeId;
                        // Header type -1899997663 goes with the group id; detail records use
                        // object type -1899997633 with the detail id.
                        allocationDTO.ObjectHeaderTypeId = -1899997663;
                        allocationDTO.AllocationObjectHeaderId = processGroupDTO.ProcessGroupId;
                        allocationDTO.ObjectTypeId = -1899997633;
                        allocationDTO.AllocationObjectId = processGroupDTO.ProcessGroupDetailArray[i].ProcessGroupDetailId;
                        // The alloted ids are not checked here, so every detail gets its linked
                        // record even when some alloted field is -1.
                        allocationDTO.AllocationType = 1;
                        allocationDTO.AllocationNature = 0;
                        allocationDTO.AllotedBizTransactionTypeId = processGroupDTO.ProcessGroupDetailArray[i].AllotedBizTransactionTypeId;
                        allocationDTO.AllotedHeaderTypeId = processGroupDTO.ProcessGroupDetailArray[i].AllotedHeaderTypeId;
                        allocationDTO.AllocationAllotedHeaderId = processGroupDTO.ProcessGroupDetailArray[i].AllotedHeaderObjectId;
                        allocationDTO.AllotedObjectTypeId = processGroupDTO.ProcessGroupDetailArray[i].AllotedObjectTypeId;
                        allocationDTO.AllocationAllotedObjectId = processGroupDTO.ProcessGroupDetailArray[i].AllotedObjectId;
                        // An output quantity of 25 is stored as -25.
                        allocationDTO.AllocationQuantity = processGroupDTO.ProcessGroupDetailArray[i].ProcessGroupDetailProcessOutputQuantity - (2 * processGroupDTO.ProcessGroupDetailArray[i].ProcessGroupDetailProcessOutputQuantity);
                        AllocationDTOList.Add(allocationDTO);
                    }
                    // The group-level record takes ProcessGroupTotalGroupOutputQuantity as given.
                    // It is not summed from the details here, so nothing in this method ties it to
                    // the detail quantities.
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = processGroupDTO.BizTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = -1899997663;
                    allocationDTO.AllocationObjectHeaderId = processGroupDTO.ProcessGroupId;
                    allocationDTO.ObjectTypeId = -1899997663;
                    // Object type and object id repeat the header's, so the record stands for the
                    // whole group.
                    allocationDTO.AllocationObjectId = processGroupDTO.ProcessGroupId;
                    allocationDTO.AllocationType = 0;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = -1;
                    allocationDTO.AllotedHeaderTypeId = -1;
                    allocationDTO.AllocationAllotedHeaderId = -1;
                    allocationDTO.AllotedObjectTypeId = -1;
                    allocationDTO.AllocationAllotedObjectId = -1;
                    allocationDTO.AllocationQuantity = processGroupDTO.ProcessGroupTotalGroupOutputQuantity;
                    AllocationDTOList.Add(allocationDTO);
                }
                else if (EntityId == EntityConstant.ObjectProductionPlan)
                {
                    // For a production plan, the first detail's alloted class chooses how linked
                    // records are made, and every detail then gets a plain record with its batch
                    // total.
                    ProductionPlanDTO productionPlanDTO = new ProductionPlanDTO();
                    productionPlanDTO = frameCommFunDal.ConvertObjecttoAny<ProductionPlanDTO>(DTO);
                    if (productionPlanDTO.ProductionPlanDetailArray.Count > 0)
                    {
                        // Class -1499999995 gives one negated linked record per detail, each with
                        // that detail's own alloted ids.
                        if (productionPlanDTO.ProductionPlanDetailArray[0].AllotedBizTransactionClassId == -1499999995)
                        {
                            for (int i = 0; i < productionPlanDTO.ProductionPlanDetailArray.Count; i++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = productionPlanDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899996830;
                                allocationDTO.AllocationObjectHeaderId = productionPlanDTO.ProductionPlanId;
                                allocationDTO.ObjectTypeId = -1899996810;
                                allocationDTO.AllocationObjectId = productionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanDetailId;
                                allocationDTO.AllocationType = 1;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedBizTransactionTypeId;
                                allocationDTO.AllotedHeaderTypeId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedHeaderTypeId;
                                allocationDTO.AllocationAllotedHeaderId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedHeaderObjectId;
                                allocationDTO.AllotedObjectTypeId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedObjectTypeId;
                                allocationDTO.AllocationAllotedObjectId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedObjectId;
                                allocationDTO.AllocationQuantity = productionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanDetailBatchTotalQuantity - (2 * productionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanDetailBatchTotalQuantity);
                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                        else if (productionPlanDTO.ProductionPlanDetailArray[0].AllotedBizTransactionClassId == -1499999996)
                        {
                            // Class -1499999996 gives a single plan-level link with the plan's
                            // total batch quantity, using the first detail's alloted ids for the
                            // whole plan. A total batch of 500 is stored as -500.
                            allocationDTO = new AllocationDTO();
                            allocationDTO.BizTransactionTypeId = productionPlanDTO.BizTransactionTypeId;
                            allocationDTO.ObjectHeaderTypeId = -1899996830;
                            allocationDTO.AllocationObjectHeaderId = productionPlanDTO.ProductionPlanId;
                            allocationDTO.ObjectTypeId = -1899996830;
                            allocationDTO.AllocationObjectId = productionPlanDTO.ProductionPlanId;
                            allocationDTO.AllocationType = 1;
                            allocationDTO.AllocationNature = 0;
                            allocationDTO.AllotedBizTransactionTypeId = productionPlanDTO.ProductionPlanDetailArray[0].AllotedBizTransactionTypeId;
                            allocationDTO.AllotedHeaderTypeId = productionPlanDTO.ProductionPlanDetailArray[0].AllotedHeaderTypeId;
                            allocationDTO.AllocationAllotedHeaderId = productionPlanDTO.ProductionPlanDetailArray[0].AllotedHeaderObjectId;
                            allocationDTO.AllotedObjectTypeId = productionPlanDTO.ProductionPlanDetailArray[0].AllotedObjectTypeId;
                            allocationDTO.AllocationAllotedObjectId = productionPlanDTO.ProductionPlanDetailArray[0].AllotedObjectId;
                            allocationDTO.AllocationQuantity = productionPlanDTO.ProductionPlanTotalBatchQuantity - (2 * productionPlanDTO.ProductionPlanTotalBatchQuantity);
                            AllocationDTOList.Add(allocationDTO);
                        }
                        else if (productionPlanDTO.ProductionPlanDetailArray[0].AllotedBizTransactionClassId == -1399999931)
                        {
                            // Class -1399999931 builds the same per-detail records as the
                            // -1499999995 case, and multiplying by -1 gives the same result as q -
                            // 2q. Any other class adds no linked record.
                            for (int i = 0; i < productionPlanDTO.ProductionPlanDetailArray.Count; i++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = productionPlanDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899996830;
                                allocationDTO.AllocationObjectHeaderId = productionPlanDTO.ProductionPlanId;
                                allocationDTO.ObjectTypeId = -1899996810;
                                allocationDTO.AllocationObjectId = productionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanDetailId;
                                allocationDTO.AllocationType = 1;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedBizTransactionTypeId;
                                allocationDTO.AllotedHeaderTypeId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedHeaderTypeId;
                                allocationDTO.AllocationAllotedHeaderId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedHeaderObjectId;
                                allocationDTO.AllotedObjectTypeId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedObjectTypeId;
                                allocationDTO.AllocationAllotedObjectId = productionPlanDTO.ProductionPlanDetailArray[i].AllotedObjectId;
                                allocationDTO.AllocationQuantity = productionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanDetailBatchTotalQuantity * (-1);
                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                    }
                    // Runs for every plan whatever the class, giving each detail a plain record
                    // with its positive batch total; with no details it adds nothing.
                    for (int i = 0; i < productionPlanDTO.ProductionPlanDetailArray.Count; i++)
                    {
                        allocationDTO = new AllocationDTO();
                        allocationDTO.BizTransactionTypeId = productionPlanDTO.BizTransactionTypeId;
                        allocationDTO.ObjectHeaderTypeId = -1899996830;
                        allocationDTO.AllocationObjectHeaderId = productionPlanDTO.ProductionPlanId;
                        allocationDTO.ObjectTypeId = -1899996810;
                        allocationDTO.AllocationObjectId = productionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanDetailId;
                        allocationDTO.AllocationType = 0;
                        allocationDTO.AllocationNature = 0;
                        allocationDTO.AllotedBizTransactionTypeId = -1;
                        allocationDTO.AllotedHeaderTypeId = -1;
                        allocationDTO.AllocationAllotedHeaderId = -1;
                        allocationDTO.AllotedObjectTypeId = -1;
                        allocationDTO.AllocationAllotedObjectId = -1;
                        allocationDTO.AllocationQuantity = productionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanDetailBatchTotalQuantity;
                        AllocationDTOList.Add(allocationDTO);
                    }
                }
                else if (EntityId == EntityConstant.ObjectJobCard)
                {
                    // A job card of class -1499999985 gets detail-level records, and one of class
                    // -1499999980 gets material-level records. Since a card has one class it gets
                    // at most one of the two kinds, and any other class adds nothing.
                    JobCardDTO jobCardDTO = new JobCardDTO();
                    jobCardDTO = frameCommFunDal.ConvertObjecttoAny<JobCardDTO>(DTO);
                    if (jobCardDTO.JobCardDetailArray.Count > 0)
                    {
                        if (jobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999985)
                        {
                            for (int i = 0; i < jobCardDTO.JobCardDetailArray.Count; i++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = jobCardDTO.BizTransactionTypeId;
                                // Header type -1899996464 goes with the card id; detail records
                                // use object type -1899996434 with the detail id.
                                allocationDTO.ObjectHeaderTypeId = -1899996464;
                                allocationDTO.AllocationObjectHeaderId = jobCardDTO.JobCardId;
                                allocationDTO.ObjectTypeId = -1899996434;
                                allocationDTO.AllocationObjectId = jobCardDTO.JobCardDetailArray[i].JobCardDetailId;
                                allocationDTO.AllocationType = 1;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = jobCardDTO.JobCardDetailArray[i].AllotedBizTransactionTypeId;
                                allocationDTO.AllotedHeaderTypeId = jobCardDTO.JobCardDetailArray[i].AllotedHeaderTypeId;
                                allocationDTO.AllocationAllotedHeaderId = jobCardDTO.JobCardDetailArray[i].AllotedHeaderObjectId;
                                allocationDTO.AllotedObjectTypeId = jobCardDTO.JobCardDetailArray[i].AllotedObjectTypeId;
                                allocationDTO.AllocationAllotedObjectId = jobCardDTO.JobCardDetailArray[i].AllotedObjectId;
                                allocationDTO.AllocationQuantity = jobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity - (2 * jobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity);

                                // The negated linked record is kept only when all five alloted
                                // fields are other than -1. Otherwise it is built and dropped, and
                                // the detail still gets its plain record in the next block.
                                if (jobCardDTO.JobCardDetailArray[i].AllotedBizTransactionTypeId != -1 && jobCardDTO.JobCardDetailArray[i].AllotedHeaderTypeId != -1 && jobCardDTO.JobCardDetailArray[i].AllotedHeaderObjectId != -1 && jobCardDTO.JobCardDetailArray[i].AllotedObjectTypeId != -1 && jobCardDTO.JobCardDetailArray[i].AllotedObjectId != -1)
                                {
                                    AllocationDTOList.Add(allocationDTO);
                                }
                            }
                        }
                    }
                    // Same condition as the block above, so for this class all linked detail
                    // records come before all plain ones in the list.
                    if ((jobCardDTO.JobCardDetailArray.Count > 0) && (jobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999985))
                    {
                        for (int i = 0; i < jobCardDTO.JobCardDetailArray.Count; i++)
                        {
                            allocationDTO = new AllocationDTO();
                            allocationDTO.BizTransactionTypeId = jobCardDTO.BizTransactionTypeId;
                            allocationDTO.ObjectHeaderTypeId = -1899996464;
                            allocationDTO.AllocationObjectHeaderId = jobCardDTO.JobCardId;
                            allocationDTO.ObjectTypeId = -1899996434;
                            allocationDTO.AllocationObjectId = jobCardDTO.JobCardDetailArray[i].JobCardDetailId;
                            allocationDTO.AllocationType = 0;
                            allocationDTO.AllocationNature = 0;
                            allocationDTO.AllotedBizTransactionTypeId = -1;
                            allocationDTO.AllotedHeaderTypeId = -1;
                            allocationDTO.AllocationAllotedHeaderId = -1;
                            allocationDTO.AllotedObjectTypeId = -1;
                            allocationDTO.AllocationAllotedObjectId = -1;
                            allocationDTO.AllocationQuantity = jobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                            AllocationDTOList.Add(allocationDTO);
                        }
                    }
                    // Material records for this class are all plain type 0 records with positive
                    // quantity, using object type -1899996410 with the material id; no linked
                    // record is made for materials. A detail with no materials adds nothing.
                    if (jobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999980)
                    {
                        for (int i = 0; i < jobCardDTO.JobCardDetailArray.Count; i++)
                        {
                            for (int j = 0; j < jobCardDTO.JobCardDetailArray[i].JobCardMaterialArray.Count; j++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = jobCardDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899996464;
                                allocationDTO.AllocationObjectHeaderId = jobCardDTO.JobCardId;
                                allocationDTO.ObjectTypeId = -1899996410;
                                allocationDTO.AllocationObjectId = jobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].JobCardMaterialId;
                                allocationDTO.AllocationType = 0;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = -1;
                                allocationDTO.AllotedHeaderTypeId = -1;
                                allocationDTO.AllocationAllotedHeaderId = -1;
                                allocationDTO.AllotedObjectTypeId = -1;
                                allocationDTO.AllocationAllotedObjectId = -1;
                                allocationDTO.AllocationQuantity = jobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].JobCardMaterialQuantity;
                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectProcessingProduction)
                {
                    // Processing production: class -1499999982 works on production items, and
                    // class -1499999977 on the materials under each item. For either class, all
                    // linked records are added before all plain ones, because the linked and plain
                    // records come from separate loops.
                    ProcessingProductionDTO processingProdDTO = new ProcessingProductionDTO();
                    processingProdDTO = frameCommFunDal.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);
                    if (processingProdDTO.ProductionItemArray.Count > 0 && processingProdDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999982)
                    {
                        for (int i = 0; i < processingProdDTO.ProductionItemArray.Count; i++)
                        {
                            allocationDTO = new AllocationDTO();
                            allocationDTO.BizTransactionTypeId = processingProdDTO.BizTransactionTypeId;
                            // Header type -1899996204 goes with the production id; item records
                            // use object type -1899996105, and material records below use
                            // -1899996100.
                            allocationDTO.ObjectHeaderTypeId = -1899996204;
                            allocationDTO.AllocationObjectHeaderId = processingProdDTO.ProcessingProductionId;
                            allocationDTO.ObjectTypeId = -1899996105;
                            allocationDTO.AllocationObjectId = processingProdDTO.ProductionItemArray[i].ProductionItemId;
                            allocationDTO.AllocationType = 1;
                            allocationDTO.AllocationNature = 0;
                            allocationDTO.AllotedBizTransactionTypeId = processingProdDTO.ProductionItemArray[i].AllotedBizTransactionTypeId;
                            allocationDTO.AllotedHeaderTypeId = processingProdDTO.ProductionItemArray[i].AllotedHeaderTypeId;
                            allocationDTO.AllocationAllotedHeaderId = processingProdDTO.ProductionItemArray[i].AllotedHeaderObjectId;
                            allocationDTO.AllotedObjectTypeId = processingProdDTO.ProductionItemArray[i].AllotedObjectTypeId;
                            allocationDTO.AllocationAllotedObjectId = processingProdDTO.ProductionItemArray[i].AllotedObjectId;
                            allocationDTO.AllocationQuantity = processingProdDTO.ProductionItemArray[i].ProductionItemOutputQuantity - (2 * processingProdDTO.ProductionItemArray[i].ProductionItemOutputQuantity);

                            // The linked item record is kept only when all five alloted fields are
                            // set. An output quantity of 8 is stored as -8.
                            if (processingProdDTO.ProductionItemArray[i].AllotedBizTransactionTypeId != -1 && processingProdDTO.ProductionItemArray[i].AllotedHeaderTypeId != -1 &&
                                processingProdDTO.ProductionItemArray[i].AllotedHeaderObjectId != -1 && processingProdDTO.ProductionItemArray[i].AllotedObjectTypeId != -1 &&
                                processingProdDTO.ProductionItemArray[i].AllotedObjectId != -1)
                            {
                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                    }

                    else if (processingProdDTO.ProductionItemArray.Count > 0 && processingProdDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999977)
                    {
                        // Material-level linked records give one record per material of each item,
                        // with the piece output quantity negated. Each is kept only when all five
                        // alloted fields are set.
                        for (int i = 0; i < processingProdDTO.ProductionItemArray.Count; i++)
                        {
                            for (int j = 0; j < processingProdDTO.ProductionItemArray[i].ProductionMaterialArray.Count; j++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = processingProdDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899996204;
                                allocationDTO.AllocationObjectHeaderId = processingProdDTO.ProcessingProductionId;
                                allocationDTO.ObjectTypeId = -1899996100;
                                allocationDTO.AllocationObjectId = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialId;
                                allocationDTO.AllocationType = 1;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedBizTransactionTypeId;
                                allocationDTO.AllotedHeaderTypeId = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedHeaderTypeId;
                                allocationDTO.AllocationAllotedHeaderId = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedHeaderObjectId;
                                allocationDTO.AllotedObjectTypeId = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedObjectTypeId;
                                allocationDTO.AllocationAllotedObjectId = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedObjectId;
                                allocationDTO.AllocationQuantity = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialPieceOutputQuantity - (2 * processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialPieceOutputQuantity);
                                if (processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedBizTransactionTypeId != -1 && processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedHeaderTypeId != -1 &&
                                   processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedHeaderObjectId != -1 && processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedObjectTypeId != -1 &&
                                   processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].AllotedObjectId != -1)
                                {
                                    AllocationDTOList.Add(allocationDTO);
                                }
                            }
                        }
                    }
                    // Plain item records carry the positive output quantity and are added for
                    // every item, whether or not its linked record was kept.
                    if (processingProdDTO.ProductionItemArray.Count > 0 && processingProdDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999982)
                    {
                        for (int i = 0; i < processingProdDTO.ProductionItemArray.Count; i++)
                        {
                            allocationDTO = new AllocationDTO();
                            allocationDTO.BizTransactionTypeId = processingProdDTO.BizTransactionTypeId;
                            allocationDTO.ObjectHeaderTypeId = -1899996204;
                            allocationDTO.AllocationObjectHeaderId = processingProdDTO.ProcessingProductionId;
                            allocationDTO.ObjectTypeId = -1899996105;
                            allocationDTO.AllocationObjectId = processingProdDTO.ProductionItemArray[i].ProductionItemId;
                            allocationDTO.AllocationType = 0;
                            allocationDTO.AllocationNature = 0;
                            allocationDTO.AllotedBizTransactionTypeId = -1;
                            allocationDTO.AllotedHeaderTypeId = -1;
                            allocationDTO.AllocationAllotedHeaderId = -1;
                            allocationDTO.AllotedObjectTypeId = -1;
                            allocationDTO.AllocationAllotedObjectId = -1;
                            allocationDTO.AllocationQuantity = processingProdDTO.ProductionItemArray[i].ProductionItemOutputQuantity;

                            AllocationDTOList.Add(allocationDTO);
                        }
                    }

                    else if (processingProdDTO.ProductionItemArray.Count > 0 && processingProdDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999977)
                    {
                        // Plain material records for class -1499999977 give one per material with
                        // its positive piece output quantity.
                        for (int i = 0; i < processingProdDTO.ProductionItemArray.Count; i++)
                        {
                            for (int j = 0; j < processingProdDTO.ProductionItemArray[i].ProductionMaterialArray.Count; j++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = processingProdDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1899996204;
                                allocationDTO.AllocationObjectHeaderId = processingProdDTO.ProcessingProductionId;
                                allocationDTO.ObjectTypeId = -1899996100;
                                allocationDTO.AllocationObjectId = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialId;
                                allocationDTO.AllocationType = 0;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = -1;
                                allocationDTO.AllotedHeaderTypeId = -1;
                                allocationDTO.AllocationAllotedHeaderId = -1;
                                allocationDTO.AllotedObjectTypeId = -1;
                                allocationDTO.AllocationAllotedObjectId = -1;
                                allocationDTO.AllocationQuantity = processingProdDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialPieceOutputQuantity;
                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectProduction)
                {
                    // Production records are all gated on class -1399999911 and come from four
                    // passes. These put linked detail records first, then linked item records,
                    // then plain detail records, then plain item records.
                    ProductionDTO productionDTO = new ProductionDTO();
                    productionDTO = frameCommFunDal.ConvertObjecttoAny<ProductionDTO>(DTO);
                    if (productionDTO.BIZTransactionTypeBIZTransactionTypeClassId == -1399999911)
                    {
                        for (int i = 0; i < productionDTO.ProductionDetailArray.Count; i++)
                        {
                            // Only details with a production quantity above zero produce records,
                            // so a detail with 0 produced gets neither a linked nor a plain
                            // record, even if it has rejected or rework quantities. Linked records
                            // in this branch keep the quantity positive.
                            if (productionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity > 0)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = productionDTO.BIZTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1399999705;
                                allocationDTO.AllocationObjectHeaderId = productionDTO.ProductionId;
                                allocationDTO.ObjectTypeId = -1399999703;
                                allocationDTO.AllocationObjectId = productionDTO.ProductionDetailArray[i].ProductionDetailId;
                                allocationDTO.AllocationType = 1;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = productionDTO.ProductionDetailArray[i].AllotedBIZTransactionTypeId;
                                allocationDTO.AllotedHeaderTypeId = productionDTO.ProductionDetailArray[i].AllotedHeaderTypeId;
                                allocationDTO.AllocationAllotedHeaderId = productionDTO.ProductionDetailArray[i].AllotedHeaderObjectId;
                                allocationDTO.AllotedObjectTypeId = productionDTO.ProductionDetailArray[i].AllotedObjectTypeId;
                                allocationDTO.AllocationAllotedObjectId = productionDTO.ProductionDetailArray[i].AllotedObjectId;
                                // Quantity and ActualQuantity both take the production quantity,
                                // and the rejected, rework and other quantities are copied
                                // unchanged.
                                allocationDTO.AllocationQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                allocationDTO.AllocationRejectedQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailRejectedQuantity;
                                allocationDTO.AllocationReworkQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailReworkQuantity;
                                allocationDTO.AllocationOtherQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailOtherQuantity;
                                allocationDTO.ActualQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                // The linked detail record is dropped unless all five alloted
                                // fields are set; the plain detail record further down does not
                                // depend on this.
                                if (productionDTO.ProductionDetailArray[i].AllotedBIZTransactionTypeId != -1 && productionDTO.ProductionDetailArray[i].AllotedHeaderTypeId != -1 &&
                                    productionDTO.ProductionDetailArray[i].AllotedHeaderObjectId != -1 && productionDTO.ProductionDetailArray[i].AllotedObjectTypeId != -1 &&
                                    productionDTO.ProductionDetailArray[i].AllotedObjectId != -1)
                                {
                                    AllocationDTOList.Add(allocationDTO);
                                }
                            }
                        }
                    }
                    if (productionDTO.BIZTransactionTypeBIZTransactionTypeClassId == -1399999911)
                    {
                        for (int i = 0; i < productionDTO.ProductionDetailArray.Count; i++)
                        {
                            for (int j = 0; j < productionDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                            {
                                // Item records depend on the item's good quantity alone. An item
                                // with good quantity 0 is skipped, and an item with a positive
                                // good quantity still gets records when its detail produced
                                // nothing, because this loop does not check the detail quantity.
                                if (productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity > 0)
                                {
                                    allocationDTO = new AllocationDTO();
                                    allocationDTO.BizTransactionTypeId = productionDTO.BIZTransactionTypeId;
                                    allocationDTO.ObjectHeaderTypeId = -1399999705;
                                    allocationDTO.AllocationObjectHeaderId = productionDTO.ProductionId;
                                    allocationDTO.ObjectTypeId = -1399999648;
                                    allocationDTO.AllocationObjectId = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsId;
                                    allocationDTO.AllocationType = 1;
                                    allocationDTO.AllocationNature = 0;
                                    allocationDTO.AllotedBizTransactionTypeId = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedBizTransactionTypeId;
                                    allocationDTO.AllotedHeaderTypeId = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedHeaderTypeId;
                                    allocationDTO.AllocationAllotedHeaderId = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedHeaderObjectId;
                                    allocationDTO.AllotedObjectTypeId = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedObjectTypeId;
                                    allocationDTO.AllocationAllotedObjectId = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedObjectId;
                                    allocationDTO.AllocationQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    allocationDTO.AllocationRejectedQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsRejectedQuantity;
                                    allocationDTO.AllocationReworkQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsReworkQuantity;
                                    allocationDTO.AllocationOtherQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsOtherQuantity;
                                    allocationDTO.ActualQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    allocationDTO.AllocationRejectedQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsRejectedQuantity;
                                    allocationDTO.AllocationReworkQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsReworkQuantity;
                                    allocationDTO.AllocationOtherQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsOtherQuantity;

                                    // Same five-field test as for details; items without a full
                                    // alloted target keep only their plain record.
                                    if (productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedBizTransactionTypeId != -1 && productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedHeaderTypeId != -1 &&
                                       productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedHeaderObjectId != -1 && productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedObjectTypeId != -1 &&
                                       productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].AllotedObjectId != -1)
                                    {
                                        AllocationDTOList.Add(allocationDTO);
                                    }
                                }
                            }
                        }
                    }
                    if (productionDTO.BIZTransactionTypeBIZTransactionTypeClassId == -1399999911)
                    {
                        for (int i = 0; i < productionDTO.ProductionDetailArray.Count; i++)
                        {
                            // The plain detail records use the same above-zero filter, so every
                            // detail that had a linked record also has a plain one.
                            if (productionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity > 0)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = productionDTO.BIZTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = -1399999705;
                                allocationDTO.AllocationObjectHeaderId = productionDTO.ProductionId;
                                allocationDTO.ObjectTypeId = -1399999703;
                                allocationDTO.AllocationObjectId = productionDTO.ProductionDetailArray[i].ProductionDetailId;
                                allocationDTO.AllocationType = 0;
                                allocationDTO.AllocationNature = 0;
                                allocationDTO.AllotedBizTransactionTypeId = -1;
                                allocationDTO.AllotedHeaderTypeId = -1;
                                allocationDTO.AllocationAllotedHeaderId = -1;
                                allocationDTO.AllotedObjectTypeId = -1;
                                allocationDTO.AllocationAllotedObjectId = -1;
                                allocationDTO.AllocationQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                allocationDTO.ActualQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                allocationDTO.AllocationQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                allocationDTO.AllocationRejectedQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailRejectedQuantity;
                                allocationDTO.AllocationReworkQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailReworkQuantity;
                                allocationDTO.AllocationOtherQuantity = productionDTO.ProductionDetailArray[i].ProductionDetailOtherQuantity;
                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                    }
                    if (productionDTO.BIZTransactionTypeBIZTransactionTypeClassId == -1399999911)
                    {
                        for (int i = 0; i < productionDTO.ProductionDetailArray.Count; i++)
                        {
                            for (int j = 0; j < productionDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                            {
                                // The plain item records use the same good-quantity filter as the
                                // linked item records above.
                                if (productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity > 0)
                                {
                                    allocationDTO = new AllocationDTO();
                                    allocationDTO.BizTransactionTypeId = productionDTO.BIZTransactionTypeId;
                                    allocationDTO.ObjectHeaderTypeId = -1399999705;
                                    allocationDTO.AllocationObjectHeaderId = productionDTO.ProductionId;
                                    allocationDTO.ObjectTypeId = -1399999648;
                                    allocationDTO.AllocationObjectId = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsId;
                                    allocationDTO.AllocationType = 0;
                                    allocationDTO.AllocationNature = 0;
                                    allocationDTO.AllotedBizTransactionTypeId = -1;
                                    allocationDTO.AllotedHeaderTypeId = -1;
                                    allocationDTO.AllocationAllotedHeaderId = -1;
                                    allocationDTO.AllotedObjectTypeId = -1;
                                    allocationDTO.AllocationAllotedObjectId = -1;
                                    allocationDTO.AllocationQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    allocationDTO.ActualQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    allocationDTO.AllocationReworkQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsReworkQuantity;
                                    allocationDTO.AllocationRejectedQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsRejectedQuantity;
                                    allocationDTO.AllocationOtherQuantity = productionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsOtherQuantity;
                                    AllocationDTOList.Add(allocationDTO);
                                }
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectMMHead)
                {
                    // The material-movement branch reads the transaction type and its class first.
                    // IsMovementType, TransferStockPostType, the class id and the module id then
                    // steer the quantities below and the tallocation work that follows.
                    MMHeadDTO mmHeadDTO = new MMHeadDTO();
                    mmHeadDTO = frameCommFunDal.ConvertObjecttoAny<MMHeadDTO>(DTO);
                    // Two reads through GenericDal: the type by the header's BizTransactionTypeId,
                    // then the class by the class id stored on that type.
                    BIZTransactionType bizTransactionType = GenericDal.Get<BIZTransactionType>(mmHeadDTO.BizTransactionTypeId, LoginDTO);
                    BIZTransactionClass bizTransactionClass = GenericDal.Get<BIZTransactionClass>(bizTransactionType.BIZTransactionTypeClassId, LoginDTO);
                    if (mmHeadDTO.MMDetailArray.Count > 0)
                    {
                        for (int i = 0; i < mmHeadDTO.MMDetailArray.Count; i++)
                        {
                            // Each detail first gets a plain pair differing only in nature. The
                            // pair carries the positive transaction actual quantity, with the
                            // free, rejected, rework and other quantities copied as they are.
                            for (int j = 0; j < 2; j++)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = mmHeadDTO.BizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                                allocationDTO.AllocationObjectHeaderId = mmHeadDTO.MMHeadId;
                                allocationDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                                allocationDTO.AllocationObjectId = mmHeadDTO.MMDetailArray[i].MMDetailId;
                                allocationDTO.AllocationType = 0;
                                if (j == 0)
                                {
                                    allocationDTO.AllocationNature = 0;
                                }
                                else if (j == 1)
                                {
                                    allocationDTO.AllocationNature = 1;
                                }
                                allocationDTO.AllotedBizTransactionTypeId = -1;
                                allocationDTO.AllotedHeaderTypeId = -1;
                                allocationDTO.AllocationAllotedHeaderId = -1;
                                allocationDTO.AllotedObjectTypeId = -1;
                                allocationDTO.AllocationAllotedObjectId = -1;
                                allocationDTO.AllocationQuantity = mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                allocationDTO.AllocationFreeQuantity = mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                allocationDTO.AllocationRejectedQuantity = mmHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                allocationDTO.AllocationReworkQuantity = mmHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                allocationDTO.AllocationOtherQuantity = mmHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                    }
                    // Each detail then gets one linked record whose quantity is decided in steps
                    // that overwrite one another. The movement and stock post types set it first,
                    // then the tolerance check, then unit conversion, and only after all of that
                    // is the record kept or dropped.
                    if (mmHeadDTO.MMDetailArray.Count > 0)
                    {
                        for (int i = 0; i < mmHeadDTO.MMDetailArray.Count; i++)
                        {
                            allocationDTO = new AllocationDTO();
                            allocationDTO.BizTransactionTypeId = mmHeadDTO.BizTransactionTypeId;
                            allocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                            allocationDTO.AllocationObjectHeaderId = mmHeadDTO.MMHeadId;
                            allocationDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                            allocationDTO.AllocationObjectId = mmHeadDTO.MMDetailArray[i].MMDetailId;
                            allocationDTO.AllocationType = 1;
                            // Nature comes from the detail's AllotedForProcessOrDespatch rather
                            // than a fixed 0.
                            allocationDTO.AllocationNature = mmHeadDTO.MMDetailArray[i].AllotedForProcessOrDespatch;
                            allocationDTO.AllotedBizTransactionTypeId = mmHeadDTO.MMDetailArray[i].AllotedBizTransactionTypeId;
                            allocationDTO.AllotedHeaderTypeId = mmHeadDTO.MMDetailArray[i].AllotedHeaderTypeId;
                            allocationDTO.AllocationAllotedHeaderId = mmHeadDTO.MMDetailArray[i].AllotedHeaderObjectId;
                            allocationDTO.AllotedObjectTypeId = mmHeadDTO.MMDetailArray[i].AllotedObjectTypeId;
                            allocationDTO.AllocationAllotedObjectId = mmHeadDTO.MMDetailArray[i].AllotedObjectId;

                            // Rejected and other quantities are always negated. Rework is negated
                            // too, except for the class handled just below.
                            allocationDTO.AllocationRejectedQuantity = mmHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity);

                            // For class -1399999939 the rework field takes the negated transaction
                            // actual quantity instead of the rework quantity; an actual quantity
                            // of 50 makes it -50.
                            if (mmHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999939)
                                allocationDTO.AllocationReworkQuantity = (mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity) - (2 * mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                            else
                                allocationDTO.AllocationReworkQuantity = mmHeadDTO.MMDetailArray[i].MMDetailReworkQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailReworkQuantity);

                            allocationDTO.AllocationOtherQuantity = mmHeadDTO.MMDetailArray[i].MMDetailOtherQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailOtherQuantity);
                            // For a movement type, both the quantity and the free quantity are
                            // simply negated. Otherwise the type's transfer stock post type and
                            // the detail's stock post type decide.
                            if (bizTransactionType.IsMovementType == 1)
                            {
                                allocationDTO.AllocationQuantity = (mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity) - (2 * mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                                allocationDTO.AllocationFreeQuantity = mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity);
                            }
                            else
                            {
                                // Transfer post type 0: only a detail post type of 1 gets the
                                // negated quantities. Any other detail post type gets quantity 0,
                                // with the free quantity left as the new record had it. With
                                // actual 50 and free 2 on post type 1, the record carries -50 and
                                // -2.
                                if (bizTransactionType.TransferStockPostType == 0)
                                {
                                    if (mmHeadDTO.MMDetailArray[i].MMDetailStockPostType == 0)
                                    {
                                        allocationDTO.AllocationQuantity = 0;
                                    }
                                    else if (mmHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                    {
                                        allocationDTO.AllocationQuantity = (mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity) - (2 * mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                                        allocationDTO.AllocationFreeQuantity = mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity);
                                    }
                                    else if (mmHeadDTO.MMDetailArray[i].MMDetailStockPostType == 0)
                                    {
                                        allocationDTO.AllocationQuantity = 0;
                                    }
                                    else
                                    {
                                        allocationDTO.AllocationQuantity = 0;
                                    }
                                }
                                else if (bizTransactionType.TransferStockPostType == 1)
                                {
                                    // Transfer post type 1: detail post types 0 and 1 get quantity
                                    // 0, and any other value, such as 2, ends up with the negated
                                    // quantity and free quantity.
                                    if (mmHeadDTO.MMDetailArray[i].MMDetailStockPostType == 0)
                                    {
                                        allocationDTO.AllocationQuantity = 0;
                                    }
                                    else if (mmHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                    {
                                        allocationDTO.AllocationQuantity = 0;
                                    }
                                    else if (mmHeadDTO.MMDetailArray[i].MMDetailStockPostType == 0)
                                    {
                                        allocationDTO.AllocationQuantity = (mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity) - (2 * mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                                        allocationDTO.AllocationFreeQuantity = mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity);
                                    }
                                    else
                                    {
                                        allocationDTO.AllocationQuantity = (mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity) - (2 * mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                                        allocationDTO.AllocationFreeQuantity = mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity);
                                    }
                                }
                                else
                                {
                                    // Any other transfer post type negates both quantities
                                    // whatever the detail's post type.
                                    allocationDTO.AllocationQuantity = (mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity) - (2 * mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                                    allocationDTO.AllocationFreeQuantity = mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity);
                                }
                            }
                            // A nonzero tolerance type replaces the quantity chosen above with the
                            // negated actual quantity. When the actual exceeds the transaction
                            // quantity, the other quantity becomes the negative excess, so
                            // transaction 100 and actual 104 give quantity -104 and other -4. The
                            // free quantity keeps whatever the earlier step set.
                            if (mmHeadDTO.MMDetailArray[i].ItemTolleranceType != 0)
                            {
                                allocationDTO.AllocationQuantity = (mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity) - (2 * mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                                if (mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity > mmHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity)
                                {
                                    allocationDTO.AllocationOtherQuantity = mmHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity - mmHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                }
                                // For non-movement types, two post type combinations zero both
                                // quantity and other again: transfer type 0 with detail type 2,
                                // and transfer type 1 with detail type 1. Transfer types other
                                // than 0 and 1 keep the tolerance values.
                                if (bizTransactionType.IsMovementType == 0)
                                {
                                    if (bizTransactionType.TransferStockPostType == 0)
                                    {
                                        if (mmHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                        {
                                            allocationDTO.AllocationQuantity = 0;
                                            allocationDTO.AllocationOtherQuantity = 0;
                                        }
                                    }
                                    else if (bizTransactionType.TransferStockPostType == 1)
                                    {
                                        if (mmHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                        {
                                            allocationDTO.AllocationQuantity = 0;
                                            allocationDTO.AllocationOtherQuantity = 0;
                                        }
                                    }
                                    else
                                    {
                                    }
                                }
                            }
                            // Unit conversion applies only to movement types outside these three
                            // modules, and only when both the purchase and the stock unit are set.
                            // A transaction in the purchase unit has its quantity divided by the
                            // conversion factor; otherwise the quantity is multiplied. Either way
                            // it is rounded to the transaction unit's decimals with Math.Round's
                            // default to-even rule, so -120 with factor 12, in the purchase unit,
                            // gives -10.
                            if (bizTransactionClass.Module.Id != -1399999999 && bizTransactionClass.Module.Id != -1399999998 && bizTransactionClass.Module.Id != -1899999994)
                            {
                                if (bizTransactionType.IsMovementType == 1)
                                {
                                    if (mmHeadDTO.MMDetailArray[i].PURUomId != -1 && mmHeadDTO.MMDetailArray[i].STKUomId != -1)
                                    {
                                        if (mmHeadDTO.MMDetailArray[i].PURUomId == mmHeadDTO.MMDetailArray[i].TransactionUOMId)
                                        {
                                            // Dividing by a factor of 0 gives an infinite double,
                                            // or NaN when the quantity is also 0, and Math.Round
                                            // returns either unchanged.
                                            allocationDTO.AllocationQuantity = Math.Round(allocationDTO.AllocationQuantity / mmHeadDTO.MMDetailArray[i].MMDetailQuantityConversion, mmHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                        }
                                        else
                                        {
                                            // Only AllocationQuantity is converted; the free,
                                            // rejected, rework and other quantities stay as
                                            // computed above.
                                            allocationDTO.AllocationQuantity = Math.Round(allocationDTO.AllocationQuantity * mmHeadDTO.MMDetailArray[i].MMDetailQuantityConversion, mmHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                        }
                                    }
                                }
                            }

                            // The record is kept only when all five alloted fields are set, and
                            // all the quantity work above is discarded otherwise. The contract
                            // record below does not depend on this check.
                            if (mmHeadDTO.MMDetailArray[i].AllotedBizTransactionTypeId != -1 && mmHeadDTO.MMDetailArray[i].AllotedHeaderTypeId != -1 && mmHeadDTO.MMDetailArray[i].AllotedHeaderObjectId != -1 && mmHeadDTO.MMDetailArray[i].AllotedObjectTypeId != -1 &&
                                mmHeadDTO.MMDetailArray[i].AllotedObjectId != -1)
                            {
                                AllocationDTOList.Add(allocationDTO);
                            }
                            // A contract link is added when the detail names a contract
                            // transaction type other than -1 and 0. The record's own type, header
                            // and object are the contract ones, and its alloted side points at the
                            // same contract header and object.
                            if (mmHeadDTO.MMDetailArray[i].AllotedContractBizTransactionTypeId != -1 && mmHeadDTO.MMDetailArray[i].AllotedContractBizTransactionTypeId != 0)
                            {
                                allocationDTO = new AllocationDTO();
                                allocationDTO.BizTransactionTypeId = mmHeadDTO.MMDetailArray[i].AllotedContractBizTransactionTypeId;
                                allocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                                allocationDTO.AllocationObjectHeaderId = mmHeadDTO.MMDetailArray[i].AllotedContractHeaderObjectId;
                                allocationDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                                allocationDTO.AllocationObjectId = mmHeadDTO.MMDetailArray[i].AllotedContractObjectId;
                                allocationDTO.AllocationType = 1;
                                allocationDTO.AllocationNature = mmHeadDTO.MMDetailArray[i].AllotedForProcessOrDespatch;
                                allocationDTO.AllotedBizTransactionTypeId = mmHeadDTO.MMDetailArray[i].AllotedContractBizTransactionTypeId;
                                allocationDTO.AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                                allocationDTO.AllocationAllotedHeaderId = mmHeadDTO.MMDetailArray[i].AllotedContractHeaderObjectId;
                                allocationDTO.AllotedObjectTypeId = EntityConstant.ObjectMMDetail;
                                allocationDTO.AllocationAllotedObjectId = mmHeadDTO.MMDetailArray[i].AllotedContractObjectId;
                                allocationDTO.AllocationRejectedQuantity = mmHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity);
                                allocationDTO.AllocationReworkQuantity = mmHeadDTO.MMDetailArray[i].MMDetailReworkQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailReworkQuantity);
                                allocationDTO.AllocationOtherQuantity = mmHeadDTO.MMDetailArray[i].MMDetailOtherQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailOtherQuantity);
                                // Quantity uses MMDetailActualQuantity, not the transaction actual
                                // quantity used above. None of the post type, tolerance or unit
                                // steps apply, and all five quantities are simply negated.
                                allocationDTO.AllocationQuantity = mmHeadDTO.MMDetailArray[i].MMDetailActualQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailActualQuantity);
                                allocationDTO.AllocationFreeQuantity = mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity - (2 * mmHeadDTO.MMDetailArray[i].MMDetailFreeQuantity);

                                AllocationDTOList.Add(allocationDTO);
                            }
                        }
                    }
                    // Holds the AllocationDTOList indexes handled by the first top-up pass, so the
                    // second pass can leave them out.
                    List<int> toppedUpIndexList = new List<int>();
                    // At this point the list holds only this branch's records, because the
                    // EntityId branches are exclusive.
                    if (AllocationDTOList.Count != 0)
                    {
                        List<AllocationDTO> allocationDTOListTmp = new List<AllocationDTO>();
                        for (int i = 0; i < AllocationDTOList.Count; i++)
                        {
                            // Each linked record costs one query to find the class of its alloted
                            // transaction type, and only class -1399999951 is carried into the
                            // top-up pass.
                            if (AllocationDTOList[i].AllocationType == 1)
                            {
                                // The alloted type id is concatenated into the SQL text, and the
                                // column alias makes the result map onto
                                // BIZTransactionClassDTO.BIZTransactionClassId.
                                string bizTransClassIdQry = "select BIZTRANSACTIONCLASSID as  BIZTransactionClassId from mbiztransactiontype " +
                                                            "where biztransactiontypeid=" + AllocationDTOList[i].AllotedBizTransactionTypeId + "";
                                List<BIZTransactionClassDTO> bizTransactionClassDTOList = GenericDal.ExceuteSelectQuery<BIZTransactionClassDTO>(bizTransClassIdQry, LoginDTO);
                                // A type id with no row in mbiztransactiontype gives an empty
                                // list, and the record is left out of the top-up.
                                if (bizTransactionClassDTOList.Count != 0)
                                {
                                    if (bizTransactionClassDTOList[0].BIZTransactionClassId == -1399999951)
                                    {
                                        // Working on a field-by-field copy keeps the record in
                                        // AllocationDTOList as it is while the type and object
                                        // fields are overwritten below. The later loop reads only
                                        // the copy's alloted keys and quantity.
                                        AllocationDTO allcTmp = new AllocationDTO();
                                        allcTmp.ActualQuantity = AllocationDTOList[i].ActualQuantity;
                                        allcTmp.AllocationAllotedHeaderId = AllocationDTOList[i].AllocationAllotedHeaderId;
                                        allcTmp.AllocationAllotedObjectId = AllocationDTOList[i].AllocationAllotedObjectId;
                                        allcTmp.AllocationId = AllocationDTOList[i].AllocationId;
                                        allcTmp.AllocationNature = AllocationDTOList[i].AllocationNature;
                                        allcTmp.AllocationObjectHeaderId = AllocationDTOList[i].AllocationObjectHeaderId;
                                        allcTmp.AllocationObjectId = AllocationDTOList[i].AllocationObjectId;
                                        allcTmp.AllocationOtherQuantity = AllocationDTOList[i].AllocationOtherQuantity;
                                        allcTmp.AllocationQtyForChecking = AllocationDTOList[i].AllocationQtyForChecking;
                                        allcTmp.AllocationQuantity = AllocationDTOList[i].AllocationQuantity;
                                        allcTmp.AllocationRejectedQuantity = AllocationDTOList[i].AllocationRejectedQuantity;
                                        allcTmp.AllocationReworkQuantity = AllocationDTOList[i].AllocationReworkQuantity;
                                        allcTmp.AllocationType = AllocationDTOList[i].AllocationType;
                                        allcTmp.AllotedAllocationId = AllocationDTOList[i].AllotedAllocationId;
                                        allcTmp.AllotedBizTransactionClassId = AllocationDTOList[i].AllotedBizTransactionClassId;
                                        allcTmp.AllotedBizTransactionTypeId = AllocationDTOList[i].AllotedBizTransactionTypeId;
                                        allcTmp.AllotedHeaderTypeId = AllocationDTOList[i].AllotedHeaderTypeId;
                                        allcTmp.AllotedObjectTypeId = AllocationDTOList[i].AllotedObjectTypeId;
                                        allcTmp.BizTransactionTypeId = AllocationDTOList[i].BizTransactionTypeId;
                                        allcTmp.HeaderDate = AllocationDTOList[i].HeaderDate;
                                        allcTmp.HeaderDetailId = AllocationDTOList[i].HeaderDetailId;
                                        allcTmp.HeaderName = AllocationDTOList[i].HeaderName;
                                        allcTmp.ItemId = AllocationDTOList[i].ItemId;
                                        allcTmp.MachineTypeId = AllocationDTOList[i].MachineTypeId;
                                        allcTmp.ObjectHeaderTypeId = AllocationDTOList[i].ObjectHeaderTypeId;
                                        allcTmp.ObjectTypeId = AllocationDTOList[i].ObjectTypeId;
                                        allcTmp.PartyBranchId = AllocationDTOList[i].PartyBranchId;
                                        allcTmp.PartyId = AllocationDTOList[i].PartyId;
                                        allcTmp.Priority = AllocationDTOList[i].Priority;
                                        allcTmp.ProcessForItemId = AllocationDTOList[i].ProcessForItemId;
                                        allcTmp.ProcessId = AllocationDTOList[i].ProcessId;
                                        allcTmp.ReceivedbyId = AllocationDTOList[i].ReceivedbyId;
                                        allcTmp.RefDate = AllocationDTOList[i].RefDate;
                                        allcTmp.RefNumber = AllocationDTOList[i].RefNumber;
                                        allcTmp.SKUColorId = AllocationDTOList[i].SKUColorId;
                                        allcTmp.SKUCountId = AllocationDTOList[i].SKUCountId;
                                        allcTmp.SKUId = AllocationDTOList[i].SKUId;
                                        allcTmp.WorkCenterId = AllocationDTOList[i].WorkCenterId;
                                        allocationDTOListTmp.Add(allcTmp);
                                        toppedUpIndexList.Add(i);
                                    }
                                }
                            }
                        }
                        for (int i = 0; i < allocationDTOListTmp.Count; i++)
                        {
                            // The inner select finds the OBJECTID of tallocation rows matching all
                            // five alloted keys of the copy. The outer select takes the alloted
                            // allocation ids of linked rows with one of those object ids and the
                            // fixed object and header types the indent branch writes for detail
                            // links. Only the first id returned is used.
                            string aloTran = "select allotedallocationid as AllocationId from tallocation " +
                                             "where objectid in (select OBJECTID as AllocationId from tallocation " +
                                             "where OBJECTHEADERTYPEID=" + allocationDTOListTmp[i].AllotedHeaderTypeId + " " +
                                             "and OBJECTHEADERID=" + allocationDTOListTmp[i].AllocationAllotedHeaderId + " " +
                                             "and OBJECTTYPEID=" + allocationDTOListTmp[i].AllotedObjectTypeId + " " +
                                             "and OBJECTID=" + allocationDTOListTmp[i].AllocationAllotedObjectId + " " +
                                             "and BIZTRANSACTIONTYPEID=" + allocationDTOListTmp[i].AllotedBizTransactionTypeId + ") " +
                                             "and allocationtype=1 and OBJECTTYPEID=-1899997854 and OBJECTHEADERTYPEID=-1899997952";
                            // Changes only the copy's type, before the query runs.
                            allocationDTOListTmp[i].AllocationType = 0;
                            List<AllocationDTO> aloTranPocList = GenericDal.ExceuteSelectQuery<AllocationDTO>(aloTran, LoginDTO);
                            if (aloTranPocList.Count != 0)
                            {
                                // Reads the allocation row behind that id so its transaction,
                                // header and object keys can be copied onto the copy.
                                string getTranType = "select BIZTRANSACTIONTYPEID as BizTransactionTypeId,OBJECTHEADERTYPEID as ObjectHeaderTypeId,OBJECTHEADERID as AllocationObjectHeaderId," +
                                                     "OBJECTTYPEID as ObjectTypeId,OBJECTID as AllocationObjectId from tallocation where allocationid=" + aloTranPocList[0].AllocationId + "";
                                List<AllocationDTO> aloDTOList = GenericDal.ExceuteSelectQuery<AllocationDTO>(getTranType, LoginDTO);
                                if (aloDTOList.Count != 0)
                                {
                                    // After these assignments the copy names the allotted
                                    // allocation's own transaction, header and object instead of
                                    // this document's.
                                    allocationDTOListTmp[i].BizTransactionTypeId = aloDTOList[0].BizTransactionTypeId;
                                    allocationDTOListTmp[i].ObjectHeaderTypeId = aloDTOList[0].ObjectHeaderTypeId;
                                    allocationDTOListTmp[i].AllocationObjectHeaderId = aloDTOList[0].AllocationObjectHeaderId;
                                    allocationDTOListTmp[i].ObjectTypeId = aloDTOList[0].ObjectTypeId;
                                    allocationDTOListTmp[i].AllocationObjectId = aloDTOList[0].AllocationObjectId;
                                    // Makes the copy's quantity positive, so -25 becomes 25. The
                                    // update below applies Math.Abs as well, so it adds 25 either
                                    // way.
                                    if (allocationDTOListTmp[i].AllocationQuantity < 0)
                                    {
                                        allocationDTOListTmp[i].AllocationQuantity = allocationDTOListTmp[i].AllocationQuantity * -1;
                                    }
                                    // Raises QUANTITY on that allocation row by the record's
                                    // absolute quantity and sets its ALLOCATIONTYPE to 0. The
                                    // update is sent at once through GenericDal, before the final
                                    // save, and nothing in this method reverses it if a later step
                                    // throws.
                                    string upAllotted = "UPDATE TALLOCATION SET QUANTITY=QUANTITY+" + Math.Abs(allocationDTOListTmp[i].AllocationQuantity) + ",ALLOCATIONTYPE=0 " +
                                                        "WHERE ALLOCATIONID=" + aloTranPocList[0].AllocationId + "";
                                    GenericDal.ExceuteUpdateQuery(upAllotted, LoginDTO);
                                }
                            }
                        }
                    }
                    if (bizTransactionType.BIZTransactionTypeClassId == -1799999916)
                    {
                        // These are again independent copies of the linked (type 1) records, so
                        // setting AllocationType to 0 on them below does not change what gets
                        // saved from AllocationDTOList. Records topped up in the pass above are
                        // skipped, so each allotted allocation is topped up only once.
                        List<AllocationDTO> allocationDTOListTmp2 = new List<AllocationDTO>();
                        for (int i = 0; i < AllocationDTOList.Count; i++)
                        {
                            // Any linked record not topped up by the first pass qualifies here,
                            // whatever the class of its alloted transaction type, since this pass
                            // makes no class lookup.
                            if (AllocationDTOList[i].AllocationType == 1 && !toppedUpIndexList.Contains(i))
                            {
                                AllocationDTO allcTmp = new AllocationDTO();
                                allcTmp.ActualQuantity = AllocationDTOList[i].ActualQuantity;
                                allcTmp.AllocationAllotedHeaderId = AllocationDTOList[i].AllocationAllotedHeaderId;
                                allcTmp.AllocationAllotedObjectId = AllocationDTOList[i].AllocationAllotedObjectId;
                                allcTmp.AllocationId = AllocationDTOList[i].AllocationId;
                                allcTmp.AllocationNature = AllocationDTOList[i].AllocationNature;
                                allcTmp.AllocationObjectHeaderId = AllocationDTOList[i].AllocationObjectHeaderId;
                                allcTmp.AllocationObjectId = AllocationDTOList[i].AllocationObjectId;
                                allcTmp.AllocationOtherQuantity = AllocationDTOList[i].AllocationOtherQuantity;
                                allcTmp.AllocationQtyForChecking = AllocationDTOList[i].AllocationQtyForChecking;
                                allcTmp.AllocationQuantity = AllocationDTOList[i].AllocationQuantity;
                                allcTmp.AllocationRejectedQuantity = AllocationDTOList[i].AllocationRejectedQuantity;
                                allcTmp.AllocationReworkQuantity = AllocationDTOList[i].AllocationReworkQuantity;
                                allcTmp.AllocationType = AllocationDTOList[i].AllocationType;
                                allcTmp.AllotedAllocationId = AllocationDTOList[i].AllotedAllocationId;
                                allcTmp.AllotedBizTransactionClassId = AllocationDTOList[i].AllotedBizTransactionClassId;
                                allcTmp.AllotedBizTransactionTypeId = AllocationDTOList[i].AllotedBizTransactionTypeId;
                                allcTmp.AllotedHeaderTypeId = AllocationDTOList[i].AllotedHeaderTypeId;
                                allcTmp.AllotedObjectTypeId = AllocationDTOList[i].AllotedObjectTypeId;
                                allcTmp.BizTransactionTypeId = AllocationDTOList[i].BizTransactionTypeId;
                                allcTmp.HeaderDate = AllocationDTOList[i].HeaderDate;
                                allcTmp.HeaderDetailId = AllocationDTOList[i].HeaderDetailId;
                                allcTmp.HeaderName = AllocationDTOList[i].HeaderName;
                                allcTmp.ItemId = AllocationDTOList[i].ItemId;
                                allcTmp.MachineTypeId = AllocationDTOList[i].MachineTypeId;
                                allcTmp.ObjectHeaderTypeId = AllocationDTOList[i].ObjectHeaderTypeId;
                                allcTmp.ObjectTypeId = AllocationDTOList[i].ObjectTypeId;
                                allcTmp.PartyBranchId = AllocationDTOList[i].PartyBranchId;
                                allcTmp.PartyId = AllocationDTOList[i].PartyId;
                                allcTmp.Priority = AllocationDTOList[i].Priority;
                                allcTmp.ProcessForItemId = AllocationDTOList[i].ProcessForItemId;
                                allcTmp.ProcessId = AllocationDTOList[i].ProcessId;
                                allcTmp.ReceivedbyId = AllocationDTOList[i].ReceivedbyId;
                                allcTmp.RefDate = AllocationDTOList[i].RefDate;
                                allcTmp.RefNumber = AllocationDTOList[i].RefNumber;
                                allcTmp.SKUColorId = AllocationDTOList[i].SKUColorId;
                                allcTmp.SKUCountId = AllocationDTOList[i].SKUCountId;
                                allcTmp.SKUId = AllocationDTOList[i].SKUId;
                                allcTmp.WorkCenterId = AllocationDTOList[i].WorkCenterId;
                                allocationDTOListTmp2.Add(allcTmp);
                            }
                        }
                        for (int i = 0; i < allocationDTOListTmp2.Count; i++)
                        {
                            // Same two-level lookup as in the first pass, keyed on the copy's
                            // alloted fields; again only the first alloted allocation id found is
                            // used.
                            string aloTran = "select allotedallocationid as AllocationId from tallocation " +
                                             "where objectid in (select OBJECTID as AllocationId from tallocation " +
                                             "where OBJECTHEADERTYPEID=" + allocationDTOListTmp2[i].AllotedHeaderTypeId + " " +
                                             "and OBJECTHEADERID=" + allocationDTOListTmp2[i].AllocationAllotedHeaderId + " " +
                                             "and OBJECTTYPEID=" + allocationDTOListTmp2[i].AllotedObjectTypeId + " " +
                                             "and OBJECTID=" + allocationDTOListTmp2[i].AllocationAllotedObjectId + " " +
                                             "and BIZTRANSACTIONTYPEID=" + allocationDTOListTmp2[i].AllotedBizTransactionTypeId + ") " +
                                             "and allocationtype=1 and OBJECTTYPEID=-1899997854 and OBJECTHEADERTYPEID=-1899997952";
                            allocationDTOListTmp2[i].AllocationType = 0;
                            List<AllocationDTO> aloTranPocList = GenericDal.ExceuteSelectQuery<AllocationDTO>(aloTran, LoginDTO);
                            if (aloTranPocList.Count != 0)
                            {
                                string getTranType = "select BIZTRANSACTIONTYPEID as BizTransactionTypeId,OBJECTHEADERTYPEID as ObjectHeaderTypeId,OBJECTHEADERID as AllocationObjectHeaderId," +
                                                     "OBJECTTYPEID as ObjectTypeId,OBJECTID as AllocationObjectId from tallocation where allocationid=" + aloTranPocList[0].AllocationId + "";
                                List<AllocationDTO> aloDTOList = GenericDal.ExceuteSelectQuery<AllocationDTO>(getTranType, LoginDTO);
                                // Here the second read only has to find the row: its keys are not
                                // copied, and the update runs only when the row exists.
                                if (aloDTOList.Count != 0)
                                {
                                    // Same top-up as in the first pass: QUANTITY grows by the
                                    // absolute quantity and ALLOCATIONTYPE becomes 0, so a record
                                    // quantity of -15 adds 15.
                                    string upMaterial = "UPDATE TALLOCATION SET QUANTITY=QUANTITY+" + Math.Abs(allocationDTOListTmp2[i].AllocationQuantity) + ",ALLOCATIONTYPE=0 " +
                                                        "WHERE ALLOCATIONID=" + aloTranPocList[0].AllocationId + "";
                                    GenericDal.ExceuteUpdateQuery(upMaterial, LoginDTO);
                                }
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectAllocationAdjust)
                {
                    // Allocation adjust: a single record that uses the adjust id as both header
                    // and object id, carrying the nature and the AllotedAllocationId chosen on the
                    // adjust document. The alloted type, header and object fields are not set
                    // here.
                    AllocationAdjustDTO allocationAdjustDTO = new AllocationAdjustDTO();
                    allocationAdjustDTO = frameCommFunDal.ConvertObjecttoAny<AllocationAdjustDTO>(DTO);
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = allocationAdjustDTO.BizTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectAllocationAdjust;
                    allocationDTO.AllocationObjectHeaderId = allocationAdjustDTO.AllocationAdjustId;
                    allocationDTO.ObjectTypeId = EntityConstant.ObjectAllocationAdjust;
                    allocationDTO.AllocationObjectId = allocationAdjustDTO.AllocationAdjustId;
                    allocationDTO.AllocationNature = allocationAdjustDTO.AllocationAdjustNature;
                    allocationDTO.AllotedAllocationId = allocationAdjustDTO.AllotedAllocationId;
                    // Adjust type 0 gives a plain record with the quantity as given, and adjust
                    // type 1 gives a linked record with the quantity negated, so 10 becomes -10.
                    // Any other adjust type leaves AllocationType and AllocationQuantity as the
                    // new record had them, and the record is still added.
                    if (allocationAdjustDTO.AllocationAdjustAdjustType == 0)
                    {
                        allocationDTO.AllocationType = 0;
                        allocationDTO.AllocationQuantity = allocationAdjustDTO.AllocationAdjustQuantity;
                    }
                    else if (allocationAdjustDTO.AllocationAdjustAdjustType == 1)
                    {
                        allocationDTO.AllocationType = 1;
                        allocationDTO.AllocationQuantity = allocationAdjustDTO.AllocationAdjustQuantity * (-1);
                    }
                    AllocationDTOList.Add(allocationDTO);
                }
                else if (EntityId == EntityConstant.ObjectWarpingProduction)
                {
                    // Warping production gets one production-level link and one plain record, both
                    // with the output quantity positive and not negated. The link is kept only
                    // when all five alloted fields are set. Header and object are both the warping
                    // production itself, under type -1899996639.
                    WarpingProductionDTO warpingProductionDTO = new WarpingProductionDTO();
                    warpingProductionDTO = frameCommFunDal.ConvertObjecttoAny<WarpingProductionDTO>(DTO);
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = warpingProductionDTO.BizTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = -1899996639;
                    allocationDTO.AllocationObjectHeaderId = warpingProductionDTO.WarpingProductionId;
                    allocationDTO.ObjectTypeId = -1899996639;
                    allocationDTO.AllocationObjectId = warpingProductionDTO.WarpingProductionId;
                    allocationDTO.AllocationType = 1;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = warpingProductionDTO.AllotedBizTransactionTypeId;
                    allocationDTO.AllotedHeaderTypeId = warpingProductionDTO.AllotedHeaderTypeId;
                    allocationDTO.AllocationAllotedHeaderId = warpingProductionDTO.AllotedHeaderObjectId;
                    allocationDTO.AllotedObjectTypeId = warpingProductionDTO.AllotedObjectTypeId;
                    allocationDTO.AllocationAllotedObjectId = warpingProductionDTO.AllotedObjectId;
                    allocationDTO.AllocationQuantity = warpingProductionDTO.WarpingProductionOutputQty;

                    if (warpingProductionDTO.AllotedBizTransactionTypeId != -1 && warpingProductionDTO.AllotedHeaderTypeId != -1 && warpingProductionDTO.AllotedHeaderObjectId != -1 && warpingProductionDTO.AllotedObjectTypeId != -1 &&
                        warpingProductionDTO.AllotedObjectId != -1)
                    {
                        AllocationDTOList.Add(allocationDTO);
                    }
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = warpingProductionDTO.BizTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = -1899996639;
                    allocationDTO.AllocationObjectHeaderId = warpingProductionDTO.WarpingProductionId;
                    allocationDTO.ObjectTypeId = -1899996639;
                    allocationDTO.AllocationObjectId = warpingProductionDTO.WarpingProductionId;
                    allocationDTO.AllocationType = 0;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = -1;
                    allocationDTO.AllotedHeaderTypeId = -1;
                    allocationDTO.AllocationAllotedHeaderId = -1;
                    allocationDTO.AllotedObjectTypeId = -1;
                    allocationDTO.AllocationAllotedObjectId = -1;
                    allocationDTO.AllocationQuantity = warpingProductionDTO.WarpingProductionOutputQty;
                    AllocationDTOList.Add(allocationDTO);
                }
                else if (EntityId == EntityConstant.ObjectSizingProduction)
                {
                    // Sizing production follows the warping pattern, using
                    // EntityConstant.ObjectSizingProduction for both the header and the object
                    // type and the sizing output quantity on both records.
                    SizingProductionDTO sizingProductionDTO = new SizingProductionDTO();
                    sizingProductionDTO = frameCommFunDal.ConvertObjecttoAny<SizingProductionDTO>(DTO);
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = sizingProductionDTO.BizTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectSizingProduction;
                    allocationDTO.AllocationObjectHeaderId = sizingProductionDTO.SizingProductionId;
                    allocationDTO.ObjectTypeId = EntityConstant.ObjectSizingProduction;
                    allocationDTO.AllocationObjectId = sizingProductionDTO.SizingProductionId;
                    allocationDTO.AllocationType = 1;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = sizingProductionDTO.AllotedBizTransactionTypeId;
                    allocationDTO.AllotedHeaderTypeId = sizingProductionDTO.AllotedHeaderTypeId;
                    allocationDTO.AllocationAllotedHeaderId = sizingProductionDTO.AllotedHeaderObjectId;
                    allocationDTO.AllotedObjectTypeId = sizingProductionDTO.AllotedObjectTypeId;
                    allocationDTO.AllocationAllotedObjectId = sizingProductionDTO.AllotedObjectId;
                    allocationDTO.AllocationQuantity = sizingProductionDTO.SizingProductionOutputQty;

                    if (sizingProductionDTO.AllotedBizTransactionTypeId != -1 && sizingProductionDTO.AllotedHeaderTypeId != -1 && sizingProductionDTO.AllotedHeaderObjectId != -1 && sizingProductionDTO.AllotedObjectTypeId != -1 &&
                        sizingProductionDTO.AllotedObjectId != -1)
                    {
                        AllocationDTOList.Add(allocationDTO);
                    }
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = sizingProductionDTO.BizTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectSizingProduction;
                    allocationDTO.AllocationObjectHeaderId = sizingProductionDTO.SizingProductionId;
                    allocationDTO.ObjectTypeId = EntityConstant.ObjectSizingProduction;
                    allocationDTO.AllocationObjectId = sizingProductionDTO.SizingProductionId;
                    allocationDTO.AllocationType = 0;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = -1;
                    allocationDTO.AllotedHeaderTypeId = -1;
                    allocationDTO.AllocationAllotedHeaderId = -1;
                    allocationDTO.AllotedObjectTypeId = -1;
                    allocationDTO.AllocationAllotedObjectId = -1;
                    allocationDTO.AllocationQuantity = sizingProductionDTO.SizingProductionOutputQty;
                    AllocationDTOList.Add(allocationDTO);
                }
                else if (EntityId == EntityConstant.ObjectWeavingProduction)
                {
                    // Weaving production follows the same pattern, using the total calculated
                    // meters as the quantity of both the link and the plain record.
                    WeavingProductionDTO weavingProductionDTO = new WeavingProductionDTO();
                    weavingProductionDTO = frameCommFunDal.ConvertObjecttoAny<WeavingProductionDTO>(DTO);
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = weavingProductionDTO.BizTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectWeavingProduction;
                    allocationDTO.AllocationObjectHeaderId = weavingProductionDTO.WeavingProductionId;
                    allocationDTO.ObjectTypeId = EntityConstant.ObjectWeavingProduction;
                    allocationDTO.AllocationObjectId = weavingProductionDTO.WeavingProductionId;
                    allocationDTO.AllocationType = 1;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = weavingProductionDTO.AllotedBizTransactionTypeId;
                    allocationDTO.AllotedHeaderTypeId = weavingProductionDTO.AllotedHeaderTypeId;
                    allocationDTO.AllocationAllotedHeaderId = weavingProductionDTO.AllotedHeaderObjectId;
                    allocationDTO.AllotedObjectTypeId = weavingProductionDTO.AllotedObjectTypeId;
                    allocationDTO.AllocationAllotedObjectId = weavingProductionDTO.AllotedObjectId;
                    allocationDTO.AllocationQuantity = weavingProductionDTO.WeavingProductionTotalCalculatedMeters;

                    if (weavingProductionDTO.AllotedBizTransactionTypeId != -1 && weavingProductionDTO.AllotedHeaderTypeId != -1 && weavingProductionDTO.AllotedHeaderObjectId != -1 && weavingProductionDTO.AllotedObjectTypeId != -1 &&
                        weavingProductionDTO.AllotedObjectId != -1)
                    {
                        AllocationDTOList.Add(allocationDTO);
                    }
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = weavingProductionDTO.BizTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectWeavingProduction;
                    allocationDTO.AllocationObjectHeaderId = weavingProductionDTO.WeavingProductionId;
                    allocationDTO.ObjectTypeId = EntityConstant.ObjectWeavingProduction;
                    allocationDTO.AllocationObjectId = weavingProductionDTO.WeavingProductionId;
                    allocationDTO.AllocationType = 0;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = -1;
                    allocationDTO.AllotedHeaderTypeId = -1;
                    allocationDTO.AllocationAllotedHeaderId = -1;
                    allocationDTO.AllotedObjectTypeId = -1;
                    allocationDTO.AllocationAllotedObjectId = -1;
                    allocationDTO.AllocationQuantity = weavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    AllocationDTOList.Add(allocationDTO);
                }
                else if (EntityId == -1399999508)
                {
                    // The literal id -1399999508 selects this branch and also serves as header and
                    // object type. The call's total amount is the quantity, positive on both
                    // records, and the link is kept only when all five alloted fields are set.
                    Evrenia.CRMDAL.DTO.Call.CallDTO callDTO = new Evrenia.CRMDAL.DTO.Call.CallDTO();
                    callDTO = frameCommFunDal.ConvertObjecttoAny<Evrenia.CRMDAL.DTO.Call.CallDTO>(DTO);

                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = callDTO.BIZTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = -1399999508;
                    allocationDTO.AllocationObjectHeaderId = callDTO.CallId;
                    allocationDTO.ObjectTypeId = -1399999508;
                    allocationDTO.AllocationObjectId = callDTO.CallId;
                    allocationDTO.AllocationType = 1;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = callDTO.AllotedBizTransactionTypeId;
                    allocationDTO.AllotedHeaderTypeId = callDTO.AllotedHeaderTypeId;
                    allocationDTO.AllocationAllotedHeaderId = callDTO.AllotedHeaderObjectId;
                    allocationDTO.AllotedObjectTypeId = callDTO.AllotedObjectTypeId;
                    allocationDTO.AllocationAllotedObjectId = callDTO.AllotedObjectId;
                    allocationDTO.AllocationQuantity = callDTO.CallTotalAmount;

                    if (callDTO.AllotedBizTransactionTypeId != -1 && callDTO.AllotedHeaderTypeId != -1 && callDTO.AllotedHeaderObjectId != -1 && callDTO.AllotedObjectTypeId != -1 &&
                        callDTO.AllotedObjectId != -1)
                    {
                        AllocationDTOList.Add(allocationDTO);
                    }
                    allocationDTO = new AllocationDTO();
                    allocationDTO.BizTransactionTypeId = callDTO.BIZTransactionTypeId;
                    allocationDTO.ObjectHeaderTypeId = -1399999508;
                    allocationDTO.AllocationObjectHeaderId = callDTO.CallId;
                    allocationDTO.ObjectTypeId = -1399999508;
                    allocationDTO.AllocationObjectId = callDTO.CallId;
                    allocationDTO.AllocationType = 0;
                    allocationDTO.AllocationNature = 0;
                    allocationDTO.AllotedBizTransactionTypeId = -1;
                    allocationDTO.AllotedHeaderTypeId = -1;
                    allocationDTO.AllocationAllotedHeaderId = -1;
                    allocationDTO.AllotedObjectTypeId = -1;
                    allocationDTO.AllocationAllotedObjectId = -1;
                    allocationDTO.AllocationQuantity = callDTO.CallTotalAmount;
                    AllocationDTOList.Add(allocationDTO);
                }
                else if(EntityId == -1399999605)
                {
                    // NCR branch: one plain record per NCR material, nature 1 only, with the
                    // material quantity positive, object type -1399999602 and header type equal to
                    // the branch's id. No linked records are made.
                    TalraVia.DTO.NCR.NCRDTO ncrDTO = new TalraVia.DTO.NCR.NCRDTO();
                    ncrDTO = frameCommFunDal.ConvertObjecttoAny<TalraVia.DTO.NCR.NCRDTO>(DTO);
                    for(int i=0;i<ncrDTO.NCRMaterialArray.Count; i++)
                    {
                        allocationDTO = new AllocationDTO();
                        allocationDTO.BizTransactionTypeId = ncrDTO.BIZTransactionTypeId;
                        allocationDTO.ObjectHeaderTypeId = -1399999605;
                        allocationDTO.AllocationObjectHeaderId = ncrDTO.NCRId;
                        allocationDTO.ObjectTypeId = -1399999602;
                        allocationDTO.AllocationObjectId = ncrDTO.NCRMaterialArray[i].NCRMaterialId;
                        allocationDTO.AllocationType = 0;
                        allocationDTO.AllocationNature = 1;
                        allocationDTO.AllotedBizTransactionTypeId = -1;
                        allocationDTO.AllotedHeaderTypeId = -1;
                        allocationDTO.AllocationAllotedHeaderId = -1;
                        allocationDTO.AllotedObjectTypeId = -1;
                        allocationDTO.AllocationAllotedObjectId = -1;
                        allocationDTO.AllocationQuantity = ncrDTO.NCRMaterialArray[i].NCRMaterialQuantity;
                        AllocationDTOList.Add(allocationDTO);
                    }
                }
                // One save for the whole list, whichever branch built it. The tallocation updates
                // from the material-movement branch have already been sent by this point, and the
                // trailing 0 is passed as is.
                allocationBll.AllocationSave(AllocationDTOList, LoginDTO, AllocTag, GenericDal, 0);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from converting, querying or saving goes on to the caller, so the
                // method never reports failure through its return value.
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, and only clears the two local helper references.
                allocationBll = null;
                frameCommFunDal = null;
            }
        }
    }
}
