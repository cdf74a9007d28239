/*
 * Weaving production contract: a delete by WeavingProductionId that returns a string, and readings
 * for one MachineId as WeavingReadingDTO rows.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.WeavingProduction;
using System.Collections.Generic;

namespace TalraVia.CustomCode.WeavingProduction
{
    /// <summary>
    /// Interface class for WeavingProductionDAL
    /// </summary>
    public interface IWeavingProductionDAL
    {
        string DeleteWeavingProductionDetails(int WeavingProductionId);
        List<WeavingReadingDTO> GetReadingForWeavingProduction(int MachineId, LoginDTO LoginDTO);
    }
}
