/*
 * Declares pattern data access: deleting a pattern's details by id, which returns a string, and a
 * paged pattern list report.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.Pattern;
using TalraVia.DTO.Stock;
using TalraVia.Poco;

namespace TalraVia.CustomCode.Pattern
{
    public interface IPatternDAL
    {
        string DeletePatternDetail(int PatternId);
        /// <summary>
        /// Takes an extra integer Type ahead of the paging arguments, and Count defaults to false.
        /// </summary>
        List<PatternListReportDTO> GETPatternReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    }
}
