/*
 * Saves, deletes and reads processing-production records through one NHibernate session per call,
 * committing on success and rolling back on any exception. Save turns the incoming DTO into an
 * entity, reserves one block of auto-numbers for the header and every child row, decides new or
 * edit from the incoming id, and then writes the header, stock, pack numbers and allocations in
 * the same session. Delete runs rights and back-date checks, reverses stock, and refuses when
 * other allocations still point at this header's allocations. Reads return JSON; the single-record
 * read also fills pack numbers onto production materials.
 */
#region NameSpace Refernces
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ProcessingProduction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.DevadminDAL;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.Poco;
using Evrenia.AdminBLL.BIZTransactionType;
using Evrenia.MMBLL.Stock;
using TalraVia.CustomCode.ProcessingProduction;
using TalraVia.DTO.Pack;
using TalraVia.CustomCode.PackDetail;
using Evrenia.MMBLL.Allocation;
using TalraVia.CustomCode.Allocation;
using Evrenia.FrameworkBLL.Authorization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.MMBLL.PackDetail;
#endregion

namespace Evrenia.MMBLL.ProcessingProduction
{
    using PackNumber = TalraVia.Poco.PackNumber;

    /// <summary>
    /// Business layer for processing production; every public method builds its own collaborators
    /// and session, so one call shares no state with the next.
    /// </summary>
    public class ProcessingProductionBLL : IProcessingProductionBLL
    {
        #region METHOD - SAVE
        /// <summary>
        /// Returns the saved header id, which is the newly reserved number for a new record or the
        /// incoming id for an edit.
        /// </summary>
        public int Save(ProcessingProductionDTO ProcessingProductionDTO, LoginDTO LoginDTO)
        {
            // Stays null until the session is created inside the try, so the catch block can tell
            // whether there is anything to roll back.
            IGenericLazyLoadingFrameDAL GnhibernateLazyLoading = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAuthenticationDAL IAuthenticationDAL = new AuthenticationDAL();
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL iVnoGenerationDLL = new VnoGenerationDLL();
            IStockLib iStock = new StockLib();
            IProcessingProductionDAL iProcessingProduction = new ProcessingProductionDAL();
            IAllocationLib iAllocation = new AllocationLib();
            IPackDetailLib iPackDetailLib = new PackDetailLib();

            try
            {
                #region PRIVATE VARIABLE
                // Starts at 1 to reserve a number for the header itself before the children are
                // added.
                int count = 1;
                
                #endregion

                // Every later call in Save gets this same session, so the header, stock, pack and
                // allocation writes are all committed or rolled back together.
                GnhibernateLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,false);

                TalraVia.Poco.ProcessingProduction ProcessingProductionPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ProcessingProduction>(ProcessingProductionDTO);




               // Read before the id can be replaced below; zero here later selects the new-record
               // branch and any other value selects the edit branch.
               Int32 tempProcessingProductionId = ProcessingProductionPoco.Id;



              

                // PROCESSING DETAIL 
                count = count + ProcessingProductionDTO.ProcessingDetailArray.Count;

                // PRODUCTION ITEM
                for (int i = 0; i < ProcessingProductionDTO.ProductionItemArray.Count; i++)
                {
                    // One number for each production item, on top of the processing details added
                    // above.
                    count = count + 1;

                    // PRODUCTION MATERIAL 
                    for (int j = 0; j < ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray.Count; j++)
                    {
                        // One number for each material under the current item.
                        count = count + 1;
                    }
                }

             

                // The code treats the result as a run of count numbers beginning at StartNumber.
                // Example: 2 details and 1 item with 3 materials give count = 1 + 2 + 1 + 3 = 7,
                // so S is reserved for the header and S+1 to S+6 for the children.
                AutoNumberDTO AutoNumberTo = GnhibernateLazyLoading.GetNumber(count, "PROCESSINGPRODUCTION", LoginDTO);

                #region SETTING UP ID FOR SAVING PURPOSE

                // An edited record keeps its existing id; only a new one takes StartNumber.
                if (ProcessingProductionPoco.Id == 0)
                {
                    ProcessingProductionPoco.Id = AutoNumberTo.StartNumber;
                }

              
                // Transactions of this one class id are saved with an empty lot number.
                if (ProcessingProductionDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999977)
                {
                    ProcessingProductionPoco.LotNumber = "";
                }

                // One timestamp is taken so the created and modified values match exactly.
                DateTime date = DateTime.UtcNow;

                Int32 UserId = IAuthenticationDAL.GetUserId(LoginDTO, LoginDTO.UserCode);

                ProcessingProductionPoco.CreatedById = UserId;
                ProcessingProductionPoco.CreatedOn = date;
                ProcessingProductionPoco.ModifiedById = UserId;
                ProcessingProductionPoco.ModifiedOn = date;
               

                // Children are numbered from StartNumber + 1 in both modes, following the order
                // used when count was built. The block is sized from the DTO arrays but handed out
                // over the entity arrays, so the conversion must keep the same number of children
                // in each.
                int tempStartNumber = AutoNumberTo.StartNumber + 1;

               

                // PROCESSING DETAIL
                for (int i = 0; i < ProcessingProductionPoco.ProcessingDetailArray.Count; i++)
                {
                    ProcessingProductionPoco.ProcessingDetailArray[i].Id = tempStartNumber;
                    // Sets the back-reference to the header on each child row.
                    ProcessingProductionPoco.ProcessingDetailArray[i].ProcessingProduction = ProcessingProductionPoco;
                    tempStartNumber++;
                }

                // PRODUCTION ITEM
                for (int i = 0; i < ProcessingProductionPoco.ProductionItemArray.Count; i++)
                {
                    // Each item takes its number before its own materials do. In the example
                    // above, the item gets S+3 and its materials get S+4 to S+6.
                    ProcessingProductionPoco.ProductionItemArray[i].Id = tempStartNumber;
                    ProcessingProductionPoco.ProductionItemArray[i].ProcessingProduction = ProcessingProductionPoco;
                    tempStartNumber++;

                        // PRODUCTION MATERIAL
                        for (int j = 0; j < ProcessingProductionPoco.ProductionItemArray[i].ProductionMaterialArray.Count; j++)
                        {
                            ProcessingProductionPoco.ProductionItemArray[i].ProductionMaterialArray[j].Id = tempStartNumber;
                            // Materials point back to their production item, not to the header.
                            ProcessingProductionPoco.ProductionItemArray[i].ProductionMaterialArray[j].ProductionItem = ProcessingProductionPoco.ProductionItemArray[i];
                            tempStartNumber++;
                        }
                }

                #endregion

                #region SETTING UP FLAGS FOR NEW OR EDIT MODE

                // 0 marks a new record and 1 an edit; the value is passed to the stock,
                // pack-number and allocation calls.
                int flag = 0;

                #endregion

                #region CHECKING NEW OR EDIT MODE

                // The incoming DTO, not the converted entity, is serialized and stored as the
                // event-log payload.
                string jsonProcessingProductiontring = CommonFunctionFrameDAL.SerializeJson(ProcessingProductionDTO);


                if (tempProcessingProductionId == 0)
                {
                    #region CODING FOR NEW SAVE

                    #region SETTING UP FILL EVENT LOG DTO

                    EventLogDTO EventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog(
                    "Save ProcessingProduction with Number>>" + ProcessingProductionDTO.ProcessingProductionProductionNumber, "",
                    -1,
                    LoginDTO.UserId, "", "",
                    jsonProcessingProductiontring, LoginDTO.MachineIP,
                    EventTypeConstant.SaveProcessingProductionEventTypeId,
                    -1, -1,
                    ProcessingProductionPoco.Id, -1, -1, LoginDTO);

                    #endregion

                    // Loads the transaction type so its numbering setting can be checked.
                    IList<BIZTransactionType> bizTransacionTypeList = GnhibernateLazyLoading.GetCondition<BIZTransactionType>("Id", ProcessingProductionPoco.BizTransactionType.Id, OperationType.EqualTo, LoginDTO);


                    if (bizTransacionTypeList.Count > 0)
                    {

                        // When NOGenerationType is 0, the production number sent by the caller is
                        // replaced by the next number for this transaction type and production
                        // date. Otherwise the caller's number is kept. This happens only for new
                        // records.
                        if (bizTransacionTypeList[0].NOGenerationType == 0)
                        {
                            ProcessingProductionPoco.ProductionNumber = iVnoGenerationDLL.GetNextVno(ProcessingProductionPoco.BizTransactionType.Id, ProcessingProductionPoco.ProcessingProductionDate, LoginDTO, GnhibernateLazyLoading);
                        }

                    }

                    // The header is saved together with its child rows before stock is written for
                    // it.
                    GnhibernateLazyLoading.Save(ProcessingProductionPoco, LoginDTO, EventLogDTO);

                    flag = 0;

                    // Stock is saved with offset 0 and false, the same arguments used in the edit
                    // branch.
                    iStock.StockSave(ProcessingProductionDTO, ProcessingProductionPoco, flag, EntityConstant.ObjectProcessingProduction, LoginDTO, GnhibernateLazyLoading, 0, false);

                    #endregion
                }
                else
                {
                    #region CODING FOR EDIT SAVE

                    flag = 1;

                    #region SETTING UP FILL EVENT LOG DTO

                    EventLogDTO EventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog(
                    "Update ProcessingProduction with Number>>" + ProcessingProductionDTO.ProcessingProductionProductionNumber, "",
                    -1,
                    LoginDTO.UserId, "", "",
                    jsonProcessingProductiontring, LoginDTO.MachineIP,
                        EventTypeConstant.SaveProcessingProductionEventTypeId,
                    -1, -1,
                    ProcessingProductionPoco.Id, -1, -1, LoginDTO);

                    #endregion

                    iProcessingProduction = new ProcessingProductionDAL();


                    
                    // In edit mode stock is saved first, then the child query runs, and only then
                    // is the header saved or updated.
                    iStock.StockSave(ProcessingProductionDTO, ProcessingProductionPoco, flag, EntityConstant.ObjectProcessingProduction, LoginDTO, GnhibernateLazyLoading, 0, false);

                    // The query is built for the existing header id and run in the same session
                    // before the graph with new child ids is saved.
                    string query = iProcessingProduction.DeleteProcessingProductionDetails(ProcessingProductionPoco.Id);

                    GnhibernateLazyLoading.ExceuteUpdateQuery(query, LoginDTO);
                    GnhibernateLazyLoading.SaveOrUpdateGeneric(ProcessingProductionPoco, LoginDTO, EventLogDTO);

                    #endregion
                }

                #endregion

                // Pack numbers are updated only for the processing-production transaction class.
                // Allocations below are saved for every class.
                if (ProcessingProductionDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingProduction)
                {
                    iPackDetailLib.PackNumberUpdate(ProcessingProductionDTO, ProcessingProductionPoco, EntityConstant.ObjectProcessingProduction, flag, LoginDTO, GnhibernateLazyLoading);
                }
               

                iAllocation.AllocationSave(ProcessingProductionDTO, ProcessingProductionPoco, flag, EntityConstant.ObjectProcessingProduction, LoginDTO, GnhibernateLazyLoading);
                // The commit is reached only after every write above has succeeded.
                GnhibernateLazyLoading.Commit();
                return ProcessingProductionPoco.Id;
            }
            catch (Exception ex)
            {
                #region ROLLBACK
                // Nothing is rolled back if the failure came before the session existed. The
                // exception is rethrown in either case.
                if (GnhibernateLazyLoading != null)
                {
                    GnhibernateLazyLoading.Rollback();
                }
                #endregion
                throw ex;
            }
            finally
            {
                #region MEMORY CLEAR

                // Runs on success and on failure and only drops the local references.
                GnhibernateLazyLoading = null;
                CommonFunctionFrameDAL = null;
                IAuthenticationDAL = null;
                iFillFrameDLLEventLogDTO = null;
                iVnoGenerationDLL = null;
                iStock = null;
                iProcessingProduction = null;
                iAllocation = null;
                iPackDetailLib = null;
             

                #endregion
            }
        }

        #endregion

        #region METHOD - DELETE
        /// <summary>
        /// Returns true once the header is deleted and committed; any failed check stops the call
        /// with an exception and a rollback.
        /// </summary>
        public bool Delete(int ProductionId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GnhibernateLazyLoading = null;
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAuthorizationFrameBLL iAuthorizationFrameBLL = new AuthorizationFrameBLL();
            IBIZTransactionTypeBLL iBIZTransactionTypeBLL = new BIZTransactionTypeBLL();
            IStockLib iStock = new StockLib();
            IAllocationDAL iAllocation = new AllocationDAL();

            try
            {
                GnhibernateLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,false);
                // The event log for a delete records the id only, with an empty JSON payload.
                EventLogDTO EventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Delete ProcessingProduction with Id>>" + ProductionId.ToString(), "",
                    -1,
                    LoginDTO.UserId, "", "", "", LoginDTO.MachineIP,
                    EventTypeConstant.DeleteProcessingProductionEventTypeId,
                    -1, -1,
                    ProductionId, -1, -1, LoginDTO);


               
                // The stored record is loaded and converted so the checks below can read its
                // transaction class, type and production date.
                TalraVia.Poco.ProcessingProduction poco = GnhibernateLazyLoading.Get<TalraVia.Poco.ProcessingProduction>(ProductionId, LoginDTO);

                ProcessingProductionDTO ProcessingProductionDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<ProcessingProductionDTO>(poco);
                // The rights check uses the current UTC time and the record's transaction class.
                iAuthorizationFrameBLL.CheckUserRights(WebServiceConstant.MMS_PROCESSINGPRODUCTION_DELETE, ProcessingProductionDTO.BizTransactionTypeBIZTransactionTypeClassId, DateTime.UtcNow, FrameworkEnumDTO.OperationType.DeleteOperation, LoginDTO);
                // The back-date check is made against the record's own production date, not
                // today's date.
                iBIZTransactionTypeBLL.CheckBackDateSettings(poco.ProcessingProductionDate, ProcessingProductionDTO.BizTransactionTypeId, FrameworkEnumDTO.OperationType.DeleteOperation, LoginDTO);
                // Stock for the record is removed before the allocation check below, but in the
                // same session, so a failed check rolls it back.
                iStock.StockDelete(ProcessingProductionDTO, EntityConstant.ObjectProcessingProduction, LoginDTO, GnhibernateLazyLoading);

                if (ProcessingProductionDTO != null)
                {
                    string AllocationCriteria = "";

                    // Finds allocations whose AllotedAllocation is one of this header's Type = 1
                    // allocations for its transaction type and object type.
                    AllocationCriteria = " Select  \r\n            allocation  \r\n            from   \r\n                Allocation allocation\r\n            where  \r\n            1=1  \r\n            and allocation.AllotedAllocation.Id in  \r\n            (  \r\n            Select  \r\n                allocation.Id  \r\n            from   \r\n                Allocation allocation\r\n            where  \r\n                1=1  \r\n                and allocation.Type = 1 \r\n                    and allocation.BizTransactionType.Id=:biztransactiontypeid \r\n                    and allocation.ObjectHeaderType.Id=:objectheadertypeid  \r\n                    and allocation.ObjectHeaderId=:objectheaderid  \r\n             )  \r\n";

                    string[] tempArrayName = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid" };
                    // Values are matched to the names above by position, so the two arrays must
                    // stay in the same order.
                    object[] tempArrayObject = { ProcessingProductionDTO.BizTransactionTypeId, EntityConstant.ObjectProcessingProduction, ProductionId };

                    AllocationCriteria = CommonFunctionFrameDAL.ChangedByNamedParam(AllocationCriteria, tempArrayName, tempArrayObject);

                    IList<TalraVia.Poco.Allocation> AllocationList = GnhibernateLazyLoading.GetGenericCriteriaLoadQuery<TalraVia.Poco.Allocation>(AllocationCriteria, LoginDTO);



                    // If any allocation still refers to this record's allocations, the delete is
                    // refused with this message and everything is rolled back.
                    if (AllocationList.Count > 0)
                    {
                        throw new Exception(ExceptionMessages.UNIB0112);
                    }
                }




                // The header is deleted first, and then the allocation query below runs in the
                // same session.
                GnhibernateLazyLoading.Delete<TalraVia.Poco.ProcessingProduction>(ProductionId, LoginDTO, EventLogDTO);

                // Built for the record's transaction type, this fixed object type id and the
                // production id.
                string query = iAllocation.DeleteAllocationDetails(ProcessingProductionDTO.BizTransactionTypeId, -1899996204, ProductionId);

                GnhibernateLazyLoading.ExceuteUpdateQuery(query, LoginDTO);

                // One commit covers the stock reversal, the header delete and the allocation
                // query.
                GnhibernateLazyLoading.Commit();
                return true;

            }
            catch (Exception ex)
            {

                #region ROLLBACK
                if (GnhibernateLazyLoading != null)
                {
                    GnhibernateLazyLoading.Rollback();
                }
                #endregion

                throw ex;
            }
            finally
            {
                #region MEMORY CLEAR

                GnhibernateLazyLoading = null;
                iFillFrameDLLEventLogDTO = null;
                CommonFunctionFrameDAL = null;
                iAuthorizationFrameBLL = null;
                iBIZTransactionTypeBLL = null;
                iStock = null;
                iAllocation = null;

                #endregion

            }
        }
        #endregion

        #region METHOD - GET-SELECT-LIST
        /// <summary>
        /// Returns the DAL pick list for the given criteria as a JSON string. No session or
        /// transaction is opened here.
        /// </summary>
        public string GetSelectListProcessingProduction(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            #region PRIVATE MEMBERS
            IProcessingProductionDAL iProcessingProduction = new ProcessingProductionDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            #endregion

            try
            {
                // Filtering is done entirely by the DAL from CriteriaDTO.
                List<ProcessingProductionPicklistDTO> ProcessingProductionTo = iProcessingProduction.GetSelectListProcessingProduction(CriteriaDTO, LoginDTO);

                return CommonFunctionFrameDAL.SerializeJson(ProcessingProductionTo);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                #region MEMORY CLEAR
                iProcessingProduction = null;
                CommonFunctionFrameDAL = null;
                #endregion
            }
        }
        #endregion

        #region METHOD - GET
        /// <summary>
        /// Returns one record as JSON, with pack number ids and numbers filled onto its production
        /// materials when the transaction class is processing production.
        /// </summary>
        public string GetProcessingProduction(int ProcessingProductionId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GnhibernateLazyLoading = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IPackDetailDAL iPackDetailDAL = new PackDetailDAL();
            try
            {
                GnhibernateLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                TalraVia.Poco.ProcessingProduction ProcessingProduction = GnhibernateLazyLoading.Get<TalraVia.Poco.ProcessingProduction>(ProcessingProductionId, LoginDTO);
                ProcessingProductionDTO ProcessingProductionDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<ProcessingProductionDTO>(ProcessingProduction);

                // Pack numbers are looked up only for this class; for other classes the DTO is
                // returned as converted.
                if (ProcessingProductionDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingProduction)
                {
                    #region SETTING UP PACK NUMBER


                    List<PackDetailDTO> PackDetailDTOList = new List<PackDetailDTO>();

                    // Loads the pack details recorded against this header for production-material
                    // objects.
                    PackDetailDTOList = iPackDetailDAL.GetPackDetailList(ProcessingProductionDTO.BizTransactionTypeId, EntityConstant.ObjectProcessingProduction, ProcessingProductionId, EntityConstant.ObjectProductionMaterial, LoginDTO, GnhibernateLazyLoading);

                    for (int i = 0; i < ProcessingProductionDTO.ProductionItemArray.Count; i++)
                    {
                        for (int j = 0; j < ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray.Count; j++)
                        {
                            // Each material is compared with every pack detail, so the work grows
                            // with items × materials × pack details. If several details match one
                            // material, the last one wins.
                            for (int k = 0; k < PackDetailDTOList.Count; k++)
                            {
                                // A pack detail belongs to a material when its object id equals
                                // the material's id.
                                if (ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialId == PackDetailDTOList[k].PackDetailObjectId)
                                {
                                    ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].PackNumberId = PackDetailDTOList[k].PackDetailPackNumberId;
                                    // The pack number entity is loaded once for each match so its
                                    // Number text can be copied onto the DTO.
                                    PackNumber packNumber = GnhibernateLazyLoading.Get<PackNumber>(PackDetailDTOList[k].PackDetailPackNumberId, LoginDTO);
                                    ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].PackNumber = packNumber.Number;
                                }
                            }
                          
                        }
                    }
                    #endregion
                }


                string SpecsheetTOJson = CommonFunctionFrameDAL.SerializeJson(ProcessingProductionDTO);
                // The session is committed even though this path only reads, after the JSON has
                // already been built.
                GnhibernateLazyLoading.Commit();
                return SpecsheetTOJson;
            }
            catch (Exception ex)
            {

                #region ROLLBACK
                if (GnhibernateLazyLoading != null)
                {
                    GnhibernateLazyLoading.Rollback();
                }
                #endregion
                throw ex;
            }
            finally
            {
                #region MEMORY CLEAR
                GnhibernateLazyLoading = null;
                CommonFunctionFrameDAL = null;
                iPackDetailDAL = null;

                #endregion
            }

        }
        #endregion

    }
}
