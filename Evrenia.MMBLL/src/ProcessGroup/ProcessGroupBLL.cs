/*
 * Saves, deletes and reads process groups and their detail rows. On save, the incoming DTO is
 * converted to a persistence object and a block of numbers is reserved for the header and each
 * detail. The header and details are then either inserted as new or stored in place of the
 * existing detail rows, allocations are saved in the same transaction, the transaction is
 * committed and an event is posted. Delete refuses to run when other allocations point at this
 * group's allocations. The read methods hand the id or criteria to ProcessGroupDAL and return its
 * list as JSON. Each write opens its own GenericNhibernateLazyLoadingFrameDAL from the login and
 * rolls it back on any exception before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Oracle.DataAccess.Client;
using TalraVia.Constant;
using TalraVia.CustomCode.Indent;
using TalraVia.DTO.Indent;
using TalraVia.Poco;
using TalraVia.DTO;
using TalraVia.CustomCode;
using TalraVia.CustomCode.ProcessGroup;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.MMBLL.Allocation;
using Evrenia.GenericBusinessLayer;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.ProcessGroup;
using Evrenia.AdminDAL.Poco;
namespace Evrenia.MMBLL.ProcessGroup
{
    /// <summary>
    /// Holds no fields; each method creates its own helpers and drops them in its finally block, so
    /// calls share no state.
    /// </summary>
    public class ProcessGroupBLL : IProcessGroupBLL
    {
        /// <summary>
        /// Description: This function is used to Save, Update the Process Group
        /// </summary>		
        /// <param name="ProcessGroupDTO"> ProcessGroupDTO </param>		
        public int ProcessGroupSave(TalraVia.DTO.ProcessGroup.ProcessGroupDTO ProcessGroupDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAuthenticationDAL AuthenticationDAL = new AuthenticationDAL();
            IVnoGenerationDLL VnoGenerationDLL = new VnoGenerationDLL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IAllocationLib AllocationLib = new AllocationLib();
            try
            {
                // One number for the header plus one per detail, so with 3 details numberCount
                // ends at 4 and that many numbers are requested below.
                int numberCount = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                int orginalProcessGroupId;
                TalraVia.Poco.ProcessGroup ProcessGroup = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ProcessGroup>(ProcessGroupDTO);
                ProcessGroup.ProcessGroupDetailArray = new List<ProcessGroupDetail>();
                orginalProcessGroupId = ProcessGroup.Id;
                for (int i = 0; i < ProcessGroupDTO.ProcessGroupDetailArray.Count; i++)
                {

                    numberCount = numberCount + 1;

                }
                // StartNumber of the reserved block seeds both the new header id and every detail
                // id below; a block is requested even when the group already has an id.
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(numberCount, "ProcessGroup", LoginDTO);
                // A zero id marks a new group, which takes the first reserved number; an existing
                // group keeps its own id.
                if (ProcessGroup.Id == 0)
                {
                    ProcessGroup.Id = AutoNumberDTO.StartNumber;
                }
                // One UTC timestamp is shared by the created and modified fields so they match
                // exactly; these audit fields are overwritten on updates as well as on inserts.
                DateTime transactionDateTime = DateTime.UtcNow;
                int UserId = AuthenticationDAL.GetUserId(LoginDTO, LoginDTO.UserCode);
                ProcessGroup.CreatedById = UserId;
                ProcessGroup.CreatedOn = transactionDateTime;
                ProcessGroup.ModifiedById = UserId;
                ProcessGroup.ModifiedOn = transactionDateTime;
                int Count = 0;
                for (int i = 0; i < ProcessGroupDTO.ProcessGroupDetailArray.Count; i++)
                {
                    ProcessGroupDTO.ProcessGroupDetailArray[i].ProcessGroupId = ProcessGroup.Id;
                    // Details take the numbers after StartNumber: with StartNumber 500 and three
                    // details they get 501, 502 and 503, and the +1 keeps the first detail off
                    // 500, which a new header uses.
                    ProcessGroupDTO.ProcessGroupDetailArray[i].ProcessGroupDetailId = AutoNumberDTO.StartNumber + Count + i + 1;
                    TalraVia.Poco.ProcessGroupDetail ProcessGroupDetailPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ProcessGroupDetail>(ProcessGroupDTO.ProcessGroupDetailArray[i]);
                    ProcessGroup.ProcessGroupDetailArray.Add(ProcessGroupDetailPoco);
                }
                EventLogDTO eventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save ProcessGroup For Name:" + ProcessGroupDTO.ProcessName,
                          "",
                          -1,
                          LoginDTO.UserId,
                          "",
                          "",
                          "",
                          LoginDTO.MachineIP,
                          TalraVia.Constant.EventTypeConstant.SaveProcessGroupEventTypeId,
                          -1,
                          -1,
                          ProcessGroup.Id,
                          -1,
                          -1,
                          LoginDTO
                          );
                // 0 marks an insert and 1 an update; AllocationSave receives this flag.
                int insertOrUpdateFlag = 0;
                if (orginalProcessGroupId == 0)
                {
                    // ProcessGroup.BizTransactionType must be set here. When its type row has
                    // NOGenerationType 0, the group number is generated from the type id and the
                    // group date; otherwise, or when no row is found, the number stays as it came
                    // from the DTO.
                    IList<BIZTransactionType> BIZTransactionTypes = GenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("Id", ProcessGroup.BizTransactionType.Id, OperationType.Equal, LoginDTO);
                    if (BIZTransactionTypes.Count > 0)
                    {
                        if (BIZTransactionTypes[0].NOGenerationType == 0)
                        {
                            ProcessGroup.ProcessGroupNumber = VnoGenerationDLL.GetNextVno(ProcessGroup.BizTransactionType.Id, ProcessGroup.ProcessGroupDate, LoginDTO);
                        }
                    }
                    GenericLazyLoadingFrameDAL.Save<TalraVia.Poco.ProcessGroup>(ProcessGroup, LoginDTO, eventLogDTO);
                    insertOrUpdateFlag = 0;
                }
                else
                {
                    // For an existing group the stored detail rows are first removed by a query
                    // from ProcessGroupDAL, then the header is saved with the freshly numbered
                    // detail list, so the stored details are replaced rather than added to.
                    TalraVia.CustomCode.ProcessGroup.IProcessGroupDAL ProcessGroupDAL = new TalraVia.CustomCode.ProcessGroup.ProcessGroupDAL();
                    string qry = ProcessGroupDAL.DeleteProcessGroupDetail(ProcessGroup.Id, LoginDTO);
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(qry, LoginDTO);
                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(ProcessGroup, LoginDTO);
                    insertOrUpdateFlag = 1;
                }
                // AllocationSave gets the same DAL object, so its writes join this transaction and
                // are committed or rolled back together with the group.
                AllocationLib.AllocationSave(ProcessGroupDTO, ProcessGroup, insertOrUpdateFlag, Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectProcessGroup, LoginDTO, GenericLazyLoadingFrameDAL);
                GenericLazyLoadingFrameDAL.Commit();
                // Runs only after the commit has succeeded, using the DTO that now holds the
                // assigned detail ids.
                CommonFunctionFrameDAL.PostEventTrigger(ProcessGroupDTO, TalraVia.Constant.EventTypeConstant.SaveProcessGroupEventTypeId, LoginDTO);
                return ProcessGroup.Id;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                AuthenticationDAL = null;
                VnoGenerationDLL = null;
                FillFrameDLLEventLogDTO = null;
                AllocationLib = null;
            }
        }
        /// <summary>
        /// Description: This function is used to delete the  ProcessGroup
        /// </summary>
        /// <param name="LoginDTO"> LoginDTO </param>	
        public bool Delete(int ProcessGroupId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericBusinessBLL GenericBusinessBLL = new GenericBusinessBLL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            TalraVia.CustomCode.Allocation.IAllocationDAL AllocationDAL = new TalraVia.CustomCode.Allocation.AllocationDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string strDTO = GenericBusinessBLL.GetGenericId("PROCESSGROUP", ProcessGroupId, LoginDTO);
                ProcessGroupDTO ProcessGroupDTO = new ProcessGroupDTO();
                ProcessGroupDTO = CommonFunctionFrameDAL.JsonDeserializerString<ProcessGroupDTO>(strDTO);
                if (ProcessGroupDTO != null)
                {
                    string strQuery = "";
                    // Finds allocations whose AllotedAllocation points to any Type 1 allocation of
                    // this group that matches its transaction type, object header type and group
                    // id; any such row means the group's allocations are referenced elsewhere, and
                    // the delete is refused.
                    strQuery = @" Select  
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
                    // Names and values pair by position, so the two arrays must keep the same
                    // order.
                    string[] named_param = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid" };
                    object[] param_value = { ProcessGroupDTO.BizTransactionTypeId, Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectProcessGroup, ProcessGroupId };
                    strQuery = CommonFunctionFrameDAL.ChangedByNamedParam(strQuery, named_param, param_value);
                    IList<TalraVia.Poco.Allocation> Allocations = GenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.Allocation>(strQuery, LoginDTO, 0, 0);
                    if (Allocations.Count > 0)
                    {
                        throw new Exception(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0111);
                    }
                }
                Evrenia.FrameworkDAL.DTO.Event.EventLogDTO eventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Delete ProcessGroup With Id:" + ProcessGroupId.ToString(),
                                "",
                                -1,
                                LoginDTO.UserId,
                                "",
                                "",
                                "",
                                LoginDTO.MachineIP,
                                TalraVia.Constant.EventTypeConstant.DeleteProcessGroupEventTypeId,
                                -1,
                                -1,
                                ProcessGroupId,
                                -1,
                                -1,
                                LoginDTO
                                );
                // Deletes the header with its log entry, then clears the allocation detail rows
                // for this group; both run before the single Commit, so they succeed or fail
                // together.
                GenericLazyLoadingFrameDAL.Delete<TalraVia.Poco.ProcessGroup>(ProcessGroupId, LoginDTO, eventLogDTO);
                string Qry = AllocationDAL.DeleteAllocationDetails(ProcessGroupDTO.BizTransactionTypeId, Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectProcessGroup, ProcessGroupId);
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Qry, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                GenericBusinessBLL = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
                AllocationDAL = null;
            }
        }

        /// <summary>
        /// Description: This function is used to Get the list of ProcessGroup
        /// </summary>		
        /// <param name="CriteriaDTO"> CriteriaDTO </param>	
        /// <param name="LoginDTO"> LoginDTO </param>		
        public string GetSelectListProcessGroup(CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IProcessGroupDAL ProcessGroupDAL = new ProcessGroupDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Criteria are passed through unchanged and the resulting picklist is returned as
                // a JSON array; no transaction is opened, so the catch has nothing to roll back.
                List<ProcessGroupPicklistDTO> ProcessGroupPicklistDTO = ProcessGroupDAL.GetSelectListProcessGroup(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<ProcessGroupPicklistDTO>>(ProcessGroupPicklistDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally

            {
                ProcessGroupDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Description: This function is used to GetProcessGroupFromIndent
        /// </summary>		
        /// <param name="ProcessGroupId"> ProcessGroupId </param>	
        /// <param name="LoginDTO"> LoginDTO </param>		
        public string GetProcessGroupFromIndent(int ProcessGroupId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            IProcessGroupDAL ProcessGroupDAL = new ProcessGroupDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // Returns the group's rows as prepared by GetProcessGroupFromIndent in
                // ProcessGroupDAL, serialized to a JSON array with no further filtering here.
                List<ProcessGroupDetailDTO> ProcessGroupDetailDTO = ProcessGroupDAL.GetProcessGroupFromIndent(ProcessGroupId, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<ProcessGroupDetailDTO>>(ProcessGroupDetailDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally

            {
                ProcessGroupDAL = null;
                CommonFunctionFrameDAL = null;

            }

        }

        /// <summary>
        /// Description: This function is used to GetIndentGroupForProcessGroup
        /// </summary>		
        /// <param name="ProcessGroupId"> ProcessGroupId </param>	
        /// <param name="LoginDTO"> LoginDTO </param>		
        public string GetIndentGroupForProcessGroup(int ProcessGroupId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            IProcessGroupDAL ProcessGroupDAL = new ProcessGroupDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // Same pattern as the method above, calling GetIndentGroupForProcessGroup in the
                // DAL for the given group id.
                List<ProcessGroupDetailDTO> ProcessGroupDetailDTO = ProcessGroupDAL.GetIndentGroupForProcessGroup(ProcessGroupId, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<ProcessGroupDetailDTO>>(ProcessGroupDetailDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally

            {
                ProcessGroupDAL = null;
                CommonFunctionFrameDAL = null;

            }

        }

        /// <summary>
        /// Description: This function is used to GetProcessGroupForWorkPlan
        /// </summary>		
        /// <param name="ProcessGroupId"> ProcessGroupId </param>	
        /// <param name="LoginDTO"> LoginDTO </param>		
        public string GetProcessGroupForWorkPlan(int ProcessGroupId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            IProcessGroupDAL ProcessGroupDAL = new ProcessGroupDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // Same pattern again, calling GetProcessGroupForWorkPlan in the DAL; the list is
                // returned to the caller as JSON.
                List<ProcessGroupDetailDTO> ProcessGroupDetailDTO = ProcessGroupDAL.GetProcessGroupForWorkPlan(ProcessGroupId, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<ProcessGroupDetailDTO>>(ProcessGroupDetailDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally

            {
                ProcessGroupDAL = null;
                CommonFunctionFrameDAL = null;

            }

        }

    }
}
