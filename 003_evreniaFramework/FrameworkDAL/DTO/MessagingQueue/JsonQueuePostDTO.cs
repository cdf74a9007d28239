using System;

namespace Evrenia.FrameworkDAL.DTO.MessagingQueue
{
    /// <summary>
    /// A message of the queue: the entity the data is of, and the data as JSON.
    /// </summary>
    [Serializable]
    public class JsonQueuePostDTO
    {
        public int EntityId { get; set; }
        public string Data { get; set; }
    }
}
