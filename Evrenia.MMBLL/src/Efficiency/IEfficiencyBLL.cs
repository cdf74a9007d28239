/*
 * Efficiency upkeep: save returning an int, delete by id returning a bool, and a list lookup by
 * criteria returning a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Efficiency;

namespace Evrenia.MMBLL.Efficiency
{
    public interface IEfficiencyBLL
    {
        int SaveEfficiency(EfficiencyDTO EfficiencyDTO, LoginDTO LoginDTO);//New
        bool DeleteEfficiency(int EfficiencyId, LoginDTO LoginDTO);//New
        string GetSelectListEfficiency(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}
