/*
 * Declares a single data-access contract that returns collection detail report rows for the given
 * criteria and login, one page at a time.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Collection;


namespace TalraVia.CustomCode.Collection
{
    /// <summary>
    /// Contract for the paged collection detail report.
    /// </summary>
    public interface ICollectionDAL
    {

        /// <summary>
        /// FirstNumber and MaxResult set the page window over matching rows; unlike GetMISReport,
        /// this method takes no Count flag.
        /// </summary>
        List<CollectionDetailReportDTO> GetCollectionDetailReport(int FirstNumber, int MaxResult,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
  
    }
}
