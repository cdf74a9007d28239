/*
 * Flattens a purchase order header and one of its lines into a single record. It has the header
 * properties of PurchaseOrderDTO and the line properties of PurchaseOrderDetailDTO, under the same
 * names and types, but no list of lines. One instance can therefore hold only one line, and an
 * order with several lines needs several instances repeating the same header values. Because names
 * and types match, values can be copied property by property into the nested pair. For example,
 * rows can be grouped by PurchaseOrderNumber into a PurchaseOrderDTO with a detail list. Every
 * property is a plain stored field with no checks or computation.
 */
using System;
using Evrenia.FrameworkDAL.DTO.UOM;
using TalraVia.DTO.Item;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.AccountsDAL.DTO.Party;

namespace TalraVia.DTO.MMHead
{
    public class PurchaseOrderReportQueryDTO
    {
        private String companyname;

        public String CompanyName
        {
            get { return companyname; }
            set { companyname = value; }
        }


        private String branchname;

        public String BranchName
        {
            get { return branchname; }
            set { branchname = value; }
        }


        private String address1;

        public String Address1
        {
            get { return address1; }
            set { address1 = value; }
        }


        private String address2;

        public String Address2
        {
            get { return address2; }
            set { address2 = value; }
        }


        private String address3;

        public String Address3
        {
            get { return address3; }
            set { address3 = value; }
        }


        /// <summary>
        /// Both order dates start at the UTC time when the instance is built. If a row is filled
        /// from a source that has no value for one of them, the property keeps that construction
        /// time, not DateTime.MinValue. A missing date then looks like a current one.
        /// </summary>
        private DateTime purchaseorderdate = DateTime.UtcNow;

        public DateTime PurchaseOrderDate
        {
            get { return purchaseorderdate; }
            set { purchaseorderdate = value; }
        }


        private String purchaseordernumber;

        public String PurchaseOrderNumber
        {
            get { return purchaseordernumber; }
            set { purchaseordernumber = value; }
        }

        private String purchaseorderrefnumber;

        public String PurchaseOrderRefNumber
        {
            get { return purchaseorderrefnumber; }
            set { purchaseorderrefnumber = value; }
        }

        private DateTime purchaseorderrefdate = DateTime.UtcNow;

        public DateTime PurchaseOrderRefDate
        {
            get { return purchaseorderrefdate; }
            set { purchaseorderrefdate = value; }
        }


        /// <summary>
        /// DeliveryDate has no initialiser, so an unset one reads as DateTime.MinValue, unlike the
        /// two order dates above. Code checking for a missing date must test the two kinds
        /// differently.
        /// </summary>
        private DateTime deliverydate;

        public DateTime DeliveryDate
        {
            get { return deliverydate; }
            set { deliverydate = value; }
        }


        private String despatchedthrough;

        public String DespatchedThrough
        {
            get { return despatchedthrough; }
            set { despatchedthrough = value; }
        }

        private String specialinstruction;

        public String SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }

        private String source;

        public String Source
        {
            get { return source; }
            set { source = value; }
        }


        /// <summary>
        /// The party stays a nested PartyReportDTO, null until assigned, while every line figure
        /// below is flattened into this class. Code reading the party's fields must check it for
        /// null.
        /// </summary>
        private PartyReportDTO partyreportdetail;

        public PartyReportDTO PartyReportDetail
        {
            get { return partyreportdetail; }
            set { partyreportdetail = value; }
        }



        /// <summary>
        /// From here on the properties mirror one PurchaseOrderDetailDTO entry. They come in a
        /// different order from that class, with ItemNetCost, ItemPostedCost, Remarks and
        /// TransactionActualQuantity at the end. Mapping must therefore go by name, not by
        /// position.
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
        /// Item, SKU, UOM and currency stay nested report DTOs here. Each is null until assigned
        /// and is shared by reference with whatever object supplied it.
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

        /// <summary>
        /// Money and quantity figures are Double, as in PurchaseOrderDetailDTO, so copying between
        /// the two needs no conversion. Moving them into the decimal fields of RateComparisonDTO or
        /// RateDifferenceDTO needs an explicit cast.
        /// </summary>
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

    }
}
