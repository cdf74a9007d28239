/*
 * Holds a model's id, code, name and short name as read-write properties over private fields.
 * Strings start null and the id at 0. Nothing is validated, so the short name has no length limit
 * here.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class ModelCriteria
	{
		private int modelcriteriaid;
		private string modelcriteriacode;
		private string modelcriterianame;
		private string modelcriteriashortname;
			
		
		public int ModelCriteriaId
		{
			get { return this.modelcriteriaid; }
			set { this.modelcriteriaid = value; }
		}	
		
		public string ModelCriteriaCode
		{
			get { return this.modelcriteriacode; }
			set { this.modelcriteriacode = value; }
		}	
		
		public string ModelCriteriaName
		{
			get { return this.modelcriterianame; }
			set { this.modelcriterianame = value; }
		}	
		
		public string ModelCriteriaShortName
		{
			get { return this.modelcriteriashortname; }
			set { this.modelcriteriashortname = value; }
		}	
	}
}
