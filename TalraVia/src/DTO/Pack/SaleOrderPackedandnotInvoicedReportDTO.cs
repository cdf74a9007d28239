/*
 * One row of the sale-order packed-and-not-invoiced report. It holds the packing document with its
 * reference, the party, a second document with party and head references, and the pack number with
 * its status. It also holds the line's serial, item and SKU, plus good quantity, net quantity, net
 * weight and counts of items and packs. It extends ReportPaginationDTO for the paging members
 * declared there. Values are only stored; no member computes or checks another.
 */
namespace TalraVia.DTO.Pack
{
    using System;
    using Evrenia.DevadminDAL.DTO.Base;

    public class SaleOrderPackedandnotInvoicedReportDTO : ReportPaginationDTO
    {

        public SaleOrderPackedandnotInvoicedReportDTO()
        { }
        /// <summary>
        /// Two documents are carried: the packing (PackingId, number, date and reference) and a
        /// second one (DocumentId, number, date). Each has its own id and dates, set independently
        /// of the other.
        /// </summary>
        private int packingid;
        public int PackingId
        {
            get { return packingid; }
            set { packingid = value; }
        }
        private string packingnumber;
        public string PackingNumber
        {
            get { return packingnumber; }
            set { packingnumber = value; }
        }
        private DateTime packingdate;
        public DateTime PackingDate
        {
            get { return packingdate; }
            set { packingdate = value; }
        }
        private string packingreferencenumber;
        public string PackingReferenceNumber
        {
            get { return packingreferencenumber; }
            set { packingreferencenumber = value; }
        }
        private DateTime packingreferencedate;
        public DateTime PackingReferenceDate
        {
            get { return packingreferencedate; }
            set { packingreferencedate = value; }
        }
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        private string partyreferencenumber;
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        /// <summary>
        /// Every date here is a non-nullable DateTime, so an unset one reads as DateTime.MinValue.
        /// </summary>
        private DateTime partyreferencedate;
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        private string headreferencenumber;
        public string HeadReferenceNumber
        {
            get { return headreferencenumber; }
            set { headreferencenumber = value; }
        }
        private DateTime headreferencedate;
        public DateTime HeadReferenceDate
        {
            get { return headreferencedate; }
            set { headreferencedate = value; }
        }
        private string packnumber;
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
        /// <summary>
        /// PackNumberStatus is text and PackStatus is a byte from 0 to 255. The two are assigned
        /// separately, and nothing here keeps them in step.
        /// </summary>
        private string packnumberstatus;
        public string PackNumberStatus
        {
            get { return packnumberstatus; }
            set { packnumberstatus = value; }
        }
        private byte packstatus;
        public byte PackStatus
        {
            get { return packstatus; }
            set { packstatus = value; }
        }
        /// <summary>
        /// SlNo is an int here, unlike the short serial numbers in the put-away DTOs.
        /// </summary>
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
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
        /// GoodQty, NetQty and NetWeight are separate decimals, none derived from another. A row
        /// may hold GoodQty 8 and NetQty 10 exactly as assigned.
        /// </summary>
        private decimal goodqty;
        public decimal GoodQty
        {
            get { return goodqty; }
            set { goodqty = value; }
        }
        private decimal netqty;
        public decimal NetQty
        {
            get { return netqty; }
            set { netqty = value; }
        }
        private decimal netweight;
        public decimal NetWeight
        {
            get { return netweight; }
            set { netweight = value; }
        }
        /// <summary>
        /// Noofitems and Noofpacks are ints, so unlike the decimal NumberOfPacks of
        /// PackingProductionSummaryDTO they cannot hold a fraction.
        /// </summary>
        private int noofitems;
        public int Noofitems
        {
            get { return noofitems; }
            set { noofitems = value; }
        }
        private int noofpacks;
        public int Noofpacks
        {
            get { return noofpacks; }
            set { noofpacks = value; }
        }
    }
}
