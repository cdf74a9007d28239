/*
 * Declares the resource-punch operations: saving lists of ResourcePunchDTO, reading punches by
 * work-order id, picklists and status queries that take criteria, and a paged report. Most results
 * come back as strings.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ResourcePunch;

namespace Evrenia.MMBLL.ResourcePunch
{
    public interface IResourcePunchBLL
    {
        string SaveResourcePunch(List<ResourcePunchDTO> ResourcePunchDTOs, LoginDTO LoginDTO);
        string GetResourcePunchOnWorkOrder(int WorkOrderId,LoginDTO LoginDTO);

        string MachinePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string EmployeePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string ResourceStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string ProductionBatchPostFromResourcePunch(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string ResourcePunchEmployeeStatus(ResourcePunchDTO ResourcePunchDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Takes the same list and login as SaveResourcePunch but returns bool rather than string,
        /// so callers switching between the two must change how they check the outcome.
        /// </summary>
        bool ResourcePunchNewSave(List<ResourcePunchDTO> ResourcePunchDTOs, LoginDTO LoginDTO);

        /// <summary>
        /// The only member here with the paging window and the optional Count flag.
        /// </summary>
        string GetResourcePunchReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


    }
}
