/*
 * Wraps an ItemPartyBLL behind IItemPartyBLL and reuses instances through one static queue shared
 * by all wrappers. The constructor asks ObjectInstance.GetInstance for an instance from the queue
 * under a lock, and creates a new one if none comes back. Every service method forwards its
 * arguments unchanged to that instance and returns its result. Dispose hands the instance back to
 * the queue, so each wrapper should be disposed after use, for example in a using block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using Newtonsoft.Json.Linq;
using Evrenia.FrameworkDAL.CustomCode.Pooling;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemParty;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;


namespace Evrenia.MMBLL.ItemParty
{
    public class PooledItemPartyBLL : IDisposable, IItemPartyBLL
    {
         #region GanaralBehavios

        
          /// <summary>
          /// Serves both as the queue's initial capacity and as the size above which Dispose trims
          /// instead of returning an instance.
          /// </summary>
          static int _PoolMaxSize = 2;
          /// <summary>
          /// Static, so every wrapper instance in the process shares this one queue; Queue is not
          /// synchronized, so construction and disposal lock on it.
          /// </summary>
          static readonly Queue PoolItemPartyBLL = new Queue(_PoolMaxSize);

        /// <summary>
        /// Constructor
        /// </summary>
        public PooledItemPartyBLL()
        {
            // The helper itself is created outside the lock; only the read from the shared queue
            // is locked.
            ObjectInstance  <ItemPartyBLL> ObjectInstance = new ObjectInstance<ItemPartyBLL>();
            lock (PoolItemPartyBLL)
                this.ItemPartyBLL = ObjectInstance.GetInstance(PoolItemPartyBLL);

            // When the pool gives nothing, a fresh instance is made; it goes to the pool only
            // when this wrapper is disposed.
            if (this.ItemPartyBLL == null)
            {
                // A fresh instance enters the pool only when this wrapper is disposed.
                this.ItemPartyBLL = new ItemPartyBLL();
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // The same lock as the constructor guards the queue. If Count is already above 2, this
            // wrapper's instance is not returned; entries are dequeued instead.
            lock (PoolItemPartyBLL)
            {
            if (PoolItemPartyBLL.Count > _PoolMaxSize)
            {
                // k rises while Count falls, so not all of the excess goes in one call. With Count
                // 3 one entry is removed, leaving 2. With Count 5 two are removed, leaving 3.
                for (int k = _PoolMaxSize; k < PoolItemPartyBLL.Count; k++)
                {
                  PoolItemPartyBLL.Dequeue();
                }
            }
            else

                PoolItemPartyBLL.Enqueue(this.ItemPartyBLL);
            }
        }
        #endregion GanaralBehavios
        #region Service_Function
        /// <summary>
        /// Set once in the constructor; every method below delegates to it.
        /// </summary>
        ItemPartyBLL ItemPartyBLL;
        /// <summary>
        /// SameTransaction is passed through unchanged and is null when the caller leaves it out.
        /// </summary>
        public int SaveItemParty(ItemPartyDTO ItemPartyDTO,LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            return ItemPartyBLL.SaveItemParty(ItemPartyDTO,LoginDTO,SameTransaction);
        }

        public string GetSelectListItemParty(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            return ItemPartyBLL.GetSelectListItemParty(CriteriaDTO,LoginDTO);
        }
        
        public string GetItemParty(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            return ItemPartyBLL.GetItemParty(CriteriaDTO,LoginDTO);
        }

        /// <summary>
        /// Paging arguments and the Count flag are passed through unchanged.
        /// </summary>
        public string GetItemPartyRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count =false)
        {
            return ItemPartyBLL.GetItemPartyRegister(FirstNumber, MaxResult , CriteriaDTO,LoginDTO , Count);
        }

        public string GetItemPartyDetails(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            return ItemPartyBLL.GetItemPartyDetails(CriteriaDTO,LoginDTO);
        }

        /// <summary>
        /// Same pass-through as SaveItemParty, with SameTransaction forwarded as given.
        /// </summary>
        public int SaveItemPartyFromMMHead(ItemPartyDTO ItemPartyDTO,LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            return ItemPartyBLL.SaveItemPartyFromMMHead(ItemPartyDTO,LoginDTO,SameTransaction);
        }

        public string GetPriceRevisionList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count =false)
        {
            return ItemPartyBLL.GetPriceRevisionList(FirstNumber, MaxResult , CriteriaDTO,LoginDTO , Count);
        }

        public string GetMasterListLeadTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count =false)
        {
            return ItemPartyBLL.GetMasterListLeadTime(FirstNumber, MaxResult , CriteriaDTO,LoginDTO , Count);
        }
        public string GetPriceEntryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count =false)
        {
            return ItemPartyBLL.GetPriceEntryRegister(FirstNumber, MaxResult, CriteriaDTO,LoginDTO , Count);
        }

        public string GetSelectListItemPartyDetails(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            return ItemPartyBLL.GetSelectListItemPartyDetails(CriteriaDTO,LoginDTO);
        }

         public string GetDiscountPriceReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO, bool Count = false)
        {
            return ItemPartyBLL.GetDiscountPriceReport(FirstNumber, MaxResult , CriteriaDTO,LoginDTO , Count);
        }
        public string GetItemPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return ItemPartyBLL.GetItemPriceListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetPurchasePriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return ItemPartyBLL.GetPurchasePriceListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetHALInventorySavingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return ItemPartyBLL.GetHALInventorySavingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }


        /// <summary>
        /// This Method Use For delete Row ItemParty Detail
        /// </summary>
        /// <param name="ItemPartyDetailId"></param>
        /// <param name="ItemPartyId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool DeleteItemPartyDetail(int ItemPartyDetailId, int ItemPartyId, LoginDTO LoginDTO)
        {
            // Forwards the detail Id, the parent ItemParty Id and the login, and returns whatever
            // bool the wrapped instance reports.
            return ItemPartyBLL.DeleteItemPartyDetail(ItemPartyDetailId, ItemPartyId, LoginDTO);
        }
        #endregion  Service_Function
    }
}
