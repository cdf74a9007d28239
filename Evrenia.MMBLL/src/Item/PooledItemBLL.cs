/*
 * Wraps an ItemBLL in a disposable object that borrows the inner instance from a process-wide
 * static queue and hands it back on Dispose, so short-lived uses can share ItemBLL objects rather
 * than always building new ones. The constructor asks ObjectInstance<ItemBLL> for an instance from
 * the queue while holding the queue's SyncRoot lock, and builds a new ItemBLL only when that
 * returns null. Dispose takes the same lock and either enqueues the instance or trims the queue.
 * Every other public member forwards its arguments unchanged to the held ItemBLL and returns its
 * result, which is how the class implements IItemBLL. The expected order is construct, call, then
 * Dispose, so a using block covers the whole borrow, use and return cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.Pooling;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.BOM;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Item;



namespace Evrenia.MMBLL.Item
{
    public class PooledItemBLL : IDisposable, IItemBLL
    {

        /// <summary>
        /// The borrowed or newly built instance this wrapper forwards to. It is set only in the
        /// constructor and never reassigned, so every call on one wrapper reaches the same ItemBLL.
        /// </summary>
        private ItemBLL ItemBLL;
        /// <summary>
        /// Read only in Dispose, as the count above which the queue is trimmed. It is not a hard
        /// cap, because Dispose can enqueue past it.
        /// </summary>
        private static int _PoolMaxSize = 2;
        /// <summary>
        /// Static, so one queue is shared by every PooledItemBLL in the process, and all access to
        /// it goes through its SyncRoot lock. The constructor argument is only an initial capacity,
        /// and the queue grows when Dispose enqueues more. Static field initializers run in text
        /// order, so _PoolMaxSize must stay declared above this line, or the capacity would be read
        /// while it is still 0.
        /// </summary>
        private static readonly Queue PoolItemBLL = new Queue(_PoolMaxSize);

        /// <summary>
        /// Only the pool lookup runs under the lock. A new ItemBLL is built after the lock is
        /// released, so constructing one does not hold up other wrappers waiting on the queue.
        /// </summary>
        public PooledItemBLL()
        {
            // The helper is local to this call, and the shared queue is handed to it explicitly as
            // the argument of GetInstance.
            ObjectInstance<ItemBLL> ObjectInstance = new ObjectInstance<ItemBLL>();
            // Dispose locks this same SyncRoot object, so the lookup cannot overlap with an
            // enqueue or a trim on another thread. System.Collections.Queue does not support mixed
            // reads and writes from several threads on its own.
            lock (PoolItemBLL.SyncRoot)
            {
                this.ItemBLL = ObjectInstance.GetInstance(PoolItemBLL);
            }
            // Null is the only case that builds a new ItemBLL. Any non-null result is used as is.
            if (this.ItemBLL == null)
            {
                this.ItemBLL = new ItemBLL();
                // The new instance is kept only in the field. It reaches the queue when Dispose
                // returns it.
            }
        }
        /// <summary>
        /// Worked trace with _PoolMaxSize of 2. With 0, 1 or 2 queued, this instance is enqueued,
        /// so the count can reach 3. A later Dispose then sees 3 &gt; 2, dequeues once to get back
        /// to 2, and does not enqueue its own ItemBLL, which is then left only in this wrapper's
        /// field.
        /// </summary>
        public void Dispose()
        {
            lock (PoolItemBLL.SyncRoot)
            {
                // Only a queue already above the threshold is trimmed. A count equal to
                // _PoolMaxSize still takes the enqueue branch.
                if (PoolItemBLL.Count > _PoolMaxSize)
                {
                    // Counts down from the current size and dequeues once per step until the size
                    // equals _PoolMaxSize. Dequeue removes from the head, so the instances queued
                    // earliest are dropped first.
                    for (int i = PoolItemBLL.Count; i > _PoolMaxSize; i--)
                    {
                        PoolItemBLL.Dequeue();
                    }
                }
                else
                {
                    // Returns this instance to the queue for reuse by a later constructor.
                    PoolItemBLL.Enqueue(this.ItemBLL);
                }
            }
        }


        /// <summary>
        /// Declares its own default of false for IsCount and always passes the flag explicitly, so
        /// any default declared on the ItemBLL method never takes effect through this wrapper. The
        /// same holds for each Count parameter further down.
        /// </summary>
        public string GetSelectListItem(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            return this.ItemBLL.GetSelectListItem(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, IsCount);
        }
        /// <summary>
        /// Takes the same arguments as GetSelectListItem; only the target ItemBLL method differs.
        /// The same is true of the two variants that follow and of GetSelectListDecompress.
        /// </summary>
        public string GetSelectListItemProtoBuf(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            return this.ItemBLL.GetSelectListItemProtoBuf(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, IsCount);
        }
        public string GetSelectListItemFastSerailization(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            return this.ItemBLL.GetSelectListItemFastSerailization(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, IsCount);
        }
        public string GetSelectListItemNew(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            return this.ItemBLL.GetSelectListItemNew(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, IsCount);
        }
        /// <summary>
        /// The one select-list variant that returns a list instead of a string. Whatever ItemBLL
        /// returns, null included, reaches the caller unchanged.
        /// </summary>
        public List<ItemPickListDTONew> GetSelectListItemObject(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            return this.ItemBLL.GetSelectListItemObject(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, IsCount);
        }
        public string GetSelectListDecompress(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            return this.ItemBLL.GetSelectListDecompress(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, IsCount);
        }

        /// <summary>
        /// Here CriteriaDTO comes before FromNumber and ToNumber, unlike the FirstNumber-first list
        /// methods. The forwarded call keeps exactly this order, so callers must follow it.
        /// </summary>
        public string GetItemStockForStore(CriteriaDTO CriteriaDTO, int FromNumber, int ToNumber, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemStockForStore(CriteriaDTO, FromNumber, ToNumber, LoginDTO);
        }
        /// <summary>
        /// Returns ItemBLL's bool directly. Pool state does not change on either result, and with
        /// no try/catch here, an exception passes out unchanged while the wrapper keeps its
        /// instance until Dispose.
        /// </summary>
        public bool DeleteItemFeatureOnItem(int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DeleteItemFeatureOnItem(ItemId, LoginDTO);
        }
        public bool DeleteItem(int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DeleteItem(ItemId, LoginDTO);
        }
        public bool DeleteItemWhereUsed(int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DeleteItemWhereUsed(ItemId, LoginDTO);
        }
        public string GetItem(int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItem(ItemId, LoginDTO);
        }
        /// <summary>
        /// SameTransaction defaults to null and is passed through as given, so whatever object the
        /// caller supplies, or null, reaches ItemBLL.Save untouched.
        /// </summary>
        public int Save(ItemDTO ItemDTO, LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            return this.ItemBLL.Save(ItemDTO, LoginDTO, SameTransaction);
        }
        public string GetItemDetailsFromTransaction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemDetailsFromTransaction(CriteriaDTO, LoginDTO);
        }
        public string GetItemSelectlistFromQuery(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemSelectlistFromQuery(CriteriaDTO, LoginDTO);
        }
        public string UpdateRouting(int RoutingId, int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.UpdateRouting(RoutingId, ItemId, LoginDTO);
        }
        /// <summary>
        /// FromNumber, ToNumber, Orderbyfield and Count are forwarded in the same positions. Count
        /// again defaults to false here, independent of ItemBLL.
        /// </summary>
        public string GetItemMasterReportDetails(int FromNumber, int ToNumber, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, string Orderbyfield, bool Count = false)
        {
            return this.ItemBLL.GetItemMasterReportDetails(FromNumber, ToNumber, CriteriaDTO, LoginDTO, Orderbyfield, Count);
        }
        public string GetNestingItemRouting(List<ListItemDTO> ListItemDTOs, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetNestingItemRouting(ListItemDTOs, LoginDTO);
        }
        /// <summary>
        /// The only forwarder returning List&lt;IndentDTO&gt;. Both type ids are ints forwarded in
        /// the order WorkOrder then SubContract, so swapping them at a call site still compiles and
        /// is not caught here.
        /// </summary>
        public List<IndentDTO> GetNestingItemRoutingForMRP(List<ListItemDTO> ListItemDTOs, int WorkOrderBiztransactionTypeId, int SubContractBiztransactionTypeId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetNestingItemRoutingForMRP(ListItemDTOs, WorkOrderBiztransactionTypeId, SubContractBiztransactionTypeId, LoginDTO);
        }
        public string GenerateCatgeoryWiseWO(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GenerateCatgeoryWiseWO(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetItemWhereUsed(int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemWhereUsed(ItemId, LoginDTO);
        }
        public string ItemStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.ItemStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetNestingPlanItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetNestingPlanItem(CriteriaDTO, LoginDTO);
        }
        public string GetDetailsFromItemOu(int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetDetailsFromItemOu(ItemId, LoginDTO);
        }
        public string GetItemSelectlistFromOU(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemSelectlistFromOU(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string ItemOuListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.ItemOuListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string DIMItemCategorySelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DIMItemCategorySelectList(CriteriaDTO, LoginDTO);
        }
        public string DIMItemSubCategorySelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DIMItemSubCategorySelectList(CriteriaDTO, LoginDTO);
        }
        public string DIMItemGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DIMItemGroupSelectList(CriteriaDTO, LoginDTO);
        }
        public string DIMItemBrandSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DIMItemBrandSelectList(CriteriaDTO, LoginDTO);
        }
        public string DIMItemModelSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DIMItemModelSelectList(CriteriaDTO, LoginDTO);
        }
        public string DIMOuSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.DIMOuSelectList(CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Like the other report forwarders with a Count flag, a call that omits Count sends false.
        /// </summary>
        public string InvoiceGeneratedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.InvoiceGeneratedReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string ItemMasterListAddonReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.ItemMasterListAddonReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string ExchangeItemReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.ExchangeItemReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetWhereUsedItemDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.GetWhereUsedItemDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetDocumentHistoryForRate(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetDocumentHistoryForRate(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public int AssemblyBOM(AssemblyBOMItemDTO AssemblyBOMItemDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.AssemblyBOM(AssemblyBOMItemDTO, LoginDTO);
        }
        public string FindDuplicateofAssemblyBOM(List<BOMDetailDTO> BOMDetailDTOs, LoginDTO LoginDTO)
        {
            return this.ItemBLL.FindDuplicateofAssemblyBOM(BOMDetailDTOs, LoginDTO);
        }
        public string GetItemDetailsQualityParameter(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemDetailsQualityParameter(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetItemsFromMMDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemsFromMMDetail(CriteriaDTO, LoginDTO);
        }
        public string GetItemsFromManifestItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemsFromManifestItem(CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Returns ItemBLL's bool for the whole list. This wrapper adds no per-item handling, and
        /// an empty or null list is forwarded as given.
        /// </summary>
        public bool NewSaveItemDetails(List<ItemDetailDTO> ItemDetailDTOs, LoginDTO LoginDTO)
        {
            return this.ItemBLL.NewSaveItemDetails(ItemDetailDTOs, LoginDTO);
        }
        public string GetItemCriteria(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemCriteria(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetItemSelectListCriteria(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemSelectListCriteria(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetItemNearingExpiry(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.GetItemNearingExpiry(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetRawMaterialStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.GetRawMaterialStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetCycleStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.GetCycleStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetItemAliasDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.GetItemAliasDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetSlabRateFromQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetSlabRateFromQuantity(CriteriaDTO, LoginDTO);
        }
        public string GetItemWithSkuList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemWithSkuList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetItemFrequecy(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemFrequecy(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetSelectListItemDocumentWise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetSelectListItemDocumentWise(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetMultipleSkuWiseItemDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetMultipleSkuWiseItemDetails(CriteriaDTO, LoginDTO);
        }
        public string GetMultipleItemWiseItemDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetMultipleItemWiseItemDetails(CriteriaDTO, LoginDTO);
        }
        public string GetParameterSetList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.GetParameterSetList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Type is an extra leading int ahead of the paging pair. All three ints are forwarded by
        /// position, so a misordered call compiles without complaint.
        /// </summary>
        public string GetItemQualityandSpecificationDataSheet(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            return this.ItemBLL.GetItemQualityandSpecificationDataSheet(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetItemWipStock(int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemWipStock(ItemId, LoginDTO);
        }
        public string GetItemBasedOnDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemBasedOnDocument(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Type comes before ItemId here. Both are ints and are forwarded in that order.
        /// </summary>
        public string GetItemWithDynamicAddon(int Type ,int ItemId, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemWithDynamicAddon(Type ,ItemId, LoginDTO);
        }
        public string GetItemDimensionCalculate(ItemDimensionPostDTO ItemDimensionPostDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemDimensionCalculate(ItemDimensionPostDTO, LoginDTO);
        }
        public string GetShapeSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetShapeSelectList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        public string GetMaterialSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetMaterialSelectList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Like every other forwarding member, this runs outside the pool lock. Only the
        /// constructor and Dispose touch the shared queue.
        /// </summary>
        public string GetItemAverageRate(List<ItemAverageRateDTO> ItemAverageRateDTOs, LoginDTO LoginDTO)
        {
            return this.ItemBLL.GetItemAverageRate(ItemAverageRateDTOs, LoginDTO);
        }
    }
}
