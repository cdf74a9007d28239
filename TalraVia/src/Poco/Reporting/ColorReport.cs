/*
 * Holds a color's Id, Code and Name as plain settable properties; it is serializable, which
 * FabricConstructionReport relies on when it is binary-serialized with its Color.
 */
namespace TalraVia.Poco.Reporting 
{
	using System;

	[Serializable]
	public class ColorReport 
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
