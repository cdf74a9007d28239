/*
 * Declares helper operations that form, adjust and post MMHeadDTOs, vouchers, payments and charge
 * lists, and most of them take and return an MMHeadDTO. Every member takes a LoginDTO. All members
 * except ItemPartyPostingAsync and GenerateMMHeadDTO accept an IGenericLazyLoadingFrameDAL. It is
 * optional with a null default except in FormDimesionForVoucher and
 * VoucherAutoBillAllocationFormation, where it is required.
 */
#region Using Directives
using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.Payment;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MRPRun;
#endregion

namespace Evrenia.MMBLL.MMHead
{
    public interface IMMHeadLib
    {
        MMHeadDTO FormMMHead(List<MRPActionDTO> MRPActionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        /// <summary>
        /// Despite the Async suffix, this returns a plain bool rather than a Task, so callers
        /// receive the result synchronously.
        /// </summary>
        bool ItemPartyPostingAsync(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Takes the document number as a separate string and a list of BIZTransactionType POCOs,
        /// while the voucher-forming members take a single BIZTransactionType.
        /// </summary>
        bool FAMPosting(MMHeadDTO MMHeadDTO, string documentnumber, IList<BIZTransactionType> BIZTransactionType, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal2 = null);
        int VehicleFormAndSave(string VehicleNumber, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null);
        /// <summary>
        /// Has the same signature as VoucherFormingFromMMHeadProcedureBased, so either can be
        /// called with the same arguments.
        /// </summary>
        MMHeadDTO VoucherFormingFromMMHead(MMHeadDTO MMHeadDTO, string DocumentNumber, BIZTransactionType biztype, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null);
        MMHeadDTO VoucherFormingFromMMHeadProcedureBased(MMHeadDTO MMHeadDTO, string DocumentNumber, BIZTransactionType biztype, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null);
        /// <summary>
        /// Takes the VoucherDTO to work on and returns a VoucherDTO, with StoreId passed apart from
        /// the MMHeadDTO.
        /// </summary>
        VoucherDTO FormDimesionForVoucher(MMHeadDTO MMHeadDTO, int StoreId, VoucherDTO VoucherDTO, IGenericLazyLoadingFrameDAL GenericLazy, LoginDTO LoginDTO);
        PaymentDTO FormingGSTAdvancePayment(MMHeadDTO MMHeadDTO, int BizTransactionTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null);
        /// <summary>
        /// mmheadinvoicedetailids is a string, while the other ids passed here are ints.
        /// </summary>
        MMHeadDTO FormingMMHeaderAndDetailChargeforBDC(MMHeadDTO MMHeadDTO, int OldDocumentId, int OldMMDetailItemId, int HeaderChargeId, int DetailChargeId, string mmheadinvoicedetailids, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        VoucherDTO VoucherAutoBillAllocationFormation(VoucherDTO VoucherDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy);
        MMHeadDTO AssignValueToChargeHeader(MMHeadDTO MMHeadDTO, int PartyBranchCurrencyId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        MMHeadDTO AssignValueToChargeDetail(MMHeadDTO MMHeadDTO, int PartyBranchCurrencyId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        /// <summary>
        /// Final is dynamic, so member access on it is resolved at run time and type errors appear
        /// only when the call executes. DetailChargesPostingForCosting declares the same parameter
        /// list.
        /// </summary>
        List<MMChargesDTO> DetailChargesPostingForAsynchMM(MMDetailDTO MMDetailDTO, List<MMChargesDTO> oldmmheadcharges, dynamic Final, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        MMHeadDTO AssignValueToChargeHeaderForAsync(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        /// <summary>
        /// GroupBy and From both default to empty strings.
        /// </summary>
        bool GenerateMMHeadDTO(CriteriaDTO CriteriaDTO, List<CustomMMFormationDTO> CustomMMFormationDTOs, LoginDTO LoginDTO, string GroupBy = "", string From = "");
        MMHeadDTO MMSKUGeneration(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        bool PreVoucherPostingFromMMHead(MMHeadDTO MMHeadDTO, BIZTransactionType BIZTransactionType, int initialid, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal2 = null);
        MMHeadDTO VoucherForAdvancedAccountPosting(MMHeadDTO MMHeadDTO, BIZTransactionType biztype, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null);

        List<MMChargesDTO> DetailChargesPostingForCosting(MMDetailDTO MMDetailDTO, List<MMChargesDTO> oldmmheadcharges, dynamic Final, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
    }
}
