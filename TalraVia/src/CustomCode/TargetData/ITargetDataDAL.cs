/*
 * A single paged query that loads budget rows as TargetDataTempDTO. It uses the FirstNumber,
 * MaxResult, CriteriaDTO, LoginDTO and optional Count shape.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.TargetData;
using System.Collections.Generic;

namespace TalraVia.CustomCode.TargetData
{
    /// <summary>
    /// Interface class for TargetDataDAL
    /// </summary>
    public interface ITargetDataDAL
    {
        List<TargetDataTempDTO> LoadBudgetData(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    }
}
