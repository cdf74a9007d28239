/*
 * Saves a list of cost center allocations together with an Initial_Id and returns a bool. The
 * IGenericLazyLoadingFrameDAL has no default, so the caller must always pass one in.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.CostCenterAllocation;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
namespace Evrenia.MMBLL.CostCenterAllocation
{
    public interface ICostCenterAllocationLib
    {
        bool CostCenterAllocationSave(List<CostCenterAllocationDTO> CostCenterAllocationDTOs, int Initial_Id, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
    }
}
