/*
 * Describes one purchase order line: the rate and discount, a chain of cost and value figures,
 * remarks, and a formula name with its calculated value. It also holds the item, SKU, UOM and
 * currency as report DTOs from other modules. Each property simply stores and returns its field,
 * so no figure is derived from another here. PurchaseOrderDTO holds these in its
 * PurchaseOrderDetail list, and PurchaseOrderReportQueryDTO repeats the same property names in
 * flat form.
 */
using System;
using Evrenia.AdminDAL.DTO.Currency;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.UOM;

namespace TalraVia.DTO.MMHead
{
    public class PurchaseOrderDetailDTO
    {
        /// <summary>
        /// Rate, DiscountPercentage and DiscountAmount are independent fields. Setting the
        /// percentage does not update the amount, or the other way round, so the filler must keep
        /// them consistent. All money figures are Double and carry binary rounding, so totalling
        /// many lines can differ in the last digits from a decimal sum.
        /// </summary>
        private Double rate;

        public Double Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        private Double discountpercentage;

        public Double DiscountPercentage
        {
            get { return discountpercentage; }
            set { discountpercentage = value; }
        }

        private Double discountamount;

        public Double DiscountAmount
        {
            get { return discountamount; }
            set { discountamount = value; }
        }

        private Double itembasiccost;

        public Double ItemBasicCost
        {
            get { return itembasiccost; }
            set { itembasiccost = value; }
        }

        /// <summary>
        /// ItemMinus, ItemPlus, ItemOtherMinus and ItemOtherPlus are stored exactly as given, with
        /// no sign rule enforced. A negative value passed in stays negative.
        /// </summary>
        private Double itemminus;

        public Double ItemMinus
        {
            get { return itemminus; }
            set { itemminus = value; }
        }


        private Double itemplus;

        public Double ItemPlus
        {
            get { return itemplus; }
            set { itemplus = value; }
        }

        private Double itemotherminus;

        public Double ItemOtherMinus
        {
            get { return itemotherminus; }
            set { itemotherminus = value; }
        }


        private Double itemotherplus;

        public Double ItemOtherPlus
        {
            get { return itemotherplus; }
            set { itemotherplus = value; }
        }

        private Double itemnetvalue;

        public Double ItemNetValue
        {
            get { return itemnetvalue; }
            set { itemnetvalue = value; }
        }

        private Double itemrealisationvalue;

        public Double ItemRealisationValue
        {
            get { return itemrealisationvalue; }
            set { itemrealisationvalue = value; }
        }

        private Double itemnetcost;

        public Double ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }

        private Double itempostedcost;

        public Double ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }

        private String remarks;
        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private Double transactionactualquantity;

        public Double TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }


        /// <summary>
        /// FormulaName and CalculatedValue sit side by side, but nothing here evaluates the
        /// formula. CalculatedValue holds only what a caller put there.
        /// </summary>
        private String formulaname;

        public String FormulaName
        {
            get { return formulaname; }
            set { formulaname = value; }
        }

        private Double calculatedvalue;

        public Double CalculatedValue
        {
            get { return calculatedvalue; }
            set { calculatedvalue = value; }
        }


        /// <summary>
        /// The four report DTO references start null and keep the very objects passed in. An
        /// ItemReportDTO set on several lines is therefore one shared object for all of them.
        /// </summary>
        private ItemReportDTO itemreportdetail;

        public ItemReportDTO ItemReportDetail
        {
            get { return itemreportdetail; }
            set { itemreportdetail = value; }
        }


        private SKUReportDTO skureportdetail;

        public SKUReportDTO SkuReportDetail
        {
            get { return skureportdetail; }
            set { skureportdetail = value; }
        }


        private UOMReportDTO uomreportdetail;

        public UOMReportDTO UomReportDetail
        {
            get { return uomreportdetail; }
            set { uomreportdetail = value; }
        }


        private CurrencyReportDTO currencyreportdetail;

        public CurrencyReportDTO CurrencyReportdetail
        {
            get { return currencyreportdetail; }
            set { currencyreportdetail = value; }
        }

        private String goodsdelivered;

        public String GoodsDelivered
        {
            get { return goodsdelivered; }
            set { goodsdelivered = value; }
        }

        private String storeaddress;

        public String StoreAddress
        {
            get { return storeaddress; }
            set { storeaddress = value; }
        }



    }
}
