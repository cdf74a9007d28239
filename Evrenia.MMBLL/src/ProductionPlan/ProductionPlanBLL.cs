/*
 * Handles production plans at the business layer: it saves one plan or many plans with their
 * detail lines, deletes plans together with their allocation records, and builds JSON read
 * results, including a batch-commitment report. Each write method opens a
 * GenericNhibernateLazyLoadingFrameDAL session from the LoginDTO and commits that session once at
 * the end. On any exception the catch block rolls the session back and then rethrows. Saving
 * converts DTOs to POCOs, reserves a block of numbers for header and detail ids, builds an event
 * log, writes the plan and then passes it to AllocationLib.AllocationSave in the same session.
 * Read methods call a DAL query and serialize its result with CommonFunctionFrameDAL. The report
 * method instead merges machine capacities, planned batches and pending allocations through a
 * chain of DataTables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using TalraVia.DTO.ProductionPlan;
using TalraVia.CustomCode.ProductionPlan;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.DTO.AutoNumber;

using TalraVia.CustomCode.Allocation;
using Evrenia.GenericBusinessLayer;

using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkBLL.Authorization;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.CustomCode.MachineType;
using TalraVia.DTO.Machine;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.MMBLL.Allocation;
using TalraVia.Poco;
using Evrenia.AdminDAL.Poco;
using TalraVia.CustomCode.Allocation;
using TalraVia.DTO.Allocation;

namespace Evrenia.MMBLL.ProductionPlan
{
    using ProductionPlan = TalraVia.Poco.ProductionPlan;
    using Allocation = TalraVia.Poco.Allocation;

    /// <summary>
    /// The class has no fields. Every method creates its own DAL and helper objects as locals and
    /// sets them to null in its finally block, so calls share no state through an instance.
    /// </summary>
    public class ProductionPlanBLL : IProductionPlanBLL
    {

        /// <summary>
        /// Saves one production plan and its detail lines in a single session and returns the plan
        /// id. A DTO with Id 0 is inserted as a new plan. Any other Id updates the stored plan: its
        /// detail rows are deleted and the header is written back with a rebuilt detail list.
        /// Validation errors and failures in numbering, saving or allocation all roll the session
        /// back and are rethrown.
        /// </summary>
        public Int32 Save(ProductionPlanDTO ProductionPlanDTO, LoginDTO LoginDTO)
        {
            // This stays null until the session is created inside the try block, so the catch
            // block checks it before calling Rollback.
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL _IVnoGenerationDLL = new VnoGenerationDLL();
            IProductionPlanDAL _IProductionPlanDAL = new ProductionPlanDAL();
            IAllocationLib _IAllocationLib = new AllocationLib();
            try
            {
                Int32 count = 1;

                // The session is tied to the LoginDTO. Every later read, write, numbering call and
                // allocation write in this method goes through it, so one Commit or Rollback
                // covers all of them.
                _IGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The header POCO is built from the DTO, but its detail list is then reset to an
                // empty list. The loop below refills it from the converted detail DTOs, so only
                // lines that carry newly assigned ids reach the database.
                ProductionPlan ProductionPlan = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<ProductionPlan>(ProductionPlanDTO);
                ProductionPlan.ProductionPlanDetailArray = new List<ProductionPlanDetail>();

                // The length checks run after the session is opened, so a rejected plan still
                // passes through the catch block and its Rollback. A reference number over 20
                // characters or remarks over 200 characters are refused with
                // MethodNotAllowedException before any write takes place.
                if (Convert.ToInt32(ProductionPlanDTO.ProductionPlanReferenceNumber.Length) > 20)
                {
                    throw new MethodNotAllowedException("ProductionPlan ReferenceNumber can not be more than 20");
                }

                if (Convert.ToInt32(ProductionPlanDTO.ProductionPlanRemarks.Length) > 200)
                {
                    throw new MethodNotAllowedException("ProductionPlan Remarks can not be more than 200");
                }

                // The id as received decides between insert and update further down. It must be
                // read here, before Id may be overwritten with a reserved number.
                Int32 ProductionPlanId = ProductionPlan.Id;

                // The count is one number for the header plus one for each detail line. For
                // example, 3 detail lines give a count of 4.
                count = count + ProductionPlanDTO.ProductionPlanDetailArray.Count;

                // This call reserves count numbers under the PRODUCTIONPLAN key through the
                // session. With StartNumber 1000 and 3 details, a new plan's header gets 1000 and
                // its details get 1001, 1002 and 1003. An existing plan keeps its own id, but its
                // details still take fresh numbers from the reserved block.
                AutoNumberDTO autoNumberDTO = _IGenericLazyLoadingFrameDAL.GetNumber(count, "PRODUCTIONPLAN", LoginDTO);

                if (ProductionPlan.Id == 0)
                {
                    ProductionPlan.Id = autoNumberDTO.StartNumber;
                }

                // StandardFieldAssiging returns the POCO to use from this point on, so its result
                // replaces the local reference before the details are attached.
                ProductionPlan = _IGenericLazyLoadingFrameDAL.StandardFieldAssiging<ProductionPlan>("PRODUCTIONPLAN", ProductionPlan, LoginDTO);

                // AutoIncrement is set to 0 and is not changed in this method, so each detail id
                // works out to StartNumber + i + 1.
                int AutoIncrement = 0;
                for (int i = 0; i < ProductionPlanDTO.ProductionPlanDetailArray.Count; i++)
                {
                    // The header id and the new detail id are written back into the caller's DTO
                    // before conversion. The detail POCO picks up both values, and the same
                    // changed DTO is later passed to AllocationSave.
                    ProductionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanId = ProductionPlan.Id;
                    ProductionPlanDTO.ProductionPlanDetailArray[i].ProductionPlanDetailId = (autoNumberDTO.StartNumber + AutoIncrement + i + 1);
                    ProductionPlanDetail ProductionPlanDetail = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<ProductionPlanDetail>(ProductionPlanDTO.ProductionPlanDetailArray[i]);
                    ProductionPlan.ProductionPlanDetailArray.Add(ProductionPlanDetail);
                }
                // The event payload is the serialized POCO, including its detail lines and final
                // header id, taken before any database write. The event log built here is passed
                // only on the insert path. The update path does not receive it.
                EventLogDTO EventLogDTO = _IFillFrameDLLEventLogDTO.FillEventLog("Save ProductionPlan For ProductionPlanNumber>>" + ProductionPlanDTO.ProductionPlanProductionPlanNumber,
                  "", -1, LoginDTO.UserId, "", "",
                  _ICommonFunctionFrameDAL.SerializeJosn(ProductionPlan), LoginDTO.MachineIP,
                  TalraVia.Constant.EventTypeConstant.SaveProductionPlanEventTypeId, -1, -1, ProductionPlan.Id, -1, -1, LoginDTO);

                // scenario tells AllocationSave whether the plan was inserted (0) or updated (1).
                int scenario = 0;
                if (ProductionPlanId == 0)
                {
                    // The plan's transaction type is looked up by id inside the same session.
                    // ProductionPlanNumber is replaced only when a record is found and its
                    // NOGenerationType is 0. In every other case the number supplied in the DTO is
                    // kept.
                    IList<BIZTransactionType> bizTransactionTypeList = _IGenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("Id", ProductionPlan.BizTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);

                    if (bizTransactionTypeList.Count > 0)
                    {
                        if (bizTransactionTypeList[0].NOGenerationType == 0)
                        {
                            // The next number is drawn for the transaction type and the plan date
                            // using the same session. It is therefore committed or rolled back
                            // together with the plan.
                            ProductionPlan.ProductionPlanNumber = _IVnoGenerationDLL.GetNextVno(ProductionPlan.BizTransactionType.Id, ProductionPlan.ProductionPlanDate, LoginDTO, _IGenericLazyLoadingFrameDAL);
                        }
                    }

                    _IGenericLazyLoadingFrameDAL.Save<ProductionPlan>(ProductionPlan, LoginDTO, EventLogDTO);
                    scenario = 0;
                }
                else
                {
                    // Update path: the stored detail rows are deleted with a query text built by
                    // ProductionPlanDAL and run through the session. Deleting first matters
                    // because the new details carry freshly reserved ids, so the old rows would
                    // otherwise stay beside them.
                    _IProductionPlanDAL = new ProductionPlanDAL();
                    string QryCommand = _IProductionPlanDAL.DeleteProductionPlanDetails(ProductionPlan.Id);
                    _IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(QryCommand, LoginDTO);
                    // SaveOrUpdateGeneric writes the header together with the detail list rebuilt
                    // above.
                    _IGenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(ProductionPlan, LoginDTO);
                    scenario = 1;
                }

                // The allocation records are written in the same session, using the scenario flag
                // and the constant -1899996830, which Delete binds to objectheadertypeid. The
                // Commit that follows covers the plan and its allocations together, so a failure
                // in AllocationSave also rolls back the plan write.
                _IAllocationLib.AllocationSave(ProductionPlanDTO, ProductionPlan, scenario, -1899996830, LoginDTO, _IGenericLazyLoadingFrameDAL);
                _IGenericLazyLoadingFrameDAL.Commit();
                return ProductionPlan.Id;
            }
            catch (Exception e)
            {
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    // The rollback undoes everything done through the session, including the
                    // number reservation calls made through it. The exception is then rethrown to
                    // the caller.
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
                _IFillFrameDLLEventLogDTO = null;
                _IVnoGenerationDLL = null;
                _IProductionPlanDAL = null;
                _IAllocationLib = null;
            }

        }

        /// <summary>
        /// Saves a list of plans in one outer session and returns true after a single Commit, so a
        /// failure on any plan rolls back every plan already written through that session. It
        /// differs from Save in three ways. It does not check the lengths of the reference number
        /// or remarks. For new plans it does the transaction-type lookup and numbering in a
        /// separate session. The reservation count also keeps growing from one plan to the next.
        /// </summary>
        public Boolean ProductionPlanSave(List<ProductionPlanDTO> ProductionPlanDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            // This second session is used only for the transaction-type lookup and number
            // generation of new plans. A fresh one is created for each new plan.
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL1 = null;
            IVnoGenerationDLL _IVnoGenerationDLL = new VnoGenerationDLL();
            IProductionPlanDAL _IProductionPlanDAL = new ProductionPlanDAL();
            IAllocationLib _IAllocationLib = new AllocationLib();
            try
            {
                // count is declared outside the loop and never reset, so each plan's GetNumber
                // request also includes the details of all earlier plans. For example, plans with
                // 2 and then 4 details ask for 3 and then 7 numbers. Detail ids still come from
                // each call's own StartNumber.
                Int32 count = 1;

                _IGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                for (int k = 0; k < ProductionPlanDTO.Count; k++)
                {

                    // Each DTO is converted on its own, and its detail list is cleared and then
                    // rebuilt from the numbered detail DTOs, as in Save.
                    ProductionPlan ProductionPlan = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<ProductionPlan>(ProductionPlanDTO[k]);
                    ProductionPlan.ProductionPlanDetailArray = new List<ProductionPlanDetail>();

                    // The id as received decides between insert and update for this plan. It is
                    // read before the reserved number may replace it.
                    Int32 ProductionPlanId = ProductionPlan.Id;

                    count = count + ProductionPlanDTO[k].ProductionPlanDetailArray.Count;

                    // Each plan gets its own reserved block. A new plan's header takes
                    // StartNumber, and its details take StartNumber + i + 1.
                    AutoNumberDTO autoNumberDTO = _IGenericLazyLoadingFrameDAL.GetNumber(count, "PRODUCTIONPLAN", LoginDTO);

                    if (ProductionPlan.Id == 0)
                    {
                        ProductionPlan.Id = autoNumberDTO.StartNumber;

                    }

                    ProductionPlan = _IGenericLazyLoadingFrameDAL.StandardFieldAssiging<ProductionPlan>("PRODUCTIONPLAN", ProductionPlan, LoginDTO);

                    int AutoIncrement = 0;
                    for (int i = 0; i < ProductionPlanDTO[k].ProductionPlanDetailArray.Count; i++)
                    {
                        ProductionPlanDTO[k].ProductionPlanDetailArray[i].ProductionPlanId = ProductionPlan.Id;
                        // As in Save, the DTO in the caller's list is updated in place with the
                        // header id and the new detail id before conversion. AllocationSave later
                        // receives that same DTO.
                        ProductionPlanDTO[k].ProductionPlanDetailArray[i].ProductionPlanDetailId = (autoNumberDTO.StartNumber + AutoIncrement + i + 1);
                        ProductionPlanDetail ProductionPlanDetail = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<ProductionPlanDetail>(ProductionPlanDTO[k].ProductionPlanDetailArray[i]);
                        ProductionPlan.ProductionPlanDetailArray.Add(ProductionPlanDetail);
                    }


                    // The payload is the serialized POCO for this plan only. The event log is
                    // passed to the insert path and not to the update path.
                    EventLogDTO EventLogDTO = _IFillFrameDLLEventLogDTO.FillEventLog("Save ProductionPlan For ProductionPlanNumber>>" + ProductionPlanDTO[k].ProductionPlanProductionPlanNumber,
                     "", -1, LoginDTO.UserId, "", "",
                     _ICommonFunctionFrameDAL.SerializeJosn(ProductionPlan), LoginDTO.MachineIP,
                     TalraVia.Constant.EventTypeConstant.SaveProductionPlanEventTypeId, -1, -1, ProductionPlan.Id, -1, -1, LoginDTO);

                    int scenario = 0;
                    if (ProductionPlanId == 0)
                    {
                        // The lookup and GetNextVno run in this separate session, which is
                        // committed here. That commit happens before and apart from the outer
                        // Commit, so the outer Rollback in the catch block does not undo it.
                        _IGenericLazyLoadingFrameDAL1 = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        IList<BIZTransactionType> bizTransactionTypeList = _IGenericLazyLoadingFrameDAL1.GetCondition<BIZTransactionType>("Id", ProductionPlan.BizTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);

                        if (bizTransactionTypeList.Count > 0)
                        {
                            if (bizTransactionTypeList[0].NOGenerationType == 0)
                            {
                                // ProductionPlanNumber is replaced only when the type record
                                // exists and its NOGenerationType is 0. Otherwise the number
                                // supplied in the DTO is kept.
                                ProductionPlan.ProductionPlanNumber = _IVnoGenerationDLL.GetNextVno(ProductionPlan.BizTransactionType.Id, ProductionPlan.ProductionPlanDate, LoginDTO, _IGenericLazyLoadingFrameDAL1);
                            }
                        }
                        _IGenericLazyLoadingFrameDAL1.Commit();

                        // The insert goes through the outer session with this plan's event log, so
                        // it waits for the Commit after the loop.
                        _IGenericLazyLoadingFrameDAL.Save<ProductionPlan>(ProductionPlan, LoginDTO, EventLogDTO);
                        scenario = 0;
                    }
                    else
                    {
                        // The update path works as in Save: the stored details are deleted by
                        // query, and then SaveOrUpdateGeneric writes the header with the new
                        // detail list.
                        _IProductionPlanDAL = new ProductionPlanDAL();
                        string QryCommand = _IProductionPlanDAL.DeleteProductionPlanDetails(ProductionPlan.Id);
                        _IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(QryCommand, LoginDTO);
                        _IGenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(ProductionPlan, LoginDTO);
                        scenario = 1;
                    }

                    // Each plan's allocations are written through the outer session and are
                    // committed together with all the plans after the loop.
                    _IAllocationLib.AllocationSave(ProductionPlanDTO[k], ProductionPlan, scenario, -1899996830, LoginDTO, _IGenericLazyLoadingFrameDAL);

                }

                // This is the only commit of the outer session. An empty list skips the loop and
                // still returns true.
                _IGenericLazyLoadingFrameDAL.Commit();

                return true;
            }
            catch (Exception e)
            {
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
                _IFillFrameDLLEventLogDTO = null;
                _IGenericLazyLoadingFrameDAL1 = null;
                _IVnoGenerationDLL = null;
                _IProductionPlanDAL = null;
                _IAllocationLib = null;
            }

        }

        /// <summary>
        /// Deletes a plan by id and returns true. When the stored plan is found, the method first
        /// checks the user's delete right and refuses if other allocations point at this plan's own
        /// allocations. The plan header and its allocation rows are then deleted in one session
        /// under a single Commit.
        /// </summary>
        public Boolean Delete(Int32 ProductionPlanId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            IGenericBusinessBLL _IGenericBusinessBLL = new GenericBusinessBLL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAuthorizationFrameBLL _IAuthorizationFrameBLL = new AuthorizationFrameBLL();
            IAllocationDAL _IAllocationDAL = new AllocationDAL();
            IFillFrameDLLEventLogDTO _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {

                // The session is opened before the plan is loaded, so a failed rights check or
                // guard still goes through Rollback.
                _IGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The stored plan is loaded as a JSON string through GenericBusinessBLL under the
                // PRODUCTIONPLAN key and deserialized into a DTO. That DTO replaces the empty one
                // created on the line before.
                string json = _IGenericBusinessBLL.GetGenericId("PRODUCTIONPLAN", ProductionPlanId, LoginDTO);
                ProductionPlanDTO ProductionPlanDTO = new ProductionPlanDTO();
                ProductionPlanDTO = _ICommonFunctionFrameDAL.JsonDeserializerString<ProductionPlanDTO>(json);

                // The rights check and the allocation guard run only when the plan was found.
                if (ProductionPlanDTO != null)
                {
                    // Throws if the user lacks the delete right for the plan's transaction class.
                    // The check is made against the current UTC time.
                    _IAuthorizationFrameBLL.CheckUserRights(TalraVia.Constant.WebServiceConstant.MMS_PRODUCTIONPLAN_DELETE, ProductionPlanDTO.BizTransactionTypeBIZTransactionTypeClassId, DateTime.UtcNow, FrameworkEnumDTO.OperationType.Delete, LoginDTO);

                    string CriteraQry1 = "";

                    // This HQL finds allocations whose AllotedAllocation is one of this plan's own
                    // allocations of Type 1, matched by transaction type, header type and header
                    // id. The 1=1 lets every real condition begin with and.
                    CriteraQry1 = @" Select  
            allocation  
            from   
                Allocation allocation
            where  
            1=1  
            and allocation.AllotedAllocation.Id in  
            (  
            Select  
                allocation.Id  
            from   
                Allocation allocation
            where  
                1=1  
                and allocation.Type = 1 
                    and allocation.BizTransactionType.Id=:biztransactiontypeid 
                    and allocation.ObjectHeaderType.Id=:objectheadertypeid  
                    and allocation.ObjectHeaderId=:objectheaderid  
             )  
";

                    // Names and values are paired by position. biztransactiontypeid takes the
                    // plan's BizTransactionTypeId, objectheadertypeid takes the constant
                    // -1899996830 that Save also passes to AllocationSave, and objectheaderid
                    // takes the plan id.
                    string[] namedParams = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid" };
                    Object[] values = { ProductionPlanDTO.BizTransactionTypeId, -1899996830, ProductionPlanId };

                    // ChangedByNamedParam returns a new query string built from the three names
                    // and values. That string is passed as a finished query to
                    // GetGenericCriteriaLoadQuery.
                    CriteraQry1 = _ICommonFunctionFrameDAL.ChangedByNamedParam(CriteraQry1, namedParams, values);
                    IList<Allocation> allocation = _IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<Allocation>(CriteraQry1, LoginDTO);
                    if (allocation.Count > 0)
                    {
                        // Any referring allocation blocks the delete with UNIB0124. The exception
                        // passes through the catch block, so nothing is deleted.
                        throw new Exception(ExceptionMessages.UNIB0124);
                    }
                }

                // The delete event carries an empty payload string, unlike the save event, which
                // carries the serialized plan.
                EventLogDTO EventLogDTO = _IFillFrameDLLEventLogDTO.FillEventLog("Delete ProductionPlan For ProductionPlanId>>" + ProductionPlanId.ToString(),
                    "", -1, LoginDTO.UserId, "", "", "",
                    LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.DeleteProductionPlanEventTypeId, -1, -1, ProductionPlanId, -1, -1, LoginDTO);

                // The header delete and the allocation-row delete share this session, so a failure
                // in the allocation query also rolls back the header delete.
                _IGenericLazyLoadingFrameDAL.Delete<ProductionPlan>(ProductionPlanId, LoginDTO, EventLogDTO);

                // Allocation rows are addressed by the same transaction type, the constant
                // -1899996830 and the plan id that the guard query uses.
                string QryCommand = _IAllocationDAL.DeleteAllocationDetails(ProductionPlanDTO.BizTransactionTypeId, -1899996830, ProductionPlanId);
                _IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(QryCommand, LoginDTO);

                // A single commit makes the header delete and the allocation delete take effect
                // together.
                _IGenericLazyLoadingFrameDAL.Commit();

                return true;
            }
            catch (Exception e)
            {
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _IGenericBusinessBLL = null;
                _ICommonFunctionFrameDAL = null;
                _IAuthorizationFrameBLL = null;
                _IAllocationDAL = null;
                _IFillFrameDLLEventLogDTO = null;
            }

        }
        /// <summary>
        /// Deletes by ProductionPlanId through Delete&lt;ProductionPlanDetail&gt;, then runs
        /// AllocationDAL.DeleteProductionPlanWithAllocation with the constant -1899996810, and
        /// commits both in one session. This constant differs from the -1899996830 used elsewhere
        /// in this class. This method makes no rights check, no guard query and no event log.
        /// </summary>
        public Boolean DeleteProductionPlanWithAllocation(Int32 ProductionPlanId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            IAllocationDAL _IAllocationDAL = new AllocationDAL();
            try
            {

                _IGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The generic Delete is typed on ProductionPlanDetail, keyed by the id given, and
                // called without an event log argument.
                _IGenericLazyLoadingFrameDAL.Delete<ProductionPlanDetail>(ProductionPlanId, LoginDTO);

                // The query text is built by AllocationDAL and run through the same session, so a
                // failure here rolls back the delete above.
                string QryCommand = _IAllocationDAL.DeleteProductionPlanWithAllocation(-1899996810, ProductionPlanId);
                _IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(QryCommand, LoginDTO);

                _IGenericLazyLoadingFrameDAL.Commit();

                return true;
            }
            catch (Exception e)
            {
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _IAllocationDAL = null;
            }

        }

        /// <summary>
        /// A thin read wrapper: ProductionPlanDAL runs the picklist query for the criteria, and the
        /// list is returned as JSON. No session is opened or committed here.
        /// </summary>
        public string GetSelectListProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IProductionPlanDAL _IProductionPlanDAL = new ProductionPlanDAL();
            try
            {
                List<ProductionPlanPicklistDTO> ProductionPlanPicklistDTOList = _IProductionPlanDAL.GetSelectListProductionPlan(CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<ProductionPlanPicklistDTO>>(ProductionPlanPicklistDTOList);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
                _IProductionPlanDAL = null;
            }
        }

        /// <summary>
        /// Follows the same pattern for the indent list that ProductionPlanDAL returns for the
        /// criteria. Only the DTO type differs.
        /// </summary>
        public string GetApprovedNonApprovedIndentsForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IProductionPlanDAL _IProductionPlanDAL = new ProductionPlanDAL();
            try
            {
                List<ProductionPlanIndentDTO> ProductionPlanPicklistDTOList = _IProductionPlanDAL.GetApprovedNonApprovedIndentsForProductionPlan(CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<ProductionPlanIndentDTO>>(ProductionPlanPicklistDTOList);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
                _IProductionPlanDAL = null;
            }
        }

        /// <summary>
        /// Builds a batch-commitment report for one process and work center and returns it as JSON.
        /// Machines for that pair supply capacities and machine counts. Existing plan detail
        /// batches become rows of type A. Two sets of pending allocations are split into batches by
        /// machine capacity and become rows of type P. The rows are then summed per machine and
        /// priority, type T totals are added, and the result is ordered by the machine list.
        /// </summary>
        public string GetBatchCommitmentReport(int ProcessId, int WorkCenterId, LoginDTO LoginDTO)
        {
            IMachineTypeDAL _IMachineTypeDAL = new MachineTypeDAL();
            IProductionPlanDAL _IProductionPlanDAL = new ProductionPlanDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The machine list drives the whole report. It supplies NoOfMachines, the min and
                // max capacities used to split quantities, and the final row order.
                List<MachineDetailDTO> MachineDetailDTOList = _IMachineTypeDAL.GetMachineDetailsForProductionPlan(ProcessId, WorkCenterId, LoginDTO);

                // With no machines there is nothing to size batches against, so the report stops
                // with UNIB0125.
                if (MachineDetailDTOList.Count == 0)
                {
                    throw new Exception(ExceptionMessages.UNIB0125);
                }

                List<ProductionPlanDetailDTO> ProductionPlanDetailDTOList = _IProductionPlanDAL.GetBatchAllocationReport(ProcessId, WorkCenterId, LoginDTO);

                // This working table holds one row per batch source. BatchFrom names the source
                // (BATCH, INDENT or INDENTGROUP). FromNo holds the plan number, header name or
                // header id. ReportType is A for planned batches and P for pending ones.
                DataTable dt = new DataTable("BatchTable");

                dt.Columns.Add("MachineTypeId", Type.GetType("System.Int32"));
                dt.Columns.Add("MachineTypeName", Type.GetType("System.String"));
                dt.Columns.Add("NoOfMachines", Type.GetType("System.Int32"));
                dt.Columns.Add("NoOfBatch", Type.GetType("System.Int32"));
                dt.Columns.Add("Priority", Type.GetType("System.Int32"));
                dt.Columns.Add("BatchFrom", Type.GetType("System.String"));
                dt.Columns.Add("FromNo", Type.GetType("System.String"));
                dt.Columns.Add("ReportType", Type.GetType("System.String"));


                // Each planned detail line takes NoOfMachines from the first machine with the same
                // MachineTypeId. Lines whose machine type is not in the list, or whose machine
                // count converts to 0, are left out of the report.
                for (int i = 0; i < ProductionPlanDetailDTOList.Count; i++)
                {

                    int NoOfMachines = 0;

                    for (int j = 0; j < MachineDetailDTOList.Count; j++)
                    {
                        if (ProductionPlanDetailDTOList[i].MachineTypeId == MachineDetailDTOList[j].MachineTypeId)
                        {
                            NoOfMachines = Convert.ToInt32(MachineDetailDTOList[j].MachineNoOfMachines);
                            // Setting j to the last index ends the loop after this pass, so the
                            // first matching machine wins.
                            j = MachineDetailDTOList.Count - 1;
                        }
                    }


                    if (NoOfMachines != 0)
                    {
                        dt.Rows.Add(ProductionPlanDetailDTOList[i].MachineTypeId, ProductionPlanDetailDTOList[i].MachineTypeName, NoOfMachines, ProductionPlanDetailDTOList[i].ProductionPlanDetailNumberOfBatches, ProductionPlanDetailDTOList[i].ProductionPlanDetailPriority, "BATCH", ProductionPlanDetailDTOList[i].ProductionPlanProductionPlanNumber, "A");
                    }

                }


                // Criteria for the first pending-allocation query. All conditions sit in one
                // section joined with And. They match this process and work center and a nonzero
                // Nature, and they exclude class -1499999995, header type -1899997569 and object
                // type -1899997494 on both the allocation side and the alloted side.
                List<AttributesCriteriaDTO> AttributesCriteriaDTOList = new List<AttributesCriteriaDTO>();
                List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();

                CriteriaDTO CriteriaDTO = new CriteriaDTO();

                AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "HeaderProcessId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                AttributesCriteriaDTO.FieldValue = ProcessId;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "WorkCenterId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                AttributesCriteriaDTO.FieldValue = WorkCenterId;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "Nature";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = 0;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "BizTransactionClassId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1499999995;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "AllotedBizTransactionClassId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1499999995;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "ObjectHeaderTypeId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1899997569;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "AllotedHeaderTypeId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1899997569;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "ObjectTypeId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1899997494;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "AllotedObjectTypeId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1899997494;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                SectionCriteriaDTO SectionCriteriaDTO1 = new SectionCriteriaDTO();
                SectionCriteriaDTO1.AttributesCriteriaList = AttributesCriteriaDTOList;
                SectionCriteriaDTO1.OperationType = CriteriaDTO.SectionOperationType.And;
                SectionCriteriaList.Add(SectionCriteriaDTO1);

                CriteriaDTO.SectionCriteriaList = SectionCriteriaList;

                IAllocationDAL _IIndentDAL = new AllocationDAL();

                // The pending rows returned here are split into INDENT rows, with the allocation's
                // HeaderName as FromNo.
                List<AllocationDTO> AllocationDTOList = _IIndentDAL.GetPending(CriteriaDTO, LoginDTO);


                // Each pending quantity is split into batches by trying the machines in list
                // order. Convert.ToInt32 on the double quotient rounds to the nearest whole number
                // rather than truncating. For example, with max 100 and min 20, a quantity of 230
                // gives 2.3, which becomes 2 full batches, leaving 30 for the check below.
                for (int i = 0; i < AllocationDTOList.Count; i++)
                {
                    double Remaining = 0;
                    double IndentQty = AllocationDTOList[i].AllocationQuantity;

                    for (int j = 0; j < MachineDetailDTOList.Count; j++)
                    {
                        if (IndentQty >= MachineDetailDTOList[j].MachineMaxCapacity)
                        {
                            int NoOfBatch = Convert.ToInt32(IndentQty / MachineDetailDTOList[j].MachineMaxCapacity);
                            dt.Rows.Add(MachineDetailDTOList[j].MachineTypeId, MachineDetailDTOList[j].MachineTypeName, MachineDetailDTOList[j].MachineNoOfMachines, NoOfBatch, AllocationDTOList[i].Priority, "INDENT", AllocationDTOList[i].HeaderName, "P");
                            Remaining = IndentQty - (NoOfBatch * MachineDetailDTOList[j].MachineMaxCapacity);

                            // A remainder between min and max capacity adds one more batch on the
                            // same machine. The indent is then fully placed.
                            if (Remaining >= MachineDetailDTOList[j].MachineMinCapacity && Remaining <= MachineDetailDTOList[j].MachineMaxCapacity)
                            {
                                dt.Rows.Add(MachineDetailDTOList[j].MachineTypeId, MachineDetailDTOList[j].MachineTypeName, MachineDetailDTOList[j].MachineNoOfMachines, 1, AllocationDTOList[i].Priority, "INDENT", AllocationDTOList[i].HeaderName, "P");
                                IndentQty = 0;
                                j = MachineDetailDTOList.Count - 1;
                            }
                            else
                            {
                                // A remainder outside that range is carried over to the next
                                // machine in the list. For example, 210 on max 100 and min 20
                                // leaves 10, which the next machine must take.
                                IndentQty = Remaining;
                            }
                        }
                        else if (IndentQty >= MachineDetailDTOList[j].MachineMinCapacity && IndentQty <= MachineDetailDTOList[j].MachineMaxCapacity)
                        {
                            // A quantity below this machine's max but at or above its min fits one
                            // batch and finishes the indent. A quantity below min moves on
                            // unchanged to the next machine.
                            dt.Rows.Add(MachineDetailDTOList[j].MachineTypeId, MachineDetailDTOList[j].MachineTypeName, MachineDetailDTOList[j].MachineNoOfMachines, 1, AllocationDTOList[i].Priority, "INDENT", AllocationDTOList[i].HeaderName, "P");
                            IndentQty = 0;
                            j = MachineDetailDTOList.Count - 1;
                        }
                        // On the last machine, any quantity still left, however small, is booked
                        // as one batch on that machine. A full placement also moves j here, but
                        // IndentQty is then 0, so nothing is added.
                        if (j == MachineDetailDTOList.Count - 1)
                        {
                            if (IndentQty > 0)
                            {
                                dt.Rows.Add(MachineDetailDTOList[j].MachineTypeId, MachineDetailDTOList[j].MachineTypeName, MachineDetailDTOList[j].MachineNoOfMachines, 1, AllocationDTOList[i].Priority, "INDENT", AllocationDTOList[i].HeaderName, "P");
                            }
                        }
                    }
                }
                // The second pending query has the same structure as the first. Here the excluded
                // class is -1499999996, and the excluded header type and object type are both
                // -1899997663.
                AttributesCriteriaDTOList = new List<AttributesCriteriaDTO>();
                SectionCriteriaList = new List<SectionCriteriaDTO>();

                CriteriaDTO = new CriteriaDTO();

                AttributesCriteriaDTO = new AttributesCriteriaDTO();

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "HeaderProcessId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                AttributesCriteriaDTO.FieldValue = ProcessId;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "WorkCenterId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                AttributesCriteriaDTO.FieldValue = WorkCenterId;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "Nature";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = 0;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "BizTransactionClassId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1499999996;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "AllotedBizTransactionClassId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1499999996;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "ObjectHeaderTypeId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1899997663;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "AllotedHeaderTypeId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1899997663;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "ObjectTypeId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1899997663;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "AllotedObjectTypeId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.NotEqual;
                AttributesCriteriaDTO.FieldValue = -1899997663;
                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                SectionCriteriaDTO1 = new SectionCriteriaDTO();
                SectionCriteriaDTO1.AttributesCriteriaList = AttributesCriteriaDTOList;
                SectionCriteriaDTO1.OperationType = CriteriaDTO.SectionOperationType.And;
                SectionCriteriaList.Add(SectionCriteriaDTO1);

                CriteriaDTO.SectionCriteriaList = SectionCriteriaList;

                // The results are split by the same capacity walk as above. Only BatchFrom
                // (INDENTGROUP) and FromNo (the allocation header id) differ.
                _IIndentDAL = new AllocationDAL();

                AllocationDTOList = new List<AllocationDTO>();

                AllocationDTOList = _IIndentDAL.GetPending(CriteriaDTO, LoginDTO);


                for (int i = 0; i < AllocationDTOList.Count; i++)
                {
                    double Remaining = 0;
                    double IndentQty = AllocationDTOList[i].AllocationQuantity;

                    for (int j = 0; j < MachineDetailDTOList.Count; j++)
                    {
                        if (IndentQty >= MachineDetailDTOList[j].MachineMaxCapacity)
                        {
                            int NoOfBatch = Convert.ToInt32(IndentQty / MachineDetailDTOList[j].MachineMaxCapacity);
                            dt.Rows.Add(MachineDetailDTOList[j].MachineTypeId, MachineDetailDTOList[j].MachineTypeName, MachineDetailDTOList[j].MachineNoOfMachines, NoOfBatch, AllocationDTOList[i].Priority, "INDENTGROUP", AllocationDTOList[i].AllocationObjectHeaderId, "P");
                            Remaining = IndentQty - (NoOfBatch * MachineDetailDTOList[j].MachineMaxCapacity);

                            if (Remaining >= MachineDetailDTOList[j].MachineMinCapacity && Remaining <= MachineDetailDTOList[j].MachineMaxCapacity)
                            {
                                dt.Rows.Add(MachineDetailDTOList[j].MachineTypeId, MachineDetailDTOList[j].MachineTypeName, MachineDetailDTOList[j].MachineNoOfMachines, 1, AllocationDTOList[i].Priority, "INDENTGROUP", AllocationDTOList[i].AllocationObjectHeaderId, "P");
                                IndentQty = 0;
                                j = MachineDetailDTOList.Count - 1;
                            }
                            else
                            {
                                IndentQty = Remaining;
                            }
                        }
                        else if (IndentQty >= MachineDetailDTOList[j].MachineMinCapacity && IndentQty <= MachineDetailDTOList[j].MachineMaxCapacity)
                        {
                            dt.Rows.Add(MachineDetailDTOList[j].MachineTypeId, MachineDetailDTOList[j].MachineTypeName, MachineDetailDTOList[j].MachineNoOfMachines, 1, AllocationDTOList[i].Priority, "INDENTGROUP", AllocationDTOList[i].AllocationObjectHeaderId, "P");
                            IndentQty = 0;
                            j = MachineDetailDTOList.Count - 1;
                        }
                        if (j == MachineDetailDTOList.Count - 1)
                        {
                            if (IndentQty > 0)
                            {
                                dt.Rows.Add(MachineDetailDTOList[j].MachineTypeId, MachineDetailDTOList[j].MachineTypeName, MachineDetailDTOList[j].MachineNoOfMachines, 1, AllocationDTOList[i].Priority, "INDENTGROUP", AllocationDTOList[i].AllocationObjectHeaderId, "P");
                            }
                        }
                    }
                }


                // First roll-up: NoOfBatch is summed per MachineTypeId, MachineTypeName,
                // NoOfMachines, Priority and ReportType. BatchFrom and FromNo are not part of the
                // key, so INDENT and INDENTGROUP rows with the same machine and priority merge
                // into one P row.
                DataTable dt1 = new DataTable("CalTable");

                dt1.Columns.Add("MachineTypeId", Type.GetType("System.Int32"));
                dt1.Columns.Add("MachineTypeName", Type.GetType("System.String"));
                dt1.Columns.Add("NoOfMachines", Type.GetType("System.Int32"));
                dt1.Columns.Add("TotalBatches", Type.GetType("System.Int32"));
                dt1.Columns.Add("Priority", Type.GetType("System.Int32"));
                dt1.Columns.Add("ReportType", Type.GetType("System.String"));

                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // A key that is already in dt1 means its group was summed on its first row, so
                    // later rows of the same group are skipped. Single quotes in the name are
                    // doubled because the value sits inside a quoted DataTable filter expression.
                    DataRow[] filter = dt1.Select("MachineTypeId='" + dt.Rows[i]["MachineTypeId"] + "' and MachineTypeName='" + Convert.ToString(dt.Rows[i]["MachineTypeName"]).Replace("'", "''") + "' and NoOfMachines='" + dt.Rows[i]["NoOfMachines"] + "' and Priority='" + dt.Rows[i]["Priority"] + "' and ReportType='" + dt.Rows[i]["ReportType"] + "'");
                    if (filter.Length == 0)
                    {
                        // For example, dt rows for one machine type and priority 1, type P, with 2
                        // and 3 batches give one dt1 row with TotalBatches 5.
                        DataRow[] filter1 = dt.Select("MachineTypeId='" + dt.Rows[i]["MachineTypeId"] + "' and MachineTypeName='" + Convert.ToString(dt.Rows[i]["MachineTypeName"]).Replace("'", "''") + "' and NoOfMachines='" + dt.Rows[i]["NoOfMachines"] + "' and Priority='" + dt.Rows[i]["Priority"] + "' and ReportType='" + dt.Rows[i]["ReportType"] + "'");
                        int TotalBatch = 0;
                        for (int j = 0; j < filter1.Length; j++)
                        {
                            TotalBatch += Convert.ToInt32(filter1[j]["NoOfBatch"]);
                        }
                        dt1.Rows.Add(dt.Rows[i]["MachineTypeId"], dt.Rows[i]["MachineTypeName"], dt.Rows[i]["NoOfMachines"], TotalBatch, dt.Rows[i]["Priority"], dt.Rows[i]["ReportType"]);
                    }
                }


                // Second roll-up: the same key without ReportType produces one T row per machine
                // and priority, whose total is A plus P. For example, A 4 and P 5 for one machine
                // and priority give T 9.
                DataTable dt2 = new DataTable("FinalTotalFromPendingaAndApprovedTable");

                dt2.Columns.Add("MachineTypeId", Type.GetType("System.Int32"));
                dt2.Columns.Add("MachineTypeName", Type.GetType("System.String"));
                dt2.Columns.Add("NoOfMachines", Type.GetType("System.Int32"));
                dt2.Columns.Add("TotalBatches", Type.GetType("System.Int32"));
                dt2.Columns.Add("Priority", Type.GetType("System.Int32"));
                dt2.Columns.Add("ReportType", Type.GetType("System.String"));

                for (int i = 0; i < dt1.Rows.Count; i++)
                {

                    DataRow[] filter = dt2.Select("MachineTypeId='" + dt1.Rows[i]["MachineTypeId"] + "' and MachineTypeName='" + Convert.ToString(dt1.Rows[i]["MachineTypeName"]).Replace("'", "''") + "' and NoOfMachines='" + dt1.Rows[i]["NoOfMachines"] + "' and Priority='" + dt1.Rows[i]["Priority"] + "'");
                    if (filter.Length == 0)
                    {
                        DataRow[] filter1 = dt1.Select("MachineTypeId='" + dt1.Rows[i]["MachineTypeId"] + "' and MachineTypeName='" + Convert.ToString(dt1.Rows[i]["MachineTypeName"]).Replace("'", "''") + "' and NoOfMachines='" + dt1.Rows[i]["NoOfMachines"] + "' and Priority='" + dt1.Rows[i]["Priority"] + "'");
                        int TotalBatch = 0;
                        for (int j = 0; j < filter1.Length; j++)
                        {
                            TotalBatch += Convert.ToInt32(filter1[j]["TotalBatches"]);
                        }
                        dt2.Rows.Add(dt1.Rows[i]["MachineTypeId"], dt1.Rows[i]["MachineTypeName"], dt1.Rows[i]["NoOfMachines"], TotalBatch, dt1.Rows[i]["Priority"], "T");
                    }
                }



                // The A and P rows from dt1 are appended after all the T rows, so dt2 holds the
                // totals and their parts.
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    dt2.Rows.Add(dt1.Rows[i]["MachineTypeId"], dt1.Rows[i]["MachineTypeName"], dt1.Rows[i]["NoOfMachines"], dt1.Rows[i]["TotalBatches"], dt1.Rows[i]["Priority"], dt1.Rows[i]["ReportType"]);
                }



                // Final ordering: rows are collected per machine type in the order of the machine
                // list. The check against dt3 means a type that appears on several machines is
                // copied only once, and types with no rows in dt2 add nothing.
                DataTable dt3 = new DataTable("FinalMachineWiseOrderTable");

                dt3.Columns.Add("MachineTypeId", Type.GetType("System.Int32"));
                dt3.Columns.Add("MachineTypeName", Type.GetType("System.String"));
                dt3.Columns.Add("NoOfMachines", Type.GetType("System.Int32"));
                dt3.Columns.Add("TotalBatches", Type.GetType("System.Int32"));
                dt3.Columns.Add("Priority", Type.GetType("System.Int32"));
                dt3.Columns.Add("ReportType", Type.GetType("System.String"));

                for (int i = 0; i < MachineDetailDTOList.Count; i++)
                {
                    DataRow[] filter = dt3.Select("MachineTypeId='" + MachineDetailDTOList[i].MachineTypeId.ToString() + "'");
                    if (filter.Length == 0)
                    {
                        DataRow[] filter1 = dt2.Select("MachineTypeId='" + MachineDetailDTOList[i].MachineTypeId.ToString() + "'");

                        for (int j = 0; j < filter1.Length; j++)
                        {
                            dt3.Rows.Add(filter1[j]["MachineTypeId"], filter1[j]["MachineTypeName"], filter1[j]["NoOfMachines"], filter1[j]["TotalBatches"], filter1[j]["Priority"], filter1[j]["ReportType"]);
                        }
                    }

                }

                // Rows are converted to DTOs. Priority goes through Convert.ToByte, so a priority
                // outside 0 to 255 throws OverflowException and fails the whole report.
                List<BatchCommitmentDTO> BatchCommitmentDTOList = new List<BatchCommitmentDTO>();

                for (int i = 0; i < dt3.Rows.Count; i++)
                {
                    BatchCommitmentDTO BatchCommitmentDTO = new BatchCommitmentDTO();
                    BatchCommitmentDTO.MachineTypeId = Convert.ToInt32(dt3.Rows[i]["MachineTypeId"]);
                    BatchCommitmentDTO.MachineTypeName = Convert.ToString(dt3.Rows[i]["MachineTypeName"]);
                    BatchCommitmentDTO.NoOfMachines = Convert.ToInt32(dt3.Rows[i]["NoOfMachines"]);
                    BatchCommitmentDTO.TotalBatches = Convert.ToInt32(dt3.Rows[i]["TotalBatches"]);
                    BatchCommitmentDTO.Priority = Convert.ToByte(dt3.Rows[i]["Priority"]);
                    BatchCommitmentDTO.ReportType = Convert.ToString(dt3.Rows[i]["ReportType"]);

                    BatchCommitmentDTOList.Add(BatchCommitmentDTO);
                }


                // The report is returned as serialized JSON. An empty dt3 gives an empty list
                // rather than an error.
                return _ICommonFunctionFrameDAL.SerializeJson<List<BatchCommitmentDTO>>(BatchCommitmentDTOList);

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _IMachineTypeDAL = null;
                _IProductionPlanDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns picklist JSON of the plans matching the criteria, loading only the Id and
        /// ProductionPlanNumber fields through GenericNhibernateFrameDAL. With IsCount true it
        /// skips the query entirely and returns the string 0.
        /// </summary>
        public string GetSelectListPlanDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            IGenericFrameDAL _IGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string ProductionPlan_Json = "";
                if (!IsCount)
                {
                    List<ProductionPlanPicklistDTO> ProductionPlanPicklistDTOList = new List<ProductionPlanPicklistDTO>();
                    List<ProductionPlan> ProductionPlanList = new List<ProductionPlan>();

                    ProductionPlanList = _IGenericFrameDAL.GetGenericCriteriaLoadFields<ProductionPlan>("Id,ProductionPlanNumber", -1, -1, LoginDTO, CriteriaDTO);
                    // The loaded POCOs are mapped to picklist DTOs before serialization.
                    ProductionPlanPicklistDTOList = _ICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ProductionPlanPicklistDTO>(ProductionPlanList);
                    ProductionPlan_Json = _ICommonFunctionFrameDAL.SerializeJson<List<ProductionPlanPicklistDTO>>(ProductionPlanPicklistDTOList);
                }
                else
                {
                    ProductionPlan_Json = 0.ToString();
                }
                return ProductionPlan_Json;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// A thin wrapper that returns, as JSON, the rows that
        /// ProductionPlanDAL.GetTotalHoursBasedOnMachine gives for the criteria.
        /// </summary>
        public string GetTotalHoursBasedOnMachine(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IProductionPlanDAL _IProductionPlanDAL = new ProductionPlanDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<ProductionPlanDetailDTO> ProductionPlanPicklistDTOList = _IProductionPlanDAL.GetTotalHoursBasedOnMachine(CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<ProductionPlanDetailDTO>>(ProductionPlanPicklistDTOList);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _IProductionPlanDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Follows the same pattern for ProductionPlanDAL.GetTotalQtyBasedOnParty. The rows are
        /// returned as JSON without any further change.
        /// </summary>
        public string GetTotalQtyBasedOnParty(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IProductionPlanDAL _IProductionPlanDAL = new ProductionPlanDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<ProductionPlanDetailDTO> ProductionPlanPicklistDTOList = _IProductionPlanDAL.GetTotalQtyBasedOnParty(CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<ProductionPlanDetailDTO>>(ProductionPlanPicklistDTOList);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _IProductionPlanDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

    }
}
