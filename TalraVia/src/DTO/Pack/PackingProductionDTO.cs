/*
 * Carries one packing row and extends ReportPaginationDTO. It holds the packing document's number
 * and dates, its period, the pack, item, SKU and lot it concerns, per-pack figures, a good
 * quantity, and the lowest and highest pack numbers. Fields are declared first and their
 * properties are grouped later, except the four item category and group fields, which keep their
 * properties beside them. No property derives from another.
 */
using System;

using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Pack
{
    public class PackingProductionDTO : ReportPaginationDTO
    {
        #region Variables

        /// <summary>
        /// All ids in this class have no initializer and start at 0, unlike the -1 defaults used in
        /// PackNumberDTO.
        /// </summary>
        private int packingid;
        private int periodid;

        private String periodcode;
        private String periodname;
        /// <summary>
        /// Both start at default(DateTime). The class does not check that the from date is on or
        /// before the to date, nor that PackingDate falls between them.
        /// </summary>
        private DateTime periodfromdate;
        private DateTime periodtodate;

        private DateTime packingdate;
        private String packingnumber;
        private DateTime referencedate;
        private String referencenumber;

        private int packid;
        private String packcode;
        private String packname;

        private int itemid;
        private String itemcode;
        private String itemname;

        private int skuid;
        private String skucode;
        private String skuname;

        private int lotid;
        private String lotnumber;

        /// <summary>
        /// Units per pack, weights and NumbersOfPacks are all doubles, so a fractional pack count
        /// can be held. For example, 12 units per pack and 5 packs describe 60 units, but that
        /// product is left to the caller.
        /// </summary>
        private double unitsperpack;
        private double numbersofpacks;
        private double grossweightperpack;
        private double netweightperpack;
        private String remarks;

        /// <summary>
        /// Separate from Remarks; both start null.
        /// </summary>
        private String packingdetailremarks;
        private double goodquantity;

        /// <summary>
        /// Stored as strings, so ordinal ordering differs from numeric: under ordinal comparison
        /// "10" sorts before "9". The class itself does not compare them.
        /// </summary>
        private String minpacknumber;
        private String maxpacknumber;

        /// <summary>
        /// These category and group fields sit in the Variables region with their properties
        /// inline. Like the other strings, they start null.
        /// </summary>
        private string itemcategorycode;
        public string ItemCategoryCode
        {
            set { itemcategorycode = value; }
            get { return itemcategorycode; }
        }

        private string itemcategoryname;
        public string ItemCategoryName
        {
            set { itemcategoryname = value; }
            get { return itemcategoryname; }
        }

        private string itemgroupcode;
        public string ItemGroupCode
        {
            set { itemgroupcode = value; }
            get { return itemgroupcode; }
        }

        private string itemgroupname;
        public string ItemGroupName
        {
            set { itemgroupname = value; }
            get { return itemgroupname; }
        }

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Sets nothing, so every field keeps its C# default: 0 for numbers, null for strings and
        /// default(DateTime) for dates.
        /// </summary>
        public PackingProductionDTO() { }

        #endregion Constructors

        #region Properties

        public int PackingId
        {
            set { packingid = value; }
            get { return packingid; }
        }

        public int PeriodId
        {
            set { periodid = value; }
            get { return periodid; }
        }

        public String PeriodCode
        {
            set { periodcode = value; }
            get { return periodcode; }
        }

        public String PeriodName
        {
            set { periodname = value; }
            get { return periodname; }
        }

        public DateTime PeriodFromDate
        {
            set { periodfromdate = value; }
            get { return periodfromdate; }
        }

        public DateTime PeriodToDate
        {
            set { periodtodate = value; }
            get { return periodtodate; }
        }

        public DateTime PackingDate
        {
            set { packingdate = value; }
            get { return packingdate; }
        }

        public String PackingNumber
        {
            set { packingnumber = value; }
            get { return packingnumber; }
        }

        public DateTime ReferenceDate
        {
            set { referencedate = value; }
            get { return referencedate; }
        }

        public String ReferenceNumber
        {
            set { referencenumber = value; }
            get { return referencenumber; }
        }

        public int PackId
        {
            set { packid = value; }
            get { return packid; }
        }

        public String PackCode
        {
            set { packcode = value; }
            get { return packcode; }
        }

        public String PackName
        {
            set { packname = value; }
            get { return packname; }
        }

        public int ItemId
        {
            set { itemid = value; }
            get { return itemid; }
        }

        public String ItemCode
        {
            set { itemcode = value; }
            get { return itemcode; }
        }

        public String ItemName
        {
            set { itemname = value; }
            get { return itemname; }
        }

        public int SKUId
        {
            set { skuid = value; }
            get { return skuid; }
        }

        public String SKUCode
        {
            set { skucode = value; }
            get { return skucode; }
        }

        public String SKUName
        {
            set { skuname = value; }
            get { return skuname; }
        }

        public int LotId
        {
            set { lotid = value; }
            get { return lotid; }
        }

        public String LotNumber
        {
            set { lotnumber = value; }
            get { return lotnumber; }
        }

        public double UnitsPerPack
        {
            set { unitsperpack = value; }
            get { return unitsperpack; }
        }

        public double NumbersOfPacks
        {
            set { numbersofpacks = value; }
            get { return numbersofpacks; }
        }

        public double GrossWeightPerPack
        {
            set { grossweightperpack = value; }
            get { return grossweightperpack; }
        }

        public double NetWeightPerPack
        {
            set { netweightperpack = value; }
            get { return netweightperpack; }
        }

        public string Remarks
        {
            set { remarks = value; }
            get { return remarks; }
        }

        public string PackingDetailRemarks
        {
            set { packingdetailremarks = value; }
            get { return packingdetailremarks; }
        }

        /// <summary>
        /// A double here, while PackingReportDTO.GoodQuantity is a decimal, so moving a value
        /// between them needs an explicit conversion.
        /// </summary>
        public double GoodQuantity
        {
            set { goodquantity = value; }
            get { return goodquantity; }
        }

        public string MINPackNumber
        {
            set { minpacknumber = value; }
            get { return minpacknumber; }
        }

        public string MAXPackNumber
        {
            set { maxpacknumber = value; }
            get { return maxpacknumber; }
        }

        #endregion Properties

    }
}
