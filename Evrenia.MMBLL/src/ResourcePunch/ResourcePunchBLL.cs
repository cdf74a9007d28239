/*
 * Turns machine and employee time punches into stored punch rows and, for end punches, into
 * production documents built from the work order's indent and, when there is one, its nesting
 * plan. SaveResourcePunchNew times each punch from the server clock and maps the DTOs to entities.
 * For each new end punch it builds a production tree of detail, items, process, operation,
 * resource and stoppages and hands it to ProductionBLL.SaveProductionNew. One session and one
 * commit cover the whole list, under a static mutex. ProductionBatchPostFromResourcePunch finds
 * start and end pairs that have no production behind them and builds the same tree with zero
 * quantities, committing one session per pair under a second mutex. ResourcePunchNewSave stores
 * punches and logs an end punch's elapsed minutes as a CRM action, and the remaining methods read
 * punches, picklists, status rows and report pages and return them as strings, mostly JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.ResourcePunch;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.ResourcePunch;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.MMBLL.Production;
using TalraVia.DTO.Production;
using ResourceType = Evrenia.CostingDAL.Poco.ResourceType;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.CustomeCode.BizTransactionType;
using Evrenia.AdminDAL.Poco;
using Evrenia.CRMBLL.Action;
using Evrenia.CRMDAL.CustomeCode.Action;
using Evrenia.CRMDAL.DTO.Action;

namespace Evrenia.MMBLL.ResourcePunch
{
    using Indent = TalraVia.Poco.Indent;
    using NestingPlan = TalraVia.Poco.NestingPlan;

    /// <summary>
    /// The class keeps no per-instance state. Each method creates its own session, helper and DAL
    /// objects and drops them in its finally block. The two static mutexes are the only things
    /// shared between calls and instances, so two callers never see each other's sessions.
    /// </summary>
    public class ResourcePunchBLL : IResourcePunchBLL
    {
        #region Private_Properties

        /// <summary>
        /// Process-wide lock for the batch post only. It is separate from _sessionMutex, so a batch
        /// run and an interactive save can overlap. Two batch runs in the same process cannot.
        /// Being static, it is shared by every ResourcePunchBLL instance.
        /// </summary>
        private static System.Threading.Mutex _sessionMutexForBatch = new System.Threading.Mutex();

        #endregion

        #region Old SaveResourcePunch Method
        /// <summary>
        /// Delegates straight to SaveResourcePunchNew. Any exception is rethrown to the caller.
        /// </summary>
        public string SaveResourcePunch(List<ResourcePunchDTO> ResourcePunchDTOs, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                // Locking, timing, production building, the commit and the rollback all happen
                // inside SaveResourcePunchNew. Its returned message is passed to the caller
                // unchanged.
                return SaveResourcePunchNew(ResourcePunchDTOs, LoginDTO);
            }
            catch (Exception exception)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                // Exceptions from the inner save reach the caller from here. The inner method has
                // already rolled back its own session before rethrowing.
                throw exception;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }
        #endregion

        #region Save Resource Punch New One
        /// <summary>
        /// Saves start and end punches. Each new end punch is first turned into a full production
        /// entry (detail, items, process, operation, resource, stoppages), and everything is
        /// committed together under _sessionMutex.
        /// </summary>
        public string SaveResourcePunchNew(List<ResourcePunchDTO> ResourcePunchDTOs, LoginDTO LoginDTO)
        {
            // Stays null until the session is opened inside the try. The catch block can then tell
            // whether there is a session to roll back. A failure before the session exists, such
            // as while waiting on the lock, skips the rollback.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            // Provides the helpers used below: MinutesIntoTime and StringTimeToInetger for the
            // clock strings, and GenericConversionDToToPoco to turn each DTO into an entity.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            // Each production built below is saved through this object. The open session is passed
            // as the last argument, so the production shares this method's transaction instead of
            // committing on its own.
            Evrenia.MMBLL.Production.ProductionBLL ProductionBLL = new Evrenia.MMBLL.Production.ProductionBLL();
            try
            {
                // The lock is taken before the session is opened and released in finally.
                // Concurrent saves in this process therefore build and commit productions one at a
                // time.
                _sessionMutex.WaitOne();
                // Opened once for the whole list. The indent, nesting-plan and resource-type
                // reads, the number reservation, the production saves and the punch saves all go
                // through this one object. That is why a failure anywhere can be undone by a
                // single rollback.
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                string msg;

                // The DTOs are changed in place here: punch time, end time, start date, duration.
                // The mapping loop further down then copies these derived values into the
                // entities, so this pass must run before that loop.
                for (int i = 0; i < ResourcePunchDTOs.Count; i++)
                {
                    // Only the first DTO's remarks are checked, and this is done on every pass. A
                    // null there rejects the whole list before anything is written.
                    if (ResourcePunchDTOs[0].ResourcePunchRemarks == null)
                    {
                        throw new NotFoundException("Remarks is going null.Please refresh the form.");
                    }
                    // The punch time is always the server clock. Any time sent by the client is
                    // replaced here.
                    ResourcePunchDTOs[i].ResourcePunchPunchDateTime = DateTime.Now;
                    // Only end punches (status 1) get EndTime, a date-only ProductionStartDate and
                    // Duration. Every other status keeps just the server time set above and
                    // reaches the entity with the start and end values the client sent.
                    if (ResourcePunchDTOs[i].ResourcePunchStatus == 1)
                    {
                        // An end punch must carry the start time. An empty string stops the whole
                        // save before anything is written. A null value is not caught by this
                        // check.
                        if (ResourcePunchDTOs[i].StartTime == "")
                        { throw new MethodNotAllowedException("Start Time is passing empty"); }

                        // EndTime is the punch's own clock time, as minutes of the day. A punch at
                        // 14:35 gives 14*60+35 = 875, which is passed to MinutesIntoTime.
                        ResourcePunchDTOs[i].EndTime = CommonFunctionFrameDAL.MinutesIntoTime((ResourcePunchDTOs[i].ResourcePunchPunchDateTime.Hour * 60) + ResourcePunchDTOs[i].ResourcePunchPunchDateTime.Minute);
                        // StartTime is a clock string turned into minutes from midnight. For
                        // example, "08:15" gives 495, so ts is 8 h 15 min.
                        TimeSpan ts = new TimeSpan(0, CommonFunctionFrameDAL.StringTimeToInetger(ResourcePunchDTOs[i].StartTime), 0);
                        // Keeps only the date part of ProductionStartDate so that adding ts gives
                        // the exact start moment. The value goes through a formatted string, so it
                        // relies on the current culture parsing yyyy/M/d.
                        ResourcePunchDTOs[i].ProductionStartDate = Convert.ToDateTime(String.Format("{0:yyyy/M/d}", ResourcePunchDTOs[i].ProductionStartDate));
                        // Because the start date is included, shifts that cross midnight still
                        // give a positive span. A start on 3 Mar at 22:00 and a punch on 4 Mar at
                        // 02:30 give 270 minutes.
                        TimeSpan ts2 = (ResourcePunchDTOs[i].ResourcePunchPunchDateTime - (ResourcePunchDTOs[i].ProductionStartDate.Add(ts)));
                        // Convert.ToInt32 on a double rounds to the nearest whole minute, with
                        // halves going to the even number. A span of 380.5 minutes becomes 380.
                        ResourcePunchDTOs[i].Duration = Convert.ToInt32(ts2.TotalMinutes);

                    }
                }
                // Starts empty. A list with no new end punch therefore returns an empty string.
                msg = "";
                // Entities are built in the same order as the DTOs, so index i here matches index
                // i in ResourcePunchDTOs. The production step relies on this when it passes
                // ResourcePunchDTOs[i] with ResourcePunch[i].
                List<TalraVia.Poco.ResourcePunch> ResourcePunch = new List<TalraVia.Poco.ResourcePunch>();
                for (int i = 0; i < ResourcePunchDTOs.Count; i++)
                {
                    TalraVia.Poco.ResourcePunch DPoco = new TalraVia.Poco.ResourcePunch();
                    // The entity fields read later (Id, Status, WorkOrder, Allocation and
                    // Quantity) all come from this DTO-to-entity mapping.
                    DPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ResourcePunch>(ResourcePunchDTOs[i]);
                    ResourcePunch.Add(DPoco);
                }
                // Asks for one number more than the list holds, so StartNumber + i stays inside
                // the reserved range for every index. With three punches, four numbers are
                // reserved. With a start of 500 the new ids can be 500, 501 and 502, and 503 stays
                // unused.
                int Minimunpur = ResourcePunch.Count + 1;
                // Called once for the whole list, before any punch is saved. Each new punch later
                // takes StartNumber plus its list index, whether or not the punches before it were
                // new.
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO ResourcePunchAutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(Minimunpur, "RESOURCEPUNCH", LoginDTO);
                for (int i = 0; i < ResourcePunch.Count; i++)
                {
                    // Id 0 marks a new punch. Only new end punches (status 1) produce a production
                    // entry. Existing punches are just updated.
                    if (ResourcePunch[i].Id == 0)
                    {
                        if (ResourcePunch[i].Status == 1)
                        {
                            // The punch's work order id is the indent id. The indent supplies the
                            // department, in-charge, work center, reference number, detail rows,
                            // materials and process for the production being built.
                            Indent IndentPoco = GenericNhibernateLazyLoadingFrameDAL.Get<Indent>(ResourcePunch[i].WorkOrder.Id, LoginDTO, null);
                            // Header of the production tree. It is filled from the first DTO, the
                            // login and the indent, and only gets its detail array once every
                            // lower level has been built.
                            ProductionDTO ProductionDTO = new ProductionDTO();
                            // ParameterArray, GuId, stores, shift and quantities always come from
                            // the first DTO, even when the loop is on a later punch. A null
                            // ParameterArray throws here.
                            if (ResourcePunchDTOs[0].ParameterArray.Count > 0)
                            {
                                ProductionDTO.ParameterArray = ResourcePunchDTOs[0].ParameterArray;
                            }
                            ProductionDTO.GuId = ResourcePunchDTOs[0].GuId;
                            ProductionDTO.BIZTransactionTypeId = ResourcePunchDTOs[0].BIZTransactionTypeId;
                            // Department, in-charge and work center are taken from the work order
                            // (indent), not from the punch.
                            ProductionDTO.DepartmentId = IndentPoco.WorkCenter.Department.Id;
                            ProductionDTO.ToStoreId = ResourcePunchDTOs[0].ToStoreId;
                            ProductionDTO.FromStoreId = ResourcePunchDTOs[0].FromStoreId;
                            ProductionDTO.InchargeId = IndentPoco.Receivedby.Id;
                            // Organisation unit and period always come from the login's working
                            // context, never from the punch.
                            ProductionDTO.OUId = LoginDTO.WorkOUId;
                            ProductionDTO.PeriodId = LoginDTO.WorkPeriodId;                           
                            // The production date is the punch day at midnight.
                            DateTime datetimevalue = ResourcePunchDTOs[0].ResourcePunchPunchDateTime;
                            // The yyyy/M/d 00:00:00 format drops the clock part, so a punch at
                            // 14:35 on 5 Mar becomes 5 Mar 00:00. It goes through a string, so the
                            // parse relies on the current culture reading that pattern.
                            DateTime dat = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", datetimevalue));
                            // The indent number is reused as the production reference number. The
                            // reference date below is the same midnight value as the production
                            // date.
                            ProductionDTO.ProductionReferenceNumber = IndentPoco.IndentNumber;
                            ProductionDTO.ProductionDate = dat;
                            ProductionDTO.ProductionReferenceDate = dat;
                            // Select type 0, type 0 and version 1 are fixed for every production
                            // created from a punch, in both the interactive save and the batch.
                            ProductionDTO.ProductionSelectType = 0;
                            ProductionDTO.ProductionType = 0;
                            ProductionDTO.ProductionVersion = 1;
                            ProductionDTO.ShiftId = ResourcePunchDTOs[0].ShiftId;
                            ProductionDTO.WorkCenterId = IndentPoco.WorkCenter.Id;
                            ProductionDTO.ProductionRemarks = "NONE";
                            // Created and modified stamps are both the server time of this save.
                            // They are not the punch time.
                            ProductionDTO.ProductionCreatedOn = DateTime.Now;
                            ProductionDTO.ProductionModifiedOn = DateTime.Now;
                            // The first DTO's stock-posting type decides every quantity branch
                            // below. Only StockPostingTypes.Nothing forces the posted quantities
                            // to zero and marks lines NotApplicable.
                            ProductionDTO.ProductionIsStockPost = ResourcePunchDTOs[0].IsStockPosting;                            
                                                       
                            // ProductionDetailArray holds the level-one lines. ItemsArray is
                            // filled only in the nesting branch, where the items are adjusted
                            // before being moved onto the first line.
                            List<ProductionDetailDTO> ProductionDetailArray = new List<ProductionDetailDTO>();
                            List<ProductionItemsDTO> ItemsArray = new List<ProductionItemsDTO>();

                            // A NestingPlan id of -1 means the indent has no nesting plan. Only
                            // the first indent detail is used in both branches, so an indent with
                            // no detail rows throws here.
                            if (IndentPoco.IndentDetailArray[0].NestingPlan.Id == -1) // checking for non acxet
                            {

                                // In Non - Acxet - If NestingPlan==-1 (not Available)

                                ProductionDetailDTO ProductionDetailDTOs = new ProductionDetailDTO();
                                // Items for this single line are appended to this list by the
                                // material loop below.
                                ProductionDetailDTOs.ProductionItemsArray = new List<ProductionItemsDTO>();
                                // The allocation comes from the punch entity, not from the indent.
                                // Each production line therefore points at the allocation the
                                // punch was made against.
                                ProductionDetailDTOs.AllocationId = ResourcePunch[i].Allocation.Id;
                                ProductionDetailDTOs.DocumentDetailId = IndentPoco.IndentDetailArray[0].MMDetail.Id;
                                ProductionDetailDTOs.IndentDetailId = IndentPoco.IndentDetailArray[0].Id;
                                ProductionDetailDTOs.ItemId = IndentPoco.IndentDetailArray[0].Item.Id;
                                ProductionDetailDTOs.LinkTypeId = IndentPoco.IndentDetailArray[0].LinkType.Id;
                                ProductionDetailDTOs.ProcessGroupId = -1;
                                // When stock posting is Nothing, every quantity is written as 0
                                // and the line is marked NotApplicable, so no stock moves.
                                if (ResourcePunchDTOs[0].IsStockPosting != StockPostingTypes.Nothing)
                                {
                                    ProductionDetailDTOs.ProductionDetailProductionQuantity = ResourcePunchDTOs[0].ProduceQuantity;
                                    ProductionDetailDTOs.ProductionDetailGoodQuantity = ResourcePunchDTOs[0].GoodQuantity;
                                    ProductionDetailDTOs.ProductionDetailOtherQuantity = ResourcePunchDTOs[0].OtherQuantity;
                                    ProductionDetailDTOs.ProductionDetailRejectedQuantity = ResourcePunchDTOs[0].RejectedQuantity;
                                    ProductionDetailDTOs.ProductionDetailReworkQuantity = ResourcePunchDTOs[0].ReworkQuantity;
                                    ProductionDetailDTOs.UpdateStatus = ResourcePunchDTOs[0].UStatus;
                                }
                                else
                                {
                                    ProductionDetailDTOs.ProductionDetailProductionQuantity = 0;
                                    ProductionDetailDTOs.ProductionDetailGoodQuantity = 0;
                                    ProductionDetailDTOs.ProductionDetailOtherQuantity = 0;
                                    ProductionDetailDTOs.ProductionDetailRejectedQuantity = 0;
                                    ProductionDetailDTOs.ProductionDetailReworkQuantity = 0;
                                    ProductionDetailDTOs.UpdateStatus = (byte)StockStatus.NotApplicable;                                   
                                }
                                // Planned quantity is narrowed to Int16. It rounds to the nearest
                                // whole number and throws OverflowException above 32767.
                                ProductionDetailDTOs.ProductionDetailQuantity = Convert.ToInt16(IndentPoco.IndentDetailArray[0].PlannedQuantity);
                                // The single line in this branch is always serial number 1. Items,
                                // process and resource all attach to it.
                                ProductionDetailDTOs.ProductionDetailSlNo = 1;
                                ProductionDetailDTOs.SKUId = IndentPoco.IndentDetailArray[0].SKU.Id;
                                ProductionDetailDTOs.UOMId = IndentPoco.IndentDetailArray[0].Item.StockUOM.Id;
                                // Weight is 0 in this branch for the line and for every item. Only
                                // the nesting branch fills in weights.
                                ProductionDetailDTOs.Weight = 0;
                                ProductionDetailArray.Add(ProductionDetailDTOs);

                                Int16 ItemsSlno = 1;
                                // Only indent materials typed Material become consumed items.
                                // Their serial numbers run 1, 2, 3… over those entries only.
                                for (int j = 0; j < IndentPoco.IndentDetailArray[0].IndentMaterialArray.Count; j++)
                                {
                                    if (IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].TypeOfData == AdminDAL.Poco.TypeOfData.Material) //checking Itemstype(indentmaterials)=indent
                                    {

                                        ProductionItemsDTO ProductionItemsPoco = new ProductionItemsDTO();
                                        ProductionItemsPoco.ItemId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].Item.Id;
                                        if (ResourcePunchDTOs[0].IsStockPosting != StockPostingTypes.Nothing)
                                        {
                                            // A produce quantity of zero or less records no
                                            // consumption. This also keeps a zero quantity from
                                            // reaching the ratio.
                                            if (ResourcePunchDTOs[0].ProduceQuantity > 0)
                                            {
                                                // Material consumption is scaled to what was
                                                // produced. With ProduceQuantity 20, FinalQuantity
                                                // 50 and PlannedQuantity 100, good quantity is 20 *
                                                // (50 / 100) = 10.
                                                ProductionItemsPoco.ProductionItemsGoodQuantity = (ResourcePunchDTOs[0].ProduceQuantity *
                                                                                                    (IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].FinalQuantity
                                                                                                    / IndentPoco.IndentDetailArray[0].PlannedQuantity));
                                            }
                                            else
                                            {
                                                ProductionItemsPoco.ProductionItemsGoodQuantity = 0;
                                            }
                                        }
                                        else
                                        {
                                            ProductionItemsPoco.ProductionItemsGoodQuantity = 0;
                                        }
                                        // Other, rejected and rework quantities of consumed items
                                        // are always zero. Only the good quantity carries
                                        // consumption.
                                        ProductionItemsPoco.ProductionItemsOtherQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsRejectedQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsReworkQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsSlNo = ItemsSlno;
                                        ProductionItemsPoco.ProductionItemsType = 0;
                                        // SKU and UOM come from the indent material itself. The
                                        // consumed unit is the material's own UOM, while the
                                        // detail line above uses the item's stock UOM.
                                        ProductionItemsPoco.SKUId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].SKU.Id;
                                        ProductionItemsPoco.UOMId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].UOM.Id;
                                        ProductionItemsPoco.Weight = 0;

                                        ItemsSlno++;
                                        // Every consumed material goes onto the one detail line at
                                        // index 0.
                                        ProductionDetailArray[0].ProductionItemsArray.Add(ProductionItemsPoco);
                                    }
                                }
                            }
                            else
                            {

                                // In Acxet - If NestingPlan!=-1 (Available)

                                NestingPlan Nesting = GenericNhibernateLazyLoadingFrameDAL.Get<NestingPlan>(IndentPoco.IndentDetailArray[0].NestingPlan.Id, LoginDTO, null);
                                Int16 ProductionSlno = 1;
                                // Each nesting plan detail becomes its own production detail line,
                                // numbered 1, 2, 3… in plan order.
                                for (int j = 0; j < Nesting.NestingPlanDetailArray.Count; j++)
                                {
                                    ProductionDetailDTO ProductionDetailDTOs = new ProductionDetailDTO();
                                    // Every nested line shares the punch's allocation and the
                                    // first indent detail's document, indent-detail and link-type
                                    // ids. Only item, SKU, UOM, quantities and weight vary from
                                    // part to part.
                                    ProductionDetailDTOs.AllocationId = ResourcePunch[i].Allocation.Id;
                                    ProductionDetailDTOs.DocumentDetailId = IndentPoco.IndentDetailArray[0].MMDetail.Id;
                                    ProductionDetailDTOs.IndentDetailId = IndentPoco.IndentDetailArray[0].Id;
                                    ProductionDetailDTOs.ItemId = Nesting.NestingPlanDetailArray[j].Item.Id;
                                    ProductionDetailDTOs.LinkTypeId = IndentPoco.IndentDetailArray[0].LinkType.Id;
                                    ProductionDetailDTOs.ProcessGroupId = -1;
                                    if (ResourcePunchDTOs[0].IsStockPosting != StockPostingTypes.Nothing)
                                    {
                                        // Each nested part's quantities are the punch quantities
                                        // times that part's quantity per nest. A good quantity of
                                        // 4 with 3 parts per nest gives 12. The part quantity is
                                        // rounded to Int16 first.
                                        ProductionDetailDTOs.ProductionDetailGoodQuantity = ResourcePunchDTOs[0].GoodQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                        ProductionDetailDTOs.ProductionDetailOtherQuantity = ResourcePunchDTOs[0].OtherQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                        // Produce quantity is scaled the same way as the others.
                                        // With ProduceQuantity 20 and 3 parts per nest the line
                                        // shows 60.
                                        ProductionDetailDTOs.ProductionDetailProductionQuantity = ResourcePunchDTOs[0].ProduceQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                        // Here the product is computed first and then narrowed to
                                        // Int16. A result above 32767 throws OverflowException.
                                        ProductionDetailDTOs.ProductionDetailQuantity = Convert.ToInt16((ResourcePunchDTOs[0].ProduceQuantity) * (Nesting.NestingPlanDetailArray[j].Quantity));
                                        ProductionDetailDTOs.ProductionDetailRejectedQuantity = ResourcePunchDTOs[0].RejectedQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                        ProductionDetailDTOs.ProductionDetailReworkQuantity = ResourcePunchDTOs[0].ReworkQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                    }
                                    else
                                    {
                                        ProductionDetailDTOs.ProductionDetailGoodQuantity = 0;
                                        ProductionDetailDTOs.ProductionDetailOtherQuantity = 0;
                                        ProductionDetailDTOs.ProductionDetailProductionQuantity = 0;
                                        // Even without stock posting, the detail quantity still
                                        // carries nest quantity times produce quantity. Only the
                                        // posted quantities are zeroed.
                                        ProductionDetailDTOs.ProductionDetailQuantity = Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity) * (ResourcePunchDTOs[0].ProduceQuantity);
                                        ProductionDetailDTOs.ProductionDetailRejectedQuantity = 0;
                                        ProductionDetailDTOs.ProductionDetailReworkQuantity = 0;
                                    }
                                    ProductionDetailDTOs.ProductionDetailSlNo = ProductionSlno;
                                    ProductionDetailDTOs.SKUId = Nesting.NestingPlanDetailArray[j].SKU.Id;
                                    // The UOM is the stock UOM of the nested part's own item, not
                                    // of the indent item.
                                    ProductionDetailDTOs.UOMId = Nesting.NestingPlanDetailArray[j].Item.StockUOM.Id;
                                    if (ResourcePunchDTOs[0].IsStockPosting != StockPostingTypes.Nothing)
                                    {
                                        ProductionDetailDTOs.UpdateStatus = ResourcePunchDTOs[0].UStatus;
                                    }
                                    else
                                    {
                                        ProductionDetailDTOs.UpdateStatus = (byte)StockStatus.NotApplicable;
                                    }
                                    // Unlike the quantities above, weight is not guarded by the
                                    // stock-posting check. It is filled whenever ProduceQuantity
                                    // is positive, even when stock posting is Nothing.
                                    if (ResourcePunchDTOs[0].ProduceQuantity > 0)
                                    {
                                        // The weight is the nest part's total weight times the
                                        // produced quantity. For example, 2.5 * 20 gives 50.
                                        ProductionDetailDTOs.Weight = Nesting.NestingPlanDetailArray[j].TotalWeight * (ResourcePunchDTOs[0].ProduceQuantity);
                                    }
                                    else
                                    {
                                        ProductionDetailDTOs.Weight = 0;
                                    }
                                    ProductionDetailArray.Add(ProductionDetailDTOs);
                                    ProductionSlno++;
                                }

                                // In the nesting branch, materials are collected into ItemsArray
                                // first. All of them are attached to the first detail line only.
                                Int16 IndentSlno = 1;
                                // Same Material filter as the non-nesting branch. Here each kept
                                // entry also gets a pack quantity and a weight.
                                for (int j = 0; j < IndentPoco.IndentDetailArray[0].IndentMaterialArray.Count; j++)
                                {
                                    if (IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].TypeOfData == AdminDAL.Poco.TypeOfData.Material) //checking Itemstype(indentmaterials)=indent
                                    {
                                        ProductionItemsDTO ProductionItemsPoco = new ProductionItemsDTO();
                                        ProductionItemsPoco.ItemId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].Item.Id;
                                        if (ResourcePunchDTOs[0].IsStockPosting != StockPostingTypes.Nothing)
                                        {
                                            if (ResourcePunchDTOs[0].ProduceQuantity > 0)
                                            {
                                                // Evaluated left to right: ProduceQuantity times
                                                // FinalQuantity first, then divided by
                                                // PlannedQuantity. With 20, 50 and 100 that is 1000
                                                // / 100 = 10. The non-nesting branch groups the
                                                // division first.
                                                ProductionItemsPoco.ProductionItemsGoodQuantity = ResourcePunchDTOs[0].ProduceQuantity *
                                                                                                IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].FinalQuantity
                                                                                                / IndentPoco.IndentDetailArray[0].PlannedQuantity;
                                                // The pack quantity is the produced count narrowed
                                                // to Int16, so values above 32767 throw.
                                                ProductionItemsPoco.ProductionItemsPackQuantity = Convert.ToInt16(ResourcePunchDTOs[0].ProduceQuantity);
                                            }
                                            else
                                            {
                                                ProductionItemsPoco.ProductionItemsGoodQuantity = 0; ;
                                                ProductionItemsPoco.ProductionItemsPackQuantity = 0;
                                            }
                                        }
                                        else
                                        {
                                            ProductionItemsPoco.ProductionItemsGoodQuantity = 0;
                                            ProductionItemsPoco.ProductionItemsPackQuantity = 0;
                                        }
                                        ProductionItemsPoco.ProductionItemsOtherQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsRejectedQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsReworkQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsSlNo = IndentSlno;
                                        ProductionItemsPoco.ProductionItemsType = 0;
                                        ProductionItemsPoco.SKUId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].SKU.Id;
                                        ProductionItemsPoco.UOMId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].UOM.Id;
                                        if (ResourcePunchDTOs[0].IsStockPosting != StockPostingTypes.Nothing)
                                        {
                                            if (ResourcePunchDTOs[0].ProduceQuantity > 0)
                                            {
                                                // Item weight uses the same ratio as good quantity.
                                                // With 20, 50 and 100 it is also 10.
                                                ProductionItemsPoco.Weight = ResourcePunchDTOs[0].ProduceQuantity * IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].FinalQuantity
                                                                            / IndentPoco.IndentDetailArray[0].PlannedQuantity;
                                            }
                                            else
                                            {
                                                ProductionItemsPoco.Weight = 0;
                                            }
                                        }
                                        else
                                        {
                                            ProductionItemsPoco.Weight = 0;
                                        }
                                        IndentSlno++;
                                        // Items are collected here instead of attached at once, so
                                        // the pass below can settle their quantities before they
                                        // reach the first line.
                                        ItemsArray.Add(ProductionItemsPoco);
                                    }
                                }


                                // After collection, only the first material keeps a good and pack
                                // quantity. Every later one is set to 0, replacing what was
                                // computed above. The first value is recomputed from
                                // IndentMaterialArray[0], the first raw entry, whether or not that
                                // entry was typed Material.
                                for (int j = 0; j < ItemsArray.Count; j++)
                                {
                                    if (j == 0)
                                    {
                                        if (ResourcePunchDTOs[0].IsStockPosting != StockPostingTypes.Nothing)
                                        {
                                            if (ResourcePunchDTOs[0].ProduceQuantity > 0)
                                            {
                                                // With 20 produced, a first raw material
                                                // FinalQuantity of 50 and PlannedQuantity 100, the
                                                // first collected item keeps a good quantity of 10
                                                // and a pack quantity of 20.
                                                ItemsArray[j].ProductionItemsGoodQuantity = (ResourcePunchDTOs[0].ProduceQuantity * IndentPoco.IndentDetailArray[0].IndentMaterialArray[0].FinalQuantity / IndentPoco.IndentDetailArray[0].PlannedQuantity);
                                                ItemsArray[j].ProductionItemsPackQuantity = Convert.ToInt16(ResourcePunchDTOs[0].ProduceQuantity);
                                            }
                                            else
                                            {
                                                ItemsArray[j].ProductionItemsGoodQuantity = 0;
                                                ItemsArray[j].ProductionItemsPackQuantity = 0;
                                            }
                                        }
                                        else
                                        {
                                            ItemsArray[j].ProductionItemsGoodQuantity = 0;
                                            ItemsArray[j].ProductionItemsPackQuantity = 0;
                                        }
                                    }
                                    else
                                    {
                                        ItemsArray[j].ProductionItemsGoodQuantity = 0;
                                        ItemsArray[j].ProductionItemsPackQuantity = 0;
                                    }
                                    ProductionDetailArray[0].ProductionItemsArray.Add(ItemsArray[j]);
                                }
                            }
                            // One process, one operation and one resource line are built, nested
                            // in that order under the first detail line. The later lines index [0]
                            // at each level, so this order must be kept.
                            ProductionProcessDTO ProductionProcessPoco = new ProductionProcessDTO();
                            // The process id comes from the indent header, so each production
                            // records the indent's single process.
                            ProductionProcessPoco.ProcessId = IndentPoco.Process.Id;

                            // Uses the first DTO's ProductionStartDate. For an end punch the
                            // timing pass has already reduced it to its date part, so cutting it
                            // to midnight again changes nothing.
                            DateTime dt = ResourcePunchDTOs[0].ProductionStartDate;
                            // Dates at every level are cut to midnight. The clock part is carried
                            // separately in the Cal start and end time strings.
                            DateTime dat1 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt));
                            ProductionProcessPoco.ProductionProcessStartDate = dat1;

                            DateTime dt2 = ResourcePunchDTOs[0].ResourcePunchPunchDateTime;
                            DateTime dat12 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt2));
                            ProductionProcessPoco.ProductionProcessEndDate = dat12;

                            // The Cal start string is the start time the client sent. The Cal end
                            // string is the EndTime the timing pass computed from the server
                            // clock.
                            ProductionProcessPoco.ProductionProcessCalStartTime = ResourcePunchDTOs[0].StartTime;
                            ProductionProcessPoco.ProductionProcessCalEndTime = ResourcePunchDTOs[0].EndTime;
                            ProductionProcessPoco.ProductionProcessSlNo = 1;
                            ProductionDetailArray[0].ProductionProcessArray.Add(ProductionProcessPoco);

                            ProductionOperationDTO ProductionOperationPoco = new ProductionOperationDTO();
                            // -1 records the operation as having no specific operation.
                            ProductionOperationPoco.OperationId = -1;

                            DateTime dt3 = ResourcePunchDTOs[0].ProductionStartDate;
                            DateTime dat3 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt3));
                            ProductionOperationPoco.ProductionOperationStartDate = dat3;

                            DateTime dt4 = ResourcePunchDTOs[0].ResourcePunchPunchDateTime;
                            DateTime dat4 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt4));
                            ProductionOperationPoco.ProductionOperationEndDate = dat4;

                            ProductionOperationPoco.ProductionOperationCalStartTime = ResourcePunchDTOs[0].StartTime;
                            ProductionOperationPoco.ProductionOperationCalEndTime = ResourcePunchDTOs[0].EndTime;
                            ProductionOperationPoco.ProductionOperationSlNo = 1;
                            // Added to the process just appended at index 0, which is the only
                            // process in this tree.
                            ProductionDetailArray[0].ProductionProcessArray[0].ProductionOperationArray.Add(ProductionOperationPoco);

                            // The resource type is loaded only for its capacity UOM. A type id
                            // that does not resolve fails at GResource.CapacityUOM.
                            ResourceType GResource = GenericNhibernateLazyLoadingFrameDAL.Get<ResourceType>(ResourcePunchDTOs[0].ResourceTypeId, LoginDTO, null);
                            ProductionResourceDTO ProductionResourcePoco = new ProductionResourceDTO();
                            // Employee, machine and resource type come from the first DTO, so one
                            // resource line names one employee and one machine.
                            ProductionResourcePoco.EmployeeId = ResourcePunchDTOs[0].EmployeeId;
                            ProductionResourcePoco.MachineId = ResourcePunchDTOs[0].MachineId;
                            ProductionResourcePoco.ResourceTypeId = ResourcePunchDTOs[0].ResourceTypeId;


                            DateTime dt5 = ResourcePunchDTOs[0].ProductionStartDate;
                            DateTime dat5 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt5));
                            ProductionResourcePoco.ProductionResourceStartDate = dat5;

                            DateTime dt6 = ResourcePunchDTOs[0].ResourcePunchPunchDateTime;
                            DateTime dat6 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt6));
                            ProductionResourcePoco.ProductionResourceEndDate = dat6;

                            ProductionResourcePoco.ProductionResourceCalEndTime = ResourcePunchDTOs[0].EndTime;
                            ProductionResourcePoco.ProductionResourceCalStartTime = ResourcePunchDTOs[0].StartTime;
                            // The duration is the minutes worked from the punch (Duration) for the
                            // first DTO.
                            ProductionResourcePoco.ProductionResourceDuration = ResourcePunchDTOs[0].Duration;
                            
                            // The produced quantity is narrowed to Int16 and rounds to the nearest
                            // whole number.
                            ProductionResourcePoco.ProductionResourceQuantity = Convert.ToInt16(ResourcePunchDTOs[0].ProduceQuantity);
                            // The resource line's UOM is the capacity UOM of the type loaded
                            // above.
                            ProductionResourcePoco.UOMId = GResource.CapacityUOM.Id;
                            // Appended under operation 0 of process 0 of detail 0, the nodes built
                            // just above. The stoppage step below indexes this line as resource 0.
                            ProductionDetailArray[0].ProductionProcessArray[0].ProductionOperationArray[0].ProductionResourceArray.Add(ProductionResourcePoco);

                            // Stoppages are attached to the single resource line. Their dates are
                            // cut to midnight and renumbered 1, 2, 3… in list order. These changes
                            // are made on the caller's DTO objects.
                            if (ResourcePunchDTOs[0].ProductionStoppageArray.Count > 0)
                            {
                                for (int s = 0; s < ResourcePunchDTOs[0].ProductionStoppageArray.Count; s++)
                                {
                                    DateTime ProductionStoppageStartDatetimevalue = ResourcePunchDTOs[0].ProductionStoppageArray[s].ProductionStoppageStartDate;
                                    DateTime ProductionStoppageStartDateValue = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", ProductionStoppageStartDatetimevalue));
                                    ResourcePunchDTOs[0].ProductionStoppageArray[s].ProductionStoppageStartDate = ProductionStoppageStartDateValue;

                                    DateTime ProductionStoppageEnddatetimevalue = ResourcePunchDTOs[0].ProductionStoppageArray[s].ProductionStoppageEndDate;
                                    DateTime ProductionStoppageEndDateValue = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", ProductionStoppageEnddatetimevalue));
                                    ResourcePunchDTOs[0].ProductionStoppageArray[s].ProductionStoppageEndDate = ProductionStoppageEndDateValue;

                                    ResourcePunchDTOs[0].ProductionStoppageArray[s].ProductionStoppageSlNo = Convert.ToInt16(s + 1);
                                    ProductionDetailArray[0].ProductionProcessArray[0].ProductionOperationArray[0].ProductionResourceArray[0].ProductionStoppageArray.Add(ResourcePunchDTOs[0].ProductionStoppageArray[s]);
                                }
                            }

                            // Attaches the finished tree to the header. SaveProductionNew receives
                            // every level through this one property.
                            ProductionDTO.ProductionDetailArray = ProductionDetailArray;


                            // Checking Remaining Produce Quantity to Produce

                            if (ResourcePunch[i].Quantity > 0)
                            {
                                // The flag passed to SaveProductionNew follows the punch entity's
                                // Quantity: true when it is positive, false for zero or less. The
                                // DTO passed is the one at index i, while the header and tree were
                                // built mostly from index 0.
                                msg = ProductionBLL.SaveProductionNew(ProductionDTO, ResourcePunchDTOs[i], true, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                            }
                            else
                            {
                                msg = ProductionBLL.SaveProductionNew(ProductionDTO, ResourcePunchDTOs[i], false, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                            }
                        }

                        // The new punch is saved after its production, in the same session. The
                        // single commit below covers both.
                        ResourcePunch[i].Id = ResourcePunchAutoNumberDTO.StartNumber + i;
                        // Stores the new punch under the id just set. That id is set on the entity
                        // only, so this method does not write it back to the caller's DTO.
                        GenericNhibernateLazyLoadingFrameDAL.SaveWithoutWorkFlow<TalraVia.Poco.ResourcePunch>(ResourcePunch[i], LoginDTO, null);
                    }
                    else
                    {
                        // An update of an existing punch clears the message, so the result
                        // reflects only the last punch handled.
                        msg = "";
                        // Existing punches (non-zero Id) go through save-or-update and keep their
                        // own id. No production is built for them, whatever their status.
                        GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateWithoutWorkFlow<TalraVia.Poco.ResourcePunch>(ResourcePunch[i], LoginDTO, null);
                    }
                }
                // One commit for all punches and productions in the list. Nothing in this method
                // is committed before it.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                // Returns the message from the last production saved, or "" if the last item was
                // an update.
                return msg;
            }
            catch (Exception exception)
            {
                // Any failure, including a validation throw or a failed production save, rolls
                // back the shared session. This undoes every punch and production written by this
                // call.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw exception;
            }
            finally
            {
                // Released on every exit path, so a failed save does not keep the next caller
                // waiting. A Mutex must be released by the thread that took it, and here both
                // calls run in the same method on the same thread.
                _sessionMutex.ReleaseMutex();
                // Dropping the references ends this call's use of the session and helpers. Nothing
                // from this save carries over to the next call.
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                ProductionBLL = null;
            }
        }


        #endregion
        /// <summary>
        /// Finds start/end punch pairs in the date range that never became production and posts a
        /// zero-quantity production for each one, one transaction per pair.
        /// </summary>
        public string ProductionBatchPostFromResourcePunch(FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Assigned once for the lookups, then replaced by a fresh session for each punch. The
            // finally block rolls back whichever session this points to last.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.MMBLL.Production.ProductionBLL ProductionBLL = new Evrenia.MMBLL.Production.ProductionBLL();
            try
            {
                // Held for the whole run, through the lookup session and every per-punch commit. A
                // second batch run in this process waits until the first is finished.
                _sessionMutexForBatch.WaitOne();
                // With no criteria these bounds cover every punch date, so the batch then looks at
                // every unposted pair for the working OU.
                string fromdate = "1970/01/01";
                // This default has no time part, but it is still far beyond any real punch, so
                // without criteria the upper bound stays open.
                string todate = "9999/12/31";
                // A null criteria object keeps both open-ended bounds. Criteria without a fromdate
                // or todate field keep the matching default.
                if (CriteriaDTO != null)
                {
                    // Every section and attribute is scanned. Field names are compared after
                    // lowercasing, and when a field appears more than once, the last value wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fromdate")
                            {
                                // The criteria dates arrive as epoch values and are turned into
                                // yyyy/MM/dd strings for the SQL text.
                                fromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "todate")
                            {
                                var date = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                // 86399 seconds is 23:59:59, so the upper bound takes in the whole
                                // of the chosen end day. The day 5 Mar becomes 5 Mar 23:59:59.
                                date = date.AddSeconds(86399);
                                // The upper bound keeps its time part. The lower bound is a bare
                                // date and so starts at midnight of its day, which makes the range
                                // cover whole days at both ends.
                                todate = date.ToString("yyyy/MM/dd HH:mm:ss");
                            }

                        }
                    }
                }


                // Opened only after the criteria are parsed. A bad epoch value therefore fails
                // before any session exists, and the finally block skips the rollback.
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                // Fixed class id for the transaction type used by batch posting. Only types
                // belonging to the login's working OU and period are kept. If none are found, the
                // batch stops before touching any punch.
                int BizClassId = -1399999911;
                List<BIZTransactionType> BizPoco = (List<BIZTransactionType>)GenericNhibernateLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", BizClassId, FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, -1, -1, null);
                // The OU and period filter runs in memory on the loaded list. BizPoco[0] below is
                // the first type that survives it.
                BizPoco = BizPoco.FindAll(Poco => (Poco.OrganizationUnit.Id == LoginDTO.WorkOUId && Poco.Period.Id == LoginDTO.WorkPeriodId));
                                               
                   if (BizPoco.Count == 0)
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0176);
                    }               

                // Each start punch (status 0) is paired with the next row (row + 1) for the same
                // work order, resource, employee and machine, and the pair is kept only if that
                // next row is an end punch (status 1) with quantity 0. Starts whose punch time
                // equals the start of a production resource line already saved for that work order
                // and resource are dropped by the "l" join. So only punch pairs with no production
                // behind them come back. Convert style 108 gives hh:mi:ss, and the first five
                // characters are the HH:mm start and end times. DateDiff gives the whole minutes
                // between the two punches.
                string modifiedSQLQuery = string.Format(@"select 
            distinct a.workorderid As WorkOrderId, a.resourceid as ResourceId,a.employeeid as EmployeeId,a.machineid as MachineId, 
            a.punchdatetime  StartDateTime, b.punchdatetime EndDateTime,b.AllocationId As AllocationId,b.TaskId as TaskId, 
             SUBSTRING( convert(varchar,  a.punchdatetime,108),1,5) as StartTime,  SUBSTRING( convert(varchar,b.punchdatetime,108),1,5) as EndTime, 
             DateDiff (minute, a.punchdatetime , b.punchdatetime) as Duration 


            from 
               VResourcePunch a 
               left outer join vresourcepunch b on (a.workorderid = b.workorderid and a.resourceid=b.resourceid and a.employeeid=b.employeeid and 
                                               a.machineid=b.machineid and (a.row+1)=(b.row)) 
               --left outer join Tresourcepunch c on(c.workorderid=b.workorderid and c.Employeeid=b.employeeid and c.resourceid=b.resourceid and b.machineid=c.machineid and b.punchdatetime=c.PUNCHDATETIME) 
                left outer join TINDENT ind on(ind.indentid=b.workorderid)  
               left outer join( Select 
                               b.indentid,c.resourceid,c.machineid,c.employeeid, dateadd(mi,c.starttime, c.startdate ) eachstartdatetime 
                 from 
                    tproductiondetail a, 
                    tindentdetail b , 
                    tproductionresource c 
                 where 
                    a.indentdetailid=b.indentdetailid 
                    and a.productiondetailid= c.productiondetailid     
             ) l  
            on (a.workorderid = l.indentid and a.resourceid=l.resourceid and 
                   a.employeeid=l.employeeid and a.machineid=l.machineid and a.punchdatetime=l.eachstartdatetime) 
              where 
                  1=1 
                  and a.status=0     --start 
                  and b.status=1     --end 
                  and a.punchdatetime > isnull(l.eachstartdatetime,'01-jan-1899') 
                  and ind.ouid=:ouid and b.quantity=0 
                --and a.workorderid in (-1499236119 )   --filter for the seleted workorder 
                  and b.punchdatetime>=':fromdate' and B.PUNCHDATETIME<=':todate'  
            order by 
             a.workorderid, a.resourceid,a.employeeid,a.machineid,a.punchdatetime
");
                // Names and values are matched by position. ouid is the login's working OU and is
                // compared with the indent's OU in the query, so only this unit's work orders come
                // back.
                string[] paramName = { "ouid","fromdate","todate"};
                object[] paramValue = {LoginDTO.WorkOUId, fromdate, todate };
                // The named markers are replaced in the SQL text itself. ":fromdate" and ":todate"
                // already sit inside quotes in the query, so the values arrive as date strings
                // such as 2024/03/05 and 2024/03/05 23:59:59.
                modifiedSQLQuery = CommonFunctionFrameDAL.ChangedByNamedParam(modifiedSQLQuery, paramName, paramValue);


                IList<TalraVia.DTO.ResourcePunch.ResourcePunchMissingProductionDTO> MissingpunchList;
                // Rows arrive in the query's order: work order, resource, employee, machine, then
                // start time. The generated DTOs and productions follow that order.
                MissingpunchList = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.ResourcePunch.ResourcePunchMissingProductionDTO>(modifiedSQLQuery, LoginDTO, -1, -1, null);
          

                // Holds one generated end-punch DTO per result row. Index i here matches row i and
                // entity ResourcePunch[i] below.
                List<ResourcePunchDTO> NewResourcePunchDTO = new List<ResourcePunchDTO>();

                // One end-punch DTO is built per missing pair, carrying the pair's start, end and
                // duration from the query.
                for (int i = 0; i < MissingpunchList.Count; i++)
                {
                    ResourcePunchDTO DTO = new ResourcePunchDTO();
                    // The loop below builds a production only for entities whose Id is 0 and
                    // Status is 1. These DTO values feed those checks through the mapping.
                    DTO.ResourcePunchId = 0;
                    DTO.MachineId = MissingpunchList[i].MachineId;
                    DTO.EmployeeId = MissingpunchList[i].EmployeeId;
                    DTO.ResourceId = MissingpunchList[i].ResourceId;
                    DTO.WorkOrderId = MissingpunchList[i].WorkOrderId;
                    DTO.AllocationId = MissingpunchList[i].AllocationId;
                    DTO.ResourcePunchTaskId = MissingpunchList[i].TaskId;
                    // The punch time is the end punch's time from the query, not the server clock
                    // used by the interactive save.
                    DTO.ResourcePunchPunchDateTime = MissingpunchList[i].EndDateTime;
                    DTO.ResourcePunchStatus = 1;
                    DTO.ResourcePunchQuantity = 0;
                    DTO.ResourcePunchRemarks = "NONE";
                    // The resource type, shift and all quantities are fixed placeholders. The
                    // batch therefore records time only, with zero produced quantity.
                    DTO.ResourceTypeId = -1;
                    // Duration is the query's DateDiff minute count. A start at 22:00 and an end
                    // at 02:30 the next day give 270.
                    DTO.Duration =Convert.ToInt32(MissingpunchList[i].Duration);
                    // StartTime and EndTime are the HH:mm strings cut from the query. They are
                    // used as they are, not recomputed from minutes as in the interactive save.
                    DTO.StartTime = MissingpunchList[i].StartTime;
                    DTO.EndTime = MissingpunchList[i].EndTime;
                    // Keeps the full start date and time. It is cut to midnight only when the
                    // process, operation and resource dates are built.
                    DTO.ProductionStartDate = MissingpunchList[i].StartDateTime;
                    DTO.ShiftId = -1;
                    DTO.ProduceQuantity = 0;
                    DTO.GoodQuantity = 0;
                    DTO.OtherQuantity = 0;
                    DTO.RejectedQuantity = 0;
                    DTO.ReworkQuantity = 0;
                    // Both stores are the login's working store.
                    DTO.ToStoreId = LoginDTO.WorkStoreId;
                    DTO.FromStoreId = LoginDTO.WorkStoreId;
                    // Every generated DTO takes the first matching transaction type. When several
                    // are configured for the same OU and period, the choice depends on query
                    // order.
                    DTO.BIZTransactionTypeId = BizPoco[0].Id;
                    // Fixed codes for every batch entry. Below they decide whether quantities are
                    // copied and which UpdateStatus a detail gets, but all batch quantities are
                    // zero anyway.
                    DTO.IsStockPosting = 2;
                    DTO.UStatus = 6;
                    NewResourcePunchDTO.Add(DTO);
                }

                // Holds the message from the last production saved. It stays empty when the query
                // found nothing.
                string msg = "";
                List<TalraVia.Poco.ResourcePunch> ResourcePunch = new List<TalraVia.Poco.ResourcePunch>();
                for (int i = 0; i < NewResourcePunchDTO.Count; i++)
                {
                    TalraVia.Poco.ResourcePunch DPoco = new TalraVia.Poco.ResourcePunch();
                    DPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ResourcePunch>(NewResourcePunchDTO[i]);
                    ResourcePunch.Add(DPoco);
                }
                // This commit ends the session used for the lookups. From here on, each punch gets
                // its own session and commit. If one punch fails, the punches before it stay
                // committed and the rest are not attempted.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                int Minimunpur = ResourcePunch.Count + 1;
              
                for (int i = 0; i < ResourcePunch.Count; i++)
                {
                    // A fresh session per punch keeps each generated production in its own
                    // transaction.
                    GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    if (ResourcePunch[i].Id == 0)
                    {
                        if (ResourcePunch[i].Status == 1)
                        {
                            // Each punch loads its indent in its own fresh session, so one punch's
                            // failure does not touch the sessions of punches already committed.
                            Indent IndentPoco = GenericNhibernateLazyLoadingFrameDAL.Get<Indent>(ResourcePunch[i].WorkOrder.Id, LoginDTO, null);
                            ProductionDTO ProductionDTO = new ProductionDTO();
                            // Each batch production gets a new GUID. The interactive save instead
                            // reuses the GUID the client sent.
                            ProductionDTO.GuId = System.Guid.NewGuid().ToString();
                            // Transaction type, stores, shift and stock posting come from the
                            // first generated DTO. Every generated DTO holds the same values for
                            // these, so index 0 and index i give the same result.
                            ProductionDTO.BIZTransactionTypeId = NewResourcePunchDTO[0].BIZTransactionTypeId;
                            ProductionDTO.DepartmentId = IndentPoco.WorkCenter.Department.Id;
                            ProductionDTO.ToStoreId = NewResourcePunchDTO[0].ToStoreId;
                            ProductionDTO.FromStoreId = NewResourcePunchDTO[0].FromStoreId;
                            ProductionDTO.InchargeId = IndentPoco.Receivedby.Id;
                            ProductionDTO.OUId = LoginDTO.WorkOUId;
                            ProductionDTO.PeriodId = LoginDTO.WorkPeriodId;
                            // Unlike the interactive save, the production date comes from this
                            // punch's own end time (index i), so each production is dated on the
                            // day its pair ended.
                            DateTime datetimevalue = NewResourcePunchDTO[i].ResourcePunchPunchDateTime;
                            DateTime dat = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", datetimevalue));
                            ProductionDTO.ProductionReferenceNumber = IndentPoco.IndentNumber;
                            ProductionDTO.ProductionDate = dat;
                            ProductionDTO.ProductionReferenceDate = dat;
                            ProductionDTO.ProductionSelectType = 0;
                            ProductionDTO.ProductionType = 0;
                            ProductionDTO.ProductionVersion = 1;

                            ProductionDTO.ShiftId = NewResourcePunchDTO[0].ShiftId;
                            ProductionDTO.WorkCenterId = IndentPoco.WorkCenter.Id;
                            ProductionDTO.ProductionRemarks = "NONE";
                            ProductionDTO.ProductionCreatedOn = DateTime.Now;
                            ProductionDTO.ProductionModifiedOn = DateTime.Now;
                            ProductionDTO.ProductionIsStockPost = NewResourcePunchDTO[0].IsStockPosting;
                    
                            List<ProductionDetailDTO> ProductionDetailArray = new List<ProductionDetailDTO>();
                            List<ProductionItemsDTO> ItemsArray = new List<ProductionItemsDTO>();

                            // The branch and formulas match SaveResourcePunchNew. With every batch
                            // quantity at 0, quantities and weights come out 0, except the
                            // non-nesting detail quantity, which still takes the planned quantity.
                            if (IndentPoco.IndentDetailArray[0].NestingPlan.Id == -1) // checking for non acxet
                            {
                                // In Non - Acxet - If NestingPlan==-1 (not Available)

                                ProductionDetailDTO ProductionDetailDTOs = new ProductionDetailDTO();
                                ProductionDetailDTOs.ProductionItemsArray = new List<ProductionItemsDTO>();
                                ProductionDetailDTOs.AllocationId = ResourcePunch[i].Allocation.Id;
                                ProductionDetailDTOs.DocumentDetailId = IndentPoco.IndentDetailArray[0].MMDetail.Id;
                                ProductionDetailDTOs.IndentDetailId = IndentPoco.IndentDetailArray[0].Id;
                                ProductionDetailDTOs.ItemId = IndentPoco.IndentDetailArray[0].Item.Id;
                                ProductionDetailDTOs.LinkTypeId = IndentPoco.IndentDetailArray[0].LinkType.Id;
                                ProductionDetailDTOs.ProcessGroupId = -1;
                                if (NewResourcePunchDTO[0].IsStockPosting != StockPostingTypes.Nothing)
                                {
                                    ProductionDetailDTOs.ProductionDetailProductionQuantity = NewResourcePunchDTO[0].ProduceQuantity;
                                    ProductionDetailDTOs.ProductionDetailGoodQuantity = NewResourcePunchDTO[0].GoodQuantity;
                                    ProductionDetailDTOs.ProductionDetailOtherQuantity = NewResourcePunchDTO[0].OtherQuantity;
                                    ProductionDetailDTOs.ProductionDetailRejectedQuantity = NewResourcePunchDTO[0].RejectedQuantity;
                                    ProductionDetailDTOs.ProductionDetailReworkQuantity = NewResourcePunchDTO[0].ReworkQuantity;
                                    ProductionDetailDTOs.UpdateStatus = NewResourcePunchDTO[0].UStatus;
                                }
                                else
                                {
                                    ProductionDetailDTOs.ProductionDetailProductionQuantity = 0;
                                    ProductionDetailDTOs.ProductionDetailGoodQuantity = 0;
                                    ProductionDetailDTOs.ProductionDetailOtherQuantity = 0;
                                    ProductionDetailDTOs.ProductionDetailRejectedQuantity = 0;
                                    ProductionDetailDTOs.ProductionDetailReworkQuantity = 0;
                                    ProductionDetailDTOs.UpdateStatus = (byte)StockStatus.NotApplicable;
                                }
                                // This is the one quantity not tied to ProduceQuantity. Batch
                                // lines without a nesting plan therefore still carry the indent's
                                // planned quantity, and the Int16 narrowing still applies.
                                ProductionDetailDTOs.ProductionDetailQuantity = Convert.ToInt16(IndentPoco.IndentDetailArray[0].PlannedQuantity);

                                ProductionDetailDTOs.ProductionDetailSlNo = 1;
                                ProductionDetailDTOs.SKUId = IndentPoco.IndentDetailArray[0].SKU.Id;
                                ProductionDetailDTOs.UOMId = IndentPoco.IndentDetailArray[0].Item.StockUOM.Id;
                                ProductionDetailDTOs.Weight = 0;

                                ProductionDetailArray.Add(ProductionDetailDTOs);

                                Int16 ItemsSlno = 1;
                                for (int j = 0; j < IndentPoco.IndentDetailArray[0].IndentMaterialArray.Count; j++)
                                {
                                    if (IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].TypeOfData == AdminDAL.Poco.TypeOfData.Material) //checking Itemstype(indentmaterials)=indent
                                    {

                                        ProductionItemsDTO ProductionItemsPoco = new ProductionItemsDTO();
                                        ProductionItemsPoco.ItemId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].Item.Id;
                                        if (NewResourcePunchDTO[0].IsStockPosting != StockPostingTypes.Nothing)
                                        {
                                            // ProduceQuantity is 0 for every batch DTO, so this
                                            // branch is never taken here and the good quantity
                                            // stays 0.
                                            if (NewResourcePunchDTO[0].ProduceQuantity > 0)
                                            {
                                                ProductionItemsPoco.ProductionItemsGoodQuantity = (NewResourcePunchDTO[0].ProduceQuantity *
                                                                                                    (IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].FinalQuantity
                                                                                                    / IndentPoco.IndentDetailArray[0].PlannedQuantity));
                                            }
                                            else
                                            {
                                                ProductionItemsPoco.ProductionItemsGoodQuantity = 0;
                                            }
                                        }
                                        else
                                        {
                                            ProductionItemsPoco.ProductionItemsGoodQuantity = 0;

                                        }

                                        ProductionItemsPoco.ProductionItemsOtherQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsRejectedQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsReworkQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsSlNo = ItemsSlno;
                                        ProductionItemsPoco.ProductionItemsType = 0;
                                        ProductionItemsPoco.SKUId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].SKU.Id;
                                        ProductionItemsPoco.UOMId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].UOM.Id;
                                        ProductionItemsPoco.Weight = 0;

                                        ItemsSlno++;
                                        ProductionDetailArray[0].ProductionItemsArray.Add(ProductionItemsPoco);

                                    }


                                }

                            }
                            else
                            {

                                // In Acxet - If NestingPlan!=-1 (Available)

                                NestingPlan Nesting = GenericNhibernateLazyLoadingFrameDAL.Get<NestingPlan>(IndentPoco.IndentDetailArray[0].NestingPlan.Id, LoginDTO, null);
                                Int16 ProductionSlno = 1;
                                for (int j = 0; j < Nesting.NestingPlanDetailArray.Count; j++)
                                {
                                    ProductionDetailDTO ProductionDetailDTOs = new ProductionDetailDTO();
                                    ProductionDetailDTOs.AllocationId = ResourcePunch[i].Allocation.Id;
                                    ProductionDetailDTOs.DocumentDetailId = IndentPoco.IndentDetailArray[0].MMDetail.Id;
                                    ProductionDetailDTOs.IndentDetailId = IndentPoco.IndentDetailArray[0].Id;
                                    ProductionDetailDTOs.ItemId = Nesting.NestingPlanDetailArray[j].Item.Id;
                                    ProductionDetailDTOs.LinkTypeId = IndentPoco.IndentDetailArray[0].LinkType.Id;
                                    ProductionDetailDTOs.ProcessGroupId = -1;
                                    // Adding Weight Also
                                    if (NewResourcePunchDTO[0].IsStockPosting != StockPostingTypes.Nothing)
                                    {
                                        ProductionDetailDTOs.ProductionDetailGoodQuantity = NewResourcePunchDTO[0].GoodQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                        ProductionDetailDTOs.ProductionDetailOtherQuantity = NewResourcePunchDTO[0].OtherQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                        ProductionDetailDTOs.ProductionDetailProductionQuantity = NewResourcePunchDTO[0].ProduceQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                        // With ProduceQuantity 0 the product is 0, so the Int16
                                        // narrowing cannot overflow for batch lines.
                                        ProductionDetailDTOs.ProductionDetailQuantity = Convert.ToInt16((NewResourcePunchDTO[0].ProduceQuantity) * (Nesting.NestingPlanDetailArray[j].Quantity));
                                        ProductionDetailDTOs.ProductionDetailRejectedQuantity = NewResourcePunchDTO[0].RejectedQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                        ProductionDetailDTOs.ProductionDetailReworkQuantity = NewResourcePunchDTO[0].ReworkQuantity *
                                                                                            (Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity));
                                    }
                                    else
                                    {
                                        ProductionDetailDTOs.ProductionDetailGoodQuantity = 0;
                                        ProductionDetailDTOs.ProductionDetailOtherQuantity = 0;
                                        ProductionDetailDTOs.ProductionDetailProductionQuantity = 0;
                                        ProductionDetailDTOs.ProductionDetailQuantity = Convert.ToInt16(Nesting.NestingPlanDetailArray[j].Quantity) * (NewResourcePunchDTO[0].ProduceQuantity);
                                        ProductionDetailDTOs.ProductionDetailRejectedQuantity = 0;
                                        ProductionDetailDTOs.ProductionDetailReworkQuantity = 0;
                                    }
                                    ProductionDetailDTOs.ProductionDetailSlNo = ProductionSlno;
                                    ProductionDetailDTOs.SKUId = Nesting.NestingPlanDetailArray[j].SKU.Id;
                                    ProductionDetailDTOs.UOMId = Nesting.NestingPlanDetailArray[j].Item.StockUOM.Id;
                                    if (NewResourcePunchDTO[0].IsStockPosting != StockPostingTypes.Nothing)
                                    {
                                        ProductionDetailDTOs.UpdateStatus = NewResourcePunchDTO[0].UStatus;
                                    }
                                    else
                                    {
                                        ProductionDetailDTOs.UpdateStatus = (byte)StockStatus.NotApplicable;
                                    }
                                    // Always false for batch DTOs, so every nested line's weight
                                    // is 0.
                                    if (NewResourcePunchDTO[0].ProduceQuantity > 0)
                                    {
                                        ProductionDetailDTOs.Weight = Nesting.NestingPlanDetailArray[j].TotalWeight * (NewResourcePunchDTO[0].ProduceQuantity);
                                    }
                                    else
                                    {
                                        ProductionDetailDTOs.Weight = 0;
                                    }

                                    ProductionDetailArray.Add(ProductionDetailDTOs);

                                    ProductionSlno++;
                                }

                                Int16 IndentSlno = 1;
                                for (int j = 0; j < IndentPoco.IndentDetailArray[0].IndentMaterialArray.Count; j++)
                                {
                                    if (IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].TypeOfData == AdminDAL.Poco.TypeOfData.Material) //checking Itemstype(indentmaterials)=indent
                                    {
                                        ProductionItemsDTO ProductionItemsPoco = new ProductionItemsDTO();
                                        ProductionItemsPoco.ItemId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].Item.Id;
                                        if (NewResourcePunchDTO[0].IsStockPosting != StockPostingTypes.Nothing)
                                        {
                                            if (NewResourcePunchDTO[0].ProduceQuantity > 0)
                                            {
                                                ProductionItemsPoco.ProductionItemsGoodQuantity = NewResourcePunchDTO[0].ProduceQuantity *
                                                                                                IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].FinalQuantity
                                                                                                / IndentPoco.IndentDetailArray[0].PlannedQuantity;
                                                ProductionItemsPoco.ProductionItemsPackQuantity = Convert.ToInt16(NewResourcePunchDTO[0].ProduceQuantity);
                                            }
                                            else
                                            {
                                                ProductionItemsPoco.ProductionItemsGoodQuantity = 0; ;
                                                ProductionItemsPoco.ProductionItemsPackQuantity = 0;
                                            }

                                        }
                                        else
                                        {
                                            ProductionItemsPoco.ProductionItemsGoodQuantity = 0;
                                            ProductionItemsPoco.ProductionItemsPackQuantity = 0;
                                        }

                                        ProductionItemsPoco.ProductionItemsOtherQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsRejectedQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsReworkQuantity = 0;
                                        ProductionItemsPoco.ProductionItemsSlNo = IndentSlno;
                                        ProductionItemsPoco.ProductionItemsType = 0;
                                        ProductionItemsPoco.SKUId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].SKU.Id;
                                        ProductionItemsPoco.UOMId = IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].UOM.Id;
                                        if (NewResourcePunchDTO[0].IsStockPosting != StockPostingTypes.Nothing)
                                        {
                                            if (NewResourcePunchDTO[0].ProduceQuantity > 0)
                                            {
                                                ProductionItemsPoco.Weight = NewResourcePunchDTO[0].ProduceQuantity * IndentPoco.IndentDetailArray[0].IndentMaterialArray[j].FinalQuantity
                                                                            / IndentPoco.IndentDetailArray[0].PlannedQuantity;
                                            }
                                            else
                                            {
                                                ProductionItemsPoco.Weight = 0;
                                            }
                                        }
                                        else
                                        {
                                            ProductionItemsPoco.Weight = 0;
                                        }

                                        IndentSlno++;
                                        ItemsArray.Add(ProductionItemsPoco);


                                    }

                                }

                                for (int j = 0; j < ItemsArray.Count; j++)
                                {
                                    if (j == 0)
                                    {
                                        if (NewResourcePunchDTO[0].IsStockPosting != StockPostingTypes.Nothing)
                                        {
                                            if (NewResourcePunchDTO[0].ProduceQuantity > 0)
                                            {
                                                ItemsArray[j].ProductionItemsGoodQuantity = (NewResourcePunchDTO[0].ProduceQuantity * IndentPoco.IndentDetailArray[0].IndentMaterialArray[0].FinalQuantity / IndentPoco.IndentDetailArray[0].PlannedQuantity);
                                                ItemsArray[j].ProductionItemsPackQuantity = Convert.ToInt16(NewResourcePunchDTO[0].ProduceQuantity);
                                            }
                                            else
                                            {
                                                ItemsArray[j].ProductionItemsGoodQuantity = 0;
                                                ItemsArray[j].ProductionItemsPackQuantity = 0;
                                            }
                                        }
                                        else
                                        {
                                            ItemsArray[j].ProductionItemsGoodQuantity = 0;
                                            ItemsArray[j].ProductionItemsPackQuantity = 0;
                                        }

                                    }
                                    else
                                    {
                                        ItemsArray[j].ProductionItemsGoodQuantity = 0;
                                        ItemsArray[j].ProductionItemsPackQuantity = 0;
                                    }
                                    ProductionDetailArray[0].ProductionItemsArray.Add(ItemsArray[j]);
                                }
                            }

                            //----3rd And 4th Level

                            ProductionProcessDTO ProductionProcessPoco = new ProductionProcessDTO();
                            ProductionProcessPoco.ProcessId = IndentPoco.Process.Id;

                            // Process, operation and resource dates come from index i, the punch
                            // pair's own start and end. The interactive save uses index 0 instead.
                            DateTime dt = NewResourcePunchDTO[i].ProductionStartDate;
                            DateTime dat1 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt));
                            ProductionProcessPoco.ProductionProcessStartDate = dat1;

                            DateTime dt2 = NewResourcePunchDTO[i].ResourcePunchPunchDateTime;
                            DateTime dat12 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt2));
                            ProductionProcessPoco.ProductionProcessEndDate = dat12;

                            // The Cal times are the HH:mm strings taken from the query for this
                            // pair.
                            ProductionProcessPoco.ProductionProcessCalStartTime = NewResourcePunchDTO[i].StartTime;
                            ProductionProcessPoco.ProductionProcessCalEndTime = NewResourcePunchDTO[i].EndTime;
                            ProductionProcessPoco.ProductionProcessSlNo = 1;
                            ProductionDetailArray[0].ProductionProcessArray.Add(ProductionProcessPoco);

                            ProductionOperationDTO ProductionOperationPoco = new ProductionOperationDTO();
                            ProductionOperationPoco.OperationId = -1;

                            DateTime dt3 = NewResourcePunchDTO[i].ProductionStartDate;
                            DateTime dat3 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt3));
                            ProductionOperationPoco.ProductionOperationStartDate = dat3;

                            DateTime dt4 = NewResourcePunchDTO[i].ResourcePunchPunchDateTime;
                            DateTime dat4 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt4));
                            ProductionOperationPoco.ProductionOperationEndDate = dat4;

                            ProductionOperationPoco.ProductionOperationCalStartTime = NewResourcePunchDTO[i].StartTime;
                            ProductionOperationPoco.ProductionOperationCalEndTime = NewResourcePunchDTO[i].EndTime;
                            ProductionOperationPoco.ProductionOperationSlNo = 1;
                            ProductionDetailArray[0].ProductionProcessArray[0].ProductionOperationArray.Add(ProductionOperationPoco);

                            //4th Level

                            ResourceType GResource = GenericNhibernateLazyLoadingFrameDAL.Get<ResourceType>(NewResourcePunchDTO[0].ResourceTypeId, LoginDTO, null);
                            ProductionResourceDTO ProductionResourcePoco = new ProductionResourceDTO();
                            // Employee and machine come from index i, so each resource line names
                            // the resource of its own punch pair.
                            ProductionResourcePoco.EmployeeId = NewResourcePunchDTO[i].EmployeeId;
                            ProductionResourcePoco.MachineId = NewResourcePunchDTO[i].MachineId;
                            ProductionResourcePoco.ResourceTypeId = NewResourcePunchDTO[0].ResourceTypeId;


                            DateTime dt5 = NewResourcePunchDTO[i].ProductionStartDate;
                            DateTime dat5 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt5));
                            ProductionResourcePoco.ProductionResourceStartDate = dat5;

                            DateTime dt6 = NewResourcePunchDTO[i].ResourcePunchPunchDateTime;
                            DateTime dat6 = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", dt6));
                            ProductionResourcePoco.ProductionResourceEndDate = dat6;

                            ProductionResourcePoco.ProductionResourceCalEndTime = NewResourcePunchDTO[i].EndTime;
                            ProductionResourcePoco.ProductionResourceCalStartTime = NewResourcePunchDTO[i].StartTime;
                            // The minutes worked are the query's DateDiff for this pair, not a
                            // value recomputed here.
                            ProductionResourcePoco.ProductionResourceDuration = NewResourcePunchDTO[i].Duration;
                            // Always 0 for batch lines.
                            ProductionResourcePoco.ProductionResourceQuantity = Convert.ToInt16(NewResourcePunchDTO[0].ProduceQuantity);
                            ProductionResourcePoco.UOMId = GResource.CapacityUOM.Id;
                            ProductionDetailArray[0].ProductionProcessArray[0].ProductionOperationArray[0].ProductionResourceArray.Add(ProductionResourcePoco);

                            // The generated DTOs get no stoppages from this method, so this block
                            // only copies what their stoppage list already holds.
                            if (NewResourcePunchDTO[0].ProductionStoppageArray.Count > 0)
                            {
                                for (int s = 0; s < NewResourcePunchDTO[0].ProductionStoppageArray.Count; s++)
                                {
                                    DateTime ProductionStoppageStartDatetimevalue = NewResourcePunchDTO[0].ProductionStoppageArray[s].ProductionStoppageStartDate;
                                    DateTime ProductionStoppageStartDateValue = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", ProductionStoppageStartDatetimevalue));
                                    NewResourcePunchDTO[0].ProductionStoppageArray[s].ProductionStoppageStartDate = ProductionStoppageStartDateValue;

                                    DateTime ProductionStoppageEnddatetimevalue = NewResourcePunchDTO[0].ProductionStoppageArray[s].ProductionStoppageEndDate;
                                    DateTime ProductionStoppageEndDateValue = Convert.ToDateTime(String.Format("{0:yyyy/M/d 00:00:00}", ProductionStoppageEnddatetimevalue));
                                    NewResourcePunchDTO[0].ProductionStoppageArray[s].ProductionStoppageEndDate = ProductionStoppageEndDateValue;

                                    NewResourcePunchDTO[0].ProductionStoppageArray[s].ProductionStoppageSlNo = Convert.ToInt16(s + 1);
                                    ProductionDetailArray[0].ProductionProcessArray[0].ProductionOperationArray[0].ProductionResourceArray[0].ProductionStoppageArray.Add(NewResourcePunchDTO[0].ProductionStoppageArray[s]);
                                }
                            }

                            ProductionDTO.ProductionDetailArray = ProductionDetailArray;

                            // Only the production is saved here. The batch writes no punch row,
                            // and the flag passed is always false.
                            msg = ProductionBLL.SaveProductionNew(ProductionDTO, NewResourcePunchDTO[i], false, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                        }
                    }
                    else
                    {
                        // Reached only for entities with a non-zero Id. Nothing is saved for them,
                        // but the commit below still runs on their session.
                        msg = "";
                    }
                        // Commits the production for this punch before moving on to the next one.
                        GenericNhibernateLazyLoadingFrameDAL.Commit();
                }

                // Returns the message from the last production saved, or an empty string when the
                // query found no missing pairs.
                return msg;
            }
            catch (Exception exception)
            {
                // Productions committed before the failure stay in place. Only the session in use
                // when the failure happened is rolled back in finally.
                throw exception;
            }
            finally
            {
                // Rollback runs in finally even after a successful commit. At that point it acts
                // on the last per-punch session, whose work is already committed.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                // Released after the rollback call, on every exit path, so the next batch run in
                // this process can start.
                _sessionMutexForBatch.ReleaseMutex();
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                ProductionBLL = null;
            }
        }

        /// <summary>
        /// Returns every punch of the given work order as JSON. No rows gives an empty JSON list.
        /// </summary>
        public string GetResourcePunchOnWorkOrder(int WorkOrderId,LoginDTO LoginDTO)
        {
              Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                List<ResourcePunchDTO> ResourcePunchDTOs = new List<ResourcePunchDTO>();
                // Used only for reading. No commit is made on the success path.
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                List<TalraVia.Poco.ResourcePunch> pocoList = new List<TalraVia.Poco.ResourcePunch>();


                // Filters punches whose WorkOrder.Id equals the given id. Every status and every
                // date is included.
                pocoList = (List<TalraVia.Poco.ResourcePunch>)GenericNhibernateLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.ResourcePunch>("WorkOrder.Id",
                                                                                                    WorkOrderId, FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO,-1,-1, null);
             

                for (int i = 0; i < pocoList.Count; i++)
                {
                    // Each entity is mapped back to a DTO in the order GetCondition returned them,
                    // and the JSON list keeps that order.
                    ResourcePunchDTO dto = CommonFunctionFrameDAL.GenericConversionPocoToDTo<ResourcePunchDTO>(pocoList[i]);
                    ResourcePunchDTOs.Add(dto);
                }

                return CommonFunctionFrameDAL.SerializeJson<List<ResourcePunchDTO>>(ResourcePunchDTOs);
            }
            catch (Exception exception)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw exception;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        
        /// <summary>
        /// Machine picklist for the criteria, serialised as JSON.
        /// </summary>
        public string MachinePicklist(FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            TalraVia.CustomCode.ResourcePunch.IResourcePunchDAL ResourcePunchDAL = new TalraVia.CustomCode.ResourcePunch.ResourcePunchDAL();
            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                // The DAL builds the list from the criteria and login. This method only serialises
                // it.
                List<TalraVia.DTO.Machine.MachinePicklistDTO> machinedto = ResourcePunchDAL.MachinePicklist(CriteriaDTO, LoginDTO);

                return CommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Machine.MachinePicklistDTO>>(machinedto);
            }
            catch (Exception exception)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw exception;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                ResourcePunchDAL = null;
            }
        }
        /// <summary>
        /// Employee picklist for the criteria, serialised as JSON.
        /// </summary>
        public string EmployeePicklist(FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            TalraVia.CustomCode.ResourcePunch.IResourcePunchDAL ResourcePunchDAL = new ResourcePunchDAL();

            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                // Same pattern as MachinePicklist: the DAL returns the list and it is serialised
                // unchanged.
                List<Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO> employeedto = ResourcePunchDAL.EmployeePicklist(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO>>(employeedto);
            }
            catch (Exception exception)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw exception;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                ResourcePunchDAL = null;
            }
        }

        /// <summary>
        /// Only the first status row is returned. When there are no rows the result is an empty
        /// string, not JSON.
        /// </summary>
        public string ResourceStatus(FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            TalraVia.CustomCode.ResourcePunch.IResourcePunchDAL ResourcePunchDAL = new TalraVia.CustomCode.ResourcePunch.ResourcePunchDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                string MachinePicklist = "";
                // No session is opened in this method. The DAL call works from the criteria and
                // login alone.
                List<TalraVia.DTO.ResourcePunch.ResourceStatusDTO> resourceStatusDTO = ResourcePunchDAL.ResourceStatus(CriteriaDTO, LoginDTO);
                if (resourceStatusDTO.Count > 0)
                {
                    // Serialises one DTO, not a list, so the result is a JSON object while the
                    // other readers return arrays.
                    MachinePicklist = CommonFunctionFrameDAL.SerializeJson<TalraVia.DTO.ResourcePunch.ResourceStatusDTO>(resourceStatusDTO[0]);
                }
                return MachinePicklist;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                ResourcePunchDAL = null;
            }
        }

        /// <summary>
        /// Lists the work orders this employee has punched on whose detail release status is 3 or
        /// 6. One indent with several such details appears once per detail.
        /// </summary>
        public string ResourcePunchEmployeeStatus(ResourcePunchDTO ResourcePunchDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                string ResResult = "";

                // The inner select lists each work order the employee has any punch on. Joining it
                // to indents and their details keeps only details with release status 3 or 6, so
                // one indent can repeat.
                string modifiedSQLQuery = string.Format(@"select 
                   a.INDENTDATE as IndentDate,a.INDENTNUMBER as IndentNumber,a.INDENTID as IndentId 
                   from 
                   Tindent a,Tindentdetail b, 
                   (select 
                   distinct WORKORDERID     
                   from TRESOURCEPUNCH where EMPLOYEEID=:EmployeeId)c 
                   where a.INDENTID=b.INDENTID 
                   and b.INDENTID=b.INDENTID 
                   and a.INDENTID=c.WORKORDERID 
                   and b.RELEASESTATUS in (3,6)
");

                // EmployeeId is written into the SQL text by ChangedByNamedParam, in the same way
                // as the batch query's parameters.
                string[] paramname = { "EmployeeId" };
                object[] paramValue = { ResourcePunchDTO.EmployeeId };
                modifiedSQLQuery = CommonFunctionFrameDAL.ChangedByNamedParam(modifiedSQLQuery, paramname, paramValue);

                // Each row becomes a ResourcePunchTempDTO with the aliased IndentDate,
                // IndentNumber and IndentId.
                IList<ResourcePunchTempDTO> WORKORDER = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<ResourcePunchTempDTO>(modifiedSQLQuery, LoginDTO, -1, -1, null);
                ResResult = CommonFunctionFrameDAL.SerializeJson<IList<ResourcePunchTempDTO>>(WORKORDER);
                // The commit runs after serialising. The query itself only reads.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return ResResult;
            }
            catch (Exception exception)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw exception;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Saves punches with generated ids. When the first punch is an end punch, the elapsed time
        /// is also logged as an activity action on its task, in the same transaction.
        /// </summary>
        public bool ResourcePunchNewSave(List<ResourcePunchDTO> ResourcePunchDTOs, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonNumberSeries = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                // One session holds the punch saves, every lookup and the action save. A failure
                // at any point rolls back all of them together.
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                for (int i = 0; i < ResourcePunchDTOs.Count; i++)
                {
                    // As in SaveResourcePunchNew, only the first DTO's remarks are checked, and a
                    // null stops the save.
                    if (ResourcePunchDTOs[0].ResourcePunchRemarks == null)
                    {
                        throw new NotFoundException("Remarks is going null.Please refresh the form.");
                    }
                    // Server time for every punch, as in SaveResourcePunchNew. No end time, start
                    // date or duration is computed in this method.
                    ResourcePunchDTOs[i].ResourcePunchPunchDateTime = DateTime.Now;
                }
                string msg = "";
                List<TalraVia.Poco.ResourcePunch> ResourcePunch = new List<TalraVia.Poco.ResourcePunch>();
                for (int i = 0; i < ResourcePunchDTOs.Count; i++)
                {
                    TalraVia.Poco.ResourcePunch DPoco = new TalraVia.Poco.ResourcePunch();
                    DPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ResourcePunch>(ResourcePunchDTOs[i]);
                    ResourcePunch.Add(DPoco);
                }
                int Minimunpur = ResourcePunch.Count + 1;
                // Numbers are reserved for count + 1 punches. New ids are StartNumber plus the
                // list index, so an existing punch in the list leaves its number unused. For
                // example, with start 500 and items [new, existing, new], the ids are 500 and 502.
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO ResourcePunchAutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(Minimunpur, "RESOURCEPUNCH", LoginDTO);
               
                for (int i = 0; i < ResourcePunch.Count; i++)
                {
                    if (ResourcePunch[i].Id == 0)
                    {
                        ResourcePunch[i].Id = ResourcePunchAutoNumberDTO.StartNumber + i;


                        // Stored with the generated id. Existing punches go through save-or-update
                        // below and keep theirs.
                        GenericNhibernateLazyLoadingFrameDAL.SaveWithoutWorkFlow< TalraVia.Poco.ResourcePunch>(ResourcePunch[i], LoginDTO, null);
                    }
                    else
                    {
                        GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateWithoutWorkFlow<TalraVia.Poco.ResourcePunch>(ResourcePunch[i], LoginDTO, null);
                    }
                }
                // Activity logging depends on the first DTO alone being an end punch (status 1).
                if (ResourcePunchDTOs[0].ResourcePunchStatus == 1)
                {
                    // Reads the activity transaction id for the working OU. The OU id is written
                    // into the SQL text by concatenation.
                    IList<Evrenia.PayrollDAL.DTO.OULevelSetting.OULevelSettingDTO> OULevelSettingList = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<Evrenia.PayrollDAL.DTO.OULevelSetting.OULevelSettingDTO>("select ACTIVITYBIZTRANSACTIONID as ActivityBiztransactionId from MOULEVELSETTING where OUID = " + LoginDTO.WorkOUId.ToString(), LoginDTO, -1, -1, null);

                    // When there is no OU setting row, the check is skipped, and
                    // OULevelSettingList[0] below throws instead. A configured value of -1 is
                    // rejected with a message.
                    if (OULevelSettingList.Count != 0)
                    {
                        if (OULevelSettingList[0].ActivityBiztransactionId == -1)
                        {
                            throw new MethodNotAllowedException("Please contact Administrator for Configuring OULevelSetting");
                        }
                    }

                    // Builds a single AND section with three conditions: the activity transaction
                    // id from the OU setting, the working OU and the working period.
                    List<FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> AttributesCriteriaDTO = new List<FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                    List<FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> SectionCriteriaDTO = new List<FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                    Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO = new FrameworkDAL.DTO.Criteria.CriteriaDTO();

                    Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO AttributesCriteriaDTOs = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();

                    List<BIZTransactionTypePicklistDTO> BizTransactionTypeHeader = new List<BIZTransactionTypePicklistDTO>();

                    AttributesCriteriaDTOs = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs.FieldName = "BizTransactionId";
                    AttributesCriteriaDTOs.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs.FieldValue = OULevelSettingList[0].ActivityBiztransactionId;
                    AttributesCriteriaDTOs.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO.Add(AttributesCriteriaDTOs);


                    AttributesCriteriaDTOs = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs.FieldName = "OrganizationUnit.Id";
                    AttributesCriteriaDTOs.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs.FieldValue = LoginDTO.WorkOUId;
                    AttributesCriteriaDTOs.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO.Add(AttributesCriteriaDTOs);

                    AttributesCriteriaDTOs = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs.FieldName = "Period.Id";
                    AttributesCriteriaDTOs.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs.FieldValue = LoginDTO.WorkPeriodId;
                    AttributesCriteriaDTOs.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO.Add(AttributesCriteriaDTOs);

                    FrameworkDAL.DTO.Criteria.SectionCriteriaDTO SectionCriteriaDTOs = new FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                    SectionCriteriaDTOs.AttributesCriteriaList = AttributesCriteriaDTO;
                    SectionCriteriaDTOs.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;

                    SectionCriteriaDTO.Add(SectionCriteriaDTOs);
                    CriteriaDTO.SectionCriteriaList = SectionCriteriaDTO;

                    AdminDAL.CustomeCode.BizTransactionType.IBizTransactionTypeDAL BizTransactionTypeDAL = new AdminDAL.CustomeCode.BizTransactionType.BizTransactionTypeDAL();
                    // The activity transaction type must be visible to this user for the OU and
                    // period. Otherwise the save stops.
                    BizTransactionTypeHeader = BizTransactionTypeDAL.GetBizTransactionTypeBasedOnRights(CriteriaDTO, LoginDTO);

                    if (BizTransactionTypeHeader.Count == 0)
                    {
                        throw new MethodNotAllowedException("BIZTransactionType Not Found. Please contact Administrator and Configure OULevelSetting");
                    }

                  
                    // Finds the latest start punch (status 0) for this task and employee. When
                    // there is none, ResourcePunchList[0] below throws, and the whole save is
                    // rolled back.
                    string modifiedSQLQuery = "select a.TASKID as ResourcePunchTaskId,MAX(a.PUNCHDATETIME) as ResourcePunchPunchDateTime from TRESOURCEPUNCH a where 1=1 and a.TASKID="
                        + ResourcePunchDTOs[0].ResourcePunchTaskId.ToString() + " and a.EMPLOYEEID= " + ResourcePunchDTOs[0].EmployeeId.ToString() + " and a.STATUS = 0 group by a.TASKID";

                    // The query's two aliased columns give the task id and the latest start time.
                    // One row comes back per task id, so there is at most one row here.
                    List<ResourcePunchDTO> ResourcePunchList = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQueryNew<ResourcePunchDTO>(modifiedSQLQuery, LoginDTO, -1, -1, true);

                    int diffMinute;

                    // The difference is taken between full date and time values. A start at 08:15
                    // and now at 10:40 give 145 minutes, and a span crossing midnight stays
                    // positive.
                    diffMinute = (int)(DateTime.Now - ResourcePunchList[0].ResourcePunchPunchDateTime).TotalMinutes;

                    Evrenia.CRMDAL.Poco.Task Task = GenericNhibernateLazyLoadingFrameDAL.Get<Evrenia.CRMDAL.Poco.Task>(ResourcePunchDTOs[0].ResourcePunchTaskId, LoginDTO, null);

                    List<FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> AttributesCriteriaDTO1 = new List<FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                    List<FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> SectionCriteriaDTO1 = new List<FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                    Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO1 = new FrameworkDAL.DTO.Criteria.CriteriaDTO();

                    Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO AttributesCriteriaDTOs1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();

                    List<CRMDAL.DTO.Task.TaskListsDTO> TaskList = new List<CRMDAL.DTO.Task.TaskListsDTO>();

                    // Second criteria set: tasks assigned to this employee, with this task id, on
                    // the start punch's day, and with ESSValidation 1.
                    AttributesCriteriaDTOs1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs1.FieldName = "AssignedToEmployeeId";
                    AttributesCriteriaDTOs1.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs1.FieldValue =ResourcePunchDTOs[0].EmployeeId;
                    AttributesCriteriaDTOs1.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO1.Add(AttributesCriteriaDTOs1);


                    AttributesCriteriaDTOs1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs1.FieldName = "TaskId";
                    AttributesCriteriaDTOs1.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs1.FieldValue = ResourcePunchDTOs[0].ResourcePunchTaskId;
                    AttributesCriteriaDTOs1.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO1.Add(AttributesCriteriaDTOs1);

                    // Date only, matching the day the start punch was made.
                    DateTime myDate = Convert.ToDateTime(ResourcePunchList[0].ResourcePunchPunchDateTime.ToString("dd-MMM-yyyy"));
                   
                    AttributesCriteriaDTOs1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs1.FieldName = "ActionDate";
                    AttributesCriteriaDTOs1.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    // The date is passed through ToEpoch, the counterpart of FromEpoch used for
                    // the batch criteria.
                    AttributesCriteriaDTOs1.FieldValue = CommonFunctionFrameDAL.ToEpoch(myDate);
                    AttributesCriteriaDTOs1.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO1.Add(AttributesCriteriaDTOs1);

                    AttributesCriteriaDTOs1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs1.FieldName = "ESSValidation";
                    AttributesCriteriaDTOs1.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs1.FieldValue = 1;
                    AttributesCriteriaDTOs1.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO1.Add(AttributesCriteriaDTOs1);

                    Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO SectionCriteriaDTOs1 = new FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                    SectionCriteriaDTOs1.AttributesCriteriaList = AttributesCriteriaDTO1;
                    SectionCriteriaDTOs1.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;

                    SectionCriteriaDTO1.Add(SectionCriteriaDTOs1);
                    CriteriaDTO1.SectionCriteriaList = SectionCriteriaDTO1;

                    CRMDAL.CustomeCode.Task.ITaskDAL TaskDAL = new CRMDAL.CustomeCode.Task.TaskDAL();

                   
                    int TaskRemainingHours = 0;
                    // TaskRemainingHours is read from the first matching task row. It stays 0 when
                    // the task is not listed.
                    TaskList = TaskDAL.GetTaskListBasedOnActivity(CriteriaDTO1, LoginDTO);
                    if(TaskList.Count>0)
                    {
                        TaskRemainingHours = TaskList[0].RemainingHours;
                    }

                    Evrenia.CRMDAL.DTO.Action.TActionDTO DTO = new Evrenia.CRMDAL.DTO.Action.TActionDTO();
                    List<CRMDAL.DTO.Action.TActionDetailDTO> TactionDetailDTOs = new List<CRMDAL.DTO.Action.TActionDetailDTO>();


                    #region Old Action_Save

                    // Third criteria set, for the activity register: this OU, report type 0,
                    // status 1, this user, and a period that contains the shifted start-punch day.
                    List<FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> AttributesCriteriaDTO2 = new List<FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                    List<FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> SectionCriteriaDTO2 = new List<FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                    Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO2 = new FrameworkDAL.DTO.Criteria.CriteriaDTO();

                    Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO AttributesCriteriaDTOs2 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();

                    List<CRMDAL.DTO.Action.ActivityRegisterDTO> ActivityRegisterList = new List<CRMDAL.DTO.Action.ActivityRegisterDTO>();
                    AttributesCriteriaDTOs2 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs2.FieldName = "OUId";
                    AttributesCriteriaDTOs2.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs2.FieldValue = LoginDTO.WorkOUId;
                    AttributesCriteriaDTOs2.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO2.Add(AttributesCriteriaDTOs2);

                    AttributesCriteriaDTOs2 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs2.FieldName = "ReportType";
                    AttributesCriteriaDTOs2.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs2.FieldValue = 0;
                    AttributesCriteriaDTOs2.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO2.Add(AttributesCriteriaDTOs2);


                    AttributesCriteriaDTOs2 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs2.FieldName = "Status";
                    AttributesCriteriaDTOs2.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs2.FieldValue = 1;
                    AttributesCriteriaDTOs2.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO2.Add(AttributesCriteriaDTOs2);

                    AttributesCriteriaDTOs2 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs2.FieldName = "PersonId";
                    AttributesCriteriaDTOs2.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTOs2.FieldValue = LoginDTO.UserId;
                    AttributesCriteriaDTOs2.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO2.Add(AttributesCriteriaDTOs2);

                    // The start-punch day is shifted by the database offset in minutes before
                    // being used as the period filter.
                    DateTime dateTime = Convert.ToDateTime(ResourcePunchList[0].ResourcePunchPunchDateTime.ToString("dd-MMM-yyyy"));
                    dateTime = dateTime.AddMinutes(LoginDTO.DatabaseOffset);

                    AttributesCriteriaDTOs2 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs2.FieldName = "PeriodFromDate";
                    AttributesCriteriaDTOs2.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.LessThanOrEqual;
                    // Period-from must be on or before the shifted day, and period-to on or after
                    // it. The register then returns actions whose period covers that moment. With
                    // an offset of 330, 5 Mar 00:00 becomes 5 Mar 05:30.
                    AttributesCriteriaDTOs2.FieldValue = CommonFunctionFrameDAL.ToEpoch(dateTime);
                    AttributesCriteriaDTOs2.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO2.Add(AttributesCriteriaDTOs2);

                    AttributesCriteriaDTOs2 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    AttributesCriteriaDTOs2.FieldName = "PeriodToDate";
                    AttributesCriteriaDTOs2.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.GreaterThanOrEqual;
                    AttributesCriteriaDTOs2.FieldValue = CommonFunctionFrameDAL.ToEpoch(dateTime);
                    AttributesCriteriaDTOs2.JoinType = FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributesCriteriaDTO2.Add(AttributesCriteriaDTOs2);


                    Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO SectionCriteriaDTOs2 = new FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                    SectionCriteriaDTOs2.AttributesCriteriaList = AttributesCriteriaDTO2;
                    SectionCriteriaDTOs2.OperationType = FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;

                    SectionCriteriaDTO2.Add(SectionCriteriaDTOs2);
                    CriteriaDTO2.SectionCriteriaList = SectionCriteriaDTO2;

                    CRMDAL.CustomeCode.Action.IActionDAL ActionDAL = new CRMDAL.CustomeCode.Action.ActionDAL();

                    ActivityRegisterList = ActionDAL.GetActivityRegisterReport(-1,-1, CriteriaDTO2, LoginDTO);

                    // res and ActionId record whether a matching action was found. ActionVersion
                    // carries that action's version into the update.
                    int res = 0;
                    int ActionId = -1;
                    int ActionVersion = 0;
                    // The loop scans the register for an action of this user covering that day.
                    // When several match, the last one wins.
                    if (ActivityRegisterList.Count != 0)
                    {
                        for (int i = 0; i < ActivityRegisterList.Count; i++)
                        {
                            // Rows with PersonId 0 are skipped before the user check.
                            if (ActivityRegisterList[i].PersonId != 0)
                            {
                                if (ActivityRegisterList[i].PersonId == LoginDTO.UserId)
                                {
                                    res = 1;
                                    ActionId = ActivityRegisterList[i].ActionId;
                                    ActionVersion = ActivityRegisterList[i].TActionVersion;
                                }
                            }

                        }
                    }

                    // An existing action for the day is re-saved with all of its details copied,
                    // plus one new detail for this punch.
                    if (res == 1 && ActionId != -1)
                    {
                        // The existing action is loaded so its header and every detail can be
                        // copied into a DTO, because SaveAction receives the whole action again.
                        Evrenia.CRMDAL.Poco.TAction actionpoc = GenericNhibernateLazyLoadingFrameDAL.Get<Evrenia.CRMDAL.Poco.TAction>(ActionId, LoginDTO, null);

                        DTO.TActionId = actionpoc.Id;
                        DTO.TActionTransactionNumber = actionpoc.TransactionNumber;
                        DTO.OrganizationUnitId = LoginDTO.WorkOUId;
                        DTO.PeriodId = LoginDTO.WorkPeriodId;
                        DTO.BIZTransactionTypeId = BizTransactionTypeHeader[0].Id;
                        // Header dates are cut to the day by formatting and parsing, which relies
                        // on the current culture reading dd-MMM-yyyy.
                        DTO.TActionTransactionDate = Convert.ToDateTime(actionpoc.TransactionDate.ToString("dd-MMM-yyyy"));
                        DTO.TActionPeriodFrom = Convert.ToDateTime(actionpoc.PeriodFrom.ToString("dd-MMM-yyyy"));
                        DTO.TActionPeriodTo = Convert.ToDateTime(actionpoc.PeriodTo.ToString("dd-MMM-yyyy"));
                        DTO.TActionReferenceNumber = actionpoc.ReferenceNumber;
                        DTO.TActionReferenceDate = Convert.ToDateTime(actionpoc.ReferenceDate.ToString("dd-MMM-yyyy"));
                        DTO.TActionEntryMode = actionpoc.EntryMode;
                        DTO.DeviceId = actionpoc.Device.Id;
                        DTO.PartyBranchId = actionpoc.PartyBranch.Id;
                        DTO.PersonId = LoginDTO.UserId;
                        DTO.TActionRemarks = actionpoc.Remarks;
                        DTO.TActionTags = actionpoc.Tags;
                        DTO.OtherChargeId = actionpoc.OtherCharge.Id;
                        DTO.TActionStatus = actionpoc.Status;
                        // Passes the version read from the register, not the loaded entity's
                        // version.
                        DTO.TActionVersion = Convert.ToInt16(ActionVersion);
                        // FromResourcePunch is set to 1 in both the update branch and the create
                        // branch.
                        DTO.FromResourcePunch = 1;
                        // Existing details keep their ids, serial numbers, task, allocation,
                        // attendee, status, quantity and completion fields. Amounts are reset to 0
                        // and several link ids to -1 in the copy.
                        for (int i = 0; i < actionpoc.ActionDetailArray.Count; i++)
                        {
                            Evrenia.CRMDAL.DTO.Action.TActionDetailDTO ActionDetailDTO = new Evrenia.CRMDAL.DTO.Action.TActionDetailDTO();
                            ActionDetailDTO.ActionId = actionpoc.ActionDetailArray[i].Action.Id;
                            ActionDetailDTO.TActionDetailId = actionpoc.ActionDetailArray[i].Id;
                            ActionDetailDTO.TActionDetailSlno = actionpoc.ActionDetailArray[i].Slno;
                            ActionDetailDTO.TActionDetailActionType = actionpoc.ActionDetailArray[i].ActionType;
                            ActionDetailDTO.TaskId = actionpoc.ActionDetailArray[i].Task.Id;
                            ActionDetailDTO.CallId = -1;
                            ActionDetailDTO.TActionDetailBreakdown = -1;
                            ActionDetailDTO.LeadId = -1;
                            ActionDetailDTO.PartyBranchId = -1;
                            ActionDetailDTO.ActivityId = -1;
                            ActionDetailDTO.AssetId = -1;
                            ActionDetailDTO.ParameterSetId = -1;
                            ActionDetailDTO.ReasonId = -1;
                            ActionDetailDTO.TActionDetailRemarks = actionpoc.ActionDetailArray[i].Remarks;
                            // Detail times are cut to the minute and completion dates to the day
                            // by formatting and parsing, which relies on the current culture
                            // reading these formats.
                            ActionDetailDTO.TActionDetailPeriodFrom = Convert.ToDateTime(actionpoc.ActionDetailArray[i].PeriodFrom.ToString("yyyy-MM-dd HH:mm"));
                            ActionDetailDTO.TActionDetailPeriodTo = Convert.ToDateTime(actionpoc.ActionDetailArray[i].PeriodTo.ToString("yyyy-MM-dd HH:mm"));
                            ActionDetailDTO.TActionDetailIsCompleted = actionpoc.ActionDetailArray[i].IsCompleted;
                            ActionDetailDTO.TActionDetailCompletedOn = Convert.ToDateTime(actionpoc.ActionDetailArray[i].CompletedOn.ToString("yyyy-MM-dd"));
                            // Detail durations are narrowed to Int16, so values above 32767
                            // minutes throw.
                            ActionDetailDTO.TActionDetailDuration = Convert.ToInt16(actionpoc.ActionDetailArray[i].Duration);
                            ActionDetailDTO.TActionDetailAlerts = 0;
                            ActionDetailDTO.AllocationId = actionpoc.ActionDetailArray[i].Allocation.Id;
                            ActionDetailDTO.TActionDetailAttendedByType = 0;
                            ActionDetailDTO.AttendedByEmployeeId = actionpoc.ActionDetailArray[i].AttendedByEmployee.Id;
                            ActionDetailDTO.AttendedByContactId = -1;
                            ActionDetailDTO.AttendedByPartyId = -1;
                            ActionDetailDTO.TActionDetailInterval = 0;
                            // NetDuration is narrowed to Int16 in the same way as Duration.
                            ActionDetailDTO.TActionDetailNetDuration = Convert.ToInt16(actionpoc.ActionDetailArray[i].NetDuration);
                            ActionDetailDTO.TActionDetailIsFree = 0;
                            ActionDetailDTO.TActionDetailFcRate = 0;
                            ActionDetailDTO.TActionDetailAmount = 0;
                            ActionDetailDTO.TActionDetailAmountPlus = 0;
                            ActionDetailDTO.TActionDetailAmountMinus = 0;
                            ActionDetailDTO.TActionDetailGrossAmount = 0;
                            ActionDetailDTO.TActionDetailOtherAmountPlus = 0;
                            ActionDetailDTO.TActionDetailOtherAmountMinus = 0;
                            ActionDetailDTO.TActionDetailNetAmount = 0;
                            ActionDetailDTO.TActionDetailIsMachineRunning = 0;
                            ActionDetailDTO.TActionDetailIsInvoiced = 0;
                            ActionDetailDTO.ChargeId = -1;
                            ActionDetailDTO.FollowUpTaskId = -1;
                            ActionDetailDTO.PendingReasonId = -1;
                            ActionDetailDTO.TActionDetailCompletedPercentage = actionpoc.ActionDetailArray[i].CompletedPercentage;
                            ActionDetailDTO.TActionDetailActionStatus = actionpoc.ActionDetailArray[i].ActionStatus;
                            ActionDetailDTO.TActionDetailQuantity = actionpoc.ActionDetailArray[i].Quantity;
                            ActionDetailDTO.TActionDetailNoofData = actionpoc.ActionDetailArray[i].NoofData;

                            TactionDetailDTOs.Add(ActionDetailDTO);
                        }

                        Evrenia.CRMDAL.DTO.Action.TActionDetailDTO ActionDetailDTO1 = new Evrenia.CRMDAL.DTO.Action.TActionDetailDTO();
                        // ActionId and detail id 0 mark this as a new detail line to insert.
                        ActionDetailDTO1.ActionId = 0;
                        ActionDetailDTO1.TActionDetailId = 0;
                        ActionDetailDTO1.TActionDetailSlno = 1;
                        ActionDetailDTO1.TActionDetailActionType = 0;
                        ActionDetailDTO1.TaskId = ResourcePunchDTOs[0].ResourcePunchTaskId;
                        ActionDetailDTO1.CallId = -1;
                        ActionDetailDTO1.TActionDetailBreakdown = -1;
                        ActionDetailDTO1.LeadId = -1;
                        ActionDetailDTO1.PartyBranchId = -1;
                        ActionDetailDTO1.ActivityId = -1;
                        ActionDetailDTO1.AssetId = -1;
                        ActionDetailDTO1.ParameterSetId = -1;
                        ActionDetailDTO1.ReasonId = -1;
                        ActionDetailDTO1.TActionDetailRemarks = ResourcePunchDTOs[0].ResourcePunchRemarks;
                        // The period runs from the start punch to now, both cut to the minute. A
                        // start at 08:15:40 and now at 10:40:10 give 08:15 to 10:40.
                        ActionDetailDTO1.TActionDetailPeriodFrom = Convert.ToDateTime(ResourcePunchList[0].ResourcePunchPunchDateTime.ToString("yyyy-MM-dd HH:mm"));
                        ActionDetailDTO1.TActionDetailPeriodTo = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                        // TaskIsCompleted 1 stamps today's date as the completion date. Any other
                        // value uses the placeholder date.
                        ActionDetailDTO1.TActionDetailIsCompleted = ResourcePunchDTOs[0].TaskIsCompleted;
                        if (ActionDetailDTO1.TActionDetailIsCompleted == 1)
                        {
                            ActionDetailDTO1.TActionDetailCompletedOn = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        }
                        else
                        {
                            // 31 Dec 1899 stands for "not completed".
                            ActionDetailDTO1.TActionDetailCompletedOn = new DateTime(1899, 12, 31);
                        }
                        // The minute difference is narrowed to Int16. It overflows only for spans
                        // above 32767 minutes.
                        ActionDetailDTO1.TActionDetailDuration = Convert.ToInt16(diffMinute);
                        ActionDetailDTO1.TActionDetailAlerts = 0;
                        ActionDetailDTO1.AllocationId = ResourcePunchDTOs[0].AllocationId;
                        ActionDetailDTO1.TActionDetailAttendedByType = 0;
                        ActionDetailDTO1.AttendedByEmployeeId = ResourcePunchDTOs[0].EmployeeId;
                        ActionDetailDTO1.AttendedByContactId = -1;
                        ActionDetailDTO1.AttendedByPartyId = -1;
                        ActionDetailDTO1.TActionDetailInterval = 0;
                        // NetDuration equals Duration here. Both come from the truncating cast, so
                        // 08:15:40 to 10:40:10, which is 144.5 minutes, is stored as 144.
                        ActionDetailDTO1.TActionDetailNetDuration = Convert.ToInt16(diffMinute);
                        ActionDetailDTO1.TActionDetailIsFree = 0;
                        ActionDetailDTO1.TActionDetailFcRate = 0;
                        ActionDetailDTO1.TActionDetailAmount = 0;
                        ActionDetailDTO1.TActionDetailAmountPlus = 0;
                        ActionDetailDTO1.TActionDetailAmountMinus = 0;
                        ActionDetailDTO1.TActionDetailGrossAmount = 0;
                        ActionDetailDTO1.TActionDetailOtherAmountPlus = 0;
                        ActionDetailDTO1.TActionDetailOtherAmountMinus = 0;
                        ActionDetailDTO1.TActionDetailNetAmount = 0;
                        ActionDetailDTO1.TActionDetailIsMachineRunning = 0;
                        ActionDetailDTO1.TActionDetailIsInvoiced = 0;
                        ActionDetailDTO1.ChargeId = -1;
                        ActionDetailDTO1.FollowUpTaskId = -1;
                        ActionDetailDTO1.PendingReasonId = -1;
                        ActionDetailDTO1.TActionDetailCompletedPercentage = ResourcePunchDTOs[0].TaskCompletionPercentage;
                        // Number of data and quantity both take ResourcePunchQuantity through
                        // Convert.ToInt32. NoofData below comes from the separate
                        // ActionNumberofData field.
                        ActionDetailDTO1.TActionDetailNumberOfData = Convert.ToInt32(ResourcePunchDTOs[0].ResourcePunchQuantity);
                        ActionDetailDTO1.TActionDetailQuantity = Convert.ToInt32(ResourcePunchDTOs[0].ResourcePunchQuantity);
                        ActionDetailDTO1.TActionDetailNoofData = ResourcePunchDTOs[0].ActionNumberofData;
                        // The action status is the inverse of the completion flag: 1 while open, 0
                        // once done. Other flag values leave it at its default.
                        if (ResourcePunchDTOs[0].TaskIsCompleted == 0)
                        {
                            ActionDetailDTO1.TActionDetailActionStatus = 1;
                        }
                        if (ResourcePunchDTOs[0].TaskIsCompleted == 1)
                        {
                            ActionDetailDTO1.TActionDetailActionStatus = 0;
                        }

                        // The new detail is appended after the copied ones, so the action keeps
                        // its earlier lines.
                        TactionDetailDTOs.Add(ActionDetailDTO1);
                    }
                    else
                    {
                        // No action yet for this day, so a new header dated today is created with
                        // id 0 and version 1, holding a single detail.
                        DTO.TActionId = 0;
                        DTO.TActionTransactionNumber = "";
                        DTO.OrganizationUnitId = LoginDTO.WorkOUId;
                        DTO.PeriodId = LoginDTO.WorkPeriodId;
                        DTO.BIZTransactionTypeId = BizTransactionTypeHeader[0].Id;
                        // Every header date of the new action is today's date at midnight, parsed
                        // from a yyyy-MM-dd string.
                        DTO.TActionTransactionDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        DTO.TActionPeriodFrom = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        DTO.TActionPeriodTo = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        DTO.TActionReferenceNumber = "";
                        DTO.TActionReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        DTO.TActionEntryMode = 0;
                        DTO.DeviceId = -1;
                        DTO.PartyBranchId = -1;
                        DTO.PersonId = LoginDTO.UserId;
                        DTO.TActionRemarks = "";
                        DTO.TActionTags = "0";
                        DTO.OtherChargeId = -1;
                        DTO.TActionStatus = 1;
                        DTO.TActionVersion = 1;
                        DTO.FromResourcePunch = 1;
                        Evrenia.CRMDAL.DTO.Action.TActionDetailDTO ActionDetailDTO = new Evrenia.CRMDAL.DTO.Action.TActionDetailDTO();
                        ActionDetailDTO.ActionId = 0;
                        ActionDetailDTO.TActionDetailId = 0;
                        ActionDetailDTO.TActionDetailSlno = 1;
                        ActionDetailDTO.TActionDetailActionType = 0;
                        ActionDetailDTO.TaskId = ResourcePunchDTOs[0].ResourcePunchTaskId;
                        ActionDetailDTO.CallId = -1;
                        ActionDetailDTO.TActionDetailBreakdown = -1;
                        ActionDetailDTO.LeadId = -1;
                        ActionDetailDTO.PartyBranchId = -1;
                        ActionDetailDTO.ActivityId = -1;
                        ActionDetailDTO.AssetId = -1;
                        ActionDetailDTO.ParameterSetId = -1;
                        ActionDetailDTO.ReasonId = -1;
                        ActionDetailDTO.TActionDetailRemarks = ResourcePunchDTOs[0].ResourcePunchRemarks;
                        // The period, duration, completion and status rules are the same as for
                        // the new detail in the update branch.
                        ActionDetailDTO.TActionDetailPeriodFrom = Convert.ToDateTime(ResourcePunchList[0].ResourcePunchPunchDateTime.ToString("yyyy-MM-dd HH:mm"));
                        ActionDetailDTO.TActionDetailPeriodTo = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                        ActionDetailDTO.TActionDetailIsCompleted = ResourcePunchDTOs[0].TaskIsCompleted;
                        if (ActionDetailDTO.TActionDetailIsCompleted == 1)
                        {
                            ActionDetailDTO.TActionDetailCompletedOn = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        }
                        else
                        {
                            ActionDetailDTO.TActionDetailCompletedOn = new DateTime(1899, 12, 31);
                        }
                        ActionDetailDTO.TActionDetailDuration = Convert.ToInt16(diffMinute);
                        ActionDetailDTO.TActionDetailAlerts = 0;
                        ActionDetailDTO.AllocationId = ResourcePunchDTOs[0].AllocationId;
                        ActionDetailDTO.TActionDetailAttendedByType = 0;
                        ActionDetailDTO.AttendedByEmployeeId = ResourcePunchDTOs[0].EmployeeId;
                        ActionDetailDTO.AttendedByContactId = -1;
                        ActionDetailDTO.AttendedByPartyId = -1;
                        ActionDetailDTO.TActionDetailInterval = 0;
                        ActionDetailDTO.TActionDetailNetDuration = Convert.ToInt16(diffMinute);
                        ActionDetailDTO.TActionDetailIsFree = 0;
                        ActionDetailDTO.TActionDetailFcRate = 0;
                        ActionDetailDTO.TActionDetailAmount = 0;
                        ActionDetailDTO.TActionDetailAmountPlus = 0;
                        ActionDetailDTO.TActionDetailAmountMinus = 0;
                        ActionDetailDTO.TActionDetailGrossAmount = 0;
                        ActionDetailDTO.TActionDetailOtherAmountPlus = 0;
                        ActionDetailDTO.TActionDetailOtherAmountMinus = 0;
                        ActionDetailDTO.TActionDetailNetAmount = 0;
                        ActionDetailDTO.TActionDetailIsMachineRunning = 0;
                        ActionDetailDTO.TActionDetailIsInvoiced = 0;
                        ActionDetailDTO.ChargeId = -1;
                        ActionDetailDTO.FollowUpTaskId = -1;
                        ActionDetailDTO.PendingReasonId = -1;
                        ActionDetailDTO.TActionDetailCompletedPercentage = ResourcePunchDTOs[0].TaskCompletionPercentage;
                        ActionDetailDTO.TActionDetailNumberOfData = Convert.ToInt32(ResourcePunchDTOs[0].ResourcePunchQuantity);
                        ActionDetailDTO.TActionDetailQuantity = Convert.ToInt32(ResourcePunchDTOs[0].ResourcePunchQuantity);
                        ActionDetailDTO.TActionDetailNoofData = ResourcePunchDTOs[0].ActionNumberofData;
                        if (ResourcePunchDTOs[0].TaskIsCompleted == 0)
                        {
                            ActionDetailDTO.TActionDetailActionStatus = 1;
                        }
                        if (ResourcePunchDTOs[0].TaskIsCompleted == 1)
                        {
                            ActionDetailDTO.TActionDetailActionStatus = 0;
                        }

                        TactionDetailDTOs.Add(ActionDetailDTO);
                    }

                    // The detail list, holding copied lines plus the new one or just the new one,
                    // is attached before the save.
                    DTO.ActionDetailArray = TactionDetailDTOs;
                    Evrenia.CRMBLL.Action.IActionBLL ActionBLL = new Evrenia.CRMBLL.Action.ActionBLL();

                    // The action is saved in the same session as the punches. The commit below
                    // covers both, and any failure rolls both back.
                    ActionBLL.SaveAction(DTO, LoginDTO,GenericNhibernateLazyLoadingFrameDAL);

                    #endregion
                }
                // For a start punch this is reached as soon as the punches are saved. For an end
                // punch it is reached after the action save.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                // Returns true only after the commit. Failures come back as exceptions, never as
                // false.
                return true;
            }
            catch (Exception exception)
            {
                // Rolls back the punches and any action written in this call.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw exception;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the report page as JSON. When Count is true it returns only the total, read from
        /// the NumberOfRecords of the one row the count gives.
        /// </summary>
        public string GetResourcePunchReport(int FirstNumber,int MaxResult,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            TalraVia.CustomCode.ResourcePunch.IResourcePunchDAL ResourcePunchDAL = new TalraVia.CustomCode.ResourcePunch.ResourcePunchDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string ResResult = "";
                // The two branches differ only in the Count flag passed to the DAL and in how the
                // result becomes a string.
                if (!Count)
                {
                    List<TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO> ResourcePunchReport = ResourcePunchDAL.GetResourcePunchReport(FirstNumber,MaxResult,CriteriaDTO, LoginDTO, false);
                    ResResult = CommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO>>(ResourcePunchReport);
                }
                else
                {
                    List<TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO> ResourcePunchReport = ResourcePunchDAL.GetResourcePunchReport(FirstNumber,MaxResult, CriteriaDTO, LoginDTO,Count);
                    // Returns the first row's NumberOfRecords as plain text, not JSON.
                    ResResult = ResourcePunchReport[0].NumberOfRecords.ToString();
                }
                return ResResult;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                ResourcePunchDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        #region Private_Properties

        /// <summary>
        /// Process-wide lock taken by SaveResourcePunchNew. Static fields are initialised before
        /// any instance method runs, so declaring it at the end of the class is harmless.
        /// </summary>
        private static System.Threading.Mutex _sessionMutex = new System.Threading.Mutex();

      
        #endregion
    }
}
