namespace Evrenia.MMBLL.MMHead
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Evrenia.AdminDAL.DTO.BIZTransactionType;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Logging;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.Item;
    using TalraVia.DTO.Lot;
    using TalraVia.DTO.MMHead;

    /// <summary>
    /// A pooled wrapper around the MM head BLL.
    /// </summary>
    public class PooledMMHeadBLL : IDisposable, IMMHeadBLL
    {
        /// <summary>
        /// Gets the size of the pool.
        /// </summary>
        private static int _PoolMaxSize = 2;

        /// <summary>
        /// The pool .
        /// </summary>
        private static readonly Queue PoolMMHeadBLL = new Queue(_PoolMaxSize);

        /// <summary>
        /// The MM head BLL.
        /// </summary>
        private MMHeadBLL MMHeadBLL;

        /// <summary>
        /// Initializes a new instance of the <see cref="PooledMMHeadBLL"/> class.
        /// </summary>
        public PooledMMHeadBLL()
        {
            // The field is always null at this point in the constructor, so this check always
            // passes.
            if (this.MMHeadBLL == null)
            {
                // The pool is static and the non-generic Queue is not synchronized, so this read
                // and the following enqueue are not atomic across threads.
                if (PoolMMHeadBLL.Count == 0)
                {
                    // This branch runs only when the static pool is empty. The new object is kept
                    // by this instance and also enqueued, so later instances reuse it.
                    this.MMHeadBLL = new MMHeadBLL();
                    // After this enqueue the pool holds one entry, so a later constructor takes
                    // the else branch and shares this object.
                    PoolMMHeadBLL.Enqueue(this.MMHeadBLL);
                }
                else
                {
                    // When the pool already holds an object, the first queued entry is reused
                    // without dequeuing it, so every instance built while the pool is non-empty
                    // shares that same MMHeadBLL.
                    foreach (MMHeadBLL usable in PoolMMHeadBLL)
                    {
                        // The loop exists only to read the head of the non-generic Queue; it stops
                        // after one element and leaves the queue unchanged.
                        this.MMHeadBLL = usable;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // Dispose trims only the shared static pool. It never removes or disposes the
            // MMHeadBLL this instance holds, and it leaves the field set.
            if (PoolMMHeadBLL.Count > _PoolMaxSize)
            {
                // Entries are removed from the front of the queue, the oldest first. Count is read
                // again on each pass while entries are being removed.
                for (int i = _PoolMaxSize; i < PoolMMHeadBLL.Count; i++)
                {
                    // The dequeued object is dropped without being disposed.
                    PoolMMHeadBLL.Dequeue();
                }
            }
        }

        /// <summary>
        /// The save.
        /// </summary>
        /// <param name="MMHeadDTO">
        /// The MM head dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <param name="GenericDal">
        /// The generic dal.
        /// </param>
        /// <param name="MultiVnoRequired">
        /// The multi vno required.
        /// </param>
        /// <param name="NumberOfVno">
        /// The number of vno.
        /// </param>
        /// <param name="HeadCount">
        /// The head count.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string Save(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null, bool MultiVnoRequired = false, int NumberOfVno = -1, int HeadCount = 0)
        {
            // Every optional argument is passed through unchanged, including NumberOfVno's -1 and
            // HeadCount's 0, so the callee's defaults do not apply here.
            return this.MMHeadBLL.Save(MMHeadDTO, LoginDTO, GenericDal, MultiVnoRequired, NumberOfVno, HeadCount);
        }

        /// <summary>
        /// The amendment save.
        /// </summary>
        /// <param name="MMHeadDTO">
        /// The MM head dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int AmendmentSave(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.AmendmentSave(MMHeadDTO, LoginDTO);
        }

        /// <summary>
        /// Method to save an amendment without swapping ids
        /// </summary>
        /// <param name="MMHeadDTO">
        /// </param>
        /// <param name="LoginDTO"></param>
        /// <returns>
        /// </returns>
        public string AmendmentWithoutSwappingIds(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.AmendmentWithoutSwappingIds(MMHeadDTO, LoginDTO);
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="DocumentId">
        /// The document id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <param name="CancelApplicable">
        /// The cancel applicable.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Delete(int DocumentId, LoginDTO LoginDTO, int CancelApplicable = 0)
        {
            return this.MMHeadBLL.Delete(DocumentId, LoginDTO, CancelApplicable);
        }

        /// <summary>
        /// The get indent detail for order.
        /// </summary>
        /// <param name="DocumentId">
        /// The document id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetIndentDetailForOrder(int DocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetIndentDetailForOrder(DocumentId, LoginDTO);
        }

        /// <summary>
        /// The get select list for document.
        /// </summary>
        /// <param name="FirstNumber">
        /// The first number.
        /// </param>
        /// <param name="MaxResult">
        /// The max result.
        /// </param>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetSelectListForDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetSelectListForDocument(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Method to select list for document async
        /// </summary>
        /// <param name="firstNumber">
        /// The first number.
        /// </param>
        /// <param name="maxResult">
        /// The max result.
        /// </param>
        /// <param name="criteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="loginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<IEnumerable<MMHeadPicklistDTO>> GetSelectListForDocumentAsync(int firstNumber, int maxResult, CriteriaDTO criteriaDTO, LoginDTO loginDTO)
        {
            // The task is awaited on the shared MMHeadBLL, so this wrapper can be reused only
            // after the awaited call completes.
            return await this.MMHeadBLL.GetSelectListForDocumentAsync(firstNumber, maxResult, criteriaDTO, loginDTO);
        }

        /// <summary>
        /// Method to update relisation value and cost
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public string UpdateRelisationValueAndCost(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.UpdateRelisationValueAndCost(Type, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="DocumentId">
        /// The document id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string Get(string DocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.Get(DocumentId, LoginDTO);
        }

        /// <summary>
        /// The get MM head register.
        /// </summary>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMHeadRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMHeadRegister(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The get MM head document.
        /// </summary>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMHeadDocument(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMHeadDocument(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The get MM detail document.
        /// </summary>
        /// <param name="FromDocumentId">
        /// The from document id.
        /// </param>
        /// <param name="ToDocumentId">
        /// The to document id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMDetailDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMDetailDocument(FromDocumentId, ToDocumentId, LoginDTO);
        }

        /// <summary>
        /// The get MM charges document.
        /// </summary>
        /// <param name="FromDocumentId">
        /// The from document id.
        /// </param>
        /// <param name="ToDocumentId">
        /// The to document id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMChargesDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMChargesDocument(FromDocumentId, ToDocumentId, LoginDTO);
        }

        /// <summary>
        /// The get MM head.
        /// </summary>
        /// <param name="DocumentId">
        /// The document id.
        /// </param>
        /// <param name="BizTransactionClassId">
        /// The biz transaction class id.
        /// </param>
        /// <param name="Nature">
        /// The nature.
        /// </param>
        /// <param name="StoreId">
        /// The store id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <param name="ItemId">
        /// The item id.
        /// </param>
        /// <param name="PartyId">
        /// The party id.
        /// </param>
        /// <param name="Qty">
        /// The qty.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMHead(string DocumentId, int BizTransactionClassId, int Nature, int StoreId, LoginDTO LoginDTO, string ItemId = "", int PartyId = 0, double Qty = 0)
        {
            // The defaults here, an empty ItemId and zero PartyId and Qty, are what the callee
            // receives when the caller omits them.
            return this.MMHeadBLL.GetMMHead(DocumentId, BizTransactionClassId, Nature, StoreId, LoginDTO, ItemId, PartyId, Qty);
        }

        /// <summary>
        /// The get load MM head.
        /// </summary>
        /// <param name="DocumentId">
        /// The document id.
        /// </param>
        /// <param name="BizTransactionClassId">
        /// The biz transaction class id.
        /// </param>
        /// <param name="Nature">
        /// The nature.
        /// </param>
        /// <param name="StoreId">
        /// The store id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <param name="ItemId">
        /// The item id.
        /// </param>
        /// <param name="PartyId">
        /// The party id.
        /// </param>
        /// <param name="Qty">
        /// The qty.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetLoadMMHead(string DocumentId, int BizTransactionClassId, int Nature, int StoreId, LoginDTO LoginDTO, string ItemId = "", int PartyId = 0, double Qty = 0)
        {
            // These are the same defaults as in GetMMHead, forwarded unchanged.
            return this.MMHeadBLL.GetLoadMMHead(DocumentId, BizTransactionClassId, Nature, StoreId, LoginDTO, ItemId, PartyId, Qty);
        }

        /// <summary>
        /// The get load MM head advance filter.
        /// </summary>
        /// <param name="DocumentId">
        /// The document id.
        /// </param>
        /// <param name="BizTransactionTypeId">
        /// The biz transaction type id.
        /// </param>
        /// <param name="Nature">
        /// The nature.
        /// </param>
        /// <param name="StoreId">
        /// The store id.
        /// </param>
        /// <param name="ItemId">
        /// The item id.
        /// </param>
        /// <param name="PartyId">
        /// The party id.
        /// </param>
        /// <param name="Qty">
        /// The qty.
        /// </param>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetLoadMMHeadAdvanceFilter(string DocumentId, int BizTransactionTypeId, int Nature, int StoreId, string ItemId, int PartyId, double Qty, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Unlike GetLoadMMHead, every argument here is required, and the id is passed as
            // BizTransactionTypeId, not BizTransactionClassId.
            return this.MMHeadBLL.GetLoadMMHeadAdvanceFilter(DocumentId, BizTransactionTypeId, Nature, StoreId, ItemId, PartyId, Qty, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The save update opening stock.
        /// </summary>
        /// <param name="MMDetailDTOs">
        /// The MM detail dt os.
        /// </param>
        /// <param name="BizTransactionTypeId">
        /// The biz transaction type id.
        /// </param>
        /// <param name="StoreId">
        /// The store id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool SaveUpdateOpeningStock(List<TalraVia.DTO.MMHead.MMDetailDTO> MMDetailDTOs, int BizTransactionTypeId, int StoreId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.SaveUpdateOpeningStock(MMDetailDTOs, BizTransactionTypeId, StoreId, LoginDTO);
        }

        /// <summary>
        /// The get MM detail for opening stock.
        /// </summary>
        /// <param name="BizTransactionTypeId">
        /// The biz transaction type id.
        /// </param>
        /// <param name="StoreId">
        /// The store id.
        /// </param>
        /// <param name="ItemId">
        /// The item id.
        /// </param>
        /// <param name="SKUId">
        /// The sku id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMDetailForOpeningStock(int BizTransactionTypeId, int StoreId, int ItemId, int SKUId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMDetailForOpeningStock(BizTransactionTypeId, StoreId, ItemId, SKUId, LoginDTO);
        }

        /// <summary>
        /// The update despatch.
        /// </summary>
        /// <param name="MMHeadDTO">
        /// The MM head dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string UpdateDespatch(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.UpdateDespatch(MMHeadDTO, LoginDTO);
        }

        /// <summary>
        /// The forming item party dtos.
        /// </summary>
        /// <param name="MMHeadDTO">
        /// The mm head dto.
        /// </param>
        /// <param name="MMDetailDTO">
        /// The mm detail dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <param name="quotationamend">
        /// The quotationamend.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        public IList<TalraVia.DTO.ItemParty.ItemPartyDTO> FormingItemPartyDtos(MMHeadDTO MMHeadDTO, MMDetailDTO MMDetailDTO, LoginDTO LoginDTO, int quotationamend = -1)
        {
            // The default quotationamend of -1 is forwarded as is.
            return this.MMHeadBLL.FormingItemPartyDtos(MMHeadDTO, MMDetailDTO, LoginDTO, quotationamend);
        }

        /// <summary>
        /// The get MM detail for as such.
        /// </summary>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMDetailForAsSuch(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMDetailForAsSuch(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Method to get MM details item wise
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetMMDetailForItemWise(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMDetailForItemWise(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The update issued and received.
        /// </summary>
        /// <param name="MMHeadFormFollowUpDTOs">
        /// The mm head form follow up dt os.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string UpdateIssuedandReceived(List<MMHeadFormFollowUpDTO> MMHeadFormFollowUpDTOs, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.UpdateIssuedandReceived(MMHeadFormFollowUpDTOs, LoginDTO);
        }

        /// <summary>
        /// The get issued received criteria details.
        /// </summary>
        /// <param name="FirstNumber">
        /// The first number.
        /// </param>
        /// <param name="MaxResult">
        /// The max result.
        /// </param>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetIssuedReceivedCriteriaDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetIssuedReceivedCriteriaDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The get MM where used based item.
        /// </summary>
        /// <param name="ItemId">
        /// The item id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMWhereUsedBasedItem(int ItemId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMWhereUsedBasedItem(ItemId, LoginDTO);
        }

        /// <summary>
        /// Method to get order multiple  picklist based on vendor
        /// </summary>
        /// <param name="CriteriaDTO">
        /// </param>
        /// <param name="LoginDTO">
        /// </param>
        /// <returns>
        /// </returns>
        public string OrderBookingMultiPickList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.OrderBookingMultiPickList(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The sub contractor bill passing batch posting.
        /// </summary>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool SubContractorBillPassingBatchPosting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.SubContractorBillPassingBatchPosting(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The get form register report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetFormRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Count defaults to false and is forwarded unchanged.
            return this.MMHeadBLL.GetFormRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>
        /// Method to get generate invoice
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool GenerateInvoice(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GenerateInvoice(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The mmupdatefromdeliveryplan.
        /// </summary>
        /// <param name="MMDTOforDeliveryPlans">
        /// The mmdt ofor delivery plans.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string Mmupdatefromdeliveryplan(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.Mmupdatefromdeliveryplan(MMDTOforDeliveryPlans, LoginDTO);
        }

        /// <summary>
        /// Method to update MMDetail DeliveryType
        /// </summary>
        /// <param name="MMDTOforDeliveryPlans"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string UpdateMMDetailDeliveryType(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.UpdateMMDetailDeliveryType(MMDTOforDeliveryPlans, LoginDTO);
        }

        /// <summary>
        /// The assign batch grid.
        /// </summary>
        /// <param name="MMHeadDTO">
        /// The mm head dto.
        /// </param>
        /// <param name="BIZTransactionTypeId">
        /// The biz transaction type id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="TalraVia.DTO.MMHead.MMHeadDTO"/>.
        /// </returns>
        public MMHeadDTO AssignBatchGrid(MMHeadDTO MMHeadDTO, int BIZTransactionTypeId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.AssignBatchGrid(MMHeadDTO, BIZTransactionTypeId, LoginDTO);
        }

        /// <summary>
        /// Method to AssignBatch Grid Fast
        /// </summary>
        /// <param name="MMHeadDTO"></param>
        /// <param name="BIZTransactionTypeDTO"></param>
        /// <param name="FullItemDTOs"></param>
        /// <param name="LotDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public MMHeadDTO AssignBatchGridFast(MMHeadDTO MMHeadDTO, BIZTransactionTypeDTO BIZTransactionTypeDTO, List<ItemDTO> FullItemDTOs, List<LotDTO> LotDTOs, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.AssignBatchGridFast(MMHeadDTO, BIZTransactionTypeDTO, FullItemDTOs, LotDTOs, LoginDTO);
        }

        /// <summary>
        /// Method to AssignBatch Grid Fast New
        /// </summary>
        /// <param name="MMHeadDTO"></param>
        /// <param name="BIZTransactionTypeDTO"></param>
        /// <param name="FullItemDTOs"></param>
        /// <param name="LotDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="GenericLazy"></param>
        /// <returns></returns>
        public MMHeadDTO AssignBatchGridFastNew(MMHeadDTO MMHeadDTO, BIZTransactionTypeDTO BIZTransactionTypeDTO, List<ItemDTO> FullItemDTOs, List<LotDTO> LotDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            // GenericLazy has no default here, so callers must pass it, even as null.
            return this.MMHeadBLL.AssignBatchGridFastNew(MMHeadDTO, BIZTransactionTypeDTO, FullItemDTOs, LotDTOs, LoginDTO, GenericLazy);
        }

        /// <summary>
        /// The mm head select list for ncr.
        /// </summary>
        /// <param name="FirstNumber">
        /// The first number.
        /// </param>
        /// <param name="MaxResult">
        /// The max result.
        /// </param>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string MMHeadSelectListforNCR(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.MMHeadSelectListforNCR(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Method to get stock transfer plan for mm
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string StockTransferPlanForMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.StockTransferPlanForMM(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The get MM for consumption BOM.
        /// </summary>
        /// <param name="DocumentId">
        /// The document id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetMMForConsumptionBOM(int DocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMForConsumptionBOM(DocumentId, LoginDTO);
        }

        /// <summary>
        /// Method to get mismatch from physical stock
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetMismatchFromPhysicalStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMismatchFromPhysicalStock(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Method to Batch Post Issue From Production
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string BatchPostIssueFromProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.BatchPostIssueFromProduction(CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The mm head document detail picklist.
        /// </summary>
        /// <param name="FirstNumber">
        /// The first number.
        /// </param>
        /// <param name="MaxResult">
        /// The max result.
        /// </param>
        /// <param name="CriteriaDTO">
        /// The criteria dto.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string MMHeadDocumentDetailPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.MMHeadDocumentDetailPicklist(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The save GRN WMS.
        /// </summary>
        /// <param name="PostToMMFromSimpleDTO">
        /// The post to MM from simple dto.
        /// </param>
        /// <param name="SessionId">
        /// The session id.
        /// </param>
        /// <param name="DeveloperId">
        /// The developer id.
        /// </param>
        /// <param name="ConnectionName">
        /// The connection name.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string SaveGRNWMS(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, string SessionId, int DeveloperId, string ConnectionName)
        {
            // This overload takes session, developer and connection values instead of a LoginDTO;
            // they are forwarded unchanged.
            return this.MMHeadBLL.SaveGRNWMS(PostToMMFromSimpleDTO, SessionId, DeveloperId, ConnectionName);
        }

        /// <summary>
        /// The save DO to MM WMS.
        /// </summary>
        /// <param name="PostToMMFromSimpleDTO">
        /// The post to MM from simple dto.
        /// </param>
        /// <param name="SessionId">
        /// The session id.
        /// </param>
        /// <param name="DeveloperId">
        /// The developer id.
        /// </param>
        /// <param name="ConnectionName">
        /// The connection name.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string SaveDOTOMMWMS(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, string SessionId, int DeveloperId, string ConnectionName)
        {
            return this.MMHeadBLL.SaveDOTOMMWMS(PostToMMFromSimpleDTO, SessionId, DeveloperId, ConnectionName);
        }

        /// <summary>
        /// The save stock transfer WMS.
        /// </summary>
        /// <param name="WMSStockTransferDTOs">
        /// The wms stock transfer dt os.
        /// </param>
        /// <param name="SessionId">
        /// The session id.
        /// </param>
        /// <param name="DeveloperId">
        /// The developer id.
        /// </param>
        /// <param name="ConnectionName">
        /// The connection name.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string SaveStockTransferWMS(List<WMSStockTransferDTO> WMSStockTransferDTOs, string SessionId, int DeveloperId, string ConnectionName)
        {
            return this.MMHeadBLL.SaveStockTransferWMS(WMSStockTransferDTOs, SessionId, DeveloperId, ConnectionName);
        }

        /// <summary>
        /// Method to get machine advice for mapping to machine
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetMachineAdviceForMapping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMachineAdviceForMapping(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Method to get Irn
        /// </summary>
        /// <param name="DocumentId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetIrnNumberForDocument(int DocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetIrnNumberForDocument(DocumentId, LoginDTO);
        }

        /// <summary>
        /// Method to send multiple document for mail
        /// </summary>
        /// <param name="MMHeadDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string SendMultipleDocumentMail(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.SendMultipleDocumentMail(MMHeadDTOs, LoginDTO);
        }

        /// <summary>
        /// The get tds category details linked with party.
        /// </summary>
        /// <param name="PartyId">
        /// The party id.
        /// </param>
        /// <param name="BizTransactionTypeId">
        /// The biz transaction type id.
        /// </param>
        /// <param name="DocumentId">
        /// The document id.
        /// </param>
        /// <param name="LoginDTO">
        /// The login dto.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetTdsCategoryDetailsLinkedWithParty(int PartyId, int BizTransactionTypeId, int DocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetTdsCategoryDetailsLinkedWithParty(PartyId, BizTransactionTypeId, DocumentId, LoginDTO);
        }

        /// <summary>
        /// Method to get document details with deferal data
        /// </summary>
        /// <param name="DocumentDetailId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetDocumentDetailsWithDeferalData(int DocumentDetailId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetDocumentDetailsWithDeferalData(DocumentDetailId, LoginDTO);
        }

        /// <summary>
        /// Method to get indent Copy to order
        /// </summary>
        /// <param name="IndentId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetCopyFromIndent(int IndentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetCopyFromIndent(IndentId, LoginDTO);
        }

        /// <summary>
        /// the GetNcrLotList
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="NcrId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetNcrLotList(int Type, int NcrId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetNcrLotList(Type, NcrId, LoginDTO);
        }

        /// <summary>
        /// the GetVendorComparison
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetVendorComparison(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetVendorComparison(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// the UpdateVendorDetail
        /// </summary>
        /// <param name="ItemPartyId"></param>
        /// <param name="VendorComparisonUpdateDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string UpdateVendorDetail(int ItemPartyId, VendorComparisonUpdateDTO VendorComparisonUpdateDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.UpdateVendorDetail(ItemPartyId, VendorComparisonUpdateDTO, LoginDTO);
        }

        /// <summary>
        /// Method to get dimension pickList
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetDimensionPicklist(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetDimensionPicklist(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The GetDimensionValueSetPicklist
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetDimensionValueSetPicklist(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetDimensionValueSetPicklist(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The GetDimensionValueSetId
        /// </summary>
        /// <param name="L1Id"></param>
        /// <param name="L2Id"></param>
        /// <param name="L3Id"></param>
        /// <param name="L4Id"></param>
        /// <param name="L5Id"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetDimensionValueSetId(int L1Id, int L2Id, int L3Id, int L4Id, int L5Id, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetDimensionValueSetId(L1Id, L2Id, L3Id, L4Id, L5Id, LoginDTO);
        }

        /// <summary>
        /// The GetEwayNumberForDocument
        /// </summary>
        /// <param name="DocumentId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetEwayNumberForDocument(int DocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetEwayNumberForDocument(DocumentId, LoginDTO);
        }

        /// <summary>
        /// The GetEInvoiceAndEwayCustomized
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="DocumentId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetEInvoiceAndEwayCustomized(int Type, int DocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetEInvoiceAndEwayCustomized(Type, DocumentId, LoginDTO);
        }

        /// <summary>
        /// The GetMMLoadPicklistInVoucher
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetMMLoadPicklistInVoucher(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.GetMMLoadPicklistInVoucher(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// The VoucherFormingFromMMHeadProcedureBased
        /// </summary>
        /// <param name="DocumentId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string VoucherFormingFromMMHeadProcedureBased(int DocumentId, LoginDTO LoginDTO)
        {
            return this.MMHeadBLL.VoucherFormingFromMMHeadProcedureBased(DocumentId, LoginDTO);
        }
    }

    /// <summary>
    /// The new_ pooled MM head BLL.
    /// </summary>
    public class New_PooledMMHeadBLL
    {
        /// <summary>
        /// The Logging DTO.
        /// </summary>
        private static LoggingDTO LoggingDTO = new LoggingDTO();

        /// <summary>
        /// Gets the size of the pool.
        /// </summary>
        private static int _PoolMaxSize = 2;

        /// <summary>
        /// The pool .
        /// </summary>
        private static readonly Queue PoolMMHeadBLL = new Queue(_PoolMaxSize);

        /// <summary>
        /// The MM head BLL.
        /// </summary>
        private static IMMHeadBLL MMHeadBLL;

        /// <summary>
        /// The get object.
        /// </summary>
        /// <returns>
        /// The <see cref="IMMHeadBLL"/>.
        /// </returns>
        public static IMMHeadBLL GetObject()
        {
            // GetObjectFromPool sets the static field and returns it under the pool's lock, so
            // concurrent callers each get the object taken for them.
            return GetObjectFromPool();
        }

        /// <summary>
        /// Method to get object from pool
        /// </summary>
        /// <returns>
        /// </returns>
        private static IMMHeadBLL GetObjectFromPool()
        {
            // When the pool is empty a new object is created and returned without being enqueued.
            // It enters the pool only through Release.
            lock (PoolMMHeadBLL)
            {
                if (PoolMMHeadBLL.Count == 0)
                {
                    // This log entry marks each fresh construction, so the log can be used to count
                    // how often the pool missed.
                    LoggingDTO.Write("Created MM CLASS  ", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                    // Creating a new object does not add it to the pool.
                    MMHeadBLL = new MMHeadBLL();
                    return MMHeadBLL;
                }
                else
                {
                    // Dequeue removes the object, so two callers never receive the same pooled
                    // instance from this path. The cast throws InvalidCastException if Release was
                    // given an IMMHeadBLL that is not an MMHeadBLL.
                    MMHeadBLL = (MMHeadBLL)PoolMMHeadBLL.Dequeue();
                    // The count logged here is taken after the dequeue, so it is the number of objects
                    // still waiting.
                    LoggingDTO.Write("Already Used from Memory  >>" + PoolMMHeadBLL.Count.ToString(), Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                    return MMHeadBLL;
                }
            }
        }

        /// <summary>
        /// Method to release the object
        /// </summary>
        /// <param name="MMHeadBLL"></param>
        public static void Release(IMMHeadBLL MMHeadBLL)
        {
            // With a maximum of 2, a third release while two objects are already queued is not
            // kept. The pool never grows past _PoolMaxSize through this method.
            lock (PoolMMHeadBLL)
            {
                if (PoolMMHeadBLL.Count >= _PoolMaxSize)
                {
                    // The logged count is the pool size at the time of rejection, which is at least
                    // _PoolMaxSize.
                    LoggingDTO.Write("More Than Pool Size so MM CLASS Disposed   >>" + PoolMMHeadBLL.Count.ToString(), Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);

                    // This clears only the parameter. The caller's reference and the static MMHeadBLL
                    // field still point to the object, and nothing disposes it.
                    MMHeadBLL = null;
                }
                else
                {
                    // Release does not check for duplicates, so releasing the same object twice queues
                    // it twice and two later GetObject calls would share it.
                    PoolMMHeadBLL.Enqueue(MMHeadBLL);
                    // The count logged here includes the object just added.
                    LoggingDTO.Write("Added in Pool Class during Release >>" + PoolMMHeadBLL.Count.ToString(), Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                }
            }
        }
    }
}
