/*
 * Carries one row of work-order report data as plain properties over private fields, holding
 * document, item, SKU, pack, party, quantity and delivery values. Each getter returns its field
 * and each setter stores the value unchanged, with no validation or calculation. Unlike
 * TempIndentDTO, no field here has an initializer, so ints and decimals start at 0, DateTimes at
 * DateTime.MinValue, and strings at null. Totals and balances are kept exactly as assigned and are
 * never worked out from the other quantities.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Derives from ReportPaginationDTO and gains that type's members. None of the properties below
    /// overrides or reads a base member.
    /// </summary>
    public class WorkOrderGenerationSOPrintReport: ReportPaginationDTO
    {
        #region Fields   
        private int indentid;
        private int processid;
        private string processcode;
        private string processname;
        private string lotnumber;
        private string indentnumber;
        /// <summary>
        /// indentdate, referecendate and the other DateTime fields are value types. Each reads
        /// DateTime.MinValue, never null, until a date is assigned.
        /// </summary>
        private System.DateTime indentdate;
        private string referencenumber;
        private System.DateTime referecendate;
        private int documentid;
        private string documentnumber;
        private System.DateTime documentdate;
        private string documentreferencenumber;
        private System.DateTime documentreferencedate;
        private string documentpartyreferencenumber;
        private System.DateTime documentpartyreferencedate;
        private string generateditemname;
        private string generateditemcode;
        private string generatedskucode;
        private string generatedskuname;
        private string sourceitemcode;
        private string sourceitemname;
        private string sourceskucode;
        private string sourceskuname;
        /// <summary>
        /// The pegged, transaction actual, planned, total, stock, despatch, delivery and balance
        /// quantities are all separate decimals that start at 0. The class sets no rule tying any
        /// one of them to another.
        /// </summary>
        private decimal peggedquantity;
        private decimal transactionactualquantity;
        private decimal plannedquantity;
        private string sizevalue;
        /// <summary>
        /// D1 to D5 are five separate decimals with no initializer. Each starts at 0 and is read
        /// and written only through its own property.
        /// </summary>
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        private string uomcode;
        private string packcode;
        private string packname;
        private string packsetcode;
        private string packsetname;
        private string partycode;
        private string partyname;
        private string itemremarks;
        private decimal totalquantity;
        private string linkedpartyname;
        private string destination;
        private string predocumentnumber;
        private System.DateTime predocumentdate;
        private string preitemcode;
        private string preitemname;
        private string prebiztransactionname;
        /// <summary>
        /// Declared as decimal rather than int, so a fractional pack count such as 2.5 is stored as
        /// given.
        /// </summary>
        private decimal numberofpacks;
        /// <summary>
        /// An int that starts at 0. Nothing in the class assigns or increments it, so line order is
        /// whatever the caller sets.
        /// </summary>
        private int linenumber;
        private decimal noofreams;
        private decimal noofsheets;
        private decimal reamweight;
        private decimal stockquantity;
        private string location;
        /// <summary>
        /// deliverydate and despatchdate are independent values. The class does not check that one
        /// falls before or after the other.
        /// </summary>
        private DateTime deliverydate;
        private DateTime despatchdate;
        private decimal despatchquantity;
        private decimal deliveryquantity;
        private decimal balance;
        private string remarks;
        private string consignorname;
        private string consigneename;
        #endregion
        #region Properties
        public int ProcessId
        {
            get
            {
                return this.processid;
            }
            set
            {
                this.processid = value;
            }
        }
        public string ProcessCode
        {
            get
            {
                return this.processcode;
            }
            set
            {
                this.processcode = value;
            }
        }
        public string ProcessName
        {
            get
            {
                return this.processname;
            }
            set
            {
                this.processname = value;
            }
        }
        public string LotNumber
        {
            get
            {
                return this.lotnumber;
            }
            set
            {
                this.lotnumber = value;
            }
        }
        public string IndentNumber
        {
            get
            {
                return this.indentnumber;
            }
            set
            {
                this.indentnumber = value;
            }
        }
        public DateTime IndentDate
        {
            get
            {
                return this.indentdate;
            }
            set
            {
                this.indentdate = value;
            }
        }
        public string ReferenceNumber
        {
            get
            {
                return this.referencenumber;
            }
            set
            {
                this.referencenumber = value;
            }
        }
        /// <summary>
        /// Backed by referecendate. Code that reads or writes this value must use the name
        /// ReferecenDate exactly as written.
        /// </summary>
        public System.DateTime ReferecenDate
        {
            get
            {
                return this.referecendate;
            }
            set
            {
                this.referecendate = value;
            }
        }
        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                this.documentnumber = value;
            }
        }
        public System.DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                this.documentdate = value;
            }
        }
        public string DocumentReferenceNumber
        {
            get
            {
                return documentreferencenumber;
            }
            set
            {
                this.documentreferencenumber = value;
            }
        }
        public System.DateTime DocumentReferenceDate
        {
            get
            {
                return documentreferencedate;
            }
            set
            {
                this.documentreferencedate = value;
            }
        }
        public string DocumentPartyReferenceNumber
        {
            get
            {
                return documentpartyreferencenumber;
            }
            set
            {
                this.documentpartyreferencenumber = value;
            }
        }
        public System.DateTime DocumentPartyReferenceDate
        {
            get
            {
                return documentpartyreferencedate;
            }
            set
            {
                this.documentpartyreferencedate = value;
            }
        }
        /// <summary>
        /// The Generated and Source item and SKU properties are separate strings with no link
        /// between them. Setting a generated code does not fill its name or any source value.
        /// </summary>
        public string GeneratedItemName
        { get { return generateditemname; } set { generateditemname = value; } }
        public string GeneratedItemCode
        { get { return generateditemcode; } set { generateditemcode = value; } }
        /// <summary>
        /// The casing differs between related properties, as in GeneratedSKUCode, GeneratedSkuName
        /// and SourceSkuCode. Any case-sensitive lookup by property name has to match each name
        /// exactly.
        /// </summary>
        public string GeneratedSKUCode
        { get { return generatedskucode; } set { generatedskucode = value; } }

        public string GeneratedSkuName
        { get { return generatedskuname; } set { generatedskuname = value; } }
        public string SourceItemCode
        { get { return sourceitemcode; } set { sourceitemcode = value; } }

        public string SourceItemName
        { get { return sourceitemname; } set { sourceitemname = value; } }
        public string SourceSkuCode
        { get { return sourceskucode; } set { sourceskucode = value; } }

        public string SourceSkuName
        { get { return sourceskuname; } set { sourceskuname = value; } }
        public decimal PeggedQuantity
        { get { return peggedquantity; } set { peggedquantity = value; } }
        public decimal TransactionActualQuantity
        { get { return transactionactualquantity; } set { transactionactualquantity = value; } }
        public decimal PlannedQuantity
        { get { return plannedquantity; } set { plannedquantity = value; } }
        public string SizeValue
        { get { return sizevalue; } set { sizevalue = value; } }
        public decimal D1
        { get { return d1; } set { d1 = value; } }
        public decimal D2
        { get { return d2; } set { d2 = value; } }
        public decimal D3
        { get { return d3; } set { d3 = value; } }
        public decimal D4
        { get { return d4; } set { d4 = value; } }
        public decimal D5
        { get { return d5; } set { d5 = value; } }
        public string UOMCode
        { get { return uomcode; } set { uomcode = value; } }
        public string PackCode
        { get { return packcode; } set { packcode = value; } }
        public string PackName
        { get { return packname; } set { packname = value; } }
        public string PackSetCode
        { get { return packsetcode; } set { packsetcode = value; } }
        public string PackSetName
        { get { return packsetname; } set { packsetname = value; } }
        public string PartyCode
        { get { return partycode; } set { partycode = value; } }
        public string PartyName
        { get { return partyname; } set { partyname = value; } }
        public string ItemRemarks
        { get { return itemremarks; } set { itemremarks = value; } }

        /// <summary>
        /// LinkedPartyName is kept apart from PartyName and PartyCode, and none of the three is
        /// filled from another.
        /// </summary>
        public string LinkedPartyName
        { get { return linkedpartyname; } set { linkedpartyname = value; } }
        /// <summary>
        /// TotalQuantity is stored as assigned and is not the sum of PlannedQuantity,
        /// PeggedQuantity or any other field here. A caller that changes those quantities must set
        /// this one as well.
        /// </summary>
        public decimal TotalQuantity
        { get { return totalquantity; } set { totalquantity = value; } }
        public string Destination
        { get { return destination; } set { destination = value; } }
        /// <summary>
        /// The Pre properties carry a second set of document and item values alongside the main
        /// DocumentNumber and item values. Each is null or DateTime.MinValue until set.
        /// </summary>
        public string PreDocumentNumber
        { get { return predocumentnumber; } set { predocumentnumber = value; } }
        public DateTime PreDocumentDate
        { get { return predocumentdate; } set { predocumentdate = value; } }
        public string PreItemCode
        { get { return preitemcode; } set { preitemcode = value; } }
        public string PreItemName
        { get { return preitemname; } set { preitemname = value; } }
        public string PreBIZTransactionName
        {
            get { return prebiztransactionname; }
            set { prebiztransactionname = value; }
        }
        public decimal NumberOfPacks
        { get { return numberofpacks; } set { numberofpacks = value; } }
        /// <summary>
        /// Get set for LineNumber
        /// </summary>
        public int LineNumber
        {
            // Nothing in the class numbers the lines, so two rows can carry the same LineNumber or
            // both be left at 0.
            get { return linenumber; }
            set { linenumber = value; }
        }
        /// <summary>
        /// Get set for NoofReams
        /// </summary>
        public decimal NoofReams
        {
            // NoofReams, NoofSheets and ReamWeight are separate decimals. The class never
            // multiplies or divides one by another, so the three values can disagree.
            get { return noofreams; }
            set { noofreams = value; }
        }
        /// <summary>
        /// Get set for NoofSheets
        /// </summary>
        public decimal NoofSheets
        {
            get { return noofsheets; }
            set { noofsheets = value; }
        }
        /// <summary>
        /// Get set for ReamWeight
        /// </summary>
        public decimal ReamWeight
        {
            get { return reamweight; }
            set { reamweight = value; }
        }
        /// <summary>
        /// Get set for StockQuantity
        /// </summary>
        public decimal StockQuantity
        {
            get { return stockquantity; }
            set { stockquantity = value; }
        }
        /// <summary>
        /// Get set for Location
        /// </summary>
        public string Location
        {
            get
            {
                // Returns null until assigned, like every string property in this class.
                return location;
            }
            set
            {
                location = value;
            }
        }
        /// <summary>
        /// Get set for ConsigneeName
        /// </summary>
        public string ConsigneeName
        {
            get
            {
                // ConsigneeName and ConsignorName are distinct fields with similar names. Each
                // property reads and writes only its own field.
                return consigneename;
            }
            set
            {
                consigneename = value;
            }
        }
        /// <summary>
        /// Get set for ConsignorName
        /// </summary>
        public string ConsignorName
        {
            get
            {
                return consignorname;
            }
            set
            {
                consignorname = value;
            }
        }
        /// <summary>
        /// Get set for Remarks
        /// </summary>
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }
        /// <summary>
        /// Get set for DeliveryQuantity
        /// </summary>
        public Decimal DeliveryQuantity
        {
            get
            {
                // Decimal and decimal are the same type, so DeliveryQuantity, Balance and
                // DespatchQuantity behave exactly like the decimal properties above.
                return deliveryquantity;
            }
            set
            {
                deliveryquantity = value;
            }
        }
        /// <summary>
        /// Get set for Balance
        /// </summary>
        public Decimal Balance
        {
            get
            {
                // Balance is not worked out from DeliveryQuantity or DespatchQuantity. For
                // example, with DespatchQuantity 100 and DeliveryQuantity 60, Balance still reads
                // 0 until the caller sets it to 40 or to any other value.
                return balance;
            }
            set
            {
                balance = value;
            }
        }
        /// <summary>
        /// Get set for DespatchQuantity.
        /// </summary>
        public Decimal DespatchQuantity
        {
            get
            {
                return despatchquantity;
            }
            set
            {
                despatchquantity = value;
            }
        }
        /// <summary>
        /// Get set for DespatchDate.
        /// </summary>
        public DateTime DespatchDate
        {
            get
            {
                return despatchdate;
            }
            set
            {
                despatchdate = value;
            }
        }
        /// <summary>
        /// Get set for DeliveryDate.
        /// </summary>
        public DateTime DeliveryDate
        {
            get
            {
                // Reads DateTime.MinValue until set, so a year of 0001 here means no delivery date
                // was assigned.
                return deliverydate;
            }
            set
            {
                deliverydate = value;
            }
        }
        #endregion
    }
}
