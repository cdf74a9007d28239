namespace TalraVia.CustomCode.MMHead
{
    #region Using Directives.

    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Evrenia.AccountsDAL.DTO.Payment;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.Indent;
    using TalraVia.DTO.ItemReason;
    using TalraVia.DTO.LotDetail;
    using TalraVia.DTO.MMHead;
    using TalraVia.DTO.Stock;
    using TalraVia.Poco;
    #endregion

    /// <summary>
    /// Interface IMMHeadDAL
    /// </summary>
    public interface IMMHeadDAL
    {
        #region Methods

        /// <summary>
        /// Returns a string rather than a flag, so callers get a message or generated text back
        /// instead of a plain success value; the text and its format come from the implementation.
        /// </summary>
        string DeleteMMHeadDetails(int DocumentId);

        /// <summary>
        /// Gets the indent detail for order.
        /// </summary> 
        /// <param name="DocumentId">The document id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.Collections.Generic.List&lt;TalraVia.DTO.Indent.IndentDetailDTO&gt;.</returns>
        List<IndentDetailDTO> GetIndentDetailForOrder(int DocumentId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the select list for document.
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>List&lt;MMHeadPicklistDTO&gt;.</returns>
        List<MMHeadPicklistDTO> GetSelectListForDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Async counterpart of GetSelectListForDocument with the same paging pair, firstNumber as
        /// the start offset and maxResult as the page size. It returns an IEnumerable, so callers
        /// that index into the result must materialise it first.
        /// </summary>
        Task<IEnumerable<MMHeadPicklistDTO>> GetSelectListForDocumentAsync(int firstNumber, int maxResult, CriteriaDTO criteriaDTO, LoginDTO loginDTO);

        /// <summary>
        /// The charge is looked up within a formula, so both ids are needed to identify the pair.
        /// Callers get an IList of ChargeDetail entities rather than DTOs.
        /// </summary>
        IList<ChargeDetail> GetOperationTypeForCharge(int FormulaId, int ChargeId, LoginDTO LoginDTO);

        /// <summary>
        /// GetMMHeadRegister
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>List&lt;MMHeadDTO&gt;.</returns>
        List<MMHeadDTO> GetMMHeadRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the MM document.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMHeadDTO&gt;.</returns>
        List<MMHeadDTO> GetMMHeadDocument(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the mm detail document.
        /// </summary>
        /// <param name="FromDocumentId">From document id.</param>
        /// <param name="ToDocumentId">To document id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMDetailDTO&gt;.</returns>
        List<MMDetailDTO> GetMMDetailDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the mm charges document.
        /// </summary>
        /// <param name="FromDocumentId">From document id.</param>
        /// <param name="ToDocumentId">To document id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMChargesDTO&gt;.</returns>
        List<MMChargesDTO> GetMMChargesDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the cost center allocation.
        /// </summary>
        /// <param name="MMHeadId">The mm head id.</param>
        /// <param name="ObjectHeaderTypeId">The object header type id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>IList&lt;CostCenterAllocation&gt;.</returns>
        IList<CostCenterAllocation> GetCostCenterAllocation(int MMHeadId, int ObjectHeaderTypeId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the lot detail.
        /// </summary>
        /// <param name="BizTransactionTypeId">The biz transaction type id.</param>
        /// <param name="ObjectHeaderId">The object header id.</param>
        /// <param name="ObjectId">The object id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>IList&lt;LotDetail&gt;.</returns>
        IList<LotDetail> GetLotDetail(int BizTransactionTypeId, int ObjectHeaderId, int ObjectId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the MM head on store.
        /// </summary>
        /// <param name="BizTransactionTypeId">The biz transaction type id.</param>
        /// <param name="StoreId">The store id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <param name="SameTransaction">The same transaction.</param>
        /// <returns>IList&lt;MMHead&gt;.</returns>
        IList<MMHead> GetMMHeadOnStore(int BizTransactionTypeId, int StoreId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// Gets the mm detail for opening stock.
        /// </summary>
        /// <param name="BizTransactionTypeId">The biz transaction type id.</param>
        /// <param name="StoreId">The store id.</param>
        /// <param name="ItemId">The item id.</param>
        /// <param name="SKUId">The sk uid.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMDetailDTO&gt;.</returns>
        List<MMDetailDTO> GetMMDetailForOpeningStock(int BizTransactionTypeId, int StoreId, int ItemId, int SKUId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the previous document number.
        /// </summary>
        /// <param name="DocumentId">The document id.</param>
        /// <param name="DocumentDetailId">The document detail id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;PreDocumentDTO&gt;.</returns>
        List<PreDocumentDTO> GetPreviousDocumentNumber(int DocumentId, int DocumentDetailId, LoginDTO LoginDTO);

        /// <summary>
        /// Updates the despatch.
        /// </summary>
        /// <param name="MMHeadDTO">The mm head dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string UpdateDespatch(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the mm detail for as such.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMDetailDTO&gt;.</returns>
        List<MMDetailDTO> GetMMDetailForAsSuch(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Updates the mm head for print.
        /// </summary>
        /// <param name="FromNumber">From number.</param>
        /// <param name="ToNumber">To number.</param>
        /// <param name="OriginalCopy">The original copy.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        bool UpdateMMHeadForPrint(string FromNumber, string ToNumber, int OriginalCopy, LoginDTO LoginDTO, int FromDocumentId = -1, int ToDocumentId = -1);

        /// <summary>
        /// Gets the mm detail for item wise.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMDetailItemWiseDTO&gt;.</returns>
        List<MMDetailItemWiseDTO> GetMMDetailForItemWise(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Updates the issuedand received.
        /// </summary>
        /// <param name="MMHeadFormFollowUpDTOs">The mm head form follow up dt os.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        bool UpdateIssuedandReceived(List<MMHeadFormFollowUpDTO> MMHeadFormFollowUpDTOs, LoginDTO LoginDTO);
        /// <summary>
        /// Paged in the same way as the other select lists. The rows it returns are the shape that
        /// UpdateIssuedandReceived accepts back as a list.
        /// </summary>
        List<MMHeadFormFollowUpDTO> GetMMHeadFormFollowupDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the mm where used based item.
        /// </summary>
        /// <param name="ItemId">The item id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMItemWhereUsedDTO&gt;.</returns>
        List<MMItemWhereUsedDTO> GetMMWhereUsedBasedItem(int ItemId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the mm head for item.
        /// </summary>
        /// <param name="DocumentId">The document id.</param>
        /// <param name="ItemId">The item id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <param name="GenericLazy">The generic lazy.</param>
        /// <returns>IList&lt;MMHead&gt;.</returns>
        IList<MMHead> GetMMHeadForItem(int DocumentId, int ItemId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null);

        /// <summary>
        /// Cancels the mm head.
        /// </summary>
        /// <param name="DocumentId">The document id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string CancelMMHead(int DocumentId, LoginDTO LoginDTO);

        /// <summary>
        /// Get Picklist To view for Multiple Indent selection for Ordering
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        IList<MMHeadPicklistDTO> OrderBookingMultiPickList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the previous indent number.
        /// </summary>
        /// <param name="IndentId">The indent id.</param>
        /// <param name="IndentDetailId">The indent detail id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;PreDocumentDTO&gt;.</returns>
        List<PreDocumentDTO> GetPreviousIndentNumber(int IndentId, int IndentDetailId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the previous indent number all.
        /// </summary>
        /// <param name="IndentId">The indent id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;PreDocumentSimpleDTO&gt;.</returns>
        List<PreDocumentSimpleDTO> GetPreviousIndentNumberAll(int IndentId, LoginDTO LoginDTO);

        #region Common

        /// <summary>
        /// Updates the item rate from inventory.
        /// </summary>
        /// <param name="ItemId">The item id.</param>
        /// <param name="Rate">The rate.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <param name="SameTransaction">The same transaction.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        bool UpdateItemRateFromInventory(int ItemId, double Rate, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// Count is optional and defaults to false. It appears alongside the paging pair, so a
        /// caller that needs both a page and a total may call this twice, once with Count set to
        /// true.
        /// </summary>
        List<FormRegisterReportDTO> GetFormRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Gets the mm charges.
        /// </summary>
        /// <param name="DocumentDetailId">The document detail id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <param name="SameTransaction">The same transaction.</param>
        /// <returns>List&lt;MMChargesDTO&gt;.</returns>
        List<MMChargesDTO> GetMMCharges(int DocumentDetailId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// DocumentId is a string here while the neighbouring methods take an int, so one call may
        /// carry more than one id. The separator expected is whatever the implementation parses.
        /// </summary>
        List<MMHeadDTO> GetSelectedMMHead(string DocumentId, LoginDTO LoginDTO);

        /// <summary>
        /// The caller passes in the generic lazy-loading DAL and the common-function DAL so this
        /// runs inside the caller's session. IsHead defaults to false and chooses between
        /// head-level and detail-level charges.
        /// </summary>
        List<MMChargesDTO> GetSelectedMMCharges(int DocumentId, IGenericLazyLoadingFrameDAL Generic, ICommonFunctionFrameDAL CommonFunctionFrameDAL, LoginDTO LoginDTO, bool IsHead = false);

        /// <summary>
        /// Follows the same contract as GetSelectedMMCharges, with a shared session and IsHead
        /// switching between head and detail scope, but returns add-ons.
        /// </summary>
        List<MMAddonDTO> GetSelectedMMAddon(int DocumentId, IGenericLazyLoadingFrameDAL Generic, ICommonFunctionFrameDAL CommonFunctionFrameDAL, LoginDTO LoginDTO, bool IsHead = false);

        /// <summary>
        /// Unlike the GetLoad variants below, this takes the caller's shared DAL objects instead of
        /// creating its own.
        /// </summary>
        List<MMDetailDTO> GetNewSelectedMMDetail(int BizTransactionTypeId, int OUId, int StoreId, int DocumentId, int SelectionClassId, IGenericLazyLoadingFrameDAL Generic, ICommonFunctionFrameDAL CommonFunctionFrameDAL, LoginDTO LoginDTO);

        /// <summary>
        /// Reads parameters for a document through the caller's shared session, as the other
        /// GetSelected methods do.
        /// </summary>
        List<MMParameterDTO> GetSelectedMMDetailParameter(int DocumentId, IGenericLazyLoadingFrameDAL Generic, ICommonFunctionFrameDAL CommonFunctionFrameDAL, LoginDTO LoginDTO);

        /// <summary>
        /// BizTransactionTypeId goes with DocumentId because lot detail is keyed by transaction
        /// type, as it is in GetLotDetail.
        /// </summary>
        List<LotDetailDTO> GetSelectedMMDetailLotDetail(int BizTransactionTypeId, int DocumentId, IGenericLazyLoadingFrameDAL Generic, ICommonFunctionFrameDAL CommonFunctionFrameDAL, LoginDTO LoginDTO);
        /// <summary>
        /// ItemId is a string while the other ids are ints, so more than one item id may be passed
        /// in one value.
        /// </summary>
        List<MMHeadDTO> GetLoadSelectedMMHead(int DocumentId, int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, LoginDTO LoginDTO);
        /// <summary>
        /// LoadForPack and DocumentDetailId both default to -1. Any caller that relies on that
        /// default should treat -1 as "not supplied" when checking what it passes.
        /// </summary>
        List<MMDetailDTO> GetLoadNewSelectedMMDetail(int BizTransactionTypeId, int OUId, int StoreId, int DocumentId, int DestinationBizTransactionTypeId, int PartyId, LoginDTO LoginDTO, int LoadForPack = -1, int DocumentDetailId = -1);

        /// <summary>
        /// Same parameters as GetLoadSelectedMMHead, but the result is limited to the items given
        /// in ItemId.
        /// </summary>
        List<MMHeadDTO> GetLoadSelectedMMHeadWithSelectedItem(int DocumentId, int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, LoginDTO LoginDTO);

        /// <summary>
        /// This is the detail-level partner of GetLoadSelectedMMHeadWithSelectedItem, and ItemId is
        /// a string here as well.
        /// </summary>
        List<MMDetailDTO> GetLoadNewSelectedMMDetailWithSelectedItem(int BizTransactionTypeId, int OUId, int StoreId, int DocumentId, int DestinationBizTransactionTypeId, string ItemId, int PartyId, LoginDTO LoginDTO);

        /// <summary>
        /// Qty is a double, so comparing it against stored quantities can show floating-point
        /// rounding.
        /// </summary>
        List<MMHeadDTO> GetLoadSelectedItemAndQty(int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, double Qty, LoginDTO LoginDTO);
        /// <summary>
        /// BizTransactionTypes is a single string, which lets the call cover several transaction
        /// types at once.
        /// </summary>
        List<MMDetailDTO> GetLoadNewSelectedItemAndQty(int OUId, int StoreId, int DestinationBizTransactionTypeId, string ItemId, int PartyId, double Qty, string BizTransactionTypes, LoginDTO LoginDTO);

        /// <summary>
        /// Takes the same delivery-plan DTO list as UpdateMMDetailDeliveryType and returns only
        /// success or failure.
        /// </summary>
        bool Mmupdatefromdeliveryplan(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO);


        #endregion

        /// <summary>
        /// Gets MMHead SelectList for NCRSelectList
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>MMHeadDTOForNCR</returns>
        List<MMHeadDTOForNCR> MMHeadSelectListforNCR(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// The input list type is shared with Mmupdatefromdeliveryplan, so the same list can be
        /// passed to both methods.
        /// </summary>
        bool UpdateMMDetailDeliveryType(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO);
        /// <summary>
        /// Not paged, unlike the other CriteriaDTO lists, so the criteria alone must be enough to
        /// limit the size of the result.
        /// </summary>
        List<StockTransferPlanDTO> StockTransferPlanForMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #region TEMP Tables

        /// <summary>
        /// The TEMP Tables methods return strings used in the save path. The names indicate they
        /// are intended to run in sequence: create the temp table, insert into it, update, then
        /// drop it.
        /// </summary>
        string GetVehicleIdForMMSave(string VehicleNumber);

        /// <summary>
        /// Creates the temp table that the InserIntoTemp methods and the later updates depend on,
        /// so it must run before them.
        /// </summary>
        string TempTableCreateForMMHead();

        string InserIntoTempForMM();

        /// <summary>
        /// FieldsForTemp supplies the column list for the Oracle variant, and that list has to
        /// match the temp table's layout.
        /// </summary>
        string InserIntoTempForMMOracle(string FieldsForTemp);

        /// <summary>
        /// ItemIds is a single string and may hold several ids.
        /// </summary>
        string GetItemDetailsForMMSave(string ItemIds);

        /// <summary>
        /// AllotedHeaderObjectId is used here in the form it is spelled in the signature.
        /// </summary>
        string GetPrimaryDocumentNumberForMMSave(int AllotedHeaderObjectId);
        string GetDeliveryOUForMMSave(LoginDTO LoginDTO);

        string TempInserIntoTempForMMOracle();

        string LastPurcahseRateUpdateForMM(LoginDTO LoginDTO);

        string ItemLastPurcahseRateUpdateForMMOracle();

        string ItemOULastPurcahseRateUpdateForMMOracle(LoginDTO LoginDTO);

        /// <summary>
        /// Drops the temp table once the save steps are done. Calling any of the steps above after
        /// this would fail for want of the table.
        /// </summary>
        string DropTempTableForSave();

        string GetInterMMBizIdForMMSAVE(int PartyId);

        string GetBizTypeDetailsForInterMMSave(int InterBiztransactionId, int OuId, LoginDTO LoginDTO);

        string GetPartyForInterCompanyMMSave(LoginDTO LoginDTO);

        string AddressAssigningForInterMMSAVE(int PartyBranchId);

        /// <summary>
        /// GSTDocumentIds is a single string and may list several documents.
        /// </summary>
        string UpdateGSTAdvancePostingForMM(string GSTDocumentIds);

        /// <summary>
        /// Returns a bool, unlike the string-returning methods around it. It can also take part in
        /// the caller's transaction through SameTransaction.
        /// </summary>
        bool DeleteMMHeadTailsForOracle(int MMHeadId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        string UpdateGateEntryForMMHeadSave(int GateEntryId);

        string InterOUFORMM(int OuId);

        string UpdatePackingForMMHeadSave(int PackingId);

        /// <summary>
        /// Links consumption to a saved document, so the document must exist before this is called.
        /// </summary>
        string ConsumptionUpdateForMM(int DocumentId, LoginDTO LoginDTO);

        string ServiceRuleUpdateFromMM(int DocumentDetailId, int ServiceRuleId, LoginDTO LoginDTO);

        #region SalesQuote sales rate updation

        /// <summary>
        /// Updates the sales rate for sales quot.
        /// </summary>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string UpdateSalesRateForSalesQuot(LoginDTO LoginDTO);

        /// <summary>
        /// Updates the sales rate for sales quot for mm oracle.
        /// </summary>
        /// <returns>System.String.</returns>
        string UpdateSalesRateForSalesQuotForMMOracle();

        /// <summary>
        /// Updates the sales rate for sales quot for mm oracle.
        /// </summary>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string UpdateSalesRateForSalesQuotForMMOracle(LoginDTO LoginDTO);

        #endregion

        #region Balance Quantity Updation For BOMS and PR

        /// <summary>
        /// Updates the balance quantity for document.
        /// </summary>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        bool UpdateBalanceQuantityForDocument(LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// Billdocuments the update from mm.
        /// </summary>
        /// <param name="DocumentId">The document id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string BillDocumentUpdateFromMM(int DocumentId, string MonthlyAttendanceId, LoginDTO LoginDTO);

        #endregion

        /// <summary>
        /// Gets the MM for consumption bom.
        /// </summary>
        /// <param name="DocumentId">The document id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMDetailDTO&gt;.</returns>
        List<MMDetailDTO> GetMMForConsumptionBOM(int DocumentId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the mismatch from physical stock.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMDetailDTO&gt;.</returns>
        List<MMDetailDTO> GetMismatchFromPhysicalStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// sentquantity is a decimal while other quantities in this interface are doubles, so
        /// callers passing one to the other need a conversion.
        /// </summary>
        string ProjectPlanQuantityUpdateForMM(int DocumentDetailId, decimal sentquantity, LoginDTO LoginDTO);

        #region View ProformaInvoice (GETVIEW)

        /// <summary>
        /// Gets the Proforma Invoice Details.
        /// </summary>
        /// <returns>List&lt;ProformaInvoiceDTO&gt;.</returns>
        List<ProformaInvoiceDTO> GetProformaInvoiceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;ProformaInvoiceDTO&gt;.</returns>
        List<ProformaInvoiceDTO> GetServiceAttendanceInvoiceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// Gets the claim invoice details.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;ProformaInvoiceDTO&gt;.</returns>
        List<ProformaInvoiceDTO> GetClaimInvoiceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Updates the claims in mm.
        /// </summary>
        /// <param name="DocumentId">The document id.</param>
        /// <param name="claimids">The claim ids.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string ClaimUpdateinMM(int DocumentId, string claimids, LoginDTO LoginDTO);


        /// <summary>
        /// Updates the trip from transaction update.
        /// </summary>
        /// <param name="TripId">The trip id.</param>
        /// <param name="DocumentId">The document id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string TripUpdateToMM(string TripId, int DocumentId, int receivablepayable, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the advance payment for mm.
        /// </summary>
        /// <param name="PaymentDTO">The payment dto.</param>
        /// <returns>System.String.</returns>
        string GetAdvancePaymentForMM(PaymentDTO PaymentDTO);

        /// <summary>
        /// Gets the mm to claim details.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;MMToClaimDTO&gt;.</returns>
        List<MMToClaimDTO> GetMMToClaimDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the sales invoice generation details.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;ProformaInvoiceDTO&gt;.</returns>
        List<ProformaInvoiceDTO> GetSalesInvoiceGenerationDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Updates the original document ids.
        /// </summary>
        /// <param name="DocumentId">The document id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string UpdateOriginalDocumentIds(int DocumentId, string DocumentDetailIds, LoginDTO LoginDTO);

        /// <summary>
        /// Gets the sales order sales invoice generation details.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;ProformaInvoiceDTO&gt;.</returns>
        List<ProformaInvoiceDTO> GetSalesOrderSalesInvoiceGenerationDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #endregion View ProformaInvoice (GETVIEW)

        #region SalesQuote purchase cost and nlc updation

        /// <summary>
        /// Updates the Purchase Cost And NLC for sales quot for mm oracle.
        /// </summary>
        /// <returns>System.String.</returns>
        string ItemPurchaseCostNLCUpdateForMMOracle();

        /// <summary>
        /// Updates the Purchase Cost And NLC for sales quot for mm oracle.
        /// </summary>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        string ItemOUPurchaseCostNLCUpdateForMMOracle(LoginDTO LoginDTO);

        #endregion

        /// <summary>
        /// Changes the document status through a dedicated DTO rather than through the full
        /// MMHeadDTO.
        /// </summary>
        bool UpdateDocumentStatusMMhead(StatusUpdateMMHeadDTO StatusUpdateMMHeadDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Paged with the usual pair, and the list is taken at detail level, not header level.
        /// </summary>
        List<MMHeadDetailPicklistDTO> MMHeadDocumentDetailPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Paged like the other lists, but it returns an IList instead of a List.
        /// </summary>
        IList<TransferMaterialAgainstWorkOrderDTO> TransferMaterialAgainstWorkOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #region Purchase Requisition to Purchase Order

        /// <summary>
        /// Gets the prrelease proforma invoice details.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>       
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;ProformaInvoiceDTO&gt;.</returns>
        List<ProformaInvoiceDTO> PrToPoProcedureDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #endregion Purchase Requisition to Purchase Order

        #region Sales Order to Purchase Order

        /// <summary>
        /// Gets the prrelease proforma invoice details.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>       
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;ProformaInvoiceDTO&gt;.</returns>
        List<ProformaInvoiceDTO> SOToPoProcedureDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #endregion Sales Order to Purchase Order


        /// <summary>
        /// AdvanceDocumentId identifies the advance document. The balance comes back as a string,
        /// not a number.
        /// </summary>
        string GetBalanceAdvanceAmount(int AdvanceDocumentId);

        /// <summary>
        /// Paged selection of machine advice rows for mapping.
        /// </summary>
        List<MachineMappingSODTO> GetMachineAdviceForMapping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #region Reports

        /// <summary>
        /// Gets the expiry to return detail.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>List&lt;ProformaInvoiceDTO&gt;.</returns>
        List<ProformaInvoiceDTO> ExpiryToReturnDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #endregion Reports

        #region
        /// <summary>
        /// Has the same signature as GetListItemReasonDTO. Check the implementation before swapping
        /// one for the other, since the two may not return the same set.
        /// </summary>
        List<ItemReasonDTO> GetItemReasonDTO(int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO);

        /// <summary>
        /// Has the same parameters as GetItemReasonDTO. The two are told apart only by name.
        /// </summary>
        List<ItemReasonDTO> GetListItemReasonDTO(int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO);

        #endregion

        #region INDENT TO OUTWORD CHALLAN

        /// <summary>
        /// Behaves like GetLoadSelectedMMHead, but with an added CriteriaDTO for further filtering.
        /// </summary>
        List<MMHeadDTO> GetLoadSelectedMMHeadWithAdvanceFilter(int DocumentId, int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Behaves like GetLoadSelectedItemAndQty, with an added CriteriaDTO filter.
        /// </summary>
        List<MMHeadDTO> GetLoadSelectedItemAndQtyAdvanceFilter(int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, double Qty, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #endregion

        #endregion

        #endregion
    }
}
