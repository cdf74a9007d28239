/*
 * Carries one shift definition: its time boundaries, minute counts, cut-off values, flag bytes,
 * work-time method, punch-to-attendance type and audit fields recording who created and modified
 * it. Every property is a plain pass-through to its field with no validation. Relations between
 * values, such as the first half ending before the second half starts, are therefore not checked
 * here. All fields except the two cut-off fields start at their type's default.
 */
using System;

namespace TalraVia.DTO.Shift
{
    public class ShiftDTO
    {
        int shiftid;
        string shiftcode;
        string shiftdescription;
        /// <summary>
        /// Times are held in shorts rather than TimeSpan or DateTime. The class sets no unit or
        /// range for them, and accepts any short value from -32768 to 32767.
        /// </summary>
        short shiftstarttime;
        short shiftendtime;
        short shiftsecondhalfstarttime;
        short shiftfirsthalfendtime;
        /// <summary>
        /// Minute counts are also shorts, so each holds at most 32767, and a computed int total has
        /// to be cast before it can be stored.
        /// </summary>
        short shiftgraceminutes;
        short shiftbreakminutes;
        short shiftshiftminutes;
        /// <summary>
        /// These two Is-prefixed settings are bytes rather than bools, so values other than 0 and 1
        /// can be stored and are not rejected.
        /// </summary>
        Byte shiftisproductionshift;
        string shiftremarks;
        Byte shiftisbreakapplicable;
        short shiftworkingminutes;
        short shiftfulldayminutes;
        short shifthalfdayminutes;
        int shiftcreatedbyid;
        string shiftcreatedbyname;
        /// <summary>
        /// The DateTime audit fields default to DateTime.MinValue when they are never set.
        /// </summary>
        DateTime shiftcreatedon;
        int shiftmodifiedbyid;
        string shiftmodifiedbyname;
        DateTime shiftmodifiedon;
        short shiftsortorder;
        byte shiftstatus;
        short shiftversion;
        Byte shiftsourcetype;
        /// <summary>
        /// Both cut-off fields are ints, unlike the short minute fields around them, and they start
        /// at -1 instead of 0. A shift whose cut-off setters are never called reports -1.
        /// </summary>
        int shiftcutoffminutes = -1;
        int shiftcutoffminutesout = -1;
        /// <summary>
        /// Explicitly initialised to 0, which is already the default for a byte, so the initializer
        /// does not change the starting value.
        /// </summary>
        Byte shiftworktimemethod = 0;
        Byte shiftpunchtoattendancetype;

        public int ShiftId { get { return shiftid; } set { shiftid = value; } }
        public string ShiftCode { get { return shiftcode; } set { shiftcode = value; } }
        public string ShiftDescription { get { return shiftdescription; } set { shiftdescription = value; } }
        public short ShiftStartTime { get { return shiftstarttime; } set { shiftstarttime = value; } }
        public short ShiftEndTime { get { return shiftendtime; } set { shiftendtime = value; } }
        public short ShiftSecondHalfStartTime { get { return shiftsecondhalfstarttime; } set { shiftsecondhalfstarttime = value; } }
        public short ShiftFirstHalfEndTime { get { return shiftfirsthalfendtime; } set { shiftfirsthalfendtime = value; } }
        public short ShiftGraceMinutes { get { return shiftgraceminutes; } set { shiftgraceminutes = value; } }
        public short ShiftBreakMinutes { get { return shiftbreakminutes; } set { shiftbreakminutes = value; } }
        public short ShiftShiftMinutes { get { return shiftshiftminutes; } set { shiftshiftminutes = value; } }
        public Byte ShiftIsProductionShift { get { return shiftisproductionshift; } set { shiftisproductionshift = value; } }
        public string ShiftRemarks { get { return shiftremarks; } set { shiftremarks = value; } }
        
        public Byte ShiftIsBreakApplicable { get { return shiftisbreakapplicable; } set { shiftisbreakapplicable = value; } }
        public short ShiftWorkingMinutes { get { return shiftworkingminutes; } set { shiftworkingminutes = value; } }
        public short ShiftFullDayMinutes { get { return shiftfulldayminutes; } set { shiftfulldayminutes = value; } }
        public short ShiftHalfDayMinutes { get { return shifthalfdayminutes; } set { shifthalfdayminutes = value; } }
        public int ShiftCreatedById { get { return shiftcreatedbyid; } set { shiftcreatedbyid = value; } }
        public string ShiftCreatedByName { get { return shiftcreatedbyname; } set { shiftcreatedbyname = value; } }               
        public DateTime ShiftCreatedOn { get { return shiftcreatedon; } set { shiftcreatedon = value; } }
        public int ShiftModifiedById { get { return shiftmodifiedbyid; } set { shiftmodifiedbyid = value; } }
        public string ShiftModifiedByName { get { return shiftmodifiedbyname; } set { shiftmodifiedbyname = value; } }
        public DateTime ShiftModifiedOn { get { return shiftmodifiedon; } set { shiftmodifiedon = value; } }
        public short ShiftSortOrder { get { return shiftsortorder; } set { shiftsortorder = value; } }
        public byte ShiftStatus { get { return shiftstatus; } set { shiftstatus = value; } }
        public short ShiftVersion { get { return shiftversion; } set { shiftversion = value; } }
        public Byte ShiftSourceType { get { return shiftsourcetype; } set { shiftsourcetype = value; } }
        public int ShiftCutOffMinutes { get { return shiftcutoffminutes; } set { shiftcutoffminutes = value; } }
        public int ShiftCutOffMinutesOut { get { return shiftcutoffminutesout; } set { shiftcutoffminutesout = value; } }
        public Byte ShiftWorkTimeMethod { get { return shiftworktimemethod; } set { shiftworktimemethod = value; } }
        /// <summary>
        /// Uses expression-bodied accessors but behaves exactly like the block-bodied properties
        /// above it.
        /// </summary>
        public byte ShiftPunchToAttendanceType { get => shiftpunchtoattendancetype; set => shiftpunchtoattendancetype = value; }
    }
}
