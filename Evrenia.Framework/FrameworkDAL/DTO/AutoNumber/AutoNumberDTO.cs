using System;

namespace Evrenia.FrameworkDAL.DTO.AutoNumber
{
    /// <summary>
    /// A block of consecutive numbers reserved for a key: StartNumber and the numbers after it, as
    /// many as were asked for.
    /// </summary>
    [Serializable]
    public class AutoNumberDTO
    {
        #region Properties
        public int StartNumber { get; set; }
        #endregion
    }
}
