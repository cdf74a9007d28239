/*
 * Declares data access for pack numbers and pack details. Lookups return DTO lists or
 * Poco.PackNumber entities. Update, delete and revert operations return strings and are keyed by
 * business transaction, object header and object type ids. Two report queries take a FirstNumber
 * and MaxResult window. Most calls take the LoginDTO alongside their filters, and the lookups
 * accept an IGenericLazyLoadingFrameDAL that defaults to null.
 */
using System.Collections.Generic;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.Pack;
using TalraVia.Poco;

namespace TalraVia.CustomCode.PackDetail
{
    public interface IPackDetailDAL
    {
        List<PackNumberDTO> GetPackNumberList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Takes seven integer ids (OUId, store, work centre, party branch, item, SKU and lot) plus
        /// the login, and the lazy-loading argument may be left out.
        /// </summary>
        IList<Poco.PackNumber> GetPackNumber(int OUId, int StoreId, int WorkCenterId, int PartyBranchId, int ItemId, int SKUId, int LotId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null);
        /// <summary>
        /// If a caller leaves out GoodQty, RejectQty or WorkCenterId, each arrives as -1, while
        /// PackStatus and Pick arrive as 0, so an implementation sees -1 rather than zero for those
        /// three.
        /// </summary>
        string UpdateQueryForPackNumber(int PackNumberId, int EntityId, string Status, double NetQuantity, int StoreId, double GoodQty = -1, double RejectQty = -1, int PackStatus = 0, int WorkCenterId = -1, double Pick = 0.0);
        string DeletePackDetail(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId);
        /// <summary>
        /// PackNumberIds is passed as one string rather than a collection of ids.
        /// </summary>
        string DeletePackNumber(string PackNumberIds);
        List<PackDetailDTO> GetPackDetailList(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Genericlazy = null);
        IList<Poco.PackNumber> GetPackNumberBasedOnPackNumber(string PackNumber, int LotId, int ItemId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null);
        string UpdatePackNumberStatusToInActive(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId);
        string RevertStatusForPackNumber(string Status, int PackNumberId);
        string OuLevelSettingReverseSlNo(int OuId, LoginDTO LoginDTO);
        List<PackDetailDTO> GetPackDetailListForInspection(int PackNumberId, int ObjectHeaderTypeId, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Genericlazy = null);
        /// <summary>
        /// Count defaults to false, as in the other paged report queries.
        /// </summary>
        List<PendingSaleOrderPackingDTO> GetPendingSaleOrderPacking(int FirstNumber, int MaxResult,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<SaleOrderPackedandnotInvoicedReportDTO> GetSaleOrderPackedandnotInvoicedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
