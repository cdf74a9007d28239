/*
 * Holds one row of a posted-indent detail report. It links an item and SKU to an indent and a
 * routing step, then carries that step's quantity figures and its status and nature codes, each
 * code paired with a display name. Every public property is a plain pass-through to its own
 * private field. No value is validated or derived from another.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// It extends ReportPaginationDTO like the other report rows here, so it can go wherever that
    /// base type is accepted.
    /// </summary>
    public class PostedIndentDetailReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Each field backs exactly one property below. Renaming a field means updating only that
        /// property's getter and setter.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int indentid;
        private string indentnumber;
        private DateTime indentdate;
        private int routingdetailslno;
        private decimal plannedqty;
        private decimal producedqty;
        private decimal goodqty;
        private decimal rejectedqty;
        private decimal reworkqty;
        private decimal otherqty;
        private decimal excessshortqty;
        private decimal inputpackqty;
        private decimal mmreceived;
        private decimal mmsent;
        private decimal availabletowork;
        private decimal wipstock;
        private decimal allotedgoodqty;
        private decimal allotedreworkqty;
        /// <summary>
        /// IndentStatus is stored as an int, while ReleaseStatus and Nature are bytes. Copying a
        /// status value into a byte property needs an explicit cast, and in an unchecked context
        /// that cast keeps only the low eight bits.
        /// </summary>
        private int indentstatus;
        /// <summary>
        /// The *Name strings sit beside their numeric codes, but nothing ties them together.
        /// Setting IndentStatus to 2 leaves IndentStatusName unchanged.
        /// </summary>
        private string indentstatusname;
        private byte releasestatus;
        private string releasestatusname;
        private byte nature;
        private string naturename;

        /// <summary>
        /// The setters accept any value, including negative quantities or null strings, and store
        /// it unchanged.
        /// </summary>
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public int IndentId { get { return indentid; } set { indentid = value; } }
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        /// <summary>
        /// IndentDate is a non-nullable DateTime, so a row that never sets it reports
        /// DateTime.MinValue.
        /// </summary>
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }

        public int RoutingDetailSlNo { get { return routingdetailslno; } set { routingdetailslno = value; } }
        public decimal PlannedQty { get { return plannedqty; } set { plannedqty = value; } }
        public decimal ProducedQty { get { return producedqty; } set { producedqty = value; } }
        public decimal GoodQty { get { return goodqty; } set { goodqty = value; } }
        public decimal RejectedQty { get { return rejectedqty; } set { rejectedqty = value; } }
        public decimal ReworkQty { get { return reworkqty; } set { reworkqty = value; } }
        public decimal OtherQty { get { return otherqty; } set { otherqty = value; } }
        /// <summary>
        /// ExcessShortQty is stored, not computed. Setting PlannedQty to 100 and ProducedQty to 90
        /// leaves it at 0 until it is assigned.
        /// </summary>
        public decimal ExcessShortQty { get { return excessshortqty; } set { excessshortqty = value; } }
        public decimal InputPackQty { get { return inputpackqty; } set { inputpackqty = value; } }
        public decimal MMReceived { get { return mmreceived; } set { mmreceived = value; } }
        public decimal MMSent { get { return mmsent; } set { mmsent = value; } }
        public decimal AvailableToWork { get { return availabletowork; } set { availabletowork = value; } }
        public decimal WIPStock { get { return wipstock; } set { wipstock = value; } }
        public decimal AllotedGoodQty { get { return allotedgoodqty; } set { allotedgoodqty = value; } }
        public decimal AllotedReworkQty { get { return allotedreworkqty; } set { allotedreworkqty = value; } }
        public int IndentStatus { get { return indentstatus; } set { indentstatus = value; } }
        public string IndentStatusName { get { return indentstatusname; } set { indentstatusname = value; } }
        public byte ReleaseStatus { get { return releasestatus; } set { releasestatus = value; } }
        public string ReleaseStatusName { get { return releasestatusname; } set { releasestatusname = value; } }
        public byte Nature { get { return nature; } set { nature = value; } }
        public string NatureName { get { return naturename; } set { naturename = value; } }

    }
    
}
