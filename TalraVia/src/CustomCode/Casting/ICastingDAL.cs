/*
 * Declares casting lookups driven by criteria and a login: pouring details, previous castings, and
 * parameter and HeatLaddelPicklist pick lists. FlashDetails takes only a login and returns a
 * string.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Casting;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Parameter;
using System.Data.SqlClient;
using TalraVia.DTO.Heat;

namespace TalraVia.CustomCode.Casting
{
    public interface ICastingDAL
    {
        List<CastingDetailDTO> GetPouringDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string FlashDetails(LoginDTO LoginDTO);
        List<PreviousCastingDTO> GetPreviousCastingDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<ParameterPicklistDTO> GetParameterPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<HeatLaddelPicklistDTO> HeatLaddelPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
