/*
 * Carries one row of a batch-wise stock register. A row holds item, SKU and lot identity with the
 * lot's dates, and the transaction type and stock ledger entry that moved the stock. It also holds
 * quantities split into good, rework, rejected and other, plus the store, party, pack and
 * reference document involved. It derives from ReportPaginationDTO, and every property is a plain
 * get/set over a private field with no checks. The DateTime fields are non-nullable, so a date
 * that was never set reads as DateTime.MinValue rather than null, and comparing with that value is
 * the only way to tell it is missing.
 */
using System; //DateTime
namespace TalraVia.DTO.Stock
{
    public class BatchWiseRegisterReportDTO : Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO
    {
        #region Private Variables
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int lotid;
        private string lotnumber;
        /// <summary>
        /// Nothing here requires the expiry date to fall on or after the lot date; both are stored
        /// independently.
        /// </summary>
        private DateTime lotdate;
        private DateTime lotexpirydate;
        private string remarks;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private DateTime stockledgerdate;
        private string stockledgernumber;
        /// <summary>
        /// StockPostType is an int code whose display text is held separately in StockPostTypeName.
        /// The two are set independently and are not checked against each other.
        /// </summary>
        private int stockposttype;
        /// <summary>
        /// The four quantity buckets are independent fields. The class keeps no total of them, so
        /// any total must be added up by the reader.
        /// </summary>
        private decimal goodquantity;
        private decimal reworkquantity;
        private decimal rejectedquantity;
        private decimal otherquantity;
        private int storeid;
        private string storecode;
        private string storename;
        /// <summary>
        /// PartyId and PartyBranchId are separate ints, and a branch id is stored without any check
        /// that it belongs to the party.
        /// </summary>
        private int partyid;
        private string partycode;
        private string partyname;
        private int partybranchid;
        private int packid;
        private string packcode;
        /// <summary>
        /// PackQuantity is kept apart from the good, rework, rejected and other quantities. No
        /// conversion between pack and item quantities happens in this class.
        /// </summary>
        private decimal packquantity;
        private DateTime referencedate;
        private string referencenumber;
        private string stockposttypename;
        private int documentid;
        #endregion
        #region Public Properties 

        public int DocumentId
        {
            get
            {
                return documentid;
            }
            set
            {
                this.documentid = value;
            }
        }
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                this.itemid = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                this.itemcode = value;
            }
        }
        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                this.itemname = value;
            }
        }
        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                this.skuid = value;
            }
        }
        public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                this.skucode = value;
            }
        }
        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                this.skuname = value;
            }
        }
        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                this.lotid = value;
            }
        }
        public string LotNumber
        {
            get
            {
                return lotnumber;
            }
            set
            {
                this.lotnumber = value;
            }
        }

        public DateTime LotDate
        {
            get { return lotdate;}
            set {this.lotdate = value;}
        }
        public DateTime LotExpiryDate
        {
            get{ return lotexpirydate; }
            set{ this.lotexpirydate = value;}
        }
        public string Remarks
        {
            get{return remarks;}
            set{this.remarks = value;}
         }
        public string BiztransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { this.biztransactiontypecode = value; }
        }
        public string BiztransactionTypeName
        {
            get { return biztransactiontypename;}
            set {this.biztransactiontypename = value;}
        }
        /// <summary>
        /// The ledger number and date are distinct from ReferenceNumber and ReferenceDate further
        /// down, so a row can carry both its own ledger entry and a separate reference document.
        /// </summary>
        public string StockLedgerNumber
        {
            get{return stockledgernumber;}
            set{this.stockledgernumber = value;}
        }
        public DateTime StockLedgerDate
        {
            get{return stockledgerdate;}
            set{this.stockledgerdate = value;}
        }
        public int StockPostType
        {
            get { return stockposttype;}
            set{this.stockposttype = value;}
        }
        public decimal GoodQuantity
        {
            get{return goodquantity;}
            set{this.goodquantity = value;}
        }
        public decimal ReworkQuantity
        {
            get{return reworkquantity;}
            set{this.reworkquantity = value;}
        }
        public decimal RejectedQuantity
        {
            get{return rejectedquantity;}
            set{this.rejectedquantity = value;}
        }
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { this.otherquantity = value; }
        }
        public int StoreId
        {
            get{return storeid;}
            set{this.storeid = value;}
        }
        public string StoreCode
        {
            get{return storecode;}
            set{this.storecode = value;}
        }
        public string StoreName
        {
            get{return storename;}
            set{this.storename = value;}
        }
        public int PartyId
        {
            get{return partyid;}
            set{this.partyid = value;}
        }
        public string PartyCode
        {
            get{return partycode;}
            set{this.partycode = value;}
        }
        public string PartyName
        {
            get{return partyname;}
            set{this.partyname = value;}
        }
        public int PartyBranchId
        {
            get{return partybranchid;}
            set{this.partybranchid = value;}
        }
        public int PackId
        {
            get{return packid;}
            set{this.packid = value;}
        }
        public string PackCode
        {
            get{return packcode;}
            set{this.packcode = value;}
        }
        public decimal PackQuantity
        {
            get{return packquantity;}
            set{this.packquantity = value;}
        }
        public string ReferenceNumber
        {
            get{return referencenumber;}
            set{this.referencenumber = value;}
        }
        public DateTime ReferenceDate
        {
            get{return referencedate;}
            set{this.referencedate = value;}
        }
        public string StockPostTypeName
        {
            get{return stockposttypename;}
            set{this.stockposttypename = value;}
        }
        #endregion
    }
}
