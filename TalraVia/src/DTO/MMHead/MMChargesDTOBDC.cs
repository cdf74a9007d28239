/*
 * Holds one charge row as a plain mutable record: private backing fields, each exposed through a
 * public property whose getter and setter pass the value straight through with no checks,
 * conversion or side effects. The fields fall into groups: the charge line's own identity and
 * amounts, a block of ChargeDetail-prefixed values, currency data, and party, contra and person
 * references. Nothing validates or recomputes anything. Any relation among the amounts must be
 * kept by whoever fills the object, since the class only stores what it is given and returns it
 * unchanged.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMChargesDTOBDC
    {
        
        /// <summary>
        /// Fields without an initializer start at the C# defaults: 0 for int and decimal and null
        /// for string. A freshly constructed object therefore reports 0 for MMChargesId, DocumentId
        /// and DocumentDetailId until they are set.
        /// </summary>
        int mmchargesid;
        int documentid;
        int documentdetailid;
        int mmchargesslno;
        /// <summary>
        /// formulaid starts at -1 rather than 0, so a new object that never gets a formula assigned
        /// reads back -1. Code that checks for an unset formula has to compare against -1, because
        /// 0 is not the starting value here.
        /// </summary>
        int formulaid = -1;
        string formulacode;
        string formulaname;
        string formulaexpression;
        /// <summary>
        /// The input value and its input type are stored independently. Setting MMChargesInputValue
        /// does not touch MMChargesCalculatedValue or the plus and minus amounts, which stay at 0
        /// until they are set themselves.
        /// </summary>
        decimal mmchargesinputvalue;
        int mmchargesinputtype;
        decimal mmchargescalculatedon;
        decimal mmchargescalculatedvalue;
        /// <summary>
        /// The plus and minus amounts are two separate decimal fields rather than one signed value.
        /// Both start at 0, and nothing here keeps only one of them non-zero.
        /// </summary>
        decimal mmchargesamountplus;
        decimal mmchargesamountminus;
        
        /// <summary>
        /// From here to chargedetailcontraaccountmerge every field carries the chargedetail prefix
        /// and has no initializer, so ints and decimals start at 0 and strings at null. The fields
        /// further down differ: formulaid, currencyid and the account ids start at -1.
        /// </summary>
        int chargedetailid;
        int chargedetailformulaid;
        string chargedetailformulacode;
        string chargedetailformulaname;
        string chargedetailformulaexpression;
        string chargedetailformulaprintingname;
        string chargedetailchargenature;
        /// <summary>
        /// chargedetailoperationtype is typed decimal, as are chargedetailincludeincost and
        /// chargedetailincludeinrealisation. Values stored in them and comparisons made against
        /// them are decimals, not ints.
        /// </summary>
        decimal chargedetailoperationtype;
        int chargedetailpartyaccounttype;
        int chargedetailpartyaccountid;
        string chargedetailpartyaccountcode;
        string chargedetailpartyaccountname;
        int chargedetailpartyaccountbillallocationtype;
        int chargedetailcontraaccounttype;
        int chargedetailcontraaccountid;
        string chargedetailcontraaccountcode;
        string chargedetailcontraaccountname;
        int chargedetailcontraaccountbillallocationtype;
        int chargedetailinputtype;
        /// <summary>
        /// The default minimum and maximum are held as given. No check keeps the minimum at or
        /// below the maximum, and MMChargesInputValue is never clamped to that range.
        /// </summary>
        decimal chargedetaildefaultminimumvalue;
        decimal chargedetaildefaultmaximumvalue;
        decimal chargedetailincludeincost;
        decimal chargedetailincludeinrealisation;
        /// <summary>
        /// The depends-on group stores an id, code, name and formula details side by side. The
        /// class never looks one up from another, so they agree only if the caller sets them
        /// together.
        /// </summary>
        int chargedetaildependsonchargeelementid;
        string chargedetaildependsonchargeelementcode;
        string chargedetaildependsonchargeelementname;
        int chargedetaildependsonchargeelementformulaid;
        string chargedetaildependsonchargeelementformulaname;
        string chargedetaildependsonchargeelementformulaexpression;
        int chargedetailpartyaccountmerge;
        int chargedetailcontraaccountmerge;
        /// <summary>
        /// mmchargesfccalculatedvalue sits beside mmchargescalculatedvalue and
        /// mmchargescurrencyconversion, but no property derives it. With a conversion of 2 and a
        /// calculated value of 100, it still reads 0 until it is set directly.
        /// </summary>
        decimal mmchargesfccalculatedvalue;
        /// <summary>
        /// currencyid, partyaccountid, contraaccountid, personid and itemid all start at -1, while
        /// their code and name strings start at null. An untouched object therefore pairs an id of
        /// -1 with null text.
        /// </summary>
        int currencyid = -1;
        string currencycode;
        string currencyname;
        decimal mmchargescurrencyconversion;
        int partyaccountid = -1;
        string partyaccountcode;
        string partyaccountname;
        int contraaccountid = -1;
        string contraaccountcode;
        string contraaccountname;
        /// <summary>
        /// mmchargesreason starts as "NONE" and mmchargesremarks as "1". These are the values a
        /// reader gets when neither property is ever set, so neither starts out null.
        /// </summary>
        string mmchargesreason = "NONE";
        string mmchargesremarks = "1";
        int personid = -1;
        string personcode;
        string personname;
        /// <summary>
        /// formualbasedformulaid has no initializer, so it starts at 0, unlike formulaid, which
        /// starts at -1. The two are separate fields and setting one leaves the other unchanged.
        /// </summary>
        int formualbasedformulaid;
        string inputdatafieldtype;
        int itemid = -1;

        /// <summary>
        /// Every property below follows the same pattern: the getter returns the backing field and
        /// the setter overwrites it. There is no null check, range check or change notification, so
        /// assigning null or a negative id is stored as it is.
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

        public int MMChargesSlNo
        {
            get { return mmchargesslno; }
            set { mmchargesslno = value; }
        }

        /// <summary>
        /// Returns -1 until assigned, because of the field initializer.
        /// </summary>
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

        public decimal MMChargesInputValue
        {
            get { return mmchargesinputvalue; }
            set { mmchargesinputvalue = value; }
        }

        public int MMChargesInputType
        {
            get { return mmchargesinputtype; }
            set { mmchargesinputtype = value; }
        }

        public decimal MMChargesCalculatedOn
        {
            get { return mmchargescalculatedon; }
            set { mmchargescalculatedon = value; }
        }

        public decimal MMChargesCalculatedValue
        {
            get { return mmchargescalculatedvalue; }
            set { mmchargescalculatedvalue = value; }
        }

        public decimal MMChargesAmountPlus
        {
            get { return mmchargesamountplus; }
            set { mmchargesamountplus = value; }
        }

        public decimal MMChargesAmountMinus
        {
            get { return mmchargesamountminus; }
            set { mmchargesamountminus = value; }
        }

        public int ChargeDetailId
        {
            get { return chargedetailid; }
            set { chargedetailid = value; }
        }

        public int ChargeDetailFormulaId
        {
            get { return chargedetailformulaid; }
            set { chargedetailformulaid = value; }
        }

        public string ChargeDetailFormulaCode
        {
            get { return chargedetailformulacode; }
            set { chargedetailformulacode = value; }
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

        /// <summary>
        /// Stored and returned as decimal, matching the type of its backing field.
        /// </summary>
        public decimal ChargeDetailOperationType
        {
            get { return chargedetailoperationtype; }
            set { chargedetailoperationtype = value; }
        }

        public int ChargeDetailPartyAccountType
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

        public int ChargeDetailPartyAccountBillAllocationType
        {
            get { return chargedetailpartyaccountbillallocationtype; }
            set { chargedetailpartyaccountbillallocationtype = value; }
        }

        public int ChargeDetailContraAccountType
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

        public int ChargeDetailContraAccountBillAllocationType
        {
            get { return chargedetailcontraaccountbillallocationtype; }
            set { chargedetailcontraaccountbillallocationtype = value; }
        }

        public int ChargeDetailInputType
        {
            get { return chargedetailinputtype; }
            set { chargedetailinputtype = value; }
        }

        public decimal ChargeDetailDefaultMinimumValue
        {
            get { return chargedetaildefaultminimumvalue; }
            set { chargedetaildefaultminimumvalue = value; }
        }

        public decimal ChargeDetailDefaultMaximumValue
        {
            get { return chargedetaildefaultmaximumvalue; }
            set { chargedetaildefaultmaximumvalue = value; }
        }

        public decimal ChargeDetailIncludeInCost
        {
            get { return chargedetailincludeincost; }
            set { chargedetailincludeincost = value; }
        }

        public decimal ChargeDetailIncludeInRealisation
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

        public int ChargeDetailPartyAccountMerge
        {
            get { return chargedetailpartyaccountmerge; }
            set { chargedetailpartyaccountmerge = value; }
        }

        public int ChargeDetailContraAccountMerge
        {
            get { return chargedetailcontraaccountmerge; }
            set { chargedetailcontraaccountmerge = value; }
        }

        public decimal MMChargesFCCalculatedValue
        {
            get { return mmchargesfccalculatedvalue; }
            set { mmchargesfccalculatedvalue = value; }
        }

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

        /// <summary>
        /// The conversion value is stored on its own; no property multiplies or divides any amount
        /// by it.
        /// </summary>
        public decimal MMChargesCurrencyConversion
        {
            get { return mmchargescurrencyconversion; }
            set { mmchargescurrencyconversion = value; }
        }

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

        /// <summary>
        /// Reads "NONE" until a caller assigns something else. Assigning null replaces that default
        /// with null.
        /// </summary>
        public string MMChargesReason
        {
            get { return mmchargesreason; }
            set { mmchargesreason = value; }
        }

        /// <summary>
        /// Reads "1" until a caller assigns another value.
        /// </summary>
        public string MMChargesRemarks
        {
            get { return mmchargesremarks; }
            set { mmchargesremarks = value; }
        }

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

        /// <summary>
        /// The property keeps the spelling FormualBasedFormulaId, so any code that binds by
        /// property name must use that exact spelling.
        /// </summary>
        public int FormualBasedFormulaId
        {
            get { return formualbasedformulaid; }
            set { formualbasedformulaid = value; }
        }

        public string InputDataFieldType
        {
            get { return inputdatafieldtype; }
            set { inputdatafieldtype = value; }
        }

        /// <summary>
        /// Reads -1 until set.
        /// </summary>
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
    }
}
