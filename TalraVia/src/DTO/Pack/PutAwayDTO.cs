/*
 * Holds one put-away line for a pack number. It covers the pack and its status, the bin, lot,
 * item, SKU and unit, the store, organisation, period and transaction type, and the source
 * document and party with their references. It also carries the document line's quantities by
 * category, the quantity already in bins and the quantity still pending, a status text, a QR code
 * text and object type ids. It has no logic: every total, status and id is whatever the caller
 * sets. Value-type members start at zero, dates at DateTime.MinValue and strings at null.
 */
namespace TalraVia.DTO.Pack
{
    using System;

    public class PutAwayDTO
    {
        #region Constuctors
        public PutAwayDTO()
        {
        }
        #endregion

        #region Unicode Properties

        private int packnumberid;
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        private string packnumber;
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }

        /// <summary>
        /// GoodQuantity stands apart from the DocumentDetailItem quantities further down; setting
        /// one does not change the others.
        /// </summary>
        private decimal goodquantity;
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        /// <summary>
        /// PackStatus is a byte code, while PutAwayStatus further down is text; the two are set
        /// independently.
        /// </summary>
        private byte packstatus;
        public byte PackStatus
        {
            get { return packstatus; }
            set { packstatus = value; }
        }

        private int binid;
        public int BinId
        {
            get { return binid; }
            set { binid = value; }
        }

        /// <summary>
        /// Bin, lot, item, SKU, store and unit each come as an id beside text. The setters do not
        /// look one up from the other, so changing an id leaves its code and name as they were.
        /// </summary>
        private string binnumber;
        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private int lotid;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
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

        private int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        private int periodid;

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        private int biztransactiontypeid;

        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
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
        /// <summary>
        /// DocumentDate, ReferenceDate and PartyReferenceDate are non-nullable DateTime. A missing
        /// date therefore cannot be null and reads as DateTime.MinValue until set.
        /// </summary>
        private DateTime documentdate;

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        private string referencenumber;

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        private DateTime referencedate;

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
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
        private string partyreferencenumber;

        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        private DateTime partyreferencedate;

        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        private int uomid;

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        private string uomcode;

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        private string uomname;

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        /// <summary>
        /// DocumentDetailId and SlNo name the line within the document. SlNo is a short, so it tops
        /// out at 32767, and StockPostType is a byte from 0 to 255.
        /// </summary>
        private int documentdetailid;

        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        private short slno;

        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        private byte stockposttype;

        public byte StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        /// <summary>
        /// The four DocumentDetailItem quantities are kept side by side; no member sums them or
        /// compares them to GoodQuantity.
        /// </summary>
        private decimal documentdetailitemquantity;

        public decimal DocumentDetailItemQuantity
        {
            get { return documentdetailitemquantity; }
            set { documentdetailitemquantity = value; }
        }
        private decimal documentdetailitemrejectedquantity;

        public decimal DocumentDetailItemRejectedQuantity
        {
            get { return documentdetailitemrejectedquantity; }
            set { documentdetailitemrejectedquantity = value; }
        }
        private decimal documentdetailitemreworkquantity;

        public decimal DocumentDetailItemReWorkQuantity
        {
            get { return documentdetailitemreworkquantity; }
            set { documentdetailitemreworkquantity = value; }
        }
        private decimal documentdetailitemotherquantity;

        public decimal DocumentDetailItemOtherQuantity
        {
            get { return documentdetailitemotherquantity; }
            set { documentdetailitemotherquantity = value; }
        }
        /// <summary>
        /// ExistingTotalBinQty and PendingBinQty are stored, not derived. For a line of 100 with 60
        /// already in bins, PendingBinQty holds 40 only if the caller assigned 40, because no
        /// member subtracts one from the other.
        /// </summary>
        private decimal existingtotalbinqty;

        public decimal ExistingTotalBinQty
        {
            get { return existingtotalbinqty; }
            set { existingtotalbinqty = value; }
        }
        private decimal pendingbinqty;

        public decimal PendingBinQty
        {
            get { return pendingbinqty; }
            set { pendingbinqty = value; }
        }
        /// <summary>
        /// PutAwayStatus is free text; this class defines no fixed set of values for it.
        /// </summary>
        private string putawaystatus;
        public string PutAwayStatus
        {
            get { return putawaystatus; }
            set { putawaystatus = value; }
        }
        private int storeid;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        private string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }
        private string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
        /// <summary>
        /// QrCode is an independent string; nothing here builds it from PackNumber or any other
        /// member.
        /// </summary>
        private string qrcode;
        public string QrCode
        {
            get { return qrcode; }
            set { qrcode = value; }
        }
        /// <summary>
        /// Unlike in PutAwayBinLedgerDTO, these two ids have no initializer and start at zero.
        /// Values meant for a ledger posting must be copied or set explicitly.
        /// </summary>
        private int objectheadertypeid;
        public int ObjectHeaderTypeId
        {
            get { return objectheadertypeid; }
            set { objectheadertypeid = value; }
        }
        private int objecttypeid;
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }
        #endregion

    }

}
