/*
 * Declares save, delete and get of a packing by integer PackingId, a set of paged reports,
 * pack-number lookups and updates, and bin confirmation, each taking a LoginDTO. The paged reports
 * share one shape: FirstNumber and MaxResult, then CriteriaDTO and LoginDTO, then a Count flag
 * that defaults to false.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Pack;
using System.Collections.Generic;

namespace Evrenia.MMBLL.Packing
{
  public interface IPackingBLL
  {
    #region Save Method

    /// <summary>
    /// GenLazy defaults to null. The default used when it is omitted comes from this interface only
    /// for calls made through an IPackingBLL reference.
    /// </summary>
    string PackingSave(PackingDTO PackingDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenLazy = null);

    #endregion

    #region Delete Method

    bool PackingDelete(int PackingId, LoginDTO LoginDTO);

    #endregion

    #region Select List Method
    string GetSelectListPacking(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    #endregion

    #region Get Method

    string GetPacking(int PackingId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);

    #endregion

    #region GetMaxPackNumberAttributes
    /// <summary>
    /// Takes ItemId, LotId, PackId and SKUId like GetMaxPackNumberAndLastNo, plus a leading
    /// BizTransactionTypeId that the other lacks.
    /// </summary>
    string GetMaxPackNumberAttributes(int BizTransactionTypeId, int ItemId, int LotId, int PackId, int SKUId, LoginDTO LoginDTO);
    #endregion
    #region GetPackingReport
    string GetPackingProduction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    #endregion
    #region GetMaxPackNumberAndLastNo
    string GetMaxPackNumberAndLastNo(int ItemId, int LotId, int PackId, int SKUId, LoginDTO LoginDTO);
    #endregion
    string GetPackTypeWiseStock(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    /// <summary>
    /// Unlike GetPackTypeWiseStock, it takes no paging or Count arguments, only criteria and login.
    /// </summary>
    string GetPackWiseStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

    string GetPackingProductionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


    #region Packaging
    string GetPackagingPacking(int PackingId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
    string GetPackagingPickSlip(int PackingId, LoginDTO LoginDTO);
    string PicklistDocumentItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    /// <summary>
    /// PackingId is a string here, while the other methods in this interface take it as an int, so
    /// callers must pass it as text.
    /// </summary>
    string GetMMDetailFromPacking(string PackingId, int BizTransactionTypeId, int PartyId, LoginDTO LoginDTO);
    #endregion

    #region Adhoc Report

    string GetPieceSplitReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    #endregion

    #region MultipleOUPackingSave
    /// <summary>
    /// Takes a list of PackingDTO and returns a single string, not one result per element.
    /// </summary>
    string MultiplePackingSave(List<PackingDTO> PackingDTOs, LoginDTO LoginDTO);
    #endregion

    string GetBatchNumberReleatedDetails(string BatchNumber, LoginDTO LoginDTO);
    string UpdateActualQuantity(List<UpdatePackingSlipDTO> UpdatePackingSlipDTOs, LoginDTO LoginDTO);
    string DeletePackingFromPickSlip(int PackingId, LoginDTO LoginDTO);
    string GetPackNumberRelatedDetails(string PackNumber, int BiztransactionTypeId, LoginDTO LoginDTO);
    #region Bin Confirmation
    string BinConfirmation(int Type, List<BinConfirmationDTO> BinConfirmationDTOs, LoginDTO LoginDTO);
    #endregion
    string PackNumberRelatedDetails(PackNumberDTO PackNumberDTO, LoginDTO LoginDTO);
    string UpdateGivenPackNumberStatus(int PackingId, int PackNumberId, LoginDTO LoginDTO);
    /// <summary>
    /// Quantity is a double, unlike the integer identifiers beside it.
    /// </summary>
    string UpdatePackNumberQuantityAndDeletePackNumber(int Type, int PackNumberId, double Quantity, LoginDTO LoginDTO);

  }
}
