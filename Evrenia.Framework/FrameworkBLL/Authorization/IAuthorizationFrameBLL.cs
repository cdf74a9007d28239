using System;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkBLL.Authorization
{
    /// <summary>
    /// What a user may do.
    /// </summary>
    public interface IAuthorizationFrameBLL
    {
        /// <summary>
        /// Throws MethodNotAllowedException unless the login's user holds the right to the
        /// operation on the web service (WebServiceConstant) for documents of the business
        /// transaction class dated Date.
        /// </summary>
        void CheckUserRights(int WebServiceId, int BIZTransactionClassId, DateTime Date, FrameworkEnumDTO.OperationType OperationType, LoginDTO LoginDTO);
    }
}
