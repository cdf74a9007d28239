/*
 * Declares one string-returning delete keyed by four ids, with no login.
 */
using Evrenia.FrameworkDAL.DTO.Login;
namespace TalraVia.CustomCode.CostCenterAllocation
{
    public interface ICostCenterAllocationLibDAL
    {
        string DeleteCostCenterAllocation(int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId);
    }
}
