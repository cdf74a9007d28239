/*
 * Declares a paged supply group select list, whose count flag is named IsCount and defaults to
 * false, and a save that returns its outcome as a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.SupplyGroup;
using System.ServiceModel;

namespace Evrenia.MMBLL.SupplyGroup
{
    public interface ISupplyGroupBLL
    {
        [OperationContract]
        string GetSelectListSupplyGroup(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        [OperationContract]
        string SaveSupplyGroup(SupplyGroupDTO SupplyGroupDTO, LoginDTO LoginDTO);
    }
    
}
