/*
 * Holds a process's id, code and name as read-write properties over private fields, with no
 * checks. Code and name start null and the id at 0.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class ProcessCriteria
	{
		private int processcriteriaid;
		private string processcriteriacode;
		private string processcriterianame;
			
		
		public int ProcessCriteriaId
		{
			get { return this.processcriteriaid; }
			set { this.processcriteriaid = value; }
		}	
		
		public string ProcessCriteriaCode
		{
			get { return this.processcriteriacode; }
			set { this.processcriteriacode = value; }
		}	
		
		public string ProcessCriteriaName
		{
			get { return this.processcriterianame; }
			set { this.processcriterianame = value; }
		}	
	}
}
