/*
 * Declares the lot operations a caller can run. Most of them take a LoginDTO and return a string,
 * while LotSave returns an int and LotDetailSave, Delete and UpdateMrpFromLot return a bool. The
 * two save methods accept an optional IGenericLazyLoadingFrameDAL that defaults to null, so
 * callers without one can leave it out.
 */
#region Using Directives
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Lot;
using TalraVia.DTO.LotDetail;
#endregion

namespace Evrenia.MMBLL.Lot
{
    public interface ILotBLL
    {
        /// <summary>
        /// Shares its exact parameter list (FirstNumber, MaxResult, CriteriaDTO, LoginDTO, and
        /// IsCount defaulting to false) with GetLotSelectListForQuantity and
        /// GetSelectListLotWithAddon.
        /// </summary>
        string GetSelectListLot(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        int LotSave(LotDTO LotDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);

        /// <summary>
        /// LotTag defaults to 0 and GenericDal to null, and the outcome for the whole list of
        /// LotDetailDTOs comes back as a single bool.
        /// </summary>
        bool LotDetailSave(List<LotDetailDTO> LotDetailDTOs, LoginDTO LoginDTO, int LotTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null);

        bool Delete(int LotId, LoginDTO LoginDTO);

        string GetLotSelectListForQuantity(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        string GetLotDetailForOpeningStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// The only member without a LoginDTO; it takes just an int Type.
        /// </summary>
        string SpecailCharacter(int Type);

        string GetMaxLotNumberAttributes(int ItemId, int SKUId, LoginDTO LoginDTO);

        string GetFromNoFromLotFunction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetLotDocumentNoFromMarked(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        bool UpdateMrpFromLot(LotDTO LotDTO, LoginDTO LoginDTO);

        string PostToTLotInfoFromFE(LotSimplifieddDTO LotSimplifieddDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Takes the same LotId and LoginDTO pair as DeleteTLotInfoFromFE and returns a string,
        /// whereas Delete returns a bool.
        /// </summary>
        string GetTLotInfoFromFE(int LotId, LoginDTO LoginDTO);
        string DeleteTLotInfoFromFE(int LotId, LoginDTO LoginDTO);
        string GetSelectListLotWithAddon(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);
    }
}
