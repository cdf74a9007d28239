/*
 * Carries one charge line of a document detail: the formula applied, the input value and type, the
 * base it was calculated on and the result, split into plus and minus amounts, plus the party and
 * contra accounts, currency, conversion and person tied to the line. Properties prefixed
 * ChargeDetail form a second group with their own formula, account, input and dependency fields,
 * alongside the unprefixed formula, currency and account fields. All members are virtual
 * properties over private fields with no logic, so any formula evaluation or posting happens in
 * the code that fills and reads them.
 */
using System.Data.SqlClient;

namespace TalraVia.DTO.MMHead
{
    public class MMChargesDTO
    {
        /// <summary>
        /// The line's own id; unlike the -1 defaults further down, it starts at 0.
        /// </summary>
        private int mmchargesid;
        public virtual int MMChargesId
        {
            get { return mmchargesid; }
            set { mmchargesid = value; }
        }
        /// <summary>
        /// DocumentId and DocumentDetailId together tie the line to a document and a detail row;
        /// both start at 0, so an unset link reads as 0, not -1.
        /// </summary>
        private int documentid;
        public virtual int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private int documentdetailid;
        public virtual int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        /// <summary>
        /// The serial number is held as a short, so it ranges from -32768 to 32767; the class does
        /// not check that it is unique across lines.
        /// </summary>
        private short mmchargesslno;
        public virtual short MMChargesSlNo
        {
            get { return mmchargesslno; }
            set { mmchargesslno = value; }
        }
        /// <summary>
        /// Starts at -1 so a fresh line can be told apart from one given formula id 0; code testing
        /// for an unset formula must look for -1, not 0.
        /// </summary>
        private int formulaid = -1;
        public virtual int FormulaId
        {
            get { return formulaid; }
            set { formulaid = value; }
        }
        /// <summary>
        /// Code and name sit beside FormulaId but are not looked up from it; the code that fills
        /// the object must set all three together.
        /// </summary>
        private string formulacode;
        public virtual string FormulaCode
        {
            get { return formulacode; }
            set { formulacode = value; }
        }
        private string formulaname;
        public virtual string FormulaName
        {
            get { return formulaname; }
            set { formulaname = value; }
        }
        /// <summary>
        /// FormulaExpression is stored as a plain string; nothing here parses or evaluates it.
        /// </summary>
        private string formulaexpression;
        public virtual string FormulaExpression
        {
            get { return formulaexpression; }
            set { formulaexpression = value; }
        }
        /// <summary>
        /// Input value and input type are stored independently; the byte type takes values from 0
        /// to 255, and nothing enforces any pairing with the value.
        /// </summary>
        private double mmchargesinputvalue;
        public virtual double MMChargesInputValue
        {
            get { return mmchargesinputvalue; }
            set { mmchargesinputvalue = value; }
        }
        private byte mmchargesinputtype;
        public virtual byte MMChargesInputType
        {
            get { return mmchargesinputtype; }
            set { mmchargesinputtype = value; }
        }
        /// <summary>
        /// CalculatedOn and CalculatedValue are plain fields; no setter recomputes one from the
        /// other or from the input value, so callers must keep them in step.
        /// </summary>
        private double mmchargescalculatedon;
        public virtual double MMChargesCalculatedOn
        {
            get { return mmchargescalculatedon; }
            set { mmchargescalculatedon = value; }
        }
        private double mmchargescalculatedvalue;
        public virtual double MMChargesCalculatedValue
        {
            get { return mmchargescalculatedvalue; }
            set { mmchargescalculatedvalue = value; }
        }
        /// <summary>
        /// The amount is held as two fields, one for additions and one for deductions; both start
        /// at 0, and nothing stops both from being set at once.
        /// </summary>
        private double mmchargesamountplus;
        public virtual double MMChargesAmountPlus
        {
            get { return mmchargesamountplus; }
            set { mmchargesamountplus = value; }
        }
        private double mmchargesamountminus;
        public virtual double MMChargesAmountMinus
        {
            get { return mmchargesamountminus; }
            set { mmchargesamountminus = value; }
        }
        /// <summary>
        /// From here down to ChargeDetailPartyLinkType the fields carry the ChargeDetail prefix;
        /// their ints default to 0, not -1, so a check for -1 will not detect an unset
        /// ChargeDetailFormulaId or account id.
        /// </summary>
        private int chargedetailid;
        public virtual int ChargeDetailId
        {
            get { return chargedetailid; }
            set { chargedetailid = value; }
        }
        private int chargedetailformulaid;
        public virtual int ChargeDetailFormulaId
        {
            get { return chargedetailformulaid; }
            set { chargedetailformulaid = value; }
        }
        private string chargedetailformulacode;
        public virtual string ChargeDetailFormulaCode
        {
            get { return chargedetailformulacode; }
            set { chargedetailformulacode = value; }
        }
        private string chargedetailformulaname;
        public virtual string ChargeDetailFormulaName
        {
            get { return chargedetailformulaname; }
            set { chargedetailformulaname = value; }
        }
        /// <summary>
        /// The ChargeDetail formula has its own id, code, name, expression and printing name, held
        /// apart from FormulaId and FormulaExpression above; nothing copies one set to the other.
        /// </summary>
        private string chargedetailformulaexpression;
        public virtual string ChargeDetailFormulaExpression
        {
            get { return chargedetailformulaexpression; }
            set { chargedetailformulaexpression = value; }
        }
        private string chargedetailformulaprintingname;
        public virtual string ChargeDetailFormulaPrintingName
        {
            get { return chargedetailformulaprintingname; }
            set { chargedetailformulaprintingname = value; }
        }
        private string chargedetailchargenature;
        public virtual string ChargeDetailChargeNature
        {
            get { return chargedetailchargenature; }
            set { chargedetailchargenature = value; }
        }
        /// <summary>
        /// OperationType is stored as a double, while the other type fields in this class are
        /// bytes, so it must be compared as a double.
        /// </summary>
        private double chargedetailoperationtype;
        public virtual double ChargeDetailOperationType
        {
            get { return chargedetailoperationtype; }
            set { chargedetailoperationtype = value; }
        }
        /// <summary>
        /// The party side has an account type, id, code, name and bill allocation type, each set
        /// independently; the id is not checked against the code or name.
        /// </summary>
        private byte chargedetailpartyaccounttype;
        public virtual byte ChargeDetailPartyAccountType
        {
            get { return chargedetailpartyaccounttype; }
            set { chargedetailpartyaccounttype = value; }
        }
        private int chargedetailpartyaccountid;
        public virtual int ChargeDetailPartyAccountId
        {
            get { return chargedetailpartyaccountid; }
            set { chargedetailpartyaccountid = value; }
        }
        private string chargedetailpartyaccountcode;
        public virtual string ChargeDetailPartyAccountCode
        {
            get { return chargedetailpartyaccountcode; }
            set { chargedetailpartyaccountcode = value; }
        }
        private string chargedetailpartyaccountname;
        public virtual string ChargeDetailPartyAccountName
        {
            get { return chargedetailpartyaccountname; }
            set { chargedetailpartyaccountname = value; }
        }
        private byte chargedetailpartyaccountbillallocationtype;
        public virtual byte ChargeDetailPartyAccountBillAllocationType
        {
            get { return chargedetailpartyaccountbillallocationtype; }
            set { chargedetailpartyaccountbillallocationtype = value; }
        }
        /// <summary>
        /// The contra side mirrors the party side field for field, with the same byte ranges and 0
        /// defaults.
        /// </summary>
        private byte chargedetailcontraaccounttype;
        public virtual byte ChargeDetailContraAccountType
        {
            get { return chargedetailcontraaccounttype; }
            set { chargedetailcontraaccounttype = value; }
        }
        private int chargedetailcontraaccountid;
        public virtual int ChargeDetailContraAccountId
        {
            get { return chargedetailcontraaccountid; }
            set { chargedetailcontraaccountid = value; }
        }
        private string chargedetailcontraaccountcode;
        public virtual string ChargeDetailContraAccountCode
        {
            get { return chargedetailcontraaccountcode; }
            set { chargedetailcontraaccountcode = value; }
        }
        private string chargedetailcontraaccountname;
        public virtual string ChargeDetailContraAccountName
        {
            get { return chargedetailcontraaccountname; }
            set { chargedetailcontraaccountname = value; }
        }
        private byte chargedetailcontraaccountbillallocationtype;
        public virtual byte ChargeDetailContraAccountBillAllocationType
        {
            get { return chargedetailcontraaccountbillallocationtype; }
            set { chargedetailcontraaccountbillallocationtype = value; }
        }
        private byte chargedetailinputtype;
        public virtual byte ChargeDetailInputType
        {
            get { return chargedetailinputtype; }
            set { chargedetailinputtype = value; }
        }
        /// <summary>
        /// The default minimum and maximum are stored as given; nothing checks that the minimum
        /// does not exceed the maximum, or that an input value falls between them.
        /// </summary>
        private double chargedetaildefaultminimumvalue;
        public virtual double ChargeDetailDefaultMinimumValue
        {
            get { return chargedetaildefaultminimumvalue; }
            set { chargedetaildefaultminimumvalue = value; }
        }
        private double chargedetaildefaultmaximumvalue;
        public virtual double ChargeDetailDefaultMaximumValue
        {
            get { return chargedetaildefaultmaximumvalue; }
            set { chargedetaildefaultmaximumvalue = value; }
        }
        /// <summary>
        /// IncludeInCost and IncludeInRealisation hold doubles and start at 0; the class gives no
        /// meaning to particular values.
        /// </summary>
        private double chargedetailincludeincost;
        public virtual double ChargeDetailIncludeInCost
        {
            get { return chargedetailincludeincost; }
            set { chargedetailincludeincost = value; }
        }
        private double chargedetailincludeinrealisation;
        public virtual double ChargeDetailIncludeInRealisation
        {
            get { return chargedetailincludeinrealisation; }
            set { chargedetailincludeinrealisation = value; }
        }
        /// <summary>
        /// The DependsOnChargeElement fields hold an element id, code and name plus a formula id,
        /// name and expression; the class only stores them and does not resolve them or order lines
        /// by them.
        /// </summary>
        private int chargedetaildependsonchargeelementid;
        public virtual int ChargeDetailDependsOnChargeElementId
        {
            get { return chargedetaildependsonchargeelementid; }
            set { chargedetaildependsonchargeelementid = value; }
        }
        private string chargedetaildependsonchargeelementcode;
        public virtual string ChargeDetailDependsOnChargeElementCode
        {
            get { return chargedetaildependsonchargeelementcode; }
            set { chargedetaildependsonchargeelementcode = value; }
        }
        private string chargedetaildependsonchargeelementname;
        public virtual string ChargeDetailDependsOnChargeElementName
        {
            get { return chargedetaildependsonchargeelementname; }
            set { chargedetaildependsonchargeelementname = value; }
        }
        private int chargedetaildependsonchargeelementformulaid;
        public virtual int ChargeDetailDependsOnChargeElementFormulaId
        {
            get { return chargedetaildependsonchargeelementformulaid; }
            set { chargedetaildependsonchargeelementformulaid = value; }
        }
        private string chargedetaildependsonchargeelementformulaname;
        public virtual string ChargeDetailDependsOnChargeElementFormulaName
        {
            get { return chargedetaildependsonchargeelementformulaname; }
            set { chargedetaildependsonchargeelementformulaname = value; }
        }
        private string chargedetaildependsonchargeelementformulaexpression;
        public virtual string ChargeDetailDependsOnChargeElementFormulaExpression
        {
            get { return chargedetaildependsonchargeelementformulaexpression; }
            set { chargedetaildependsonchargeelementformulaexpression = value; }
        }
        /// <summary>
        /// The merge flags and the link type are bytes from 0 to 255, with no values defined in
        /// this class.
        /// </summary>
        private byte chargedetailpartyaccountmerge;
        public virtual byte ChargeDetailPartyAccountMerge
        {
            get { return chargedetailpartyaccountmerge; }
            set { chargedetailpartyaccountmerge = value; }
        }
        private byte chargedetailcontraaccountmerge;
        public virtual byte ChargeDetailContraAccountMerge
        {
            get { return chargedetailcontraaccountmerge; }
            set { chargedetailcontraaccountmerge = value; }
        }
        private byte chargedetailpartylinktype;
        public virtual byte ChargeDetailPartyLinkType
        {
            get { return chargedetailpartylinktype; }
            set { chargedetailpartylinktype = value; }
        }
        /// <summary>
        /// FCCalculatedValue is set separately from MMChargesCalculatedValue, and no conversion is
        /// applied when either one changes.
        /// </summary>
        private double mmchargesfccalculatedvalue;
        public virtual double MMChargesFCCalculatedValue
        {
            get { return mmchargesfccalculatedvalue; }
            set { mmchargesfccalculatedvalue = value; }
        }
        /// <summary>
        /// CurrencyId defaults to -1, and MMChargesCurrencyConversion starts at 0, so a fresh line
        /// reads as currency -1 with a zero conversion until both are set.
        /// </summary>
        private int currencyid = -1;
        public virtual int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        private string currencycode;
        public virtual string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        private string currencyname;
        public virtual string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }
        /// <summary>
        /// The conversion starts at 0, so a caller that multiplies by it before it is set gets 0,
        /// and dividing by it gives infinity or NaN under double rules.
        /// </summary>
        private double mmchargescurrencyconversion;
        public virtual double MMChargesCurrencyConversion
        {
            get { return mmchargescurrencyconversion; }
            set { mmchargescurrencyconversion = value; }
        }
        /// <summary>
        /// PartyAccountId and ContraAccountId default to -1, while their ChargeDetail counterparts
        /// default to 0, so the two groups need different checks for an unset id.
        /// </summary>
        private int partyaccountid = -1;
        public virtual int PartyAccountId
        {
            get { return partyaccountid; }
            set { partyaccountid = value; }
        }
        /// <summary>
        /// Code and name are plain strings and are not looked up from PartyAccountId.
        /// </summary>
        private string partyaccountcode;
        public virtual string PartyAccountCode
        {
            get { return partyaccountcode; }
            set { partyaccountcode = value; }
        }
        private string partyaccountname;
        public virtual string PartyAccountName
        {
            get { return partyaccountname; }
            set { partyaccountname = value; }
        }
        private int contraaccountid = -1;
        public virtual int ContraAccountId
        {
            get { return contraaccountid; }
            set { contraaccountid = value; }
        }
        private string contraaccountcode;
        public virtual string ContraAccountCode
        {
            get { return contraaccountcode; }
            set { contraaccountcode = value; }
        }
        private string contraaccountname;
        public virtual string ContraAccountName
        {
            get { return contraaccountname; }
            set { contraaccountname = value; }
        }
        /// <summary>
        /// Reason starts as NONE and remarks as the text 1 rather than null; together with
        /// ChargeDetailInputName, these are the only three strings a fresh instance returns as
        /// non-null.
        /// </summary>
        private string mmchargesreason = "NONE";
        public virtual string MMChargesReason
        {
            get { return mmchargesreason; }
            set { mmchargesreason = value; }
        }
        private string mmchargesremarks = "1";
        public virtual string MMChargesRemarks
        {
            get { return mmchargesremarks; }
            set { mmchargesremarks = value; }
        }
        /// <summary>
        /// PersonId follows the -1 default of the other unprefixed reference ids.
        /// </summary>
        private int personid = -1;
        public virtual int PersonId
        {
            get { return personid; }
            set { personid = value; }
        }
        private string personcode;
        public virtual string PersonCode
        {
            get { return personcode; }
            set { personcode = value; }
        }
        private string personname;
        public virtual string PersonName
        {
            get { return personname; }
            set { personname = value; }
        }
        /// <summary>
        /// FormualBasedFormulaId starts at 0, unlike FormulaId, and is stored independently of it.
        /// </summary>
        private int formualbasedformulaid;
        public virtual int FormualBasedFormulaId
        {
            get { return formualbasedformulaid; }
            set { formualbasedformulaid = value; }
        }
        /// <summary>
        /// InputDataFieldType is a free string; no set of allowed values is enforced.
        /// </summary>
        private string inputdatafieldtype;
        public virtual string InputDataFieldType
        {
            get { return inputdatafieldtype; }
            set { inputdatafieldtype = value; }
        }
        /// <summary>
        /// Initialised here, so a fresh instance returns a non-null ChargeDetailInputName.
        /// </summary>
        private string chargedetailinputname = "";
        public virtual string ChargeDetailInputName
        {
            get { return chargedetailinputname; }
            set { chargedetailinputname = value; }
        }
        /// <summary>
        /// GenChargeDetailInputId starts at -1, like the other unset reference ids.
        /// </summary>
        private int genchargedetailinputid = -1;
        public virtual int GenChargeDetailInputId
        {
            get { return genchargedetailinputid; }
            set { genchargedetailinputid = value; }
        }
    }
}
