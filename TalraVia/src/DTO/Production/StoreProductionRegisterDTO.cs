/*
 * Holds one register row of document, item, SKU, unit, store and quantity values as private fields
 * behind plain get/set properties, on top of ReportPaginationDTO. No property computes or checks
 * anything, so each value is exactly what the caller last assigned.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class StoreProductionRegisterDTO : ReportPaginationDTO
    {
        private int slno;
        private string documentnumber;
        private DateTime documentdate;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string uomcode;
        private string type;
        private decimal inputqty;
        private decimal outputqty;
        private decimal waste;
        private string remarks;
        private string storecode;
        private string storename;

        /// <summary>
        /// Not generated here; two rows can share a number, or both stay at 0, unless the filler
        /// numbers them.
        /// </summary>
        public int SlNo 
        {
            get { return slno; }
            set { slno = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        /// <summary>
        /// Returns DateTime.MinValue when never assigned.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }


        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        /// <summary>
        /// A plain string; any text, including null, is accepted and no list of allowed values is
        /// enforced.
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public decimal InputQty
        {
            get { return inputqty; }
            set { inputqty = value; }
        }

        public decimal OutPutQty
        {
            get { return outputqty; }
            set { outputqty = value; }
        }
        /// <summary>
        /// Not derived: with InputQty 10 and OutPutQty 8 it still reads 0 until set, rather than 2.
        /// </summary>
        public decimal Waste
        {
            get { return waste; }
            set { waste = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
    }
}
