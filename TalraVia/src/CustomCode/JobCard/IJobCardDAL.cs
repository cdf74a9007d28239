/*
 * Declares job card data access: deleting the details under a job card id, and reading job cards
 * for a select list through a CriteriaDTO filter and the caller's LoginDTO.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using TalraVia.DTO.JobCard;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.JobCard
{
    public interface IJobCardDAL
    {
          //--DeleteJobCardDetails
        string DeleteJobCardDetails(int JobCardId);

        //-- GetSelectListJobCard
        List<JobCardPicklistDTO> GetSelectListJobCard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
