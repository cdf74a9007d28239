/*
 * Holds one set of stock-ledger, lot, party, store and item values as read/write properties over
 * private fields, and extends ReportPaginationDTO so the same object also carries whatever that
 * base type defines. Nothing here computes or checks a value: each setter stores its argument
 * unchanged and each getter returns the stored field, so callers can fill and read the properties
 * in any order.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// No constructor is declared, so a new instance keeps every field at its C# default until it
    /// is set: 0 for numbers, null for strings and DateTime.MinValue for dates.
    /// </summary>
    public class BatchHistoryRegisterDTO : ReportPaginationDTO
    {

        int itemid;
        int documentid;
        /// <summary>
        /// The four DateTime fields (this one, referencedate, lotdate and lotexpirydate) are value
        /// types and can never be null, so an unset date reads as DateTime.MinValue rather than as
        /// missing.
        /// </summary>
        DateTime stockledgerdate;
        string stockledgernumber;
        string referencenumber;
        DateTime referencedate;
        string biztransactiontypecode;
        string biztransactiontypename;
        string itemcode;
        string itemname;
        string skucode;
        string skuname;
        string partycode;
        string partyname;
        string storecode;
        string storename;
        string lotnumber;
        DateTime lotdate;
        DateTime lotexpirydate;
        string remarks;
        /// <summary>
        /// A byte, so StockPostType only accepts 0 to 255; a caller with a wider integer must cast
        /// it, and an unchecked cast of 256 stores 0.
        /// </summary>
        byte stockposttype;
        /// <summary>
        /// decimal keeps base-10 quantities exact, so 0.1 plus 0.2 stores exactly 0.3, which double
        /// does not.
        /// </summary>
        decimal quantity;
        int lotdetailid;
        int numberofrecords;


        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        

        public DateTime StockLedgerDate
        {
            get { return stockledgerdate; }
            set { stockledgerdate = value; }
        }

        public string StockLedgerNumber
        {
            get { return stockledgernumber; }
            set { stockledgernumber = value; }
        }

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public string BiztransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        public string BiztransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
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

        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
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

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        public DateTime LotDate
        {
            get { return lotdate; }
            set { lotdate = value; }
        }

        public DateTime LotExpiryDate
        {
            get { return lotexpirydate; }
            set { lotexpirydate = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public byte StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public int LotDetailId
        {
            get { return lotdetailid; }
            set { lotdetailid = value; }
        }

        /// <summary>
        /// A plain stored count that no other field here feeds, so it reads 0 until a caller sets
        /// it.
        /// </summary>
        public int NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

    }
}
