/*
 * Contract for work plans: a criteria-filtered select list returned as a string, and a save that
 * returns an int.
 */
using TalraVia.DTO.WorkPlan;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.WorkPlan
{
    public interface IWorkPlanBLL
    { 
        string GetSelectListWorkPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        int WorkPlanSave(WorkPlanDTO WorkPlanDTO, LoginDTO LoginDTO);
    }
}
