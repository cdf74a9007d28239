/*
 * Holds one detail line of a party tax type. It links the parent PartyTaxType and a serial number
 * to a BIZTransactionClass and to two TransactionType references, one of which is the duty
 * transaction type.
 */
using System.Xml.Serialization;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.CostingDAL.Poco;


namespace TalraVia.Poco {
 	public class PartyTaxTypeDetail {
		private int id;
		private PartyTaxType partytaxtype;
		private short slno;
		private BIZTransactionClass biztransactionclass;
		private TransactionType transactiontype;
		/// <summary>
		/// Both fields have the same type but are stored separately. Setting one never fills the
		/// other, so either can be null on its own.
		/// </summary>
		private TransactionType dutytransactiontype;

		#region Virtual Members

		public virtual int Id {
			get {return id;}
			set {id = value;}
		}
		public virtual PartyTaxType PartyTaxType {
			get {return partytaxtype;}
			set {partytaxtype = value;}
		}
		public virtual short SlNo {
			get {return slno;}
			set {slno = value;}
		} 
		public virtual BIZTransactionClass BIZTransactionClass {
			get {return biztransactionclass;}
			set {biztransactionclass = value;}
		}
		public virtual TransactionType TransactionType {
			get {return transactiontype;}
			set {transactiontype = value;}
		}
		public virtual TransactionType DutyTransactionType {
			get {return dutytransactiontype;}
			set {dutytransactiontype = value;}
		}
		#endregion		
			
		public PartyTaxTypeDetail() {}		
	}
}
