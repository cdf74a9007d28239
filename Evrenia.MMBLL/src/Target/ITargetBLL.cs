/*
 * Declares a single criteria-based select list of targets, returned as a string.
 */
using TalraVia.DTO.Target;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.ServiceModel;

namespace Evrenia.MMBLL.Target
{
    public interface ITargetBLL
    {
        [OperationContract]
        string GetSelectListTarget(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
