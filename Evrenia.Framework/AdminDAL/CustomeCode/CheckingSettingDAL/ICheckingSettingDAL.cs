using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.CheckingSetting;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.CheckingSettingDAL
{
    /// <summary>
    /// Reads the checks set up for business transaction types.
    /// </summary>
    public interface ICheckingSettingDAL
    {
        /// <summary>
        /// The checks of the settings matching the criteria (fields BIZTransactionClassId, BIZTransactionTypeId).
        /// </summary>
        List<CheckingSettingDetailDTO> GetCheckingSettingDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
