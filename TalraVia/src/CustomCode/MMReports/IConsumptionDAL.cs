/*
 * Declares two consumption report queries, one returning detail rows and one returning summary
 * rows, each taking the same type, paging, criteria and login arguments.
 */
namespace TalraVia.CustomCode.MMReports
{
    #region Using Directives.

    using System.Collections.Generic;

    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.Stock;

    #endregion

    /// <summary>
    /// Interface IConsumptionDAL
    /// </summary>
    public interface IConsumptionDAL
    {
        /// <summary>
        /// Count is optional and is false when the caller leaves it out.
        /// </summary>
        List<ConsumptionDetailDTO> GetConsumptionDetail(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes its parameters in the same order as the detail query.
        /// </summary>
        List<ConsumptionSummaryDTO> GetConsumptionSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
