using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Beam
{
    /// <summary>
    /// Business contract for warp beams of a design; results come back as serialized JSON.
    /// </summary>
    public interface IBeamBLL
    {
        string GetBeamListForDesign(int DesignId, LoginDTO LoginDTO);
        string GetListOfBeams(int DesignId, LoginDTO LoginDTO);
    }
}
