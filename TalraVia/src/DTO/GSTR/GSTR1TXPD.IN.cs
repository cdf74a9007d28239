/*
 * Holds tax-paid rows keyed by place of supply and supply type. GSTR1TXPDDTO is only a wrapper:
 * its single list of GSTR1TXPDDATADTO rows is exposed as inter, stays null until set, and sits
 * next to a numeric GSTId. Each row is flat, with the text keys pos and sply_ty and six decimal
 * values. Nothing here sums or checks them.
 */
using System.Collections.Generic;


namespace TalraVia.DTO.GSTR
{
    public class GSTR1TXPDDTO
    {
        private int gstid;
        private IList<GSTR1TXPDDATADTO> DATA;
        /// <summary>
        /// The only accessor for the row list; callers must use the name inter, because the field
        /// DATA has no property of its own name.
        /// </summary>
        public IList<GSTR1TXPDDATADTO> inter
        {
            get { return DATA; }
            set { DATA = value; }
        }

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }

    }

    public class GSTR1TXPDDATADTO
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
        /// Nature of supply like Inter State, Intra State..etc
        /// </summary>
        private string SPLY_TY;
        public string sply_ty
        {
            get { return SPLY_TY; }
            set { SPLY_TY = value; }
        }

        /// <summary>
        /// Total Taxable Value
        /// </summary>
        private decimal taxablevalue;
        /// <summary>
        /// Reads and writes the field taxablevalue, so the value its comment calls total taxable
        /// value is reached under the name ad_amt.
        /// </summary>
        public decimal ad_amt
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }

        /// <summary>
        /// Integrated Amount
        /// </summary>
        private decimal iamount;
        public decimal iamt
        {
            get { return iamount; }
            set { iamount = value; }
        }

        /// <summary>
        /// Tax Rate
        /// </summary>
        private decimal irate;
        /// <summary>
        /// Stored as a plain decimal with no range check.
        /// </summary>
        public decimal rt
        {
            get { return irate; }
            set { irate = value; }
        }

        /// <summary>
        /// Central Tax Amount
        /// </summary>
        private decimal camount;
        public decimal camt
        {
            get { return camount; }
            set { camount = value; }
        }

        /// <summary>
        /// State/UT Tax Amount
        /// </summary>
        private decimal samount;
        public decimal samt
        {
            get { return samount; }
            set { samount = value; }
        }

        /// <summary>
        /// Cess Amount
        /// </summary>
        private decimal csamount;
        public decimal csamt
        {
            get { return csamount; }
            set { csamount = value; }
        }
    }
}
