/*
 * Holds a material account's id, code, name and one byte flag as read-write properties that pass
 * straight through to private fields. The strings start null.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class MaterialAccountCriteria
	{
		private int materialaccountcriteriaid;
		private string materialaccountcriteriacode;
		private string materialaccountcriterianame;
		/// <summary>
		/// A byte rather than a bool, so values other than 0 and 1 are accepted; it starts at 0.
		/// </summary>
		private byte materialaccountcriteriaistransactiontypebased;
			
		
		public int MaterialAccountCriteriaId
		{
			get { return this.materialaccountcriteriaid; }
			set { this.materialaccountcriteriaid = value; }
		}	
		
		public string MaterialAccountCriteriaCode
		{
			get { return this.materialaccountcriteriacode; }
			set { this.materialaccountcriteriacode = value; }
		}	
		
		public string MaterialAccountCriteriaName
		{
			get { return this.materialaccountcriterianame; }
			set { this.materialaccountcriterianame = value; }
		}	
		
		public byte MaterialAccountCriteriaIsTransactionTypeBased
		{
			get { return this.materialaccountcriteriaistransactiontypebased; }
			set { this.materialaccountcriteriaistransactiontypebased = value; }
		}	
	}
}
