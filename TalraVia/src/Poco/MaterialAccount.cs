/*
 * Maps a material group to ledger accounts. The header carries Stock, Consumption, CostOfGoods,
 * Wip, WipStock and Cogm accounts plus a cost center, and owns a list of detail rows giving sales,
 * purchase and return accounts per TransactionType. Each detail points back to its header, while
 * the header reaches its details through MaterialAccountDetailArray. Both classes are virtual
 * get/set pairs over private fields with no logic.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
namespace TalraVia.Poco

{
    [Serializable()]
	public class MaterialAccount : GB4Master     {
        #region Properties
        int id;
        string code;
        string name;
        /// <summary>
        /// IsTransactionTypeBased is a byte, not a bool, so any value from 0 to 255 is accepted;
        /// neither class reads it.
        /// </summary>
        byte istransactiontypebased;
		Account stockaccount;
		Account consumptionaccount;
		Account costofgoodsaccount;
		Account wipaccount;
		Account wipstockaccount;
		Account cogmaccount;
		/// <summary>
		/// CostCenter appears on both the header and each detail row; neither class picks one over
		/// the other.
		/// </summary>
		CostCenter costcenter;
        /// <summary>
        /// The list has no initializer, so a new MaterialAccount returns null from
        /// MaterialAccountDetailArray until a list is assigned; adding to it later does not set
        /// each detail's MaterialAccount, which must be set separately to keep both sides in step.
        /// </summary>
        IList<MaterialAccountDetail> materialaccountdetail;
        public virtual int Id            {
            get { return this.id; }
            set { this.id = value; }
        }
        public virtual string Code            {
            get { return this.code; }
            set { this.code = value; }
        }
        public virtual string Name            {
            get { return this.name; }
            set { this.name = value; }
        }
        public virtual byte IsTransactionTypeBased            {
            get { return this.istransactiontypebased; }
            set { this.istransactiontypebased = value; }
        }
        public virtual Account StockAccount            {
            get { return this.stockaccount; }
            set { this.stockaccount = value; }
        }
        public virtual Account ConsumptionAccount            {
            get { return this.consumptionaccount; }
            set { this.consumptionaccount = value; }
        }
        public virtual Account CostOfGoodsAccount            {
            get { return this.costofgoodsaccount; }
            set { this.costofgoodsaccount = value; }
        }
        public virtual Account WipAccount            {
            get { return this.wipaccount; }
            set { this.wipaccount = value; }
        }
        public virtual Account WipStockAccount            {
            get { return this.wipstockaccount; }
            set { this.wipstockaccount = value; }
        }
        public virtual Account CogmAccount            {
            get { return this.cogmaccount; }
            set { this.cogmaccount = value; }
        }
        public virtual CostCenter CostCenter            {
            get { return this.costcenter; }
            set { this.costcenter = value; }
        }
        public virtual IList<MaterialAccountDetail> MaterialAccountDetailArray            {
            get { return this.materialaccountdetail; }
            set { this.materialaccountdetail = value; }
        }
        #endregion
    }

    public class MaterialAccountDetail    {
        #region Properties
        int id;
        /// <summary>
        /// Back-reference to the owning header; null until set.
        /// </summary>
        MaterialAccount materialaccount;
        /// <summary>
        /// SlNo is a short, so it holds values up to 32767; nothing here assigns it or checks that
        /// it is unique within a header.
        /// </summary>
        short slno;
        /// <summary>
        /// Each detail row pairs one TransactionType with four accounts; no check stops two rows in
        /// the same list from naming the same TransactionType.
        /// </summary>
        TransactionType transactiontype;
		Account salesaccount;
		Account salesreturnaccount;
		Account purchaseaccount;
		Account purchasereturnaccount;
		CostCenter costcenter;
        public virtual int Id            {
            get { return this.id; }
            set { this.id = value; }
        }
        public virtual MaterialAccount MaterialAccount            {
            get { return this.materialaccount; }
            set { this.materialaccount = value; }
        }
        public virtual short SlNo            {
            get { return this.slno; }
            set { this.slno = value; }
        }
        public virtual TransactionType TransactionType            {
            get { return this.transactiontype; }
            set { this.transactiontype = value; }
        }
        public virtual Account SalesAccount            {
            get { return this.salesaccount; }
            set { this.salesaccount = value; }
        }
        public virtual Account SalesReturnAccount            {
            get { return this.salesreturnaccount; }
            set { this.salesreturnaccount = value; }
        }
        public virtual Account PurchaseAccount            {
            get { return this.purchaseaccount; }
            set { this.purchaseaccount = value; }
        }
        public virtual Account PurchaseReturnAccount            {
            get { return this.purchasereturnaccount; }
            set { this.purchasereturnaccount = value; }
        }
        public virtual CostCenter CostCenter            {
            get { return this.costcenter; }
            set { this.costcenter = value; }
        }
        #endregion
    }

}
