/*
 * Carries one row for work-order generation limits: document number and date, SKU and item codes
 * and names, a pending quantity and a work-order count, each stored in a plain field behind its
 * property.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class LimitWorkorderGenerationDTO
    {
        private string documentnumber;
        private DateTime documentdate;
        private string skucode;
        private string skuname;
        private decimal pendingquantity;
        private string itemcode;
        private string itemname;
        private int noofworkorders;
        /// <summary>
        /// ItemId and SKUId start at -1 rather than 0 on a new instance, so code that tests whether
        /// either id was assigned must compare with -1, while NoOfWorkorders and PendingQuantity
        /// still start at 0.
        /// </summary>
        private int itemid = -1;
        private int skuid = -1;

        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public string SkuCode { get { return skucode; } set { skucode = value; } }
        public string SkuName { get { return skuname; } set { skuname = value; } }
        public decimal PendingQuantity { get { return pendingquantity; } set { pendingquantity = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int NoOfWorkorders { get { return noofworkorders; } set { noofworkorders = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
    }
}
