/*
 * Wraps one IndentBLL instance and recycles instances through a static queue that all wrappers in
 * the AppDomain share. The constructor passes that queue to ObjectInstance<IndentBLL>.GetInstance
 * under a lock, and creates a new IndentBLL if it gets null back. Dispose takes the same lock and
 * either appends the instance to the end of the queue or removes entries from the front, depending
 * on the queue's size. Every other public method passes its arguments unchanged to the wrapped
 * instance and returns its result. Callers construct a wrapper, make their calls, then dispose it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.Pooling;
namespace Evrenia.MMBLL.Indent
{
    /// <summary>
    /// The class keeps one wrapped instance of its own. Pooling state lives only in the static
    /// fields below, which every wrapper sees.
    /// </summary>
    public class PooledIndentBLL : IDisposable, IIndentBLL
    {
        #region Pooling
        /// <summary>
        /// This value sets the initial capacity given to the Queue constructor, which only presizes
        /// it because Queue grows on Enqueue. Dispose also compares Count against it. Dispose
        /// appends when Count equals this value, so with the value 2 the queue can briefly hold 3
        /// entries.
        /// </summary>
        private static int _PoolMaxSize = 2;
        /// <summary>
        /// A non-generic Queue held in a static field, so every PooledIndentBLL in the AppDomain
        /// shares it. Its members are not synchronized, so every access here locks on the queue
        /// itself.
        /// </summary>
        private static readonly Queue PoolIndentBLL = new Queue(_PoolMaxSize);
        /// <summary>
        /// This is the instance every forwarding method calls. Once the constructor returns it is
        /// non-null, whether it came from the queue or was newly created, so the methods below make
        /// no null check.
        /// </summary>
        private IndentBLL IndentBLL;

        public PooledIndentBLL()
        {
            // Only the GetInstance call that reads the shared queue runs inside the lock. It locks
            // on the same object as Dispose, so taking from and returning to the queue cannot
            // interleave across threads.
            ObjectInstance<IndentBLL> ObjectInstance = new ObjectInstance<IndentBLL>(); ;
            lock (PoolIndentBLL)
            {
                IndentBLL = ObjectInstance.GetInstance(PoolIndentBLL);
            }
            // This check runs outside the lock because the field belongs to this wrapper alone.
            if (this.IndentBLL == null)
            {
                // When nothing was handed out, a new instance is created. It is added to the
                // queue only when this wrapper is disposed.
                this.IndentBLL = new IndentBLL();
            }
        }

        /// <summary>
        /// Dispose gives the wrapped instance back under the same lock the constructor uses. Which
        /// branch runs depends only on the queue's current Count, not on where this wrapper's
        /// instance came from.
        /// </summary>
        public void Dispose()
        {
            lock (PoolIndentBLL)
            {
            // Count can exceed _PoolMaxSize because the else branch appends when Count equals the
            // limit. Example: Count 3 and limit 2 give cl = 2, and 2 < 3, so one Dequeue drops the
            // oldest entry and Count becomes 2. Then cl = 3 ends the loop. In this branch, this
            // wrapper's own instance is not added back.
            if (PoolIndentBLL.Count > _PoolMaxSize)
            {
                // The loop condition re-reads Count on every pass. Count drops by one with each
                // Dequeue while cl rises by one.
                for (int cl = _PoolMaxSize; cl < PoolIndentBLL.Count; cl++)
                {
                    PoolIndentBLL.Dequeue();
                }
            }
            else
            {
                // At or under the limit, the instance goes back to the end of the queue.
                PoolIndentBLL.Enqueue(this.IndentBLL);
            }
            }
        }
        #endregion
        /// <summary>
        /// All four arguments go straight through, including GenericDal, whose null default is
        /// forwarded as null rather than replaced here. The result is whatever IndentBLL.Save
        /// returns. This method and all the ones after it take no lock, because the lock in this
        /// class guards only the queue.
        /// </summary>
        public int Save(IndentDTO IndentDTO, LoginDTO LoginDTO, byte Froms, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            return IndentBLL.Save(IndentDTO, LoginDTO, Froms, GenericDal);
        }

        public bool Delete(int IndentId, LoginDTO LoginDTO)
        {
            return IndentBLL.Delete(IndentId, LoginDTO);
        }

        /// <summary>
        /// FirstNumber, MaxResult and IsCount are not checked or adjusted here. Their ranges and
        /// meaning are left to IndentBLL.
        /// </summary>
        public string GetSelectListIndent(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            return IndentBLL.GetSelectListIndent(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, IsCount);
        }
        public string GetTotalProcured(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetTotalProcured(CriteriaDTO, LoginDTO);
        }
        public string GetSelectListForFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetSelectListForFabric(CriteriaDTO, LoginDTO);
        }

        public string GetIndentForProcessGroup(LoginDTO LoginDTO)
        {
            return IndentBLL.GetIndentForProcessGroup(LoginDTO);
        }

        public string GetSelectListForProcurement(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetSelectListForProcurement(CriteriaDTO, LoginDTO);
        }

        public string GetProcessGroupForDyeIndent(int ProcessGroupId, LoginDTO LoginDTO)
        {
            return IndentBLL.GetProcessGroupForDyeIndent(ProcessGroupId, LoginDTO);
        }

        public string GetIndentInHouseForProcessGroup(LoginDTO LoginDTO)
        {
            return IndentBLL.GetIndentInHouseForProcessGroup(LoginDTO);
        }

        public string GetProcurementForWorkPlan(int IndentId, LoginDTO LoginDTO)
        {
            return IndentBLL.GetProcurementForWorkPlan(IndentId, LoginDTO);
        }
        /// <summary>
        /// An IndentId that matches nothing is not detected here. What comes back is whatever
        /// IndentBLL.Get returns for it.
        /// </summary>
        public string Get(int IndentId, LoginDTO LoginDTO)
        {
            return IndentBLL.Get(IndentId, LoginDTO);
        }

        public string GetProductionPlanIndentAndIndentGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetProductionPlanIndentAndIndentGroupSelectList(CriteriaDTO, LoginDTO);
        }

        public string GetIndentDetailFromMaterialForProductionPlanSKUWise(int IndentId, LoginDTO LoginDTO)
        {
            return IndentBLL.GetIndentDetailFromMaterialForProductionPlanSKUWise(IndentId, LoginDTO);
        }
        /// <summary>
        /// Most methods here return a string, but this one and GetDyerIndentReport return a list of
        /// IndentReportDTO. The list is the same reference IndentBLL returns.
        /// </summary>
        public List<IndentReportDTO> GetIndentReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetIndentReport(CriteriaDTO, LoginDTO);
        }
        public List<IndentReportDTO> GetDyerIndentReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetDyerIndentReport(CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// The list reference is forwarded as is, so a null or empty list reaches IndentBLL without
        /// any check here.
        /// </summary>
        public bool SaveIndentResource(List<IndentResourceDTO> IndentResourceDTOs, LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            return IndentBLL.SaveIndentResource(IndentResourceDTOs, LoginDTO, GenericDal);
        }

        public string GetIndentResource(int IndentDetailId, LoginDTO LoginDTO)
        {
            return IndentBLL.GetIndentResource(IndentDetailId, LoginDTO);
        }

        public bool DeleteIndentResource(int IndentResourceId, LoginDTO LoginDTO)
        {
            return IndentBLL.DeleteIndentResource(IndentResourceId, LoginDTO);
        }
        public bool DeleteIndentMaterial(int IndentMaterialId, LoginDTO LoginDTO)
        {
            return IndentBLL.DeleteIndentMaterial(IndentMaterialId, LoginDTO);
        }

        public bool DeleteIndentResourceDetails(int IndentDetailId, LoginDTO LoginDTO)
        {
            return IndentBLL.DeleteIndentResourceDetails(IndentDetailId, LoginDTO);
        }

        /// <summary>
        /// The defaults declared here, GenericDal = null and IsBulk = false, decide what IndentBLL
        /// receives. Explicit values are always passed on, so a caller that omits them gets these
        /// defaults whatever IndentBLL's own signature declares.
        /// </summary>
        public string SaveWorkOrder(List<IndentDTO> IndentDTOs, LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null, bool IsBulk = false)
        {
            return IndentBLL.SaveWorkOrder(IndentDTOs, LoginDTO, GenericDal, IsBulk);
        }

        /// <summary>
        /// The SplitIndentDTO is passed by reference. Any change IndentBLL makes to it is visible
        /// to the caller after return.
        /// </summary>
        public string SplitWorkOrder(SplitIndentDTO SplitIndentDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.SplitWorkOrder(SplitIndentDTO, LoginDTO);
        }

        public string GetRoutingIndent(int RoutingId, LoginDTO LoginDTO)
        {
            return IndentBLL.GetRoutingIndent(RoutingId, LoginDTO);
        }
        public string GeneratedWorkOrder(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GeneratedWorkOrder(CriteriaDTO, LoginDTO);
        }
        public string GetIndentResourceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetIndentResourceDetails(CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Type is forwarded ahead of the paging values without validation. An unexpected Type
        /// reaches IndentBLL unchanged.
        /// </summary>
        public string WorkOrderShortage(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.WorkOrderShortage(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string ResourceActivity(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.ResourceActivity(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetResourceForMachineWisePlan(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetResourceForMachineWisePlan(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetResourceForResourceIdleTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetResourceForResourceIdleTime(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// This method's Count flag has the same role as IsCount above. It defaults to false and
        /// goes through as the last argument; the same holds for the other report methods that take
        /// Count.
        /// </summary>
        public string MultiProcessReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.MultiProcessReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        public string MultiProcessPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.MultiProcessPicklist(CriteriaDTO, LoginDTO);
        }
/// <summary>
/// The amendment is passed as a single IndentDTO. SaveMultipleAmendmentIndent further down takes a
/// list instead.
/// </summary>
public string AmendmentWorkOrderSave(IndentDTO IndentDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.AmendmentWorkOrderSave(IndentDTO, LoginDTO);
        }

        public string AmendmentSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.AmendmentSelectList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// WorkOrderId is passed to IndentBLL in the same position as the IndentId parameters
        /// elsewhere. No conversion or lookup happens here.
        /// </summary>
        public string WorkOrderSettlement(int WorkOrderId, LoginDTO LoginDTO)
        {
            return IndentBLL.WorkOrderSettlement(WorkOrderId, LoginDTO);
        }
        public string ShortCloseWorkOrder(int WorkOrderId, LoginDTO LoginDTO)
        {
            return IndentBLL.ShortCloseWorkOrder(WorkOrderId, LoginDTO);
        }
        public string GetWorkOrderShortageNewReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.GetWorkOrderShortageNewReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        public string GetIndentBasedShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.GetIndentBasedShortage(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        public string GetProjectWiseShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.GetProjectWiseShortage(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetAutoRoutingDateTime(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetAutoRoutingDateTime(CriteriaDTO, LoginDTO);
        }
        public string WorkCenterWiseLoad(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.WorkCenterWiseLoad(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>
        /// This returns a bool, unlike the string methods around it. A false result is passed back
        /// as is, with nothing thrown or logged here.
        /// </summary>
        public bool CloseWorkOrder(int IndentId, LoginDTO LoginDTO)
        {
            return IndentBLL.CloseWorkOrder(IndentId, LoginDTO);
        }


        public string SettingLimitForWorkorderGeneration(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.SettingLimitForWorkorderGeneration(CriteriaDTO, LoginDTO);
        }


        public string MultiProcessNewPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.MultiProcessNewPicklist(CriteriaDTO, LoginDTO);
        }


        public string CalculatePrevProcessTime(int IndentId, LoginDTO LoginDTO)
        {
            return IndentBLL.CalculatePrevProcessTime(IndentId, LoginDTO);
        }


        /// <summary>
        /// As in WorkOrderShortage, Type leads the argument list and is not checked here.
        /// </summary>
        public string WorkOrderAmendementLoad(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.WorkOrderAmendementLoad(Type, CriteriaDTO, LoginDTO);
        }
        public string WorkOrderAmendementHeaderLoad(int IndentId, LoginDTO LoginDTO)
        {
            return IndentBLL.WorkOrderAmendementHeaderLoad(IndentId, LoginDTO);
        }
        /// <summary>
        /// The list reference and LoginDTO are forwarded without copying. Unlike SaveWorkOrder, no
        /// GenericDal parameter is offered, so IndentBLL's own handling applies.
        /// </summary>
        public string SaveMultipleAmendmentIndent(List<IndentDTO> IndentDTOs, LoginDTO LoginDTO)
        {
            return IndentBLL.SaveMultipleAmendmentIndent(IndentDTOs, LoginDTO);
        }

        public string GetWorkOrderGenerationSOPrintReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.GetWorkOrderGenerationSOPrintReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetPlanSheet(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetPlanSheet(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        public string GetPlanSheetView(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetPlanSheetView(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Each IndentPlanSheetUpdateDTO in the list reaches IndentBLL unchanged. No filtering or
        /// de-duplication happens here.
        /// </summary>
        public string UpdatePlanSheetMMOrIndent(List<IndentPlanSheetUpdateDTO> IndentPlanSheetUpdateDTOs, LoginDTO LoginDTO)
        {
            return IndentBLL.UpdatePlanSheetMMOrIndent(IndentPlanSheetUpdateDTOs, LoginDTO);
        }
        public string GetWorkOrderNoForMM(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetWorkOrderNoForMM(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetWorkorderLoadForMMCopy(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetWorkorderLoadForMMCopy(CriteriaDTO, LoginDTO);
        }
        public string GetPostedIndentDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.GetPostedIndentDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetResourceScheduleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.GetResourceScheduleReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        public string GetCombindIndentWiseWOWithSCDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.GetCombindIndentWiseWOWithSCDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }


        /// <summary>
        /// Type comes first, then the paging values and Count, in the same order IndentBLL's method
        /// takes them.
        /// </summary>
        public string GetCombineIndentWiseReportDashBoard(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return IndentBLL.GetCombineIndentWiseReportDashBoard(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }



        public string GetSelectListIndentReferenceNumber(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetSelectListIndentReferenceNumber(CriteriaDTO, LoginDTO);
        }

        public string GetWorkOrderGrouping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return IndentBLL.GetWorkOrderGrouping(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Like every method above, this one relies on the instance set in the constructor and adds
        /// nothing to the result.
        /// </summary>
        public string InsertNestingAndDetailFromDumpNesting(int IndentId, LoginDTO LoginDTO)
        {
            return IndentBLL.InsertNestingAndDetailFromDumpNesting(IndentId, LoginDTO);
        }

    }
}
