/*
 * Describes one operation within a routing step: its serial number, the process operation, a
 * breakdown of lead times, a lead-time unit code, rate fields with currency and per-unit
 * references, and a conversion factor. RoutingVersionDetailReport holds a list of these. Each
 * value is a plain virtual get/set, and none is computed from another.
 */
namespace TalraVia.Poco.Reporting 
{ 
	using Evrenia.AdminDAL.Poco.Reporting;
	using Evrenia.FrameworkDAL.Poco.Reporting;

	public class RoutingOperationReport 
	{
		private int id;
		private short slno;
		private ProcessOperationReport operation;
		/// <summary>
		/// The lead-time fields are stored separately. ManufacturingLeadTime is not derived from
		/// the pre-processing, processing or post-processing times, nor from the fixed and variable
		/// parts, so a caller that changes one must update any total itself.
		/// </summary>
		private double preprocessingleadtime;
		private double fixedleadtime;
		private double leadtimelotsize;
		private double variableleadtime;
		private double processingleadtime;
		private double postprocessingleadtime;
		private double manufacturingleadtime;
		/// <summary>
		/// LeadTimeUOM and RateType are byte codes; this class does not interpret them.
		/// </summary>
		private byte leadtimeuom;
		private byte ratetype;
		/// <summary>
		/// StandaredRate and Rate are separate values; changing one leaves the other as it was.
		/// </summary>
		private double standaredrate;
		private double rate;
		private CurrencyReport currency;
		private UOMReport rateperuom;
		/// <summary>
		/// Conversion and VariableQuantity are plain doubles; no arithmetic in this class uses
		/// them.
		/// </summary>
		private double conversion;
		private double variablequantity;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual short SlNo 
		{
			get { return this.slno; }
			set { this.slno = value; }
		}

		public virtual ProcessOperationReport Operation 
		{
			get { return this.operation; }
			set { this.operation = value; }
		}

		public virtual double PreprocessingLeadTime 
		{
			get { return this.preprocessingleadtime; }
			set { this.preprocessingleadtime = value; }
		}

		public virtual double FixedLeadTime 
		{
			get { return this.fixedleadtime; }
			set { this.fixedleadtime = value; }
		}

		public virtual double LeadTimeLotSize 
		{
			get { return this.leadtimelotsize; }
			set { this.leadtimelotsize = value; }
		}

		public virtual double VariableLeadTime 
		{
			get { return this.variableleadtime; }
			set { this.variableleadtime = value; }
		}

		public virtual double ProcessingLeadTime 
		{
			get { return this.processingleadtime; }
			set { this.processingleadtime = value; }
		}

		public virtual double PostProcessingLeadTime 
		{
			get { return this.postprocessingleadtime; }
			set { this.postprocessingleadtime = value; }
		}

		public virtual double ManufacturingLeadTime 
		{
			get { return this.manufacturingleadtime; }
			set { this.manufacturingleadtime = value; }
		}

		public virtual byte LeadTimeUOM 
		{
			get { return this.leadtimeuom; }
			set { this.leadtimeuom = value; }
		}

		public virtual byte RateType 
		{
			get { return this.ratetype; }
			set { this.ratetype = value; }
		}

		/// <summary>
		/// StandaredRate is spelled this way in both the property and the field; name-based mapping
		/// must keep that spelling.
		/// </summary>
		public virtual double StandaredRate 
		{
			get { return this.standaredrate; }
			set { this.standaredrate = value; }
		}

		public virtual double Rate 
		{
			get { return this.rate; }
			set { this.rate = value; }
		}

		public virtual CurrencyReport Currency 
		{
			get { return this.currency; }
			set { this.currency = value; }
		}

		public virtual UOMReport RatePerUOM 
		{
			get { return this.rateperuom; }
			set { this.rateperuom = value; }
		}

		public virtual double Conversion 
		{
			get { return this.conversion; }
			set { this.conversion = value; }
		}

		public virtual double VariableQuantity 
		{
			get { return this.variablequantity; }
			set { this.variablequantity = value; }
		}
	}
}
