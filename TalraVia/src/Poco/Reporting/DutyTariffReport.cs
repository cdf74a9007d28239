/*
 * Describes a duty tariff by Id, Code, Name and Remarks, with a link to a GcmReport through
 * DutyDrawBack and a TariffType code. It is serializable, and its setters store values without
 * validation.
 */
namespace TalraVia.Poco.Reporting 
{
	using System;
	using Evrenia.FrameworkDAL.Poco.Reporting;

	[Serializable]
	public class DutyTariffReport 
	{
		private int id;
		private string code;
		private string name;
		private string remarks;
		private GcmReport dutydrawback;
		/// <summary>
		/// TariffType is a raw byte; nothing restricts it to particular codes, so any value from 0
		/// to 255 is accepted and stored.
		/// </summary>
		private byte tarifftype;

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

		public virtual string Remarks 
		{
			get { return this.remarks; }
			set { this.remarks = value; }
		}

		public virtual GcmReport DutyDrawBack 
		{
			get { return this.dutydrawback; }
			set { this.dutydrawback = value; }
		}

		public virtual byte TariffType 
		{
			get { return this.tarifftype; }
			set { this.tarifftype = value; }
		}
	}
}
