using System;

namespace Evrenia.FrameworkDAL.DTO.UOM
{
    /// <summary>
    /// A unit of measure as report DTOs carry it.
    /// </summary>
    [Serializable]
    public class UOMReportDTO
    {
    }
}
