/*
 * Holds a transaction type's id, code and name, plus two byte-coded settings (type and location
 * type), as read-write properties that pass values straight to private fields.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class TransactionTypeCriteria
	{
		private int transactiontypecriteriaid;
		private string transactiontypecriteriacode;
		private string transactiontypecriterianame;
		/// <summary>
		/// Both bytes start at 0 and accept any value from 0 to 255. This class gives no meaning to
		/// particular codes and does not check them.
		/// </summary>
		private byte transactiontypecriteriatype;
		private byte transactiontypecriterialocationtype;
			
		
		public int TransactionTypeCriteriaId
		{
			get { return this.transactiontypecriteriaid; }
			set { this.transactiontypecriteriaid = value; }
		}	
		
		public string TransactionTypeCriteriaCode
		{
			get { return this.transactiontypecriteriacode; }
			set { this.transactiontypecriteriacode = value; }
		}	
		
		public string TransactionTypeCriteriaName
		{
			get { return this.transactiontypecriterianame; }
			set { this.transactiontypecriterianame = value; }
		}	
		
		public byte TransactionTypeCriteriaType
		{
			get { return this.transactiontypecriteriatype; }
			set { this.transactiontypecriteriatype = value; }
		}	
		
		public byte TransactionTypeCriteriaLocationType
		{
			get { return this.transactiontypecriterialocationtype; }
			set { this.transactiontypecriterialocationtype = value; }
		}	
	}
}
