/*
 * Wraps an AllocationBLL drawn from a process-wide pool behind the IAllocationBLL interface. The
 * constructor takes an instance from the static queue while holding its SyncRoot lock, or makes a
 * new one when none comes back. Every interface method then forwards to that one instance. Dispose
 * returns the instance to the queue, or trims the queue when it has grown past _PoolMaxSize. A
 * wrapper should therefore be disposed once its calls are done and not used afterwards, because a
 * later wrapper can be given the same instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.Pooling;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.CustomCode;
using System.Data.SqlClient;
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.Allocation;

using TalraVia.DTO.MMHead;
using TalraVia.DTO.Allocation;

namespace Evrenia.MMBLL.Allocation
{
    public class PooledAllocationBLL : IDisposable, IAllocationBLL
    {



        /// <summary>
        /// This limit is used only when Dispose trims the queue.
        /// </summary>
        private static int _PoolMaxSize = 2;

        /// <summary>
        /// This is the instance every forwarding method uses. It is set in the constructor and
        /// never replaced, so all calls on one wrapper reach the same AllocationBLL.
        /// </summary>
        private AllocationBLL AllocationBLL;

        /// <summary>
        /// The queue is static, so every wrapper in the process shares it. Queue is not
        /// synchronized, so construction and disposal take a lock on its SyncRoot before touching
        /// it.
        /// </summary>
        private static readonly Queue PoolAllocationBLL = new Queue(_PoolMaxSize);

        /// <summary>
        /// The draw from the queue and the null check run inside one lock, so no other construction
        /// or disposal changes the queue between them.
        /// </summary>
        public PooledAllocationBLL()
        {
            ISocketPool<AllocationBLL> IObjectInstance = new ObjectInstance<AllocationBLL>();
            // GetInstance draws from the shared queue. When it returns null, a new instance is
            // made; it goes to the queue only when this wrapper is disposed.
            lock (PoolAllocationBLL.SyncRoot)
            {
                AllocationBLL = IObjectInstance.GetInstance(PoolAllocationBLL);

                if (AllocationBLL == null)
                {
                    AllocationBLL = new AllocationBLL();
                }
            }
        }
        /// <summary>
        /// Dispose does not clear the AllocationBLL field. The wrapper can therefore still reach
        /// the instance after it has been queued and possibly given to another wrapper.
        /// </summary>
        public void Dispose()
        {
            lock (PoolAllocationBLL.SyncRoot)
            {
                // Worked case with the limit of 2: at Count 3 the loop dequeues once, leaving 2,
                // and this wrapper's instance is not enqueued. At Count 0, 1 or 2 the instance is
                // enqueued, so the queue can reach 3, and the next Dispose trims it back.
                if (PoolAllocationBLL.Count > _PoolMaxSize)
                {
                    // LoopIndex counts down from Count to one above the limit, so Dequeue runs
                    // Count minus _PoolMaxSize times. Queue is first-in first-out, so the oldest
                    // entries are removed first.
                    for (int LoopIndex = PoolAllocationBLL.Count; LoopIndex > _PoolMaxSize; LoopIndex--)
                    {
                        PoolAllocationBLL.Dequeue();
                    }
                }
                else
                {
                    // Only this branch returns the instance to the pool, where GetInstance can
                    // hand it to a later constructor.
                    PoolAllocationBLL.Enqueue(AllocationBLL);
                }
            }
        }
        /// <summary>
        /// Each member below forwards its arguments to the pooled AllocationBLL and returns its
        /// result unchanged. Optional parameters are passed explicitly, so omitted arguments reach
        /// AllocationBLL as the defaults declared here.
        /// </summary>
        public bool AllocationSave(List<AllocationDTO> AllocationDTOs, LoginDTO LoginDTO, int AllocTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null, int Type = 0)
        {
            return this.AllocationBLL.AllocationSave(AllocationDTOs, LoginDTO, AllocTag, GenericDal, Type);
        }

        public string GetPending(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetPending(CriteriaDTO, LoginDTO);
        }

        public string GetPendingSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetPendingSelectList(CriteriaDTO, LoginDTO);
        }

        public string GetAllocationList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetAllocationList(CriteriaDTO, LoginDTO);
        }

        public string GetMMHeadBasedonCombineIndentId(int CombineIndentId, int StoreId, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetMMHeadBasedonCombineIndentId(CombineIndentId, StoreId, LoginDTO);
        }

        public string GetMMHeadBasedonFromAndToIndentId(int CombineIndentId, int FromIndentId, int ToIndentId, int StoreId, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetMMHeadBasedonFromAndToIndentId(CombineIndentId, FromIndentId, ToIndentId, StoreId, LoginDTO);
        }

        public string MMHeadObjectConversion(int Id, string EntityCode, int StoreId, LoginDTO LoginDTO, int itemid = 0, bool ISValidationCheck = true)
        {
            return this.AllocationBLL.MMHeadObjectConversion(Id, EntityCode, StoreId, LoginDTO, itemid, ISValidationCheck);
        }

        public string MMHeadObjectConversionWithSourceBizType(int SourceBiztransactionTypeId, int Id, string EntityCode, int StoreId, LoginDTO LoginDTO, int itemid = 0, bool ISValidationCheck = true)
        {
            return this.AllocationBLL.MMHeadObjectConversionWithSourceBizType(SourceBiztransactionTypeId, Id, EntityCode, StoreId, LoginDTO, itemid, ISValidationCheck);
        }

        public string GetPendingNewSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetPendingNewSelectList(CriteriaDTO, LoginDTO);
        }
        public string GetPendingNewListForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetPendingNewListForProductionPlan(CriteriaDTO, LoginDTO);
        }

        public string GetPendingForContract(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetPendingForContract(CriteriaDTO, LoginDTO);
        }

        public string GetSupplementaryInvoicePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.GetSupplementaryInvoicePicklist(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Paging arguments pass through unchanged; whether they take effect depends on the login's
        /// database type inside AllocationBLL.
        /// </summary>
        public string LoadFromAllocationPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.AllocationBLL.LoadFromAllocationPicklist(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

    }
}
