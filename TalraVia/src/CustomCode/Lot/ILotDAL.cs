/*
 * Declares lot data access: several delete paths for lots and their details, a paged picklist of
 * lots pending consumption, opening-stock lot details, a lot type update, and lookups of the
 * highest lot number attributes. The delete and update methods take plain ids without a LoginDTO,
 * while the reads take one.
 */
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using TalraVia.DTO.Lot;
using TalraVia.DTO.LotDetail;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.Lot
{
    public interface ILotDAL
    {
          //--DeleteLotWithDetails
        string DeleteLotWithDetails(int LotId);

        //--DeleteLotDetail
        string DeleteLotDetail(int LotId);

        //--DeleteLot
        string DeleteLot(int LotId);

        //--DeleteLotDetailBasedOnObjectDatas
        string DeleteLotDetailBasedOnObjectDatas(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId,
            int ObjectTypeId);


        #region Full Lot Details
//-- GetLotSelectListForQuantity for consuming lot Based on Item
        List<LotDetailPendingPicklistDTO> GetLotSelectListForQuantity(int FirstNumber, int MaxResult,
            CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);



        /// <summary>
        /// Returns Poco.LotDetail entities rather than DTOs.
        /// </summary>
        IList<Poco.LotDetail> GetLotDetailForOpeningStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #endregion

        // To Update LotType
        string UpdateLotType(int FromNumber, int LotTypeId);
        /// <summary>
        /// Returns a single LotNumberAttributeDTO for an item and SKU pair, not a list.
        /// </summary>
        LotNumberAttributeDTO GetMaxLotNumberAttributes(int ItemId, int SKUId, LoginDTO LoginDTO);

        List<LotMaxNoDTO> GetFromNoFromLotFunction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
