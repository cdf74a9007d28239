using System;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminBLL.BIZTransactionType
{
    /// <summary>
    /// Checks made against the settings of a business transaction type.
    /// </summary>
    public interface IBIZTransactionTypeBLL
    {
        /// <summary>
        /// Throws MethodNotAllowedException when a document of the type dated Date may not be
        /// saved or changed (the operation): the date must lie in the type's period and not
        /// further back than the type's back-date days.
        /// </summary>
        void CheckBackDateSettings(DateTime Date, int BizTransactionTypeId, FrameworkEnumDTO.OperationType OperationType, LoginDTO LoginDTO);
    }
}
