using System;

namespace Evrenia.FrameworkDAL.DTO.Event
{
    /// <summary>
    /// The event a data call is part of, handed on for the event log.
    /// </summary>
    [Serializable]
    public class EventLogDTO
    {
    }
}
