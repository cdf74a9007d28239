/*
 * Holds one event-log row as flat values: the event type and business transaction type, the user
 * and organisation unit, the record concerned and a second pair for its header, the field and
 * value involved, extra data, the machine address and the time. Every reference is an int id
 * rather than an object, so reading a row loads no user or record.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Event
{
    /// <summary>
    /// A row of the event log (TEVENTLOG): what was done, to which record, by whom, where and
    /// when; built from an EventLogDTO by GenericConversionDToToPoco.
    /// </summary>
    [Serializable]
    public class EventLog
    {
        #region Fields
        private int id;
        private string description;
        private string remarks;
        private int bIZTransactionTypeId;
        private int userId;
        /// <summary>
        /// FieldName and FieldValue are both strings, so a value of any type is stored as text.
        /// </summary>
        private string fieldName;
        private string fieldValue;
        private string data;
        private string machineIP;
        private int eventTypeId;
        /// <summary>
        /// A type-and-id pair, read together like ObjectTypeId with ObjectId.
        /// </summary>
        private int objectHeaderTypeId;
        private int objectHeaderId;
        private int objectId;
        private int objectTypeId;
        private int oUId;
        /// <summary>
        /// Not nullable, so an unset time reads DateTime.MinValue.
        /// </summary>
        private DateTime eventTime;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Description { get { return description; } set { description = value; } }
        public virtual string Remarks { get { return remarks; } set { remarks = value; } }
        public virtual int BIZTransactionTypeId { get { return bIZTransactionTypeId; } set { bIZTransactionTypeId = value; } }
        public virtual int UserId { get { return userId; } set { userId = value; } }
        public virtual string FieldName { get { return fieldName; } set { fieldName = value; } }
        public virtual string FieldValue { get { return fieldValue; } set { fieldValue = value; } }
        public virtual string Data { get { return data; } set { data = value; } }
        public virtual string MachineIP { get { return machineIP; } set { machineIP = value; } }
        public virtual int EventTypeId { get { return eventTypeId; } set { eventTypeId = value; } }
        public virtual int ObjectHeaderTypeId { get { return objectHeaderTypeId; } set { objectHeaderTypeId = value; } }
        public virtual int ObjectHeaderId { get { return objectHeaderId; } set { objectHeaderId = value; } }
        public virtual int ObjectId { get { return objectId; } set { objectId = value; } }
        public virtual int ObjectTypeId { get { return objectTypeId; } set { objectTypeId = value; } }
        public virtual int OUId { get { return oUId; } set { oUId = value; } }
        public virtual DateTime EventTime { get { return eventTime; } set { eventTime = value; } }
        #endregion
    }
}
