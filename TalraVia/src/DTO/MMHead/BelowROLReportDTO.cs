/*
 * Describes one report row of item, SKU and store stock figures, on top of whatever
 * ReportPaginationDTO adds. Each property declared here only reads or writes its own private
 * field, so every quantity, including the difference and net figures, must be filled in by whoever
 * produces the row. None of them is recomputed when the quantities it might relate to change.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Because of the base type, an instance carries the members of ReportPaginationDTO alongside
    /// these row values.
    /// </summary>
    public class BelowROLReportDTO : ReportPaginationDTO
    {
        private int itemcategoryid;
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }
        private string itemcategorycode;
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }
        private string itemcategoryname;
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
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
        /// Decimal quantities default to 0, so a row with no value assigned reads as a zero level
        /// instead of a missing one.
        /// </summary>
        private decimal rol;
        public decimal ROL
        {
            get { return rol; }
            set { rol = value; }
        }
        /// <summary>
        /// A short holds only -32768 to 32767; converting a larger int such as 40000 needs an
        /// explicit cast, which in an unchecked context wraps to -25536.
        /// </summary>
        private short leadtime;
        public short LeadTime
        {
            get { return leadtime; }
            set { leadtime = value; }
        }
        private decimal lotsize;
        public decimal LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }
        private decimal maxlevel;
        public decimal MaxLevel
        {
            get { return maxlevel; }
            set { maxlevel = value; }
        }
        /// <summary>
        /// MinLelvel and ItemMinLevel, like MaxLevel and ItemMaxLevel, are independent fields;
        /// setting one never changes the other.
        /// </summary>
        private decimal minlelvel;
        public decimal MinLelvel
        {
            get { return minlelvel; }
            set { minlelvel = value; }
        }
        private decimal soh;
        public decimal SOH
        {
            get { return soh; }
            set { soh = value; }
        }
        private string uomcode;
        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        private string binnumber;
        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }
        private decimal cost;
        public decimal Cost
        {
            get { return cost; }
            set { cost = value; }
        }
        private decimal supplypending;
        public decimal SupplyPending
        {
            get { return supplypending; }
            set { supplypending = value; }
        }
        private decimal reservedfromquantity;
        public decimal ReservedFromQuantity
        {
            get { return reservedfromquantity; }
            set { reservedfromquantity = value; }
        }
        private decimal supplyopenquantity;
        public decimal SupplyOpenQuantity
        {
            get { return supplyopenquantity; }
            set { supplyopenquantity = value; }
        }
        private decimal demandpending;
        public decimal DemandPending
        {
            get { return demandpending; }
            set { demandpending = value; }
        }
        private decimal reservedforquantity;
        public decimal ReservedForQuantity
        {
            get { return reservedforquantity; }
            set { reservedforquantity = value; }
        }
        private decimal demandopenquantity;
        public decimal DemandOpenQuantity
        {
            get { return demandopenquantity; }
            set { demandopenquantity = value; }
        }
        /// <summary>
        /// Stored, not calculated: with SupplyOpenQuantity 50 and DemandOpenQuantity 30 this still
        /// reads 0 until set, and later changes to either input leave it as it was.
        /// </summary>
        private decimal netsupplydemand;
        public decimal NetSupplyDemand
        {
            get { return netsupplydemand; }
            set { netsupplydemand = value; }
        }
        /// <summary>
        /// StoreId, Storecode and StoreName are set one by one and never cross-checked.
        /// </summary>
        private int storeid;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        private string storecode;
        public string Storecode
        {
            get { return storecode; }
            set { storecode = value; }
        }
        private string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
        private decimal availablequantity;
        public decimal AvailableQuantity
        {
            get { return availablequantity; }
            set { availablequantity = value; }
        }
        private decimal reservedquantity;
        public decimal ReservedQuantity
        {
            get { return reservedquantity; }
            set { reservedquantity = value; }
        }
        private decimal itemmaxlevel;
        public decimal ItemMaxLevel
        {
            get { return itemmaxlevel; }
            set { itemmaxlevel = value; }
        }
        private decimal itemminlevel;
        public decimal ItemMinLevel
        {
            get { return itemminlevel; }
            set { itemminlevel = value; }
        }
        /// <summary>
        /// Difference is likewise a stored value with no link to SOH, ROL or any level field.
        /// </summary>
        private decimal difference;
        public decimal Difference
        {
            get { return difference; }
            set { difference = value; }
        }
        private decimal popendingquantity;
        public decimal POPendingQuantity
        {
            get { return popendingquantity; }
            set { popendingquantity = value; }
        }
        private decimal poorderquantity;
        public decimal POOrderQuantity
        {
            get { return poorderquantity; }
            set { poorderquantity = value; }
        }
        private decimal balancequantity;
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }
        private decimal requiredquantity;
        public decimal RequiredQuantity
        {
            get { return requiredquantity; }
            set { requiredquantity = value; }
        }
        /// <summary>
        /// The SKU values sit beside the item values without any check that the SKU belongs to the
        /// item.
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
    }
}
