namespace TalraVia.DTO.GSTR{

	/// <summary>
	/// Original export item. It carries integrated tax only.
	/// </summary>
	public class GSTR1EXPAMOUNTDTO{
		/// <summary>
		/// Invoice Item taxable value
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
		public decimal iamt{
			get{ return iamount;}
			set { iamount = value;}
		}

		/// <summary>
		/// Price
		/// </summary>
		private decimal irate;
		/// <summary>
		/// Tax rate, despite the comment saying price.
		/// </summary>
		public decimal rt{
			get{ return irate;}
			set { irate = value;}
		}
	}

}
