/*
 * Holds one report row built on ReportPaginationDTO: a document line's identifiers, party and item
 * details, per-line GST input and amount figures, and a matching set of Total figures. Every
 * member is a property over a private field with no logic in getter or setter, so values come out
 * exactly as stored and nothing is derived, rounded or checked here. Line amounts and their Total
 * counterparts are separate fields, and nothing in the class keeps them consistent; whoever fills
 * a row sets both.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Nothing in this class reads or sets members of ReportPaginationDTO; any it declares are
    /// filled independently of the row fields.
    /// </summary>
    public class GSTDetailsReportDTO: ReportPaginationDTO
    {
        /// <summary>
        /// Quantity and Rate are stored independently; no member multiplies them, so TaxableValue
        /// is not derived from them and must be set on its own.
        /// </summary>
        public decimal Quantity { get { return quantity; } set { quantity = value; } } 
        public decimal Rate { get { return rate; } set { rate = value; } } 
        public string TransporterName { get { return transportername; } set { transportername = value; } } 
        public string LRNumber { get { return lrnumber; } set { lrnumber = value; } } 
        /// <summary>
        /// POS reads and writes gststatecode, not statecode, so POS and StateCode are two
        /// independent values; setting StateCode leaves POS null unless POS is set too.
        /// </summary>
        public string POS { get { return gststatecode; } set { gststatecode = value; } } 
        public string StateCode { get { return statecode; } set { statecode = value; } } 
        public DateTime LRDate { get { return lrdate; } set { lrdate = value; } } 
        public string GSTINNumber { get { return gstinnumber; } set { gstinnumber = value; } } 
        /// <summary>
        /// TaxableValue and TotalTaxableValue are separate decimals defaulting to 0, so an unset
        /// total cannot be told from a real zero.
        /// </summary>
        public decimal TaxableValue { get { return taxablevalue; } set { taxablevalue = value; } } 
        public decimal TotalTaxableValue { get { return totaltaxablevalue; } set { totaltaxablevalue = value; } } 
        public decimal RealisationValue { get { return realisationvalue; } set { realisationvalue = value; } } 

        /// <summary>
        /// The period bounds are strings rather than DateTime, so the class accepts any text; their
        /// format and any parsing are left to the code that sets and reads them, and an unset bound
        /// is null.
        /// </summary>
        public string PeriodFromDate { get { return periodfromdate; } set { periodfromdate = value; } }
        public string PeriodToDate { get { return periodtodate; } set { periodtodate = value; } }
        /// <summary>
        /// The class id and its name are stored independently, with no check that
        /// BIZTransactionClassName matches BIZTransactionClassId; both ints, like ModuleId, default
        /// to 0 when not set.
        /// </summary>
        public string BIZTransactionClassName { get { return biztransactionclassname; } set { biztransactionclassname = value; } }
        public int BIZTransactionClassId { get { return biztransactionclassid; } set { biztransactionclassid = value; } }
        public int ModuleId { get { return moduleid; } set { moduleid = value; } }

        /// <summary>
        /// Every field below is private and reached through a property; for two groups the property
        /// name differs from the field name, as noted at POS and at SOLVOFENCode.
        /// </summary>
        private int documentid;
        private int documentdetailid;
        private int slno;
        /// <summary>
        /// These DateTime fields and lrdate are value types, so a row that never sets them reports
        /// DateTime.MinValue (0001-01-01 00:00:00) rather than null; code that needs to tell a
        /// missing date apart has to compare against that value.
        /// </summary>
        private DateTime documentdate;
        private DateTime referencedate;
        private int transactiontypeid;
        private string transactiontypecode;
        private string transactiontypename;
        private string documentnumber;
        private string referencenumber;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        private int partyid;
        private string partycode;
        private string partyname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private string hsncode;
        private string hsnname;
        /// <summary>
        /// documentvalue, basicvalue and realisationvalue are three separate per-line amounts; none
        /// is computed from another or from the tax fields, so a row with basicvalue 1000 and
        /// cgstamount 90 still reports documentvalue 0 until it is set.
        /// </summary>
        private decimal documentvalue;
        private decimal basicvalue;
        private decimal realisationvalue;
        private string address;
        private string vattinnumber;
        private string vatcstnumber;
        private string remarks;
        /// <summary>
        /// Input figures come in parallel sets per tax head: a plain set and an IN set each with
        /// CGST, SGST, IGST and cess, then a TCS set that has no cess member and whose IGST field
        /// is igsttcsininput; none of these has a Total counterpart.
        /// </summary>
        private decimal avalinput;
        private decimal cgstinput;
        private decimal sgstinput;
        private decimal igstinput;
        private decimal cessgstinput;
        private decimal cgstininput;
        private decimal sgstininput;
        private decimal igstininput;
        private decimal cessgstininput;
        private decimal sgsttcsinput;
        private decimal cgsttcsinput;
        private decimal igsttcsininput;
        /// <summary>
        /// Per-line amounts use the same CGST, SGST, IGST and cess split in several families
        /// (plain, IN, TCS, ITC); the cess TCS amount sits apart at cessgsttcsamount, and each is
        /// an independent decimal defaulting to 0.
        /// </summary>
        private decimal cgstamount;
        private decimal sgstamount;
        private decimal igstamount;
        private decimal cessgstamount;
        private decimal cgstinamount;
        private decimal sgstinamount;
        private decimal igstinamount;
        private decimal cessgstinamount;
        /// <summary>
        /// Sale and purchase tax percentages are two separate decimals; the class does not pick one
        /// by transaction type, and nothing here fixes whether 18 percent is stored as 18 or 0.18,
        /// which is left to whoever fills the row.
        /// </summary>
        private decimal salestaxpercent;
        private decimal purchasetaxpercent;
        private decimal cgsttcsamount;
        private decimal sgsttcsamount;
        private decimal igsttcsamount;
        private decimal cgstitcamount;
        private decimal sgstitcamount;
        private decimal igstitcamount;
        private decimal cessgstitcamount;
        private decimal cessgsttcsamount;
        /// <summary>
        /// The tax-value amount and the two discount amounts are plain stored values; discperamount
        /// is not derived from discamtamount or from any base value, so each has to be set by
        /// itself.
        /// </summary>
        private decimal gsttaxvalamount;
        private decimal discamtamount;
        private decimal discperamount;
        /// <summary>
        /// Every per-line amount field from cgstamount through discperamount, except the two tax
        /// percentages, has a matching Total field here; no setter touches any other field, so a
        /// Total only reflects whatever value was assigned to it.
        /// </summary>
        private decimal totalcgstamount;
        private decimal totalsgstamount;
        private decimal totaligstamount;
        private decimal totalcessgstamount;
        private decimal totalcgstinamount;
        private decimal totalsgstinamount;
        private decimal totaligstinamount;
        private decimal totalcessgstinamount;
        private decimal totalcgsttcsamount;
        private decimal totalsgsttcsamount;
        private decimal totaligsttcsamount;
        private decimal totalcgstitcamount;
        private decimal totalsgstitcamount;
        private decimal totaligstitcamount;
        private decimal totalcessgstitcamount;
        private decimal totalcessgsttcsamount;
        private decimal totalgsttaxvalamount;
        private decimal totaldiscamtamount;
        private decimal totaldiscperamount;

        /// <summary>
        /// Transport and header fields; headpartyname is separate from partyname, so a row can
        /// carry both a head party name and a line party name.
        /// </summary>
        private string lrnumber;
        private string statecode;
        private string gststatecode;
        private DateTime lrdate;
        private string transportername;
        private string headpartyname;
        private decimal quantity;
        private decimal rate;
        private string gstinnumber;
        private decimal taxablevalue;
        private decimal totaltaxablevalue;
        private int biztransactionclassid;
        private string biztransactionclassname;
        private int moduleid;
        private string periodfromdate;
        private string periodtodate;

        /// <summary>
        /// A second group of totals whose names lack the Amount suffix (totalcgst, totalsgst,
        /// totaligst, totalcess) sits apart from totalcgstamount and the rest; the two groups are
        /// independent fields, so a value written to one never shows in the other.
        /// </summary>
        private decimal totalpercent;
        private decimal totalcgst;
        private decimal totalsgst;
        private decimal totaligst;
        private decimal totalcess;
        private decimal totalitemrealisationvalue;
        private decimal totaldocumentvalue;
        private decimal totalbasicvalue;


        /// <summary>
        /// Address and the two VAT numbers are free strings, null until set, and kept apart from
        /// GSTINNumber.
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }
        public string VATTINNumber
        {
            get { return vattinnumber; }
            set { vattinnumber = value; }
        }
        public string VATCSTNumber
        {
            get { return vatcstnumber; }
            set { vatcstnumber = value; }
        }

        /// <summary>
        /// SlNo is stored as given; nothing here numbers rows, so it stays 0 unless the code
        /// filling the rows assigns a sequence such as 1, 2, 3.
        /// </summary>
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// DocumentId and DocumentDetailId are separate ints, so rows from one document can share
        /// DocumentId and differ only in DocumentDetailId.
        /// </summary>
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        /// <summary>
        /// Transaction type is held three ways (id, code and name) with no cross-check among them.
        /// </summary>
        public int TransactionTypeId
        {
            get { return transactiontypeid; }
            set { transactiontypeid = value; }
        }
        public string TransactionTypeCode
        {
            get { return transactiontypecode; }
            set { transactiontypecode = value; }
        }
        public string TransactionTypeName
        {
            get { return transactiontypename; }
            set { transactiontypename = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// PartyReferenceNumber with PartyReferenceDate, and ReferenceNumber with ReferenceDate,
        /// are distinct pairs; setting one pair leaves the other untouched.
        /// </summary>
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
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
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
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
        /// <summary>
        /// SOLVOFENCode and SOLVOFENName read and write hsncode and hsnname; because property and
        /// field names differ, a search by either name finds only one side of the pair.
        /// </summary>
        public string SOLVOFENCode
        {
            get { return hsncode; }
            set { hsncode = value; }
        }
        public string SOLVOFENName
        {
            get { return hsnname; }
            set { hsnname = value; }
        }
        public decimal DocumentValue
        {
            get { return documentvalue; }
            set { documentvalue = value; }
        }
        public decimal BasicValue
        {
            get { return basicvalue; }
            set { basicvalue = value; }
        }
        /// <summary>
        /// TotalDocumentValue and TotalBasicValue are independent of DocumentValue and BasicValue;
        /// no summing of rows into them happens in this class.
        /// </summary>
        public decimal TotalDocumentValue
        {
            get { return totaldocumentvalue; }
            set { totaldocumentvalue = value; }
        }
        public decimal TotalBasicValue
        {
            get { return totalbasicvalue; }
            set { totalbasicvalue = value; }
        }
        public string HeadPartyName
        {
            get { return headpartyname; }
            set { headpartyname = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// AvalInput has no tax-head split and is stored apart from the CGST, SGST and IGST input
        /// sets that follow.
        /// </summary>
        public decimal AvalInput
        {
            get { return avalinput; }
            set { avalinput = value; }
        }
        public decimal CGSTInput
        {
            get { return cgstinput; }
            set { cgstinput = value; }
        }
        public decimal SGSTInput
        {
            get { return sgstinput; }
            set { sgstinput = value; }
        }
        public decimal IGSTInput
        {
            get { return igstinput; }
            set { igstinput = value; }
        }
        public decimal CESSGSTInput
        {
            get { return cessgstinput; }
            set { cessgstinput = value; }
        }
        public decimal CGSTINInput
        {
            get { return cgstininput; }
            set { cgstininput = value; }
        }
        public decimal SGSTINInput
        {
            get { return sgstininput; }
            set { sgstininput = value; }
        }
        public decimal IGSTINInput
        {
            get { return igstininput; }
            set { igstininput = value; }
        }
        public decimal CESSGSTINInput
        {
            get { return cessgstininput; }
            set { cessgstininput = value; }
        }
        /// <summary>
        /// Property names from here on (SGSTTCSINPUT, CGSTTCSAMOUNT and the like) are all capitals,
        /// unlike the mixed-case names elsewhere; any code binding by name must use these spellings
        /// exactly, since C# names are case-sensitive.
        /// </summary>
        public decimal SGSTTCSINPUT
        {
            get { return sgsttcsinput; }
            set { sgsttcsinput = value; }
        }
        public decimal CGSTTCSINPUT
        {
            get { return cgsttcsinput; }
            set { cgsttcsinput = value; }
        }
        public decimal IGSTTCSININPUT
        {
            get { return igsttcsininput; }
            set { igsttcsininput = value; }
        }
        public decimal CGSTAmount
        {
            get { return cgstamount; }
            set { cgstamount = value; }
        }
        public decimal SGSTAmount
        {
            get { return sgstamount; }
            set { sgstamount = value; }
        }
        public decimal IGSTAmount
        {
            get { return igstamount; }
            set { igstamount = value; }
        }
        public decimal CESSGSTAmount
        {
            get { return cessgstamount; }
            set { cessgstamount = value; }
        }
        public decimal CGSTINAmount
        {
            get { return cgstinamount; }
            set { cgstinamount = value; }
        }
        public decimal SGSTINAmount
        {
            get { return sgstinamount; }
            set { sgstinamount = value; }
        }
        public decimal IGSTINAmount
        {
            get { return igstinamount; }
            set { igstinamount = value; }
        }
        public decimal CESSGSTINAmount
        {
            get { return cessgstinamount; }
            set { cessgstinamount = value; }
        }
        public decimal CGSTTCSAMOUNT
        {
            get { return cgsttcsamount; }
            set { cgsttcsamount = value; }
        }
        public decimal SGSTTCSAMOUNT
        {
            get { return sgsttcsamount; }
            set { sgsttcsamount = value; }
        }
        public decimal IGSTTCSAMOUNT
        {
            get { return igsttcsamount; }
            set { igsttcsamount = value; }
        }
        public decimal CGSTITCAMOUNT
        {
            get { return cgstitcamount; }
            set { cgstitcamount = value; }
        }
        public decimal SGSTITCAMOUNT
        {
            get { return sgstitcamount; }
            set { sgstitcamount = value; }
        }
        public decimal IGSTITCAMOUNT
        {
            get { return igstitcamount; }
            set { igstitcamount = value; }
        }
        public decimal CESSGSTITCAMOUNT
        {
            get { return cessgstitcamount; }
            set { cessgstitcamount = value; }
        }
        public decimal CESSGSTTCSAMOUNT
        {
            get { return cessgsttcsamount; }
            set { cessgsttcsamount = value; }
        }
        public decimal GSTTAXVALAMOUNT
        {
            get { return gsttaxvalamount; }
            set { gsttaxvalamount = value; }
        }
        public decimal DISCAMTAMOUNT
        {
            get { return discamtamount; }
            set { discamtamount = value; }
        }
        public decimal DISCPERAMOUNT
        {
            get { return discperamount; }
            set { discperamount = value; }
        }
        /// <summary>
        /// SaleTaxPercent lacks the s that its field salestaxpercent has; code that binds by name
        /// must use the property spelling as written.
        /// </summary>
        public decimal SaleTaxPercent
        {
            get { return salestaxpercent; }
            set { salestaxpercent = value; }
        }
        public decimal PurchaseTaxPercent
        {
            get { return purchasetaxpercent; }
            set { purchasetaxpercent = value; }
        }
        /// <summary>
        /// TotalPercent is stored, not summed from SaleTaxPercent and PurchaseTaxPercent; with
        /// those set to 9 and 9 it still reads 0 until assigned.
        /// </summary>
        public decimal TotalPercent
        {
            get { return totalpercent; }
            set { totalpercent = value; }
        }
        public decimal TotalCGST
        {
            get { return totalcgst; }
            set { totalcgst = value; }
        }
        public decimal TotalSGST
        {
            get { return totalsgst; }
            set { totalsgst = value; }
        }
        public decimal TotalIGST
        {
            get { return totaligst; }
            set { totaligst = value; }
        }
        public decimal TotalCESS
        {
            get { return totalcess; }
            set { totalcess = value; }
        }
        public decimal TotalItemRealisationValue
        {
            get { return totalitemrealisationvalue; }
            set { totalitemrealisationvalue = value; }
        }
        public decimal TotalCGSTAmount
        {
            get { return totalcgstamount; }
            set { totalcgstamount = value; }
        }
        public decimal TotalSGSTAmount
        {
            get { return totalsgstamount; }
            set { totalsgstamount = value; }
        }
        public decimal TotalIGSTAmount
        {
            get { return totaligstamount; }
            set { totaligstamount = value; }
        }
        public decimal TotalCESSGSTAmount
        {
            get { return totalcessgstamount; }
            set { totalcessgstamount = value; }
        }
        public decimal TotalCGSTINAmount
        {
            get { return totalcgstinamount; }
            set { totalcgstinamount = value; }
        }
        public decimal TotalSGSTINAmount
        {
            get { return totalsgstinamount; }
            set { totalsgstinamount = value; }
        }
        public decimal TotalIGSTINAmount
        {
            get { return totaligstinamount; }
            set { totaligstinamount = value; }
        }
        public decimal TotalCESSGSTINAmount
        {
            get { return totalcessgstinamount; }
            set { totalcessgstinamount = value; }
        }
        public decimal TotalCGSTTCSAMOUNT
        {
            get { return totalcgsttcsamount; }
            set { totalcgsttcsamount = value; }
        }
        public decimal TotalSGSTTCSAMOUNT
        {
            get { return totalsgsttcsamount; }
            set { totalsgsttcsamount = value; }
        }
        public decimal TotalIGSTTCSAMOUNT
        {
            get { return totaligsttcsamount; }
            set { totaligsttcsamount = value; }
        }
        public decimal TotalCGSTITCAMOUNT
        {
            get { return totalcgstitcamount; }
            set { totalcgstitcamount = value; }
        }
        public decimal TotalSGSTITCAMOUNT
        {
            get { return totalsgstitcamount; }
            set { totalsgstitcamount = value; }
        }
        public decimal TotalIGSTITCAMOUNT
        {
            get { return totaligstitcamount; }
            set { totaligstitcamount = value; }
        }
        public decimal TotalCESSGSTITCAMOUNT
        {
            get { return totalcessgstitcamount; }
            set { totalcessgstitcamount = value; }
        }
        public decimal TotalCESSGSTTCSAMOUNT
        {
            get { return totalcessgsttcsamount; }
            set { totalcessgsttcsamount = value; }
        }
        public decimal TotalGSTTAXVALAMOUNT
        {
            get { return totalgsttaxvalamount; }
            set { totalgsttaxvalamount = value; }
        }
        public decimal TotalDISCAMTAMOUNT
        {
            get { return totaldiscamtamount; }
            set { totaldiscamtamount = value; }
        }
        public decimal TotalDISCPERAMOUNT
        {
            get { return totaldiscperamount; }
            set { totaldiscperamount = value; }
        }
    }
}
