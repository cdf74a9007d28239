/*
 * Holds one item line of a sales abstract: item, SKU, account and category descriptors with
 * decimal rate, quantity, discount and value figures, all as plain properties. The class is
 * partial, so other declarations may add members. Nothing here checks that ids and their codes or
 * names belong together.
 */
namespace TalraVia.DTO.Margin
{
    public partial class SalesAbstractDetailSummaryDTO
    {
        int itemid;
        string itemcode;
        string itemname;
        string accountname;
        string accountcode;
        /// <summary>
        /// Rate, Qty, ItemBasicValue, Discount, ItemGrossValue and ItemNetValue are independent
        /// fields. With Rate 5 and Qty 4, the class produces 20 nowhere, and ItemNetValue is not
        /// gross minus discount unless the caller sets it so.
        /// </summary>
        decimal rate;
        decimal qty;
        decimal itembasicvalue;
        decimal discount;
        int skuid;
        string skucode;
        string skuname;
        decimal itemgrossvalue;
        decimal itemnetvalue;
        /// <summary>
        /// CategoryId and CategoryName are set separately, so nothing keeps the name matched to the
        /// id.
        /// </summary>
        int categoryid;
        string categoryname;

        public int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        public string ItemCode { get { return this.itemcode; } set { this.itemcode = value; } }
        public string ItemName { get { return this.itemname; } set { this.itemname = value; } }
        public int SkuId { get { return this.skuid; } set { this.skuid = value; } }
        public string SkuCode { get { return this.skucode; } set { this.skucode = value; } }
        public string SkuName { get { return this.skuname; } set { this.skuname = value; } }
        public string AccountName { get { return this.accountname; } set { this.accountname = value; } }
        public string AccountCode { get { return this.accountcode; } set { this.accountcode = value; } }
        public decimal Rate { get { return this.rate; } set { this.rate = value; } }
        public decimal Qty { get { return this.qty; } set { this.qty = value; } }
        public decimal ItemBasicValue { get { return this.itembasicvalue; } set { this.itembasicvalue = value; } }
        public decimal Discount { get { return this.discount; } set { this.discount = value; } }
        public decimal ItemGrossValue { get { return this.itemgrossvalue; } set { this.itemgrossvalue = value; } }
        public decimal ItemNetValue { get { return this.itemnetvalue; } set { this.itemnetvalue = value; } }
        public int CategoryId { get { return this.categoryid; } set { this.categoryid = value; } }
        public string CategoryName { get { return this.categoryname; } set { this.categoryname = value; } }
    }
}
