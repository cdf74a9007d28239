/*
 * Declares data access for bills of resource. Two deletes return a bool: one is keyed by an item
 * id and the other by a list of DTOs. The rest are criteria-driven loads of bill of resource
 * entities, pick lists of employees, resources, machines, assets and versions, and routing-version
 * details. Every member takes a LoginDTO as its last argument.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco;
using TalraVia.DTO.BIllOfResource;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.PayrollDAL.DTO.Employee;
using Evrenia.CostingDAL.DTO.ResourceType;
using TalraVia.DTO.Machine;
using Evrenia.FMDAL.DTO.Asset;


namespace TalraVia.CustomCode.BillOfResource
{
    public interface IBillOfResourceDAL
    {
         bool DeleteBillOfResourceOnResourceType(int ItemId, LoginDTO LoginDTO);
         bool DeleteBillOfResourceOnDetail(List<BillOfResourceDTO> BillOfResourceDTOs, LoginDTO LoginDTO);
         /// <summary>
         /// Returns Poco entities rather than DTOs, as an IList; GetWorkCenterRouting does the same
         /// with RoutingVersionDetail.
         /// </summary>
         IList<TalraVia.Poco.BillOfResource> GetBillOfResource(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
         IList<TalraVia.Poco.BillOfResource> GetBillOfResourceWorkCenterWise(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
         List<EmployeePicklistDTO> GetEmployeeOnCriteria(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
         List<ResourcePicklistDTO> GetResourceOnCriteria(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
         List<MachinePicklistDTO> GetMachineOnCriteria(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
         /// <summary>
         /// Pairs with GetRoutingVersionBasedDetailsWorkCenterWise, just as GetBillOfResource pairs
         /// with its work-center-wise form; both members of each pair return the same type.
         /// </summary>
         List<BillOfResourceCustomDTO> GetRoutingVersionBasedDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
         List<BillOfResourceCustomDTO> GetRoutingVersionBasedDetailsWorkCenterWise(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
         List<BillOfResourcePicklistDTO> BillOfResourceVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);   
         IList<RoutingVersionDetail> GetWorkCenterRouting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
         List<AssetPicklistDTO> GetAssetOnCriteria(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

    }
}
