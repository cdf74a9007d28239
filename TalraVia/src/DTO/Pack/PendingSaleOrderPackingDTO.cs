/*
 * Describes one sales order line still awaiting packing: document number and date, allocation
 * header id, party and branch, item and SKU, several quantities and an order value. It extends
 * ReportPaginationDTO, so it also carries whatever members that base class adds. Every property is
 * a plain get/set over its own field, and none is derived from another.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Pack
{
    public class PendingSaleOrderPackingDTO : ReportPaginationDTO
    {
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// The id fields here have no initializers, so AllocationObjectHeaderId, PartyId,
        /// PartyBranchId, ItemId and SKUId all read 0 when never assigned.
        /// </summary>
        private int allocationobjectheaderid;
        public int AllocationObjectHeaderId
        {
            get { return allocationobjectheaderid; }
            set { allocationobjectheaderid = value; }
        }

        /// <summary>
        /// DocumentDate reads DateTime.MinValue until set, since its field has no initializer.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        private string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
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

        /// <summary>
        /// Quantity, PendingQty, PendingtoPack and OrderQty are four separate decimals that nothing
        /// here keeps consistent. An OrderQty of 10 with a PendingQty of 4 leaves PendingtoPack at
        /// 0 until a caller assigns it.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal pendingqty;
        public decimal PendingQty
        {
            get { return pendingqty; }
            set { pendingqty = value; }
        }

        private decimal pendingtopack;
        public decimal PendingtoPack
        {
            get { return pendingtopack; }
            set { pendingtopack = value; }
        }

        private decimal orderqty;
        public decimal OrderQty
        {
            get { return orderqty; }
            set { orderqty = value; }
        }
        /// <summary>
        /// OrderValue is stored as given and is not computed from OrderQty or any price.
        /// </summary>
        private decimal ordervalue;
        public decimal OrderValue
        {
            get { return ordervalue; }
            set { ordervalue = value; }
        }
    }
}
