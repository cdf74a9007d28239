/*
 * Describes a work shift. It holds a code, a description and remarks, start, end and half-day
 * boundary times as shorts, grace, break, shift and working minutes, and two byte flags. Every
 * property is a plain virtual get/set, so the class performs no time arithmetic of its own.
 */
namespace TalraVia.Poco.Reporting 
{
	public class ShiftReport 
	{
		private int id;
		private string code;
		private string description;
		/// <summary>
		/// The four time fields are shorts; this class does not fix their encoding or check that
		/// StartTime comes before EndTime.
		/// </summary>
		private short starttime;
		private short endtime;
		private short secondhalfstarttime;
		private short firsthalfendtime;
		/// <summary>
		/// The minute fields are stored separately. For example, ShiftMinutes 480 with BreakMinutes
		/// 30 does not set WorkingMinutes to 450; the caller must assign it.
		/// </summary>
		private short graceminutes;
		private short breakminutes;
		private short shiftminutes;
		/// <summary>
		/// IsProductionShift and IsBreakApplicable are bytes, not bools, so any value from 0 to 255
		/// is accepted.
		/// </summary>
		private byte isproductionshift;
		private string remarks;
		private byte isbreakapplicable;
		private short workingminutes;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual string Code 
		{
			get { return this.code; }
			set { this.code = value; }
		}

		public virtual string Description 
		{
			get { return this.description; }
			set { this.description = value; }
		}

		public virtual short StartTime 
		{
			get { return this.starttime; }
			set { this.starttime = value; }
		}

		public virtual short EndTime 
		{
			get { return this.endtime; }
			set { this.endtime = value; }
		}

		public virtual short SecondHalfStartTime 
		{
			get { return this.secondhalfstarttime; }
			set { this.secondhalfstarttime = value; }
		}

		public virtual short FirstHalfEndTime 
		{
			get { return this.firsthalfendtime; }
			set { this.firsthalfendtime = value; }
		}

		public virtual short GraceMinutes 
		{
			get { return this.graceminutes; }
			set { this.graceminutes = value; }
		}

		public virtual short BreakMinutes 
		{
			get { return this.breakminutes; }
			set { this.breakminutes = value; }
		}

		public virtual short ShiftMinutes 
		{
			get { return this.shiftminutes; }
			set { this.shiftminutes = value; }
		}

		public virtual byte IsProductionShift 
		{
			get { return this.isproductionshift; }
			set { this.isproductionshift = value; }
		}

		public virtual string Remarks 
		{
			get { return this.remarks; }
			set { this.remarks = value; }
		}

		public virtual byte IsBreakApplicable 
		{
			get { return this.isbreakapplicable; }
			set { this.isbreakapplicable = value; }
		}

		public virtual short WorkingMinutes 
		{
			get { return this.workingminutes; }
			set { this.workingminutes = value; }
		}
	}

}
