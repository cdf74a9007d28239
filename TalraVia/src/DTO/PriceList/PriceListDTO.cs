/*
 * Models a price list as three nested levels. PriceListDTO describes one item and SKU under an OU,
 * with version numbers, effective dates, basic rates and audit data, and holds a List of
 * PriceListDetailDTO rows. Each detail row holds a List of PriceListChargesDTO lines. Both lists
 * are created empty by their field initialisers, so a new parent accepts Add at once, but the
 * setters accept any list, including null. PriceListVersionPicklistDTO is a separate value-type
 * summary of a version. Every member is a plain get/set property, and no amount is computed
 * anywhere here.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.PriceList
{
    /// <summary>
    /// One charge line under a detail row. Its PriceListDetailId has the same name and Int64 type
    /// as the parent row's id, but nothing here sets or checks it, so a charge added to
    /// PriceListChargesArray keeps whatever id it was given.
    /// </summary>
    public class PriceListChargesDTO
    {
        private Int64 pricelistchargesid;
        public Int64 PriceListChargesId
        {
            get { return pricelistchargesid; }
            set { pricelistchargesid = value; }
        }
        private Int64 pricelistdetailid;
        public Int64 PriceListDetailId
        {
            get { return pricelistdetailid; }
            set { pricelistdetailid = value; }
        }
        /// <summary>
        /// The serial number is Int16, ranging from -32768 to 32767, and its uniqueness within a
        /// detail row is not checked here.
        /// </summary>
        private Int16 pricelistchargesslno;
        public Int16 PriceListChargesSlNo
        {
            get { return pricelistchargesslno; }
            set { pricelistchargesslno = value; }
        }
        /// <summary>
        /// CurrencyId starts at 0, and the currency code and name start as null; neither is derived
        /// from the id.
        /// </summary>
        private Int32 currencyid;
        public Int32 CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        private string currencycode;
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        private string currencyname;
        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }
        /// <summary>
        /// The conversion factor, both calculated values, the input value and the plus and minus
        /// amounts are all doubles. None is derived from another here, so changing the input leaves
        /// the calculated values as they were.
        /// </summary>
        private double pricelistchargescurrencyconversion;
        public double PriceListChargesCurrencyConversion
        {
            get { return pricelistchargescurrencyconversion; }
            set { pricelistchargescurrencyconversion = value; }
        }
        /// <summary>
        /// CalcValue and CalculatedValue are two separate fields, and setting one does not change
        /// the other.
        /// </summary>
        private double pricelistchargescalcvalue;
        public double PriceListChargesCalcValue
        {
            get { return pricelistchargescalcvalue; }
            set { pricelistchargescalcvalue = value; }
        }
        private double pricelistchargescalculatedvalue;
        public double PriceListChargesCalculatedValue
        {
            get { return pricelistchargescalculatedvalue; }
            set { pricelistchargescalculatedvalue = value; }
        }
        private double pricelistchargesinputvalue;
        public double PriceListChargesInputValue
        {
            get { return pricelistchargesinputvalue; }
            set { pricelistchargesinputvalue = value; }
        }
        /// <summary>
        /// AmountPlus and AmountMinus are independent fields. Neither is derived from the other or
        /// from the calculated values, and both start at 0.
        /// </summary>
        private double pricelistchargesamountplus;
        public double PriceListChargesAmountPlus
        {
            get { return pricelistchargesamountplus; }
            set { pricelistchargesamountplus = value; }
        }
        private double pricelistchargesamountminus;
        public double PriceListChargesAmountMinus
        {
            get { return pricelistchargesamountminus; }
            set { pricelistchargesamountminus = value; }
        }
        private string pricelistchargesremarks;
        public string PriceListChargesRemarks
        {
            get { return pricelistchargesremarks; }
            set { pricelistchargesremarks = value; }
        }
        private Int32 chargedetailid;
        public Int32 ChargeDetailId
        {
            get { return chargedetailid; }
            set { chargedetailid = value; }
        }
        /// <summary>
        /// The formula id, name, expression and function name are stored as given. No member here
        /// parses or evaluates the expression or calls the named function.
        /// </summary>
        private Int32 chargedetailformulaid;
        public Int32 ChargeDetailFormulaId
        {
            get { return chargedetailformulaid; }
            set { chargedetailformulaid = value; }
        }
        private string chargedetailformulaname;
        public string ChargeDetailFormulaName
        {
            get { return chargedetailformulaname; }
            set { chargedetailformulaname = value; }
        }
        private string chargedetailformulaexpression;
        public string ChargeDetailFormulaExpression
        {
            get { return chargedetailformulaexpression; }
            set { chargedetailformulaexpression = value; }
        }
        private string chargedetailformulafunctionname;
        public string ChargeDetailFormulaFunctionName
        {
            get { return chargedetailformulafunctionname; }
            set { chargedetailformulafunctionname = value; }
        }
        /// <summary>
        /// The operation type is a byte from 0 to 255, and no value is checked or interpreted here.
        /// </summary>
        private byte chargedetailoperationtype;
        public byte ChargeDetailOperationType
        {
            get { return chargedetailoperationtype; }
            set { chargedetailoperationtype = value; }
        }
    }

    /// <summary>
    /// One rate row of a price list for a price list type and a from/to quantity range. It carries
    /// its own list of charges and its own rate, amounts, discount and net rate fields.
    /// </summary>
    public class PriceListDetailDTO
    {
        /// <summary>
        /// PriceListId has the same name and Int64 type as the header's id, but nothing here links
        /// the two, so a row added to PriceListDetailArray keeps whatever value it was given.
        /// </summary>
        private Int64 pricelistdetailid;
        public Int64 PriceListDetailId
        {
            get { return pricelistdetailid; }
            set { pricelistdetailid = value; }
        }
        private Int64 pricelistid;
        public Int64 PriceListId
        {
            get { return pricelistid; }
            set { pricelistid = value; }
        }
        private double pricelistmrprate;
        //Other attributes
        public double PriceListMRPRate
        {
            get { return pricelistmrprate; }
            set { pricelistmrprate = value; }
        }
        private Int16 pricelistdetailslno;
        public Int16 PriceListDetailSlNo
        {
            get { return pricelistdetailslno; }
            set { pricelistdetailslno = value; }
        }
        /// <summary>
        /// PriceListTypeId starts at -1, while PriceListId, ChargesId and the three type flags
        /// below start at 0.
        /// </summary>
        private Int32 pricelisttypeid=-1;
        public Int32 PriceListTypeId
        {
            get { return pricelisttypeid; }
            set { pricelisttypeid = value; }
        }
        private string pricelisttypecode;
        public string PriceListTypeCode
        {
            get { return pricelisttypecode; }
            set { pricelisttypecode = value; }
        }
        private string pricelisttypename;
        public string PriceListTypeName
        {
            get { return pricelisttypename; }
            set { pricelisttypename = value; }
        }
        /// <summary>
        /// IsPurchase, IsSales and IsTransfer are separate bytes, so nothing here stops several of
        /// them, or none, from being set at once.
        /// </summary>
        private byte pricelisttypeispurchase;
        public byte PriceListTypeIsPurchase
        {
            get { return pricelisttypeispurchase; }
            set { pricelisttypeispurchase = value; }
        }
        private byte pricelisttypeissales;
        public byte PriceListTypeIsSales
        {
            get { return pricelisttypeissales; }
            set { pricelisttypeissales = value; }
        }
        private byte  pricelisttypeistransfer;
        public byte PriceListTypeIsTransfer
        {
            get { return pricelisttypeistransfer; }
            set { pricelisttypeistransfer = value; }
        }
        /// <summary>
        /// The net rate is stored, not computed. Changing the rate, the plus and minus amounts or
        /// the discount fields leaves PriceListDetailNetRate at its old value.
        /// </summary>
        private double pricelistdetailrate;
        public double PriceListDetailRate
        {
            get { return pricelistdetailrate; }
            set { pricelistdetailrate = value; }
        }
        private Int32 chargesid;
        public Int32 ChargesId
        {
            get { return chargesid; }
            set { chargesid = value; }
        }
        private string chargescode;
        public string ChargesCode
        {
            get { return chargescode; }
            set { chargescode = value; }
        }
        private string chargesname;
        public string ChargesName
        {
            get { return chargesname; }
            set { chargesname = value; }
        }
        private double pricelistdetailamountplus;
        public double PriceListDetailAmountPlus
        {
            get { return pricelistdetailamountplus; }
            set { pricelistdetailamountplus = value; }
        }
        private double pricelistdetailamountminus;
        public double PriceListDetailAmountMinus
        {
            get { return pricelistdetailamountminus; }
            set { pricelistdetailamountminus = value; }
        }
        private double pricelistdetailnetrate;
        public double PriceListDetailNetRate
        {
            get { return pricelistdetailnetrate; }
            set { pricelistdetailnetrate = value; }
        }
        private string pricelistdetailremarks;
        public string PriceListDetailRemarks
        {
            get { return pricelistdetailremarks; }
            set { pricelistdetailremarks = value; }
        }
        /// <summary>
        /// Discount percent and discount amount are independent doubles, and neither is updated
        /// when the other or the rate changes.
        /// </summary>
        private double pricelistdetaildiscountpercent;
        public double PriceListDetailDiscountPercent
        {
            get { return pricelistdetaildiscountpercent; }
            set { pricelistdetaildiscountpercent = value; }
        }
        private double pricelistdetaildiscountamount;
        public double PriceListDetailDiscountAmount
        {
            get { return pricelistdetaildiscountamount; }
            set { pricelistdetaildiscountamount = value; }
        }
        /// <summary>
        /// Starts as an empty list owned by this row, so Add works on a new instance. Assigning the
        /// property replaces the list reference, and assigning null makes later reads return null.
        /// </summary>
        private List<PriceListChargesDTO> pricelistchargesarray= new List<PriceListChargesDTO>();
        public List<PriceListChargesDTO> PriceListChargesArray
        {
            get { return pricelistchargesarray; }
            set { pricelistchargesarray = value; }
        }
        /// <summary>
        /// The payment term id starts at -1, and its name starts as null.
        /// </summary>
        private Int32 paymenttermid = -1;
        public Int32 PaymentTermId
        {
            get { return paymenttermid; }
            set { paymenttermid = value; }
        }
        private string paymenttermname;
        public string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }
        /// <summary>
        /// TempEffectiveFrom has no initialiser and reads DateTime.MinValue until it is set.
        /// </summary>
        private DateTime tempeffectivefrom;
        public DateTime TempEffectiveFrom
        {
            get { return tempeffectivefrom; }
            set { tempeffectivefrom = value; }
        }
        /// <summary>
        /// With From starting at 0 and To at 999999999, a new row covers the range 0 to 999999999
        /// until either bound is set. No check keeps From below To.
        /// </summary>
        private double pricelistdetailfromquantity;
        public double PriceListDetailFromQuantity
        {
            get { return pricelistdetailfromquantity; }
            set { pricelistdetailfromquantity = value; }
        }
        private double pricelistdetailtoquantity = 999999999;
        public double PriceListDetailToQuantity
        {
            get { return pricelistdetailtoquantity; }
            set { pricelistdetailtoquantity = value; }
        }
        /// <summary>
        /// TempIsSlab starts at 1, matching the header's PriceListIsSlab default, and the two are
        /// not linked.
        /// </summary>
        private byte tempisslab= 1;
        public byte TempIsSlab
        {
            get { return tempisslab; }
            set { tempisslab = value; }
        }
    }

    /// <summary>
    /// Header of a price list for one OU, item and SKU. It holds version numbers, effective dates,
    /// basic rates, status and audit data, plus the detail rows in PriceListDetailArray.
    /// </summary>
    public class PriceListDTO
    {
        private Int64 pricelistid;
        public Int64 PriceListId
        {
            get { return pricelistid; }
            set { pricelistid = value; }
        }
        /// <summary>
        /// OUId has no initialiser here and starts at 0, whereas PostingPositionDTO.OUId starts at
        /// -1.
        /// </summary>
        private Int32 ouid;
        public Int32 OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        private Int32 itemid;
        public Int32 ItemId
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
        private Int32 skuid;
        public Int32 SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        /// <summary>
        /// PriceListVersionSlNo and PriceListVersion are separate Int16 fields, and setting one
        /// does not change the other.
        /// </summary>
        private Int16 pricelistversionslno;
        public Int16 PriceListVersionSlNo
        {
            get { return pricelistversionslno; }
            set { pricelistversionslno = value; }
        }
        /// <summary>
        /// Effective from and to start at DateTime.MinValue, and nothing here checks that from
        /// precedes to or that version ranges do not overlap.
        /// </summary>
        private DateTime pricelisteffectivefrom;
        public DateTime PriceListEffectiveFrom
        {
            get { return pricelisteffectivefrom; }
            set { pricelisteffectivefrom = value; }
        }
        private DateTime pricelisteffectiveto;
        public DateTime PriceListEffectiveTo
        {
            get { return pricelisteffectiveto; }
            set { pricelisteffectiveto = value; }
        }
        private double pricelistmrprate;
        //Other attributes
        public double PriceListMRPRate
        {
            get { return pricelistmrprate; }
            set { pricelistmrprate = value; }
        }
        private double pricelistitemcost;
        public double PriceListItemCost
        {
            get { return pricelistitemcost; }
            set { pricelistitemcost = value; }
        }
        /// <summary>
        /// The basic purchase, sales and transfer rates sit on the header as doubles, while each
        /// detail row has its own PriceListDetailRate. Nothing here keeps them in step.
        /// </summary>
        private double pricelistbasicpurchaserate;
        public double PriceListBasicPurchaseRate
        {
            get { return pricelistbasicpurchaserate; }
            set { pricelistbasicpurchaserate = value; }
        }
        private double pricelistbasicsalesrate;
        public double PriceListBasicSalesRate
        {
            get { return pricelistbasicsalesrate; }
            set { pricelistbasicsalesrate = value; }
        }
        private double pricelistbasictransferrate;
        public double PriceListBasicTransferRate
        {
            get { return pricelistbasictransferrate; }
            set { pricelistbasictransferrate = value; }
        }
        private string pricelistremarks;
        public string PriceListRemarks
        {
            get { return pricelistremarks; }
            set { pricelistremarks = value; }
        }
        private Int16 pricelistsortorder;
        public Int16 PriceListSortOrder
        {
            get { return pricelistsortorder; }
            set { pricelistsortorder = value; }
        }
        /// <summary>
        /// Status and source type are bytes from 0 to 255 that start at 0; the sort order is an
        /// Int16.
        /// </summary>
        private byte priceliststatus;
        public byte PriceListStatus
        {
            get { return priceliststatus; }
            set { priceliststatus = value; }
        }
        private Int16 pricelistversion;
        public Int16 PriceListVersion
        {
            get { return pricelistversion; }
            set { pricelistversion = value; }
        }
        private byte pricelistsourcetype;
        public byte PriceListSourceType
        {
            get { return pricelistsourcetype; }
            set { pricelistsourcetype = value; }
        }
        /// <summary>
        /// The audit fields keep each user's id and name side by side. The name is not looked up
        /// from the id, and the timestamps start at DateTime.MinValue.
        /// </summary>
        private Int32 pricelistcreatedbyid;
        public Int32 PriceListCreatedById
        {
            get { return pricelistcreatedbyid; }
            set { pricelistcreatedbyid = value; }
        }
        private string pricelistcreatedbyname;
        public string PriceListCreatedByName
        {
            get { return pricelistcreatedbyname; }
            set { pricelistcreatedbyname = value; }
        }
        private DateTime pricelistcreatedon;
        public DateTime PriceListCreatedOn
        {
            get { return pricelistcreatedon; }
            set { pricelistcreatedon = value; }
        }
        private Int32 pricelistmodifiedbyid;
        public Int32 PriceListModifiedById
        {
            get { return pricelistmodifiedbyid; }
            set { pricelistmodifiedbyid = value; }
        }
        private string pricelistmodifiedbyname;
        public string PriceListModifiedByName
        {
            get { return pricelistmodifiedbyname; }
            set { pricelistmodifiedbyname = value; }
        }
        private DateTime pricelistmodifiedon;
        public DateTime PriceListModifiedOn
        {
            get { return pricelistmodifiedon; }
            set { pricelistmodifiedon = value; }
        }
        //extra attributes
        private Int32 pricelisttypeid = -1;
        /// <summary>
        /// These type fields repeat those on PriceListDetailDTO with the same -1 start, and the
        /// header and its rows are not forced to hold the same type.
        /// </summary>
        public Int32 PriceListTypeId
        {
            get { return pricelisttypeid; }
            set { pricelisttypeid = value; }
        }
        private string pricelisttypecode;
        public string PriceListTypeCode
        {
            get { return pricelisttypecode; }
            set { pricelisttypecode = value; }
        }
        private string pricelisttypename;
        public string PriceListTypeName
        {
            get { return pricelisttypename; }
            set { pricelisttypename = value; }
        }
        /// <summary>
        /// PriceListIsSlab starts at 1, so a new header counts as slab-based until something
        /// assigns another value.
        /// </summary>
        private byte pricelistisslab = 1;
        public byte PriceListIsSlab
        {
            get { return pricelistisslab; }
            set { pricelistisslab = value; }
        }
        /// <summary>
        /// Starts as an empty list owned by this header, so detail rows can be added at once.
        /// Replacing it through the setter drops the old list reference, and null is accepted.
        /// </summary>
        private List<PriceListDetailDTO> pricelistdetailarray= new List<PriceListDetailDTO>();
        public List<PriceListDetailDTO> PriceListDetailArray
        {
            get { return pricelistdetailarray; }
            set { pricelistdetailarray = value; }
        }
    }

    /// <summary>
    /// A struct, so assignment and parameter passing copy all its fields. Changing a copy read from
    /// a List&lt;PriceListVersionPicklistDTO&gt; leaves the stored element unchanged, and
    /// default(PriceListVersionPicklistDTO) gives zeros, nulls and DateTime.MinValue.
    /// </summary>
    public struct PriceListVersionPicklistDTO
    {
        private Int64 pricelistid;
        public Int64 PriceListId
        {
            get { return pricelistid; }
            set { pricelistid = value; }
        }
        private Int32 ouid;
        public Int32 OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        private Int32 itemid;
        public Int32 ItemId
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
        private Int32 skuid;
        public Int32 SKUId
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
        /// Version is an Int16 and is not linked to PriceListDTO's version fields.
        /// </summary>
        private Int16 version;
        public Int16 Version
        {
            get { return version; }
            set { version = value; }
        }
        /// <summary>
        /// Effective from and to default to DateTime.MinValue, and their order is not checked.
        /// </summary>
        private DateTime effectivefrom;
        public DateTime EffectiveFrom
        {
            get { return effectivefrom; }
            set { effectivefrom = value; }
        }
        private DateTime effectiveto;
        public DateTime EffectiveTo
        {
            get { return effectiveto; }
            set { effectiveto = value; }
        }
        /// <summary>
        /// The purchase and sales rates are decimal, MRPRate is a double and PriceMrpRate is a
        /// decimal. Moving a double into these fields needs an explicit cast, so (decimal)12.5
        /// gives 12.5m, while NaN, infinity or a value beyond decimal's range throws
        /// OverflowException.
        /// </summary>
        private decimal purchasesrate;
        public decimal PurchasesRate
        {
            get { return purchasesrate; }
            set { purchasesrate = value; }
        }
        private decimal salesrate;
        public decimal SalesRate
        {
            get { return salesrate; }
            set { salesrate = value; }
        }
        /// <summary>
        /// MRPRate and PriceMrpRate are two separate fields of different types, and setting one
        /// does not update the other.
        /// </summary>
        private double mrprate;
        public double MRPRate
        {
            get { return mrprate; }
            set { mrprate = value; }
        }
        private decimal pricemrprate;
        public decimal PriceMrpRate {
            get { return pricemrprate; }
            set { pricemrprate = value; }
        }
    }
}
