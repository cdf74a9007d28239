/*
 * Declares pack-number data access for the login context: a picklist, a pack-number-with-lot list
 * and put-away detail loads driven by a CriteriaDTO, plus an update of one PackNumberId that
 * returns a string.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.Pack;
using TalraVia.Poco;

namespace TalraVia.CustomCode.PackNumber
{
    public interface IPackNumberDAL
    {
        List<PackNumberPicklistDTO> GetPackNumberSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string UpdatePackNumber(int PackNumberId, LoginDTO LoginDTO);
        List<PackNumberLotPicklistDTO> GetPacnumberAndLot(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<PutAwayDTO> GetLoadPutAwayDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<PutAwayDTO> GetLoadPutAwayBasedMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
