/*
 * Pairs a BOM header and its item with one detail item, each with its own unit, plus a decimal
 * sales rate, a quantity and a make/buy marker held as a string. The header carries an id, code,
 * name, version name and a from/to date pair. It extends ReportPaginationDTO, so instances also
 * carry whatever that base type defines. All fields declared here start at type defaults: ints and
 * decimals 0, strings null, dates DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BOM
{
    public class BOMDetailWithPriceListDTO : ReportPaginationDTO
    {
        int bomid;
        public int BOMId
        {
            get { return bomid; }
            set { bomid = value; }
        }

        string bomcode;
        public string BOMCode
        {
            get { return bomcode; }
            set { bomcode = value; }
        }

        string bomname;
        public string BOMName
        {
            get { return bomname; }
            set { bomname = value; }
        }

        string bomversionname;
        public string BOMVersionName
        {
            get { return bomversionname; }
            set { bomversionname = value; }
        }

        /// <summary>
        /// Nothing checks that FromDate precedes ToDate.
        /// </summary>
        DateTime fromdate;
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        DateTime todate;
        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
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
        /// Held separately from UOMId and UOMName below, and nothing relates the two pairs.
        /// </summary>
        int itemuomid;
        public int ItemUOMId
        {
            get { return itemuomid; }
            set { itemuomid = value; }
        }

        string itemuomname;
        public string ItemUOMName
        {
            get { return itemuomname; }
            set { itemuomname = value; }
        }

        int detailitemid;
        public int DetailItemId
        {
            get { return detailitemid; }
            set { detailitemid = value; }
        }

        string detailitemcode;
        public string DetailItemCode
        {
            get { return detailitemcode; }
            set { detailitemcode = value; }
        }

        string detailitemname;
        public string DetailItemName
        {
            get { return detailitemname; }
            set { detailitemname = value; }
        }

        int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        string uomname;
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// SalesRate and Quantity are both decimal, so a product such as 2.5 × 40.00 comes out
        /// exactly 100.00 without double rounding drift. The class itself performs no such
        /// multiplication.
        /// </summary>
        decimal salesrate;
        public decimal SalesRate
        {
            get { return salesrate; }
            set { salesrate = value; }
        }

        decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Stored as a string, unlike the byte make-or-buy code on BOMDetailDTO, so any check
        /// against it is a text comparison.
        /// </summary>
        string ismakebuyitem;
        public string IsMakeBuyItem
        {
            get { return ismakebuyitem; }
            set { ismakebuyitem = value; }
        }

    }
}
