/*
 * Two contracts for MM head documents are declared here. IMMHeadTunedBLL gathers saving, invoice
 * and claim generation, posting, picklist and lookup operations. IMapMMHeadBLL gathers two
 * postings that each take a PostToMMFromSimpleDTO. Nearly every operation takes a LoginDTO along
 * with its input and hands back a bool or a string, so callers read the outcome from the return
 * value.
 */
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.PaymentTerm;
using TalraVia.DTO.Indent;

namespace Evrenia.MMBLL.MMHead
{
    public interface IMMHeadTunedBLL
    {
        /// <summary>
        /// Only MMHeadDTO and LoginDTO are required. A caller that leaves out the rest passes a
        /// null GenericDal, MultiVnoRequired false, NumberOfVno -1 and HeadCount 0, so those are
        /// the values an implementation receives in that case.
        /// </summary>
        string Save(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null, bool MultiVnoRequired = false, int NumberOfVno = -1, int HeadCount = 0);

        bool GenerateProformaInvoice(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Each Async-named method here takes one BillPassingAsyncDTO in place of its counterpart's
        /// CriteriaDTO and LoginDTO pair. It returns a plain bool rather than a Task, so the caller
        /// waits until that bool comes back.
        /// </summary>
        bool GenerateProformaInvoiceAsync(BillPassingAsyncDTO BillPassingAsyncDTO);

        bool GenerateSalesInvoiceTimeSheet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// The paging start is named FromNumber here, while TransferMaterialAgainstWorkOrder calls
        /// the same position FirstNumber. Both put the paging pair ahead of the criteria.
        /// </summary>
        string ContractPicklist(int FromNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        bool GenerateInvoiceForReceivablesPayables(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        bool GenerateSalesInvoiceClaim(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetPaymentTermsByMMheadId(PaymentTermDocumentDTO PaymentTermDocumentDTO, LoginDTO LoginDTO);

        bool GenerateMMToClaim(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        bool GenerateSalesInvoiceTimeSheetAsync(BillPassingAsyncDTO BillPassingAsyncDTO);

        bool GenerateMMToClaimAsync(BillPassingAsyncDTO BillPassingAsyncDTO);

        bool UpdateDocumentStatusMMhead(StatusUpdateMMHeadDTO StatusUpdateMMHeadDTO, LoginDTO LoginDTO);

        bool GenerateMaterialIndentForConsumablesBOM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string TransferMaterialAgainstWorkOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        bool GenerateProductionPlanBulkPost(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        bool GenerateProductionPlanBulkPostAsync(BillPassingAsyncDTO BillPassingAsyncDTO);

        bool SOAdvanceChecking(int DocumentId, LoginDTO LoginDTO);

        string GetListItemReasonDTO(int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO);

        string LoadSafetyQuantityLessThanStockItems(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetCallForMMLoad(int Type, int CallId, LoginDTO LoginDTO);

        string GenerateCostingToMM(int Type, int CostingId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GenerateOrderFromQuotation(int CostingId, int Type, LoginDTO LoginDTO);

        string PostMMToRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Unlike PostMMToRegister, this takes a single int DocumentId instead of criteria.
        /// GenericSession defaults to null when omitted.
        /// </summary>
        string PostMMToRegisterDocumentBased(int DocumentId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericSession = null);

        string AccountPostingFromFromFE(int IsSummary, MMHeadFEDTO MMHeadFEDTO, LoginDTO LoginDTO);
    }

    /// <summary>
    /// Both methods have the same parameter list, so only the method chosen tells them apart.
    /// </summary>
    public interface IMapMMHeadBLL
    {
        string PostToMM(PostToMMFromSimpleDTO PostToMMFromSimpleDTO,LoginDTO LoginDTO);

        string DOPostToMM(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, LoginDTO LoginDTO);
    }
}
