/*
 * Carries one row of a sales order planning result: item, SKU and UOM identity, pending sales
 * order quantity, SOH, scheduled receipt, calculated quantity, an add-or-less adjustment, net
 * requirement, remarks and an account. Every property is a plain get/set over its own private
 * field with no checks. Any value, including null strings and negative numbers, is stored and
 * returned unchanged. Unset numbers read 0 and unset strings read null.
 */
namespace TalraVia.DTO.Stock
{
    public class SalesOrderPlanDTO
    {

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

        private decimal lotsize;

        public decimal LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }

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

        /// <summary>
        /// PendingSOQuantity, SOH, ScheduledReceipt and CalculatedQty are independent decimals, and
        /// the class derives none of them from the others, so whoever fills the object must set
        /// each one.
        /// </summary>
        private decimal pendingsoquantity;
        public decimal PendingSOQuantity
        {
            get { return pendingsoquantity; }
            set { pendingsoquantity = value; }
        }

        private decimal soh;

        public decimal SOH
        {
            get { return soh; }
            set { soh = value; }
        }

        private decimal scheduledreceipt;

        public decimal ScheduledReceipt
        {
            get { return scheduledreceipt; }
            set { scheduledreceipt = value; }
        }

        private decimal calculatedqty;


        public decimal CalculatedQty
        {
            get { return calculatedqty; }
            set { calculatedqty = value; }
        }

        /// <summary>
        /// AddOrLess is an int while the quantities around it are decimal, so it holds only whole
        /// numbers; assigning a decimal needs an explicit cast that drops the fraction, e.g.
        /// (int)2.7m becomes 2.
        /// </summary>
        private int addorless;

        public int AddOrLess
        {
            get { return addorless; }
            set { addorless = value; }
        }

        /// <summary>
        /// NetRequirement is stored as given and is not computed here from CalculatedQty or
        /// AddOrLess, so changing either of those does not update it.
        /// </summary>
        private decimal netrequirement;

        public decimal NetRequirement
        {
            get { return netrequirement; }
            set { netrequirement = value; }
        }

        private string remarks;

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private int uomid;

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        private int accountid;


        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        private string accountname;


        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }

    }
}
