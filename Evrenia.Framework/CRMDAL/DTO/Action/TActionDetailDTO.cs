/*
 * Carries one line of an activity entry into the save as a flat set of ids, times, flags and
 * amounts. ActionId ties the line to its entry, and TActionDetailSlno places it among the entry's
 * lines. Much of it has no counterpart in the TActionDetail entity, which keeps the task,
 * allocation, attending employee, period, completion, durations, status, quantity and NoofData.
 */
using System;

namespace Evrenia.CRMDAL.DTO.Action
{
    /// <summary>
    /// A line of an activity entry.
    /// </summary>
    public class TActionDetailDTO
    {
        int tactiondetailid;
        /// <summary>
        /// The owning entry's id; it is 0 unless set, and a new entry has no id until SaveAction
        /// returns one.
        /// </summary>
        int actionid;
        /// <summary>
        /// Position of the line within its entry; as a short, it can number up to 32767 lines.
        /// </summary>
        short tactiondetailslno;
        byte tactiondetailactiontype;
        /// <summary>
        /// The task the line's time is booked on; the task list's remaining hours come from the
        /// durations of the stored lines with this task id.
        /// </summary>
        int taskid;
        /// <summary>
        /// The ids from here down are ints, so one left unset reads as 0; nothing here holds null
        /// for them.
        /// </summary>
        int callid;
        int leadid;
        int partybranchid;
        int activityid;
        int assetid;
        int parametersetid;
        int reasonid;
        int pendingreasonid;
        int chargeid;
        int followuptaskid;
        int allocationid;
        int attendedbycontactid;
        int attendedbyemployeeid;
        int attendedbypartyid;
        short tactiondetailbreakdown;
        string tactiondetailremarks;
        /// <summary>
        /// The line's own period, kept apart from the entry's period that the register filters on.
        /// </summary>
        DateTime tactiondetailperiodfrom;
        DateTime tactiondetailperiodto;
        /// <summary>
        /// Flags in this class are bytes rather than bools, and nothing here limits their values.
        /// </summary>
        byte tactiondetailiscompleted;
        DateTime tactiondetailcompletedon;
        /// <summary>
        /// Minutes, which the task list divides by 60 and subtracts from the planned hours. As a
        /// short, one line holds at most 32767 minutes, about 546 hours.
        /// </summary>
        short tactiondetailduration;
        short tactiondetailnetduration;
        byte tactiondetailalerts;
        byte tactiondetailattendedbytype;
        short tactiondetailinterval;
        byte tactiondetailisfree;
        /// <summary>
        /// The rate and amounts are doubles, so sums of them carry binary floating-point rounding.
        /// The TActionDetail entity has none of them.
        /// </summary>
        double tactiondetailfcrate;
        double tactiondetailamount;
        double tactiondetailamountplus;
        double tactiondetailamountminus;
        double tactiondetailgrossamount;
        double tactiondetailotheramountplus;
        double tactiondetailotheramountminus;
        double tactiondetailnetamount;
        byte tactiondetailismachinerunning;
        byte tactiondetailisinvoiced;
        /// <summary>
        /// A percentage held as a double, with no range enforced here.
        /// </summary>
        double tactiondetailcompletedpercentage;
        byte tactiondetailactionstatus;
        /// <summary>
        /// TActionDetailNumberOfData and TActionDetailNoofData are two separate fields, and only
        /// NoofData has a property on the TActionDetail entity.
        /// </summary>
        int tactiondetailnumberofdata;
        int tactiondetailquantity;
        int tactiondetailnoofdata;

        /// <summary>
        /// The properties only read and write their fields, so the defaults are 0, null strings and
        /// DateTime.MinValue.
        /// </summary>
        public int TActionDetailId { get { return tactiondetailid; } set { tactiondetailid = value; } }
        public int ActionId { get { return actionid; } set { actionid = value; } }
        public short TActionDetailSlno { get { return tactiondetailslno; } set { tactiondetailslno = value; } }
        public byte TActionDetailActionType { get { return tactiondetailactiontype; } set { tactiondetailactiontype = value; } }
        public int TaskId { get { return taskid; } set { taskid = value; } }
        public int CallId { get { return callid; } set { callid = value; } }
        public int LeadId { get { return leadid; } set { leadid = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public int ActivityId { get { return activityid; } set { activityid = value; } }
        public int AssetId { get { return assetid; } set { assetid = value; } }
        public int ParameterSetId { get { return parametersetid; } set { parametersetid = value; } }
        public int ReasonId { get { return reasonid; } set { reasonid = value; } }
        public int PendingReasonId { get { return pendingreasonid; } set { pendingreasonid = value; } }
        public int ChargeId { get { return chargeid; } set { chargeid = value; } }
        public int FollowUpTaskId { get { return followuptaskid; } set { followuptaskid = value; } }
        public int AllocationId { get { return allocationid; } set { allocationid = value; } }
        public int AttendedByContactId { get { return attendedbycontactid; } set { attendedbycontactid = value; } }
        public int AttendedByEmployeeId { get { return attendedbyemployeeid; } set { attendedbyemployeeid = value; } }
        public int AttendedByPartyId { get { return attendedbypartyid; } set { attendedbypartyid = value; } }
        public short TActionDetailBreakdown { get { return tactiondetailbreakdown; } set { tactiondetailbreakdown = value; } }
        public string TActionDetailRemarks { get { return tactiondetailremarks; } set { tactiondetailremarks = value; } }
        public DateTime TActionDetailPeriodFrom { get { return tactiondetailperiodfrom; } set { tactiondetailperiodfrom = value; } }
        public DateTime TActionDetailPeriodTo { get { return tactiondetailperiodto; } set { tactiondetailperiodto = value; } }
        public byte TActionDetailIsCompleted { get { return tactiondetailiscompleted; } set { tactiondetailiscompleted = value; } }
        public DateTime TActionDetailCompletedOn { get { return tactiondetailcompletedon; } set { tactiondetailcompletedon = value; } }
        public short TActionDetailDuration { get { return tactiondetailduration; } set { tactiondetailduration = value; } }
        public short TActionDetailNetDuration { get { return tactiondetailnetduration; } set { tactiondetailnetduration = value; } }
        public byte TActionDetailAlerts { get { return tactiondetailalerts; } set { tactiondetailalerts = value; } }
        public byte TActionDetailAttendedByType { get { return tactiondetailattendedbytype; } set { tactiondetailattendedbytype = value; } }
        public short TActionDetailInterval { get { return tactiondetailinterval; } set { tactiondetailinterval = value; } }
        public byte TActionDetailIsFree { get { return tactiondetailisfree; } set { tactiondetailisfree = value; } }
        public double TActionDetailFcRate { get { return tactiondetailfcrate; } set { tactiondetailfcrate = value; } }
        public double TActionDetailAmount { get { return tactiondetailamount; } set { tactiondetailamount = value; } }
        public double TActionDetailAmountPlus { get { return tactiondetailamountplus; } set { tactiondetailamountplus = value; } }
        public double TActionDetailAmountMinus { get { return tactiondetailamountminus; } set { tactiondetailamountminus = value; } }
        public double TActionDetailGrossAmount { get { return tactiondetailgrossamount; } set { tactiondetailgrossamount = value; } }
        public double TActionDetailOtherAmountPlus { get { return tactiondetailotheramountplus; } set { tactiondetailotheramountplus = value; } }
        public double TActionDetailOtherAmountMinus { get { return tactiondetailotheramountminus; } set { tactiondetailotheramountminus = value; } }
        public double TActionDetailNetAmount { get { return tactiondetailnetamount; } set { tactiondetailnetamount = value; } }
        public byte TActionDetailIsMachineRunning { get { return tactiondetailismachinerunning; } set { tactiondetailismachinerunning = value; } }
        public byte TActionDetailIsInvoiced { get { return tactiondetailisinvoiced; } set { tactiondetailisinvoiced = value; } }
        public double TActionDetailCompletedPercentage { get { return tactiondetailcompletedpercentage; } set { tactiondetailcompletedpercentage = value; } }
        public byte TActionDetailActionStatus { get { return tactiondetailactionstatus; } set { tactiondetailactionstatus = value; } }
        public int TActionDetailNumberOfData { get { return tactiondetailnumberofdata; } set { tactiondetailnumberofdata = value; } }
        public int TActionDetailQuantity { get { return tactiondetailquantity; } set { tactiondetailquantity = value; } }
        public int TActionDetailNoofData { get { return tactiondetailnoofdata; } set { tactiondetailnoofdata = value; } }
    }
}
