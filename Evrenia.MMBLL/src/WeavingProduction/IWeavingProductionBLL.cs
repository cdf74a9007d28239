/*
 * Declares a weaving production save that returns an int, a criteria-based select list, and a
 * reading lookup keyed by a single MachineId.
 */
using TalraVia.DTO.WeavingProduction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.ServiceModel;

namespace Evrenia.MMBLL.WeavingProduction
{
    public interface IWeavingProductionBLL
    {
        [OperationContract]
        int Save(WeavingProductionDTO WeavingProductionDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetSelectListWeavingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetReadingForWeavingProduction(int MachineId, LoginDTO LoginDTO);
    }
}
