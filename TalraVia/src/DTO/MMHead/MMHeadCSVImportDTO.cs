/*
 * Holds one row of imported tabular data as a flat object of plain fields, each exposed through a
 * get/set property with no checks or conversion. Document, party and store fields sit beside the
 * fields of a single item line. A document with several lines therefore takes several instances
 * that repeat the same document values. Codes, dates and references stay strings, while quantities
 * and amounts are doubles. Any parsing, code lookup and validation happen in whatever code fills
 * or reads the object.
 */
namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// There is no constructor and no field initializer, so a new instance holds null for every
    /// string, 0 for SLNO and 0.0 for every double until a setter runs.
    /// </summary>
    public class MMHeadCsvImportDTO
    {
        private string oucode;
        private string periodcode;
        private string number;
        /// <summary>
        /// DATE, REFDATE, PARTYREFDATE, DELIVERYDATE and DELIVERYTIME are kept as text. A malformed
        /// date passes through this class unchanged and only fails where that text is later
        /// converted.
        /// </summary>
        private string date;
        private string type;
        private string refno;
        private string refdate;
        private string partycode;
        private string partyname;
        private string partybranchcode;
        private string partyrefno;
        private string partyrefdate;
        private string storecode;
        private string tostorecode;
        private string taxtype;
        /// <summary>
        /// SLNO is an int, so a value that is not a whole number has to be converted or rejected
        /// before it can be assigned; an unset line number reads as 0.
        /// </summary>
        private int slno;
        private string itemcode;
        private string itemname;
        private string uom;
        /// <summary>
        /// Quantity, rate and every amount below use double, so a blank amount and a real zero are
        /// indistinguishable once stored. Moving these values into decimal fields elsewhere needs
        /// an explicit cast.
        /// </summary>
        private double quantity;
        private double rate;
        private double basicvalue;
        private string deliveryou;
        private string deliverytype;
        private string deliverydate;
        private string deliverytime;
        private string deliveryinstructions;
        private string batchslno;
        private string itemremarks;
        private double basic1;
        private double discper1;
        private double discamt1;
        private double asalval1;
        private double sgst;
        private double cgst;
        private double igst;
        /// <summary>
        /// SGSTTCS, CGSTTCS, IGSTTCS, GSTTCSCESS and H_TOTAL1 have no counterpart in
        /// MMHeadSimpleMobileDTO, which shares most of the other names here, so a name-for-name
        /// copy between the two cannot carry them.
        /// </summary>
        private double gstcess;
        private double sgsttcs;
        private double cgsttcs;
        private double igsttcs;
        private double gsttcscess;
        private double totalgst;
        private double valafttax1;
        private double h_total1;
        private double h_salpack1;
        private double h_salfre1;
        private double h_salload1;
        private double h_salinsu1;
        private double h_salmisc1;
        private double h_salmisc2;
        private double h_salbrnd1;
        private double h_rndplus1;
        private double h_srndminus1;

        /// <summary>
        /// Each property reads and writes its backing field directly, with no trimming, null check
        /// or range check, so empty codes or negative quantities are stored exactly as given.
        /// </summary>
        public string OUCODE { get => oucode; set => oucode = value; }
        public string PERIODCODE { get => periodcode; set => periodcode = value; }
        public string NUMBER { get => number; set => number = value; }
        public string DATE { get => date; set => date = value; }
        public string TYPE { get => type; set => type = value; }
        public string REFNO { get => refno; set => refno = value; }
        public string REFDATE { get => refdate; set => refdate = value; }
        public string PARTYCODE { get => partycode; set => partycode = value; }
        public string PARTYNAME { get => partyname; set => partyname = value; }
        public string PARTYBRANCHCODE { get => partybranchcode; set => partybranchcode = value; }
        public string PARTYREFNO { get => partyrefno; set => partyrefno = value; }
        public string PARTYREFDATE { get => partyrefdate; set => partyrefdate = value; }
        public string STORECODE { get => storecode; set => storecode = value; }
        public string TOSTORECODE { get => tostorecode; set => tostorecode = value; }
        public string TAXTYPE { get => taxtype; set => taxtype = value; }
        public int SLNO { get => slno; set => slno = value; }
        public string ITEMCODE { get => itemcode; set => itemcode = value; }
        public string ITEMNAME { get => itemname; set => itemname = value; }
        public string UOM { get => uom; set => uom = value; }
        public double QUANTITY { get => quantity; set => quantity = value; }
        public double RATE { get => rate; set => rate = value; }
        public double BASICVALUE { get => basicvalue; set => basicvalue = value; }
        public string DELIVERYOU { get => deliveryou; set => deliveryou = value; }
        public string DELIVERYTYPE { get => deliverytype; set => deliverytype = value; }
        public string DELIVERYDATE { get => deliverydate; set => deliverydate = value; }
        public string DELIVERYTIME { get => deliverytime; set => deliverytime = value; }
        public string DELIVERYINSTRUCTIONS { get => deliveryinstructions; set => deliveryinstructions = value; }
        public string BATCHSLNO { get => batchslno; set => batchslno = value; }
        public string ITEMREMARKS { get => itemremarks; set => itemremarks = value; }
        public double BASIC1 { get => basic1; set => basic1 = value; }
        public double DISCPER1 { get => discper1; set => discper1 = value; }
        public double DISCAMT1 { get => discamt1; set => discamt1 = value; }
        public double ASALVAL1 { get => asalval1; set => asalval1 = value; }
        public double SGST { get => sgst; set => sgst = value; }
        public double CGST { get => cgst; set => cgst = value; }
        public double IGST { get => igst; set => igst = value; }
        public double GSTCESS { get => gstcess; set => gstcess = value; }
        public double SGSTTCS { get => sgsttcs; set => sgsttcs = value; }
        public double CGSTTCS { get => cgsttcs; set => cgsttcs = value; }
        public double IGSTTCS { get => igsttcs; set => igsttcs = value; }
        public double GSTTCSCESS { get => gsttcscess; set => gsttcscess = value; }
        public double TOTALGST { get => totalgst; set => totalgst = value; }
        public double VALAFTTAX1 { get => valafttax1; set => valafttax1 = value; }
        public double H_TOTAL1 { get => h_total1; set => h_total1 = value; }
        public double H_SALPACK1 { get => h_salpack1; set => h_salpack1 = value; }
        public double H_SALFRE1 { get => h_salfre1; set => h_salfre1 = value; }
        public double H_SALLOAD1 { get => h_salload1; set => h_salload1 = value; }
        public double H_SALINSU1 { get => h_salinsu1; set => h_salinsu1 = value; }
        public double H_SALMISC1 { get => h_salmisc1; set => h_salmisc1 = value; }
        public double H_SALMISC2 { get => h_salmisc2; set => h_salmisc2 = value; }
        public double H_SALBRND1 { get => h_salbrnd1; set => h_salbrnd1 = value; }
        public double H_RNDPLUS1 { get => h_rndplus1; set => h_rndplus1 = value; }
        public double H_SRNDMINUS1 { get => h_srndminus1; set => h_srndminus1 = value; }
    }
}
