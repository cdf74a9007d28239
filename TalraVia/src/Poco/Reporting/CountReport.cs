/*
 * Holds a count's Id, Code and Name; it is serializable, so a FabricConstructionReport referencing
 * it through Count can be binary-serialized.
 */
namespace TalraVia.Poco.Reporting 
{
	using System;

	[Serializable]
	public class CountReport 
	{
		private int id;
		private string code;
		private string name;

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

		public virtual string Name 
		{
			get { return this.name; }
			set { this.name = value; }
		}
	}
}
