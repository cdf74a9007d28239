/*
 * Saves an amendment to an existing indent through the caller's data-access session, and keeps the
 * state before the amendment as a separate copy. When CheckQty is 0, it first rejects amendments
 * whose planned or final quantities fall below what has already been drawn from allocations. It
 * then reads the stored indent through a short-lived session of its own, gives that snapshot fresh
 * auto numbers and saves it with status 3. Next it rewrites the first detail and its materials
 * from the incoming DTO, raises the live header's amendment serial number, and updates or inserts
 * allocation rows for that detail and its type-0 materials. Finally it sets the live indent's
 * status to 0, fires the amendment event trigger and returns the indent number; the shared session
 * is flushed once here but never committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.MMBLL.Indent;
using TalraVia.CustomCode.Allocation;
using TalraVia.DTO.Allocation;
using TalraVia.DTO.Indent;
using TalraVia.Poco;

namespace Evrenia.MMBLL.Indent
{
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
    public partial class IndentBLL:IIndentBLL
    {

        #region

        /// <summary>
        /// Writes everything through SameGenericDal, which the caller owns and must commit.
        /// IndentDTO must hold at least one detail, because element 0 is read without a check. The
        /// method returns the amended indent's number, and any exception raised along the way
        /// reaches the caller.
        /// </summary>
        private string AmendmentWorkOrderSaveSameSession(IndentDTO IndentDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameGenericDal)
        {
 // Stays null until the stored indent is read; it then holds a separate session that is committed
 // straight after that single read.
 IGenericLazyLoadingFrameDAL GenericDAL = null;
 ICommonFunctionFrameDAL commonFunctionMethod = new CommonFunctionFrameDAL();
 IFillFrameDLLEventLogDTO fillEventLogObj = new FillFrameDLLEventLogDTO();
 // Finds existing allocations and builds allocation update SQL; that SQL text is run through
 // SameGenericDal, not through this object.
 IAllocationDAL allocationdal = new AllocationDAL();
            try
            {
                // Taken from the incoming DTO, whereas bizType below is read from the stored
                // indent; both values go to UpdateAllocationQuantityNew.
                int indextypeID = IndentDTO.BizTransactionTypeId;
                //check qty
                if (IndentDTO.CheckQty == 0)
                {

                    // This check runs only when CheckQty is 0. For each detail, the planned
                    // quantity must not be less than the absolute sum of the quantities already
                    // drawn from its type-1 allocations. For example, if 40 has been drawn, a plan
                    // of 30 throws and a plan of 40 or more passes.
                    for (int cnt = 0; cnt < IndentDTO.IndentDetailArray.Count; cnt++)
                    {
                        // The outer ALLOTEDALLOCATIONID filter sums every allocation that points
                        // at one of this detail's type-1 allocations, so quantities drawn against
                        // the detail are counted, not the type-1 rows themselves.
                        string query_QuantityAllocation1 = "select  ABS(sum(QUANTITY)) AllocationQtyForChecking from TALLOCATION where ALLOTEDALLOCATIONID in\r\n                (select ALLOCATIONID from TALLOCATION where\r\n                OBJECTHEADERID=:indentid\r\n                and OBJECTID=:indentdetailid\r\n                and OBJECTHEADERTYPEID=-1899997569\r\n                and OBJECTTYPEID=-1899997529 and allocationtype=1)\r\n";
                        string[] namedParameters_QuantityAllocation1 = { "indentid", "indentdetailid" };
                        object[] values_QuantityAllocation1 = { IndentDTO.IndentId, IndentDTO.IndentDetailArray[cnt].IndentDetailId };
                        // Substitutes the indent id and detail id into the named placeholders
                        // before the text is executed.
                        query_QuantityAllocation1 = commonFunctionMethod.ChangedByNamedParam (query_QuantityAllocation1, namedParameters_QuantityAllocation1, values_QuantityAllocation1);
                        IList<AllocationDTO> QuantityAllocationDTO1 = SameGenericDal.ExceuteSelectQuery<AllocationDTO>(query_QuantityAllocation1, LoginDTO);
                        if (QuantityAllocationDTO1.Count > 0)
                        {
                            if (Convert.ToDecimal(IndentDTO.IndentDetailArray[cnt].IndentDetailPlannedQuantity) < QuantityAllocationDTO1[0].AllocationQtyForChecking)
                            {
                                throw new MethodNotAllowedException("Workorder amendment cannot be done for Negative Allocation Quantity " + QuantityAllocationDTO1[0].AllocationQtyForChecking.ToString() + " Please increase the Planned Qty");
                            }
                        }
                        // The materials of each detail are checked in the same pass, straight
                        // after the detail itself.
                        for (int matcnt = 0; matcnt < IndentDTO.IndentDetailArray[cnt].IndentMaterialArray.Count; matcnt++)
                        {
                            // Only materials with TypeOfData 0 are checked; materials of any other
                            // type pass without a query.
                            if (IndentDTO.IndentDetailArray[cnt].IndentMaterialArray[matcnt].IndentMaterialTypeOfData == 0)
                            {

                                // Same shape as the detail query, but keyed by the material id and
                                // the material object type constant.
                                string query_QuantityAllocation = "select  ABS(sum(QUANTITY)) AllocationQtyForChecking from TALLOCATION where ALLOTEDALLOCATIONID in\r\n                (select ALLOCATIONID from TALLOCATION where\r\n                OBJECTHEADERID=:indentid\r\n                and OBJECTID=:indentmaterialid\r\n                and OBJECTHEADERTYPEID=-1899997569\r\n                and OBJECTTYPEID=-1899997494 and allocationtype=1)\r\n";
                                string[] namedParameters_QuantityAllocation = { "indentid", "indentmaterialid" };
                                object[] values_QuantityAllocation = { IndentDTO.IndentId, IndentDTO.IndentDetailArray[cnt].IndentMaterialArray[matcnt].IndentMaterialId };
                                query_QuantityAllocation = commonFunctionMethod.ChangedByNamedParam (query_QuantityAllocation, namedParameters_QuantityAllocation, values_QuantityAllocation);
                                IList<AllocationDTO> QuantityAllocationDTO = SameGenericDal.ExceuteSelectQuery<AllocationDTO>(query_QuantityAllocation, LoginDTO);
                                if (QuantityAllocationDTO.Count > 0)
                                {

                                    // The comparison uses FinalQuantity. Materials with id 0 are
                                    // skipped, since they get their ids from auto numbers further
                                    // down.
                                    if ((Convert.ToDecimal(IndentDTO.IndentDetailArray[cnt].IndentMaterialArray[matcnt].IndentMaterialFinalQuantity) < QuantityAllocationDTO[0].AllocationQtyForChecking) && (IndentDTO.IndentDetailArray[cnt].IndentMaterialArray[matcnt].IndentMaterialId != 0))
                                    {
                                        // A material shortfall raises NotFoundException, while a
                                        // detail shortfall raises MethodNotAllowedException, even
                                        // though the message text is the same.
                                        throw new NotFoundException("Workorder amendment cannot be done for Negative Allocation Quantity " + QuantityAllocationDTO[0].AllocationQtyForChecking.ToString() + " Please increase the Planned Qty");
                                    }
                                }
                            }
                        }
                    }
                }
                IndentDTO indentDTO = new IndentDTO();
                // After this assignment indentDTO and IndentDTO are the same object, and the new
                // instance is discarded. Writes through indentDTO, such as TaskId and CallId
                // below, therefore change the caller's DTO.
                indentDTO = IndentDTO;
                // Kept so that the rewritten detail further down reuses the incoming first
                // detail's id and updates that row instead of adding a new one.
                int UUIndentDetailId = IndentDTO.IndentDetailArray[0].IndentDetailId;


                #region Resource Save
                // Only the first detail's resources are saved, and null is passed as the third
                // argument.
                if (indentDTO.IndentDetailArray[0].IndentResourceArray.Count != 0)
                {
                    SaveIndentResource(IndentDTO.IndentDetailArray[0].IndentResourceArray, LoginDTO, null);

                }
                #endregion resource save

                #region nhibernate
                TalraVia.Poco.Indent PocoIndentObj = new TalraVia.Poco.Indent();
                IndentDTO IndentDTOObj = new IndentDTO();
                // A session separate from SameGenericDal reads the indent as stored before any
                // indent rows are written below. It is committed right after the read.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.Indent PocoIndentObj1 = GenericDAL.Get<TalraVia.Poco.Indent>(IndentDTO.IndentId,LoginDTO);
                IndentDTOObj = commonFunctionMethod.GenericConversionPocoToDTo<IndentDTO>(PocoIndentObj1);
                GenericDAL.Commit();
                #endregion
                // The stored snapshot takes the incoming CombineIndentId, and the incoming first
                // detail takes the stored TaskId and CallId. The rewritten detail therefore keeps
                // the task and call it already had, whatever the caller sent.
                IndentDTOObj.CombineIndentId = IndentDTO.CombineIndentId;
                indentDTO.IndentDetailArray[0].TaskId = IndentDTOObj.IndentDetailArray[0].TaskId;
                indentDTO.IndentDetailArray[0].CallId = IndentDTOObj.IndentDetailArray[0].CallId;

                // Converted from the stored snapshot, this object becomes the history copy; its
                // header, detail and material ids are all replaced below.
                PocoIndentObj = commonFunctionMethod.GenericConversionDToToPoco<TalraVia.Poco.Indent>(IndentDTOObj);

                #region IndentLog
                // The same event id is used for the copy's event log entry and for the trigger
                // posted at the end.
                Int32 SaveAmendmentWorkOrderEventid = -1399999773;

                #endregion
                #region Save Copy of Indent
                // The transaction type of the stored indent, used when looking up existing
                // allocations in the loops below.
                var bizType = IndentDTOObj.BizTransactionTypeId;
                #region Autonumber
                int PreferenceId = 1;
                // One auto number is reserved for the header, one for each detail, and one for
                // each material of every detail. For example, 1 detail with 3 materials
                // reserves 5 numbers.
                PreferenceId = PreferenceId + PocoIndentObj.IndentDetailArray.Count;
                PreferenceId = PreferenceId + PocoIndentObj.IndentDetailArray.Sum(d => d.IndentMaterialArray.Count);
                // Reserves a block of PreferenceId consecutive numbers from the INDENT sequence,
                // starting at StartNumber.
                var autoNoIndent = SameGenericDal.GetNumber(PreferenceId, "INDENT", LoginDTO);
                PocoIndentObj.Id = autoNoIndent.StartNumber;
                // The header and its combine indent both take StartNumber, so the copy's combine
                // indent points at the copy itself and not at the live indent's group.
                PocoIndentObj.CombineIndent.Id = autoNoIndent.StartNumber;
                #endregion
                PocoIndentObj = SameGenericDal.StandardFieldAssiging<TalraVia.Poco.Indent>("INDENT", PocoIndentObj, LoginDTO, true);
                int IndentHeaderAutonumberSequeceCount = 0;
                // Numbers are handed out in depth-first order. For example, 2 details with 2 and 1
                // materials give header S, detail S+1, materials S+2 and S+3, detail S+4 and
                // material S+5, which is exactly the 6 numbers reserved.
                for (int i = 0; i < PocoIndentObj.IndentDetailArray.Count; i++)
                {
                    IndentHeaderAutonumberSequeceCount = IndentHeaderAutonumberSequeceCount + 1;
                    // Back-references are set to the copy, so the copied details and materials
                    // hang under the new header and not the live one.
                    PocoIndentObj.IndentDetailArray[i].Indent = PocoIndentObj;
                    PocoIndentObj.IndentDetailArray[i].Id = autoNoIndent.StartNumber + IndentHeaderAutonumberSequeceCount;
                    for (int j = 0; j < PocoIndentObj.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                    {
                        IndentHeaderAutonumberSequeceCount = IndentHeaderAutonumberSequeceCount + 1;
                        PocoIndentObj.IndentDetailArray[i].IndentMaterialArray[j].Id = autoNoIndent.StartNumber + IndentHeaderAutonumberSequeceCount;
                        PocoIndentObj.IndentDetailArray[i].IndentMaterialArray[j].IndentDetail = PocoIndentObj.IndentDetailArray[i];
                    }
                }

                EventLogDTO IndentEvnt = fillEventLogObj.FillEventLog("Save Amendment WorkOrder", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, SaveAmendmentWorkOrderEventid, -1, -1, PocoIndentObj.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                // Status 3 marks the copy; the live indent is set to status 0 near the end.
                PocoIndentObj.Status = 3;
                #endregion
                // The copy keeps the incoming amendment serial number, and the live header gets
                // one more. For example, an incoming 2 leaves the copy at 2 and the live header at
                // 3.
                PocoIndentObj.AmendmentSlNo = IndentDTO.IndentAmendmentSlNo;
                SameGenericDal.Save(PocoIndentObj, LoginDTO, IndentEvnt);
                var OriginalAmendmentSLNo = PocoIndentObj.AmendmentSlNo + 1;
                // Flushes the copy's pending writes so that they reach the database before the
                // detail, material and allocation statements that follow.
                SameGenericDal.SessionFlush();
                // Built from the incoming amended DTO, so it keeps the original indent id. It
                // supplies the live header's values and the return value.
                TalraVia.Poco.Indent PocoObj = commonFunctionMethod.GenericConversionDToToPoco<TalraVia.Poco.Indent>(indentDTO);




                List<IndentDetail> PocoIndentDetailListAmendment = new List<IndentDetail>();
                List<IndentMaterial> PocoIndentMaterialListAmendment = new List<IndentMaterial>();

                #region autonumber to import current indent

                //We are fetching the AutoNumber,therfore i is taken as 1.
                int i1 = 1;
                // The count covers new details and materials in every detail, but only the first
                // detail's new materials use numbers below. For example, a first detail with 2 new
                // materials gives i1 = 3, of which S and S+1 are used.
                for (int cnt = 0; cnt < IndentDTO.IndentDetailArray.Count; cnt++)
                {
                    if (IndentDTO.IndentDetailArray[cnt].IndentDetailId == 0)
                        i1 = i1 + 1;
                    for (int matcnt = 0; matcnt < IndentDTO.IndentDetailArray[cnt].IndentMaterialArray.Count; matcnt++)
                    {
                        if (IndentDTO.IndentDetailArray[cnt].IndentMaterialArray[matcnt].IndentMaterialId == 0)
                            i1 = i1 + 1;
                    }
                }
                AutoNumberDTO autoNumberobj = new AutoNumberDTO();
                autoNumberobj = SameGenericDal.GetNumber(i1, "INDENT", LoginDTO);
                // Offset into the block just reserved; it only grows when a new material takes a
                // number.
                int indentIndexSequence = 0; ;
                #endregion autonumber to import current indent
                // Only IndentDetailArray[0] is rebuilt and saved; the other details are read only
                // by the quantity check and the auto-number count above.
                IndentDetail PocoIndentDetailObj = new IndentDetail();
                PocoIndentDetailObj.Task = SameGenericDal.Get<Evrenia.CRMDAL.Poco.Task>(indentDTO.IndentDetailArray[0].TaskId,LoginDTO);
                PocoIndentDetailObj.Call = SameGenericDal.Get<Evrenia.CRMDAL.Poco.Call>(indentDTO.IndentDetailArray[0].CallId,LoginDTO);
                PocoIndentDetailObj.Allocation = SameGenericDal.Get<Evrenia.AdminDAL.Poco.MAllocation>(indentDTO.IndentDetailArray[0].AllocationId,LoginDTO);
                // References loaded with id -1 (BeamLot, Machine, MachineType, ProcessGroup,
                // WorkPlanDetail and IndentDetailDocument) replace whatever the detail held
                // before, and none of them is taken from the DTO.
                PocoIndentDetailObj.BeamLot = SameGenericDal.Get<Lot>(-1,LoginDTO);
                // Reuses the incoming first detail's id, so SaveOrUpdateGeneric below updates that
                // row.
                PocoIndentDetailObj.Id = UUIndentDetailId;
                PocoIndentDetailObj.Indent = PocoObj;
                PocoIndentDetailObj.IndentBeamType = 0;
                PocoIndentDetailObj.IndentDetailDocument = SameGenericDal.Get<IndentDetail>(-1,LoginDTO);
                PocoIndentDetailObj.Item = SameGenericDal.Get<Item>(indentDTO.IndentDetailArray[0].ItemId,LoginDTO);
                PocoIndentDetailObj.LinkType = SameGenericDal.Get<Evrenia.FrameworkDAL.Poco.Entity.Entity>(indentDTO.IndentDetailArray[0].LinkTypeId,LoginDTO);
                PocoIndentDetailObj.Machine = SameGenericDal.Get<Machine>(-1,LoginDTO);
                PocoIndentDetailObj.MachineType = SameGenericDal.Get<MachineType>(-1,LoginDTO);
                PocoIndentDetailObj.MetersPerPiece = 0;
                PocoIndentDetailObj.MMDetail = SameGenericDal.Get<MMDetail>(indentDTO.IndentDetailArray[0].MMDetailId,LoginDTO);
                PocoIndentDetailObj.NestingPlan = SameGenericDal.Get<NestingPlan>(indentDTO.IndentDetailArray[0].NestingPlanId,LoginDTO);
                PocoIndentDetailObj.PlannedQuantity = indentDTO.IndentDetailArray[0].IndentDetailPlannedQuantity;
                PocoIndentDetailObj.PlannedQuantityForAllocation = indentDTO.IndentDetailArray[0].IndentDetailPlannedQuantityForAllocation;
                // Priority and SlNo are fixed at 1 whatever the stored detail had.
                PocoIndentDetailObj.Priority = 1;
                PocoIndentDetailObj.ProcessGroup = SameGenericDal.Get<ProcessGroup>(-1,LoginDTO);
                PocoIndentDetailObj.Rate = indentDTO.IndentDetailArray[0].IndentDetailRate;
                PocoIndentDetailObj.ReleaseDate = indentDTO.IndentDetailArray[0].IndentDetailReleaseDate;
                PocoIndentDetailObj.ReleaseStatus = indentDTO.IndentDetailArray[0].IndentDetailReleaseStatus;
                PocoIndentDetailObj.Remarks = indentDTO.IndentDetailArray[0].IndentDetailRemarks;
                PocoIndentDetailObj.Routing = SameGenericDal.Get<Routing>(indentDTO.IndentDetailArray[0].RoutingId,LoginDTO);
                PocoIndentDetailObj.SKU = SameGenericDal.Get<SKU>(indentDTO.IndentDetailArray[0].SKUId,LoginDTO);
                PocoIndentDetailObj.SlNo = 1;
                // Bom is not loaded; it is a new object whose only set value is id -1.
                PocoIndentDetailObj.Bom = new BOM();
                PocoIndentDetailObj.Bom.Id = -1;
                PocoIndentDetailObj.WorkPlanDetail = SameGenericDal.Get<WorkPlanDetail>(-1,LoginDTO);
                PocoIndentDetailObj.GenerateAllocation = SameGenericDal.Get<MAllocation>(indentDTO.IndentDetailArray[0].GenerateAllocationId,LoginDTO);
                PocoIndentDetailObj.IndentDetailQuantity = indentDTO.IndentDetailArray[0].IndentDetailIndentDetailQuantity;
                PocoIndentDetailObj.AllotedGoodQuantity = indentDTO.IndentDetailArray[0].IndentDetailAllotedGoodQuantity;
                PocoIndentDetailObj.AllotedReworkQuantity = indentDTO.IndentDetailArray[0].IndentDetailAllotedReworkQuantity;
                PocoIndentDetailObj.NextLevelQuantity = indentDTO.IndentDetailArray[0].IndentDetailNextLevelQuantity;
                PocoIndentDetailObj.PerQuantity = indentDTO.IndentDetailArray[0].IndentDetailPerQuantity;
                PocoIndentDetailObj.RoutingDetailId = indentDTO.IndentDetailArray[0].RoutingDetailId;
               


                // Saved before the materials, since each material below points at this object as
                // its detail.
                SameGenericDal.SaveOrUpdateGeneric(PocoIndentDetailObj, LoginDTO);
                // The list holds only this one detail, so the detail allocation loop further down
                // runs once.
                PocoIndentDetailListAmendment.Add(PocoIndentDetailObj);
                for (int matcnt = 0; matcnt < IndentDTO.IndentDetailArray[0].IndentMaterialArray.Count; matcnt++)
                {
                    IndentMaterial PocoIndentMaterialObj = new IndentMaterial();
                    PocoIndentMaterialObj.AdjustQuantity = IndentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialAdjustQuantity;
                    PocoIndentMaterialObj.FinalQuantity = IndentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialFinalQuantity;
                    // A material with id 0 takes the next number from the block; every other
                    // material keeps its existing id.
                    if (IndentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialId == 0)
                    {
                        PocoIndentMaterialObj.Id = autoNumberobj.StartNumber + indentIndexSequence;
                        indentIndexSequence = indentIndexSequence + 1;
                    }
                    else
                        PocoIndentMaterialObj.Id = IndentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialId;
                    // Every material is attached to the single rewritten detail.
                    PocoIndentMaterialObj.IndentDetail = PocoIndentDetailListAmendment[0];
                    PocoIndentMaterialObj.Item = SameGenericDal.Get<Item>(indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].ItemId,LoginDTO);
                    PocoIndentMaterialObj.Level = indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialLevel;
                    PocoIndentMaterialObj.MaterialRequiredPer = indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialMaterialRequiredPer;
                    PocoIndentMaterialObj.MaterialSlNo = indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialMaterialSlNo;
                    PocoIndentMaterialObj.NetQuantity = indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialNetQuantity;
                    PocoIndentMaterialObj.Process = SameGenericDal.Get<Process>(indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].ProcessId,LoginDTO);
                    PocoIndentMaterialObj.ProcessForItem = SameGenericDal.Get<Item>(indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].ProcessForItemId,LoginDTO);
                    PocoIndentMaterialObj.ProcessForQty = indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialProcessForQty;
                    // RequiredQuantity is always set equal to FinalQuantity, so the two values
                    // match in the update below.
                    PocoIndentMaterialObj.RequiredQuantity = PocoIndentMaterialObj.FinalQuantity;
                    PocoIndentMaterialObj.SKU = SameGenericDal.Get<SKU>(indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].SKUId,LoginDTO);
                    // Serial numbers are reassigned by position, so the first material becomes 1
                    // whatever its earlier number was.
                    PocoIndentMaterialObj.SlNo = Convert.ToInt16(matcnt + 1);
                    PocoIndentMaterialObj.TotalQuantity = indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialTotalQuantity;
                    PocoIndentMaterialObj.Type = 0;
                    PocoIndentMaterialObj.TypeOfData = indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialTypeOfData;
                    PocoIndentMaterialObj.UOM = SameGenericDal.Get<UOM>(indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].UOMId,LoginDTO);
                    PocoIndentMaterialObj.WastePercentage = indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialWastePercentage;
                    PocoIndentMaterialObj.Remarks = "NONE";
                    // New materials go through Save, and existing ones through
                    // SaveOrUpdateGeneric, matching how their ids were chosen above.
                    if (indentDTO.IndentDetailArray[0].IndentMaterialArray[matcnt].IndentMaterialId == 0)
                        SameGenericDal.Save(PocoIndentMaterialObj, LoginDTO);
                    else
                        SameGenericDal.SaveOrUpdateGeneric(PocoIndentMaterialObj, LoginDTO);
                    PocoIndentMaterialListAmendment.Add(PocoIndentMaterialObj);
                    // Copies this material's quantities onto every TypeOfData 2 material of the
                    // same detail. Because this runs once per material, the last material's values
                    // remain; with final quantities 10 then 12, the type-2 rows end at 12. The
                    // numbers are concatenated with their default string form.
                    string qry_Qty = "update  TINDENTMATERIAL SET   PROCESSFORQTY=" + PocoIndentMaterialObj.ProcessForQty + ", REQUIREDQUANTITY=" + PocoIndentMaterialObj.RequiredQuantity + ",  TOTALQUANTITY=" + PocoIndentMaterialObj.TotalQuantity + ",  NETQUANTITY=" + PocoIndentMaterialObj.NetQuantity + ",  ADJUSTQUANTITY=" + PocoIndentMaterialObj.AdjustQuantity + ",FINALQUANTITY=" + PocoIndentMaterialObj.FinalQuantity + " where INDENTDETAILID=" + PocoIndentMaterialObj.IndentDetail.Id + " and Typeofdata=2";
                    SameGenericDal.ExceuteUpdateQuery(qry_Qty, LoginDTO);
                }



                // The live header is rebuilt from the amended values under the original indent id.
                TalraVia.Poco.Indent PocoIndentAmendment = new TalraVia.Poco.Indent();
                PocoIndentAmendment.Id = PocoObj.Id;
                // One more than the serial number stored on the copy.
                PocoIndentAmendment.AmendmentSlNo = Convert.ToInt16(OriginalAmendmentSLNo);
                PocoIndentAmendment.BizTransactionType = PocoObj.BizTransactionType;
                PocoIndentAmendment.ChangeReason = PocoObj.ChangeReason;
                PocoIndentAmendment.ChangeRemarks = PocoObj.ChangeRemarks;
                PocoIndentAmendment.CombineIndent = PocoObj.CombineIndent;
                PocoIndentAmendment.ExpectedCompletionDate = PocoObj.ExpectedCompletionDate;
                PocoIndentAmendment.ExpectedFirstDeliveryDate = PocoObj.ExpectedFirstDeliveryDate;
                PocoIndentAmendment.IndentDate = PocoObj.IndentDate;
                PocoIndentAmendment.IndentNumber = PocoObj.IndentNumber;
                PocoIndentAmendment.IndentType = PocoObj.IndentType;
                PocoIndentAmendment.IsBatchRequired = PocoObj.IsBatchRequired;
                PocoIndentAmendment.Nature = PocoObj.Nature;
                PocoIndentAmendment.OU = PocoObj.OU;
                PocoIndentAmendment.PartyBranch = PocoObj.PartyBranch;
                PocoIndentAmendment.Period = PocoObj.Period;
                PocoIndentAmendment.PlannedNumberOfMachine = PocoObj.PlannedNumberOfMachine;
                PocoIndentAmendment.Process = PocoObj.Process;
                PocoIndentAmendment.Receivedby = PocoObj.Receivedby;
                PocoIndentAmendment.ReceivedOn = PocoObj.ReceivedOn;
                PocoIndentAmendment.ReferenceDate = PocoObj.ReferenceDate;
                PocoIndentAmendment.ReferenceNumber = PocoObj.ReferenceNumber;
                PocoIndentAmendment.Remarks = PocoObj.Remarks;
                PocoIndentAmendment.Status = PocoObj.Status;
                PocoIndentAmendment.Version = PocoObj.Version;
                PocoIndentAmendment.WorkCenter = PocoObj.WorkCenter;
                PocoIndentAmendment.ChangeRemarks = PocoObj.ChangeRemarks;
                PocoIndentAmendment.AmendmentSlNo = Convert.ToInt16(OriginalAmendmentSLNo);
                IList<IndentDetail> _lstIndentDetailAmendment = new List<IndentDetail>();
                // The detail list is left empty, because the detail and its materials have already
                // been saved above.
                PocoIndentAmendment.IndentDetailArray = _lstIndentDetailAmendment;
                // Standard fields are assigned last, after every header value has been copied
                // over.
                PocoIndentAmendment = SameGenericDal.StandardFieldAssiging<TalraVia.Poco.Indent>("INDENT", PocoIndentAmendment, LoginDTO, true);
                SameGenericDal.SaveOrUpdateGeneric(PocoIndentAmendment, LoginDTO);


                #region Nhibernate for trigger

                // Another separate read-only session that loads the incoming transaction type. Its
                // IsPendingPost, PendingForProcess and PendingForStock flags decide which
                // allocation rows are inserted when none exist yet.
                IGenericLazyLoadingFrameDAL bizTypeDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                var bizTypeObj = bizTypeDAL.Get<BIZTransactionType>(IndentDTO.BizTransactionTypeId,LoginDTO);
                for (int matcnt = 0; matcnt < PocoIndentDetailListAmendment.Count; matcnt++)
                {
                    // Looks for existing allocations of the rewritten detail, using the stored
                    // bizType, the header type constant and the detail object type constant.
                    IList<TalraVia.Poco.Allocation> QuantityAllocationDTO2 = allocationdal.GetWorkOrderAmendmentAllocation(bizType, -1899997569, IndentDTO.IndentId,-1899997529 , PocoIndentDetailListAmendment[matcnt].Id, LoginDTO);
                    if (QuantityAllocationDTO2.Count > 0)
                    {
                        #region split rej qty
                        // Sums the rejected quantities of posted details that share this indent's
                        // combine indent and sit at earlier routing steps than this detail.
                        string qry_Tot3 = " SELECT  \r\n            SUM(D.REJECTEDQUANTITY) as TempRejectedQuantityDuringSplit FROM \r\n            TPOSTEDINDENTDETAIL A ,TINDENT B  ,TPOSTEDINDENTDETAIL D \r\n            WHERE 1=1 \r\n            AND A.INDENTID=B.INDENTID \r\n                AND D.COMBINEINDENTID=B.COMBINEINDENTID \r\n            AND A.INDENTDETAILID=:indentdetailid \r\n            AND D.ROUTINGDETAILSLNO<A.ROUTINGDETAILSLNO \r\n";
                        // The placeholder is filled in by plain text replacement with the detail
                        // id.
                        qry_Tot3 = qry_Tot3.Replace(":indentdetailid", PocoIndentDetailListAmendment[matcnt].Id.ToString());
                        IList<IndentDetailDTO> IndentDetailDTOObj = SameGenericDal.ExceuteSelectQuery<IndentDetailDTO>(qry_Tot3, LoginDTO);
                        double _rejQty = 0;
                        // With no rows the rejected quantity stays 0, and the allocation is set to
                        // the planned quantity alone.
                        if (IndentDetailDTOObj.Count > 0)
                        {
                            _rejQty = Convert.ToDouble(IndentDetailDTOObj[0].TempRejectedQuantityDuringSplit);
                        }
                        #endregion
                        // The allocation quantity becomes planned quantity plus rejected quantity;
                        // for example, 100 planned and 5 rejected gives 105. The call returns SQL
                        // text, which the next line runs.
                        var LAllocationNew = allocationdal.UpdateAllocationQuantityNew(indextypeID, bizType, -1899997569, PocoObj.Id, -1899997529, PocoIndentDetailListAmendment[matcnt].Id, PocoIndentDetailListAmendment[matcnt].PlannedQuantity + _rejQty);
                        SameGenericDal.ExceuteUpdateQuery(LAllocationNew, LoginDTO);
                    }
                    else
                    {



                        // With no existing allocation, rows are inserted only when IsPendingPost
                        // is 0. PendingForProcess controls a nature-0 row and PendingForStock a
                        // nature-1 row, both for PlannedQuantityForAllocation.
                        if (bizTypeObj.IsPendingPost == 0)
                        {
                            if (bizTypeObj.PendingForProcess == 0)
                            {
                                // Each inserted row takes its own number from the ALLOCATION
                                // sequence. That number is also written as its
                                // ALLOTEDALLOCATIONID, so the row points at itself.
                                AutoNumberDTO autoNumberBookTypeProQtyID = SameGenericDal.GetNumber(1, "ALLOCATION", LoginDTO); ;
                                // The getdate() call fills MODIFIEDON on the database side.
                                string productqty = "INSERT INTO TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY,MODIFIEDON) VALUES(" + autoNumberBookTypeProQtyID.StartNumber + "," + bizTypeObj.Id + "," + -1899997569 + "," + PocoIndentDetailListAmendment[matcnt].Indent.Id + "," + -1899997529 + "," + PocoIndentDetailListAmendment[matcnt].Id + "," + 0 + "," + 0 + "," + PocoIndentDetailListAmendment[matcnt].PlannedQuantityForAllocation + "," + -1 + "," + autoNumberBookTypeProQtyID.StartNumber + "," + 0 + "," + 0 + "," + 0 + "," + 0 + ",getdate())";
                                SameGenericDal.ExceuteUpdateQuery(productqty, LoginDTO);
                            }
                            if (bizTypeObj.PendingForStock == 0)
                            {
                                AutoNumberDTO autoNumberBookTypeConQtyID = SameGenericDal.GetNumber(1, "ALLOCATION", LoginDTO); ;
                                string producestockqty = "INSERT INTO TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY,MODIFIEDON) VALUES(" + autoNumberBookTypeConQtyID.StartNumber + "," + bizTypeObj.Id + "," + -1899997569 + "," + PocoIndentDetailListAmendment[matcnt].Indent.Id + "," + -1899997529 + "," + PocoIndentDetailListAmendment[matcnt].Id + "," + 0 + "," + 1 + "," + PocoIndentDetailListAmendment[matcnt].PlannedQuantityForAllocation + "," + -1 + "," + autoNumberBookTypeConQtyID.StartNumber + "," + 0 + "," + 0 + "," + 0 + "," + 0 + ",getdate())";
                                SameGenericDal.ExceuteUpdateQuery(producestockqty, LoginDTO);
                            }
                        }
                    }
                }


                // Only the first detail's materials are in this list, and only those with
                // TypeOfData 0 get allocation work.
                for (int matcnt = 0; matcnt < PocoIndentMaterialListAmendment.Count; matcnt++)
                {
                    if (PocoIndentMaterialListAmendment[matcnt].TypeOfData == 0)
                    {
                        // Same lookup as for the detail, keyed by the material id and the material
                        // object type constant.
                        IList<TalraVia.Poco.Allocation> QuantityAllocationDTO2 = allocationdal.GetWorkOrderAmendmentAllocation(bizType, -1899997569, IndentDTO.IndentId,-1899997494 , PocoIndentMaterialListAmendment[matcnt].Id, LoginDTO);
                        if (QuantityAllocationDTO2.Count > 0)
                        {
                            #region split rej qty
                            string qry_Tot3 = " SELECT  \r\n            SUM(D.REJECTEDQUANTITY) as TempRejectedQuantityDuringSplit FROM \r\n            TPOSTEDINDENTDETAIL A ,TINDENT B  ,TPOSTEDINDENTDETAIL D \r\n            WHERE 1=1 \r\n            AND A.INDENTID=B.INDENTID \r\n                AND D.COMBINEINDENTID=B.COMBINEINDENTID \r\n            AND A.INDENTDETAILID=:indentdetailid \r\n            AND D.ROUTINGDETAILSLNO<A.ROUTINGDETAILSLNO \r\n";

                            // The rejected quantity is taken for the material's parent detail, not
                            // for the material itself.
                            qry_Tot3 = qry_Tot3.Replace(":indentdetailid", PocoIndentMaterialListAmendment[matcnt].IndentDetail.Id.ToString());
                            IList<IndentDetailDTO> IndentDetailDTOObj = SameGenericDal.ExceuteSelectQuery<IndentDetailDTO>(qry_Tot3, LoginDTO);
                            double _rejQty = 0;
                            if (IndentDetailDTOObj.Count > 0)
                            {
                                _rejQty = Convert.ToDouble(IndentDetailDTOObj[0].TempRejectedQuantityDuringSplit);
                            }
                            #endregion
                            // Scales the detail's planned plus rejected quantity by
                            // MaterialRequiredPer and rounds to 4 places; for example, 0.25 × (100
                            // + 5) gives 26.25.
                            var PlanedQuantity = Math.Round((PocoIndentMaterialListAmendment[matcnt].MaterialRequiredPer * (PocoIndentMaterialListAmendment[matcnt].IndentDetail.PlannedQuantity + _rejQty)), 4);
                            var LAllocationNew = allocationdal.UpdateAllocationQuantityNew(indextypeID, bizType, -1899997569, IndentDTO.IndentId, -1899997494, PocoIndentMaterialListAmendment[matcnt].Id, PlanedQuantity);
                            SameGenericDal.ExceuteUpdateQuery(LAllocationNew, LoginDTO);
                        }
                        else
                        {

                            // Uses the same flag rules as the detail branch, but inserts
                            // FinalQuantity and leaves MODIFIEDON out of the column list.
                            if (bizTypeObj.IsPendingPost == 0)
                            {
                                if (bizTypeObj.PendingForProcess == 0)
                                {
                                    AutoNumberDTO autoNumberBookTypeProQtyID = SameGenericDal.GetNumber(1, "ALLOCATION", LoginDTO); ;
                                    string productqty = "INSERT INTO TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY) VALUES(" + autoNumberBookTypeProQtyID.StartNumber + "," + bizTypeObj.Id + "," + -1899997569 + "," + PocoIndentMaterialListAmendment[matcnt].IndentDetail.Indent.Id + "," + -1899997494 + "," + PocoIndentMaterialListAmendment[matcnt].Id + "," + 0 + "," + 0 + "," + PocoIndentMaterialListAmendment[matcnt].FinalQuantity + "," + -1 + "," + autoNumberBookTypeProQtyID.StartNumber + "," + 0 + "," + 0 + "," + 0 + "," + 0 + ")";
                                    SameGenericDal.ExceuteUpdateQuery(productqty, LoginDTO);
                                }
                                if (bizTypeObj.PendingForStock == 0)
                                {
                                    AutoNumberDTO autoNumberBookTypeConQtyID = SameGenericDal.GetNumber(1, "ALLOCATION", LoginDTO); ;
                                    string producestockqty = "INSERT INTO TALLOCATION (ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,EXCESSQUANTITY) VALUES(" + autoNumberBookTypeConQtyID.StartNumber + "," + bizTypeObj.Id + "," + -1899997569 + "," + PocoIndentMaterialListAmendment[matcnt].IndentDetail.Indent.Id + "," + -1899997494 + "," + PocoIndentMaterialListAmendment[matcnt].Id + "," + 0 + "," + 1 + "," + PocoIndentMaterialListAmendment[matcnt].FinalQuantity + "," + -1 + "," + autoNumberBookTypeConQtyID.StartNumber + "," + 0 + "," + 0 + "," + 0 + "," + 0 + ")";
                                    SameGenericDal.ExceuteUpdateQuery(producestockqty, LoginDTO);
                                }
                            }
                        }

                    }
                }
                #endregion













                #region update sql Status
                // Sets the live indent's status to 0; the copy saved earlier keeps status 3.
                string SQLStatus = "UPDATE TINDENT SET STATUS=0 WHERE INDENTID=" + indentDTO.IndentId;
                SameGenericDal.ExceuteUpdateQuery(SQLStatus, LoginDTO);


                #endregion
                #region  trigger


                // Posted after every write, with the incoming DTO and the same event id used for
                // the copy's log entry.
                commonFunctionMethod.PostEventTrigger(IndentDTO, SaveAmendmentWorkOrderEventid, LoginDTO, -1);

                #endregion

                // The number comes from the amended DTO, which is the value written to the live
                // header.
                return PocoObj.IndentNumber;
            }
            catch (Exception ex)
            {
                // Any failure propagates unchanged in type to the caller, which then decides what
                // becomes of the shared session's work.
                throw ex;
            }
            finally
            {
 // Runs on every exit and only clears local references; SameGenericDal stays open for the caller.
 commonFunctionMethod = null;
 fillEventLogObj = null;
 GenericDAL = null;
 allocationdal = null;
            }
        }
        #endregion
    }
}
