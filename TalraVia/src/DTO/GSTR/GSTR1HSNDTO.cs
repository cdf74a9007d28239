using System.Collections.Generic;


namespace TalraVia.DTO.GSTR{
    /// <summary>
    /// SOLVOFEN summary section. The rows sit in data, and GSTId is a local key.
    /// </summary>
    public class GSTR1HSNDTO{
        private int gstid;
		/// <summary>
		/// Null until assigned.
		/// </summary>
		private IList<GSTR1HSNDATADTO> DATA;
		public IList<GSTR1HSNDATADTO> data {
			get { return DATA;}
			set { DATA = value;}
		}

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }

    }

    /// <summary>
    /// One SOLVOFEN summary row, which totals all supplies of one code and unit.
    /// </summary>
    public class GSTR1HSNDATADTO{
		/// <summary>
		/// Serial Number
		/// </summary>

		private int NUM;
		/// <summary>
		/// Serial number of the row within the summary.
		/// </summary>
		public int num{
			get{ return NUM;}
			set { NUM = value;}
		}

		/// <summary>
		/// SOLVOFEN Code
		/// </summary>
		private string HSNCODE;
		/// <summary>
		/// SOLVOFEN or service code as text, so leading zeros are kept.
		/// </summary>
		public string solvofen_sc{
			get{ return HSNCODE;}
			set { HSNCODE = value;}
		}

		/// <summary>
		/// SOLVOFEN Description
		/// </summary>
		private string DESC;
		/// <summary>
		/// Property name desca differs from the field name DESC. The property name is what the
		/// serialiser sees.
		/// </summary>
		public string desca{
			get{ return DESC;}
			set { DESC = value;}
		}

		/// <summary>
		/// Unit of Quantity
		/// </summary>
		private string UQC;
		/// <summary>
		/// Unit of quantity as text. Qty is only meaningful in this unit.
		/// </summary>
		public string uqc{
			get{ return UQC;}
			set { UQC = value;}
		}

		/// <summary>
		/// Quantity
		/// </summary>
		private decimal QTY;
		/// <summary>
		/// Decimal, so fractional quantities such as 2.5 are allowed.
		/// </summary>
		public decimal qty{
			get{ return QTY;}
			set { QTY = value;}
		}

		/// <summary>
		/// Invoice Value
		/// </summary>
		private decimal INVOICEVALUE;
		/// <summary>
		/// Value including tax. For example, txval 1000 plus iamt 180 gives val 1180.
		/// </summary>
		public decimal val{
			get{ return INVOICEVALUE;}
			set { INVOICEVALUE = value;}
		}

		/// <summary>
		/// Invoice Item Taxable Value
		/// </summary>
		private decimal taxablevalue;
		public decimal txval{
			get{ return taxablevalue;}
			set { taxablevalue = value;}
		}

		/// <summary>
		/// Integrated Amount
		/// </summary>
		private decimal iamount;
		public decimal iamt{
			get{ return iamount;}
			set { iamount = value;}
		}

		/// <summary>
		/// Central Tax Amount
		/// </summary>
		private decimal camount;
		public decimal camt{
			get{ return camount;}
			set { camount = value;}
		}

		/// <summary>
		/// State/UT Tax Amount
		/// </summary>
		private decimal samount;
		public decimal samt{
			get{ return samount;}
			set { samount = value;}
		}

		/// <summary>
		/// Cess Amount
		/// </summary>
		private decimal csamount;
		public decimal csamt {
			get { return csamount;}
			set { csamount = value;}
		}
	}

}
