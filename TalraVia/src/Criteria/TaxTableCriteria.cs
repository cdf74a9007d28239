/*
 * Holds a tax table's id, code and name as read-write properties over private fields, with no
 * checks. Code and name are null until set and the id is 0.
 */
using System.Windows.Forms;
namespace TalraVia.Criteria
{
    public class TaxTableCriteria
	{
		private int taxtablecriteriaid;
		private string taxtablecriteriacode;
		private string taxtablecriterianame;
			
		
		public int TaxTableCriteriaId
		{
			get { return this.taxtablecriteriaid; }
			set { this.taxtablecriteriaid = value; }
		}	
		
		public string TaxTableCriteriaCode
		{
			get { return this.taxtablecriteriacode; }
			set { this.taxtablecriteriacode = value; }
		}	
		
		public string TaxTableCriteriaName
		{
			get { return this.taxtablecriterianame; }
			set { this.taxtablecriterianame = value; }
		}	
	}
}
