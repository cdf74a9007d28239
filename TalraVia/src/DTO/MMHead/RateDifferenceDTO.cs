/*
 * Carries one line of a rate difference listing: the document and line, the item and quantity,
 * item and master rates, RateFC with a currency code, net and master cost, and party, in-charge,
 * reference and status details. It also holds the value columns OldValue, NewValue,
 * ValueDifference, AmountMinus, AmountPlus, TotalNetValue, Difference and Amount. None of these is
 * computed here, so ValueDifference equals NewValue minus OldValue only if the filler makes it so.
 * All amounts are decimal. Label and MaterialAccountId start with non-default values, and Label is
 * virtual.
 */
using System;




namespace TalraVia.DTO.MMHead
{
    public class RateDifferenceDTO
    {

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

        private short slno;

        public short SlNo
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

        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private string uom;

        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        /// <summary>
        /// RateFC and ItemRate are separate stored values with no conversion between them.
        /// CurrencyCode is text stored as given, so nothing ties RateFC to that currency here.
        /// </summary>
        private decimal ratefc;

        public decimal RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }

        private string currencycode;

        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        private decimal itemrate;

        public decimal ItemRate
        {
            get { return itemrate; }
            set { itemrate = value; }
        }

        private decimal itemnetcost;

        public decimal ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }

        private decimal masterrate;

        public decimal MasterRate
        {
            get { return masterrate; }
            set { masterrate = value; }
        }

        private decimal mastercost;

        public decimal MasterCost
        {
            get { return mastercost; }
            set { mastercost = value; }
        }

        private int partyid;

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private string accountcode;

        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }

        private string accountname;

        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }

        /// <summary>
        /// The in-charge id, code and name are stored separately. Changing InChargeId does not
        /// refresh InChargeCode or InChargeName.
        /// </summary>
        private int inchargeid;

        public int InChargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        private string inchargecode;

        public string InChargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }

        private string inchargename;

        public string InChargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }

        private string referencenumber;

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// ReferenceDate and the later date fields have no initialiser, so an unset one reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime referencedate;

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        private string status;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        private string remarks;

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// Label starts as an empty string rather than null, so string methods can be called on it
        /// on a fresh object. A caller can still set it to null.
        /// </summary>
        private string label = "";

        /// <summary>
        /// Being virtual, Label can be overridden in a derived class. Reads and writes through this
        /// property may then never touch the label field.
        /// </summary>
        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// MaterialAccountId starts at -1 rather than 0, so a fresh object can be told apart from
        /// one given account id 0. Code that treats the id as set must check for -1.
        /// </summary>
        private int materialaccountid = -1;

        public int MaterialAccountId
        {
            get { return materialaccountid; }
            set { materialaccountid = value; }
        }

        /// <summary>
        /// OldValue, NewValue and ValueDifference are independent. For example, setting OldValue
        /// 100 and NewValue 120 leaves ValueDifference at 0 until a caller stores 20 there.
        /// </summary>
        private decimal oldvalue;

        public decimal OldValue
        {
            get { return oldvalue; }
            set { oldvalue = value; }
        }

        private decimal newvalue;

        public decimal NewValue
        {
            get { return newvalue; }
            set { newvalue = value; }
        }

        private decimal valuedifference;

        public decimal ValueDifference
        {
            get { return valuedifference; }
            set { valuedifference = value; }
        }

        /// <summary>
        /// AmountMinus, AmountPlus and TotalNetValue are likewise only stored. TotalNetValue is not
        /// updated when either amount changes.
        /// </summary>
        private decimal amountminus;

        public decimal AmountMinus
        {
            get { return amountminus; }
            set { amountminus = value; }
        }

        private decimal amountplus;

        public decimal AmountPlus
        {
            get { return amountplus; }
            set { amountplus = value; }
        }

        private decimal totalnetvalue;

        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }

        private string partymaterialnumber;

        public string PartyMaterialNumber
        {
            get { return partymaterialnumber; }
            set { partymaterialnumber = value; }
        }

        private DateTime partymaterialdate;

        public DateTime PartyMaterialDate
        {
            get { return partymaterialdate; }
            set { partymaterialdate = value; }
        }

        /// <summary>
        /// Difference and Amount are separate from ValueDifference and TotalNetValue above, and no
        /// property here links them.
        /// </summary>
        private decimal difference;

        public decimal Difference
        {
            get { return difference; }
            set { difference = value; }
        }

        private decimal amount;

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        private DateTime itempartydocumentdate;

        public DateTime ItemPartyDocumentDate
        {
            get { return itempartydocumentdate; }
            set { itempartydocumentdate = value; }
        }

        private string itempartydocumentnumber;

        public string ItemPartyDocumentNumber
        {
            get { return itempartydocumentnumber; }
            set { itempartydocumentnumber = value; }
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

        /// <summary>
        /// NumberOfRecords is a long stored on each row as given. Nothing here counts rows.
        /// </summary>
        private long numberofrecords;

        public long NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

    }
}
