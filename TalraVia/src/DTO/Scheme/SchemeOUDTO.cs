/*
 * Records one operating unit, or OU group, that a scheme applies to, with its own valid-from and
 * valid-to date and time, apart from the scheme's own dates. These rows are held in
 * SchemeDTO.SchemeOUDetailArray. Nothing here checks that both OUId and OUGroupId are set, or that
 * the dates fall inside the scheme's.
 */
using System;

namespace TalraVia.DTO.Scheme
{
    public class SchemeOUDTO
    {
		
		private int schemeouid;
		public int SchemeOUId
		{
			get { return schemeouid; }
			set { schemeouid = value; }
		}
		
		/// <summary>
		/// Dates default to DateTime.MinValue and times, as shorts, to 0.
		/// </summary>
		private DateTime schemeouvalidfrom;
		public DateTime SchemeOUValidFrom
		{
			get { return schemeouvalidfrom; }
			set { schemeouvalidfrom = value; }
		}
		
		private DateTime schemeouvalidto;
		public DateTime SchemeOUValidTo
		{
			get { return schemeouvalidto; }
			set { schemeouvalidto = value; }
		}
		
		private short schemeouvalidfromtime;
		public short SchemeOUValidFromTime
		{
			get { return schemeouvalidfromtime; }
			set { schemeouvalidfromtime = value; }
		}
		
		private short schemeouvalidtotime;
		public short SchemeOUValidToTime
		{
			get { return schemeouvalidtotime; }
			set { schemeouvalidtotime = value; }
		}
		
		
		/// <summary>
		/// OUId defaults to 0 while OUGroupId defaults to -1, so the two use different values
		/// before a caller sets them.
		/// </summary>
		private int ouid;
		public int OUId
		{
			get { return ouid; }
			set { ouid = value; }
		}
		
		
		private string oucode;
		public string OUCode
		{
			get { return oucode; }
			set { oucode = value; }
		}
		
		
		private string ouname;
		public string OUName
		{
			get { return ouname; }
			set { ouname = value; }
		}
		
		
		/// <summary>
		/// SchemeId, SchemeCode and SchemeName repeat the parent scheme's values and are not synced
		/// with it.
		/// </summary>
		private int schemeid;
		public int SchemeId
		{
			get { return schemeid; }
			set { schemeid = value; }
		}
		
		
		private string schemecode;
		public string SchemeCode
		{
			get { return schemecode; }
			set { schemecode = value; }
		}
		
		
		private string schemename;
		public string SchemeName
		{
			get { return schemename; }
			set { schemename = value; }
		}

		/// <summary>
		/// OUGroupId, OUGroupCode and OUGroupName form a second, independent target beside OUId,
		/// OUCode and OUName.
		/// </summary>
		private int ougroupid = -1;
		public int OUGroupId
		{
			get { return ougroupid; }
			set { ougroupid = value; }
		}


		private string ougroupcode;
		public string OUGroupCode
		{
			get { return ougroupcode; }
			set { ougroupcode = value; }
		}

		private string ougroupname;
		public string OUGroupName
		{
			get { return ougroupname; }
			set { ougroupname = value; }
		}
	}
}
