/*
 * Holds one row of document and item data as a flat object of plain get/set properties with no
 * checks. It shares most field names with MMHeadCsvImportDTO but lacks the TCS fields and
 * H_TOTAL1. In their place it adds SKU, payment, route, in-charge, MRP, bill value, stock type and
 * allocation fields, plus separate value fields for basic and each tax. Unlike the import class,
 * three fields start with non-default values, so an unset SKU code, stock type or allocation id
 * does not read as null or 0.
 */
namespace TalraVia.DTO.MMHead
{ 
    public class MMHeadSimpleMobileDTO
    {
        private string oucode;
        private string periodcode;
        private string number;
        /// <summary>
        /// Dates and the delivery time are strings, so no format is enforced when they are
        /// assigned.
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
        private int slno;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// skucode starts as the literal text "none" rather than null. A reader of SKUCODE gets
        /// that text when no SKU was supplied, so a null check alone will not detect a missing SKU.
        /// </summary>
        private string skucode = "none";
        private string uom;
        private double quantity;
        private double rate;
        private string deliveryou;
        private string deliverytype;
        private string deliverydate;
        private string deliverytime;
        private string deliveryinstructions;
        private string batchslno;
        private string itemremarks;
        /// <summary>
        /// Payment mode and term, route and in-charge are free text, while MRP and BILLVALUE are
        /// doubles that default to 0.
        /// </summary>
        private string paymentmode;
        private double mrp;
        private double billvalue;
        private string paymentterm;
        private string route;
        private string incharge;
        /// <summary>
        /// stocktype starts at 2 and allocationid at -1; a row keeps these values whenever the
        /// source does not set them.
        /// </summary>
        private int stocktype = 2;
        private int allocationid = -1;
        /// <summary>
        /// The numeric fields from basic1 onward are doubles that default to 0, so an omitted value
        /// cannot be told apart from a real zero.
        /// </summary>
        private double basic1;
        private double discper1;
        private double discamt1;
        private double asalval1;
        private double sgst;
        private double cgst;
        private double igst;
        private double gstcess;
        private double totalgst;
        private double valafttax1;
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
        /// BASICVALUE and the four tax value fields are kept apart from BASIC1 and the SGST, CGST,
        /// IGST and GSTCESS fields. Nothing here derives one from another, so setting SGST leaves
        /// SGSTVALUE at whatever it held.
        /// </summary>
        private double basicvalue;
        private double sgstvalue;
        private double cgstvalue;
        private double igstvalue;
        private double gstcessvalue;

        /// <summary>
        /// Each property is a direct pass-through to its field, so empty strings, negative
        /// quantities or zero rates are stored unchanged.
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
        /// <summary>
        /// Reads "none" until a value is assigned, including when the caller never sets it.
        /// </summary>
        public string SKUCODE { get => skucode; set => skucode = value; }
        public string UOM { get => uom; set => uom = value; }
        public double QUANTITY { get => quantity; set => quantity = value; }
        public double RATE { get => rate; set => rate = value; }
        public string DELIVERYOU { get => deliveryou; set => deliveryou = value; }
        public string DELIVERYTYPE { get => deliverytype; set => deliverytype = value; }
        public string DELIVERYDATE { get => deliverydate; set => deliverydate = value; }
        public string DELIVERYTIME { get => deliverytime; set => deliverytime = value; }
        public string DELIVERYINSTRUCTIONS { get => deliveryinstructions; set => deliveryinstructions = value; }
        public string BATCHSLNO { get => batchslno; set => batchslno = value; }
        public string ITEMREMARKS { get => itemremarks; set => itemremarks = value; }
        public string PAYMENTMODE { get => paymentmode; set => paymentmode = value; }
        public double MRP { get => mrp; set => mrp = value; }
        public double BILLVALUE { get => billvalue; set => billvalue = value; }
        public string PAYMENTTERM { get => paymentterm; set => paymentterm = value; }
        public string ROUTE { get => route; set => route = value; }
        public string INCHARGE { get => incharge; set => incharge = value; }
        /// <summary>
        /// STOCKTYPE and ALLOCATIONID return their non-zero defaults until assigned; assigning 0
        /// overwrites them like any other value.
        /// </summary>
        public int STOCKTYPE { get => stocktype; set => stocktype = value; }
        public int ALLOCATIONID { get => allocationid; set => allocationid = value; }

        public double BASIC1 { get => basic1; set => basic1 = value; }
        public double DISCPER1 { get => discper1; set => discper1 = value; }
        public double DISCAMT1 { get => discamt1; set => discamt1 = value; }
        public double ASALVAL1 { get => asalval1; set => asalval1 = value; }
        public double SGST { get => sgst; set => sgst = value; }
        public double CGST { get => cgst; set => cgst = value; }
        public double IGST { get => igst; set => igst = value; }
        public double GSTCESS { get => gstcess; set => gstcess = value; }
        public double TOTALGST { get => totalgst; set => totalgst = value; }
        public double VALAFTTAX1 { get => valafttax1; set => valafttax1 = value; }
        public double H_SALPACK1 { get => h_salpack1; set => h_salpack1 = value; }
        public double H_SALFRE1 { get => h_salfre1; set => h_salfre1 = value; }
        public double H_SALLOAD1 { get => h_salload1; set => h_salload1 = value; }
        public double H_SALINSU1 { get => h_salinsu1; set => h_salinsu1 = value; }
        public double H_SALMISC1 { get => h_salmisc1; set => h_salmisc1 = value; }
        public double H_SALMISC2 { get => h_salmisc2; set => h_salmisc2 = value; }
        public double H_SALBRND1 { get => h_salbrnd1; set => h_salbrnd1 = value; }
        public double H_RNDPLUS1 { get => h_rndplus1; set => h_rndplus1 = value; }
        public double H_SRNDMINUS1 { get => h_srndminus1; set => h_srndminus1 = value; }

        public double BASICVALUE { get => basicvalue; set => basicvalue = value; }
        public double SGSTVALUE { get => sgstvalue; set => sgstvalue = value; }
        public double CGSTVALUE { get => cgstvalue; set => cgstvalue = value; }
        public double IGSTVALUE { get => igstvalue; set => igstvalue = value; }
        public double GSTCESSVALUE { get => gstcessvalue; set => gstcessvalue = value; }
    }
}
