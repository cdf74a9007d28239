/*
 * Flat row of duty and tax figures for one document line, keyed by DocumentId and
 * DocumentDetailId. Apart from those two int keys, it holds 43 doubles with plain virtual
 * accessors, and no property computes another. The figures come in parallel sets: an Input value
 * and a matching Amount value for each duty or tax head, two CalculatedOn bases, a block of
 * GST-style inputs and amounts, and a single TAXABLEVALUE. Because nothing links the fields,
 * whoever fills the row must set every related figure itself.
 */
namespace TalraVia.Poco.Reporting
{
	public class DutyTaxView 
	{
		private int documentid;
		private int documentdetailid;
		/// <summary>
		/// Twelve Input fields, from PreDuty through Others, each have an Amount counterpart
		/// further down with the same prefix; a new head needs both fields and both properties to
		/// stay parallel.
		/// </summary>
		private double predutyinput;
		private double dutybedinput;
		private double dutyaedinput;
		private double dutysedinput;
		private double dutycessinput;
		private double dutyhedinput;
		private double dutysertaxinput;
		private double pretaxinput;
		private double taxstinput;
		private double taxscinput;
		private double taxascinput;
		private double othersinput;
		/// <summary>
		/// Amounts are doubles, so sums are subject to binary rounding, for example 0.1 + 0.2 gives
		/// 0.30000000000000004; any rounding for display is left to the caller.
		/// </summary>
		private double predutyamount;
		/// <summary>
		/// DutyCalculatedOn is stored independently; setting it does not change DutyBEDAmount or
		/// any other duty amount, and setting an amount does not change it.
		/// </summary>
		private double dutycalculatedon;
		private double dutybedamount;
		private double dutyaedamount;
		private double dutysedamount;
		private double dutycessamount;
		private double dutyhedamount;
		private double dutysertaxamount;
		private double pretaxamount;
		/// <summary>
		/// TaxCalculatedOn is likewise a plain stored base and is not derived from PreTaxAmount or
		/// any other field.
		/// </summary>
		private double taxcalculatedon;
		private double taxstamount;
		private double taxscamount;
		private double taxascamount;
		private double othersamount;
		/// <summary>
		/// Sixteen GST fields follow in four groups of four: plain inputs, IN inputs, plain amounts
		/// and IN amounts. The CGST, SGST, IGST and CESSGST order is kept the same in each group.
		/// </summary>
		private double cgstinput;
		private double sgstinput;
		private double igstinput;
		private double cessgstinput;
		private double cgstininput;
		private double sgstininput;
		private double igstininput;
		private double cessgstininput;
		private double cgstamount;
		private double sgstamount;
		private double igstamount;
		private double cessgstamount;
		private double cgstinamount;
		private double sgstinamount;
		private double igstinamount;
		private double cessgstinamount;
		/// <summary>
		/// TAXABLEVALUE is not computed from the amounts above; it holds whatever was last
		/// assigned.
		/// </summary>
		private double taxablevalue;

		public virtual int DocumentId 
		{
			get { return this.documentid; }
			set { this.documentid = value; }
		}

		public virtual int DocumentDetailId 
		{
			get { return this.documentdetailid; }
			set { this.documentdetailid = value; }
		}

		public virtual double PreDutyInput 
		{
			get { return this.predutyinput; }
			set { this.predutyinput = value; }
		}

		public virtual double DutyBEDInput 
		{
			get { return this.dutybedinput; }
			set { this.dutybedinput = value; }
		}

		public virtual double DutyAEDInput 
		{
			get { return this.dutyaedinput; }
			set { this.dutyaedinput = value; }
		}

		public virtual double DutySEDInput 
		{
			get { return this.dutysedinput; }
			set { this.dutysedinput = value; }
		}

		public virtual double DutyCESSInput 
		{
			get { return this.dutycessinput; }
			set { this.dutycessinput = value; }
		}

		public virtual double DutyHEDInput 
		{
			get { return this.dutyhedinput; }
			set { this.dutyhedinput = value; }
		}

		public virtual double DutySERTaxInput 
		{
			get { return this.dutysertaxinput; }
			set { this.dutysertaxinput = value; }
		}

		public virtual double PreTaxInput 
		{
			get { return this.pretaxinput; }
			set { this.pretaxinput = value; }
		}

		public virtual double TaxSTInput 
		{
			get { return this.taxstinput; }
			set { this.taxstinput = value; }
		}

		public virtual double TaxSCInput 
		{
			get { return this.taxscinput; }
			set { this.taxscinput = value; }
		}

		public virtual double TaxASCInput 
		{
			get { return this.taxascinput; }
			set { this.taxascinput = value; }
		}

		public virtual double OthersInput 
		{
			get { return this.othersinput; }
			set { this.othersinput = value; }
		}

		public virtual double PreDutyAmount 
		{
			get { return this.predutyamount; }
			set { this.predutyamount = value; }
		}

		public virtual double DutyCalculatedOn 
		{
			get { return this.dutycalculatedon; }
			set { this.dutycalculatedon = value; }
		}

		public virtual double DutyBEDAmount 
		{
			get { return this.dutybedamount; }
			set { this.dutybedamount = value; }
		}

		public virtual double DutyAEDAmount 
		{
			get { return this.dutyaedamount; }
			set { this.dutyaedamount = value; }
		}

		public virtual double DutySEDAmount 
		{
			get { return this.dutysedamount; }
			set { this.dutysedamount = value; }
		}

		public virtual double DutyCESSAmount 
		{
			get { return this.dutycessamount; }
			set { this.dutycessamount = value; }
		}

		public virtual double DutyHEDAmount 
		{
			get { return this.dutyhedamount; }
			set { this.dutyhedamount = value; }
		}

		public virtual double DutySERTaxAmount 
		{
			get { return this.dutysertaxamount; }
			set { this.dutysertaxamount = value; }
		}

		public virtual double PreTaxAmount 
		{
			get { return this.pretaxamount; }
			set { this.pretaxamount = value; }
		}

		public virtual double TaxCalculatedOn 
		{
			get { return this.taxcalculatedon; }
			set { this.taxcalculatedon = value; }
		}

		public virtual double TaxSTAmount 
		{
			get { return this.taxstamount; }
			set { this.taxstamount = value; }
		}

		public virtual double TaxSCAmount 
		{
			get { return this.taxscamount; }
			set { this.taxscamount = value; }
		}

		public virtual double TaxASCAmount 
		{
			get { return this.taxascamount; }
			set { this.taxascamount = value; }
		}

		public virtual double OthersAmount 
		{
			get { return this.othersamount; }
			set { this.othersamount = value; }
		}

		/// <summary>
		/// From here on, property names are all upper case, unlike the mixed-case names above. C#
		/// is case-sensitive, so any code binding these members by name must use the exact
		/// spelling, for example CGSTINPUT and not CgstInput.
		/// </summary>
		public virtual double CGSTINPUT 
		{
			get { return this.cgstinput; }
			set { this.cgstinput = value; }
		}

		public virtual double SGSTINPUT 
		{
			get { return this.sgstinput; }
			set { this.sgstinput = value; }
		}

		public virtual double IGSTINPUT 
		{
			get { return this.igstinput; }
			set { this.igstinput = value; }
		}

		public virtual double CESSGSTINPUT 
		{
			get { return this.cessgstinput; }
			set { this.cessgstinput = value; }
		}

		public virtual double CGSTININPUT 
		{
			get { return this.cgstininput; }
			set { this.cgstininput = value; }
		}

		public virtual double SGSTININPUT 
		{
			get { return this.sgstininput; }
			set { this.sgstininput = value; }
		}

		public virtual double IGSTININPUT 
		{
			get { return this.igstininput; }
			set { this.igstininput = value; }
		}

		public virtual double CESSGSTININPUT 
		{
			get { return this.cessgstininput; }
			set { this.cessgstininput = value; }
		}

		public virtual double CGSTAMOUNT 
		{
			get { return this.cgstamount; }
			set { this.cgstamount = value; }
		}

		public virtual double SGSTAMOUNT 
		{
			get { return this.sgstamount; }
			set { this.sgstamount = value; }
		}

		public virtual double IGSTAMOUNT 
		{
			get { return this.igstamount; }
			set { this.igstamount = value; }
		}

		public virtual double CESSGSTAMOUNT 
		{
			get { return this.cessgstamount; }
			set { this.cessgstamount = value; }
		}

		public virtual double CGSTINAMOUNT 
		{
			get { return this.cgstinamount; }
			set { this.cgstinamount = value; }
		}

		public virtual double SGSTINAMOUNT 
		{
			get { return this.sgstinamount; }
			set { this.sgstinamount = value; }
		}

		public virtual double IGSTINAMOUNT 
		{
			get { return this.igstinamount; }
			set { this.igstinamount = value; }
		}

		public virtual double CESSGSTINAMOUNT 
		{
			get { return this.cessgstinamount; }
			set { this.cessgstinamount = value; }
		}

		/// <summary>
		/// The last property; its default of 0.0 cannot be told apart from an explicitly set zero.
		/// </summary>
		public virtual double TAXABLEVALUE 
		{
			get { return this.taxablevalue; }
			set { this.taxablevalue = value; }
		}
	}
}
