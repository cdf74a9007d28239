/*
 * Wraps one line id in a read-write property over a private field; it starts at 0.
 */
using System.Windows.Forms;
namespace TalraVia.Criteria
{
	public class TaxTableDetailCriteria
	{
		private int taxtabledetailcriterialineid;
			
		
		public int TaxTableDetailCriteriaLineId
		{
			get { return this.taxtabledetailcriterialineid; }
			set { this.taxtabledetailcriterialineid = value; }
		}	
	}
}
