using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.CustomCode.Authentication
{
    /// <summary>
    /// Who a user is.
    /// </summary>
    public interface IAuthenticationDAL
    {
        /// <summary>The id of the user of the code (MUSER.USERCODE); NotFoundException where there is none.</summary>
        int GetUserId(LoginDTO LoginDTO, string UserCode);
    }
}
