/*
 * Lends each wrapper a routing business-logic instance, taken from a static queue shared by all
 * wrappers or newly created, and forwards every routing call to it unchanged. Construction takes
 * the instance, the routing methods use it, and Dispose returns it to the queue. Taking and
 * returning both lock the queue's SyncRoot, so threads share the queue without interleaving.
 */
using System;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.Pooling;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Routing;

namespace Evrenia.MMBLL.Routing
{
    public class PooledRoutingBLL : IDisposable, IRoutingBLL
    {




        /// <summary>
        /// Set once in the constructor and never null after it; every routing method forwards to
        /// it.
        /// </summary>
        private RoutingBLL RoutingBLL;


        /// <summary>
        /// Static, so a single limit covers the queue shared by all wrappers; only Dispose checks
        /// it.
        /// </summary>
        private static int _PoolMaxSize = 2;

        /// <summary>
        /// The constructor argument is only the initial capacity; the queue can still grow past it.
        /// </summary>
        private static readonly Queue PoolRoutingBLL = new Queue(_PoolMaxSize);


        #region Constructor

        public PooledRoutingBLL()
        {
            ObjectInstance<RoutingBLL> objectInstance = new ObjectInstance<RoutingBLL>();
            // Same lock as Dispose, so a return cannot interleave with this take.
            lock (PoolRoutingBLL.SyncRoot)
                RoutingBLL = objectInstance.GetInstance(PoolRoutingBLL);
            // A null result means the queue gave no instance, so a new one is created; it goes to
            // the queue only when this wrapper is disposed.
            if (RoutingBLL == null)
            {
                RoutingBLL = new RoutingBLL();
            }
        }


        public void Dispose()
        {
            lock (PoolRoutingBLL.SyncRoot)
            {
            // The limit is 2, and a count of 2 still enqueues, so the queue can hold 3; above
            // that, this wrapper's instance is not returned.
            if (PoolRoutingBLL.Count > _PoolMaxSize)
            {
                // Count shrinks as i grows: from 5, i=2 dequeues to 4, i=3 dequeues to 3, then the
                // loop stops.
                for (int i = _PoolMaxSize; i < PoolRoutingBLL.Count; i++)
                    PoolRoutingBLL.Dequeue();
            }
            else
                PoolRoutingBLL.Enqueue(RoutingBLL);
            }

        }
        #endregion Constructor

        /// <summary>
        /// Each method below returns the inner instance's result as is.
        /// </summary>
        public string GetSelectListRouting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return RoutingBLL.GetSelectListRouting(CriteriaDTO, LoginDTO);
        }


        public int RoutingSave(RoutingDTO RoutingDTO, LoginDTO LoginDTO)
        {
            return RoutingBLL.RoutingSave(RoutingDTO, LoginDTO);
        }


        public bool DeleteRoutingProcess(int RoutingVesrionDetailId, LoginDTO LoginDTO)
        {
            return RoutingBLL.DeleteRoutingProcess(RoutingVesrionDetailId, LoginDTO);
        }


        public string RoutingVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return RoutingBLL.RoutingVersionPicklist(CriteriaDTO, LoginDTO);
        }


        public string RoutingVersionDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return RoutingBLL.RoutingVersionDetailPicklist(CriteriaDTO, LoginDTO);
        }


        public string GetRoutingVersionOperationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return RoutingBLL.GetRoutingVersionOperationReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }


        public string GetRoutingVersionDetail(int RoutingVersionId, LoginDTO LoginDTO)
        {
            return RoutingBLL.GetRoutingVersionDetail(RoutingVersionId, LoginDTO);
        }


        public string GetRouting(int RoutingId, LoginDTO LoginDTO)
        {
            return RoutingBLL.GetRouting(RoutingId,LoginDTO);
        }


        public string OpenWorkOrderBasedonItemandRoutingDate(int ItemId, Int64 FromDate, LoginDTO LoginDTO)
        {
            return RoutingBLL.OpenWorkOrderBasedonItemandRoutingDate(ItemId, FromDate, LoginDTO);
        }


     
    }
}
