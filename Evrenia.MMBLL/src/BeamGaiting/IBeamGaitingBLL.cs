using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.BeamGaiting;

namespace Evrenia.MMBLL.BeamGaiting
{
    /// <summary>
    /// Business contract for beam gaiting: save, the select list, and the beams of a work center
    /// that are gaited or running out, as serialized JSON.
    /// </summary>
    public interface IBeamGaitingBLL
    {
        int Save(BeamGaitingDTO BeamGaitingDTO, LoginDTO LoginDTO);
        string GetSelectListBeamGaiting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetBeamListForWorkCenter(int WorkCenterId, LoginDTO LoginDTO);
        string GetBeamListForRunOut(int WorkCenterId, LoginDTO LoginDTO);
    }
}
