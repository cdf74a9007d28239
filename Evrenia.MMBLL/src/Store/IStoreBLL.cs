/*
 * Declares store lookups: a criteria-based select list and a single store by StoreId, both
 * returned as strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Store;
using System.ServiceModel;

namespace Evrenia.MMBLL.Store
{
    public interface IStoreBLL
    {
        [OperationContract]
        string GetSelectListStore(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        [OperationContract]
        string GetStore(int StoreId, LoginDTO LoginDTO);
    }
}
