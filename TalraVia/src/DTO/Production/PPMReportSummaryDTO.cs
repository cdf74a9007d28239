/*
 * Represents one summary row of a PPM report. It holds a generic id, code and name together with
 * an item, SKU and remarks, plus quantities and rating, rejection and PPM figures. Every member is
 * a get/set over its own field, so RejectionPercent, RatingPercent and PPM are stored values
 * rather than results worked out from RejectedQuantity and Quantity. It extends
 * ReportPaginationDTO and so also carries that base type's members.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class PPMReportSummaryDTO : ReportPaginationDTO
    {

        /// <summary>
        /// Id, Code and Name carry no prefix saying which entity they describe, so their meaning
        /// depends on whoever fills the row.
        /// </summary>
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private int itemid;

        public int ItemId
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

        private int skuid;

        public int SKUId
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

        private string remarks;

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private decimal goodquantity;

        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        private decimal rejectedquantity;

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal ratingpercent;

        public decimal RatingPercent
        {
            get { return ratingpercent; }
            set { ratingpercent = value; }
        }

        private decimal rejectionpercent;

        public decimal RejectionPercent
        {
            get { return rejectionpercent; }
            set { rejectionpercent = value; }
        }

        /// <summary>
        /// PPM is a decimal with no range check, so a fractional value like 1250.5 is kept as
        /// assigned.
        /// </summary>
        private decimal ppm;

        public decimal PPM
        {
            get { return ppm; }
            set { ppm = value; }
        }

        private decimal totalreceived;

        public decimal TotalReceived
        {
            get { return totalreceived; }
            set { totalreceived = value; }
        }

        /// <summary>
        /// PendingQuantiy is the public spelling, and the value is stored as assigned, not taken as
        /// TotalReceived minus any other quantity.
        /// </summary>
        private decimal pendingquantiy;

        public decimal PendingQuantiy
        {
            get { return pendingquantiy; }
            set { pendingquantiy = value; }
        }
    }
}
