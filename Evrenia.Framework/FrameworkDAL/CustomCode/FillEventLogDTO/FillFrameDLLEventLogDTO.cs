/*
 * Builds an EventLogDTO by copying each argument into the field of the same name and stamping the
 * event time; nothing is saved here. The short overload forwards to the full one, passing -1 for
 * object type and unit and no login.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO
{
    /// <summary>
    /// Builds the event log entry of a data call.
    /// </summary>
    public class FillFrameDLLEventLogDTO : IFillFrameDLLEventLogDTO
    {
        /// <summary>
        /// Each of the fourteen values is stored unchanged, with no check or default applied here.
        /// </summary>
        public EventLogDTO FillEventLog(string Description, string Remarks, int BIZTransactionTypeId, int UserId, string FieldName, string FieldValue, string Data,
            string MachineIP, int EventTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectId, int ObjectTypeId, int OUId, LoginDTO LoginDTO)
        {
            EventLogDTO EventLogDTO = new EventLogDTO();
            EventLogDTO.Description = Description;
            EventLogDTO.Remarks = Remarks;
            EventLogDTO.BIZTransactionTypeId = BIZTransactionTypeId;
            EventLogDTO.UserId = UserId;
            EventLogDTO.FieldName = FieldName;
            EventLogDTO.FieldValue = FieldValue;
            EventLogDTO.Data = Data;
            EventLogDTO.MachineIP = MachineIP;
            EventLogDTO.EventTypeId = EventTypeId;
            EventLogDTO.ObjectHeaderTypeId = ObjectHeaderTypeId;
            EventLogDTO.ObjectHeaderId = ObjectHeaderId;
            EventLogDTO.ObjectId = ObjectId;
            EventLogDTO.ObjectTypeId = ObjectTypeId;
            EventLogDTO.OUId = OUId;
            // With a login, the time is what ServiceDate gives for that login, from a new
            // CommonFunctionFrameDAL on each call. Without one, as the short overload passes, it
            // is the local DateTime.Now.
            EventLogDTO.EventTime = LoginDTO == null ? DateTime.Now : new CommonFunctionFrameDAL().ServiceDate(LoginDTO);
            return EventLogDTO;
        }

        public EventLogDTO FillEventLog(string Description, string Remarks, int BIZTransactionTypeId, int UserId, string FieldName, string FieldValue, string Data,
            string MachineIP, int EventTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectId)
        {
            // For example, a call with ObjectId 5 yields ObjectId 5, ObjectTypeId -1, OUId -1 and
            // an EventTime from the machine's clock.
            return FillEventLog(Description, Remarks, BIZTransactionTypeId, UserId, FieldName, FieldValue, Data, MachineIP, EventTypeId, ObjectHeaderTypeId, ObjectHeaderId, ObjectId, -1, -1, null);
        }
    }
}
