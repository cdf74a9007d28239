using System.Collections.Generic;
using Evrenia.CRMDAL.DTO.Action;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.CRMDAL.CustomeCode.Action
{
    /// <summary>
    /// Reads of the activity entries.
    /// </summary>
    public interface IActionDAL
    {
        /// <summary>
        /// The activity register: the entries matching the criteria (OUId, PersonId, Status, and a
        /// day as PeriodFromDate/PeriodToDate epoch values: entries whose period covers it).
        /// </summary>
        List<ActivityRegisterDTO> GetActivityRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
