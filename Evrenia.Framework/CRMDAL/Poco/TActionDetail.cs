/*
 * Maps one line of an activity entry: the task and allocation it is on, the employee who attended,
 * its period, completion state, durations, status and counts. Unlike TAction it declares no base
 * class, and it reaches its entry through Action.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.PayrollDAL.Poco;

namespace Evrenia.CRMDAL.Poco
{
    /// <summary>
    /// A line of an activity entry (TACTIONDETAIL): the task, its time and how far it got.
    /// </summary>
    [Serializable]
    public class TActionDetail
    {
        #region "Class Variables"

        private int id;
        /// <summary>
        /// Back-reference to the owning entry, the other side of TAction.ActionDetailArray.
        /// </summary>
        private TAction action;
        /// <summary>
        /// Order of the line within its entry.
        /// </summary>
        private short slno;
        private byte actiontype;
        /// <summary>
        /// The task list's remaining hours come from the durations of the lines on this task.
        /// </summary>
        private Task task;
        private MAllocation allocation;
        private Employee attendedbyemployee;
        private string remarks;
        private DateTime periodfrom;
        private DateTime periodto;
        /// <summary>
        /// Byte flags here, like ActionStatus, are not limited to 0 or 1 by this class.
        /// </summary>
        private byte iscompleted;
        private DateTime completedon;
        /// <summary>
        /// Minutes; a short holds at most 32767, about 546 hours, for one line.
        /// </summary>
        private short duration;
        private short netduration;
        /// <summary>
        /// A double with no range enforced here.
        /// </summary>
        private double completedpercentage;
        private byte actionstatus;
        /// <summary>
        /// Quantity and NoofData are ints, so they are 0 when not set.
        /// </summary>
        private int quantity;
        private int noofdata;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual TAction Action { get { return action; } set { this.action = value; } }
        public virtual short Slno { get { return slno; } set { this.slno = value; } }
        public virtual byte ActionType { get { return actiontype; } set { this.actiontype = value; } }
        public virtual Task Task { get { return task; } set { this.task = value; } }
        public virtual MAllocation Allocation { get { return allocation; } set { this.allocation = value; } }
        public virtual Employee AttendedByEmployee { get { return attendedbyemployee; } set { this.attendedbyemployee = value; } }
        public virtual string Remarks { get { return remarks; } set { this.remarks = value; } }
        public virtual DateTime PeriodFrom { get { return periodfrom; } set { this.periodfrom = value; } }
        public virtual DateTime PeriodTo { get { return periodto; } set { this.periodto = value; } }
        public virtual byte IsCompleted { get { return iscompleted; } set { this.iscompleted = value; } }
        public virtual DateTime CompletedOn { get { return completedon; } set { this.completedon = value; } }
        public virtual short Duration { get { return duration; } set { this.duration = value; } }
        public virtual short NetDuration { get { return netduration; } set { this.netduration = value; } }
        public virtual double CompletedPercentage { get { return completedpercentage; } set { this.completedpercentage = value; } }
        public virtual byte ActionStatus { get { return actionstatus; } set { this.actionstatus = value; } }
        public virtual int Quantity { get { return quantity; } set { this.quantity = value; } }
        public virtual int NoofData { get { return noofdata; } set { this.noofdata = value; } }

        #endregion
    }
}
