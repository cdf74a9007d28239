/*
 * Holds one report row of forecast data. It carries the forecast header's id, code and name, then
 * the organisation unit, store, item, SKU, category and subcategory, each as an id with its text.
 * After those come a from/to date range with quantity, confidence, consumed quantity and remarks,
 * and the party, allocation, task and unit of measure of the row. It derives from
 * ReportPaginationDTO, so the same object also carries the inherited paging fields. Every member
 * is a plain field-backed property with no checks and no derived values. Anything the filler
 * leaves unset reads 0, null or DateTime.MinValue.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalraVia.DTO.ForeCastData
{
   /// <summary>
   /// A paged report row of forecast data, inheriting the paging fields. Unlike ForeCastDataDTO
   /// there are no -1 defaults, so unset keys read 0.
   /// </summary>
   public class ForeCastDataReportDTO  : ReportPaginationDTO
    {  
        #region properties
        int forecastdataid;
        public int ForeCastDataId
        {
            get { return forecastdataid; }
            set { forecastdataid = value; }
        }

        int forecastid   ;
        public int ForeCastId
        {
            get { return forecastid; }
            set { forecastid = value; }
        }

        /// <summary>
        /// The code and name are stored on their own and are not looked up from ForeCastId. A row
        /// whose id is changed keeps its old text until both strings are set again.
        /// </summary>
        string forecastcode;
        public string ForeCastCode
        {
            get { return forecastcode; }
            set { forecastcode = value; }
        }

        string forecastname;
        public string ForeCastName
        {
            get { return forecastname; }
            set { forecastname = value; }
        }

        /// <summary>
        /// Only OUId is a key; OUCode and OUName are display copies. The same holds for each id,
        /// code and name group below, and nothing here keeps the text in step with the id.
        /// </summary>
        int ouid  ;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        /// <summary>
        /// An int flag or code whose values are not defined in this class.
        /// </summary>
        int ismakeorbuy;
        public int IsMakeOrBuy
        {
            get { return ismakeorbuy; }
            set { ismakeorbuy = value; }
        }
        /// <summary>
        /// The virtual LowestLevelInBOM reads and writes this private field only in this class's
        /// own accessors. An override in a derived class cannot reach the field and need not store
        /// its value here.
        /// </summary>
        int lowestlevelinbom;
        /// <summary>
        /// Virtual, so a derived class can replace how this value is read or stored.
        /// </summary>
        public virtual int LowestLevelInBOM
        {
            get { return lowestlevelinbom; }
            set { lowestlevelinbom = value; }
        }
        int storeid ;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }

        int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        /// <summary>
        /// SKU name is declared before its code, unlike the other groups. Access by property name
        /// is unaffected by that order.
        /// </summary>
        int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        int categoryid ;
        public int CategoryId
        {
            get { return categoryid; }
            set { categoryid = value; }
        }

        string categorycode;
        public string CategoryCode
        {
            get { return categorycode; }
            set { categorycode = value; }
        }

        string categoryname;
        public string CategoryName
        {
            get { return categoryname; }
            set { categoryname = value; }
        }

        /// <summary>
        /// The subcategory is held apart from CategoryId. Nothing here checks that a subcategory
        /// belongs to the category on the same row.
        /// </summary>
        int subcategoryid;
        public int SubCategoryId
        {
            get { return subcategoryid; }
            set { subcategoryid = value; }
        }

        string subcategorycode;
        public string SubCategoryCode
        {
            get { return subcategorycode; }
            set { subcategorycode = value; }
        }

        string subcategoryname;
        public string SubCategoryName
        {
            get { return subcategoryname; }
            set { subcategoryname = value; }
        }
        /// <summary>
        /// The period type is text here, while ForeCastDataDTO holds it as a byte. The two cannot
        /// be assigned to each other directly.
        /// </summary>
        string forecastdataperiodtype;
        public string ForeCastDataPeriodType
        {
            get { return forecastdataperiodtype; }
            set { forecastdataperiodtype = value; }
        }

        
        /// <summary>
        /// Nothing checks that FromDate is on or before ToDate. An unset ToDate reads
        /// DateTime.MinValue, which sorts before any real FromDate, so a half-filled range looks
        /// reversed.
        /// </summary>
        DateTime forecastdatafromdate;
        public DateTime ForeCastDataFromDate
        {
            get { return forecastdatafromdate; }
            set { forecastdatafromdate = value; }
        }

        DateTime forecastdatatodate;
        public DateTime ForeCastDataToDate
        {
            get { return forecastdatatodate; }
            set { forecastdatatodate = value; }
        }

        /// <summary>
        /// Decimal holds quantities exactly. It is filled from double sources only through a
        /// conversion, which throws OverflowException for NaN, infinity or magnitudes beyond
        /// decimal's range.
        /// </summary>
        decimal forecastdataquantity;
        public decimal ForeCastDataQuantity
        {
            get { return forecastdataquantity; }
            set { forecastdataquantity = value; }
        }

        /// <summary>
        /// A decimal with no range check. Whether 80 means 80 percent or 0.80 is not fixed in this
        /// class.
        /// </summary>
        decimal forecastdataconfidencepercent;
        public decimal ForeCastDataConfidencePercent
        {
            get { return forecastdataconfidencepercent; }
            set { forecastdataconfidencepercent = value; }
        }

        string forecastdataremarks;
        public string ForeCastDataRemarks
        {
            get { return forecastdataremarks; }
            set { forecastdataremarks = value; }
        }

        /// <summary>
        /// Party is an id with code and name. 0 is what a row without a party reads.
        /// </summary>
        int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        /// <summary>
        /// Allocation comes as an id with a name and short name but no code, so code-based lookups
        /// used for the other groups do not apply to it.
        /// </summary>
        int allocationid;
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        string allocationname;
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        string allocationshortname;
        public string AllocationShortName
        {
            get { return allocationshortname; }
            set { allocationshortname = value; }
        }

        /// <summary>
        /// Task comes as an id, number and name, unlike the single Task int in ForeCastDataDTO.
        /// </summary>
        int taskid;
        public int TaskId
        {
            get { return taskid; }
            set { taskid = value; }
        }

        string tasknumber;
        public string TaskNumber
        {
            get { return tasknumber; }
            set { tasknumber = value; }
        }

        string taskname;
        public string TaskName
        {
            get { return taskname; }
            set { taskname = value; }
        }

        /// <summary>
        /// The unit of measure has an id and code but no name field.
        /// </summary>
        int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

     
        /// <summary>
        /// The status is display text and the version an int, in contrast to the byte status of
        /// ForeCastDataDTO.
        /// </summary>
        string fcstatus;
        public string FCStatus
        {
            get { return fcstatus; }
            set { fcstatus = value; }
        }
        int fcversion;
        public int FCVersion
        {
            get { return fcversion; }
            set { fcversion = value; }
        }

        /// <summary>
        /// Nothing ties this to ForeCastDataQuantity. A remaining amount, if a reader works it out,
        /// is quantity minus consumed, for example 120 minus 45 gives 75. Because neither value is
        /// checked, consumed can exceed quantity and the difference can go negative.
        /// </summary>
        decimal forecastdataconsumedquantity;
        public decimal ForeCastDataConsumedQuantity
        {
            get { return forecastdataconsumedquantity; }
            set { forecastdataconsumedquantity = value; }
        }

       
       

        /// <summary>
        /// A sub-period label and date, for rows split finer than the from/to range.
        /// </summary>
        string subperiodname;
        public string SubPeriodName
        {
            get { return subperiodname; }
            set { subperiodname = value; }
        }

        /// <summary>
        /// An unset sub-period date reads DateTime.MinValue. Nothing here checks that it falls
        /// inside the from/to range.
        /// </summary>
        DateTime subperioddate;
        public DateTime SubPeriodDate
        {
            get { return subperioddate; }
            set { subperioddate = value; }
        }
        /// <summary>
        /// A free-text row type, with no fixed set of values defined here.
        /// </summary>
        string type;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        #endregion
    }
}
