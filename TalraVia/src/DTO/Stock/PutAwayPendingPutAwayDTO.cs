/*
 * Holds one line of a put-away listing for a stock ledger entry. The line carries the entry's
 * number and date, the party and party branch, a reference number and date, and a business
 * transaction type. It also carries the item and SKU, an actual quantity beside a bin quantity, a
 * serial number, lot, pack and bin numbers, and a status text. Every property is a plain get/set
 * over a private field, so nothing here compares the two quantities or sets Status. The class
 * derives from ReportPaginationDTO.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class PutAwayPendingPutAwayDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The id, code and name fields for party, party branch, transaction type, item and SKU are
        /// each stored separately. Setting an id never fills its code or name.
        /// </summary>
        private int leadgerid;
        private string ledgernumber;
        /// <summary>
        /// ledgerdate and referencedate read DateTime.MinValue until set, since DateTime cannot be
        /// null. An unset date cannot be told from an explicit minimum.
        /// </summary>
        private DateTime ledgerdate;
        private int partyid;
        private string partycode;
        private string partyname;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        /// <summary>
        /// referencenumber is free text with no format check, and it is not linked to ledgernumber.
        /// </summary>
        private string referencenumber;
        private DateTime referencedate;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// actualquantity and binquantity are independent. With ActualQuantity 100 and BinQuantity
        /// 60, nothing here works out the 40 still to place or changes Status.
        /// </summary>
        private decimal actualquantity;
        private decimal binquantity;
        /// <summary>
        /// slno is a short, so it holds -32768 to 32767. A larger int assigned through an unchecked
        /// cast wraps.
        /// </summary>
        private short slno;
        private string lotnumber;
        private string packnumber;
        private string binnumber;
        /// <summary>
        /// status is free text with no set of allowed values enforced. It stays null until
        /// assigned.
        /// </summary>
        private string status;
        /// <summary>
        /// LeadgerId returns the stored int. Code that refers to it by name must use this exact
        /// identifier.
        /// </summary>
        public int LeadgerId
        {
            get { return this.leadgerid; }
            set { this.leadgerid = value; }
        }

        public string LedgerNumber
        {
            get { return this.ledgernumber; }
            set { this.ledgernumber = value; }
        }

        public DateTime LedgerDate
        {
            get { return this.ledgerdate; }
            set { this.ledgerdate = value; }
        }

        public int PartyId
        {
            get { return this.partyid; }
            set { this.partyid = value; }
        }

        public string PartyCode
        {
            get { return this.partycode; }
            set { this.partycode = value; }
        }

        public string PartyName
        {
            get { return this.partyname; }
            set { this.partyname = value; }
        }

        public int PartyBranchId
        {
            get { return this.partybranchid; }
            set { this.partybranchid = value; }
        }

        public string PartyBranchCode
        {
            get { return this.partybranchcode; }
            set { this.partybranchcode = value; }
        }

        public string PartyBranchName
        {
            get { return this.partybranchname; }
            set { this.partybranchname = value; }
        }

        public int BiztransactionTypeId
        {
            get { return this.biztransactiontypeid; }
            set { this.biztransactiontypeid = value; }
        }

        public string BiztransactionTypeCode
        {
            get { return this.biztransactiontypecode; }
            set { this.biztransactiontypecode = value; }
        }

        public string BiztransactionTypeName
        {
            get { return this.biztransactiontypename; }
            set { this.biztransactiontypename = value; }
        }

        public string ReferenceNumber
        {
            get { return this.referencenumber; }
            set { this.referencenumber = value; }
        }

        public DateTime ReferenceDate
        {
            get { return this.referencedate; }
            set { this.referencedate = value; }
        }

        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }

        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }

        public string SKUCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SKUName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        public decimal ActualQuantity
        {
            get { return this.actualquantity; }
            set { this.actualquantity = value; }
        }

        public decimal BinQuantity
        {
            get { return this.binquantity; }
            set { this.binquantity = value; }
        }

        /// <summary>
        /// SlNo returns the stored short. No ordering or uniqueness across lines is enforced.
        /// </summary>
        public short SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        public string LotNumber
        {
            get { return this.lotnumber; }
            set { this.lotnumber = value; }
        }

        public string PackNumber
        {
            get { return this.packnumber; }
            set { this.packnumber = value; }
        }

        public string BinNumber
        {
            get { return this.binnumber; }
            set { this.binnumber = value; }
        }

        /// <summary>
        /// Status returns exactly the text that was assigned.
        /// </summary>
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
    }
}
