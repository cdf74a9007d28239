/*
 * Declares one branch transfer load that takes FirstNumber, MaxResult, criteria and a login and
 * returns an IList of output DTOs.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.BranchTransfer;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.BranchTransfer
{
    public interface IBranchTransferDAL
    {
        IList<BranchTransferOutputDTO> GetBranchTransferLoad(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
       
    }
}
