/*
 * Saves a whole list of target shares in one call and reads them back by a TargetId and OUId pair,
 * returning the result as a string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using TalraVia.DTO.TargetShare;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.TargetShare
{
    public interface ITargetShareBLL
    {
        [OperationContract]
        bool SaveTargetShares(List<TargetShareDTO> TargetShareDTOs,LoginDTO LoginDTO);
        [OperationContract]
        string Get(int TargetId, int OUId, LoginDTO LoginDTO);
    }
}
