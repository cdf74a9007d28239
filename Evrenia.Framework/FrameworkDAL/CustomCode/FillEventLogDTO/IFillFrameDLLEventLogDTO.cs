using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO
{
    /// <summary>
    /// Builds the event log entry of a data call.
    /// </summary>
    public interface IFillFrameDLLEventLogDTO
    {
        /// <summary>
        /// The entry of the values, stamped with the time of the login's service; -1 and "" stand
        /// for values not given.
        /// </summary>
        EventLogDTO FillEventLog(string Description, string Remarks, int BIZTransactionTypeId, int UserId, string FieldName, string FieldValue, string Data,
            string MachineIP, int EventTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectId, int ObjectTypeId, int OUId, LoginDTO LoginDTO);

        /// <summary>
        /// The entry without object type, unit and login: those stay -1 and the time is the
        /// machine's.
        /// </summary>
        EventLogDTO FillEventLog(string Description, string Remarks, int BIZTransactionTypeId, int UserId, string FieldName, string FieldValue, string Data,
            string MachineIP, int EventTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectId);
    }
}
