using System;

namespace TalraVia.DTO.GSTR{

	/// <summary>
	/// One amended small business-to-consumer summary row. It has the same shape as GSTR1B2CSDTO,
	/// so changes to one usually belong in the other.
	/// </summary>
	public class GSTR1B2CSADTO{

		/// <summary>
		/// Place Of Supply
		/// </summary>
		private string POS;
		public string pos{
			get{ return POS;}
			set { POS = value;}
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
		/// Integrated amount
		/// </summary>
		private decimal iamount;
		/// <summary>
		/// Integrated tax applies to inter-state supplies. Central and state tax (camt, samt) apply
		/// to intra-state ones, so a row normally fills one side and leaves the other at zero.
		/// </summary>
		public decimal iamt{
			get{ return iamount;}
			set { iamount = value;}
		}

		/// <summary>
		/// Price
		/// </summary>
		private decimal irate;
		/// <summary>
		/// The comment says price, but the property is rt, the tax rate the amounts were computed
		/// at. For example, txval 1000 at rt 18 gives iamt 180 inter-state, or camt 90 plus samt 90
		/// intra-state.
		/// </summary>
		public decimal rt{
			get{ return irate;}
			set { irate = value;}
		}

		/// <summary>
		/// Cess /Value
		/// </summary>
		private decimal csamount;
		public decimal csamt{
			get{ return csamount;}
			set { csamount = value;}
		}

		/// <summary>
		/// Central tax amount
		/// </summary>
		private decimal camount;
		public decimal camt{
			get{ return camount;}
			set { camount = value;}
		}

		/// <summary>
		/// Supply Type
		/// </summary>
		private string SPLY_TY;
		/// <summary>
		/// Supply type as text. No value is checked here.
		/// </summary>
		public string sply_ty{
			get{ return SPLY_TY;}
			set { SPLY_TY = value;}
		}

		/// <summary>
		/// Ecommerce GSTIN
		/// </summary>
		private string ETIN;
		public string etin{
			get{ return ETIN;}
			set { ETIN = value;}
		}

		/// <summary>
		/// Type
		/// </summary>
		private string TYP;
		/// <summary>
		/// Type code as text. No value is checked here.
		/// </summary>
		public string typ{
			get{ return TYP;}
			set { TYP = value;}
		}

		/// <summary>
		/// Local database key. It is not a return field.
		/// </summary>
		private int gstid;

		public int GSTId
		{
			get { return gstid; }
			set { gstid = value; }
		}

        		/// <summary>
        		/// State/UT tax is declared last, apart from central tax, but it still pairs with
        		/// camt for intra-state rows.
        		/// </summary>
        		private decimal samount;

		public decimal samt
		{
			get { return samount; }
			set { samount = value; }
		}


	}

}
