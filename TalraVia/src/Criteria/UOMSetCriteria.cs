/*
 * Holds a UOM set's line id, id, code, name and base UOM id as read-write properties that store
 * and return private fields unchanged.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class UOMSetCriteria
	{
		private int uomsetcriterialineid;
		private int uomsetcriteriaid;
		private string uomsetcriteriacode;
		private string uomsetcriterianame;
		/// <summary>
		/// The base UOM id is a plain int, with no check that it refers to anything; like the other
		/// ids, it starts at 0.
		/// </summary>
		private int uomsetcriteriabaseuomid;
			
		
		public int UOMSetCriteriaLineId
		{
			get { return this.uomsetcriterialineid; }
			set { this.uomsetcriterialineid = value; }
		}	
		
		public int UOMSetCriteriaId
		{
			get { return this.uomsetcriteriaid; }
			set { this.uomsetcriteriaid = value; }
		}	
		
		public string UOMSetCriteriaCode
		{
			get { return this.uomsetcriteriacode; }
			set { this.uomsetcriteriacode = value; }
		}	
		
		public string UOMSetCriteriaName
		{
			get { return this.uomsetcriterianame; }
			set { this.uomsetcriterianame = value; }
		}	
		
		public int UOMSetCriteriaBaseUOMId
		{
			get { return this.uomsetcriteriabaseuomid; }
			set { this.uomsetcriteriabaseuomid = value; }
		}	
	}
}
