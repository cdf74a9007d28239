namespace TalraVia.DTO.GSTR
{
    using System;
    using System.Collections.Generic;
    using Evrenia.DevadminDAL.DTO.Base;

    /// <summary>
    /// GST Table DTO
    /// </summary>
    /// <seealso cref="Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO" />
    public class GSTDTO : ReportPaginationDTO
    {
        /// <summary>
        /// GSTIN Number
        /// </summary>
            private string GSTTINUMBER;

        /// <summary>
        /// Period & year of Invoice 
        /// </summary>
        private string FP;

        /// <summary>
        /// Gst Total including all Taxes
        /// </summary>
        private decimal GT;

        /// <summary>
        /// Sales Invoice to B2B
        /// </summary>
        private IList<GSTOUTTINDTO> B2B;

        /// <summary>
        /// Sales Amendment Invoice to B2BA
        /// </summary>
        private IList<GSTRB2BADTO> B2BA;

        /// <summary>
        /// Sales Invoice to B2CL
        /// </summary>
        private IList<GSTR1B2CLPOSDTO> B2CL;

        /// <summary>
        /// Sales Amendment to B2CLA
        /// </summary>
        private IList<GSTR1B2CLAPOSDTO> B2CLA;

        /// <summary>
        /// Credit or Debit to CDNR 
        /// </summary>
        private IList<GSTR1CDNRArrayDTO> CDNR;

        /// <summary>
        /// Amendment CDNRA
        /// </summary>
        private IList<GSTR1CDNAARRAYDTO> CDNRA;

        /// <summary>
        /// Credit and Debit Annotation CDNUR 
        /// </summary>
        private IList<GSTR1CDNURDTO> CDNUR;

        /// <summary>
        /// Credit and Debit Annotation CDNURA
        /// </summary>
        private IList<GSTR1CDNURADTO> CDNURA;

        /// <summary>
        /// Sales to other customers
        /// </summary>
        private IList<GSTR1B2CSDTO> B2CS;

        /// <summary>
        /// Amendment to Sales to other customers
        /// </summary>
        private IList<GSTR1B2CSADTO> B2CSA;

        /// <summary>
        /// Exports Sales 
        /// </summary>
        private IList<GSTR1EXPARRAYDTO> EXP;

        /// <summary>
        /// Export Amendment 
        /// </summary>
        private IList<GSTR1EXPAARRAYDTO> EXPA;

        /// <summary>
        /// SOLVOFEN Table
        /// </summary>
        private GSTR1HSNDTO SOLVOFEN;

        /// <summary>
        /// GST No sales
        /// </summary>
        private GSTR1NILDTO NIL;

        /// <summary>
        /// Payments/Advances Table
        /// </summary>
        private GSTR1TXPDDTO TXPD;

        /// <summary>
        /// Payments and Advaces
        /// </summary>
        private GSTR1ATDTO AT;

        /// <summary>
        /// Amendment to Payments and Advances 
        /// </summary>
        private GSTR1ATADTO ATA;

        /// <summary>
        /// GST ID number 
        /// </summary>
        private int gstid;

        /// <summary>
        /// Gets or sets the GST identifier.
        /// </summary>
        /// <value>
        /// The GST identifier of Invoice
        /// </value>
        public int GSTId
        {
            // GSTId is an int that defaults to 0, so an instance never given an id reads as 0.
            get { return this.gstid; }
            set { this.gstid = value; }
        }

        /// <summary>
        /// Gets or sets the gstin.
        /// </summary>
        /// <value>
        /// The gstin.
        /// </value>
        public string gstin
        {
            // The lowercase property gstin is backed by the field GSTTINUMBER; a serializer that
            // works by property name writes gstin, not the field name.
            get { return this.GSTTINUMBER; }
            set { this.GSTTINUMBER = value; }
        }

        /// <summary>
        /// Gets or sets the fp.
        /// </summary>
        /// <value>
        /// The fp.
        /// </value>
        public string fp
        {
            // fp is a free string with no format check, so any text, including null, is stored.
            get { return this.FP; }
            set { this.FP = value; }
        }

        /// <summary>
        /// Gets or sets the gt.
        /// </summary>
        /// <value>
        /// The gt.
        /// </value>
        public decimal gt
        {
            // gt is a decimal and reads 0 when never set; nothing in this class computes it from
            // the sections below.
            get { return this.GT; }
            set { this.GT = value; }
        }

        /// <summary>
        /// Gets or sets the b2bs.
        /// </summary>
        /// <value>
        /// The b2bs.
        /// </value>
        public IList<GSTOUTTINDTO> b2b
        {
            // The b2b list starts as null, not empty, so callers must check for null before
            // iterating or adding.
            get { return this.B2B; }
            set { this.B2B = value; }
        }

        /// <summary>
        /// Gets or sets the b2ba.
        /// </summary>
        /// <value>
        /// The b2ba.
        /// </value>
        public IList<GSTRB2BADTO> b2ba
        {
            // The setter keeps the list reference it is given, so later changes made through that
            // reference show up here.
            get { return this.B2BA; }
            set { this.B2BA = value; }
        }

        /// <summary>
        /// Gets or sets the b2cl.
        /// </summary>
        /// <value>
        /// The b2cl.
        /// </value>
        public IList<GSTR1B2CLPOSDTO> b2cl
        {
            // b2cl is null until assigned.
            get { return this.B2CL; }
            set { this.B2CL = value; }
        }

        /// <summary>
        /// Gets or sets the b2cla.
        /// </summary>
        /// <value>
        /// The b2cla.
        /// </value>
        public IList<GSTR1B2CLAPOSDTO> b2cla
        {
            // b2cla is null until assigned; an empty list and a null list are different states
            // here.
            get { return this.B2CLA; }
            set { this.B2CLA = value; }
        }

        /// <summary>
        /// Gets or sets the cdnr.
        /// </summary>
        /// <value>
        /// The cdnr.
        /// </value>
        public IList<GSTR1CDNRArrayDTO> cdnr
        {
            // cdnr holds GSTR1CDNRArrayDTO items and is null until assigned.
            get { return this.CDNR; }
            set { this.CDNR = value; }
        }

        /// <summary>
        /// Gets or sets the cdnra.
        /// </summary>
        /// <value>
        /// The cdnra.
        /// </value>
        public IList<GSTR1CDNAARRAYDTO> cdnra
        {
            // cdnra is null until assigned.
            get { return this.CDNRA; }
            set { this.CDNRA = value; }
        }

        /// <summary>
        /// Gets or sets the cdnur.
        /// </summary>
        /// <value>
        /// The cdnur.
        /// </value>
        public IList<GSTR1CDNURDTO> cdnur
        {
            // cdnur is null until assigned.
            get { return this.CDNUR; }
            set { this.CDNUR = value; }
        }

        /// <summary>
        /// Gets or sets the cdnura.
        /// </summary>
        /// <value>
        /// The cdnura.
        /// </value>
        public IList<GSTR1CDNURADTO> cdnura
        {
            // cdnura is null until assigned.
            get { return this.CDNURA; }
            set { this.CDNURA = value; }
        }

        /// <summary>
        /// Gets or sets the b2cs.
        /// </summary>
        /// <value>
        /// The b2cs.
        /// </value>
        public IList<GSTR1B2CSDTO> b2cs
        {
            // b2cs is null until assigned.
            get { return this.B2CS; }
            set { this.B2CS = value; }
        }

        /// <summary>
        /// Gets or sets the b2csa.
        /// </summary>
        /// <value>
        /// The b2csa.
        /// </value>
        public IList<GSTR1B2CSADTO> b2csa
        {
            // b2csa is null until assigned.
            get { return this.B2CSA; }
            set { this.B2CSA = value; }
        }

        /// <summary>
        /// Gets or sets the exp.
        /// </summary>
        /// <value>
        /// The exp.
        /// </value>
        public IList<GSTR1EXPARRAYDTO> exp
        {
            // exp is null until assigned.
            get { return this.EXP; }
            set { this.EXP = value; }
        }

        /// <summary>
        /// Gets or sets the expa.
        /// </summary>
        /// <value>
        /// The expa.
        /// </value>
        public IList<GSTR1EXPAARRAYDTO> expa
        {
            // expa is null until assigned.
            get { return this.EXPA; }
            set { this.EXPA = value; }
        }

        /// <summary>
        /// Gets or sets the solvofen.
        /// </summary>
        /// <value>
        /// The SOLVOFEN.
        /// </value>
        public GSTR1HSNDTO solvofen
        {
            // Unlike the sections above, solvofen is a single object rather than a list, and it is null
            // until assigned.
            get { return this.SOLVOFEN; }
            set { this.SOLVOFEN = value; }
        }

        /// <summary>
        /// Gets or sets the nil.
        /// </summary>
        /// <value>
        /// The nil.
        /// </value>
        public GSTR1NILDTO nil
        {
            // nil is a single object and is null until assigned.
            get { return this.NIL; }
            set { this.NIL = value; }
        }

        /// <summary>
        /// Gets or sets the txpd.
        /// </summary>
        /// <value>
        /// The txpd.
        /// </value>
        public GSTR1TXPDDTO txpd
        {
            // txpd is a single object and is null until assigned.
            get { return this.TXPD; }
            set { this.TXPD = value; }
        }

        /// <summary>
        /// Gets or sets the at.
        /// </summary>
        /// <value>
        /// The at.
        /// </value>
        public GSTR1ATDTO at
        {
            // at holds one GSTR1ATDTO, whose own inter list carries the rows.
            get { return this.AT; }
            set { this.AT = value; }
        }

        /// <summary>
        /// Gets or sets the ata.
        /// </summary>
        /// <value>
        /// The ata.
        /// </value>
        public GSTR1ATADTO ata
        {
            // ata holds one GSTR1ATADTO and is null until assigned.
            get { return this.ATA; }
            set { this.ATA = value; }
        }
    }

    /// <summary>
    /// Amounts Identifiers
    /// </summary>
    public class GSTOUTAmountDTO
    {
        /// <summary>
        /// Num of Amounts
        /// </summary>
        private int NUM;

        /// <summary>
        /// Invoice Amoumt
        /// </summary>
        private GSTRAmountDetailsDTO ITM_DET;

        /// <summary>
        /// Gets or sets the row ordering num 
        /// </summary>
        public int num
        {
            // num is a plain int with no uniqueness or order check, so duplicate or zero numbers
            // are kept as given.
            get { return this.NUM; }
            set { this.NUM = value; }
        }

        /// <summary>
        /// Gets or sets the Amount
        /// </summary>
        public GSTRAmountDetailsDTO itm_det
        {
            // itm_det is null until assigned, so reading amounts through it needs a null check.
            get { return this.ITM_DET; }
            set { this.ITM_DET = value; }
        }
    }

    /// <summary>
    /// Outward Supply Invoice Parameter 1 B2B
    /// </summary>
    public class GSTOUTInvoiceDTO
    {
        /// <summary>
        /// Invoice Bill
        /// </summary>
        private string INVOICENUMBER;

        /// <summary>
        /// Invoice Date
        /// </summary>
        private string INVOICEDATE;

        /// <summary>
        /// Place of Supply
        /// </summary>
        private string POS;

        /// <summary>
        /// Invoice Type
        /// </summary>
        private string INVOICETYPE;

        /// <summary>
        /// eCommerce Trading
        /// </summary>
        private string ETIN;

        /// <summary>
        /// RCHRG
        /// </summary>
        private string RCHRG;

        /// <summary>
        /// Invoice Value
        /// </summary>
        private decimal INVOICEVALUE;

        /// <summary>
        /// Invoice Amount
        /// </summary>
        private IList<GSTOUTAmountDTO> ITMS;

        /// <summary>
        /// Gets or sets the inum.
        /// </summary>
        /// <value>
        /// The inum.
        /// </value>
        public string inum
        {
            // inum is a string, so leading zeros and letters in an invoice number are kept as
            // given.
            get { return this.INVOICENUMBER; }
            set { this.INVOICENUMBER = value; }
        }

        /// <summary>
        /// Gets or sets the idt.
        /// </summary>
        /// <value>
        /// The idt.
        /// </value>
        public string idt
        {
            // idt is kept as a string, not a DateTime, so its format is whatever the caller
            // supplies and no date parsing happens here.
            get { return this.INVOICEDATE; }
            set { this.INVOICEDATE = value; }
        }

        /// <summary>
        /// Gets or sets the pos.
        /// </summary>
        /// <value>
        /// The pos.
        /// </value>
        public string pos
        {
            // pos is a string with no validation.
            get { return this.POS; }
            set { this.POS = value; }
        }

        /// <summary>
        /// Gets or sets the rchrg.
        /// </summary>
        /// <value>
        /// The rchrg.
        /// </value>
        public string rchrg
        {
            // rchrg is a string; this class puts no limit on its allowed values.
            get { return this.RCHRG; }
            set { this.RCHRG = value; }
        }

        /// <summary>
        /// Gets or sets the inv typ.
        /// </summary>
        /// <value>
        /// The inv typ.
        /// </value>
        public string inv_typ
        {
            // The property inv_typ is backed by INVOICETYPE; its serialized name follows the
            // property.
            get { return this.INVOICETYPE; }
            set { this.INVOICETYPE = value; }
        }

        /// <summary>
        /// Gets or sets the etin.
        /// </summary>
        /// <value>
        /// The etin.
        /// </value>
        public string etin
        {
            // etin is null when not set.
            get { return this.ETIN; }
            set { this.ETIN = value; }
        }

        /// <summary>
        /// Gets or sets the val.
        /// </summary>
        /// <value>
        /// The val.
        /// </value>
        public decimal val
        {
            // val is the invoice value and is stored as given; nothing here checks it against the
            // sum of the itms rows.
            get { return this.INVOICEVALUE; }
            set { this.INVOICEVALUE = value; }
        }

        /// <summary>
        /// Gets or sets the itms.
        /// </summary>
        /// <value>
        /// The itms.
        /// </value>
        public IList<GSTOUTAmountDTO> itms
        {
            // itms is null until assigned; each row carries its own num and itm_det.
            get { return this.ITMS; }
            set { this.ITMS = value; }
        }
    }

    /// <summary>
    /// Outward Supply Invoice Parameter B2B
    /// </summary>
    public class GSTOUTTINDTO
    {
        /// <summary>
        /// GSTIN of Company
        /// </summary>
        private string CTIN;

        /// <summary>
        /// GST ID Number
        /// </summary>
        private int gstid;

        /// <summary>
        /// Outward Supply Invoice
        /// </summary>
        private IList<GSTOUTInvoiceDTO> INV;

        /// <summary>
        /// Gets or sets the GST identifier.
        /// </summary>
        public int GSTId
        {
            // GSTId defaults to 0.
            get { return this.gstid; }
            set { this.gstid = value; }
        }

        /// <summary>
        /// Gets or sets the ctin.
        /// </summary>
        /// <value>
        /// The ctin.
        /// </value>
        public string ctin
        {
            // ctin is a string stored without validation.
            get { return this.CTIN; }
            set { this.CTIN = value; }
        }

        /// <summary>
        /// Gets or sets the inv.
        /// </summary>
        /// <value>
        /// The inv.
        /// </value>
        public IList<GSTOUTInvoiceDTO> inv
        {
            // inv is null until assigned, and the setter keeps the given reference.
            get { return this.INV; }
            set { this.INV = value; }
        }
    }

    /// <summary>
    /// GST R1 Invoice Amendment Identitfiers
    /// </summary>
    public class GSTR1ATADATADTO
    {
        /// <summary>
        /// Place of Supply
        /// </summary>
        private string POS;

        /// <summary>
        /// Supply type
        /// </summary>
        private string SPLY_TY;

        /// <summary>
        /// Taxable value
        /// </summary>
        private decimal taxablevalue;

        /// <summary>
        /// Integrated Amount
        /// </summary>
        private decimal iamount;
        
        /// <summary>
        /// Integrated Rate
        /// </summary>
        private decimal irate;

        /// <summary>
        /// total Cess Amount
        /// </summary>
        private decimal csamount;

        /// <summary>
        /// Central Tax Amount
        /// </summary>
        private decimal camount;

        /// <summary>
        /// State/UT Tax Amount
        /// </summary>
        private decimal samount;
        
        /// <summary>
        /// Gets or sets the post.
        /// </summary>
        /// <value>
        /// The pos.
        /// </value>
        public string pos
        {
            // pos is a string with no validation.
            get { return this.POS; }
            set { this.POS = value; }
        }

        /// <summary>
        /// Gets or sets the type of the sple.
        /// </summary>
        /// <value>
        /// The type of the sple.
        /// </value>
        public string sply_ty
        {
            // sply_ty is a free string; this class enforces no set of values.
            get { return this.SPLY_TY; }
            set { this.SPLY_TY = value; }
        }

        /// <summary>
        /// Gets or sets the transvalue.
        /// </summary>
        /// <value>
        /// The transvalue.
        /// </value>
        public decimal ad_amt
        {
            // The property is named ad_amt but is backed by the field taxablevalue; the serialized
            // name follows the property.
            get { return this.taxablevalue; }
            set { this.taxablevalue = value; }
        }

        /// <summary>
        /// Gets or sets the iamount.
        /// </summary>
        /// <value>
        /// The iamount.
        /// </value>
        public decimal iamt
        {
            // iamt defaults to 0.
            get { return this.iamount; }
            set { this.iamount = value; }
        }

        /// <summary>
        /// Gets or sets the irate.
        /// </summary>
        /// <value>
        /// The irate.
        /// </value>
        public decimal rt
        {
            // rt is a decimal, so a rate is stored exactly as given, with no range check.
            get { return this.irate; }
            set { this.irate = value; }
        }

        /// <summary>
        /// Gets or sets the camount.
        /// </summary>
        /// <value>
        /// The camount.
        /// </value>
        public decimal camt
        {
            // camt is independent of iamt; nothing here enforces that only one of them is set.
            get { return this.camount; }
            set { this.camount = value; }
        }

        /// <summary>
        /// Gets or sets the samount.
        /// </summary>
        /// <value>
        /// The samount.
        /// </value>
        public decimal samt
        {
            // samt defaults to 0.
            get { return this.samount; }
            set { this.samount = value; }
        }

        /// <summary>
        /// Gets or sets the csamount.
        /// </summary>
        /// <value>
        /// The csamount.
        /// </value>
        public decimal csamt
        {
            // csamt is a plain stored value.
            get { return this.csamount; }
            set { this.csamount = value; }
        }
    }

    /// <summary>
    /// GST R1 Invoice Amendment Identitfiers
    /// </summary>
    public class GSTR1ATADTO
    {
        /// <summary>
        /// GST ID Number
        /// </summary>
        private int gstid;

        /// <summary>
        /// Original Month
        /// </summary>
        private string OMON;
        
        /// <summary>
        /// Advance Invoice
        /// </summary>
        private IList<GSTR1ATADATADTO> DATA;
        
        /// <summary>
        /// Gets or sets the omon.
        /// </summary>
        /// <value>
        /// The omon.
        /// </value>
        public string omon
        {
            // omon is a string with no format check.
            get { return this.OMON; }
            set { this.OMON = value; }
        }

        /// <summary>
        /// Gets or sets the inter.
        /// </summary>
        /// <value>
        /// The inter.
        /// </value>
        public IList<GSTR1ATADATADTO> inter
        {
            // The property inter exposes the field DATA, so its serialized name is inter; the list
            // is null until assigned.
            get { return this.DATA; }
            set { this.DATA = value; }
        }      

        /// <summary>
        /// Gets or sets the GSTId.
        /// </summary>
        /// <value>
        /// The GST Id.
        /// </value>
        public int GSTId
        {
            // GSTId defaults to 0.
            get { return this.gstid; }
            set { this.gstid = value; }
        }
    }

    /// <summary>
    /// GST R1 Payments Advances Identifiers
    /// </summary>
    public class GSTR1ATDATADTO
    {
        /// <summary>
        /// Place of Supply
        /// </summary>
        private string POS;

        /// <summary>
        /// Supply type
        /// </summary>
        private string SPLY_TY;

        /// <summary>
        /// Taxable value
        /// </summary>
        private decimal taxablevalue;

        /// <summary>
        /// Integrated Amount
        /// </summary>
        private decimal iamount;

        /// <summary>
        /// Integrated Rate
        /// </summary>
        private decimal irate;

        /// <summary>
        /// total Cess Amount
        /// </summary>
        private decimal csamount;

        /// <summary>
        /// Central Tax Amount
        /// </summary>
        private decimal camount;

        /// <summary>
        /// State/UT Tax Amount
        /// </summary>
        private decimal samount;

        /// <summary>
        /// Gets or sets the post.
        /// </summary>
        /// <value>
        /// The pos.
        /// </value>
        public string pos
        {
            // pos is a string with no validation.
            get { return this.POS; }
            set { this.POS = value; }
        }

        /// <summary>
        /// Gets or sets the type of the sple.
        /// </summary>
        /// <value>
        /// The type of the sple.
        /// </value>
        public string sply_ty
        {
            // sply_ty is a free string.
            get { return this.SPLY_TY; }
            set { this.SPLY_TY = value; }
        }

        /// <summary>
        /// Gets or sets the transvalue.
        /// </summary>
        /// <value>
        /// The transvalue.
        /// </value>
        public decimal ad_amt
        {
            // ad_amt is backed by taxablevalue, the same mapping used in GSTR1ATADATADTO.
            get { return this.taxablevalue; }
            set { this.taxablevalue = value; }
        }

        /// <summary>
        /// Gets or sets the iamount.
        /// </summary>
        /// <value>
        /// The iamount.
        /// </value>
        public decimal iamt
        {
            // iamt defaults to 0.
            get { return this.iamount; }
            set { this.iamount = value; }
        }

        /// <summary>
        /// Gets or sets the irate.
        /// </summary>
        /// <value>
        /// The irate.
        /// </value>
        public decimal rt
        {
            // rt is stored exactly as given.
            get { return this.irate; }
            set { this.irate = value; }
        }

        /// <summary>
        /// Gets or sets the camount.
        /// </summary>
        /// <value>
        /// The camount.
        /// </value>
        public decimal camt
        {
            // camt is independent of iamt and samt.
            get { return this.camount; }
            set { this.camount = value; }
        }

        /// <summary>
        /// Gets or sets the samount.
        /// </summary>
        /// <value>
        /// The samount.
        /// </value>
        public decimal samt
        {
            // samt defaults to 0.
            get { return this.samount; }
            set { this.samount = value; }
        }

        /// <summary>
        /// Gets or sets the csamount.
        /// </summary>
        /// <value>
        /// The csamount.
        /// </value>
        public decimal csamt
        {
            // csamt is a plain stored value.
            get { return this.csamount; }
            set { this.csamount = value; }
        }
    }

    /// <summary>
    /// GST R1 Payments Advances Identifiers
    /// </summary>
    public class GSTR1ATDTO
    {
        /// <summary>
        /// GST ID Number
        /// </summary>
        private int gstid;

        /// <summary>
        /// Advance Invoice
        /// </summary>
        private IList<GSTR1ATDATADTO> DATA;
        
        /// <summary>
        /// Gets or sets the inter.
        /// </summary>
        /// <value>
        /// The inter.
        /// </value>
        public IList<GSTR1ATDATADTO> inter
        {
            // inter exposes the field DATA and is null until assigned.
            get { return this.DATA; }
            set { this.DATA = value; }
        }

        /// <summary>
        /// Gets or sets the GSTId.
        /// </summary>
        /// <value>
        /// The GST Id.
        /// </value>
        public int GSTId
        {
            // GSTId defaults to 0.
            get { return this.gstid; }
            set { this.gstid = value; }
        }
    }

    /// <summary>
    /// GST Row Identifiers
    /// </summary>
    public class GSTR1B2BAAmountDetailsDTO
    {
        /// <summary>
        /// State/UT Tax Amount
        /// </summary>
        private decimal samount;

        /// <summary>
        /// Taxable value
        /// </summary>
        private decimal taxablevalue;

        /// <summary>
        /// Integrated Amount
        /// </summary>
        private decimal iamount;

        /// <summary>
        /// Integrated Rate
        /// </summary>
        private decimal irate;

        /// <summary>
        /// Central Tax Amount
        /// </summary>
        private decimal camount;
        
        /// <summary>
        /// Total Cess Amount 
        /// </summary>
        private decimal csamount;

        /// <summary>
        /// Gets or sets the samount.
        /// </summary>
        /// <value>
        /// The samount.
        /// </value>
        public decimal samt
        {
            // samt defaults to 0 until assigned.
            get { return this.samount; }
            set { this.samount = value; }
        }

        /// <summary>
        /// Gets or sets the transvalue.
        /// </summary>
        /// <value>
        /// The transvalue.
        /// </value>
        public decimal txval
        {
            // The property txval is backed by the field taxablevalue; here the same field name is
            // exposed as txval, whereas the advance classes expose it as ad_amt.
            get { return this.taxablevalue; }
            set { this.taxablevalue = value; }
        }

        /// <summary>
        /// Gets or sets the iamount.
        /// </summary>
        /// <value>
        /// The iamount.
        /// </value>
        public decimal iamt
        {
            // iamt is a plain stored value.
            get { return this.iamount; }
            set { this.iamount = value; }
        }

        /// <summary>
        /// Gets or sets the irate.
        /// </summary>
        /// <value>
        /// The irate.
        /// </value>
        public decimal rt
        {
            // rt is stored without a range check.
            get { return this.irate; }
            set { this.irate = value; }
        }

        /// <summary>
        /// Gets or sets the camount.
        /// </summary>
        /// <value>
        /// The camount.
        /// </value>
        public decimal camt
        {
            // camt is independent of iamt.
            get { return this.camount; }
            set { this.camount = value; }
        }

        /// <summary>
        /// Gets or sets the cs amount.
        /// </summary>
        /// <value>
        /// The cs amount.
        /// </value>
        public decimal csamt
        {
            // csamt defaults to 0.
            get { return this.csamount; }
            set { this.csamount = value; }
        }
    }

    /// <summary>
    /// GST Row Identifiers
    /// </summary>
    public class GSTR1B2BAAmountDTO
    {
        /// <summary>
        /// Num of Amounts
        /// </summary>
        private int NUM;

        /// <summary>
        /// Invoice Amoumt
        /// </summary>
        private GSTR1B2BAAmountDetailsDTO ITM_DET;

        /// <summary>
        /// Gets or sets the row ordering num 
        /// </summary>
        public int num
        {
            // num is stored without any uniqueness check.
            get { return this.NUM; }
            set { this.NUM = value; }
        }

        /// <summary>
        /// Gets or sets the Amount
        /// </summary>
        public GSTR1B2BAAmountDetailsDTO itm_det
        {
            // itm_det is null until assigned.
            get { return this.ITM_DET; }
            set { this.ITM_DET = value; }
        }
    }

    /// <summary>
    /// GST Amount Details
    /// </summary>
    public class GSTR1B2BCLAMTDTLDTO
    {
        /// <summary>
        /// Taxable value
        /// </summary>
        private decimal taxablevalue;

        /// <summary>
        /// Integrated Amount
        /// </summary>
        private decimal iamount;

        /// <summary>
        /// Integrated Rate
        /// </summary>
        private decimal irate;

        /// <summary>
        /// total Cess Amount
        /// </summary>
        private decimal csamount;

        /// <summary>
        /// Gets or sets the transvalue.
        /// </summary>
        /// <value>
        /// The transvalue.
        /// </value>
        public decimal txval
        {
            // txval is backed by taxablevalue; this class has no central or state amount, only
            // integrated and cess amounts.
            get { return this.taxablevalue; }
            set { this.taxablevalue = value; }
        }

        /// <summary>
        /// Gets or sets the iamount.
        /// </summary>
        /// <value>
        /// The iamount.
        /// </value>
        public decimal iamt
        {
            // iamt defaults to 0.
            get { return this.iamount; }
            set { this.iamount = value; }
        }

        /// <summary>
        /// Gets or sets the irate.
        /// </summary>
        /// <value>
        /// The irate.
        /// </value>
        public decimal rt
        {
            // rt is stored as given.
            get { return this.irate; }
            set { this.irate = value; }
        }

        /// <summary>
        /// Gets or sets the csamount.
        /// </summary>
        /// <value>
        /// The csamount.
        /// </value>
        public decimal csamt
        {
            // csamt is a plain stored value.
            get { return this.csamount; }
            set { this.csamount = value; }
        }
    }

    /// <summary>
    /// Amounts Identifiers
    /// </summary>
    public class GSTR1B2BCLAMTDTO
    {
        /// <summary>
        /// Num of Amounts
        /// </summary>
        private int NUM;

        /// <summary>
        /// Invoice Amoumt
        /// </summary>
        private GSTR1B2BCLAMTDTLDTO ITM_DET;

        /// <summary>
        /// Gets or sets the row ordering num 
        /// </summary>
        public int num
        {
            // num is stored without any order or uniqueness check.
            get { return this.NUM; }
            set { this.NUM = value; }
        }

        /// <summary>
        /// Gets or sets the Amount
        /// </summary>
        public GSTR1B2BCLAMTDTLDTO itm_det
        {
            // itm_det is null until assigned.
            get { return this.ITM_DET; }
            set { this.ITM_DET = value; }
        }
    }

    /// <summary>
    /// Amounts Identifiers
    /// </summary>
    public class GSTR1B2CLAAmountDTO
    {
        /// <summary>
        /// Num of Amounts
        /// </summary>
        private int NUM;

        /// <summary>
        /// Invoice Amoumt
        /// </summary>
        private GSTR1B2CLAAMTDTLDTO ITM_DET;

        /// <summary>
        /// Gets or sets the row ordering num 
        /// </summary>
        public int num
        {
            // num is stored without any order or uniqueness check.
            get { return this.NUM; }
            set { this.NUM = value; }
        }

        /// <summary>
        /// Gets or sets the Amount
        /// </summary>
        public GSTR1B2CLAAMTDTLDTO itm_det
        {
            // itm_det is null until assigned.
            get { return this.ITM_DET; }
            set { this.ITM_DET = value; }
        }
    }

    /// <summary>
    /// GST Amount Details
    /// </summary>
    public class GSTR1B2CLAAMTDTLDTO
    {
        /// <summary>
        /// Taxable value
        /// </summary>
        private decimal taxablevalue;

        /// <summary>
        /// Integrated Amount
        /// </summary>
        private decimal iamount;

        /// <summary>
        /// Integrated Rate
        /// </summary>
        private decimal irate;

        /// <summary>
        /// total Cess Amount
        /// </summary>
        private decimal csamount;

        /// <summary>
        /// Gets or sets the transvalue.
        /// </summary>
        /// <value>
        /// The transvalue.
        /// </value>
        public decimal txval
        {
            // txval is backed by taxablevalue, with the same four-field shape as
            // GSTR1B2BCLAMTDTLDTO.
            get { return this.taxablevalue; }
            set { this.taxablevalue = value; }
        }

        /// <summary>
        /// Gets or sets the iamount.
        /// </summary>
        /// <value>
        /// The iamount.
        /// </value>
        public decimal iamt
        {
            // iamt defaults to 0.
            get { return this.iamount; }
            set { this.iamount = value; }
        }

        /// <summary>
        /// Gets or sets the irate.
        /// </summary>
        /// <value>
        /// The irate.
        /// </value>
        public decimal rt
        {
            // rt is stored as given.
            get { return this.irate; }
            set { this.irate = value; }
        }

        /// <summary>
        /// Gets or sets the csamount.
        /// </summary>
        /// <value>
        /// The csamount.
        /// </value>
        public decimal csamt
        {
            // csamt is a plain stored value.
            get { return this.csamount; }
            set { this.csamount = value; }
        }
    }
}
