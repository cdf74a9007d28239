/*
 * Declares the document-level operations on MM heads, their details and their charges. Most take a
 * CriteriaDTO or a document id plus a LoginDTO and return a string. GetSelectListForDocumentAsync
 * is the only asynchronous member, and it yields typed MMHeadPicklistDTO items where its
 * synchronous twin returns a string. Save and AssignBatchGridFastNew are the only members that
 * accept an IGenericLazyLoadingFrameDAL. SaveGRNWMS, SaveDOTOMMWMS and SaveStockTransferWMS take a
 * session id, developer id and connection name in place of a LoginDTO, which every other member
 * takes.
 */
#region Using Directives
using System.Collections.Generic;
using System.Threading.Tasks;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemParty;
using TalraVia.DTO.MMHead;
#endregion

namespace Evrenia.MMBLL.MMHead
{
    public interface IMMHeadBLL
    {
        /// <summary>
        /// GenericDal defaults to null, MultiVnoRequired to false, NumberOfVno to -1 and HeadCount
        /// to 0. Save returns a string, whereas AmendmentSave returns an int.
        /// </summary>
        string Save(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null, bool MultiVnoRequired = false, int NumberOfVno = -1, int HeadCount = 0);
        int AmendmentSave(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO);
        /// <summary>
        /// CancelApplicable defaults to 0, so a two-argument call passes 0.
        /// </summary>
        bool Delete(int DocumentId, LoginDTO LoginDTO, int CancelApplicable = 0);
        string GetIndentDetailForOrder(int DocumentId, LoginDTO LoginDTO);
        string GetSelectListForDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Parameter names here are camel-cased, unlike the rest of the interface, so
        /// named-argument callers must write firstNumber, maxResult, criteriaDTO and loginDTO.
        /// </summary>
        Task<IEnumerable<MMHeadPicklistDTO>> GetSelectListForDocumentAsync(int firstNumber, int maxResult, CriteriaDTO criteriaDTO, LoginDTO loginDTO);
        /// <summary>
        /// DocumentId is a string here and in GetMMHead, GetLoadMMHead and
        /// GetLoadMMHeadAdvanceFilter, while the other document lookups take an int.
        /// </summary>
        string Get(string DocumentId, LoginDTO LoginDTO);
        string GetMMHeadRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetMMHeadDocument(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetMMDetailDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO);
        string GetMMChargesDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO);
        /// <summary>
        /// ItemId defaults to an empty string and PartyId and Qty to 0; GetLoadMMHead declares the
        /// identical parameter list.
        /// </summary>
        string GetMMHead(string DocumentId, int BizTransactionClassId, int Nature, int StoreId, LoginDTO LoginDTO, string ItemId = "", int PartyId = 0, double Qty = 0);
        string GetLoadMMHead(string DocumentId, int BizTransactionClassId, int Nature, int StoreId, LoginDTO LoginDTO, string ItemId = "", int PartyId = 0, double Qty = 0);
        /// <summary>
        /// Unlike GetLoadMMHead, it takes BizTransactionTypeId instead of BizTransactionClassId,
        /// has no optional parameters, and adds a CriteriaDTO before the LoginDTO.
        /// </summary>
        string GetLoadMMHeadAdvanceFilter(string DocumentId, int BizTransactionTypeId, int Nature, int StoreId, string ItemId, int PartyId, double Qty, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        bool SaveUpdateOpeningStock(List<MMDetailDTO> MMDetailDTOs, int BizTransactionTypeId, int StoreId, LoginDTO LoginDTO);
        string GetMMDetailForOpeningStock(int BizTransactionTypeId, int StoreId, int ItemId, int SKUId, LoginDTO LoginDTO);
        string UpdateDespatch(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Returns an IList&lt;ItemPartyDTO&gt; for one head and one detail; quotationamend
        /// defaults to -1.
        /// </summary>
        IList<ItemPartyDTO> FormingItemPartyDtos(MMHeadDTO MMHeadDTO, MMDetailDTO MMDetailDTO, LoginDTO LoginDTO, int quotationamend = -1);
        string GetMMDetailForAsSuch(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetMMDetailForItemWise(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string UpdateIssuedandReceived(List<MMHeadFormFollowUpDTO> MMHeadFormFollowUpDTOs, LoginDTO LoginDTO);
        string GetIssuedReceivedCriteriaDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetMMWhereUsedBasedItem(int ItemId, LoginDTO LoginDTO);
        string OrderBookingMultiPickList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        bool SubContractorBillPassingBatchPosting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// The count flag is named Count here and defaults to false, whereas the lot select lists
        /// call it IsCount.
        /// </summary>
        string GetFormRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        bool GenerateInvoice(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string Mmupdatefromdeliveryplan(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO);
        /// <summary>
        /// All three AssignBatchGrid variants take and return an MMHeadDTO. The Fast variants
        /// receive the BIZTransactionTypeDTO, the full item list and the lot list from the caller
        /// instead of only an id, and FastNew also takes an IGenericLazyLoadingFrameDAL.
        /// </summary>
        MMHeadDTO AssignBatchGrid(MMHeadDTO MMHeadDTO, int BIZTransactionTypeId, LoginDTO LoginDTO);
        MMHeadDTO AssignBatchGridFast(MMHeadDTO MMHeadDTO, Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypeDTO BIZTransactionTypeDTO, List<TalraVia.DTO.Item.ItemDTO> FullItemDTOs, List<TalraVia.DTO.Lot.LotDTO> LotDTOs, LoginDTO LoginDTO);
        MMHeadDTO AssignBatchGridFastNew(MMHeadDTO MMHeadDTO, Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypeDTO BIZTransactionTypeDTO, List<TalraVia.DTO.Item.ItemDTO> FullItemDTOs, List<TalraVia.DTO.Lot.LotDTO> LotDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy);
        string MMHeadSelectListforNCR(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string UpdateMMDetailDeliveryType(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO);
        string StockTransferPlanForMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetMMForConsumptionBOM(int DocumentId, LoginDTO LoginDTO);
        string GetMismatchFromPhysicalStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string BatchPostIssueFromProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string UpdateRelisationValueAndCost(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string MMHeadDocumentDetailPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string SaveGRNWMS(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, string SessionId, int DeveloperId, string ConnectionName);
        string SaveDOTOMMWMS(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, string SessionId, int DeveloperId, string ConnectionName);
        /// <summary>
        /// Takes a list of WMSStockTransferDTO, whereas SaveGRNWMS and SaveDOTOMMWMS each take a
        /// single PostToMMFromSimpleDTO.
        /// </summary>
        string SaveStockTransferWMS(List<WMSStockTransferDTO> WMSStockTransferDTOs, string SessionId, int DeveloperId, string ConnectionName);
        string GetMachineAdviceForMapping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetIrnNumberForDocument(int DocumentId, LoginDTO LoginDTO);
        /// <summary>
        /// Takes a list of MMHeadDTO and returns one string for the whole batch.
        /// </summary>
        string SendMultipleDocumentMail(List<MMHeadDTO> MMHeadDTOs,LoginDTO LoginDTO);

        string GetTdsCategoryDetailsLinkedWithParty(int PartyId, int BizTransactionTypeId,int DocumentId, LoginDTO LoginDTO);
        string GetDocumentDetailsWithDeferalData(int DocumentDetailId, LoginDTO LoginDTO);
        string GetCopyFromIndent(int IndentId, LoginDTO LoginDTO);
        string GetNcrLotList(int Type, int NcrId, LoginDTO LoginDTO);
        /// <summary>
        /// Type comes before the paging pair here and in GetDimensionPicklist and
        /// GetDimensionValueSetPicklist, unlike the other picklists.
        /// </summary>
        string GetVendorComparison(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string UpdateVendorDetail(int ItemPartyId,VendorComparisonUpdateDTO VendorComparisonUpdateDTO, LoginDTO LoginDTO);
        
        string GetDimensionPicklist(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetDimensionValueSetPicklist(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Takes five ids, L1Id through L5Id, and returns a string.
        /// </summary>
        string GetDimensionValueSetId(int L1Id, int L2Id, int L3Id, int L4Id, int L5Id, LoginDTO LoginDTO);
        string GetEwayNumberForDocument(int DocumentId, LoginDTO LoginDTO);

        string GetEInvoiceAndEwayCustomized(int Type, int DocumentId, LoginDTO LoginDTO);
        string AmendmentWithoutSwappingIds(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO);
        string GetMMLoadPicklistInVoucher(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Takes only a DocumentId and LoginDTO, unlike the IMMHeadLib method of the same name,
        /// which works on a supplied MMHeadDTO, DocumentNumber and BIZTransactionType and returns
        /// an MMHeadDTO.
        /// </summary>
        string VoucherFormingFromMMHeadProcedureBased(int DocumentId, LoginDTO LoginDTO);
    }
}
