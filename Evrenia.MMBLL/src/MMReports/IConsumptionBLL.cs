/*
 * Consumption reporting offers a detail query and a summary query with identical parameters. Each
 * is paged by FirstNumber and MaxResult, returns a string, and has a Count flag that defaults to
 * false.
 */
using System;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMReports;

namespace Evrenia.MMBLL.MMReports
{
    public interface IConsumptionBLL
    {
        string GetConsumptionDetail(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetConsumptionSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
