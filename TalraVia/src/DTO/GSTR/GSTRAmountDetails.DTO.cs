namespace TalraVia.DTO.GSTR{
	/// <summary>
	/// Shared item amounts: taxable value, rate and the four tax heads.
	/// </summary>
	public class GSTRAmountDetailsDTO{
		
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
		/// Price/Tax Rate
		/// </summary>
		private decimal irate;
		/// <summary>
		/// Rate the amounts were computed at. For example, txval 100 at rt 28 gives iamt 28, or
		/// camt 14 plus samt 14.
		/// </summary>
		public decimal rt{
			get{ return irate;}
			set { irate = value;}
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
		/// <summary>
		/// Cess is added on top of the rate's tax and is not derived from rt.
		/// </summary>
		public decimal csamt{
			get{ return csamount;}
			set { csamount = value;}
		}
	}
}
