/*
 * Carries one bin-to-bin stock movement. A header names the ledger entry, its organisation, period
 * and transaction type, and the item, SKU, lot and pack being moved. It also holds the source bin,
 * a quantity split into good, rejected, rework and other, and a list of detail rows, each naming a
 * destination bin with its own split. BinLedgerPickListDTO is a slim row of id, type id and ledger
 * number. The classes only hold values: no setter validates, converts or links anything, so ids,
 * quantities and the header-to-detail tie are exactly what the caller assigns.
 */
namespace TalraVia.DTO.Pack
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Header of the movement. Value-type members start at zero, the two DateTime members at
    /// DateTime.MinValue and strings at null. So an unset id reads as 0 and an unset date as
    /// DateTime.MinValue rather than failing.
    /// </summary>
    public class BinToBinLedgerDTO
    {
        public BinToBinLedgerDTO()
        { }

        private int binledgerid;
        public int BinLedgerId
        {
            get { return binledgerid; }
            set { binledgerid = value; }
        }
        private string binledgernumber;
        public string BinLedgerNumber
        {
            get { return binledgernumber; }
            set { binledgernumber = value; }
        }
        private DateTime binledgerdate;
        public DateTime BinLedgerDate
        {
            get { return binledgerdate; }
            set { binledgerdate = value; }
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
        /// <summary>
        /// Item, SKU, lot and pack each come as an id beside its code, number or name. Setting one
        /// does not update the other, so a caller who changes an id must also set the matching
        /// text.
        /// </summary>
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
        private int packid;
        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }
        private string packcode;
        public string PackCode
        {
            get { return packcode; }
            set { packcode = value; }
        }
        private string packname;
        public string PackName
        {
            get { return packname; }
            set { packname = value; }
        }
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
        /// DocQuantity and the four category quantities are independent decimals. Nothing here
        /// requires GoodQuantity + RejectedQuantity + ReWorkQuantity + OtherQuantity to equal
        /// DocQuantity, so values such as 10, 7, 2, 0, 0 are held as they are.
        /// </summary>
        private decimal docquantity;
        public decimal DocQuantity
        {
            get { return docquantity; }
            set { docquantity = value; }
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
        public decimal ReWorkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        private decimal otherquantity;
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        /// <summary>
        /// Only the header names a source bin, while destinations are given per detail row. One
        /// header can therefore describe moving stock from one bin into several.
        /// </summary>
        private int sourcebinid;
        public int SourceBinId
        {
            get { return sourcebinid; }
            set { sourcebinid = value; }
        }
        private string sourcebinnumber;
        public string SourceBinNumber
        {
            get { return sourcebinnumber; }
            set { sourcebinnumber = value; }
        }

        /// <summary>
        /// StockPostType is an int here, while the put-away DTOs in this namespace declare the
        /// same-named member as byte. A value copied from them widens without a cast, but copying
        /// the other way needs an explicit cast.
        /// </summary>
        private int stockposttype;
        public int StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }

        #region One To Many
        /// <summary>
        /// Starts as an empty list, so a new header can take Add calls at once. The setter accepts
        /// any list, including null, which then replaces it.
        /// </summary>
        private List<BinToBinLedgerDetailDTO> bintobinledgerdetaildtos = new List<BinToBinLedgerDetailDTO>();
        public List<BinToBinLedgerDetailDTO> BinToBinLedgerDetailDTOs
        {
            get { return bintobinledgerdetaildtos; }
            set { bintobinledgerdetaildtos = value; }
        }
        #endregion


    }



    /// <summary>
    /// One destination of the movement, with its own quantity split. It holds no reference to its
    /// header object; BinLedgerId is the only field that can tie it back. The header does not fill
    /// that field when a row is added to BinToBinLedgerDetailDTOs.
    /// </summary>
    public class BinToBinLedgerDetailDTO
    {
        public BinToBinLedgerDetailDTO()
        { }

        private int binledgerid;
        public int BinLedgerId
        {
            get { return binledgerid; }
            set { binledgerid = value; }
        }
        /// <summary>
        /// Same five quantities as the header, again unchecked. Nothing here sums the detail rows
        /// against the header's quantities.
        /// </summary>
        private decimal docquantity;
        public decimal DocQuantity
        {
            get { return docquantity; }
            set { docquantity = value; }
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
        public decimal ReWorkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        private decimal otherquantity;
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        private int destinationbinid;
        public int DestinationBinId
        {
            get { return destinationbinid; }
            set { destinationbinid = value; }
        }
        private string destinationbinnumber;
        public string DestinationBinNumber
        {
            get { return destinationbinnumber; }
            set { destinationbinnumber = value; }
        }
        /// <summary>
        /// Per-row StockPostType, kept apart from the header's member of the same name, so a row
        /// may carry a different value.
        /// </summary>
        private int stockposttype;
        public int StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
    }

    /// <summary>
    /// Minimal row for listing ledger entries: an Id, a type id and the ledger number, with no
    /// dates or quantities.
    /// </summary>
    public class BinLedgerPickListDTO
    {
        public BinLedgerPickListDTO()
        { }

        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private int biztypeid;

        public int BizTypeId
        {
            get { return biztypeid; }
            set { biztypeid = value; }
        }
        private string binledgernumber;

        public string BinLedgerNumber
        {
            get { return binledgernumber; }
            set { binledgernumber = value; }
        }
    }
}
