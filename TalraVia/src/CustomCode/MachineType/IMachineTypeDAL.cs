/*
 * Declares one lookup that returns machine detail rows for a given ProcessId and WorkCenterId,
 * passing the caller's LoginDTO.
 */
namespace TalraVia.CustomCode.MachineType
{
    #region USING DIRECTIVES

    using System.Collections.Generic;

    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.Machine;

    #endregion

    public interface IMachineTypeDAL
    {
        List<MachineDetailDTO> GetMachineDetailsForProductionPlan(int ProcessId, int WorkCenterId, LoginDTO LoginDTO);
    }
}
