/*
 * Holds a UOM id, code and name as read-write properties over private fields; strings start null
 * and the id at 0.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class UOMCriteria
	{
		private int uomcriteriaid;
		private string uomcriteriacode;
		private string uomcriterianame;
			
		
		public int UOMCriteriaId
		{
			get { return this.uomcriteriaid; }
			set { this.uomcriteriaid = value; }
		}	
		
		public string UOMCriteriaCode
		{
			get { return this.uomcriteriacode; }
			set { this.uomcriteriacode = value; }
		}	
		
		public string UOMCriteriaName
		{
			get { return this.uomcriterianame; }
			set { this.uomcriterianame = value; }
		}	
	}
}
