/*
 * Holds one report row of a bin ledger entry. It combines document identity (organisation unit,
 * period, transaction type, ledger number and date, reference number and date), the object and
 * line it belongs to, stock keys (item, SKU, lot, pack, pack number, bin), a posting type, and two
 * sets of five quantities. One set is the line's, the other is prefixed with BIN. It also carries
 * remarks, status, version, audit values, display codes, a previous document reference, supplier,
 * WIP and pending quantities, and party details. All private fields are declared first and the
 * properties follow, each a plain get/set. Nothing is derived, and unset members hold 0, null or
 * DateTime.MinValue.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BinMaster
{
    public class StockLedgerBINReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The fields are grouped in one block while their properties come later in a different
        /// order. When adding a value, declare its field here and its property below.
        /// </summary>
        private int ouid;
        private int periodid;
        private int biztransactiontypeid;
        private string binledgernumber;
        private System.DateTime binledgerdate;
        private string referencenumber;
        private System.DateTime referencedate;
        private int slno;
        private int objectheadertypeid;
        private int objectheaderid;
        private int objecttypeid;
        private int objectid;
        private int itemid;
        private int skuid;
        private int lotid;
        private int packid;
        private int packnumberid;
        private int binslno;
        /// <summary>
        /// Unlike the other ids in this class, the bin id is a string. It is exposed as such
        /// through BINId, so it cannot be compared numerically without parsing.
        /// </summary>
        private string binid;

        /// <summary>
        /// StockPostType is a plain int. No set of allowed values is enforced in this class.
        /// </summary>
        private int stockposttype;

        /// <summary>
        /// The first set of quantities (total, good, rejected, rework, other) is independent of the
        /// BIN-prefixed set below. A row can hold different values in each, and neither set is
        /// summed from the other.
        /// </summary>
        private decimal quantity;

        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;

        //Bin
        private decimal binquantity;

        /// <summary>
        /// The bin-level good, rejected, rework and other quantities pair with binquantity just
        /// above. Nothing here checks that they add up to it.
        /// </summary>
        private decimal bingoodquantity;
        private decimal binrejectedquantity;
        private decimal binreworkquantity;
        private decimal binotherquantity;

        /// <summary>
        /// BINQuantity and the four properties after it are the only members placed straight after
        /// their fields. Every other property is grouped further down.
        /// </summary>
        public decimal BINQuantity
        {
            get { return binquantity; }
            set { binquantity = value; }
        }

        public decimal BINGoodQuantity
        {
            get { return bingoodquantity; }
            set { bingoodquantity = value; }
        }

        public decimal BINRejectedQuantity
        {
            get { return binrejectedquantity; }
            set { binrejectedquantity = value; }
        }

        public decimal BINReworkQuantity
        {
            get { return binreworkquantity; }
            set { binreworkquantity = value; }
        }

        public decimal BINOtherQuantity
        {
            get { return binotherquantity; }
            set { binotherquantity = value; }
        }

        private string remarks;
        private string binremarks;
        /// <summary>
        /// Status and version are ints here, while BinDTO keeps its status as a byte and its
        /// version as a short. Copying between the two needs explicit narrowing casts.
        /// </summary>
        private int status;
        private int version;

        private string createdbyname;
        private System.DateTime createdon;
        private int modifiedbyid;
        private System.DateTime modifiedon;

        private string binnumber;

        private string itemcode;
        private string itemname;

        private string skucode;
        private string skuname;

        /// <summary>
        /// PreDocumentNumber and PreDocumentDate are separate from ReferenceNumber and
        /// ReferenceDate. Each pair is set on its own, and an unset date reads DateTime.MinValue.
        /// </summary>
        private string predocumentnumber;
        private System.DateTime predocumentdate;
        /// <summary>
        /// The supplier, WIP and pending quantities are stored decimals and are not derived from
        /// the ledger quantities.
        /// </summary>
        private decimal supplierquantity;
        private decimal wipquantity;
        private decimal pendingquantity;

        private string partycode;

        private string partyname;



        /// <summary>
        /// The party reference date and number are independent of both the ledger and the previous
        /// document references.
        /// </summary>
        private System.DateTime partyreferencedate;
        private string partyreferencenumber;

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

        public System.DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        /// <summary>
        /// OUId and PeriodId are plain ints with no range checks. Any filtering by unit or period
        /// happens outside this class.
        /// </summary>
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public string BINLedgerNumber
        {
            get { return binledgernumber; }
            set { binledgernumber = value; }
        }

        public System.DateTime BINLedgerDate
        {
            get { return binledgerdate; }
            set { binledgerdate = value; }
        }

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public System.DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public int ObjectHeaderTypeId
        {
            get { return objectheadertypeid; }
            set { objectheadertypeid = value; }
        }

        public int ObjectHeaderId
        {
            get { return objectheaderid; }
            set { objectheaderid = value; }
        }

        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }

        public int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }

        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        public int BINSlNo
        {
            get { return binslno; }
            set { binslno = value; }
        }

        /// <summary>
        /// Returns the string binid field. A caller expecting an int id, as in the other bin
        /// classes, must convert it.
        /// </summary>
        public string BINId
        {
            get { return binid; }
            set { binid = value; }
        }

        public int StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Backs goodquantity, the line-level good quantity. It is separate from BINGoodQuantity.
        /// </summary>
        public decimal Goodquantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }

        /// <summary>
        /// Reads pendingquantity, declared beside the supplier and WIP quantities. It is not
        /// computed from them or from Quantity.
        /// </summary>
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string BINRemarks
        {
            get { return binremarks; }
            set { binremarks = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        public string CreatedByName
        {
            get { return createdbyname; }
            set { createdbyname = value; }
        }

        /// <summary>
        /// An unset CreatedOn or ModifiedOn reads DateTime.MinValue.
        /// </summary>
        public System.DateTime CreatedOn
        {
            get { return createdon; }
            set { createdon = value; }
        }

        public int ModifiedById
        {
            get { return modifiedbyid; }
            set { modifiedbyid = value; }
        }

        public System.DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }

        public string BINNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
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

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }
        public System.DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }
        public decimal SupplierQuantity
        {
            get { return supplierquantity; }
            set { supplierquantity = value; }
        }
        public decimal WIPQuantity
        {
            get { return wipquantity; }
            set { wipquantity = value; }
        }
    }
}
