/*
 * Holds one forecast quantity row as a mutable object whose properties only read and write private
 * fields. A row links a forecast to an OU, store, item, SKU, category, subcategory, party and
 * allocation. Each of these is held as an id, code and name, except allocation, which has a name
 * and short name. The row also covers a from/to date range with a quantity, a confidence percent
 * and a consumed quantity. Most id fields start at -1 and the audit timestamps start at
 * construction time, so unset ids read -1 rather than 0.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading.Tasks;

namespace TalraVia.DTO.ForeCastData
{
   public class ForeCastDataDTO
    {
        #region Properties
        /// <summary>
        /// No initializer, so this starts at 0 while ForeCastId and the other ids start at -1; a
        /// test for an unset row by -1 will not see it on this field.
        /// </summary>
        int forecastdataid;
        public int ForeCastDataId
        {
            get { return forecastdataid; }
            set { forecastdataid = value; }
        }

        /// <summary>
        /// A new instance holds -1 here until a caller sets an id; the same initializer is used for
        /// ouid, storeid, itemid, skuid, categoryid, subcategoryid, partyid, allocationid, task and
        /// both audit user ids.
        /// </summary>
        int forecastid = -1;
        public int ForeCastId
        {
            get { return forecastid; }
            set { forecastid = value; }
        }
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

        int ouid = -1;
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

        int storeid = -1;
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

        /// <summary>
        /// ItemId and SKUId are independent fields; the class does not check that the SKU belongs
        /// to the item.
        /// </summary>
        int itemid = -1;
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

        int skuid = -1;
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

        int categoryid = -1;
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

        int subcategoryid = -1;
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

        byte forecastdataperiodtype;
        public byte ForeCastDataPeriodType
        {
            get { return forecastdataperiodtype; }
            set { forecastdataperiodtype = value; }
        }


        /// <summary>
        /// FromDate and ToDate have no initializer, so both start at DateTime.MinValue, and nothing
        /// here checks that FromDate is not after ToDate.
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
        /// A double, unlike the decimal RemainingQuantity in ForcastDataLoadDTO, so moving values
        /// between them needs an explicit cast. Subtracting ForeCastDataConsumedQuantity from this
        /// can leave tiny residues instead of an exact zero.
        /// </summary>
        double forecastdataquantity;
        public double ForeCastDataQuantity
        {
            get { return forecastdataquantity; }
            set { forecastdataquantity = value; }
        }

        double forecastdataconfidencepercent;
        public double ForeCastDataConfidencePercent
        {
            get { return forecastdataconfidencepercent; }
            set { forecastdataconfidencepercent = value; }
        }

        /// <summary>
        /// Starts as the text NONE instead of null, so a new row has a non-null remark unless a
        /// caller assigns null.
        /// </summary>
        string forecastdataremarks = "NONE";
        public string ForeCastDataRemarks
        {
            get { return forecastdataremarks; }
            set { forecastdataremarks = value; }
        }

        int partyid = -1;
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

        int allocationid = -1;
        /// <summary>
        /// AllocationId is paired with a name and a short name but no code, unlike the other linked
        /// records in this row.
        /// </summary>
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

        int task = -1;
        /// <summary>
        /// Inside this class, the simple name Task in an expression binds to this int property, so
        /// reaching System.Threading.Tasks.Task there needs the full name.
        /// </summary>
        public int Task
        {
            get { return task; }
            set { task = value; }
        }

        double forecastdataconsumedquantity;
        public double ForeCastDataConsumedQuantity
        {
            get { return forecastdataconsumedquantity; }
            set { forecastdataconsumedquantity = value; }
        }

        /// <summary>
        /// The explicit 0 equals the default for byte and int, so FcStatus and FcVersion start at
        /// 0, not at -1 like the ids.
        /// </summary>
        byte forecastdatafcstatus  = 0;

        public byte ForeCastDataFcStatus
        {
            get { return forecastdatafcstatus; }
            set { forecastdatafcstatus = value; }
        }
        int forecastdatafcversion = 0;

        public int ForeCastDataFcVersion
        {
            get { return forecastdatafcversion; }
            set { forecastdatafcversion = value; }
        }


        int forecastdatacreatedbyid = -1;
        public int ForeCastDataCreatedById
        {
            get { return forecastdatacreatedbyid; }
            set { forecastdatacreatedbyid = value; }
        }

        /// <summary>
        /// Evaluated with DateTime.Now on each construction, so it is local time; CreatedOn and
        /// ModifiedOn are read separately and may differ by a few ticks.
        /// </summary>
        DateTime forecastdatacreatedon = DateTime.Now;
        public DateTime ForeCastDataCreatedOn
        {
            get { return forecastdatacreatedon; }
            set { forecastdatacreatedon = value; }
        }

        int forecastdatamodifiedbyid = -1;
        public int ForeCastDataModifiedById
        {
            get { return forecastdatamodifiedbyid; }
            set { forecastdatamodifiedbyid = value; }
        }
        DateTime forecastdatamodifiedon = DateTime.Now;
        public DateTime ForeCastDataModifiedOn
        {
            get { return forecastdatamodifiedon; }
            set { forecastdatamodifiedon = value; }
        }
        #endregion
    }
}
