/*
 * Declares warehouse lookups: a criteria-based select list and one warehouse by WareHouseId, both
 * returned as strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.ServiceModel;

namespace Evrenia.MMBLL.WareHouse
{
    public interface IWareHouseBLL
    {
        [OperationContract]
        string GetSelectListWareHouse( CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetWareHouse(int WareHouseId, LoginDTO LoginDTO);
    }
}
