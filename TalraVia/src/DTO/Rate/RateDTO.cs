/*
 * Holds rate data. RateDTO is a header with period, operating-unit, transaction-type, city and
 * audit values, plus a list of RateDetailDTO lines. Each line pairs an item and SKU with a
 * foreign-currency rate and its own audit values. RatePicklistDTO is a small value type carrying
 * only an id and a rate number. Every member is a getter/setter pair over a private field, and the
 * detail list is the only field with an initialiser. A new object therefore reads zeros, nulls and
 * DateTime.MinValue until it is populated.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Rate
{
    /// <summary>
    /// One rate line. RateDetailFCRate is a double stored next to the currency id, code and name;
    /// no conversion or rounding happens here.
    /// </summary>
    public class RateDetailDTO
    {
        int ratedetailid;
        short ratedetailslno;
        int itemid;
        string itemcode;
        string itemname;
        int skuid;
        string skuname;
        string skucode;
        double ratedetailfcrate;
        int currencyid;
        string currencycode;
        string currencyname;
        /// <summary>
        /// The audit values are only stored. Nothing in this class sets the created or modified
        /// dates, so they stay DateTime.MinValue until a caller assigns them.
        /// </summary>
        int ratedetailcreatedbyid;
        DateTime ratedetailcreatedon;
        int ratedetailmodifiedbyid;
        DateTime ratedetailmodifiedon;
        int ratedetailbaseclinetid;
        short ratedetailsortorder;
        /// <summary>
        /// Status, version and source type are raw numeric codes with no validation. The byte
        /// fields take 0 to 255 and the short one takes up to 32767.
        /// </summary>
        byte ratedetailstatus;
        short ratedetailversion;
        byte ratedetailsourcetype;

        public int RateDetailId { get { return ratedetailid; } set { ratedetailid = value; } }
        public short RateDetailSlNo { get { return ratedetailslno; } set { ratedetailslno = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public double RateDetailFCRate { get { return ratedetailfcrate; } set { ratedetailfcrate = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public string CurrencyCode { get { return currencycode; } set { currencycode = value; } }
        public string CurrencyName { get { return currencyname; } set { currencyname = value; } }
        public int RateDetailCreatedById { get { return ratedetailcreatedbyid; } set { ratedetailcreatedbyid = value; } }
        public DateTime RateDetailCreatedOn { get { return ratedetailcreatedon; } set { ratedetailcreatedon = value; } }
        public int RateDetailModifiedById { get { return ratedetailmodifiedbyid; } set { ratedetailmodifiedbyid = value; } }
        public DateTime RateDetailModifiedOn { get { return ratedetailmodifiedon; } set { ratedetailmodifiedon = value; } }
        public int RateDetailBaseClinetId { get { return ratedetailbaseclinetid; } set { ratedetailbaseclinetid = value; } }
        public short RateDetailSortOrder { get { return ratedetailsortorder; } set { ratedetailsortorder = value; } }
        public byte RateDetailStatus { get { return ratedetailstatus; } set { ratedetailstatus = value; } }
        public short RateDetailVersion { get { return ratedetailversion; } set { ratedetailversion = value; } }
        public byte RateDetailSourceType { get { return ratedetailsourcetype; } set { ratedetailsourcetype = value; } }
    }

    /// <summary>
    /// Rate header. Unlike the detail line, it also keeps the creator's and modifier's names next
    /// to their ids.
    /// </summary>
    public class RateDTO
    {
        int rateid;
        int periodid;
        string periodcode;
        string periodname;
        /// <summary>
        /// The period dates and the rate's own from/to dates are independent fields. Nothing checks
        /// that the rate range lies inside the period or that a from date precedes its to date.
        /// </summary>
        DateTime periodfromdate;
        DateTime periodtodate;
        int ouid;
        string oucode;
        string ouname;
        int biztransactiontypeid;
        string biztransactiontypecode;
        string biztransactiontypename;
        string rateratenumber;
        DateTime rateratedate;
        string ratereferencenumber;
        DateTime ratereferencedate;
        DateTime ratefromdate;
        DateTime ratetodate;
        int cityid;
        string citycode;
        string cityname;
        int ratecreatedbyid;
        string ratecreatedbyname;
        DateTime ratecreatedon;
        int ratemodifiedbyid;
        string ratemodifiedbyname;
        DateTime ratemodifiedon;
        int ratebaseclinetid;
        short ratesortorder;
        byte ratestatus;
        short rateversion;
        byte ratesourcetype;

        /// <summary>
        /// Starts as an empty list, so RateDetailArray can be enumerated or added to on a fresh
        /// object without a null check.
        /// </summary>
        List<RateDetailDTO> ratedetailarray = new List<RateDetailDTO>();

        public int RateId { get { return rateid; } set { rateid = value; } }
        public int PeriodId { get { return periodid; } set { periodid = value; } }
        public string PeriodCode { get { return periodcode; } set { periodcode = value; } }
        public string PeriodName { get { return periodname; } set { periodname = value; } }
        public DateTime PeriodFromDate { get { return periodfromdate; } set { periodfromdate = value; } }
        public DateTime PeriodToDate { get { return periodtodate; } set { periodtodate = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public string OUCode { get { return oucode; } set { oucode = value; } }
        public string OUName { get { return ouname; } set { ouname = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public string BizTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }
        public string BizTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }
        public string RateRateNumber { get { return rateratenumber; } set { rateratenumber = value; } }
        public DateTime RateRateDate { get { return rateratedate; } set { rateratedate = value; } }
        public string RateReferenceNumber { get { return ratereferencenumber; } set { ratereferencenumber = value; } }
        public DateTime RateReferenceDate { get { return ratereferencedate; } set { ratereferencedate = value; } }
        public DateTime RateFromDate { get { return ratefromdate; } set { ratefromdate = value; } }
        public DateTime RateToDate { get { return ratetodate; } set { ratetodate = value; } }
        public int CityId { get { return cityid; } set { cityid = value; } }
        public string CityCode { get { return citycode; } set { citycode = value; } }
        public string CityName { get { return cityname; } set { cityname = value; } }
        public int RateCreatedById { get { return ratecreatedbyid; } set { ratecreatedbyid = value; } }
        public string RateCreatedByName { get { return ratecreatedbyname; } set { ratecreatedbyname = value; } }
        public DateTime RateCreatedOn { get { return ratecreatedon; } set { ratecreatedon = value; } }
        public int RateModifiedById { get { return ratemodifiedbyid; } set { ratemodifiedbyid = value; } }
        public string RateModifiedByName { get { return ratemodifiedbyname; } set { ratemodifiedbyname = value; } }
        public DateTime RateModifiedOn { get { return ratemodifiedon; } set { ratemodifiedon = value; } }
        public int RateBaseClinetId { get { return ratebaseclinetid; } set { ratebaseclinetid = value; } }
        public short RateSortOrder { get { return ratesortorder; } set { ratesortorder = value; } }
        public byte RateStatus { get { return ratestatus; } set { ratestatus = value; } }
        public short RateVersion { get { return rateversion; } set { rateversion = value; } }
        public byte RateSourceType { get { return ratesourcetype; } set { ratesourcetype = value; } }
        /// <summary>
        /// The getter returns the same list instance, so adding or removing through it changes this
        /// object. The setter replaces that instance and accepts null, after which the
        /// initialiser's non-null start no longer holds.
        /// </summary>
        public List<RateDetailDTO> RateDetailArray { get { return ratedetailarray; } set { ratedetailarray = value; } }

    }

    /// <summary>
    /// Declared as a struct, so assigning or passing it copies both fields. A List of these returns
    /// copies from its indexer, so list[i].Id = x does not compile; change a local copy and write
    /// it back instead.
    /// </summary>
    public struct RatePicklistDTO
    {
        /// <summary>
        /// Both default(RatePicklistDTO) and new RatePicklistDTO() give Id 0 and RateNumber null.
        /// </summary>
        int id;
        string ratenumber;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string RateNumber
        {
            get { return ratenumber; }
            set { ratenumber = value; }
        }
    }
}
