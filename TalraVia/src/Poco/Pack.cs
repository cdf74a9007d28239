/*
 * Holds one pack definition as a code, name and a conversion setting, marked serializable.
 */
using System;
using Evrenia.DevadminDAL.Poco;
namespace TalraVia.Poco
{
	/// <summary>
	/// Serializable lets the fields be written out by serializers that require this attribute, such
	/// as BinaryFormatter.
	/// </summary>
	[Serializable]
	public class Pack : GB4Master
	{
		private int id;
		private string code;
		private string name;
		private byte conversiontype;
		/// <summary>
		/// Stored as given; no check that the factor is nonzero or that it matches ConversionType.
		/// </summary>
		private double conversionfactor;
		public virtual int Id
		{
			get { return id; }
			set { this.id = value; }
		}
		public virtual string Code
		{
			get { return code; }
			set { this.code = value; }
		}
		public virtual string Name
		{
			get { return name; }
			set { this.name = value; }
		}
		public virtual byte ConversionType
		{
			get { return conversiontype; }
			set { this.conversiontype = value; }
		}
		public virtual double ConversionFactor
		{
			get { return conversionfactor; }
			set { this.conversionfactor = value; }
		}
	}
}
