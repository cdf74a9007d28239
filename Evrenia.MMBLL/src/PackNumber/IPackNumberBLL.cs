/*
 * Declares criteria lookups that return strings and list-based save and update operations that
 * return bool, all scoped by a LoginDTO.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Pack;


namespace Evrenia.MMBLL.PackNumber
{
    public interface IPackNumberBLL
    {
        #region Select List Method
        string GetSelectListPackNumber(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion

        #region Save or Update
        /// <summary>
        /// Takes a separate PackNumberId alongside the list, while SaveUpdatePackNumberShadeEntry
        /// takes only the list.
        /// </summary>
        bool SaveUpdatePackNumber(List<PackNumberDTO> PackNumberDTOs, int PackNumberId, LoginDTO LoginDTO);
        bool SaveUpdatePackNumberShadeEntry(List<PackNumberDTO> PackNumberDTOs, LoginDTO LoginDTO);
        #endregion
        string GetPacnumberAndLot(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetLoadPutAwayDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetLoadPutAwayBasedMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// UpdateBinDetailsInPackNumber and SavePutAwayBinLedger each take their own DTO list type
        /// and report a bool.
        /// </summary>
        bool UpdateBinDetailsInPackNumber(List<UpdatePackNumberDTO> UpdatePackNumberDTOs, LoginDTO LoginDTO);
        bool SavePutAwayBinLedger(List<PutAwayBinLedgerDTO> PutAwayBinLedgerDTOs, LoginDTO LoginDTO);
    }
}
