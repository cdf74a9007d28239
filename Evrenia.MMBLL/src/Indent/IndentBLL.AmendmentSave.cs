/*
 * Amends a work order by first keeping a copy of its stored state and then overwriting the live
 * record with the incoming data. When CheckQty is 0 it first rejects any detail or material whose
 * new quantity is below the quantity already allotted against its allocations. The stored indent
 * is then cloned under fresh numbers from the "INDENT" series, marked cancelled and committed as a
 * snapshot, and the stored amendment counter is incremented. A second session rewrites the first
 * detail and its materials from the DTO, saves the header with the next amendment number, adjusts
 * or inserts TALLOCATION rows, sets STATUS to 0 and commits. A post-event is then fired and the
 * indent number is returned.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.GenericBusinessLayer;
using TalraVia.CustomCode;
using TalraVia.CustomCode.Allocation;
using TalraVia.DTO.Allocation;
using TalraVia.DTO.Indent;
using TalraVia.Poco;
using Evrenia.AdminDAL.Poco;

namespace Evrenia.MMBLL.Indent
{
    using Allocation = TalraVia.Poco.Allocation;
    using BOM = TalraVia.Poco.BOM;
    using Item = TalraVia.Poco.Item;
    using Lot = TalraVia.Poco.Lot;
    using Machine = TalraVia.Poco.Machine;
    using MachineType = TalraVia.Poco.MachineType;
    using NestingPlan = TalraVia.Poco.NestingPlan;
    using Process = TalraVia.Poco.Process;
    using ProcessGroup = TalraVia.Poco.ProcessGroup;
    using Routing = TalraVia.Poco.Routing;
    using SKU = TalraVia.Poco.SKU;
    using Indent = TalraVia.Poco.Indent;

    public partial class IndentBLL : IIndentBLL
    {
        //To Save Indent
        public String AmendmentWorkOrderSave(TalraVia.DTO.Indent.IndentDTO IndentDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // Four DAL sessions are used. This one is reassigned for validation, then for reading
            // the stored indent, then for the snapshot. Obj1 carries the writes to the live
            // record, Obj2 only serves lookups by id, and Obj3 loads the transaction type.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDALObj = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            IGenericBusinessBLL IGenericBusinessBLLObj = new GenericBusinessBLL();
            IFillFrameDLLEventLogDTO IFillFrameDLLEventLogDTOObj = new FillFrameDLLEventLogDTO();
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDALObj1 = null;
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDALObj2 = null;
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDALObj3 = null;
            IAllocationDAL IAllocationDALObj = new AllocationDAL();
            try
            {
                // This takes the DTO's BizTransactionTypeId, not an indent id. Its only use is as
                // the first argument to UpdateAllocationQuantityNew in the allocation section.
                int IndentId = IndentDTO.BizTransactionTypeId;

                // A nonzero CheckQty skips the whole quantity check and goes straight to saving.
                if (IndentDTO.CheckQty == 0)
                {
                    IGenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                    for (int i = 0; i < IndentDTO.IndentDetailArray.Count; i++)
                    {
                        // ABS(sum(QUANTITY)) adds up the rows whose ALLOTEDALLOCATIONID points at
                        // this detail's allocationtype 1 rows, so a negative total is compared as
                        // a positive amount.
                        String QueryText1 = @"select  ABS(sum(QUANTITY)) AllocationQtyForChecking from TALLOCATION where ALLOTEDALLOCATIONID in
                (select ALLOCATIONID from TALLOCATION where
                OBJECTHEADERID=:indentid
                and OBJECTID=:indentdetailid
                and OBJECTHEADERTYPEID=-1899997569
                and OBJECTTYPEID=-1899997529 and allocationtype=1)
";
                        var NamedParam = new String[] { "indentid", "indentdetailid" };
                        var Object = new Object[] { IndentDTO.IndentId, IndentDTO.IndentDetailArray[i].IndentDetailId };
                        // ChangedByNamedParam returns the query text with the named values put in,
                        // and the result is reassigned before it is run.
                        QueryText1 = ICommonFunctionFrameDALObj.ChangedByNamedParam(QueryText1, NamedParam, Object);
                        var AllocationListDTOList_TEMP = IGenericLazyLoadingFrameDALObj.ExceuteSelectQuery<AllocationDTO>(QueryText1, LoginDTO);
                        if (AllocationListDTOList_TEMP.Count > 0)
                        {
                            // For example, a planned quantity of 40 against an allotted total of
                            // -50 gives 40 < 50, and the amendment stops here before anything has
                            // been written.
                            if (Convert.ToDecimal(IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity) < AllocationListDTOList_TEMP[0].AllocationQtyForChecking)
                            {
                                throw new MethodNotAllowedException("Workorder amendment cannot be done for Negative Allocation Quantity " + AllocationListDTOList_TEMP[0].AllocationQtyForChecking.ToString() + " Please increase the Planned Qty");
                            }
                        }
                        // Only materials with TypeOfData 0 are checked, the same filter the
                        // allocation section uses later.
                        for (int j = 0; j < IndentDTO.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                        {
                            if (IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialTypeOfData == 0)
                            {
                                QueryText1 = @"select  ABS(sum(QUANTITY)) AllocationQtyForChecking from TALLOCATION where ALLOTEDALLOCATIONID in
                (select ALLOCATIONID from TALLOCATION where
                OBJECTHEADERID=:indentid
                and OBJECTID=:indentmaterialid
                and OBJECTHEADERTYPEID=-1899997569
                and OBJECTTYPEID=-1899997494 and allocationtype=1)
";
                                String[] NamedParam1 = new String[] { "indentid", "indentmaterialid" };
                                Object[] Object1 = new Object[] { IndentDTO.IndentId, IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialId };
                                QueryText1 = ICommonFunctionFrameDALObj.ChangedByNamedParam(QueryText1, NamedParam1, Object1);
                                AllocationListDTOList_TEMP = IGenericLazyLoadingFrameDALObj.ExceuteSelectQuery<AllocationDTO>(QueryText1, LoginDTO);
                                if (AllocationListDTOList_TEMP.Count > 0)
                                {
                                    // The extra IndentMaterialId != 0 test lets materials being
                                    // added in this amendment pass. A failure here throws
                                    // NotFoundException, while the detail check throws
                                    // MethodNotAllowedException, so callers that catch by type see
                                    // two different exception types.
                                    if (Convert.ToDecimal(IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity) < AllocationListDTOList_TEMP[0].AllocationQtyForChecking && IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialId != 0)
                                    {
                                        throw new NotFoundException("Workorder amendment cannot be done for Negative Allocation Quantity " + AllocationListDTOList_TEMP[0].AllocationQtyForChecking.ToString() + " Please increase the Planned Qty");
                                    }
                                }
                            }
                        }
                    }
                    // The validation session is closed before the same variable is given a new
                    // session for reading.
                    IGenericLazyLoadingFrameDALObj.CloseConnection();

                }

                // IndentDTOOld is set to the very object passed in, so every write through it also
                // changes IndentDTO.
                IndentDTO IndentDTOOld = new IndentDTO();
                IndentDTOOld = IndentDTO;
                // The first detail's id is kept so the rebuilt detail below keeps the same key and
                // updates the existing row instead of adding one.
                Int32 IndentDetailId = IndentDTO.IndentDetailArray[0].IndentDetailId;
                if (IndentDTOOld.IndentDetailArray[0].IndentResourceArray.Count != 0)
                {
                    // Resources are saved before any of this method's sessions write, and only
                    // when the first detail carries any.
                    SaveIndentResource(IndentDTO.IndentDetailArray[0].IndentResourceArray, LoginDTO);
                }
                Indent IndentOld = new Indent();


                IndentDTO IndentDTOOld1 = new IndentDTO();
                IGenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The snapshot is built from the stored row, not from the caller's DTO. The poco
                // is turned into a DTO and back into a new poco, which gives a separate object
                // that can take new ids.
                Indent IndentObj = IGenericLazyLoadingFrameDALObj.Get<Indent>(IndentDTO.IndentId, LoginDTO);
                IndentDTOOld1 = ICommonFunctionFrameDALObj.GenericConversionPocoToDTo<IndentDTO>(IndentObj);
                IGenericLazyLoadingFrameDALObj.Commit();
                //Getting data from Indent in TINDENT
                IndentDTOOld1.CombineIndentId = IndentDTO.CombineIndentId;
                // Because IndentDTOOld is IndentDTO, these two assignments replace the caller's
                // TaskId and CallId with the stored ones. The Task and Call lookups for the
                // rebuilt detail therefore use the stored values.
                IndentDTOOld.IndentDetailArray[0].TaskId = IndentDTOOld1.IndentDetailArray[0].TaskId;
                IndentDTOOld.IndentDetailArray[0].CallId = IndentDTOOld1.IndentDetailArray[0].CallId;
                IndentOld = ICommonFunctionFrameDALObj.GenericConversionDToToPoco<Indent>(IndentDTOOld1);

                // The old transaction type id is kept because existing allocation rows are looked
                // up under it, while new rows are inserted under the DTO's type.
                Int32 BzTransactionTypeIdold = IndentDTOOld1.BizTransactionTypeId;

                IGenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                Int32 index = 1;
                // One number is reserved for the header, one for each detail, and one for each
                // material of every detail. Example: 1 detail with 3 materials reserves 5
                // numbers, so the header gets StartNumber, the detail StartNumber+1, and the
                // materials StartNumber+2 to StartNumber+4.
                index = index + IndentOld.IndentDetailArray.Count;
                for (int i = 0; i < IndentOld.IndentDetailArray.Count; i++)
                {
                    index = index + IndentOld.IndentDetailArray[i].IndentMaterialArray.Count;
                }
                AutoNumberDTO AutoNumberDTOObj = IGenericLazyLoadingFrameDALObj.GetNumber(index, "INDENT", LoginDTO);
                // The header copy and its CombineIndent both take the first reserved number.
                IndentOld.Id = AutoNumberDTOObj.StartNumber;

                IndentOld.CombineIndent.Id = AutoNumberDTOObj.StartNumber;







                // Standard fields are applied after the header Id is set and before the child ids
                // are given out.
                IndentOld = IGenericLazyLoadingFrameDALObj.StandardFieldAssiging<Indent>("INDENT", IndentOld, LoginDTO, true);




                int counter = 0;
                // The counter is raised before each assignment, so StartNumber goes to the header
                // only. For example, two details holding 1 and 2 materials reserve 6 numbers:
                // detail 0 gets S+1, its material S+2, detail 1 gets S+3, and its materials S+4
                // and S+5.
                for (int i = 0; i < IndentOld.IndentDetailArray.Count; i++)
                {
                    counter = counter + 1;
                    // Each child is pointed at the copied parent object, so the snapshot's tree
                    // refers to the new ids rather than the stored ones.
                    IndentOld.IndentDetailArray[i].Indent = IndentOld;
                    IndentOld.IndentDetailArray[i].Id = AutoNumberDTOObj.StartNumber + counter;


                    for (int j = 0; j < IndentOld.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                    {
                        counter = counter + 1;
                        IndentOld.IndentDetailArray[i].IndentMaterialArray[j].Id = AutoNumberDTOObj.StartNumber + counter;
                        IndentOld.IndentDetailArray[i].IndentMaterialArray[j].IndentDetail = IndentOld.IndentDetailArray[i];
                    }
                }

                // The log entry needs IndentOld.Id, so it is built only after the new number has
                // been assigned.
                var businessEventLogDTO = IFillFrameDLLEventLogDTOObj.FillEventLog("Save Amendment WorkOrder", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999773, -1, -1, IndentOld.Id, -1, LoginDTO.WorkOUId, LoginDTO);

                //Inserting converted data from  Indent.tbl into TINDENT
                IndentOld.Status = (byte)ProjectConstants.Status.Cancle;
                // The stored row's counter is raised in SQL and flushed before the snapshot is
                // saved. Its id differs from the snapshot's new Id, so the two rows are separate.
                IGenericLazyLoadingFrameDALObj.ExceuteQuery(@"UPDATE TINDENT SET AMENDMENTSLNO=AMENDMENTSLNO+1 where INDENTID=" + IndentDTO.IndentId.ToString(), LoginDTO);
                IGenericLazyLoadingFrameDALObj.SessionFlush();
                // The snapshot takes the amendment number the caller sent, and the live header
                // gets that number plus one. For example, 2 in the DTO gives 2 on the snapshot and
                // 3 on the live record.
                IndentOld.AmendmentSlNo = IndentDTO.IndentAmendmentSlNo;

                IGenericLazyLoadingFrameDALObj.Save<Indent>(IndentOld, LoginDTO, businessEventLogDTO);

                int AmendmentNo = IndentOld.AmendmentSlNo + 1;

                // The snapshot and the counter increment are committed here, separately from
                // everything written through Obj1 below.
                IGenericLazyLoadingFrameDALObj.Commit();





                IGenericLazyLoadingFrameDALObj1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // The caller's DTO becomes the live header object, keeping the existing IndentId
                // as its Id.
                Indent IndentPickedForUpdation = ICommonFunctionFrameDALObj.GenericConversionDToToPoco<Indent>(IndentDTO);
                List<IndentDetail> IndentDetailSaveOrReviseArray_New = new List<IndentDetail>();
                List<IndentMaterial> IndentMaterialArray_New = new List<IndentMaterial>();
                // Numbers are reserved only for children whose id is 0, plus one. For example,
                // three materials of which one is new give index 2.
                index = 1;
                for (int i = 0; i < IndentDTO.IndentDetailArray.Count; i++)
                {
                    if (IndentDTO.IndentDetailArray[i].IndentDetailId == 0)
                    { index = index + 1; }

                    for (int j = 0; j < IndentDTO.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                    {
                        if (IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialId == 0)
                        { index = index + 1; }
                    }
                }

                AutoNumberDTO NumberTable = new AutoNumberDTO();
                NumberTable = IGenericLazyLoadingFrameDALObj1.GetNumber(index, "INDENT", LoginDTO);

                // Here the counter is used before it is raised, so the first new material gets
                // StartNumber itself and the second gets StartNumber+1. This differs from the
                // snapshot numbering, which skips StartNumber for the header.
                counter = 0;

                IGenericLazyLoadingFrameDALObj2 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                IndentDetail IndentDetailObj = new IndentDetail();
                // Only IndentDetailArray[0] is rebuilt and saved, even though the validation and
                // the number count cover every detail. The lookups passed -1 fill references that
                // are not taken from the DTO.
                IndentDetailObj.Task = IGenericLazyLoadingFrameDALObj2.Get<CRMDAL.Poco.Task>(IndentDTO.IndentDetailArray[0].TaskId, LoginDTO);
                IndentDetailObj.Call = IGenericLazyLoadingFrameDALObj2.Get<CRMDAL.Poco.Call>(IndentDTO.IndentDetailArray[0].CallId, LoginDTO);
                IndentDetailObj.Allocation = IGenericLazyLoadingFrameDALObj2.Get<MAllocation>(IndentDTO.IndentDetailArray[0].AllocationId, LoginDTO);
                IndentDetailObj.BeamLot = IGenericLazyLoadingFrameDALObj2.Get<Lot>(-1, LoginDTO);
                IndentDetailObj.Id = IndentDetailId;
                IndentDetailObj.Indent = IndentPickedForUpdation;
                IndentDetailObj.IndentBeamType = 0;
                IndentDetailObj.IndentDetailDocument = IGenericLazyLoadingFrameDALObj2.Get<IndentDetail>(-1, LoginDTO); ;
                IndentDetailObj.Item = IGenericLazyLoadingFrameDALObj2.Get<Item>(IndentDTO.IndentDetailArray[0].ItemId, LoginDTO);
                IndentDetailObj.LinkType = IGenericLazyLoadingFrameDALObj2.Get<FrameworkDAL.Poco.Entity.Entity>(IndentDTO.IndentDetailArray[0].LinkTypeId, LoginDTO);
                IndentDetailObj.Machine = IGenericLazyLoadingFrameDALObj2.Get<Machine>(-1, LoginDTO);
                IndentDetailObj.MachineType = IGenericLazyLoadingFrameDALObj2.Get<MachineType>(-1, LoginDTO);
                IndentDetailObj.MetersPerPiece = 0;
                IndentDetailObj.MMDetail = IGenericLazyLoadingFrameDALObj2.Get<MMDetail>(IndentDTO.IndentDetailArray[0].MMDetailId, LoginDTO);
                IndentDetailObj.NestingPlan = IGenericLazyLoadingFrameDALObj2.Get<NestingPlan>(IndentDTO.IndentDetailArray[0].NestingPlanId, LoginDTO);
                IndentDetailObj.PlannedQuantity = IndentDTO.IndentDetailArray[0].IndentDetailPlannedQuantity;
                IndentDetailObj.PlannedQuantityForAllocation = IndentDTO.IndentDetailArray[0].IndentDetailPlannedQuantityForAllocation;
                IndentDetailObj.Priority = 1;
                IndentDetailObj.ProcessGroup = IGenericLazyLoadingFrameDALObj2.Get<ProcessGroup>(-1, LoginDTO);
                IndentDetailObj.Rate = IndentDTO.IndentDetailArray[0].IndentDetailRate;
                IndentDetailObj.ReleaseDate = IndentDTO.IndentDetailArray[0].IndentDetailReleaseDate;
                IndentDetailObj.ReleaseStatus = IndentDTO.IndentDetailArray[0].IndentDetailReleaseStatus;
                IndentDetailObj.Remarks = IndentDTO.IndentDetailArray[0].IndentDetailRemarks;
                IndentDetailObj.Routing = IGenericLazyLoadingFrameDALObj2.Get<Routing>(IndentDTO.IndentDetailArray[0].RoutingId, LoginDTO);
                IndentDetailObj.SKU = IGenericLazyLoadingFrameDALObj2.Get<SKU>(IndentDTO.IndentDetailArray[0].SKUId, LoginDTO);
                IndentDetailObj.SlNo = 1;
                // The BOM is a new object given Id -1 rather than an entity loaded through Obj2.
                IndentDetailObj.Bom = new BOM(); IndentDetailObj.Bom.Id = -1;
                IndentDetailObj.WorkPlanDetail = IGenericLazyLoadingFrameDALObj2.Get<WorkPlanDetail>(-1, LoginDTO);
                IndentDetailObj.GenerateAllocation = IGenericLazyLoadingFrameDALObj2.Get<MAllocation>(IndentDTO.IndentDetailArray[0].GenerateAllocationId, LoginDTO);
                IndentDetailObj.RoutingDetailId = IndentDTO.IndentDetailArray[0].RoutingDetailId;
                IGenericLazyLoadingFrameDALObj1.SaveOrUpdateGeneric(IndentDetailObj, LoginDTO);
                // The rebuilt detail is listed so each material can point at it and the allocation
                // loop can walk it.
                IndentDetailSaveOrReviseArray_New.Add(IndentDetailObj);
                for (int j = 0; j < IndentDTO.IndentDetailArray[0].IndentMaterialArray.Count; j++)
                {
                    IndentMaterial IndentMaterialObj = new IndentMaterial();
                    IndentMaterialObj.AdjustQuantity = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialAdjustQuantity;
                    IndentMaterialObj.FinalQuantity = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialFinalQuantity;

                    // New materials take the next reserved number and are inserted with Save.
                    // Existing ones keep their id and go through SaveOrUpdateGeneric.
                    if (IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialId == 0)
                    {
                        IndentMaterialObj.Id = NumberTable.StartNumber + counter;
                        counter = counter + 1;
                    }
                    else
                    {
                        IndentMaterialObj.Id = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialId;
                    }
                    IndentMaterialObj.IndentDetail = IndentDetailSaveOrReviseArray_New[0];
                    IndentMaterialObj.Item = IGenericLazyLoadingFrameDALObj2.Get<Item>(IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].ItemId, LoginDTO);
                    IndentMaterialObj.Level = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialLevel;
                    IndentMaterialObj.MaterialRequiredPer = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialMaterialRequiredPer;
                    IndentMaterialObj.MaterialSlNo = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialMaterialSlNo;
                    IndentMaterialObj.NetQuantity = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialNetQuantity;
                    IndentMaterialObj.Process = IGenericLazyLoadingFrameDALObj2.Get<Process>(IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].ProcessId, LoginDTO);
                    IndentMaterialObj.ProcessForItem = IGenericLazyLoadingFrameDALObj2.Get<Item>(IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].ProcessForItemId, LoginDTO);
                    IndentMaterialObj.ProcessForQty = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialProcessForQty;
                    // RequiredQuantity is not read from the DTO; it always equals FinalQuantity.
                    IndentMaterialObj.RequiredQuantity = IndentMaterialObj.FinalQuantity;
                    IndentMaterialObj.SKU = IGenericLazyLoadingFrameDALObj2.Get<SKU>(IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].SKUId, LoginDTO);
                    // Serial numbers are reassigned by position, 1 to n, whatever order numbers
                    // the DTO carried.
                    IndentMaterialObj.SlNo = Convert.ToInt16(j + 1);
                    IndentMaterialObj.TotalQuantity = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialTotalQuantity;
                    IndentMaterialObj.Type = 0;
                    IndentMaterialObj.TypeOfData = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialTypeOfData;
                    IndentMaterialObj.UOM = IGenericLazyLoadingFrameDALObj2.Get<FrameworkDAL.Poco.UOM.UOM>(IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].UOMId, LoginDTO);
                    IndentMaterialObj.WastePercentage = IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialWastePercentage;
                    IndentMaterialObj.Remarks = "NONE";
                    if (IndentDTO.IndentDetailArray[0].IndentMaterialArray[j].IndentMaterialId == 0)
                    {
                        IGenericLazyLoadingFrameDALObj1.Save<IndentMaterial>(IndentMaterialObj, LoginDTO);
                    }
                    else
                    {
                        IGenericLazyLoadingFrameDALObj1.SaveOrUpdateGeneric(IndentMaterialObj, LoginDTO);
                    }
                    IndentMaterialArray_New.Add(IndentMaterialObj);
                }

                // The live header is copied field by field into a new object with the same Id. Its
                // AmendmentSlNo is the incremented number, and its detail list is empty because
                // the detail and materials have already been saved on their own.
                Indent IndentObj_new = new Indent();
                IndentObj_new.Id = IndentPickedForUpdation.Id;
                IndentObj_new.AmendmentSlNo = Convert.ToInt16(AmendmentNo);
                IndentObj_new.BizTransactionType = IndentPickedForUpdation.BizTransactionType;
                IndentObj_new.ChangeReason = IndentPickedForUpdation.ChangeReason;
                IndentObj_new.ChangeRemarks = IndentPickedForUpdation.ChangeRemarks;
                IndentObj_new.CombineIndent = IndentPickedForUpdation.CombineIndent;
                IndentObj_new.ExpectedCompletionDate = IndentPickedForUpdation.ExpectedCompletionDate;
                IndentObj_new.ExpectedFirstDeliveryDate = IndentPickedForUpdation.ExpectedFirstDeliveryDate;
                IndentObj_new.IndentDate = IndentPickedForUpdation.IndentDate;
                IndentObj_new.IndentNumber = IndentPickedForUpdation.IndentNumber;
                IndentObj_new.IndentType = IndentPickedForUpdation.IndentType;
                IndentObj_new.IsBatchRequired = IndentPickedForUpdation.IsBatchRequired;
                IndentObj_new.Nature = IndentPickedForUpdation.Nature;
                IndentObj_new.OU = IndentPickedForUpdation.OU;
                IndentObj_new.PartyBranch = IndentPickedForUpdation.PartyBranch;
                IndentObj_new.Period = IndentPickedForUpdation.Period;
                IndentObj_new.PlannedNumberOfMachine = IndentPickedForUpdation.PlannedNumberOfMachine;
                IndentObj_new.Process = IndentPickedForUpdation.Process;
                IndentObj_new.Receivedby = IndentPickedForUpdation.Receivedby;
                IndentObj_new.ReceivedOn = IndentPickedForUpdation.ReceivedOn;
                IndentObj_new.ReferenceDate = IndentPickedForUpdation.ReferenceDate;
                IndentObj_new.ReferenceNumber = IndentPickedForUpdation.ReferenceNumber;
                IndentObj_new.Remarks = IndentPickedForUpdation.Remarks;
                IndentObj_new.Status = IndentPickedForUpdation.Status;
                IndentObj_new.Version = IndentPickedForUpdation.Version;
                IndentObj_new.WorkCenter = IndentPickedForUpdation.WorkCenter;
                IndentObj_new.ChangeRemarks = IndentPickedForUpdation.ChangeRemarks;
                IndentObj_new.IndentDetailArray = new List<IndentDetail>();
                IndentObj_new = IGenericLazyLoadingFrameDALObj1.StandardFieldAssiging<Indent>("INDENT", IndentObj_new, LoginDTO, true);
                IGenericLazyLoadingFrameDALObj1.SaveOrUpdateGeneric((object)IndentObj_new, LoginDTO);

                IGenericLazyLoadingFrameDALObj3 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The transaction type is read from the DTO's new type id, and its flags decide
                // which allocation rows are inserted.
                BIZTransactionType BIZTransactionTypeObj = IGenericLazyLoadingFrameDALObj3.Get<BIZTransactionType>(IndentDTO.BizTransactionTypeId, LoginDTO);

                #region AllocationInsert

                for (int i = 0; i < IndentDetailSaveOrReviseArray_New.Count; i++)
                {
                    // Existing allocations are looked up under the old transaction type. When any
                    // are found, UpdateAllocationQuantityNew only builds SQL text, which is then
                    // run on Obj1 to set the quantity to PlannedQuantityForAllocation.
                    IList<Allocation> AllocationListDTO = IAllocationDALObj.GetWorkOrderAmendmentAllocation(BzTransactionTypeIdold, -1899997569, IndentDTO.IndentId, -1899997529, IndentDetailSaveOrReviseArray_New[i].Id, LoginDTO);

                    if (AllocationListDTO.Count > 0)
                    {
                        string queryText = IAllocationDALObj.UpdateAllocationQuantityNew(IndentId, BzTransactionTypeIdold, -1899997569, IndentPickedForUpdation.Id, -1899997529, IndentDetailSaveOrReviseArray_New[i].Id, IndentDetailSaveOrReviseArray_New[i].PlannedQuantityForAllocation);
                        IGenericLazyLoadingFrameDALObj1.ExceuteUpdateQuery(queryText, LoginDTO);
                    }
                    else
                    {
                        // Rows are inserted only when IsPendingPost is 0. PendingForProcess 0 adds
                        // a row with ALLOCATIONNATURE 0, and PendingForStock 0 adds one with
                        // ALLOCATIONNATURE 1, so both can be added, each with its own number. Each
                        // new row's ALLOTEDALLOCATIONID equals its own ALLOCATIONID.
                        if (BIZTransactionTypeObj.IsPendingPost == 0)
                        {
                            if (BIZTransactionTypeObj.PendingForProcess == 0)
                            {
                                AutoNumberDTO NumberTable_TEMP3 = IGenericLazyLoadingFrameDALObj1.GetNumber(1, "ALLOCATION", LoginDTO);
                                string QueryText_TEMP = @"INSERT INTO TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY,MODIFIEDON) VALUES(" +
                                NumberTable_TEMP3.StartNumber.ToString() + "," + BIZTransactionTypeObj.Id.ToString() + "," + (-1899997569).ToString() + "," + IndentDetailSaveOrReviseArray_New[i].Indent.Id.ToString() + "," + (-1899997529).ToString() + "," + IndentDetailSaveOrReviseArray_New[i].Id.ToString() + "," + 0.ToString() + "," + 0.ToString()
                                + "," + IndentDetailSaveOrReviseArray_New[i].PlannedQuantityForAllocation.ToString() + "," + (-1).ToString() + "," + NumberTable_TEMP3.StartNumber.ToString() + "," + 0.ToString() + "," + 0.ToString() + "," + 0.ToString() + "," + 0.ToString() + ",getdate())";
                                IGenericLazyLoadingFrameDALObj1.ExceuteUpdateQuery(QueryText_TEMP, LoginDTO);
                            }
                            if (BIZTransactionTypeObj.PendingForStock == 0)
                            {
                                AutoNumberDTO NumberTable_TEMP3 = IGenericLazyLoadingFrameDALObj1.GetNumber(1, "ALLOCATION", LoginDTO);
                                string QueryText_TEMP = @"INSERT INTO TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY,MODIFIEDON) VALUES(" +
                               NumberTable_TEMP3.StartNumber.ToString() + "," + BIZTransactionTypeObj.Id.ToString() + "," + (-1899997569).ToString() + "," + IndentDetailSaveOrReviseArray_New[i].Indent.Id.ToString() + "," + (-1899997529).ToString() + "," + IndentDetailSaveOrReviseArray_New[i].Id.ToString() + "," + 0.ToString() + "," + 1.ToString()
                               + "," + IndentDetailSaveOrReviseArray_New[i].PlannedQuantityForAllocation.ToString() + "," + (-1).ToString() + "," + NumberTable_TEMP3.StartNumber.ToString() + "," + 0.ToString() + "," + 0.ToString() + "," + 0.ToString() + "," + 0.ToString() + ",getdate())";
                                IGenericLazyLoadingFrameDALObj1.ExceuteUpdateQuery(QueryText_TEMP, LoginDTO);
                            }

                        }


                    }
                }

                for (int j = 0; j < IndentMaterialArray_New.Count; j++)
                {
                    if (IndentMaterialArray_New[j].TypeOfData == 0)
                    {
                        // Material rows follow the same update-or-insert rule, using FinalQuantity
                        // as the quantity. Unlike the detail inserts, these INSERT statements do
                        // not set MODIFIEDON.
                        IList<Allocation> AllocationListDTO = IAllocationDALObj.GetWorkOrderAmendmentAllocation(BzTransactionTypeIdold, -1899997569, IndentDTO.IndentId, -1899997494, IndentMaterialArray_New[j].Id, LoginDTO);
                        if (AllocationListDTO.Count > 0)
                        {
                            string queryText = IAllocationDALObj.UpdateAllocationQuantityNew(IndentId, BzTransactionTypeIdold, -1899997569, IndentDTO.IndentId, -1899997494, IndentMaterialArray_New[j].Id, IndentMaterialArray_New[j].FinalQuantity);
                            IGenericLazyLoadingFrameDALObj1.ExceuteUpdateQuery(queryText, LoginDTO);
                        }

                        else
                        {


                            if (BIZTransactionTypeObj.IsPendingPost == 0)
                            {
                                if (BIZTransactionTypeObj.PendingForProcess == 0)
                                {
                                    AutoNumberDTO NumberTable_TEMP3 = IGenericLazyLoadingFrameDALObj1.GetNumber(1, "ALLOCATION", LoginDTO);
                                    string QueryText_TEMP = @"INSERT INTO TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY) VALUES(" +
                                   NumberTable_TEMP3.StartNumber.ToString() + "," + BIZTransactionTypeObj.Id.ToString() + "," + (-1899997569).ToString() + "," + IndentMaterialArray_New[j].IndentDetail.Indent.Id.ToString() + "," + (-1899997494).ToString() + "," + IndentMaterialArray_New[j].Id.ToString() + "," + 0.ToString() + "," + 0.ToString()
                                   + "," + IndentMaterialArray_New[j].FinalQuantity.ToString() + "," + (-1).ToString() + "," + NumberTable_TEMP3.StartNumber.ToString() + "," + 0.ToString() + "," + 0.ToString() + "," + 0.ToString() + "," + 0.ToString() + ")";
                                    IGenericLazyLoadingFrameDALObj1.ExceuteUpdateQuery(QueryText_TEMP, LoginDTO);
                                }

                                if (BIZTransactionTypeObj.PendingForStock == 0)
                                {
                                    AutoNumberDTO NumberTable_TEMP3 = IGenericLazyLoadingFrameDALObj1.GetNumber(1, "ALLOCATION", LoginDTO);
                                    string QueryText_TEMP = @"INSERT INTO TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY) VALUES(" +
                                   NumberTable_TEMP3.StartNumber.ToString() + "," + BIZTransactionTypeObj.Id.ToString() + "," + (-1899997569).ToString() + "," + IndentMaterialArray_New[j].IndentDetail.Indent.Id.ToString() + "," + (-1899997494).ToString() + "," + IndentMaterialArray_New[j].Id.ToString() + "," + 0.ToString() + "," + 1.ToString()
                                   + "," + IndentMaterialArray_New[j].FinalQuantity.ToString() + "," + (-1).ToString() + "," + NumberTable_TEMP3.StartNumber.ToString() + "," + 0.ToString() + "," + 0.ToString() + "," + 0.ToString() + "," + 0.ToString() + ")";
                                    IGenericLazyLoadingFrameDALObj1.ExceuteUpdateQuery(QueryText_TEMP, LoginDTO);
                                }

                            }
                        }

                    }
                }

                #endregion


                // STATUS is set to 0 on the live indent row through Obj1, inside the same
                // transaction as the detail, material and allocation writes.
                string updateQuery = "UPDATE TINDENT SET STATUS=0 WHERE INDENTID=" + IndentDTOOld.IndentId.ToString();
                IGenericLazyLoadingFrameDALObj1.ExceuteUpdateQuery(updateQuery, LoginDTO);

                IGenericLazyLoadingFrameDALObj1.Commit();

                // The post-event is raised only after the commit succeeds, with the same event
                // number given to FillEventLog.
                ICommonFunctionFrameDALObj.PostEventTrigger(IndentDTO, -1399999773, LoginDTO, -1, -1);

                // The returned number comes from the caller's DTO, not from the saved copy.
                return IndentPickedForUpdation.IndentNumber;
            }
            catch (Exception)
            {
                // Only the last session held by IGenericLazyLoadingFrameDALObj and the write
                // session are rolled back. Then throw rethrows the original exception with its
                // stack trace.
                if (IGenericLazyLoadingFrameDALObj != null)
                {
                    IGenericLazyLoadingFrameDALObj.Rollback();
                }
                if (IGenericLazyLoadingFrameDALObj1 != null)
                {
                    IGenericLazyLoadingFrameDALObj1.Rollback();
                }
                throw;
            }
            finally
            {
                // The lookup and transaction-type sessions are closed on every path, whether or
                // not an exception occurred.
                if (IGenericLazyLoadingFrameDALObj2 != null) { IGenericLazyLoadingFrameDALObj2.CloseConnection(); }
                if (IGenericLazyLoadingFrameDALObj3 != null) { IGenericLazyLoadingFrameDALObj3.CloseConnection(); }
                IGenericLazyLoadingFrameDALObj = null; ICommonFunctionFrameDALObj = null; IGenericBusinessBLLObj = null; IFillFrameDLLEventLogDTOObj = null; IGenericLazyLoadingFrameDALObj1 = null; IGenericLazyLoadingFrameDALObj2 = null; IAllocationDALObj = null;
            }
        }
    }
}
