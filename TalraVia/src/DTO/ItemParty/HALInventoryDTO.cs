/*
 * Holds inventory figures for one SKU and its item: codes and names, UOM code and name, quantity,
 * currency, and paired current and old rates and values with two savings figures. It inherits from
 * ReportPaginationDTO. Each property is a plain get/set over its field, so nothing is computed
 * here. Savings and SavingPercent keep whatever the caller assigns and are never derived from
 * Rate, OldRate, CurrentValue or OldValue.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    public class HALInventoryDTO : ReportPaginationDTO
    {
        private int skuid;
        private string skucode;
        private string skuname;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// The money and quantity fields are decimals, so differences a caller takes from them stay
        /// exact in base 10; for example, 10.10 minus 9.95 gives exactly 0.15.
        /// </summary>
        private decimal rate;
        private decimal currentvalue;
        private decimal oldvalue;
        private decimal oldrate;
        /// <summary>
        /// Savings and SavingPercent are stored independently. If CurrentValue or OldValue changes
        /// afterwards, these two keep their earlier values until they are set again.
        /// </summary>
        private decimal savings;
        private decimal quantity;
        private string productdescription;
        /// <summary>
        /// CurrencyId and CurrencyCode are assigned separately, and nothing here keeps the id and
        /// the code matched.
        /// </summary>
        private int currencyid;
        private string currencycode;
        private string currencyname;
        private string uomcode;
        private string uomname;
        private decimal savingpercent;

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        public decimal CurrentValue
        {
            get { return currentvalue; }
            set { currentvalue = value; }
        }
        public decimal OldRate
        {
            get { return oldrate; }
            set { oldrate = value; }
        }
        public decimal OldValue
        {
            get { return oldvalue; }
            set { oldvalue = value; }
        }
        public decimal Savings
        {
            get { return savings; }
            set { savings = value; }
        }
        public decimal SavingPercent
        {
            get { return savingpercent; }
            set { savingpercent = value; }
        }
    }
}
