using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.VnoGeneration
{
    /// <summary>
    /// Hands out document numbers (voucher numbers) from the auto-number series of a transaction type.
    /// </summary>
    public interface IVnoGenerationDLL
    {
        /// <summary>
        /// The next number of the type's series: the type's code, a slash and the running number.
        /// Works in the given DAL when there is one, else in a session of its own.
        /// </summary>
        string GetNextVno(int BizTransactionTypeId, DateTime Date, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);

        /// <summary>
        /// As GetNextVno, reading the type and drawing the number in the caller's session (the DAL must
        /// be given), so the number commits or rolls back with the caller's document.
        /// </summary>
        string GetNextVnoWithSameSession(int BizTransactionTypeId, DateTime Date, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
    }
}
