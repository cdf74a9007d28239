/*
 * Declares three target data operations: a save returning an int, a delete by TargetDataId
 * returning bool, and a paged load whose Count flag defaults to false.
 */
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.TargetData;

namespace Evrenia.MMBLL.TargetData
{
    public interface ITargetDataBLL
    {
        [OperationContract]
        int SaveTargetData(TargetDataDTO TargetDataDTO, LoginDTO LoginDTO);

        [OperationContract]
        bool Delete(int TargetDataId, LoginDTO LoginDTO);

        [OperationContract]
        string LoadingTargetData(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
