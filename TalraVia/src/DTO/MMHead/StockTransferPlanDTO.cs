/*
 * Holds one row of a stock transfer plan for an item and SKU: stock on hand, source stock,
 * required and transferable amounts in both units and cases, and a material account id. The
 * properties are plain pass-throughs with no computation, so nothing here derives NetRequired or
 * TransferableQuantity or keeps the case figures in step with the unit figures.
 */
namespace TalraVia.DTO.MMHead
{
    public class StockTransferPlanDTO
    {
        private int itemid, skuid;
        /// <summary>
        /// All quantities are decimal and read as 0 until assigned.
        /// </summary>
        private decimal quantity, soh, netrequired, sourcesoh, transferablequantity,netrequiredcases,transferablecases;
        private string itemcode, itemname, skucode, skuname;
        private int materialaccountid;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public decimal Quantity { get => quantity; set => quantity = value; }
        public decimal SOH { get => soh; set => soh = value; }
        public decimal NetRequired { get => netrequired; set => netrequired = value; }
        public decimal NetRequiredCases { get => netrequiredcases; set => netrequiredcases = value; }
        public decimal SourceSOH { get => sourcesoh; set => sourcesoh = value; }
        public decimal TransferableQuantity { get => transferablequantity; set => transferablequantity = value; }
        public decimal TransferableCases { get => transferablecases; set => transferablecases = value; }

        public int MaterialAccountId { get => materialaccountid; set => materialaccountid = value; }
    }
}
