/*
 * Builds a list of allocation records for an indent document and hands it to
 * AllocationBLL.AllocationSave, while ProductionAllocationSave passes all its arguments straight
 * to ProductionAllocationSaveNew. Rows are built only when EntityId is the indent entity; any
 * other EntityId saves an empty list. For an indent, the DTO and the POCO are converted to typed
 * objects. Unallotted rows come from the POCO's details and materials. Allotted rows with negative
 * quantities link the indent to an MM detail or to a source indent detail, and those link fields
 * are also written back onto the DTO's detail and material entries. The two trees are walked by
 * the same index i, so the POCO's IndentDetailArray and the DTO's IndentDetailArray must list the
 * same details in the same order.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Allocation;
using TalraVia.Poco;
using TalraVia.DTO.Production;
using TalraVia.DTO.Indent;
using Evrenia.AdminDAL.Poco;


namespace Evrenia.MMBLL.Allocation
{
    using Indent = TalraVia.Poco.Indent;
    /// <summary>
    /// AllocationLib contains methods for allocation functionalities
    /// </summary>
    public partial class AllocationLib : IAllocationLib
    {
        /// <summary>
        /// To Allocation save
        /// </summary>
        /// <param name="DTO">Data Transfer Object</param>
        /// <param name="POCO">Plain Old CLR Object</param>
        /// <param name="LoginDTO">Login Data Transfer Object</param>
        /// <returns>Returns True/False</returns>
        public bool WorkOrderAllocationSave(object DTO,object POCO,int AllocTag,int EntityId, LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL GenericDal,int Count)
        {
            // The helper converts the untyped DTO and POCO arguments, and the business object
            // performs the final save once the list has been built.
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAllocationBLL AllocationBLL = new AllocationBLL();
            try
            {
                // Collects every allocation row built below. All rows are saved together in one
                // AllocationSave call at the end.
                List<AllocationDTO> AllocationList = new List<AllocationDTO>();
                AllocationDTO AllocationDTO = new AllocationDTO();


                // Only the indent entity produces rows. For any other EntityId the empty list
                // still goes to AllocationSave.
                if (EntityId == EntityConstant.ObjectIndent)
                {
                    IndentDTO IndentDTO = new IndentDTO();
                    // The typed DTO supplies NestingPlanId, LinkTypeId, MMDetailId and
                    // IndentDetailDocumentId for the allotted rows, and it receives the Alloted*
                    // fields set below.
                    IndentDTO = ICommonFunctionFrameDAL.ConvertObjecttoAny<IndentDTO>(DTO);

                    Indent Indent = new Indent();
                    // The typed POCO supplies the ids, BizTransactionType and quantities used by
                    // every row built in this method.
                    Indent = ICommonFunctionFrameDAL.ConvertObjecttoAny<Indent>(POCO);

                    // First pass over the POCO: two unallotted rows for each material whose
                    // TypeOfData is 0. Materials with any other TypeOfData get no rows here.
                    for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                    {
                        for (int j = 0; j < Indent.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                        {
                            if (Indent.IndentDetailArray[i].IndentMaterialArray[j].TypeOfData == 0)
                            {
                                #region Indent
                                // k runs 0 and 1 so the same material yields one row with
                                // AllocationNature 0 and one with AllocationNature 1. For example,
                                // a material with FinalQuantity 8 gives two rows of 8.
                                for (int k = 0; k < 2; k++)
                                {
                                    AllocationDTO = new AllocationDTO();
                                    AllocationDTO.BizTransactionTypeId = Indent.BizTransactionType.Id;
                                    AllocationDTO.ObjectHeaderTypeId = -1899997569;
                                    AllocationDTO.AllocationObjectHeaderId = Indent.Id;
                                    AllocationDTO.ObjectTypeId = -1899997494;
                                    // At material level the object id is the material's own Id,
                                    // paired with the material object type code set on the line
                                    // above.
                                    AllocationDTO.AllocationObjectId = Indent.IndentDetailArray[i].IndentMaterialArray[j].Id;
                                    // -1 is used in every Alloted* field and in ProcessId to mean
                                    // not set. The allotted-row checks further down test for this
                                    // same -1.
                                    AllocationDTO.ProcessId = -1;
                                    AllocationDTO.AllocationType = 0;
                                    if (k == 0)
                                    {
                                        AllocationDTO.AllocationNature = 0;
                                    }
                                    else if (k == 1)
                                    {
                                        AllocationDTO.AllocationNature = 1;
                                    }
                                    AllocationDTO.AllotedBizTransactionTypeId = -1;
                                    AllocationDTO.AllotedHeaderTypeId = -1;
                                    AllocationDTO.AllocationAllotedHeaderId = -1;
                                    AllocationDTO.AllotedObjectTypeId = -1;
                                    AllocationDTO.AllocationAllotedObjectId = -1;
                                    // Unallotted rows carry the positive FinalQuantity. The
                                    // allotted material rows below carry the same amount negated.
                                    AllocationDTO.AllocationQuantity = Indent.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity;
                                    AllocationList.Add(AllocationDTO);
                                }
                                #endregion
                            }
                        }
                    }

                    // Second pass: two unallotted rows for each indent detail, using the detail
                    // object type code and the detail's PlannedQuantity.
                    for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                    {
                        // j plays the same role as k above: nature 0 first, then nature 1.
                        for (int j = 0; j < 2; j++)
                        {
                            AllocationDTO = new AllocationDTO();
                            AllocationDTO.BizTransactionTypeId = Indent.BizTransactionType.Id;
                            AllocationDTO.ObjectHeaderTypeId = -1899997569;
                            AllocationDTO.AllocationObjectHeaderId = Indent.Id;
                            AllocationDTO.ObjectTypeId = -1899997529;
                            AllocationDTO.AllocationObjectId = Indent.IndentDetailArray[i].Id;
                            AllocationDTO.ProcessId = -1;
                            AllocationDTO.AllocationType = 0;
                            if (j == 0)
                            {
                                AllocationDTO.AllocationNature = 0;
                            }
                            else if (j == 1)
                            {
                                AllocationDTO.AllocationNature = 1;
                            }
                            AllocationDTO.AllotedBizTransactionTypeId = -1;
                            AllocationDTO.AllotedHeaderTypeId = -1;
                            AllocationDTO.AllocationAllotedHeaderId = -1;
                            AllocationDTO.AllotedObjectTypeId = -1;
                            AllocationDTO.AllocationAllotedObjectId = -1;
                            AllocationDTO.AllocationQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                            // Both rows are built for every detail, but they are added only when
                            // that POCO detail has no nesting plan (Id -1). A detail that has a
                            // nesting plan contributes no detail-level rows.
                            if (Indent.IndentDetailArray[i].NestingPlan.Id == -1)
                            {
                                AllocationList.Add(AllocationDTO);
                            }
                        }
                    }

                    // Guards the [0] accesses that follow. With an empty DTO detail array, only
                    // the two passes above contribute rows.
                    if (IndentDTO.IndentDetailArray.Count > 0)
                    {
                        // The first DTO detail alone decides, for all details, whether allotted
                        // rows are built at all.
                        if (IndentDTO.IndentDetailArray[0].NestingPlanId == -1)
                        {
                            if (!(IndentDTO.IndentDetailArray[0].LinkTypeId == -1399999842 && IndentDTO.IndentDetailArray[0].LinkTypeId == -1399999605 && IndentDTO.IndentDetailArray[0].LinkTypeId == -1399999692 && IndentDTO.IndentDetailArray[0].LinkTypeId == -1899997569 && IndentDTO.IndentDetailArray[0].LinkTypeId == -1899999523) || !(IndentDTO.IndentDetailArray[0].LinkTypeId == -1399999508))
                            {
                                // MM-head link: requires an MMDetailId on the first DTO detail and
                                // Count 0. Every detail is then linked to that single MM detail.
                                if (IndentDTO.IndentDetailArray[0].MMDetailId != -1 && Count == 0)
                                {
                                    #region MMHead

                                    // The MM detail is loaded once from the first DTO detail's
                                    // MMDetailId and reused for every detail. Its Document and
                                    // BizTransactionType give the allotted side.
                                    MMDetail MMDetail = GenericDal.Get<MMDetail>(IndentDTO.IndentDetailArray[0].MMDetailId, LoginDTO);
                                    for (int i = 0; i < IndentDTO.IndentDetailArray.Count; i++)
                                    {
                                        AllocationDTO = new AllocationDTO();
                                        AllocationDTO.BizTransactionTypeId = Indent.BizTransactionType.Id;
                                        AllocationDTO.ObjectHeaderTypeId = -1899997569;
                                        AllocationDTO.AllocationObjectHeaderId = Indent.Id;
                                        AllocationDTO.ObjectTypeId = -1899997529;
                                        AllocationDTO.AllocationObjectId = Indent.IndentDetailArray[i].Id;
                                        AllocationDTO.ProcessId = -1;
                                        AllocationDTO.AllocationType = 1;
                                        // AllocationNature here is taken from the MM document
                                        // transaction type's SelectionType, not fixed at 0 or 1 as
                                        // in the unallotted rows.
                                        AllocationDTO.AllocationNature = MMDetail.Document.BizTransactionType.SelectionType;
                                        // Each Alloted* value is written both onto the row and
                                        // onto the DTO detail entry, so the check below reads what
                                        // was just assigned.
                                        IndentDTO.IndentDetailArray[i].AllotedForProcessOrDespatch = MMDetail.Document.BizTransactionType.SelectionType;
                                        AllocationDTO.AllotedBizTransactionTypeId = MMDetail.Document.BizTransactionType.Id;
                                        IndentDTO.IndentDetailArray[i].AllotedBizTransactionTypeId = MMDetail.Document.BizTransactionType.Id;
                                        AllocationDTO.AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                                        IndentDTO.IndentDetailArray[i].AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                                        AllocationDTO.AllocationAllotedHeaderId = MMDetail.Document.Id;
                                        IndentDTO.IndentDetailArray[i].AllotedHeaderObjectId = MMDetail.Document.Id;
                                        AllocationDTO.AllotedObjectTypeId = EntityConstant.ObjectMMDetail;
                                        IndentDTO.IndentDetailArray[i].AllotedObjectTypeId = EntityConstant.ObjectMMDetail;
                                        AllocationDTO.AllocationAllotedObjectId = MMDetail.Id;
                                        IndentDTO.IndentDetailArray[i].AllotedObjectId = MMDetail.Id;
                                        // Gives the negated planned quantity. For example,
                                        // PlannedQuantity 5 yields 5 - 10 = -5, so allotted rows
                                        // carry the opposite sign of the unallotted ones.
                                        AllocationDTO.AllocationQuantity = Indent.IndentDetailArray[i].PlannedQuantity - (2 * (Indent.IndentDetailArray[i].PlannedQuantity));
                                        // The row is kept only when none of the five DTO link
                                        // fields is -1. An MM detail or document whose Id or
                                        // transaction type Id is -1 therefore produces no row.
                                        if (IndentDTO.IndentDetailArray[i].AllotedBizTransactionTypeId != -1 && IndentDTO.IndentDetailArray[i].AllotedHeaderTypeId != -1 && IndentDTO.IndentDetailArray[i].AllotedHeaderObjectId != -1 && IndentDTO.IndentDetailArray[i].AllotedObjectTypeId != -1 && IndentDTO.IndentDetailArray[i].AllotedObjectId != -1)
                                        {
                                            AllocationList.Add(AllocationDTO);
                                        }
                                    }

                                    #endregion
                                }
                            }
                            // This check sits outside the MM-head block, so a detail can receive
                            // both an MM-head row and an indent row in the same call when both
                            // conditions hold.
                            if (IndentDTO.IndentDetailArray[0].LinkTypeId == -1899997569)
                            {
                                // Loads the DTO header's transaction type. Only its class id is
                                // used to decide whether indent-to-indent rows are built.
                                BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(IndentDTO.BizTransactionTypeId, LoginDTO);
                                if (BIZTransactionType.BIZTransactionTypeClassId == -1399999858)
                                {
                                    #region Indent

                                    // Indent link: each DTO detail is tied to the source indent
                                    // detail named by its own IndentDetailDocumentId.
                                    for (int i = 0; i < IndentDTO.IndentDetailArray.Count; i++)
                                    {
                                        // One load per detail. The loaded detail's parent Indent
                                        // supplies the transaction type, SelectionType and header
                                        // Id of the allotted side.
                                        IndentDetail IndentDetail = GenericDal.Get<IndentDetail>(IndentDTO.IndentDetailArray[i].IndentDetailDocumentId, LoginDTO);

                                        AllocationDTO = new AllocationDTO();
                                        AllocationDTO.BizTransactionTypeId = Indent.BizTransactionType.Id;
                                        AllocationDTO.ObjectHeaderTypeId = -1899997569;
                                        AllocationDTO.AllocationObjectHeaderId = Indent.Id;
                                        AllocationDTO.ObjectTypeId = -1899997529;
                                        AllocationDTO.AllocationObjectId = Indent.IndentDetailArray[i].Id;
                                        AllocationDTO.ProcessId = -1;
                                        AllocationDTO.AllocationType = 1;
                                        // AllocationNature follows the source indent's transaction
                                        // type SelectionType, matching the MM-head case.
                                        AllocationDTO.AllocationNature = IndentDetail.Indent.BizTransactionType.SelectionType;
                                        IndentDTO.IndentDetailArray[i].AllotedForProcessOrDespatch = IndentDetail.Indent.BizTransactionType.SelectionType;
                                        AllocationDTO.AllotedBizTransactionTypeId = IndentDetail.Indent.BizTransactionType.Id;
                                        IndentDTO.IndentDetailArray[i].AllotedBizTransactionTypeId = IndentDetail.Indent.BizTransactionType.Id;
                                        AllocationDTO.AllotedHeaderTypeId = EntityConstant.ObjectIndent;
                                        IndentDTO.IndentDetailArray[i].AllotedHeaderTypeId = EntityConstant.ObjectIndent;
                                        AllocationDTO.AllocationAllotedHeaderId = IndentDetail.Indent.Id;
                                        IndentDTO.IndentDetailArray[i].AllotedHeaderObjectId = IndentDetail.Indent.Id;
                                        AllocationDTO.AllotedObjectTypeId = EntityConstant.ObjectIndentDetail;
                                        IndentDTO.IndentDetailArray[i].AllotedObjectTypeId = EntityConstant.ObjectIndentDetail;
                                        // The allotted object is the source detail id that the DTO
                                        // already holds, not the Id of the loaded object.
                                        AllocationDTO.AllocationAllotedObjectId = IndentDTO.IndentDetailArray[i].IndentDetailDocumentId;
                                        IndentDTO.IndentDetailArray[i].AllotedObjectId = IndentDTO.IndentDetailArray[i].IndentDetailDocumentId;
                                        // Negated planned quantity, as in the MM-head rows.
                                        AllocationDTO.AllocationQuantity = Indent.IndentDetailArray[i].PlannedQuantity - (2 * (Indent.IndentDetailArray[i].PlannedQuantity));

                                        // Same five-field filter as the MM-head rows. For example,
                                        // a source Indent with Id -1 makes AllotedHeaderObjectId
                                        // -1, and the row is skipped.
                                        if (IndentDTO.IndentDetailArray[i].AllotedBizTransactionTypeId != -1 && IndentDTO.IndentDetailArray[i].AllotedHeaderTypeId != -1 && IndentDTO.IndentDetailArray[i].AllotedHeaderObjectId != -1 && IndentDTO.IndentDetailArray[i].AllotedObjectTypeId != -1 && IndentDTO.IndentDetailArray[i].AllotedObjectId != -1)
                                        {
                                            AllocationList.Add(AllocationDTO);
                                        }

                                        // Material rows are added only for a detail whose DTO
                                        // entry has materials. The matching POCO detail must have
                                        // at least as many materials, because both are indexed by
                                        // j.
                                        if (IndentDTO.IndentDetailArray[i].IndentMaterialArray.Count > 0)
                                        {
                                            // Unlike the first pass, every DTO material gets a row
                                            // here regardless of TypeOfData.
                                            for (int j = 0; j < IndentDTO.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                                            {
                                                AllocationDTO = new AllocationDTO();
                                                AllocationDTO.BizTransactionTypeId = Indent.BizTransactionType.Id;
                                                AllocationDTO.ObjectHeaderTypeId = -1899997569;
                                                AllocationDTO.AllocationObjectHeaderId = Indent.Id;
                                                // Uses the material object type code and the POCO
                                                // material Id, as in the first pass, but with
                                                // AllocationType 1 and a linked allotted side.
                                                AllocationDTO.ObjectTypeId = -1899997494;
                                                AllocationDTO.AllocationObjectId = Indent.IndentDetailArray[i].IndentMaterialArray[j].Id;
                                                AllocationDTO.ProcessId = -1;
                                                AllocationDTO.AllocationType = 1;
                                                AllocationDTO.AllocationNature = IndentDetail.Indent.BizTransactionType.SelectionType;
                                                IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedForProcessOrDespatch = IndentDetail.Indent.BizTransactionType.SelectionType;
                                                AllocationDTO.AllotedBizTransactionTypeId = IndentDetail.Indent.BizTransactionType.Id;
                                                IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedBizTransactionTypeId = IndentDetail.Indent.BizTransactionType.Id;
                                                AllocationDTO.AllotedHeaderTypeId = EntityConstant.ObjectIndent;
                                                IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedHeaderTypeId = EntityConstant.ObjectIndent;
                                                AllocationDTO.AllocationAllotedHeaderId = IndentDetail.Indent.Id;
                                                IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedHeaderObjectId = IndentDetail.Indent.Id;
                                                // The allotted object type for these rows is the
                                                // indent-material type, not the indent-detail type
                                                // used for the detail row above.
                                                AllocationDTO.AllotedObjectTypeId = EntityConstant.ObjectIndentMaterial;
                                                IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedObjectTypeId = EntityConstant.ObjectIndentMaterial;
                                                // The allotted object id comes from the
                                                // AllotedObjectId already present on the DTO
                                                // material. If it arrives as -1, the filter below
                                                // drops the row.
                                                AllocationDTO.AllocationAllotedObjectId = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedObjectId;
                                                IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedObjectId = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedObjectId;
                                                // Negated final quantity. For example, FinalQuantity
                                                // 3 gives 3 - 6 = -3.
                                                AllocationDTO.AllocationQuantity = Indent.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity - (2 * (Indent.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity));
                                                // Applies the same five-field filter to the
                                                // material's link fields before the row is added.
                                                if (IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedBizTransactionTypeId != -1 && IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedHeaderTypeId != -1 && IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedHeaderObjectId != -1 && IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedObjectTypeId != -1 && IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].AllotedObjectId != -1)
                                                {
                                                    AllocationList.Add(AllocationDTO);
                                                }
                                            }
                                        }
                                    }

                                    #endregion
                                }
                            }
                        }
                    }

                }


                //### Allocation Save
                AllocationBLL.AllocationSave(AllocationList, LoginDTO, AllocTag, GenericDal, 1);

                // Success is reported only after AllocationSave returns. Any failure reaches the
                // caller as an exception, never as false.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clears the local references on both the success path and the exception path.
                ICommonFunctionFrameDAL = null;
                AllocationBLL = null;
            }
        }

        /// <summary>
        /// To Production Allocation save
        /// </summary>
        /// <param name="DTO">Data Transfer Object</param>
        /// <param name="POCO">Plain Old CLR Object</param>
        /// <param name="LoginDTO">Login Data Transfer Object</param>
        /// <returns>Returns True/False</returns>
        public bool ProductionAllocationSave(object DTO, object POCO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTOs = null, string PreviousProcess = "NP")
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAllocationBLL AllocationBLL = new AllocationBLL();
            try
            {
                // Forwards every argument unchanged, including a null
                // ProductionPreviousProcessDTOs and the default PreviousProcess "NP". The result,
                // or any exception, comes from ProductionAllocationSaveNew.
                return ProductionAllocationSaveNew(DTO, POCO, AllocTag,  EntityId,  LoginDTO,GenericDal, ProductionPreviousProcessDTOs, PreviousProcess);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                AllocationBLL = null;
            }
        }
    }
}
