/*
 * Holds a shift master record: code and description, start and end times, half-day boundary times,
 * and grace, break, shift, working, full-day and half-day minute counts. It also holds cut-off
 * values for in and out, plus byte-coded settings for production use, break applicability,
 * work-time method and punch-to-attendance type. Each property is a virtual pass-through to its
 * field. None of the minute or time values is computed from another, and nothing checks their
 * order.
 */
using System;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.LogisticsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Criteria;
using TalraVia.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Formatters write every private field by name, so renaming a field such as cutoffminutesout
    /// changes the serialized form. The attribute applies to this class only and is not inherited
    /// by subclasses.
    /// </summary>
    [Serializable]
    public class Shift : GB4Master
    {
        #region Variables
        private int id;
        private string code;
        private string description;
        /// <summary>
        /// The four time values are shorts stored as given. Nothing here checks that
        /// firsthalfendtime falls between starttime and endtime or that secondhalfstarttime follows
        /// it, and an endtime below starttime is accepted.
        /// </summary>
        private short starttime;
        private short endtime;
        private short secondhalfstarttime;
        private short firsthalfendtime;
        /// <summary>
        /// Minute counts are shorts, so each tops out at 32767. WorkingMinutes is not derived here
        /// from ShiftMinutes and BreakMinutes, even when IsBreakApplicable is set. For example,
        /// setting ShiftMinutes to 480 and BreakMinutes to 30 leaves WorkingMinutes at 0 until the
        /// caller assigns it.
        /// </summary>
        private short graceminutes;
        private short breakminutes;
        private short shiftminutes;
        /// <summary>
        /// Raw byte flags, so any value from 0 to 255 is accepted.
        /// </summary>
        private byte isproductionshift;
        private string remarks;
        private byte isbreakapplicable;
        private short workingminutes;
        /// <summary>
        /// The two cut-off values are ints while the other minute counts are shorts, so these two
        /// accept values past 32767.
        /// </summary>
        private int cutoffminutes;
        private int cutoffminutesout;
        private byte worktimemethod;
        /// <summary>
        /// FullDayMinutes and HalfDayMinutes are stored independently. HalfDayMinutes is half of
        /// FullDayMinutes only if the caller sets it that way.
        /// </summary>
        private short fulldayminutes;
        private short halfdayminutes;
        /// <summary>
        /// Raw byte setting, as is worktimemethod; nothing here maps either to named cases.
        /// </summary>
        private byte punchtoattendancetype;
        #endregion
            #region Properties
        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public virtual string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public virtual string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        public virtual short StartTime
        {
            get
            {
                return starttime;
            }
            set
            {
                starttime = value;
            }
        }
        public virtual short EndTime
        {
            get
            {
                return endtime;
            }
            set
            {
                endtime = value;
            }
        }
        public virtual short SecondHalfStartTime
        {
            get
            {
                return secondhalfstarttime;
            }
            set
            {
                secondhalfstarttime = value;
            }
        }
        public virtual short FirstHalfEndTime
        {
            get
            {
                return firsthalfendtime;
            }
            set
            {
                firsthalfendtime= value;
            }
        }
        public virtual short GraceMinutes
        {
            get
            {
                return graceminutes;
            }
            set
            {
                graceminutes = value;
            }
        }
        public virtual short BreakMinutes
        {
            get
            {
                return breakminutes;
            }
            set
            {
                breakminutes = value;
            }
        }
        public virtual short ShiftMinutes
        {
            get
            {
                return shiftminutes;
            }
            set
            {
                shiftminutes= value;
            }
        }

        public virtual byte IsProductionShift
        {
            get
            {
                return isproductionshift;

            }
            set
            {
                isproductionshift = value;
            }
        }
        public virtual string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

        public virtual byte IsBreakApplicable
        {
            get
            {
                return isbreakapplicable;
            }
            set
            {
                isbreakapplicable = value;
            }
        }
        public virtual short WorkingMinutes
        {
            get
            {
                return workingminutes;
            }
            set
            {
                workingminutes = value;
            }
        }
        public virtual short FullDayMinutes
        {
            get
            {
                return fulldayminutes;
            }
            set
            {
                fulldayminutes = value;
            }
        }
        public virtual short HalfDayMinutes
        {
            get
            {
                return halfdayminutes;
            }
            set
            {
                halfdayminutes = value;
            }
        }
        public virtual int CutOffMinutes
        {
            get
            {
                return cutoffminutes;
            }
            set
            {
                cutoffminutes = value;
            }
        }
        public virtual int CutOffMinutesOut
        {
            get
            {
                return cutoffminutesout;
            }
            set
            {
                cutoffminutesout = value;
            }
        }
        public virtual byte WorkTimeMethod
        {
            get
            {
                return worktimemethod;
            }
            set
            {
                worktimemethod = value;
            }
        }
        public virtual byte PunchToAttendanceType
        {
            get
            {
                return punchtoattendancetype;
            }
            set
            {
                punchtoattendancetype = value;
            }
        }
        #endregion
    }
}
