/*
 * Carries a fabric's Id, Name and Date with no logic. Date is a value type, so an unset instance
 * reads DateTime.MinValue rather than null.
 */
namespace TalraVia.Poco.Reporting 
{
	using System;

	public class FabricSimpleReport 
	{
		private int id;
		private string name;
		private DateTime date;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual string Name 
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public virtual DateTime Date 
		{
			get { return this.date; }
			set { this.date = value; }
		}
	}

}
