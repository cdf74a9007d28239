using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MaintenanceDAL.DTO.Claim;

namespace Evrenia.MaintenanceBLL.Claim
{
    /// <summary>
    /// Expense claims (TCLAIM, TCLAIMDETAIL).
    /// </summary>
    public interface IClaimBLL
    {
        /// <summary>
        /// Saves a new claim with its lines, numbered by its transaction type, and links the
        /// document line it was raised from (TMMDETAIL.CLAIMID). Runs in the caller's session
        /// where one is given (the caller commits). Returns the claim id.
        /// </summary>
        int SaveClaim(ClaimDTO ClaimDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
    }
}
