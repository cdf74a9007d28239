/*
 * Declares data-access members for resource punching: machine and employee picklists, a resource
 * status list and a punch report. The first three take only criteria and login. The report adds
 * FirstNumber, MaxResult and an optional Count that defaults to false.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ResourcePunch;
using Evrenia.PayrollDAL.DTO.Employee;
using TalraVia.DTO.Machine;
using Omu.ValueInjecter;
using Evrenia.AdminDAL.DTO;

namespace TalraVia.CustomCode.ResourcePunch
{
    /// <summary>
    /// Interface of Resource Punch.
    /// </summary>
    public interface IResourcePunchDAL
    {
        /// <summary>
        /// The DTO types in this interface are written unqualified and resolve through the using
        /// directives. Adding another using that declares a type with the same name would make the
        /// reference ambiguous and stop compilation.
        /// </summary>
        List<MachinePicklistDTO> MachinePicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<EmployeePicklistDTO> EmployeePicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<ResourceStatusDTO> ResourceStatus(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<ResourcePunchReportDTO> GetResourcePunchReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
    }
}
