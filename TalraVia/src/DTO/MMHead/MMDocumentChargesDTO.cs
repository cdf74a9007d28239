/*
 * Holds one charge row of an MM document as a flat, mutable set of values. Its groups are the
 * row's own ids and amounts, a copied formula, a ChargeDetail set with its own formula, accounts,
 * input limits and dependency, foreign-currency figures, and the row's party and contra accounts,
 * reason, remarks and person. Every property is a plain get/set over a private field, with no
 * validation and no calculation. Values agree with each other only if the code filling the object
 * sets them consistently. Four int fields start at -1, and every other field starts at the
 * language default of 0 or null.
 */
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Enum;
namespace TalraVia.DTO.MMHead
{
	/// <summary>
	/// Only the implicit parameterless constructor exists, so callers build an instance and then
	/// fill it property by property. Nothing runs when a field is set.
	/// </summary>
	public class MMDocumentChargesDTO
	{
		#region Member Variables
		/// <summary>
		/// These are the row's own id and the document and detail line ids it sits under. All three
		/// default to 0, and nothing here checks them against each other.
		/// </summary>
		int mmchargesid;
		int documentid;
		int documentdetailid;
			
		/// <summary>
		/// The serial number is a short, so it holds -32768 to 32767. An int assigned to it needs a
		/// cast, and in an unchecked context (short)40000 becomes -25536.
		/// </summary>
		short mmchargesslno;
		/// <summary>
		/// The formula fields are copied values, not a reference to a formula object. Changing
		/// FormulaId leaves the code, name, expression and the rest exactly as they were.
		/// </summary>
		int formulaid;
		string formulacode;
		string formulaname;
		string formulaexpression;
		double formuladatasize;
		/// <summary>
		/// Data type and formula type are each stored twice, once as a raw byte and once as a
		/// FrameworkEnumDTO enum. These are separate fields, so setting the byte never updates the
		/// enum or the other way round, and both must be assigned if both are read.
		/// </summary>
		byte formuladatatype;
		FrameworkEnumDTO.FormulaDataType formuladatatypename;
		byte formulatype;
		FrameworkEnumDTO.FormulaType formulatypename;
		string formulafunctionname;
		string formulaprintingname;
		string formulasection;

		/// <summary>
		/// The amounts are double, so sums carry binary rounding: 0.1 + 0.2 gives
		/// 0.30000000000000004, and an exact equality test against a computed total can fail.
		/// </summary>
		double mmchargesinputvalue;
		byte mmchargesinputtype;
		/// <summary>
		/// CalculatedOn and CalculatedValue are stored exactly as given. No formula is evaluated in
		/// this class, so they hold whatever the filling code assigned.
		/// </summary>
		double mmchargescalculatedon;
		double mmchargescalculatedvalue;
		/// <summary>
		/// The plus and minus amounts are independent fields. No rule ties them to
		/// MMChargesCalculatedValue or to each other.
		/// </summary>
		double mmchargesamountplus;
		double mmchargesamountminus;
		/// <summary>
		/// The ChargeDetail fields form a second, separate set of formula, account, input-limit and
		/// dependency values. They are not linked to the Formula fields above or the account fields
		/// further down, and changing one set leaves the other untouched.
		/// </summary>
		int chargedetailid;
		int chargedetailchargeid;
		short chargedetailslno;
		string chargedetailsection;
		int chargedetailformulaid;
		string chargedetailformulacode;
		string chargedetailformulaname;
		string chargedetailformulaexpression;
		string chargedetailformulaprintingname;
		string chargedetailchargenature;
		/// <summary>
		/// Operation type, include-in-cost and include-in-realisation are typed double. Small whole
		/// numbers such as 0, 1 and 2 still round-trip exactly, because a double represents every
		/// integer up to 2^53 exactly.
		/// </summary>
		double chargedetailoperationtype;
		/// <summary>
		/// The party and contra account data come as matching sets of type, id, code, name and bill
		/// allocation type, with merge bytes further down. These ids default to 0, unlike
		/// PartyAccountId and ContraAccountId, which start at -1.
		/// </summary>
		byte chargedetailpartyaccounttype;
		int chargedetailpartyaccountid;
		string chargedetailpartyaccountcode;
		string chargedetailpartyaccountname;
		byte chargedetailpartyaccountbillallocationtype;
		byte chargedetailcontraaccounttype;
		int chargedetailcontraaccountid;
		string chargedetailcontraaccountcode;
		string chargedetailcontraaccountname;
		byte chargedetailcontraaccountbillallocationtype;		
		byte chargedetailinputvaluetype;
		byte chargedetailinputtype;
		/// <summary>
		/// The default, minimum and maximum input values are stored independently. Nothing checks
		/// that minimum &lt;= default &lt;= maximum, so a caller that needs that range must check
		/// it itself.
		/// </summary>
		double chargedetaildefaultinputvalue;
		double chargedetaildefaultminimumvalue;
		double chargedetaildefaultmaximumvalue;
		string chargedetailinputdatafieldtype;
		public byte chargedetailprintrequired;
		double chargedetailincludeincost;
		double chargedetailincludeinrealisation;
		/// <summary>
		/// The dependency block names another charge element by id, code, name and nature, along
		/// with that element's formula. Its id defaults to 0, so a new instance and one assigned id
		/// 0 look the same here.
		/// </summary>
		int chargedetaildependsonchargeelementid;
		string chargedetaildependsonchargeelementcode;
		string chargedetaildependsonchargeelementname;
		string chargedetaildependsonchargeelementnature;
		int chargedetaildependsonchargeelementformulaid;
		string chargedetaildependsonchargeelementformulaname;
		string chargedetaildependsonchargeelementformulaexpression;
		string chargedetaildependsonchargeelementchargenature;
		byte chargedetailpartyaccountmerge;
		byte chargedetailcontraaccountmerge;


		/// <summary>
		/// The foreign-currency value and the conversion rate sit side by side but are never
		/// derived from each other. For example, with MMChargesCalculatedValue 50 and
		/// MMChargesCurrencyConversion 2, MMChargesFCCalculatedValue still holds whatever was
		/// assigned, or 0 if nothing was.
		/// </summary>
		double mmchargesfccalculatedvalue;
		/// <summary>
		/// The -1 start value lets a new instance be told apart from one assigned id 0. The same
		/// holds for partyaccountid, contraaccountid and personid below.
		/// </summary>
		int currencyid=-1;
		/// <summary>
		/// The currency code, name, symbol, full text and decimal are all strings and start null.
		/// CurrencyDecimal is text, so any arithmetic on it needs parsing first.
		/// </summary>
		string currencycode;
		string currencyname;
		string currencysymbol;
		string currencyfull;
		string currencydecimal;
		double mmchargescurrencyconversion;

		/// <summary>
		/// These are the party and contra accounts of this row, kept apart from the ChargeDetail
		/// party and contra accounts. Nothing here copies one set into the other.
		/// </summary>
		int partyaccountid=-1;
		string partyaccountcode;
		string partyaccountname;
		int contraaccountid=-1;
		string contraaccountcode;
		string contraaccountname;
		/// <summary>
		/// Reason and remarks are free strings that start null. No length or content check happens
		/// at this level.
		/// </summary>
		string mmchargesreason;
		string mmchargesremarks;
		/// <summary>
		/// PersonId starts at -1 like the currency and account ids. Code and name start null and
		/// are not looked up from the id.
		/// </summary>
		int personid=-1;
		string personcode;
		string personname;
		#endregion

		#region Public Variables
		/// <summary>
		/// Each property below passes straight through to the field of the same lowercase name,
		/// with no side effects, so the order of assignments never changes the result.
		/// </summary>
		public int MMChargesId
		{
			get { return mmchargesid; }
			set { mmchargesid = value; }
		}
		public int DocumentId
		{
			get { return documentid; }
			set { documentid = value; }
		}
		public int DocumentDetailId
		{
			get { return documentdetailid; }
			set { documentdetailid = value; }
		}
		
		
		public short MMChargesSlNo
		{
			get { return mmchargesslno; }
			set { mmchargesslno = value; }
		}
		public int FormulaId
		{
			get { return formulaid; }
			set { formulaid = value; }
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
		public string FormulaExpression
		{
			get { return formulaexpression; }
			set { formulaexpression = value; }
		}
		public double FormulaDataSize
		{
			get { return formuladatasize; }
			set { formuladatasize = value; }
		}
		public byte FormulaDataType
		{
			get { return formuladatatype; }
			set { formuladatatype = value; }
		}
		/// <summary>
		/// The enum-typed properties accept any value cast from their underlying type, even one
		/// with no named member. A stray byte cast into them is therefore stored as is.
		/// </summary>
		public FrameworkEnumDTO.FormulaDataType FormulaDataTypeName
		{
			get { return formuladatatypename; }
			set { formuladatatypename = value; }
		}
		public byte FormulaType
		{
			get { return formulatype; }
			set { formulatype = value; }
		}
		public FrameworkEnumDTO.FormulaType FormulaTypeName
		{
			get { return formulatypename; }
			set { formulatypename = value; }
		}
		public string FormulaFunctionName
		{
			get { return formulafunctionname; }
			set { formulafunctionname = value; }
		}
		public string FormulaPrintingName
		{
			get { return formulaprintingname; }
			set { formulaprintingname = value; }
		}
		public string FormulaSection
		{
			get { return formulasection; }
			set { formulasection = value; }
		}
		public double MMChargesInputValue
		{
			get { return mmchargesinputvalue; }
			set { mmchargesinputvalue = value; }
		}
		public byte MMChargesInputType
		{
			get { return mmchargesinputtype; }
			set { mmchargesinputtype = value; }
		}
		public double MMChargesCalculatedOn
		{
			get { return mmchargescalculatedon; }
			set { mmchargescalculatedon = value; }
		}
		public double MMChargesCalculatedValue
		{
			get { return mmchargescalculatedvalue; }
			set { mmchargescalculatedvalue = value; }
		}
		public double MMChargesAmountPlus
		{
			get { return mmchargesamountplus; }
			set { mmchargesamountplus = value; }
		}
		public double MMChargesAmountMinus
		{
			get { return mmchargesamountminus; }
			set { mmchargesamountminus = value; }
		}
		public int ChargeDetailId
		{
			get { return chargedetailid; }
			set { chargedetailid = value; }
		}
		public int ChargeDetailChargeId
		{
			get { return chargedetailchargeid; }
			set { chargedetailchargeid = value; }
		}
		public short ChargeDetailSlNo
		{
			get { return chargedetailslno; }
			set { chargedetailslno = value; }
		}
		public string ChargeDetailSection
		{
			get { return chargedetailsection; }
			set { chargedetailsection = value; }
		}
		public int ChargeDetailFormulaId
		{
			get { return chargedetailformulaid; }
			set { chargedetailformulaid = value; }
		}
		public string ChargeDetailFormulaCode
		{
			get { return chargedetailformulacode; }
			set { chargedetailformulacode= value; }
		}
		public string ChargeDetailFormulaName
		{
			get { return chargedetailformulaname; }
			set { chargedetailformulaname = value; }
		}
		public string ChargeDetailFormulaExpression
		{
			get { return chargedetailformulaexpression; }
			set { chargedetailformulaexpression = value; }
		}
		public string ChargeDetailFormulaPrintingName
		{
			get { return chargedetailformulaprintingname; }
			set { chargedetailformulaprintingname = value; }
		}
		public string ChargeDetailChargeNature
		{
			get { return chargedetailchargenature; }
			set { chargedetailchargenature = value; }
		}
		public double ChargeDetailOperationType
		{
			get { return chargedetailoperationtype; }
			set { chargedetailoperationtype = value; }
		}
		public byte ChargeDetailPartyAccountType
		{
			get { return chargedetailpartyaccounttype; }
			set { chargedetailpartyaccounttype = value; }
		}
		public int ChargeDetailPartyAccountId
		{
			get { return chargedetailpartyaccountid; }
			set { chargedetailpartyaccountid = value; }
		}
		public string ChargeDetailPartyAccountCode
		{
			get { return chargedetailpartyaccountcode; }
			set { chargedetailpartyaccountcode = value; }
		}
		public string ChargeDetailPartyAccountName
		{
			get { return chargedetailpartyaccountname; }
			set { chargedetailpartyaccountname = value; }
		}
		public byte ChargeDetailPartyAccountBillAllocationType
		{
			get { return chargedetailpartyaccountbillallocationtype; }
			set { chargedetailpartyaccountbillallocationtype = value; }
		}
		public byte ChargeDetailContraAccountType
		{
			get { return chargedetailcontraaccounttype; }
			set { chargedetailcontraaccounttype = value; }
		}
		public int ChargeDetailContraAccountId
		{
			get { return chargedetailcontraaccountid; }
			set { chargedetailcontraaccountid = value; }
		}
		public string ChargeDetailContraAccountCode
		{
			get { return chargedetailcontraaccountcode; }
			set { chargedetailcontraaccountcode = value; }
		}
		public string ChargeDetailContraAccountName
		{
			get { return chargedetailcontraaccountname; }
			set { chargedetailcontraaccountname = value; }
		}
		public byte ChargeDetailContraAccountBillAllocationType
		{
			get { return chargedetailcontraaccountbillallocationtype; }
			set { chargedetailcontraaccountbillallocationtype = value; }
		}
		public byte ChargeDetailInputValueType
		{
			get { return chargedetailinputvaluetype; }
			set { chargedetailinputvaluetype = value; }
		}
		public byte ChargeDetailInputType
		{
			get { return chargedetailinputtype; }
			set { chargedetailinputtype = value; }
		}
		public double ChargeDetailDefaultInputValue
		{
			get { return chargedetaildefaultinputvalue; }
			set { chargedetaildefaultinputvalue= value; }
		}
		public double ChargeDetailDefaultMinimumValue
		{
			get { return chargedetaildefaultminimumvalue; }
			set { chargedetaildefaultminimumvalue= value; }
		}
		public double ChargeDetailDefaultMaximumValue
		{
			get { return chargedetaildefaultmaximumvalue; }
			set { chargedetaildefaultmaximumvalue= value; }
		}
		public string ChargeDetailInputDataFieldType
		{
			get { return chargedetailinputdatafieldtype; }
			set { chargedetailinputdatafieldtype= value; }
		}
		public byte ChargeDetailPrintRequired
		{
			get { return chargedetailprintrequired; }
			set { chargedetailprintrequired = value; }
		}
		public double ChargeDetailIncludeInCost
		{
			get { return chargedetailincludeincost; }
			set { chargedetailincludeincost = value; }
		}
		public double ChargeDetailIncludeInRealisation
		{
			get { return chargedetailincludeinrealisation; }
			set { chargedetailincludeinrealisation = value; }
		}
		public int ChargeDetailDependsOnChargeElementId
		{
			get { return chargedetaildependsonchargeelementid; }
			set { chargedetaildependsonchargeelementid = value; }
		}
		public string ChargeDetailDependsOnChargeElementCode
		{
			get { return chargedetaildependsonchargeelementcode; }
			set { chargedetaildependsonchargeelementcode = value; }
		}
		public string ChargeDetailDependsOnChargeElementName
		{
			get { return chargedetaildependsonchargeelementname; }
			set { chargedetaildependsonchargeelementname = value; }
		}
		public string ChargeDetailDependsOnChargeElementNature
		{
			get { return chargedetaildependsonchargeelementnature; }
			set { chargedetaildependsonchargeelementnature = value; }
		}
		public int ChargeDetailDependsOnChargeElementFormulaId
		{
			get { return chargedetaildependsonchargeelementformulaid; }
			set { chargedetaildependsonchargeelementformulaid = value; }
		}
		public string ChargeDetailDependsOnChargeElementFormulaName
		{
			get { return chargedetaildependsonchargeelementformulaname; }
			set { chargedetaildependsonchargeelementformulaname = value; }
		}
		public string ChargeDetailDependsOnChargeElementFormulaExpression
		{
			get { return chargedetaildependsonchargeelementformulaexpression; }
			set { chargedetaildependsonchargeelementformulaexpression = value; }
		}
		public string ChargeDetailDependsOnChargeElementChargeNature
		{
			get { return chargedetaildependsonchargeelementchargenature; }
			set { chargedetaildependsonchargeelementchargenature = value; }
		}
		public byte ChargeDetailPartyAccountMerge
		{
			get { return chargedetailpartyaccountmerge; }
			set { chargedetailpartyaccountmerge = value; }
		}
		public byte ChargeDetailContraAccountMerge
		{
			get { return chargedetailcontraaccountmerge; }
			set { chargedetailcontraaccountmerge = value; }
		}

		
		/// <summary>
		/// This is the foreign-currency figure. It is read alongside CurrencyId and
		/// MMChargesCurrencyConversion, but the class never cross-checks the three.
		/// </summary>
		public double MMChargesFCCalculatedValue
		{
			get { return mmchargesfccalculatedvalue; }
			set { mmchargesfccalculatedvalue = value; }
		}
		/// <summary>
		/// Returns -1 until something assigns a currency id.
		/// </summary>
		public int CurrencyId
		{
			get { return currencyid; }
			set { currencyid = value; }
		}
		public string CurrencyCode
		{
			get { return currencycode; }
			set { currencycode = value; }
		}
		public string CurrencyName
		{
			get { return currencyname; }
			set { currencyname = value; }
		}
		public string CurrencySymbol
		{
			get { return currencysymbol; }
			set { currencysymbol = value; }
		}
		public string CurrencyFull
		{
			get { return currencyfull; }
			set { currencyfull = value; }
		}
		public string CurrencyDecimal
		{
			get { return currencydecimal; }
			set { currencydecimal = value; }
		}
		public double MMChargesCurrencyConversion
		{
			get { return mmchargescurrencyconversion; }
			set { mmchargescurrencyconversion = value; }
		}
		/// <summary>
		/// Returns -1 until assigned, and it is independent of ChargeDetailPartyAccountId.
		/// </summary>
		public int PartyAccountId
		{
			get { return partyaccountid; }
			set { partyaccountid = value; }
		}
		public string PartyAccountCode
		{
			get { return partyaccountcode; }
			set { partyaccountcode = value; }
		}
		public string PartyAccountName
		{
			get { return partyaccountname; }
			set { partyaccountname = value; }
		}
		/// <summary>
		/// Returns -1 until assigned, and it is independent of ChargeDetailContraAccountId.
		/// </summary>
		public int ContraAccountId
		{
			get { return contraaccountid; }
			set { contraaccountid = value; }
		}
		public string ContraAccountCode
		{
			get { return contraaccountcode; }
			set { contraaccountcode = value; }
		}
		public string ContraAccountName
		{
			get { return contraaccountname; }
			set { contraaccountname = value; }
		}
		public string MMChargesReason
		{
			get { return mmchargesreason; }
			set { mmchargesreason = value; }
		}
		public string MMChargesRemarks
		{
			get { return mmchargesremarks; }
			set { mmchargesremarks = value; }
		}
		/// <summary>
		/// Returns -1 until assigned, and PersonCode and PersonName are not filled from it.
		/// </summary>
		public int PersonId
		{
			get { return personid; }
			set { personid = value; }
		}
		public string PersonCode
		{
			get { return personcode; }
			set { personcode = value; }
		}
		public string PersonName
		{
			get { return personname; }
			set { personname = value; }
		}
		#endregion
		
	}
}
