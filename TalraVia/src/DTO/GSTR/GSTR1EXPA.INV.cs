using System.Collections.Generic;

namespace TalraVia.DTO.GSTR{
	/// <summary>
	/// One amended export invoice. It carries the original number and date so the earlier filing
	/// can be matched.
	/// </summary>
	public class GSTR1EXPAINVOICEDTO{

		/// <summary>
		/// Original Invoice Number
		/// </summary>
		private string ORIGINALINVOICENUMBER;
		/// <summary>
		/// Must match the invoice number filed earlier.
		/// </summary>
		public string oinum{
			get{ return ORIGINALINVOICENUMBER;}
			set { ORIGINALINVOICENUMBER = value;}
		}

		/// <summary>
		/// Original Date (dd-mm-yyyy)
		/// </summary>
		private string ORIGINALINVOICEDATE;
		public string oidt{
			get{ return ORIGINALINVOICEDATE;}
			set { ORIGINALINVOICEDATE = value;}
		}

		/// <summary>
		/// Invoice Number
		/// </summary>
		private string INVOICENUMBER;
		public string inum{
			get{ return INVOICENUMBER;}
			set { INVOICENUMBER = value;}
		}

		/// <summary>
		/// Invoice date(dd-mm-yyyy)
		/// </summary>
		private string INVOICEDATE;
		public string idt{
			get{ return INVOICEDATE;}
			set { INVOICEDATE = value;}
		}

		/// <summary>
		/// Shipping Bill Number
		/// </summary>
		private string SHIPPINGNUMBER;
		/// <summary>
		/// Shipping bill number as text. It may be empty when no bill exists yet.
		/// </summary>
		public string sbnum{
			get{ return SHIPPINGNUMBER;}
			set { SHIPPINGNUMBER = value;}
		}

		/// <summary>
		/// Shipping Bill Date (dd-mm-yyyy)
		/// </summary>
		private string SHIPPINGDATE;
		public string sbdt{
			get{ return SHIPPINGDATE;}
			set { SHIPPINGDATE = value;}
		}

		/// <summary>
		/// Invoice value
		/// </summary>
		private decimal INVOICEVALUE;
		public decimal val{
			get{ return INVOICEVALUE;}
			set { INVOICEVALUE = value;}
		}

		/// <summary>
		/// Null until assigned.
		/// </summary>
		private IList<GSTR1EXPAAMOUNTDTO> ITMS;
		public IList<GSTR1EXPAAMOUNTDTO> itms {
			get { return ITMS;}
			set { ITMS = value;}
		}
	}
	
	/// <summary>
	/// One original export invoice.
	/// </summary>
	public class GSTR1EXPINVOICEDTO{

		/// <summary>
		/// Invoice Number
		/// </summary>
		private string INVOICENUMBER;
		public string inum{
			get{ return INVOICENUMBER;}
			set { INVOICENUMBER = value;}
		}

		/// <summary>
		/// Invoice date(dd-mm-yyyy)
		/// </summary>
		private string INVOICEDATE;
		public string idt{
			get{ return INVOICEDATE;}
			set { INVOICEDATE = value;}
		}

		/// <summary>
		/// Shipping Bill Number
		/// </summary>
		private string SHIPPINGNUMBER;
		public string sbnum{
			get{ return SHIPPINGNUMBER;}
			set { SHIPPINGNUMBER = value;}
		}

		/// <summary>
		/// Shipping Bill Date (dd-mm-yyyy)
		/// </summary>
		private string SHIPPINGDATE;
		public string sbdt{
			get{ return SHIPPINGDATE;}
			set { SHIPPINGDATE = value;}
		}

		/// <summary>
		/// Invoice value
		/// </summary>
		private decimal INVOICEVALUE;
		public decimal val{
			get{ return INVOICEVALUE;}
			set { INVOICEVALUE = value;}
		}

		/// <summary>
		/// Null until assigned.
		/// </summary>
		private IList<GSTR1EXPAMOUNTDTO> ITMS;
		public IList<GSTR1EXPAMOUNTDTO> itms {
			get { return ITMS;}
			set { ITMS = value;}
		}
	}

}
