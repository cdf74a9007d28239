/*
 * Holds a price category's id, code, name and selected flag as read-write properties that pass
 * values straight to private fields.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class PriceCategoryCriteria
	{
		private int pricecategorycriteriaid;
		private string pricecategorycriteriacode;
		private string pricecategorycriterianame;
		/// <summary>
		/// A byte, so any value from 0 to 255 is accepted, not only 0 and 1; it starts at 0.
		/// </summary>
		private byte pricecategorycriteriaisselected;
			
		
		public int PriceCategoryCriteriaId
		{
			get { return this.pricecategorycriteriaid; }
			set { this.pricecategorycriteriaid = value; }
		}	
		
		public string PriceCategoryCriteriaCode
		{
			get { return this.pricecategorycriteriacode; }
			set { this.pricecategorycriteriacode = value; }
		}	
		
		public string PriceCategoryCriteriaName
		{
			get { return this.pricecategorycriterianame; }
			set { this.pricecategorycriterianame = value; }
		}	
		
		public byte PriceCategoryCriteriaIsSelected
		{
			get { return this.pricecategorycriteriaisselected; }
			set { this.pricecategorycriteriaisselected = value; }
		}	
	}
}
