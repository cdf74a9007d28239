using System;

namespace Evrenia.FrameworkDAL.DTO.Event
{
    /// <summary>
    /// The event a data call is part of, handed on for the event log: what was done
    /// (EventTypeId, Description, Data), to which record (ObjectTypeId, ObjectId and its header
    /// ObjectHeaderTypeId, ObjectHeaderId), by whom, where and when.
    /// </summary>
    [Serializable]
    public class EventLogDTO
    {
        public string Description { get; set; }
        public string Remarks { get; set; }
        public int BIZTransactionTypeId { get; set; }
        public int UserId { get; set; }
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string Data { get; set; }
        public string MachineIP { get; set; }
        public int EventTypeId { get; set; }
        public int ObjectHeaderTypeId { get; set; }
        public int ObjectHeaderId { get; set; }
        public int ObjectId { get; set; }
        public int ObjectTypeId { get; set; }
        public int OUId { get; set; }
        public DateTime EventTime { get; set; }
    }
}
