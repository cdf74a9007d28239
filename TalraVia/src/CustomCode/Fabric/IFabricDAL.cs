/*
 * Declares the fabric data-access contract: two list lookups scoped by a LoginDTO, and a delete
 * that takes only the id and returns a string.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Fabric;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.Fabric
{
  public interface IFabricDAL
  {
    List<FabricConstructionCalculationDTO> GetFabricConstruction(int FabricId, LoginDTO LoginDTO);
    List<FabricPicklistDTO> GetSelectListFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    string DeleteFabricDetails(int FabricId);
  }

}
