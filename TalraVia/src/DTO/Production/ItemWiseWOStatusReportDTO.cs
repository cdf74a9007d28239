/*
 * Represents one row of an item-wise work order status report, keyed by indent, combined-indent
 * and indent-detail ids, an item and SKU, and a process with its routing serial number. It carries
 * planned, produced, good, rejected, rework, other, excess-or-shortage, input pack, received,
 * sent, available, work-in-progress and allotted quantities. Each property is a direct get/set
 * over a private field, so none of these quantities is derived from the others; AvailableToWork or
 * WIPStock, for instance, stay 0 until the caller assigns them. It extends ReportPaginationDTO and
 * so also carries that base type's members.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class ItemWiseWOStatusReportDTO : ReportPaginationDTO
    {
        private int indentid;

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        /// <summary>
        /// CombineIndentId is a separate int from IndentId, and nothing here requires them to match
        /// or to be nonzero; an unset one reads as 0.
        /// </summary>
        private int combineindentid;

        public int CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }

        private int indentdetailid;

        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }

        private string indentnumber;

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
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

        private int processid;

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private string processcode;

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private string processname;

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        /// <summary>
        /// RoutingDetailSlNo is an int position stored as given; rows are not ordered by it here.
        /// </summary>
        private int routingdetailslno;

        public int RoutingDetailSlNo
        {
            get { return routingdetailslno; }
            set { routingdetailslno = value; }
        }

        /// <summary>
        /// Quantities are decimal, so a planned 100 and a produced 97.5 are held exactly, without
        /// rounding.
        /// </summary>
        private decimal planned;

        public decimal Planned
        {
            get { return planned; }
            set { planned = value; }
        }

        private decimal produced;

        public decimal Produced
        {
            get { return produced; }
            set { produced = value; }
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

        private decimal reworkquantity;

        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        /// <summary>
        /// OtherQuantity and ExcessShortageQuantity are plain decimals that may be negative, since
        /// no sign rule is applied.
        /// </summary>
        private decimal otherquantity;

        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }

        private decimal excessshortagequantity;

        public decimal ExcessShortageQuantity
        {
            get { return excessshortagequantity; }
            set { excessshortagequantity = value; }
        }

        private decimal inputpackquantity;

        public decimal InputPackQuantity
        {
            get { return inputpackquantity; }
            set { inputpackquantity = value; }
        }

        /// <summary>
        /// MMReceived and MMSent are kept as separate decimals; no net figure is computed from
        /// them.
        /// </summary>
        private decimal mmreceived;

        public decimal MMReceived
        {
            get { return mmreceived; }
            set { mmreceived = value; }
        }

        private decimal mmsent;

        public decimal MMSent
        {
            get { return mmsent; }
            set { mmsent = value; }
        }

        private decimal availabletowork;

        public decimal AvailableToWork
        {
            get { return availabletowork; }
            set { availabletowork = value; }
        }

        private decimal wipstock;

        public decimal WIPStock
        {
            get { return wipstock; }
            set { wipstock = value; }
        }

        /// <summary>
        /// The allotted good and rework quantities are independent of GoodQuantity and
        /// ReworkQuantity; assigning one pair leaves the other unchanged.
        /// </summary>
        private decimal allotedgoodquantity;

        public decimal AllotedGoodQuantity
        {
            get { return allotedgoodquantity; }
            set { allotedgoodquantity = value; }
        }

        private decimal allotedreworkquantity;

        public decimal AllotedReworkQuantity
        {
            get { return allotedreworkquantity; }
            set { allotedreworkquantity = value; }
        }
    }
}
