using System;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.Lock
{
    /// <summary>
    /// Checks that documents of a transaction type dated on a day are not locked.
    /// </summary>
    public interface ILockChecking
    {
        /// <summary>
        /// Throws MethodNotAllowedException when the type's documents are locked up to a date on
        /// or after Date (MBIZTRANSACTIONTYPE.LOCKUPTODATE).
        /// </summary>
        void LockCheckingValidation(int BizTransactionTypeId, DateTime Date, LoginDTO LoginDTO);
    }
}
