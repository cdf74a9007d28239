/*
 * Reads and writes work plans, each a header whose detail rows each hold allocation rows. The pick
 * list loads the id and number of matching plans through the non-lazy generic layer and returns
 * JSON. Saving reserves one block of auto numbers for the whole tree and stamps ids, parent keys
 * and audit fields. It then converts the DTOs and either inserts a new plan or runs a delete query
 * and re-saves an existing one. All of this happens in one lazy-loading session that is committed
 * at the end or rolled back on error.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.WorkPlan;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.CustomCode.WorkPlan;
using Evrenia.FrameworkDAL.CustomCode;

namespace Evrenia.MMBLL.WorkPlan
{
    public class WorkPlanBLL : IWorkPlanBLL
    {
        public string GetSelectListWorkPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            IEnumerable<WorkPlanPicklistDTO> WorkPlanPicklistDTO = null;

            try
            {
                List<TalraVia.Poco.WorkPlan> WorkPlanArray = new List<TalraVia.Poco.WorkPlan>();

                // Unlike the save path, no commit is called here.
                WorkPlanArray = GenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.WorkPlan>("Id,WorkPlanNumber", -1, -1, LoginDTO, CriteriaDTO);

                WorkPlanPicklistDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<WorkPlanPicklistDTO>(WorkPlanArray);
                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<WorkPlanPicklistDTO>>(WorkPlanPicklistDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericFrameDAL = null;
                WorkPlanPicklistDTO = null;
            }
        }
        public int WorkPlanSave(WorkPlanDTO WorkPlanDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GLLFDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAuthenticationDAL AuthenticationDAL = new AuthenticationDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL VnoGenerationDLL = new VnoGenerationDLL();
            try
            {
                // get type count
                int TypeCount = 1;
                {
                    // Every read, number request, delete and save below uses this one session, so
                    // they commit or roll back together.
                    GLLFDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // To Get Count of For Auto Number //
                    TalraVia.Poco.WorkPlan WorkPlan = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.WorkPlan>(WorkPlanDTO);
                    // The header's detail list starts empty so it holds only the detail objects
                    // built and linked in the loop below.
                    WorkPlan.WorkPlanDetailArray = new List<WorkPlanDetail>();
                    // The incoming id is kept before it can be overwritten, because it alone
                    // decides below between the insert path (0) and the replace path.
                    int iid = WorkPlan.Id;

                    // One number is counted for the header plus one per detail and one per
                    // allocation; two details holding three and one allocations give 1 + 2 + 4 =
                    // 7.
                    for (int i = 0; i < WorkPlanDTO.WorkPlanDetailArray.Count; i++)
                    {
                        TypeCount = TypeCount + 1;
                        for (int j = 0; j < WorkPlanDTO.WorkPlanDetailArray[i].WorkPlanAllocationArray.Count; j++)
                        {
                            TypeCount = TypeCount + 1;
                        }
                    }
                    AutoNumberDTO autoNumberDTO = GLLFDAL.GetNumber(TypeCount, "WorkPlan", LoginDTO);
                    // Only a new plan takes the first reserved number; an existing plan keeps its
                    // id, and that first number goes unused.
                    if (WorkPlan.Id == 0)
                    {
                        WorkPlan.Id = autoNumberDTO.StartNumber;
                    }
                    DateTime date = DateTime.UtcNow;
                    int userId = AuthenticationDAL.GetUserId(LoginDTO, LoginDTO.UserCode);
                    WorkPlan.CreatedById = userId;
                    WorkPlan.CreatedOn = date;
                    WorkPlan.ModifiedById = userId;
                    WorkPlan.ModifiedOn = date;

                    int prevDetailId = 0;
                    int prevAllocationId = 0;

                    for (int i = 0; i < WorkPlanDTO.WorkPlanDetailArray.Count; i++)
                    {
                        WorkPlanDTO.WorkPlanDetailArray[i].WorkPlanId = WorkPlan.Id;
                        // Ids run on consecutively from the block start S, with prevDetailId
                        // counting the numbers used past S. In the example, detail one gets S+1
                        // and its allocations S+2 to S+4, and detail two gets S+5 and its
                        // allocation S+6, using all seven reserved numbers.
                        WorkPlanDTO.WorkPlanDetailArray[i].WorkPlanDetailId = autoNumberDTO.StartNumber + prevDetailId + 1;

                        WorkPlanDetail WorkPlanDetail = CommonFunctionFrameDAL.GenericConversionDToToPoco<WorkPlanDetail>(WorkPlanDTO.WorkPlanDetailArray[i]);
                        prevDetailId++;
                        prevAllocationId = 0;
                        IList<WorkPlanAllocation> allocList = new List<WorkPlanAllocation>();
                        for (int j = 0; j < WorkPlanDTO.WorkPlanDetailArray[i].WorkPlanAllocationArray.Count; j++)
                        {
                            WorkPlanDTO.WorkPlanDetailArray[i].WorkPlanAllocationArray[j].WorkPlanAllocationId = autoNumberDTO.StartNumber + prevDetailId + j + 1;
                            WorkPlanDTO.WorkPlanDetailArray[i].WorkPlanAllocationArray[j].WorkPlanDetailId = WorkPlanDTO.WorkPlanDetailArray[i].WorkPlanDetailId;

                            WorkPlanAllocation WorkPlanAllocation = CommonFunctionFrameDAL.GenericConversionDToToPoco<WorkPlanAllocation>(WorkPlanDTO.WorkPlanDetailArray[i].WorkPlanAllocationArray[j]);
                            // Each allocation also points back to its detail object, linking child
                            // to parent in the saved graph.
                            WorkPlanAllocation.WorkPlanDetail = WorkPlanDetail;
                            allocList.Add(WorkPlanAllocation);
                            prevAllocationId = j + 1;
                        }
                        // Moving past this detail's allocations lets the next detail's id follow
                        // without a gap.
                        prevDetailId = prevDetailId + prevAllocationId;
                        WorkPlanDetail.WorkPlanAllocationArray = allocList;
                        WorkPlan.WorkPlanDetailArray.Add(WorkPlanDetail);
                    }
                    // The log entry carries the final plan id, so it is built once the id is
                    // settled.
                    EventLogDTO eventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save WorkPlan", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999631, -1, -1, WorkPlan.Id, -1, -1, LoginDTO);
                    if (iid == 0)
                    {
                        // For a new plan, a number is generated only when its transaction type is
                        // found and has NOGenerationType 0; otherwise the converted WorkPlanNumber
                        // stays.
                        IList<BIZTransactionType> BizType = GLLFDAL.GetCondition<BIZTransactionType>("Id", WorkPlan.BizTransactionType.Id, OperationType.Equal, LoginDTO);
                        if (BizType.Count > 0)
                        {
                            if (BizType[0].NOGenerationType == 0)
                            {
                                WorkPlan.WorkPlanNumber = VnoGenerationDLL.GetNextVno(WorkPlan.BizTransactionType.Id, WorkPlan.WorkPlanDate, LoginDTO);
                            }
                        }
                        GLLFDAL.Save(WorkPlan, LoginDTO, eventLogDTO);
                    }
                    else
                    {
                        WorkPlanDAL WorkPlanDAL = new WorkPlanDAL();

                        // An existing plan is replaced: the query built for its id runs first,
                        // then the whole header, detail and allocation graph is saved or updated
                        // with the newly numbered children.
                        string query = WorkPlanDAL.DeleteWorkPlan(WorkPlan.Id);
                        GLLFDAL.ExceuteUpdateQuery(query, LoginDTO);

                        GLLFDAL.SaveOrUpdateGeneric(WorkPlan, LoginDTO);
                    }

                    GLLFDAL.Commit();

                    return WorkPlan.Id;
                }

               
            }
            catch (Exception ex)
            {
                // GLLFDAL stays null if creating the session failed, so the rollback is skipped in
                // that case.
                if (GLLFDAL != null)
                    GLLFDAL.Rollback();
                throw ex;
            }
            finally
            {

                GLLFDAL = null;
                CommonFunctionFrameDAL = null;
                AuthenticationDAL = null;
                FillFrameDLLEventLogDTO = null;
                VnoGenerationDLL = null;
            }
        }
    }
}
