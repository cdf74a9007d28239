/*
 * Declares one data-access member that deletes from MAllocation by AllocationId and returns a
 * string.
 */
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
namespace TalraVia.CustomCode.Allocation
{
    public interface IMAllocationLibDAL
    {
        string DeleteFromMAllocation(int AllocationId);
    }
}
