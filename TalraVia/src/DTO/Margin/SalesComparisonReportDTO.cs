/*
 * Carries one row of a sales comparison report. A row is identified by Type, Id, Code and Name
 * plus SKU and item ids, codes and names. It then holds sales, purchase and stock figures, a
 * Comp-prefixed twin of each, the whole set repeated again under a Final prefix, and two pairs of
 * date bounds kept as text. It derives from ReportPaginationDTO and inherits that base's members.
 * All properties are plain get/set pairs over private fields, so the class neither computes
 * differences between figures nor checks any value; the producers and consumers decide what each
 * column holds.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Margin
{
    public class SalesComparisonReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Type is an int to which the class attaches no meaning; it is stored as given and
        /// defaults to 0.
        /// </summary>
        private int type;
        public int Type
        {
            get { return type; }
            set { type = value; }
        }
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// The SKU and item triples of id, code and name are independent of the row-level Id, Code
        /// and Name above, and nothing here keeps the three sets consistent.
        /// </summary>
        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// The sales block has four measures: quantity, realisation, net sales value and sales
        /// value. Each is stored on its own, so setting SalesQty and SalesValue leaves
        /// SalesRealisation at 0 until it is assigned.
        /// </summary>
        private decimal salesqty;
        public decimal SalesQty
        {
            get { return salesqty; }
            set { salesqty = value; }
        }
        private decimal salesrealisation;
        public decimal SalesRealisation
        {
            get { return salesrealisation; }
            set { salesrealisation = value; }
        }
        private decimal netsalesvalue;
        public decimal NetSalesValue
        {
            get { return netsalesvalue; }
            set { netsalesvalue = value; }
        }
        private decimal salesvalue;
        public decimal SalesValue
        {
            get { return salesvalue; }
            set { salesvalue = value; }
        }
        /// <summary>
        /// Each Comp-prefixed field mirrors the unprefixed field of the same name one to one,
        /// CompSalesQty beside SalesQty and so on. No difference or ratio between the two is kept,
        /// so a change such as SalesQty 120 against CompSalesQty 100, giving 20, has to be computed
        /// from the pair.
        /// </summary>
        private decimal compsalesqty;
        public decimal CompSalesQty
        {
            get { return compsalesqty; }
            set { compsalesqty = value; }
        }
        private decimal compsalesrealisation;
        public decimal CompSalesRealisation
        {
            get { return compsalesrealisation; }
            set { compsalesrealisation = value; }
        }
        private decimal compnetsalesvalue;
        public decimal CompNetSalesValue
        {
            get { return compnetsalesvalue; }
            set { compnetsalesvalue = value; }
        }
        private decimal compsalesvalue;
        public decimal CompSalesValue
        {
            get { return compsalesvalue; }
            set { compsalesvalue = value; }
        }
        /// <summary>
        /// Purchases have three measures (quantity, net value and value) and no realisation field,
        /// unlike the sales block.
        /// </summary>
        private decimal purchaseqty;
        public decimal PurchaseQty
        {
            get { return purchaseqty; }
            set { purchaseqty = value; }
        }
        private decimal netpurchasevalue;
        public decimal NetPurchaseValue
        {
            get { return netpurchasevalue; }
            set { netpurchasevalue = value; }
        }
        private decimal purchasevalue;
        public decimal PurchaseValue
        {
            get { return purchasevalue; }
            set { purchasevalue = value; }
        }
        private decimal comppurchaseqty;
        public decimal CompPurchaseQty
        {
            get { return comppurchaseqty; }
            set { comppurchaseqty = value; }
        }
        private decimal compnetpurchasevalue;
        public decimal CompNetPurchaseValue
        {
            get { return compnetpurchasevalue; }
            set { compnetpurchasevalue = value; }
        }
        private decimal comppurchasevalue;
        public decimal CompPurchaseValue
        {
            get { return comppurchasevalue; }
            set { comppurchasevalue = value; }
        }
        /// <summary>
        /// Stock has two measures, quantity and ledger value, each with a Comp twin.
        /// </summary>
        private decimal stockqty;
        public decimal StockQty
        {
            get { return stockqty; }
            set { stockqty = value; }
        }
        private decimal stockledgervalue;
        public decimal StockLedgerValue
        {
            get { return stockledgervalue; }
            set { stockledgervalue = value; }
        }
        private decimal compstockqty;
        public decimal CompStockQty
        {
            get { return compstockqty; }
            set { compstockqty = value; }
        }
        private decimal compstockledgervalue;
        public decimal CompStockLedgerValue
        {
            get { return compstockledgervalue; }
            set { compstockledgervalue = value; }
        }
        /// <summary>
        /// Every measure above, 18 in all (sales 4, comp sales 4, purchase 3, comp purchase 3,
        /// stock 2, comp stock 2), is repeated under a Final prefix with the same name and type. To
        /// keep this pattern, a new measure would need a base, Comp, Final and FinalComp field.
        /// </summary>
        private decimal finalsalesqty;
        public decimal FinalSalesQty
        {
            get { return finalsalesqty; }
            set { finalsalesqty = value; }
        }
        private decimal finalsalesrealisation;
        public decimal FinalSalesRealisation
        {
            get { return finalsalesrealisation; }
            set { finalsalesrealisation = value; }
        }
        private decimal finalnetsalesvalue;
        public decimal FinalNetSalesValue
        {
            get { return finalnetsalesvalue; }
            set { finalnetsalesvalue = value; }
        }
        private decimal finalsalesvalue;
        public decimal FinalSalesValue
        {
            get { return finalsalesvalue; }
            set { finalsalesvalue = value; }
        }
        /// <summary>
        /// FinalComp fields pair with the Final fields in the same way that Comp fields pair with
        /// the base ones, and no value is copied or derived between them.
        /// </summary>
        private decimal finalcompsalesqty;
        public decimal FinalCompSalesQty
        {
            get { return finalcompsalesqty; }
            set { finalcompsalesqty = value; }
        }
        private decimal finalcompsalesrealisation;
        public decimal FinalCompSalesRealisation
        {
            get { return finalcompsalesrealisation; }
            set { finalcompsalesrealisation = value; }
        }
        private decimal finalcompnetsalesvalue;
        public decimal FinalCompNetSalesValue
        {
            get { return finalcompnetsalesvalue; }
            set { finalcompnetsalesvalue = value; }
        }
        private decimal finalcompsalesvalue;
        public decimal FinalCompSalesValue
        {
            get { return finalcompsalesvalue; }
            set { finalcompsalesvalue = value; }
        }
        private decimal finalpurchaseqty;
        public decimal FinalPurchaseQty
        {
            get { return finalpurchaseqty; }
            set { finalpurchaseqty = value; }
        }
        private decimal finalnetpurchasevalue;
        public decimal FinalNetPurchaseValue
        {
            get { return finalnetpurchasevalue; }
            set { finalnetpurchasevalue = value; }
        }
        private decimal finalpurchasevalue;
        public decimal FinalPurchaseValue
        {
            get { return finalpurchasevalue; }
            set { finalpurchasevalue = value; }
        }
        private decimal finalcomppurchaseqty;
        public decimal FinalCompPurchaseQty
        {
            get { return finalcomppurchaseqty; }
            set { finalcomppurchaseqty = value; }
        }
        private decimal finalcompnetpurchasevalue;
        public decimal FinalCompNetPurchaseValue
        {
            get { return finalcompnetpurchasevalue; }
            set { finalcompnetpurchasevalue = value; }
        }
        private decimal finalcomppurchasevalue;
        public decimal FinalCompPurchaseValue
        {
            get { return finalcomppurchasevalue; }
            set { finalcomppurchasevalue = value; }
        }
        private decimal finalstockqty;
        public decimal FinalStockQty
        {
            get { return finalstockqty; }
            set { finalstockqty = value; }
        }
        private decimal finalstockledgervalue;
        public decimal FinalStockLedgerValue
        {
            get { return finalstockledgervalue; }
            set { finalstockledgervalue = value; }
        }
        private decimal finalcompstockqty;
        public decimal FinalCompStockQty
        {
            get { return finalcompstockqty; }
            set { finalcompstockqty = value; }
        }
        private decimal finalcompstockledgervalue;
        public decimal FinalCompStockLedgerValue
        {
            get { return finalcompstockledgervalue; }
            set { finalcompstockledgervalue = value; }
        }
        /// <summary>
        /// Both date pairs are strings, so no parsing, format or order check happens here; an empty
        /// string, or a PeriodFromDate later than PeriodToDate, is stored as given. If these values
        /// are compared as text, they order by character, which matches calendar order only for a
        /// sortable form such as year-month-day.
        /// </summary>
        private string periodfromdate;
        public string PeriodFromDate
        {
            get { return periodfromdate; }
            set { periodfromdate = value; }
        }
        private string periodtodate;
        public string PeriodToDate
        {
            get { return periodtodate; }
            set { periodtodate = value; }
        }
        /// <summary>
        /// FromDate and ToDate form a second pair beside PeriodFromDate and PeriodToDate, and the
        /// class does not relate one pair to the other.
        /// </summary>
        private string fromdate;
        public string FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }
        private string todate;
        public string ToDate
        {
            get { return todate; }
            set { todate = value; }
        }
    }
}
