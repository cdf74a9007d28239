using Evrenia.CRMDAL.DTO.Action;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.CRMBLL.Action
{
    /// <summary>
    /// Activity entries (TACTION, TACTIONDETAIL): what a person did on which task and when.
    /// </summary>
    public interface IActionBLL
    {
        /// <summary>
        /// Saves an entry with its lines: a new one (TActionId 0) under a new number, an existing
        /// one when the version given is the stored one (then its lines are replaced by those
        /// given). Runs in the caller's session where one is given (the caller commits).
        /// Returns the entry id.
        /// </summary>
        int SaveAction(TActionDTO TActionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
    }
}
