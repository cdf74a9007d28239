/*
 * Flat row for small business-to-consumer supplies. Unlike the invoice-based types, it has no
 * invoice number or item list. It carries a place of supply, a rate, and the taxable value with
 * its tax amounts, plus supply type, type and e-commerce GSTIN as text.
 */
using System;

namespace TalraVia.DTO.GSTR
{

    public class GSTR1B2CSDTO
    {

        /// <summary>
        /// Place Of Supply
        /// </summary>
        private string POS;
        public string pos
        {
            get { return POS; }
            set { POS = value; }
        }

        /// <summary>
        /// Invoice Item Taxable Value
        /// </summary>
        private decimal taxablevalue;
        /// <summary>
        /// Every decimal amount here starts at 0, so an amount that was never set reads the same as
        /// a real zero.
        /// </summary>
        public decimal txval
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }

        /// <summary>
        /// Integrated amount
        /// </summary>
        private decimal iamount;
        public decimal iamt
        {
            get { return iamount; }
            set { iamount = value; }
        }

        /// <summary>
        /// Price
        /// </summary>
        private decimal irate;
        public decimal rt
        {
            get { return irate; }
            set { irate = value; }
        }

        /// <summary>
        /// Cess /Value
        /// </summary>
        private decimal csamount;
        public decimal csamt
        {
            get { return csamount; }
            set { csamount = value; }
        }

        /// <summary>
        /// Central tax amount
        /// </summary>
        private decimal camount;
        public decimal camt
        {
            get { return camount; }
            set { camount = value; }
        }

        /// <summary>
        /// Supply Type
        /// </summary>
        private string SPLY_TY;
        public string sply_ty
        {
            get { return SPLY_TY; }
            set { SPLY_TY = value; }
        }

        /// <summary>
        /// Ecommerce GSTIN
        /// </summary>
        private string ETIN;
        public string etin
        {
            get { return ETIN; }
            set { ETIN = value; }
        }

        /// <summary>
        /// Type
        /// </summary>
        private string TYP;
        /// <summary>
        /// Free text; nothing here limits it to a fixed set of values.
        /// </summary>
        public string typ
        {
            get { return TYP; }
            set { TYP = value; }
        }

        private int gstid;

        /// <summary>
        /// Numeric key with no tie to the other fields, and it stays 0 until assigned.
        /// </summary>
        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }


        private decimal INVOICEVALUE;


        private decimal samount;

        /// <summary>
        /// State/UT tax amount, declared apart from camt and iamt but stored the same way.
        /// </summary>
        public decimal samt
        {
            get { return samount; }
            set { samount = value; }
        }


    }
}
