/*
 * Holds one detail line of a material account: a line id, an id, a transaction type id and six
 * account ids. All are ints exposed as read-write properties that store and return private fields
 * unchanged. No relation between the ids is enforced, so an instance can carry any combination of
 * them, including zeros.
 */
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class MaterialAccountDetailCriteria
	{
		/// <summary>
		/// The line id and the id are separate fields that are set independently; both start at 0.
		/// </summary>
		private int materialaccountdetailcriterialineid;
		private int materialaccountdetailcriteriaid;
		private int materialaccountdetailcriteriatransactiontypeid;
		/// <summary>
		/// Six account ids follow, one each for sales, purchase, stock, consumption, capital and
		/// cost of sale. Each is independent of the others and is 0 until set.
		/// </summary>
		private int materialaccountdetailcriteriasalesaccountid;
		private int materialaccountdetailcriteriapurchaseaccountid;
		private int materialaccountdetailcriteriastockaccountid;
		private int materialaccountdetailcriteriaconsumptionaccountid;
		private int materialaccountdetailcriteriacapitalaccountid;
		private int materialaccountdetailcriteriacostofsaleaccountid;
			
		
		public int MaterialAccountDetailCriteriaLineId
		{
			get { return this.materialaccountdetailcriterialineid; }
			set { this.materialaccountdetailcriterialineid = value; }
		}	
		
		public int MaterialAccountDetailCriteriaId
		{
			get { return this.materialaccountdetailcriteriaid; }
			set { this.materialaccountdetailcriteriaid = value; }
		}	
		
		/// <summary>
		/// The property name is spelled TransActionTypeID with that capitalization. C# names are
		/// case-sensitive, so references must match it exactly.
		/// </summary>
		public int MaterialAccountDetailCriteriaTransActionTypeID
		{
			get { return this.materialaccountdetailcriteriatransactiontypeid; }
			set { this.materialaccountdetailcriteriatransactiontypeid = value; }
		}	
		
		public int MaterialAccountDetailCriteriaSalesAccountId
		{
			get { return this.materialaccountdetailcriteriasalesaccountid; }
			set { this.materialaccountdetailcriteriasalesaccountid = value; }
		}	
		
		public int MaterialAccountDetailCriteriaPurchaseAccountId
		{
			get { return this.materialaccountdetailcriteriapurchaseaccountid; }
			set { this.materialaccountdetailcriteriapurchaseaccountid = value; }
		}	
		
		public int MaterialAccountDetailCriteriaStockAccountId
		{
			get { return this.materialaccountdetailcriteriastockaccountid; }
			set { this.materialaccountdetailcriteriastockaccountid = value; }
		}	
		
		public int MaterialAccountDetailCriteriaConsumptionAccountId
		{
			get { return this.materialaccountdetailcriteriaconsumptionaccountid; }
			set { this.materialaccountdetailcriteriaconsumptionaccountid = value; }
		}	
		
		public int MaterialAccountDetailCriteriaCapitalAccountId
		{
			get { return this.materialaccountdetailcriteriacapitalaccountid; }
			set { this.materialaccountdetailcriteriacapitalaccountid = value; }
		}	
		
		public int MaterialAccountDetailCriteriaCostOfSaleAccountId
		{
			get { return this.materialaccountdetailcriteriacostofsaleaccountid; }
			set { this.materialaccountdetailcriteriacostofsaleaccountid = value; }
		}	
	}
}
