using System;
using Evrenia.FrameworkDAL.DTO.Enum;

namespace Evrenia.FrameworkDAL.DTO.MessagingQueue
{
    /// <summary>
    /// What a called service answered: whether it did its work, and its answer.
    /// </summary>
    [Serializable]
    public class ResponseStandardDTO
    {
        public FrameworkEnumDTO.ResponseStatus Status { get; set; }
        public string Message { get; set; }
    }
}
