/*
 * Declares the fabric business-layer contract for saving and deleting fabric records, fetching a
 * select list and a report, and computing construction figures for an order quantity, with
 * separate warping and weaving variants. Every member takes a LoginDTO. Save returns an int and
 * Delete a bool, while every query returns its data as a string.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Fabric;

namespace Evrenia.MMBLL.Fabric
{
    public interface IFabricBLL
    {
        int Save(FabricDTO FabricDTO, LoginDTO LoginDTO);
        bool Delete(int FabricId, LoginDTO LoginDTO);
        string GetSelectListFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetFabricConstruction(int OrderQty, int FabricId, LoginDTO LoginDTO);
        /// <summary>
        /// Unlike GetFabricConstruction, this receives the construction rows as a list of
        /// FabricConstructionCalculationDTO rather than a FabricId. The warping and weaving
        /// calculation members below have the same shape.
        /// </summary>
        string GetFabricConstructionCalulation(int OrderQty, System.Collections.Generic.List<FabricConstructionCalculationDTO> FabricConstructionDTOs, LoginDTO LoginDTO);
        string GetFabricReport(int FabricId, LoginDTO LoginDTO);
        string GetFabricConstructionForWarping(int OrderQty, int FabricId, LoginDTO LoginDTO);
        string GetFabricConstructionCalulationForWarping(int OrderQty, System.Collections.Generic.List<FabricConstructionCalculationDTO> FabricConstructionDTOs, LoginDTO LoginDTO);
        string GetFabricConstructionForWeaving(int OrderQty, int FabricId, LoginDTO LoginDTO);
        string GetFabricConstructionCalulationForWeaving(int OrderQty, System.Collections.Generic.List<FabricConstructionCalculationDTO> FabricConstructionDTOs, LoginDTO LoginDTO);
    }
}
