/*
 * Casting operations: saving, fetching and paged listing of castings, plus pourings saved as a
 * list of casting details. Pouring details, previous casting details and parameter picklists are
 * read by criteria and come back as strings.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Casting;

namespace Evrenia.MMBLL.Casting
{
    public interface ICastingBLL
    {
        string SaveCasting(CastingDTO CastingDTO, LoginDTO LoginDTO);//New
        string GetSelectListCasting(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);//New
        string GetCasting(int CastingId, LoginDTO LoginDTO);//New
        /// <summary>
        /// Saves a whole list of detail rows and gives back only a bool.
        /// </summary>
        bool SavePouring(List<CastingDetailDTO> CastingDetailDTOs, LoginDTO LoginDTO);//New
        string GetPouringDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetPreviousCastingDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetParameterPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
