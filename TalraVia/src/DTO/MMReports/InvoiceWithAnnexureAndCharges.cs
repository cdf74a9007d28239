/*
 * Holds the data for printing an invoice with timesheet annexures: one class for a single charge
 * line and one for an invoice line carrying its header, party, address, total and annexure data.
 * Report code fills the properties. The only logic is in the CurrencyCode and OUCurrencyCode
 * setters, which turn TotalNetValue and TotalNetValueFC into amount-in-words strings through a
 * helper that each invoice line object creates for itself. Because those strings are built when a
 * currency code is assigned, callers must set the totals before the currency codes. Every other
 * member stores and returns its value without checks or conversion.
 */
using System;
using System.Collections.Generic;

using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;



namespace TalraVia.DTO.MMReports

{
/// <summary>
/// One charge line on an invoice. A parent InvoiceWithTimeSheetAnnexurePrintingDTO holds a list of
/// these in AnnexureCharges. DocumentId and DocumentDetailId tie the line back to its invoice and
/// invoice line.
/// </summary>
public class InvoiceWithTimeSheetAnnexurePrintingChargesDTO
	{
	/// <summary>
	/// Together with documentdetailid this links the charge to its invoice and invoice line, but
	/// nothing here compares it with the parent's DocumentId, so a charge can be added to another
	/// invoice's AnnexureCharges list without any error.
	/// </summary>
	private int 				documentid;
	/// <summary>
	/// All amounts are decimal, so sums taken over charge lines keep exact cents, with no binary
	/// rounding.
	/// </summary>
	private Decimal	 	inputvalue;
	/// <summary>
	/// Stored exactly as assigned. No setter in this class rounds, clamps or validates, so zero or
	/// negative amounts pass through unchanged to whatever sums or prints them.
	/// </summary>
	private Decimal 		calculatedvalue;
	/// <summary>
	/// FCCalculatedValue sits beside CalculatedValue and is set on its own. Nothing here converts
	/// one into the other, so the caller must fill both.
	/// </summary>
	private Decimal		 	fccalculatedvalue;
	/// <summary>
	/// Decimal base amount kept next to InputValue and CalculatedValue. This class only stores the
	/// three values and never derives one from another.
	/// </summary>
	private Decimal		 	calculatedon;
	/// <summary>
	/// Int sequence value kept as given. Nothing enforces uniqueness among the charges in one list,
	/// so duplicates are possible, and any sorting by this number is left to the reader of the
	/// list.
	/// </summary>
	private int 				chargedetailslno;
	/// <summary>
	/// The formula id, code, name and printing name are four independent fields. Setting FormulaId
	/// does not look up or fill the other three, so the caller supplies each one.
	/// </summary>
	private int					formulaid;
	private string				formulacode;
     private string 				formulaname;
	 /// <summary>
	 /// Kept apart from formulaname. A report that prints FormulaPrintingName gets null when only
	 /// FormulaName was filled.
	 /// </summary>
	 private string formulaprintingname;
	/// <summary>
	/// Free text. This class does not restrict it to a fixed set of values and does not use it to
	/// change the sign of any amount.
	/// </summary>
	private string				chargenature;
	/// <summary>
	/// Defaults to 0 like every int field here, so 0 cannot tell an unset detail link from one that
	/// was explicitly set to 0.
	/// </summary>
	private int					documentdetailid;
	 /// <summary>
	 /// Int codes kept as given. This class attaches no meaning to any value, and 0 is also the
	 /// unset default.
	 /// </summary>
	 private int inputtype;
	/// <summary>
	/// Second int code beside inputtype, equally unchecked and with 0 as its default.
	/// </summary>
	private int inputvaluetype;

	 public int InputType
        {
            get { return inputtype; }
            set { this.inputtype = value; }
        }

	 public int InputValueType
	        {
	            get { return inputvaluetype; }
	            set { this.inputvaluetype = value; }
	        }

	
	 /// <summary>
	 /// Plain accessor pair with no checks. The default 0 and an explicitly assigned 0 look the
	 /// same to a caller.
	 /// </summary>
	 public int DocumentId
        {
            get { return documentid; }
            set { this.documentid = value; }
        }
		/// <summary>
		/// Returns the stored decimal unchanged. If a caller adds InputValue across AnnexureCharges
		/// and the sum passes decimal.MaxValue, the OverflowException is thrown in the caller's
		/// arithmetic, not here.
		/// </summary>
		public Decimal InputValue
        {
            get { return inputvalue; }
            set { this.inputvalue = value; }
        }
		public Decimal CalculatedValue
        {
            get { return calculatedvalue; }
            set { this.calculatedvalue = value; }
        }
		/// <summary>
		/// Read and written on its own. Assigning CalculatedValue leaves this property at its
		/// previous value, which is 0 on a new object.
		/// </summary>
		public Decimal  FCCalculatedValue
        {
            get { return fccalculatedvalue; }
            set { this.fccalculatedvalue = value; }
        }
		public Decimal  CalculatedOn
        {
            get { return calculatedon; }
            set { this.calculatedon = value; }
        }
		/// <summary>
		/// No ordering is applied when charges are added to a list, so this value only matters if a
		/// reader sorts by it.
		/// </summary>
		public int  ChargeDetailSlNo
        {
            get { return chargedetailslno; }
            set { this.chargedetailslno = value; }
        }

		public int  FormulaId
        {
            get { return formulaid; }
            set { this.formulaid = value; }
        }
        public string FormulaCode
        {
            get { return formulacode; }
            set { formulacode = value; }
        }
      
        public string FormulaName
        {
            get { return formulaname; }
            set { formulaname = value; }
        }

		  public string FormulaPrintingName
        {
            get { return formulaprintingname; }
            set { formulaprintingname = value; }
        }


		/// <summary>
		/// Returns null until assigned, so code that compares it with a string should expect null.
		/// </summary>
		public string ChargeNature
        {
            get { return chargenature; }
            set { chargenature = value; }
        }

		/// <summary>
		/// Pairs with DocumentId. Both are needed to find the exact invoice line a charge belongs
		/// to.
		/// </summary>
		public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { this.documentdetailid = value; }
        }
		

	
      

	}

/// <summary>
/// One printed invoice line together with its header, party, address and totals. Header fields
/// repeat on every line object. The three IList members carry annexure charges, timesheet entries
/// and expense claims. The paging base class lets the report page over these lines.
/// </summary>
public class InvoiceWithTimeSheetAnnexurePrintingDTO : ReportPaginationDTO
{
	
		/// <summary>
		/// Nothing here checks that every line object in one report carries the same OUId.
		/// </summary>
		private int 			ouid;
		private int			documentid;
		private string 			documentnumber;
		/// <summary>
		/// DateTime fields default to DateTime.MinValue when never set. A report prints that as a
		/// real date unless it checks for it.
		/// </summary>
		private DateTime 	documentdate;
		private string 			referencenumber;
		/// <summary>
		/// Same DateTime.MinValue default as documentdate. An empty reference date cannot be told
		/// apart from a set one without comparing against that value.
		/// </summary>
		private DateTime 	referencedate;

		private string 			partyreferencenumber;
		private DateTime 	partyreferencedate;

		/// <summary>
		/// Item and SKU codes and names are separate strings. Setting a code does not fill the
		/// matching name.
		/// </summary>
		private string			itemcode;
        private string 			itemname;
        private string 			skucode;
        private string 			skuname;
        private string 			productdescription;
        private string 			uomcode;
        /// <summary>
        /// The OUCurrencyCode setter reads this backing field directly for its null check, while
        /// the words calls read the value through the CurrencyCode property.
        /// </summary>
        private string			currencycode;

		/// <summary>
		/// Three rates held side by side. Nothing multiplies a rate by TransactionActualQuantity,
		/// so ItemBasicValue is whatever the caller stored and not a computed product.
		/// </summary>
		private decimal 		rate;
		private decimal 		ratefc;
		private decimal 		rategc;
		
		private decimal		 	itembasicvalue;
		private decimal		 	itembasicvaluefc;

		/// <summary>
		/// Per-line net values. TotalNetValue is a separate field and is not summed from these, so
		/// the caller must compute the total itself.
		/// </summary>
		private decimal		 	itemnetvalue;
		private decimal		 	itemnetvaluefc;

		/// <summary>
		/// Stored as a decimal, so fractional quantities such as 2.5 are kept exactly.
		/// </summary>
		private decimal		 	transactionactualquantity;


		private string			partycode;
		private string			partyname;
		private string			partybranchcode;
        private string 			partybranchname;

		/// <summary>
		/// The party, OU, bill and ship blocks each have the same twelve string fields: five
		/// address lines, mobile, phone, four number fields and fax. All are null until assigned.
		/// </summary>
		private string 			partyaddressline1;
		private string 			partyaddressline2;
        private string 			partyaddressline3;
        private string 			partyaddressline4;
        private string 			partyaddressline5;
        private string 			partyaddressmobile;
        private string 			partyaddressphone;
	 	private string 			partyexciseregisternumber;
	 	private string 			partyexcisecodenumber;
	 	private string 			partyvatcstnumber;
	 	private string 			partyvattinnumber;
		private string 			partyfax;

		/// <summary>
		/// Mirrors the party block field for field but is stored separately. No setter copies
		/// values between blocks.
		/// </summary>
		private string 			ouaddressline1;
		private string 			ouaddressline2;
        private string 			ouaddressline3;
        private string 			ouaddressline4;
        private string 			ouaddressline5;
        private string 			ouaddressmobile;
        private string 			ouaddressphone;
	 	private string 			ouexciseregisternumber;
	 	private string 			ouexcisecodenumber;
	 	private string 			ouvatcstnumber;
	 	private string 			ouvattinnumber;
		private string 			oufax;

		/// <summary>
		/// Bill and ship blocks are independent. A ship address that equals the bill address must
		/// be assigned twice, because neither block falls back to the other.
		/// </summary>
		private string 			billaddressline1;
		private string 			billaddressline2;
        private string 			billaddressline3;
        private string 			billaddressline4;
        private string 			billaddressline5;
        private string 			billaddressmobile;
        private string 			billaddressphone;
	 	private string 			billexciseregisternumber;
	 	private string 			billexcisecodenumber;
	 	private string 			billvatcstnumber;
	 	private string 			billvattinnumber;
		private string 			billfax;

		private string 			shipaddressline1;
		private string 			shipaddressline2;
        private string 			shipaddressline3;
        private string 			shipaddressline4;
        private string 			shipaddressline5;
        private string 			shipaddressmobile;
        private string 			shipaddressphone;
	 	private string 			shipexciseregisternumber;
	 	private string 			shipexcisecodenumber;
	 	private string 			shipvatcstnumber;
	 	private string 			shipvattinnumber;
		private string 			shipfax;

		private string 			itemremarks;
		private int 			fromdocumentid;
		private int 			todocumentid;
		private string			oucode;
		private string			ouname;
		private string			oudisplayname;
		/// <summary>
		/// The id, code, name and display name of the transaction type are independent fields with
		/// no lookup between them.
		/// </summary>
		private int				biztransactiontypeid;
        private string			biztransactiontypecode;
        private string 			biztransactiontypename;
        private string 			biztransactiontypedisplayname;
        private int				biztransactionclassid;

		/// <summary>
		/// Not derived from the per-line ItemBasicValue fields. The caller sets it directly.
		/// </summary>
		private decimal		 	totalbasicvalue;
		private decimal		 	totalbasicvaluefc;

		/// <summary>
		/// Public fields, not properties. They are written only as a side effect of setting
		/// CurrencyCode or OUCurrencyCode, and they stay null until the CurrencyCode setter runs.
		/// </summary>
		public string	TotalNetValueInWords;
		/// <summary>
		/// Rebuilt only by the CurrencyCode setter. The OUCurrencyCode setter never touches it, so
		/// setting OUCurrencyCode alone leaves this string as it was.
		/// </summary>
		public string	TotalNetValueFCInWords;
        /// <summary>
        /// Every instance creates its own CommonFunctionFrameDAL. Building many lines therefore
        /// builds as many helpers, one for each object.
        /// </summary>
        ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
		/// <summary>
		/// The document date is also kept as a string. It is stored apart from DocumentDate and
		/// never derived from it, so the two can differ.
		/// </summary>
		private string 	docdate;
		/// <summary>
		/// Plain string with no link to ItemCode or SKUCode.
		/// </summary>
		private string 		partymaterialnumber;

		/// <summary>
		/// The allocation id, type and name fields are independent. Setting AllocationId fills
		/// nothing else.
		/// </summary>
		private int 		allocationid;
		private int 		allocationtypeid;
		private string 		allocationtypecode;
		private string 		allocationtypename;
		private string 		allocationname;
		private string 		allocationshortname;
		private string 		allocationdescription;

		/// <summary>
		/// The plus and minus totals, local and FC, are four independent decimals. TotalNetValue is
		/// not computed from them.
		/// </summary>
		private decimal	 	totalitemamountplus;
		private decimal		 totalitemamountminus;
		private decimal		 totalitemamountminusfc;
		private decimal		 totalitemamountplusfc;


	/// <summary>
	/// The lists stay null unless a caller assigns them. Report code that enumerates them must
	/// allow for null as well as for an empty list.
	/// </summary>
	private IList<InvoiceWithTimeSheetAnnexurePrintingChargesDTO> annexurecharges;
	/// <summary>
	/// Same null default as annexurecharges. Each of the three lists is assigned separately.
	/// </summary>
	private IList<InvoiceWithTimeSheetAnnexureSheetPrintingDTO> annexuresheet;
	/// <summary>
	/// Third annexure list. Like the other two it holds whatever reference the caller passes.
	/// </summary>
	private IList<InvoiceWithAnnexureClaimDetailDTO> annexureclaim;
	/// <summary>
	/// Not summed from TransactionActualQuantity on the lines. The caller sets it.
	/// </summary>
	private decimal					totalquantity;
	private decimal					totalnetvalue;
	private decimal					totalnetvaluefc;

	/// <summary>
	/// Currency wording values kept as plain strings. This class does not pass them to the words
	/// conversion, which receives only the amount and a currency code.
	/// </summary>
	private string 				currencydecimal;
	private string 				currencyfull;
	
	/// <summary>
	/// Unlike currencycode, its setter rebuilds only the local amount in words and never the FC
	/// one.
	/// </summary>
	private string 				oucurrencycode;
	private string 				oucurrencydecimal;
	private string 				oucurrencyfull;

	
	/// <summary>
	/// Plain accessor with no lookup of the allocation's other fields.
	/// </summary>
	public  int		AllocationId
		{
			get { return allocationid; }
			set { allocationid = value; }
		}
	public int			AllocationTypeId
		{
			get { return allocationtypeid; }
			set { allocationtypeid = value; }
		}
	public string 		AllocationTypeCode
		{
			get { return allocationtypecode; }
			set { allocationtypecode = value; }
		}
	public string 		AllocationTypeName
		{
			get { return allocationtypename; }
			set { allocationtypename = value; }
		}
	public string 		AllocationName
		{
			get { return allocationname; }
			set { allocationname = value; }
		}
	public string 		AllocationShortName
		{
			get { return allocationshortname; }
			set { allocationshortname = value; }
		}
	public string 		AllocationDescription
		{
			get { return allocationdescription; }
			set { allocationdescription = value; }
		}
	
	public string 	DocDate
		{
			get { return docdate; }
			set { this.docdate = value; }
		}



	 public int 	FromDocumentId
        {
            get { return fromdocumentid; }
            set { fromdocumentid = value; }
        }

	 public int 	ToDocumentId
        {
            get { return todocumentid; }
            set { todocumentid = value; }
        }
		public string 	OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
	   public string 	OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
      	public string 	OUDisplayName
        {
            get { return oudisplayname; }
            set { oudisplayname = value; }
        }
	

		  public decimal TotalItemAmountPlus
        {
            get { return totalitemamountplus; }
            set { totalitemamountplus = value; }
        }
	     public decimal TotalItemAmountMinusFC
        {
            get { return totalitemamountminusfc; }
            set { totalitemamountminusfc = value; }
        }
       
      	
        public decimal TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }
	
		 public decimal TotalItemAmountPlusFC
        {
            get { return totalitemamountplusfc; }
            set { totalitemamountplusfc = value; }
        }

	 /// <summary>
	 /// The setter stores the caller's list reference itself, so later Add or Remove calls on that
	 /// list show through this property, and assigning null clears it.
	 /// </summary>
	 public IList<InvoiceWithTimeSheetAnnexurePrintingChargesDTO> AnnexureCharges
        {
            get { return annexurecharges; }
            set { annexurecharges = value; }
        }


		/// <summary>
		/// Same reference behaviour as AnnexureCharges. The list is not copied or checked for null.
		/// </summary>
		public IList<InvoiceWithTimeSheetAnnexureSheetPrintingDTO> AnnexureSheet
        {
            get { return annexuresheet; }
            set { annexuresheet = value; }
        }

		/// <summary>
		/// Same reference behaviour as the other two annexure lists.
		/// </summary>
		public IList<InvoiceWithAnnexureClaimDetailDTO> AnnexureClaim  
        {
            get { return annexureclaim; }
            set { annexureclaim = value; }
        }


	public int		OUId		
        {
            get { return ouid; }
            set { ouid = value; }
        }
	 /// <summary>
	 /// Holds the invoice id that charge lines in AnnexureCharges carry as their own DocumentId.
	 /// The two are not kept in sync here.
	 /// </summary>
	 public int DocumentId
        {
            get { return documentid; }
            set { this.documentid = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { this.documentnumber = value; }
        }
		/// <summary>
		/// Independent of DocDate. Setting one does not update the other.
		/// </summary>
		public  DateTime DocumentDate
        {
            get { return documentdate; }
            set { this.documentdate = value; }
        }
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
		public  DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
		public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
		public  DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

		public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
	     public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
	 public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
	     public string  SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

	        /// <summary>
	        /// Free-text unit code with no check against a list of units.
	        /// </summary>
	        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
		        /// <summary>
		        /// The setter also rebuilds both amount-in-words strings from the totals held at
		        /// that moment. The order of assignment matters: set TotalNetValue and
		        /// TotalNetValueFC first, then CurrencyCode. If the totals change afterwards, the
		        /// words go stale. For example, if CurrencyCode is set while TotalNetValue is still
		        /// 0, the words describe 0 even after the total is later set to 1500.
		        /// </summary>
		        public string CurrencyCode
        {
            get { return currencycode; }
            // The field is assigned first because both ChangeToWords calls read CurrencyCode
            // through the getter. Assigning it afterwards would word the amounts in the previous
            // code. Both strings are rebuilt on every assignment, including null or the same code
            // again.
            set { currencycode = value;
			// Convert.ToString uses the current thread culture for the decimal. On a culture with
			// a comma separator the text passed on is "1500,50" rather than "1500.50".
			TotalNetValueInWords = Common.ChangeToWords(Convert.ToString(TotalNetValue), string.IsNullOrEmpty(OUCurrencyCode) ? CurrencyCode : OUCurrencyCode);
			// The local total is worded in OUCurrencyCode when that is set, and the foreign total
			// in CurrencyCode.
			TotalNetValueFCInWords = Common.ChangeToWords(Convert.ToString(TotalNetValueFC), CurrencyCode);
            }
        }
		public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }
		  /// <summary>
		  /// Not used by any other member. ItemBasicValue and ItemNetValue are not recomputed when
		  /// Rate changes.
		  /// </summary>
		  public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
		  
		   /// <summary>
		   /// Independent of Rate. No exchange rate is applied between them.
		   /// </summary>
		   public decimal RateFc
        {
            get { return ratefc; }
            set { ratefc = value; }
        }
		  
		 /// <summary>
		 /// RateGc is held next to Rate and RateFc as a separate value, set on its own with no
		 /// conversion.
		 /// </summary>
		 public decimal RateGc
        {
            get { return rategc; }
            set { rategc = value; }
        }
		  /// <summary>
		  /// Stored value only. Changing Rate or TransactionActualQuantity later does not update
		  /// it.
		  /// </summary>
		  public decimal ItemBasicValue
        {
            get { return itembasicvalue; }
            set { this.itembasicvalue = value; }
        }
		  public decimal ItemBasicValueFc
        {
            get { return itembasicvaluefc; }
            set { this.itembasicvaluefc = value; }
        }
		  /// <summary>
		  /// Changing this line value does not change TotalNetValue or the amount-in-words strings.
		  /// </summary>
		  public decimal ItemNetValue
        {
            get { return itemnetvalue; }
            set { itemnetvalue = value; }
        }
		  public decimal ItemNetValueFC
        {
            get { return itemnetvaluefc; }
            set { this.itemnetvaluefc = value; }
        }

		   /// <summary>
		   /// Changing the quantity does not touch any amount or TotalQuantity.
		   /// </summary>
		   public decimal TransactionActualQuantity
	        {
	            get { return transactionactualquantity; }
	            set { transactionactualquantity = value; }
	        }
	     /// <summary>
	     /// Party code, name and branch fields are independent strings with no lookup between them.
	     /// </summary>
	     public string PartyCode
        {
            get { return partycode; }
            set { this.partycode = value; }
        }
	     public string PartyName
        {
            get { return partyname; }
            set { this.partyname = value; }
        }
	     public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { this.partybranchcode = value; }
        }
	     public string PartyBranchName
        {
            get { return partybranchname; }
            set { this.partybranchname = value; }
        }
	    /// <summary>
	    /// Address lines are stored one by one. Nothing here joins them or drops null lines, so
	    /// that is left to the report.
	    /// </summary>
	    public string PartyAddressLine1
        {
            get { return partyaddressline1; }
            set { this.partyaddressline1 = value; }
        }
	     public string PartyAddressLine2
        {
            get { return partyaddressline2; }
            set { this.partyaddressline2 = value; }
        }
	     public string PartyAddressLine3
        {
            get { return partyaddressline3; }
            set { this.partyaddressline3 = value; }
        }
	     public string PartyAddressLine4
        {
            get { return partyaddressline4; }
            set { this.partyaddressline4 = value; }
        }
	     public string PartyAddressLine5
        {
            get { return partyaddressline5; }
            set { this.partyaddressline5 = value; }
        }
	     public string PartyAddressMobile
        {
            get { return partyaddressmobile; }
            set { this.partyaddressmobile = value; }
        }
	     public string PartyAddressPhone
        {
            get { return partyaddressphone; }
            set { this.partyaddressphone = value; }
        }
	     public string PartyExciseRegisterNumber
        {
            get { return partyexciseregisternumber; }
            set { this.partyexciseregisternumber = value; }
        }
	     public string PartyExciseCodeNumber
        {
            get { return partyexcisecodenumber; }
            set { this.partyexcisecodenumber = value; }
        }
	     public string PartyVATCSTNumber
        {
            get { return partyvatcstnumber; }
            set { this.partyvatcstnumber = value; }
        }
	     public string PartyVATTINNumber
        {
            get { return partyvattinnumber; }
            set { this.partyvattinnumber = value; }
        }
	     public string PartyFAX
        {
            get { return partyfax; }
            set { this.partyfax = value; }
        }
         /// <summary>
         /// The OU address comes from whatever the caller assigns. It is not filled from OUId or
         /// OUCode.
         /// </summary>
         public string OUAddressLine1
        {
            get { return ouaddressline1; }
            set { this.ouaddressline1 = value; }
        }
	     public string OUAddressLine2
        {
            get { return ouaddressline2; }
            set { this.ouaddressline2 = value; }
        }
	     public string OUAddressLine3
        {
            get { return ouaddressline3; }
            set { this.ouaddressline3 = value; }
        }
	     public string OUAddressLine4
        {
            get { return ouaddressline4; }
            set { this.ouaddressline4 = value; }
        }
	     public string OUAddressLine5
        {
            get { return ouaddressline5; }
            set { this.ouaddressline5 = value; }
        }
	     public string OUAddressMobile
        {
            get { return ouaddressmobile; }
            set { this.ouaddressmobile = value; }
        }
	     public string OUAddressPhone
        {
            get { return ouaddressphone; }
            set { this.ouaddressphone = value; }
        }
	     public string OUExciseRegisterNumber
        {
            get { return ouexciseregisternumber; }
            set { this.ouexciseregisternumber = value; }
        }
	     public string OUExciseCodeNumber
        {
            get { return ouexcisecodenumber; }
            set { this.ouexcisecodenumber = value; }
        }
	     public string OUVATCSTNumber
        {
            get { return ouvatcstnumber; }
            set { this.ouvatcstnumber = value; }
        }
	     public string OUVATTINNumber
        {
            get { return ouvattinnumber; }
            set { this.ouvattinnumber = value; }
        }
	     public string OUFAX
        {
            get { return oufax; }
            set { this.oufax = value; }
        }
	    /// <summary>
	    /// The billing address is not copied from the party address when left unset.
	    /// </summary>
	    public string BillAddressLine1
        {
            get { return billaddressline1; }
            set { this.billaddressline1 = value; }
        }
	     public string BillAddressLine2
        {
            get { return billaddressline2; }
            set { this.billaddressline2 = value; }
        }
	     public string BillAddressLine3
        {
            get { return billaddressline3; }
            set { this.billaddressline3 = value; }
        }
	     public string BillAddressLine4
        {
            get { return billaddressline4; }
            set { this.billaddressline4 = value; }
        }
	     public string BillAddressLine5
        {
            get { return billaddressline5; }
            set { this.billaddressline5 = value; }
        }
	     public string BillAddressMobile
        {
            get { return billaddressmobile; }
            set { this.billaddressmobile = value; }
        }
	     public string BillAddressPhone
        {
            get { return billaddressphone; }
            set { this.billaddressphone = value; }
        }
	     public string BillExciseRegisterNumber
        {
            get { return billexciseregisternumber; }
            set { this.billexciseregisternumber = value; }
        }
	     public string BillExciseCodeNumber
        {
            get { return billexcisecodenumber; }
            set { this.billexcisecodenumber = value; }
        }
	     public string BillVATCSTNumber
        {
            get { return billvatcstnumber; }
            set { this.billvatcstnumber = value; }
        }
	     public string BillVATTINNumber
        {
            get { return billvattinnumber; }
            set { this.billvattinnumber = value; }
        }
	     public string BillFAX
        {
            get { return billfax; }
            set { this.billfax = value; }
        }
	    /// <summary>
	    /// The shipping address stays null unless assigned, even when a bill address is present.
	    /// </summary>
	    public string ShipAddressLine1
        {
            get { return shipaddressline1; }
            set { this.shipaddressline1 = value; }
        }
	     public string ShipAddressLine2
        {
            get { return shipaddressline2; }
            set { this.shipaddressline2 = value; }
        }
	     public string ShipAddressLine3
        {
            get { return shipaddressline3; }
            set { this.shipaddressline3 = value; }
        }
	     public string ShipAddressLine4
        {
            get { return shipaddressline4; }
            set { this.shipaddressline4 = value; }
        }
	     public string ShipAddressLine5
        {
            get { return shipaddressline5; }
            set { this.shipaddressline5 = value; }
        }
	     public string ShipAddressMobile
        {
            get { return shipaddressmobile; }
            set { this.shipaddressmobile = value; }
        }
	     public string ShipAddressPhone
        {
            get { return shipaddressphone; }
            set { this.shipaddressphone = value; }
        }
	     public string ShipExciseRegisterNumber
        {
            get { return shipexciseregisternumber; }
            set { this.shipexciseregisternumber = value; }
        }
	     public string ShipExciseCodeNumber
        {
            get { return shipexcisecodenumber; }
            set { this.shipexcisecodenumber = value; }
        }
	     public string ShipVATCSTNumber
        {
            get { return shipvatcstnumber; }
            set { this.shipvatcstnumber = value; }
        }
	     public string ShipVATTINNumber
        {
            get { return shipvattinnumber; }
            set { this.shipvattinnumber = value; }
        }
	     public string ShipFAX
        {
            get { return shipfax; }
            set { this.shipfax = value; }
        }
	     /// <summary>
	     /// Free text for the line, kept as given.
	     /// </summary>
	     public string ItemRemarks
        {
            get { return itemremarks; }
            set { this.itemremarks = value; }
        }
		     /// <summary>
		     /// Not tied to PartyCode. Each line can carry its own value.
		     /// </summary>
		     public string PartyMaterialNumber
        {
            get { return partymaterialnumber; }
            set { this.partymaterialnumber = value; }
        }

		/// <summary>
		/// Caller-supplied total. It does not follow changes to line quantities.
		/// </summary>
		public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { this.totalquantity = value; }
        }
	   /// <summary>
	   /// Changing this total does not refresh TotalNetValueInWords. Only the currency code setters
	   /// recompute the words, so set CurrencyCode again after changing a total.
	   /// </summary>
	   public decimal TotalNetValue
        {
            // Convert.ToString keeps the decimal's scale, so a total stored as 1500.00m is passed
            // on as "1500.00", while 1500m gives "1500".
            get { return totalnetvalue; }
            set { this.totalnetvalue = value; }
        }
	      /// <summary>
	      /// Read only by the CurrencyCode setter. Changing it afterwards leaves
	      /// TotalNetValueFCInWords stale, and setting OUCurrencyCode never refreshes it.
	      /// </summary>
	      public decimal TotalNetValueFC
        {
            get { return totalnetvaluefc; }
            set { this.totalnetvaluefc = value; }
        }
	    /// <summary>
	    /// Stored text only. No member of this class reads it.
	    /// </summary>
	    public string CurrencyDecimal
        {
            get { return currencydecimal; }
            set { this.currencydecimal = value; }
        }
		 /// <summary>
		 /// Like CurrencyDecimal, kept for the report and not used by the words logic.
		 /// </summary>
		 public string CurrencyFull
        {
            get { return currencyfull; }
            set { this.currencyfull = value; }
        }
		
	 	   /// <summary>
	 	   /// The transaction type and class ids are independent ints with no check that they
	 	   /// belong together.
	 	   /// </summary>
	 	   public int  BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { this.biztransactiontypeid = value; }
        }
		   public int  BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { this.biztransactionclassid = value; }
        }
		public string 	 BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { this.biztransactiontypecode = value; }
        }
		public string 	 BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { this.biztransactiontypename = value; }
        }
		public string 	 BIZTransactionTypeDisplayName
        {
            get { return biztransactiontypedisplayname; }
            set { this.biztransactiontypedisplayname = value; }
        }

         /// <summary>
         /// Not derived from the line ItemBasicValue fields or from TotalItemAmountPlus and
         /// TotalItemAmountMinus.
         /// </summary>
         public decimal TotalBasicValue
        {
            get { return totalbasicvalue; }
            set { this.totalbasicvalue = value; }
        }
   public decimal TotalBasicValueFC
        {
            get { return totalbasicvaluefc; }
            set { this.totalbasicvaluefc = value; }
        }

	
    /// <summary>
    /// The organisation's own currency fields are stored here. OUCurrencyCode, when set, is the
    /// currency used to word the local total.
    /// </summary>
    public string OUCurrencyCode
        {
            get { return oucurrencycode; }
            // Example: with TotalNetValue 1500 and CurrencyCode "USD" already set, assigning "EUR"
            // here rebuilds TotalNetValueInWords from 1500 with "EUR", while
            // TotalNetValueFCInWords keeps its earlier "USD" text. Setting it back to null or ""
            // words the local total in "USD" again.
            set { oucurrencycode = value;
			// The guard reads the backing field, so an OUCurrencyCode set before any CurrencyCode
			// builds no words. The later CurrencyCode setter then picks OUCurrencyCode up. An
			// empty-string currencycode is not null and passes the guard.
			if (currencycode != null)
				TotalNetValueInWords = Common.ChangeToWords(Convert.ToString(TotalNetValue), string.IsNullOrEmpty(OUCurrencyCode) ? CurrencyCode : OUCurrencyCode);
            }
        }
	
    /// <summary>
    /// Stored text only. The OUCurrencyCode setter does not pass it to the words conversion.
    /// </summary>
    public string OUCurrencyDecimal
        {
            get { return oucurrencydecimal; }
            set { oucurrencydecimal = value; }
        }
		
    /// <summary>
    /// Kept for the report beside OUCurrencyDecimal. No member of this class reads it.
    /// </summary>
    public string OUCurrencyFull
        {
            get { return oucurrencyfull; }
            set { oucurrencyfull = value; }
        }
		



}
}
