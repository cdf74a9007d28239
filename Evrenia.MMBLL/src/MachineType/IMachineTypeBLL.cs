/*
 * A single query returns machine details as a string for a given ProcessId and WorkCenterId.
 */
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MachineType
{
    public interface IMachineTypeBLL
    {
         string GetMachineDetailsForProductionPlan(int ProcessId, int WorkCenterId, LoginDTO LoginDTO);
    }
}
