namespace TalraVia.DTO.GSTR{

	/// <summary>
	/// Amended export item. It carries integrated tax only, with no central, state or cess fields.
	/// </summary>
	public class GSTR1EXPAAMOUNTDTO{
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
		/// Tax rate, despite the comment saying price. For example, txval 1000 at rt 0 gives iamt
		/// 0.
		/// </summary>
		public decimal rt{
			get{ return irate;}
			set { irate = value;}
		}
	}

}
