/*
 * Carries one packing report row and extends ReportPaginationDTO. It holds the pack number, item,
 * SKU, lot, pack, store, OU, UOM, category, item group and BOM the row belongs to, plus good,
 * rejected, rework, other and total quantities. All quantities are decimals, and every id starts
 * at 0 because no field has an initializer. Several fields hold similar-looking data
 * independently, such as PackNumber, PackNumberNumber and PackNo, and nothing here keeps them in
 * step.
 */
using System;

using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Pack
{
    public class PackingReportDTO : ReportPaginationDTO
    {
        #region Constructor

        /// <summary>
        /// Sets nothing, so Status and NumberOfPacks read 0 and AsOnDate reads default(DateTime)
        /// until set.
        /// </summary>
        public PackingReportDTO() { }

        #endregion Constructor

        #region Variables

        private int skuid;
        private String skucode;
        private String skuname;

        private int itemid;
        private String itemcode;
        private String itemname;
        private String itemshortname;

        private int lotid;
        private String lotnumber;

        private int packid;
        private String packcode;
        private String packname;
        private String packnumber;

        /// <summary>
        /// Quantity is a separate field, not the sum of the four quantities before it. With 8 good,
        /// 1 rejected, 1 rework and 0 other, Quantity stays 0 unless a caller sets it to 10 or any
        /// other value.
        /// </summary>
        private Decimal goodquantity;
        private Decimal rejectedquantity;
        private Decimal reworkquantity;
        private Decimal otherquantity;
        private Decimal quantity;

        /// <summary>
        /// An int here, whereas PackingProductionDTO.NumbersOfPacks is a double. Copying from that
        /// one into this needs an explicit cast, which drops any fraction.
        /// </summary>
        private int numberofpacks;
        /// <summary>
        /// A single byte, 0 to 255, stored without validation.
        /// </summary>
        private Byte status;

        private int storeid;
        private String storecode;
        private String storename;

        private int ouid;
        private String oucode;
        private String ouname;

        private int uomid;
        private String uomcode;
        private String uomname;

        private int categoryid;
        private String categorycode;
        private String categoryname;

        private int packnumberid;
        private String packnumbernumber;

        private String itemgroupcode;
        private String itemgroupname;

        /// <summary>
        /// Holds a single date with no initializer, so it reads default(DateTime) until set.
        /// </summary>
        private DateTime asondate;

        private String remarks;

        /// <summary>
        /// The field is camel-cased, unlike the others. Its property is PackNo, which is distinct
        /// from PackNumber and PackNumberNumber.
        /// </summary>
        private string packNo;
        /// <summary>
        /// A decimal stored apart from Quantity and GoodQuantity; none of the three is derived from
        /// the others.
        /// </summary>
        private Decimal packqty;
        private string bomcode;
        private string bomname;
        /// <summary>
        /// A decimal field of its own, not computed from GoodQuantity or any other field, so it
        /// must be set explicitly.
        /// </summary>
        private decimal gtgoodquantity;
        #endregion Variables

        #region Properties
        public decimal GTGoodQuantity
        {
          set { gtgoodquantity = value; }
            get{ return gtgoodquantity; }
        }
        public string BOMCode
        {
            set { bomcode = value; }
            get { return bomcode; }
        }

        public string BOMName
        {
            set { bomname = value; }
            get { return bomname; }
        }

        public String ItemGroupCode
        {
            set { itemgroupcode = value; }
            get { return itemgroupcode; }
        }

        public String ItemGroupName
        {
            set { itemgroupname = value; }
            get { return itemgroupname; }
        }

        public int PackNumberId
        {
            set { packnumberid = value; }
            get { return packnumberid; }
        }

        public String PackNumberNumber
        {
            set { packnumbernumber = value; }
            get { return packnumbernumber; }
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

        public String ItemShortName
        {
            set { itemshortname = value; }
            get { return itemshortname; }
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

        public String PackNumber
        {
            set { packnumber = value; }
            get { return packnumber; }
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

        public Decimal GoodQuantity
        {
            set { goodquantity = value; }
            get { return goodquantity; }
        }

        public Decimal RejectedQuantity
        {
            set { rejectedquantity = value; }
            get { return rejectedquantity; }
        }

        public Decimal ReworkQuantity
        {
            set { reworkquantity = value; }
            get { return reworkquantity; }
        }

        /// <summary>
        /// This property is named Otherquantity with a lower-case q, unlike the other quantity
        /// properties. Because C# member names are case-sensitive, code that binds by name must use
        /// that exact spelling.
        /// </summary>
        public Decimal Otherquantity
        {
            set { otherquantity = value; }
            get { return otherquantity; }
        }

        public Decimal Quantity
        {
            set { quantity = value; }
            get { return quantity; }
        }

        public int NumberOfPacks
        {
            set { numberofpacks = value; }
            get { return numberofpacks; }
        }

        public Byte Status
        {
            set { status = value; }
            get { return status; }
        }

        public int StoreId
        {
            set { storeid = value; }
            get { return storeid; }
        }

        public String StoreCode
        {
            set { storecode = value; }
            get { return storecode; }
        }

        public String StoreName
        {
            set { storename = value; }
            get { return storename; }
        }

        public int OUId
        {
            set { ouid = value; }
            get { return ouid; }
        }

        public String OUCode
        {
            set { oucode = value; }
            get { return oucode; }
        }

        public String OUName
        {
            set { ouname = value; }
            get { return ouname; }
        }

        public int UOMId
        {
            set { uomid = value; }
            get { return uomid; }
        }

        public String UOMCode
        {
            set { uomcode = value; }
            get { return uomcode; }
        }

        public String UOMName
        {
            set { uomname = value; }
            get { return uomname; }
        }

        public int CategoryId
        {
            set { categoryid = value; }
            get { return categoryid; }
        }

        public String CategoryCode
        {
            set { categorycode = value; }
            get { return categorycode; }
        }

        public String CategoryName
        {
            set { categoryname = value; }
            get { return categoryname; }
        }

        public DateTime AsOnDate
        {
            set { asondate = value; }
            get { return asondate; }
        }

        public String Remarks
        {
            set { remarks = value; }
            get { return remarks; }
        }

        public string PackNo
        {
            set { packNo = value; }
            get { return packNo; }
        }

        public Decimal PackQTY
        {
            set { packqty = value; }
            get { return packqty; }
        }

        /// <summary>
        /// Declared among the properties rather than in the Variables region. It starts null like
        /// the other strings.
        /// </summary>
        private string binnumber;

        public string BinNumber
        {
            set { binnumber = value; }
            get { return binnumber; }
        }

        #endregion Properties
    }
}
