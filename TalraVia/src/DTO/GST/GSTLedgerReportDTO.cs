namespace TalraVia.DTO.GST
{
    using System;
    using Evrenia.DevadminDAL.DTO.Base;

    /// <summary>
    /// GST Ledger Report DTO 
    /// </summary>
    public class GSTLedgerReportDTO
    {
        /// <summary>
        /// type of Invoice 
        /// </summary>
        private int type;

        /// <summary>
        /// IGST
        /// </summary>
        private decimal igst;

        /// <summary>
        /// IGSTTax
        /// </summary>
        private decimal igsttax;

        /// <summary>
        /// IGSTInterest
        /// </summary>
        private decimal igstinterest;

        /// <summary>
        /// IGSTPenalty
        /// </summary>
        private decimal igstpenalty;

        /// <summary>
        /// IGSTFee
        /// </summary>
        private decimal igstfee;

        /// <summary>
        /// IGSTOther
        /// </summary>
        private decimal igstother;

        /// <summary>
        /// CGST
        /// </summary>
        private decimal cgst;

        /// <summary>
        /// CGSTTax
        /// </summary>
        private decimal cgsttax;

        /// <summary>
        /// CGSTInterest
        /// </summary>
        private decimal cgstinterest;

        /// <summary>
        /// CGSTPenalty
        /// </summary>
        private decimal cgstpenalty;

        /// <summary>
        /// CGSTFee
        /// </summary>
        private decimal cgstfee;

        /// <summary>
        /// CGSTOther
        /// </summary>
        private decimal cgstother; 

        /// <summary>
        /// SGST
        /// </summary>
        private decimal sgst;

        /// <summary>
        /// SGSTTax
        /// </summary>
        private decimal sgsttax;

        /// <summary>
        /// SGSTTInterest
        /// </summary>
        private decimal sgstinterest;

        /// <summary>
        /// SGSTTPenalty
        /// </summary>
        private decimal sgstpenalty;

        /// <summary>
        /// SGSTTFee
        /// </summary>
        private decimal sgstfee;

        /// <summary>
        /// SGST Other
        /// </summary>
        private decimal sgstother;

        /// <summary>
        /// CESS
        /// </summary>
        private decimal cess;

        /// <summary>
        /// CESSTax
        /// </summary>
        private decimal cesstax;

        /// <summary>
        /// CESSInterest
        /// </summary>
        private decimal cessinterest;

        /// <summary>
        /// CESSPenalty
        /// </summary>
        private decimal cesspenalty;

        /// <summary>
        /// CESSFee 
        /// </summary>
        private decimal cessfee;

        /// <summary>
        /// CESSOther 
        /// </summary>
        private decimal cessother;

        /// <summary>
        /// LIGST
        /// </summary>
        private decimal ligst;

        /// <summary>
        /// LIGSTTax
        /// </summary>
        private decimal ligsttax;

        /// <summary>
        /// LIGSTInterest
        /// </summary>
        private decimal ligstinterest;

        /// <summary>
        /// LIGSTPenalty
        /// </summary>
        private decimal ligstpenalty;

        /// <summary>
        /// LIGSTFee
        /// </summary>
        private decimal ligstfee;

        /// <summary>
        /// LIGST Other
        /// </summary>
        private decimal ligstother;

        /// <summary>
        /// LCGST
        /// </summary>
        private decimal lcgst;

        /// <summary>
        /// LCGSTTax
        /// </summary>
        private decimal lcgsttax;

        /// <summary>
        /// LCGSTInterest
        /// </summary>
        private decimal lcgstinterest;

        /// <summary>
        /// LCGSTPenalty
        /// </summary>
        private decimal lcgstpenalty;

        /// <summary>
        /// LCGSTFee
        /// </summary>
        private decimal lcgstfee;

        /// <summary>
        /// LCGST Other
        /// </summary>
        private decimal lcgstother;

        /// <summary>
        /// LSGST
        /// </summary>
        private decimal lsgst;

        /// <summary>
        /// LSGSTTax
        /// </summary>
        private decimal lsgsttax;

        /// <summary>
        /// LSGSTTTInterest
        /// </summary>
        private decimal lsgstinterest;

        /// <summary>
        /// LSGSTPenalty
        /// </summary>
        private decimal lsgstpenalty;

        /// <summary>
        /// LSGSTFee
        /// </summary>
        private decimal lsgstfee;

        /// <summary>
        /// LSGST Other
        /// </summary>
        private decimal lsgstother;

        /// <summary>
        /// LCESS
        /// </summary>
        private decimal lcess;

        /// <summary>
        /// LCESSTax
        /// </summary>
        private decimal lcesstax;

        /// <summary>
        /// LCESSInterest
        /// </summary>
        private decimal lcessinterest;

        /// <summary>
        /// LCESSPenalty
        /// </summary>
        private decimal lcesspenalty;

        /// <summary>
        /// LCESSFee
        /// </summary>
        private decimal lcessfee;

        /// <summary>
        /// LCESSOther
        /// </summary>
        private decimal lcessother;

        /// <summary>
        /// ITIGST
        /// </summary>
        private decimal itigst;

        /// <summary>
        /// ITIGSTTax
        /// </summary>
        private decimal itigsttax;

        /// <summary>
        /// ITIGSTInterest
        /// </summary>
        private decimal itigstinterest;

        /// <summary>
        /// ITIGSTPenalty
        /// </summary>
        private decimal itigstpenalty;

        /// <summary>
        /// ITIGSTFee
        /// </summary>
        private decimal itigstfee;

        /// <summary>
        /// ITIGST Other
        /// </summary>
        private decimal itigstother;

        /// <summary>
        /// ITCGST
        /// </summary>
        private decimal itcgst;

        /// <summary>
        /// ITCGSTTax 
        /// </summary>
        private decimal itcgsttax;

        /// <summary>
        /// ITCGSTInterest
        /// </summary>
        private decimal itcgstinterest;

        /// <summary>
        /// ITCGSTPenalty
        /// </summary>
        private decimal itcgstpenalty;

        /// <summary>
        /// ITCGSTFee
        /// </summary>
        private decimal itcgstfee;

        /// <summary>
        /// ITCGST Other
        /// </summary>
        private decimal itcgstother;

        /// <summary>
        /// ITSGST
        /// </summary>
        private decimal itsgst;

        /// <summary>
        /// ITSGSTTax 
        /// </summary>
        private decimal itsgsttax;

        /// <summary>
        /// ITSGSTInterest
        /// </summary>
        private decimal itsgstinterest;

        /// <summary>
        /// ITSGSTPenalty
        /// </summary>
        private decimal itsgstpenalty;

        /// <summary>
        /// ITSGSTFee
        /// </summary>
        private decimal itsgstfee;

        /// <summary>
        /// ITSGST Other
        /// </summary>
        private decimal itsgstother;

        /// <summary>
        /// ITCESS
        /// </summary>
        private decimal itcess;

        /// <summary>
        /// ITCESSTax 
        /// </summary>
        private decimal itcesstax;

        /// <summary>
        /// ITCESSInterest
        /// </summary>
        private decimal itcessinterest;

        /// <summary>
        /// ITCESSPenalty
        /// </summary>
        private decimal itcesspenalty;

        /// <summary>
        /// ITCESSFee
        /// </summary>
        private decimal itcessfee;

        /// <summary>
        /// ITCESSOther 
        /// </summary>
        private decimal itcessother;

        /// <summary>
        /// CLIGST
        /// </summary>
        private decimal cligst;

        /// <summary>
        /// CLIGSTTax 
        /// </summary>
        private decimal cligsttax;

        /// <summary>
        /// CLIGSTInterest
        /// </summary>
        private decimal cligstinterest;

        /// <summary>
        /// CLIGSTPenalty
        /// </summary>
        private decimal cligstpenalty;

        /// <summary>
        /// CLIGSTFee
        /// </summary>
        private decimal cligstfee;

        /// <summary>
        /// CLIGST Other
        /// </summary>
        private decimal cligstother;

        /// <summary>
        /// CLCGST
        /// </summary>
        private decimal clcgst;

        /// <summary>
        /// CLCGSTTax 
        /// </summary>
        private decimal clcgsttax;

        /// <summary>
        /// CLCGSTInterest
        /// </summary>
        private decimal clcgstinterest;

        /// <summary>
        /// CLCGSTPenalty
        /// </summary>
        private decimal clcgstpenalty;

        /// <summary>
        /// CLCGSTFee
        /// </summary>
        private decimal clcgstfee;

        /// <summary>
        /// CLCGST Other
        /// </summary>
        private decimal clcgstother;

        /// <summary>
        /// CLSGST
        /// </summary>
        private decimal clsgst;

        /// <summary>
        /// CLSGSTTax 
        /// </summary>
        private decimal clsgsttax;

        /// <summary>
        /// CLSGSTInterest
        /// </summary>
        private decimal clsgstinterest;

        /// <summary>
        /// CLSGSTPenalty
        /// </summary>
        private decimal clsgstpenalty;

        /// <summary>
        /// CLSGSTFee
        /// </summary>
        private decimal clsgstfee;

        /// <summary>
        /// CLSGST Other
        /// </summary>
        private decimal clsgstother;      

        /// <summary>
        /// CLCESS
        /// </summary>
        private decimal clcess;

        /// <summary>
        /// CLCESSTax 
        /// </summary>
        private decimal clcesstax;

        /// <summary>
        /// CLCESSInterest
        /// </summary>
        private decimal clcessinterest;

        /// <summary>
        /// CLCESSPenalty
        /// </summary>
        private decimal clcesspenalty;

        /// <summary>
        /// CLCESSFee
        /// </summary>
        private decimal clcessfee;

        /// <summary>
        /// CLCESS Other
        /// </summary>
        private decimal clcessother;

        /// <summary>
        /// BIGST
        /// </summary>
        private decimal bigst;

        /// <summary>
        /// BIGSTTax 
        /// </summary>
        private decimal bigsttax;

        /// <summary>
        /// BIGSTInterest
        /// </summary>
        private decimal bigstinterest;

        /// <summary>
        /// BIGSTPenalty
        /// </summary>
        private decimal bigstpenalty;

        /// <summary>
        /// BIGSTFee
        /// </summary>
        private decimal bigstfee;

        /// <summary>
        /// BIGST Other
        /// </summary>
        private decimal bigstother;

        /// <summary>
        /// BCGST
        /// </summary>
        private decimal bcgst;

        /// <summary>
        /// BCGSTTax 
        /// </summary>
        private decimal bcgsttax;

        /// <summary>
        /// BCGSTInterest
        /// </summary>
        private decimal bcgstinterest;

        /// <summary>
        /// BCGSTPenalty
        /// </summary>
        private decimal bcgstpenalty;

        /// <summary>
        /// BCGSTFee
        /// </summary>
        private decimal bcgstfee;

        /// <summary>
        /// BCGST Other
        /// </summary>
        private decimal bcgstother;

        /// <summary>
        /// BSGST
        /// </summary>
        private decimal bsgst;

        /// <summary>
        /// BSGSTTax 
        /// </summary>
        private decimal bsgsttax;

        /// <summary>
        /// BSGSTInterest
        /// </summary>
        private decimal bsgstinterest;

        /// <summary>
        /// BSGSTPenalty
        /// </summary>
        private decimal bsgstpenalty;

        /// <summary>
        /// BSGSTFee
        /// </summary>
        private decimal bsgstfee;

        /// <summary>
        /// BSGST Other
        /// </summary>
        private decimal bsgstother;

        /// <summary>
        /// BCESS
        /// </summary>
        private decimal bcess;

        /// <summary>
        /// BCESSTax 
        /// </summary>
        private decimal bcesstax;

        /// <summary>
        /// BCESSInterest
        /// </summary>
        private decimal bcessinterest;

        /// <summary>
        /// BCESSPenalty
        /// </summary>
        private decimal bcesspenalty;

        /// <summary>
        /// BCESSFee
        /// </summary>
        private decimal bcessfee;

        /// <summary>
        /// BCESSOther
        /// </summary>
        private decimal bcessother;

        /// <summary>
        /// Initializes a new instance of the <see cref="GSTLedgerReportDTO" /> class.
        /// </summary>
        public GSTLedgerReportDTO()
        {
        }

        /// <summary>
        /// Gets or sets the type of Invoice
        /// </summary>
        public int Type
        {
            // Type is a plain int with no range check, so any value is stored as given and an
            // unset instance reads zero.
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Gets or sets the IGST of Invoice
        /// </summary>
        public decimal IGST 
        {
            // Every amount in this class is a decimal field with no initializer, so a head that
            // was never assigned reads back as 0 and cannot be told apart from a real zero
            // balance.
            get { return this.igst; }
            set { this.igst = value; }
        }

        /// <summary>
        /// Gets or sets the IGSTTax of Invoice
        /// </summary>
        public decimal IGSTTax
        {
            // The setter stores whatever it is given, with no check for sign or scale, so negative
            // values and values with many decimal places are kept unchanged.
            get { return this.igsttax; }
            set { this.igsttax = value; }
        }

        /// <summary>
        /// Gets or sets the IGSTInterest of Invoice
        /// </summary>
        public decimal IGSTInterest
        {
            // Interest for this head sits in its own field and is not added into IGST or IGSTTax
            // here; any total across heads has to be summed by the caller.
            get { return this.igstinterest; }
            set { this.igstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the IGSTPenalty of Invoice
        /// </summary>
        public decimal IGSTPenalty
        {
            // IGSTPenalty is independent of the other IGST fields; changing it leaves IGST,
            // IGSTTax and the rest untouched.
            get { return this.igstpenalty; }
            set { this.igstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the IGSTFee of Invoice
        /// </summary>
        public decimal IGSTFee
        {
            // Decimal addition throws OverflowException rather than wrapping, so summing very
            // large fee values elsewhere fails loudly instead of giving a wrong total.
            get { return this.igstfee; }
            set { this.igstfee = value; }
        }

        /// <summary>
        /// Gets or sets the IGSTOther of Invoice
        /// </summary>
        public decimal IGSTOther
        {
            // Other is the last of the six IGST slots; the same six-slot layout (plain, Tax,
            // Interest, Penalty, Fee, Other) repeats for CGST, SGST and CESS and for each prefixed
            // group below.
            get { return this.igstother; }
            set { this.igstother = value; }
        }

        /// <summary>
        /// Gets or sets the CGST of Invoice
        /// </summary>
        public decimal CGST
        {
            // CGST follows the same pattern as IGST: a value of its own that this class does not
            // derive from its Tax, Interest, Penalty, Fee and Other parts.
            get { return this.cgst; }
            set { this.cgst = value; }
        }

        /// <summary>
        /// Gets or sets the CGSTTax of Invoice
        /// </summary>
        public decimal CGSTTax
        {
            // No relation between CGSTTax and SGSTTax is enforced here; the two can hold different
            // amounts.
            get { return this.cgsttax; }
            set { this.cgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the CGSTInterest of Invoice
        /// </summary>
        public decimal CGSTInterest
        {
            // The getter returns the stored value directly, so reading it has no side effects and
            // can be repeated.
            get { return this.cgstinterest; }
            set { this.cgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the CGSTPenalty of Invoice
        /// </summary>
        public decimal CGSTPenalty
        {
            // CGSTPenalty defaults to 0 on a new instance, because the constructor sets nothing.
            get { return this.cgstpenalty; }
            set { this.cgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the CGSTFee of Invoice
        /// </summary>
        public decimal CGSTFee
        {
            // The setter has no guard, so a caller can overwrite a fee already set without any
            // notice.
            get { return this.cgstfee; }
            set { this.cgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the CGSTOther of Invoice
        /// </summary>
        public decimal CGSTOther
        {
            // CGSTOther ends the CGST slot set; code that walks the heads in order expects CGST to
            // follow IGST and to come before SGST.
            get { return this.cgstother; }
            set { this.cgstother = value; }
        }

        /// <summary>
        /// Gets or sets the SGST of Invoice
        /// </summary>
        public decimal SGST
        {
            // SGST is kept separately from CGST and IGST; nothing in this class moves or offsets
            // amounts between heads.
            get { return this.sgst; }
            set { this.sgst = value; }
        }

        /// <summary>
        /// Gets or sets the SGSTTax of Invoice
        /// </summary>
        public decimal SGSTTax
        {
            // SGSTTax is a plain stored value; no total in this class depends on it.
            get { return this.sgsttax; }
            set { this.sgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the SGSTInterest of Invoice
        /// </summary>
        public decimal SGSTInterest
        {
            // A zero here can mean either no interest or a value never assigned, since both read
            // as 0.
            get { return this.sgstinterest; }
            set { this.sgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the SGSTPenalty of Invoice
        /// </summary>
        public decimal SGSTPenalty
        {
            // The setter keeps negative amounts as they are, so a credit carried as a negative
            // penalty is stored and returned unchanged.
            get { return this.sgstpenalty; }
            set { this.sgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the SGSTFee of Invoice
        /// </summary>
        public decimal SGSTFee
        {
            // SGSTFee is independent of every other field in the class.
            get { return this.sgstfee; }
            set { this.sgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the SGSTOther of Invoice
        /// </summary>
        public decimal SGSTOther
        {
            // SGSTOther completes the SGST slot set in the same six-slot layout.
            get { return this.sgstother; }
            set { this.sgstother = value; }
        }

        /// <summary>
        /// Gets or sets the CESS of Invoice
        /// </summary>
        public decimal CESS
        {
            // CESS is treated as a fourth head alongside IGST, CGST and SGST, with the same six
            // slots.
            get { return this.cess; }
            set { this.cess = value; }
        }

        /// <summary>
        /// Gets or sets the CESSTax of Invoice
        /// </summary>
        public decimal CESSTax
        {
            // CESSTax is a plain stored value with no derived counterpart in this class.
            get { return this.cesstax; }
            set { this.cesstax = value; }
        }

        /// <summary>
        /// Gets or sets the CESSInterest of Invoice
        /// </summary>
        public decimal CESSInterest
        {
            // CESSInterest defaults to 0 until assigned.
            get { return this.cessinterest; }
            set { this.cessinterest = value; }
        }

        /// <summary>
        /// Gets or sets the CESSPenalty of Invoice
        /// </summary>
        public decimal CESSPenalty
        {
            // No range is enforced on CESSPenalty; any decimal value is accepted.
            get { return this.cesspenalty; }
            set { this.cesspenalty = value; }
        }

        /// <summary>
        /// Gets or sets the CESSFee of Invoice
        /// </summary>
        public decimal CESSFee
        {
            // CESSFee has no link to the fee slots of the other heads.
            get { return this.cessfee; }
            set { this.cessfee = value; }
        }

        /// <summary>
        /// Gets or sets the CESSOther of Invoice
        /// </summary>
        public decimal CESSOther
        {
            // CESSOther is the last unprefixed field; the prefixed groups that follow repeat all
            // 24 unprefixed slots under one prefix each.
            get { return this.cessother; }
            set { this.cessother = value; }
        }

        /// <summary>
        /// Gets or sets the LIGST of Invoice
        /// </summary>
        public decimal LIGST
        {
            // The L group starts here and mirrors the unprefixed IGST, CGST, SGST and CESS block
            // slot for slot; a field added to one group has to be added to the others to keep them
            // parallel.
            get { return this.ligst; }
            set { this.ligst = value; }
        }

        /// <summary>
        /// Gets or sets the LIGSTTax of Invoice
        /// </summary>
        public decimal LIGSTTax
        {
            // LIGSTTax is stored on its own and is not derived from IGSTTax or any other group.
            get { return this.ligsttax; }
            set { this.ligsttax = value; }
        }

        /// <summary>
        /// Gets or sets the LIGSTInterest of Invoice
        /// </summary>
        public decimal LIGSTInterest
        {
            // Like every amount here, an unassigned LIGSTInterest reads as 0.
            get { return this.ligstinterest; }
            set { this.ligstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the LIGSTPenalty of Invoice
        /// </summary>
        public decimal LIGSTPenalty
        {
            // The setter stores the value as given, with no validation.
            get { return this.ligstpenalty; }
            set { this.ligstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the LIGSTFee of Invoice
        /// </summary>
        public decimal LIGSTFee
        {
            // LIGSTFee is independent of the fee slots in the other groups.
            get { return this.ligstfee; }
            set { this.ligstfee = value; }
        }

        /// <summary>
        /// Gets or sets the LIGSTOther of Invoice
        /// </summary>
        public decimal LIGSTOther
        {
            // LIGSTOther ends the LIGST slot set within the L group.
            get { return this.ligstother; }
            set { this.ligstother = value; }
        }

        /// <summary>
        /// Gets or sets the LCGST of Invoice
        /// </summary>
        public decimal LCGST
        {
            // LCGST begins the second head of the L group, in the same IGST, CGST, SGST, CESS
            // order used throughout the class.
            get { return this.lcgst; }
            set { this.lcgst = value; }
        }

        /// <summary>
        /// Gets or sets the LCGSTTax of Invoice
        /// </summary>
        public decimal LCGSTTax
        {
            // No relation between LCGSTTax and CGSTTax is kept by this class.
            get { return this.lcgsttax; }
            set { this.lcgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the LCGSTInterest of Invoice
        /// </summary>
        public decimal LCGSTInterest
        {
            // LCGSTInterest defaults to 0 until assigned.
            get { return this.lcgstinterest; }
            set { this.lcgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the LCGSTPenalty of Invoice
        /// </summary>
        public decimal LCGSTPenalty
        {
            // Negative penalties are stored as given.
            get { return this.lcgstpenalty; }
            set { this.lcgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the LCGSTFee of Invoice
        /// </summary>
        public decimal LCGSTFee
        {
            // LCGSTFee is a plain stored value.
            get { return this.lcgstfee; }
            set { this.lcgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the LCGSTOther of Invoice
        /// </summary>
        public decimal LCGSTOther
        {
            // LCGSTOther ends the LCGST slot set.
            get { return this.lcgstother; }
            set { this.lcgstother = value; }
        }

        /// <summary>
        /// Gets or sets the LSGST of Invoice
        /// </summary>
        public decimal LSGST
        {
            // LSGST begins the third head of the L group.
            get { return this.lsgst; }
            set { this.lsgst = value; }
        }

        /// <summary>
        /// Gets or sets the LSGSTTax of Invoice
        /// </summary>
        public decimal LSGSTTax
        {
            // LSGSTTax is a plain stored value with no derivation.
            get { return this.lsgsttax; }
            set { this.lsgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the LSGSTInterest of Invoice
        /// </summary>
        public decimal LSGSTInterest
        {
            // LSGSTInterest is stored separately and is not summed into LSGST here.
            get { return this.lsgstinterest; }
            set { this.lsgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the LSGSTPenalty of Invoice
        /// </summary>
        public decimal LSGSTPenalty
        {
            // The setter keeps any decimal value without a range check.
            get { return this.lsgstpenalty; }
            set { this.lsgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the LSGSTFee of Invoice
        /// </summary>
        public decimal LSGSTFee
        {
            // LSGSTFee defaults to 0 when never assigned.
            get { return this.lsgstfee; }
            set { this.lsgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the LSGSTOther of Invoice
        /// </summary>
        public decimal LSGSTOther
        {
            // LSGSTOther ends the LSGST slot set.
            get { return this.lsgstother; }
            set { this.lsgstother = value; }
        }

        /// <summary>
        /// Gets or sets the LCESS of Invoice
        /// </summary>
        public decimal LCESS
        {
            // LCESS begins the last head of the L group.
            get { return this.lcess; }
            set { this.lcess = value; }
        }

        /// <summary>
        /// Gets or sets the LCESSTax of Invoice
        /// </summary>
        public decimal LCESSTax
        {
            // LCESSTax is independent of CESSTax.
            get { return this.lcesstax; }
            set { this.lcesstax = value; }
        }

        /// <summary>
        /// Gets or sets the LCESSInterest of Invoice
        /// </summary>
        public decimal LCESSInterest
        {
            // LCESSInterest defaults to 0 on a new instance.
            get { return this.lcessinterest; }
            set { this.lcessinterest = value; }
        }

        /// <summary>
        /// Gets or sets the LCESSPenalty of Invoice
        /// </summary>
        public decimal LCESSPenalty
        {
            // No guard on sign or size applies to LCESSPenalty.
            get { return this.lcesspenalty; }
            set { this.lcesspenalty = value; }
        }

        /// <summary>
        /// Gets or sets the LCESSFee of Invoice
        /// </summary>
        public decimal LCESSFee
        {
            // LCESSFee is a plain stored value.
            get { return this.lcessfee; }
            set { this.lcessfee = value; }
        }

        /// <summary>
        /// Gets or sets the LCESSOther of Invoice
        /// </summary>
        public decimal LCESSOther
        {
            // LCESSOther closes the L group; the IT group below repeats the same 24 slots.
            get { return this.lcessother; }
            set { this.lcessother = value; }
        }

        /// <summary>
        /// Gets or sets the ITIGST of Invoice
        /// </summary>
        public decimal ITIGST
        {
            // The IT group starts here with the same head and slot order as the unprefixed and L
            // groups, so code that maps groups by position has to keep that order.
            get { return this.itigst; }
            set { this.itigst = value; }
        }

        /// <summary>
        /// Gets or sets the ITIGSTTax of Invoice
        /// </summary>
        public decimal ITIGSTTax
        {
            // ITIGSTTax is stored on its own; nothing here compares it with LIGSTTax or any total.
            get { return this.itigsttax; }
            set { this.itigsttax = value; }
        }

        /// <summary>
        /// Gets or sets the ITIGSTInterest of Invoice
        /// </summary>
        public decimal ITIGSTInterest
        {
            // ITIGSTInterest defaults to 0 until assigned.
            get { return this.itigstinterest; }
            set { this.itigstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the ITIGSTPenalty of Invoice
        /// </summary>
        public decimal ITIGSTPenalty
        {
            // The setter accepts any decimal value, including negatives.
            get { return this.itigstpenalty; }
            set { this.itigstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the ITIGSTFee of Invoice
        /// </summary>
        public decimal ITIGSTFee
        {
            // ITIGSTFee is independent of the other groups.
            get { return this.itigstfee; }
            set { this.itigstfee = value; }
        }

        /// <summary>
        /// Gets or sets the ITIGSTOther of Invoice
        /// </summary>
        public decimal ITIGSTOther
        {
            // ITIGSTOther ends the ITIGST slot set.
            get { return this.itigstother; }
            set { this.itigstother = value; }
        }

        /// <summary>
        /// Gets or sets the ITCGST of Invoice
        /// </summary>
        public decimal ITCGST
        {
            // ITCGST begins the second head of the IT group.
            get { return this.itcgst; }
            set { this.itcgst = value; }
        }

        /// <summary>
        /// Gets or sets the ITCGSTTax of Invoice
        /// </summary>
        public decimal ITCGSTTax
        {
            // ITCGSTTax is a plain stored value.
            get { return this.itcgsttax; }
            set { this.itcgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the ITCGSTInterest of Invoice
        /// </summary>
        public decimal ITCGSTInterest
        {
            // A zero read here does not show whether the value was ever set.
            get { return this.itcgstinterest; }
            set { this.itcgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the ITCGSTPenalty of Invoice
        /// </summary>
        public decimal ITCGSTPenalty
        {
            // ITCGSTPenalty is stored without validation.
            get { return this.itcgstpenalty; }
            set { this.itcgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the ITCGSTFee of Invoice
        /// </summary>
        public decimal ITCGSTFee
        {
            // ITCGSTFee defaults to 0.
            get { return this.itcgstfee; }
            set { this.itcgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the ITCGSTOther of Invoice
        /// </summary>
        public decimal ITCGSTOther
        {
            // ITCGSTOther ends the ITCGST slot set.
            get { return this.itcgstother; }
            set { this.itcgstother = value; }
        }

        /// <summary>
        /// Gets or sets the ITSGST of Invoice
        /// </summary>
        public decimal ITSGST
        {
            // ITSGST begins the third head of the IT group.
            get { return this.itsgst; }
            set { this.itsgst = value; }
        }

        /// <summary>
        /// Gets or sets the ITSGSTTax of Invoice
        /// </summary>
        public decimal ITSGSTTax
        {
            // ITSGSTTax has no derived relation to ITCGSTTax.
            get { return this.itsgsttax; }
            set { this.itsgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the ITSGSTInterest of Invoice
        /// </summary>
        public decimal ITSGSTInterest
        {
            // ITSGSTInterest is kept separate from ITSGST.
            get { return this.itsgstinterest; }
            set { this.itsgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the ITSGSTPenalty of Invoice
        /// </summary>
        public decimal ITSGSTPenalty
        {
            // Any decimal value is accepted for ITSGSTPenalty.
            get { return this.itsgstpenalty; }
            set { this.itsgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the ITSGSTFee of Invoice
        /// </summary>
        public decimal ITSGSTFee
        {
            // ITSGSTFee defaults to 0.
            get { return this.itsgstfee; }
            set { this.itsgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the ITSGSTOther of Invoice
        /// </summary>
        public decimal ITSGSTOther
        {
            // ITSGSTOther ends the ITSGST slot set.
            get { return this.itsgstother; }
            set { this.itsgstother = value; }
        }

        /// <summary>
        /// Gets or sets the ITCESS of Invoice
        /// </summary>
        public decimal ITCESS
        {
            // ITCESS begins the last head of the IT group.
            get { return this.itcess; }
            set { this.itcess = value; }
        }

        /// <summary>
        /// Gets or sets the ITCESSTax of Invoice
        /// </summary>
        public decimal ITCESSTax
        {
            // ITCESSTax is a plain stored value.
            get { return this.itcesstax; }
            set { this.itcesstax = value; }
        }

        /// <summary>
        /// Gets or sets the ITCESSInterest of Invoice
        /// </summary>
        public decimal ITCESSInterest
        {
            // ITCESSInterest defaults to 0 until assigned.
            get { return this.itcessinterest; }
            set { this.itcessinterest = value; }
        }

        /// <summary>
        /// Gets or sets the ITCESSPenalty of Invoice
        /// </summary>
        public decimal ITCESSPenalty
        {
            // The setter stores ITCESSPenalty unchecked.
            get { return this.itcesspenalty; }
            set { this.itcesspenalty = value; }
        }

        /// <summary>
        /// Gets or sets the ITCESSFee of Invoice
        /// </summary>
        public decimal ITCESSFee
        {
            // ITCESSFee is independent of every other fee slot.
            get { return this.itcessfee; }
            set { this.itcessfee = value; }
        }

        /// <summary>
        /// Gets or sets the ITCESSOther of Invoice
        /// </summary>
        public decimal ITCESSOther
        {
            // ITCESSOther closes the IT group; the CL group follows with the same layout.
            get { return this.itcessother; }
            set { this.itcessother = value; }
        }

        /// <summary>
        /// Gets or sets the CLIGST of Invoice
        /// </summary>
        public decimal CLIGST
        {
            // The CL group starts here and keeps the IGST, CGST, SGST, CESS order with six slots
            // per head.
            get { return this.cligst; }
            set { this.cligst = value; }
        }

        /// <summary>
        /// Gets or sets the CLIGSTTax of Invoice
        /// </summary>
        public decimal CLIGSTTax
        {
            // CLIGSTTax is stored on its own and is not checked against the matching fields of
            // other groups.
            get { return this.cligsttax; }
            set { this.cligsttax = value; }
        }

        /// <summary>
        /// Gets or sets the CLIGSTInterest of Invoice
        /// </summary>
        public decimal CLIGSTInterest
        {
            // CLIGSTInterest defaults to 0.
            get { return this.cligstinterest; }
            set { this.cligstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the CLIGSTPenalty of Invoice
        /// </summary>
        public decimal CLIGSTPenalty
        {
            // Negative values are kept as given.
            get { return this.cligstpenalty; }
            set { this.cligstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the CLIGSTFee of Invoice
        /// </summary>
        public decimal CLIGSTFee
        {
            // CLIGSTFee is a plain stored value.
            get { return this.cligstfee; }
            set { this.cligstfee = value; }
        }

        /// <summary>
        /// Gets or sets the CLIGSTOther of Invoice
        /// </summary>
        public decimal CLIGSTOther
        {
            // CLIGSTOther ends the CLIGST slot set.
            get { return this.cligstother; }
            set { this.cligstother = value; }
        }

        /// <summary>
        /// Gets or sets the CLCGST of Invoice
        /// </summary>
        public decimal CLCGST
        {
            // CLCGST begins the second head of the CL group.
            get { return this.clcgst; }
            set { this.clcgst = value; }
        }

        /// <summary>
        /// Gets or sets the CLCGSTTax of Invoice
        /// </summary>
        public decimal CLCGSTTax
        {
            // CLCGSTTax has no derivation in this class.
            get { return this.clcgsttax; }
            set { this.clcgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the CLCGSTInterest of Invoice
        /// </summary>
        public decimal CLCGSTInterest
        {
            // CLCGSTInterest is stored separately from CLCGST.
            get { return this.clcgstinterest; }
            set { this.clcgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the CLCGSTPenalty of Invoice
        /// </summary>
        public decimal CLCGSTPenalty
        {
            // No validation applies to CLCGSTPenalty.
            get { return this.clcgstpenalty; }
            set { this.clcgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the CLCGSTFee of Invoice
        /// </summary>
        public decimal CLCGSTFee
        {
            // CLCGSTFee defaults to 0.
            get { return this.clcgstfee; }
            set { this.clcgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the CLCGSTOther of Invoice
        /// </summary>
        public decimal CLCGSTOther
        {
            // CLCGSTOther ends the CLCGST slot set.
            get { return this.clcgstother; }
            set { this.clcgstother = value; }
        }

        /// <summary>
        /// Gets or sets the CLSGST of Invoice
        /// </summary>
        public decimal CLSGST
        {
            // CLSGST begins the third head of the CL group.
            get { return this.clsgst; }
            set { this.clsgst = value; }
        }

        /// <summary>
        /// Gets or sets the CLSGSTTax of Invoice
        /// </summary>
        public decimal CLSGSTTax
        {
            // CLSGSTTax is a plain stored value.
            get { return this.clsgsttax; }
            set { this.clsgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the CLSGSTInterest of Invoice
        /// </summary>
        public decimal CLSGSTInterest
        {
            // CLSGSTInterest defaults to 0 until assigned.
            get { return this.clsgstinterest; }
            set { this.clsgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the CLSGSTPenalty of Invoice
        /// </summary>
        public decimal CLSGSTPenalty
        {
            // Any decimal value is accepted.
            get { return this.clsgstpenalty; }
            set { this.clsgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the CLSGSTFee of Invoice
        /// </summary>
        public decimal CLSGSTFee
        {
            // CLSGSTFee is independent of the other fee slots.
            get { return this.clsgstfee; }
            set { this.clsgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the CLSGSTOther of Invoice
        /// </summary>
        public decimal CLSGSTOther
        {
            // CLSGSTOther ends the CLSGST slot set.
            get { return this.clsgstother; }
            set { this.clsgstother = value; }
        }

        /// <summary>
        /// Gets or sets the CLCESS of Invoice
        /// </summary>
        public decimal CLCESS
        {
            // CLCESS begins the last head of the CL group.
            get { return this.clcess; }
            set { this.clcess = value; }
        }

        /// <summary>
        /// Gets or sets the CLCESSTax of Invoice
        /// </summary>
        public decimal CLCESSTax
        {
            // CLCESSTax is stored on its own.
            get { return this.clcesstax; }
            set { this.clcesstax = value; }
        }

        /// <summary>
        /// Gets or sets the CLCESSInterest of Invoice
        /// </summary>
        public decimal CLCESSInterest
        {
            // CLCESSInterest defaults to 0.
            get { return this.clcessinterest; }
            set { this.clcessinterest = value; }
        }

        /// <summary>
        /// Gets or sets the CLCESSPenalty of Invoice
        /// </summary>
        public decimal CLCESSPenalty
        {
            // The setter keeps negatives unchanged.
            get { return this.clcesspenalty; }
            set { this.clcesspenalty = value; }
        }

        /// <summary>
        /// Gets or sets the CLCESSFee of Invoice
        /// </summary>
        public decimal CLCESSFee
        {
            // CLCESSFee is a plain stored value.
            get { return this.clcessfee; }
            set { this.clcessfee = value; }
        }

        /// <summary>
        /// Gets or sets the CLCESSOther of Invoice
        /// </summary>
        public decimal CLCESSOther
        {
            // CLCESSOther closes the CL group; the B group follows with the same layout.
            get { return this.clcessother; }
            set { this.clcessother = value; }
        }

        /// <summary>
        /// Gets or sets the BIGST of Invoice
        /// </summary>
        public decimal BIGST
        {
            // The B group is the last group and keeps the same order; no B value is computed from
            // the L, IT or CL fields here, so callers must set it themselves.
            get { return this.bigst; }
            set { this.bigst = value; }
        }

        /// <summary>
        /// Gets or sets the BIGSTTax of Invoice
        /// </summary>
        public decimal BIGSTTax
        {
            // BIGSTTax is a stored value, not a difference of other fields.
            get { return this.bigsttax; }
            set { this.bigsttax = value; }
        }

        /// <summary>
        /// Gets or sets the BIGSTInterest of Invoice
        /// </summary>
        public decimal BIGSTInterest
        {
            // BIGSTInterest defaults to 0 until assigned.
            get { return this.bigstinterest; }
            set { this.bigstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the BIGSTPenalty of Invoice
        /// </summary>
        public decimal BIGSTPenalty
        {
            // Negative amounts are stored as given, so a B value below zero is kept rather than
            // clamped.
            get { return this.bigstpenalty; }
            set { this.bigstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the BIGSTFee of Invoice
        /// </summary>
        public decimal BIGSTFee
        {
            // BIGSTFee is a plain stored value.
            get { return this.bigstfee; }
            set { this.bigstfee = value; }
        }

        /// <summary>
        /// Gets or sets the BIGSTOther of Invoice
        /// </summary>
        public decimal BIGSTOther
        {
            // BIGSTOther ends the BIGST slot set.
            get { return this.bigstother; }
            set { this.bigstother = value; }
        }

        /// <summary>
        /// Gets or sets the BCGST of Invoice
        /// </summary>
        public decimal BCGST
        {
            // BCGST begins the second head of the B group.
            get { return this.bcgst; }
            set { this.bcgst = value; }
        }

        /// <summary>
        /// Gets or sets the BCGSTTax of Invoice
        /// </summary>
        public decimal BCGSTTax
        {
            // BCGSTTax is not derived from any other field.
            get { return this.bcgsttax; }
            set { this.bcgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the BCGSTInterest of Invoice
        /// </summary>
        public decimal BCGSTInterest
        {
            // BCGSTInterest defaults to 0.
            get { return this.bcgstinterest; }
            set { this.bcgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the BCGSTPenalty of Invoice
        /// </summary>
        public decimal BCGSTPenalty
        {
            // The setter does no range check.
            get { return this.bcgstpenalty; }
            set { this.bcgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the BCGSTFee of Invoice
        /// </summary>
        public decimal BCGSTFee
        {
            // BCGSTFee is independent of the other fee slots.
            get { return this.bcgstfee; }
            set { this.bcgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the BCGSTOther of Invoice
        /// </summary>
        public decimal BCGSTOther
        {
            // BCGSTOther ends the BCGST slot set.
            get { return this.bcgstother; }
            set { this.bcgstother = value; }
        }

        /// <summary>
        /// Gets or sets the BSGST of Invoice
        /// </summary>
        public decimal BSGST
        {
            // BSGST begins the third head of the B group.
            get { return this.bsgst; }
            set { this.bsgst = value; }
        }

        /// <summary>
        /// Gets or sets the BSGSTTax of Invoice
        /// </summary>
        public decimal BSGSTTax
        {
            // BSGSTTax is a plain stored value.
            get { return this.bsgsttax; }
            set { this.bsgsttax = value; }
        }

        /// <summary>
        /// Gets or sets the BSGSTInterest of Invoice
        /// </summary>
        public decimal BSGSTInterest
        {
            // BSGSTInterest defaults to 0 until assigned.
            get { return this.bsgstinterest; }
            set { this.bsgstinterest = value; }
        }

        /// <summary>
        /// Gets or sets the BSGSTPenalty of Invoice
        /// </summary>
        public decimal BSGSTPenalty
        {
            // Any decimal value is accepted.
            get { return this.bsgstpenalty; }
            set { this.bsgstpenalty = value; }
        }

        /// <summary>
        /// Gets or sets the BSGSTFee of Invoice
        /// </summary>
        public decimal BSGSTFee
        {
            // BSGSTFee is a plain stored value.
            get { return this.bsgstfee; }
            set { this.bsgstfee = value; }
        }

        /// <summary>
        /// Gets or sets the BSGSTOther of Invoice
        /// </summary>
        public decimal BSGSTOther
        {
            // BSGSTOther ends the BSGST slot set.
            get { return this.bsgstother; }
            set { this.bsgstother = value; }
        }    

        /// <summary>
        /// Gets or sets the BCESS of Invoice
        /// </summary>
        public decimal BCESS
        {
            // BCESS begins the last head of the B group and of the class.
            get { return this.bcess; }
            set { this.bcess = value; }
        }

        /// <summary>
        /// Gets or sets the BCESSTax of Invoice
        /// </summary>
        public decimal BCESSTax
        {
            // BCESSTax is stored on its own.
            get { return this.bcesstax; }
            set { this.bcesstax = value; }
        }

        /// <summary>
        /// Gets or sets the BCESSInterest of Invoice
        /// </summary>
        public decimal BCESSInterest
        {
            // BCESSInterest defaults to 0.
            get { return this.bcessinterest; }
            set { this.bcessinterest = value; }
        }

        /// <summary>
        /// Gets or sets the BCESSPenalty of Invoice
        /// </summary>
        public decimal BCESSPenalty
        {
            // The setter stores BCESSPenalty unchecked.
            get { return this.bcesspenalty; }
            set { this.bcesspenalty = value; }
        }

        /// <summary>
        /// Gets or sets the BCESSFee of Invoice
        /// </summary>
        public decimal BCESSFee
        {
            // BCESSFee is a plain stored value.
            get { return this.bcessfee; }
            set { this.bcessfee = value; }
        }

        /// <summary>
        /// Gets or sets the BCESSOther of Invoice
        /// </summary>
        public decimal BCESSOther
        {
            // BCESSOther is the last of the 120 amount fields: five groups, four heads each, six
            // slots per head.
            get { return this.bcessother; }
            set { this.bcessother = value; }
        }
    }
}
