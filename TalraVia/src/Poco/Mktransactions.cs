/*
 * Plain data holders for charge lines and charge elements, collection headers with their receipt
 * lines, colours, cost-centre allocations, counts and counters. Every property is a virtual
 * get/set pair over a private field, so a derived type can override either accessor. No accessor
 * validates, converts or cascades, so whatever a caller assigns is what later reads return. The
 * only links between objects are the references they hold, such as a line pointing to its header
 * or an item pointing to others of its own type. Nothing here keeps both ends of such a link in
 * step, and no call order is required. Five of the eight classes carry [Serializable] and three do
 * not.
 */
#region Namespaces

using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.PayrollDAL.Poco;
using Evrenia.LogisticsDAL.Poco;
#endregion

namespace TalraVia.Poco
{
    /// <summary>
    /// One line of a charge. It holds its own copy of the settings that ChargeElement also carries,
    /// so changing a value here does not change the element it points to. The class is marked
    /// [Serializable], so every object it references must also be serializable, or binary
    /// serialization throws.
    /// </summary>
    [Serializable]
    public class ChargeDetail
    {
        #region Constructor
        /// <summary>
        /// The constructor sets nothing. Reference properties start as null and numeric ones start
        /// at zero.
        /// </summary>
        public ChargeDetail()
        {
        }
        #endregion
        #region Properties
        #region Id
        /// <summary>
        /// Stays 0 until a caller assigns it, so two freshly built lines both report Id 0 until
        /// each is given its own value.
        /// </summary>
        int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
        #region Charge
        /// <summary>
        /// The setter only stores the reference and never touches the Charge object. Any collection
        /// of lines that Charge keeps is therefore not updated by this assignment.
        /// </summary>
        Charge charge;
        public virtual Charge Charge
        {
            get { return charge; }
            set { charge = value; }
        }
        #endregion        
        #region SlNo
        /// <summary>
        /// int serial number within the charge. Nothing here stops two lines from having the same
        /// number.
        /// </summary>
        int slno;
        /// <summary>
        /// As an int this reaches 2147483647, far beyond CollectionDetail.SlNo, which is a short,
        /// so moving serial numbers from here into that class can overflow.
        /// </summary>
        public virtual int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        #endregion
        #region Section
        /// <summary>
        /// Null and the empty string are distinct values here. Nothing normalizes one into the
        /// other, so comparisons must handle both.
        /// </summary>
        string section;
        public virtual string Section
        {
            get { return section; }
            set { section = value; }
        }
        #endregion
        #region ChargeElement
        /// <summary>
        /// Holds a reference, not a copy. Two lines assigned the same ChargeElement object see each
        /// other's edits to that element's properties.
        /// </summary>
        ChargeElement chargeelement;
        public virtual ChargeElement ChargeElement
        {
            get { return chargeelement; }
            set { chargeelement = value; }
        }
        #endregion
        #region Formula
        /// <summary>
        /// Null until assigned. Nothing in this class evaluates or checks the formula, so a line
        /// can carry no formula at all.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.Formula.Formula formula;
        public virtual Evrenia.FrameworkDAL.Poco.Formula.Formula Formula
        {
            get { return formula; }
            set { formula = value; }
        }
        #endregion
        #region OperationType
        /// <summary>
        /// This is a double, while ChargeElement.OperationType is a byte. Copying from the element
        /// widens implicitly. Copying back needs an explicit cast, and a value outside 0–255 or a
        /// fraction is truncated, or wraps in an unchecked context.
        /// </summary>
        double operationtype;
        public virtual double OperationType
        {
            get { return operationtype; }
            set { operationtype = value; }
        }
        #endregion
        #region ChargeNature
        /// <summary>
        /// A free-text string with no fixed set of values enforced here. Code that branches on it
        /// must decide how to treat null, empty or unexpected text.
        /// </summary>
        string chargenature;
        public virtual string ChargeNature
        {
            get { return chargenature; }
            set { chargenature = value; }
        }
        #endregion
        #region IncludeInCost
        /// <summary>
        /// Stored as a double, not a byte, unlike the other flag-like fields. Comparisons such as
        /// == 1 depend on the exact value that was stored.
        /// </summary>
        double includeincost;
        public virtual double IncludeInCost
        {
            get { return includeincost; }
            set { includeincost = value; }
        }
        #endregion
        #region IncludeInRealisation
        /// <summary>
        /// Shares the exact-value caveat of IncludeInCost. A value produced by arithmetic rather
        /// than assigned directly may not compare equal to the whole number it seems to be.
        /// </summary>
        double includeinrealisation;
        public virtual double IncludeInRealisation
        {
            get { return includeinrealisation; }
            set { includeinrealisation = value; }
        }
        #endregion
        #region InputValueType
        /// <summary>
        /// The byte-typed settings in this class accept 0–255. Assigning a larger int needs a cast,
        /// and that cast wraps silently unless it runs in a checked context.
        /// </summary>
        byte inputvaluetype;
        public virtual byte InputValueType
        {
            get { return inputvaluetype; }
            set { inputvaluetype = value; }
        }
        #endregion
        #region InputType
        /// <summary>
        /// Same byte type as ChargeElement.InputType, so copying between the two needs no cast and
        /// cannot overflow.
        /// </summary>
        byte inputtype;
        public virtual byte InputType
        {
            get { return inputtype; }
            set { inputtype = value; }
        }
        #endregion
        #region DefaultInputValue
        /// <summary>
        /// Reads 0 when never assigned, so an explicit default of 0 cannot be told apart from no
        /// default.
        /// </summary>
        double defaultinputvalue;
        public virtual double DefaultInputValue
        {
            get { return defaultinputvalue; }
            set { defaultinputvalue = value; }
        }
        #endregion
        #region DefaultMinimumValue
        /// <summary>
        /// Nothing here enforces DefaultMinimumValue &lt;= DefaultInputValue &lt;=
        /// DefaultMaximumValue. Callers must check the order themselves if they rely on it.
        /// </summary>
        double defaultminimumvalue;
        public virtual double DefaultMinimumValue
        {
            get { return defaultminimumvalue; }
            set { defaultminimumvalue = value; }
        }
        #endregion
        #region DefaultMaximumValue
        /// <summary>
        /// For example, a line with DefaultMinimumValue 10 and DefaultMaximumValue 5 is stored as
        /// given, because neither setter looks at the other field.
        /// </summary>
        double defaultmaximumvalue;
        public virtual double DefaultMaximumValue
        {
            get { return defaultmaximumvalue; }
            set { defaultmaximumvalue = value; }
        }
        #endregion        
        #region InputDataFieldId
        /// <summary>
        /// Only an int id is kept for the input field, while the minimum and maximum fields below
        /// are AddOnField references. Code that needs the input field object must resolve this id
        /// itself.
        /// </summary>
        int inputdatafieldid;
        public virtual int InputDataFieldId
        {
            get { return inputdatafieldid; }
            set { inputdatafieldid = value; }
        }
        #endregion
        #region MinimumDataField
        /// <summary>
        /// Null until assigned. Its companion string MinimumDataFieldType is set separately, and
        /// nothing here checks that the two agree.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField minimumdatafield;
        public virtual Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField MinimumDataField
        {
            get { return minimumdatafield; }
            set { minimumdatafield = value; }
        }
        #endregion
        #region MaximumDataField
        /// <summary>
        /// Independent of MinimumDataField, so any combination of null and non-null minimum and
        /// maximum fields can be stored.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField maximumdatafield;
        public virtual Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField MaximumDataField
        {
            get { return maximumdatafield; }
            set { maximumdatafield = value; }
        }
        #endregion
        #region LoadValidationType
        /// <summary>
        /// A byte holding 0 to 255. What each value means is not decided in this class.
        /// </summary>
        byte loadvalidationtype;
        public virtual byte LoadValidationType
        {
            get { return loadvalidationtype; }
            set { loadvalidationtype = value; }
        }
        #endregion
        #region ToleranceType
        /// <summary>
        /// Defaults to 0 on a new line. Code reading the tolerance values must decide what 0
        /// implies for them.
        /// </summary>
        byte tolerancetype;
        public virtual byte ToleranceType
        {
            get { return tolerancetype; }
            set { tolerancetype = value; }
        }
        #endregion
        #region TolerancePlusValue
        /// <summary>
        /// Plus and minus tolerances are stored separately. Nothing here ties their sign or size to
        /// ToleranceType.
        /// </summary>
        double toleranceplusvalue;
        public virtual double TolerancePlusValue
        {
            get { return toleranceplusvalue; }
            set { toleranceplusvalue = value; }
        }
        #endregion
        #region ToleranceMinusValue
        /// <summary>
        /// For example, a band of two either way can be stored as plus 2 and minus 2, or as plus 2
        /// and minus -2. Which sign convention the minus value follows is not fixed here.
        /// </summary>
        double toleranceminusvalue;
        public virtual double ToleranceMinusValue
        {
            get { return toleranceminusvalue; }
            set { toleranceminusvalue = value; }
        }
        #endregion
        #region PartyAccountType
        /// <summary>
        /// The account-type byte and the PartyAccount reference are set separately. Nothing checks
        /// that a non-null account matches the chosen type.
        /// </summary>
        byte partyaccounttype;
        public virtual byte PartyAccountType
        {
            get { return partyaccounttype; }
            set { partyaccounttype = value; }
        }
        #endregion
        #region PartyAccount
        /// <summary>
        /// Null until assigned. Both this and PartySubAccount are plain Account references, and
        /// nothing here checks that the sub-account relates to the main one.
        /// </summary>
        Account partyaccount;
        public virtual Account PartyAccount
        {
            get { return partyaccount; }
            set { partyaccount = value; }
        }
        #endregion
        #region PartySubAccount
        /// <summary>
        /// Can be set while PartyAccount is null, because neither setter looks at the other.
        /// </summary>
        Account partysubaccount;
        public virtual Account PartySubAccount
        {
            get { return partysubaccount; }
            set { partysubaccount = value; }
        }
        #endregion
        #region PartyLinkType
        /// <summary>
        /// This is an int, while ChargeElement.PartyLinkType is a byte. Copying from this class to
        /// the element needs a cast and can overflow past 255.
        /// </summary>
        int partylinktype;
        public virtual int PartyLinkType
        {
            get { return partylinktype; }
            set { partylinktype = value; }
        }
        #endregion
        #region ContraAccountType
        /// <summary>
        /// Mirrors PartyAccountType for the contra side. The two are independent, so any
        /// combination of party and contra type values can be stored.
        /// </summary>
        byte contraaccounttype;
        public virtual byte ContraAccountType
        {
            get { return contraaccounttype; }
            set { contraaccounttype = value; }
        }
        #endregion
        #region ContraAccount
        /// <summary>
        /// Nothing here prevents the contra account from being the same object as the party
        /// account.
        /// </summary>
        Account contraaccount;
        public virtual Account ContraAccount
        {
            get { return contraaccount; }
            set { contraaccount = value; }
        }
        #endregion
        #region ContraSubAccount
        Account contrasubaccount;
        public virtual Account ContraSubAccount
        {
            get { return contrasubaccount; }
            set { contrasubaccount = value; }
        }
        #endregion
        #region PartyAccountCriteriaConfig
        /// <summary>
        /// A reference. If it was taken from a ChargeElement, editing the config through this line
        /// also changes what the element sees.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.Criteria.CriteriaConfig partyaccountcriteriaconfig;
        public virtual Evrenia.FrameworkDAL.Poco.Criteria.CriteriaConfig PartyAccountCriteriaConfig
        {
            get { return partyaccountcriteriaconfig; }
            set { partyaccountcriteriaconfig = value; }
        }
        #endregion
        #region ContraAccountCriteriaConfig
        /// <summary>
        /// Separate from the party criteria config; assigning one leaves the other untouched.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.Criteria.CriteriaConfig contraaccountcriteriaconfig;
        public virtual Evrenia.FrameworkDAL.Poco.Criteria.CriteriaConfig ContraAccountCriteriaConfig
        {
            get { return contraaccountcriteriaconfig; }
            set { contraaccountcriteriaconfig = value; }
        }
        #endregion
        #region DependsOnChargeElement
        /// <summary>
        /// Points to another element of the same type. Nothing prevents a chain that loops back, so
        /// code that walks dependencies must guard against cycles.
        /// </summary>
        ChargeElement dependsonchargeelement;
        public virtual ChargeElement DependsOnChargeElement
        {
            get { return dependsonchargeelement; }
            set { dependsonchargeelement = value; }
        }
        #endregion
        #region PartyAccountMerge
        /// <summary>
        /// A byte like the other settings. Only the stored number is kept, and no merge happens in
        /// this class.
        /// </summary>
        byte partyaccountmerge;
        public virtual byte PartyAccountMerge
        {
            get { return partyaccountmerge; }
            set { partyaccountmerge = value; }
        }
        #endregion
        #region ContraAccountMerge
        byte contraaccountmerge;
        public virtual byte ContraAccountMerge
        {
            get { return contraaccountmerge; }
            set { contraaccountmerge = value; }
        }
        #endregion
        #region InputDataFieldType
        /// <summary>
        /// Free text paired with InputDataFieldId. Nothing checks that the id belongs to a field of
        /// this type.
        /// </summary>
        string inputdatafieldtype;
        public virtual string InputDataFieldType
        {
            get { return inputdatafieldtype; }
            set { inputdatafieldtype = value; }
        }
        #endregion
        #region MinimumDataFieldType
        string minimumdatafieldtype;
        public virtual string MinimumDataFieldType
        {
            get { return minimumdatafieldtype; }
            set { minimumdatafieldtype = value; }
        }
        #endregion
        #region MaximumDataFieldType
        string maximumdatafieldtype;
        public virtual string MaximumDataFieldType
        {
            get { return maximumdatafieldtype; }
            set { maximumdatafieldtype = value; }
        }
        #endregion
        #region PrintRequired
        /// <summary>
        /// ChargeElement has no member of this name, so this value cannot be filled by copying from
        /// the element and must be set on each line.
        /// </summary>
        byte printrequired;
        public virtual byte PrintRequired
        {
            get { return printrequired; }
            set { printrequired = value; }
        }
        #endregion
        #endregion
    }
}
namespace TalraVia.Poco
{
    /// <summary>
    /// Master definition of a charge element. ChargeDetail repeats most of these fields per line,
    /// but some of them have different numeric types, so the two classes cannot be copied member
    /// for member without conversion.
    /// </summary>
    [Serializable]
    public class ChargeElement : GB4Master
    {
        #region Constructor
        /// <summary>
        /// The implicit call to GB4Master's parameterless constructor runs before this empty body.
        /// Every field declared here starts at null or zero.
        /// </summary>
        public ChargeElement()
        {
        }
        #endregion
        #region Properties
        #region Id
        /// <summary>
        /// Separate from ChargeDetail.Id. A detail points to an element through its ChargeElement
        /// reference, not by storing this number.
        /// </summary>
        int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion        
        #region Code
        /// <summary>
        /// Neither Code nor Name is checked for uniqueness or emptiness here, so duplicates and
        /// nulls are stored as given.
        /// </summary>
        string code;
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }
        #endregion
        #region Name
        string name;
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion
        #region Nature
        /// <summary>
        /// Free text with no enforced set of values.
        /// </summary>
        string nature;
        public virtual string Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        #endregion
        #region Section
        string section;
        public virtual string Section
        {
            get { return section; }
            set { section = value; }
        }
        #endregion
        #region ValueType
        /// <summary>
        /// A byte holding 0 to 255. Nothing here relates it to DefaultInputValue or the data-field
        /// settings.
        /// </summary>
        byte valuetype;
        public virtual byte ValueType
        {
            get { return valuetype; }
            set { valuetype = value; }
        }
        #endregion
        #region InputType
        byte inputtype;
        public virtual byte InputType
        {
            get { return inputtype; }
            set { inputtype = value; }
        }
        #endregion
        #region OperationType
        /// <summary>
        /// Copying this byte into ChargeDetail.OperationType widens it, so 2 becomes 2.0. The
        /// reverse direction needs a cast.
        /// </summary>
        byte operationtype;
        public virtual byte OperationType
        {
            get { return operationtype; }
            set { operationtype = value; }
        }
        #endregion
        #region PartyAccountType
        byte partyaccounttype;
        public virtual byte PartyAccountType
        {
            get { return partyaccounttype; }
            set { partyaccounttype = value; }
        }
        #endregion
        #region PartyAccount
        Account partyaccount;
        public virtual Account PartyAccount
        {
            get { return partyaccount; }
            set { partyaccount = value; }
        }
        #endregion
        #region PartySubAccount
        Account partysubaccount;
        public virtual Account PartySubAccount
        {
            get { return partysubaccount; }
            set { partysubaccount = value; }
        }
        #endregion
        #region PartyLinkType
        /// <summary>
        /// For example, a ChargeDetail.PartyLinkType of 300 cast to byte in an unchecked context
        /// becomes 44 here, because only the low eight bits survive.
        /// </summary>
        byte partylinktype;
        public virtual byte PartyLinkType
        {
            get { return partylinktype; }
            set { partylinktype = value; }
        }
        #endregion
        #region ContraAccountType
        byte contraaccounttype;
        public virtual byte ContraAccountType
        {
            get { return contraaccounttype; }
            set { contraaccounttype = value; }
        }
        #endregion
        #region ContraAccount
        Account contraaccount;
        public virtual Account ContraAccount
        {
            get { return contraaccount; }
            set { contraaccount = value; }
        }
        #endregion
        #region ContraSubAccount
        Account contrasubaccount;
        public virtual Account ContraSubAccount
        {
            get { return contrasubaccount; }
            set { contrasubaccount = value; }
        }
        #endregion
        #region DefaultInputValue
        /// <summary>
        /// The default, minimum and maximum are independent doubles. Zero is what an unassigned
        /// value reads as.
        /// </summary>
        double defaultinputvalue;
        public virtual double DefaultInputValue
        {
            get { return defaultinputvalue; }
            set { defaultinputvalue = value; }
        }
        #endregion
        #region DefaultMinimumValue
        double defaultminimumvalue;
        public virtual double DefaultMinimumValue
        {
            get { return defaultminimumvalue; }
            set { defaultminimumvalue = value; }
        }
        #endregion
        #region DefaultMaximumValue
        double defaultmaximumvalue;
        public virtual double DefaultMaximumValue
        {
            get { return defaultmaximumvalue; }
            set { defaultmaximumvalue = value; }
        }
        #endregion        
        #region InputDataFieldId
        /// <summary>
        /// Kept as a plain int, like ChargeDetail.InputDataFieldId, while the minimum and maximum
        /// fields are object references.
        /// </summary>
        int inputdatafieldid;
        public virtual int InputDataFieldId
        {
            get { return inputdatafieldid; }
            set { inputdatafieldid = value; }
        }
        #endregion
        #region MinimumDataField
        Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField minimumdatafield;
        public virtual Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField MinimumDataField
        {
            get { return minimumdatafield; }
            set { minimumdatafield = value; }
        }
        #endregion
        #region MaximumDataField
        Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField maximumdatafield;
        public virtual Evrenia.FrameworkDAL.Poco.AddOnField.AddOnField MaximumDataField
        {
            get { return maximumdatafield; }
            set { maximumdatafield = value; }
        }
        #endregion
        #region LoadValidationType
        byte loadvalidationtype;
        public virtual byte LoadValidationType
        {
            get { return loadvalidationtype; }
            set { loadvalidationtype = value; }
        }
        #endregion
        #region ToleranceType
        byte tolerancetype;
        public virtual byte ToleranceType
        {
            get { return tolerancetype; }
            set { tolerancetype = value; }
        }
        #endregion
        #region TolerancePlusValue
        /// <summary>
        /// Plus and minus tolerances are set separately, and neither setter reads ToleranceType.
        /// </summary>
        double toleranceplusvalue;
        public virtual double TolerancePlusValue
        {
            get { return toleranceplusvalue; }
            set { toleranceplusvalue = value; }
        }
        #endregion
        #region ToleranceMinusValue
        double toleranceminusvalue;
        public virtual double ToleranceMinusValue
        {
            get { return toleranceminusvalue; }
            set { toleranceminusvalue = value; }
        }
        #endregion
        #region PartyAccountCriteriaConfig
        /// <summary>
        /// Held by reference. Assigning the same CriteriaConfig object to a ChargeDetail shares it
        /// rather than copying it.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.Criteria.CriteriaConfig partyaccountcriteriaconfig;
        public virtual Evrenia.FrameworkDAL.Poco.Criteria.CriteriaConfig PartyAccountCriteriaConfig
        {
            get { return partyaccountcriteriaconfig; }
            set { partyaccountcriteriaconfig = value; }
        }
        #endregion
        #region ContraAccountCriteriaConfig
        Evrenia.FrameworkDAL.Poco.Criteria.CriteriaConfig contraaccountcriteriaconfig;
        public virtual Evrenia.FrameworkDAL.Poco.Criteria.CriteriaConfig ContraAccountCriteriaConfig
        {
            get { return contraaccountcriteriaconfig; }
            set { contraaccountcriteriaconfig = value; }
        }
        #endregion
        #region DependsOnChargeElement
        /// <summary>
        /// A self-reference like ChargeDetail.DependsOnChargeElement. A chain of these can form a
        /// cycle, because nothing here checks for one.
        /// </summary>
        ChargeElement dependsonchargeelement;
        public virtual ChargeElement DependsOnChargeElement
        {
            get { return dependsonchargeelement; }
            set { dependsonchargeelement = value; }
        }
        #endregion
        #region Formula
        /// <summary>
        /// Same type as ChargeDetail.Formula, so assigning one to the other shares a single Formula
        /// object between element and line.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.Formula.Formula formula;
        public virtual Evrenia.FrameworkDAL.Poco.Formula.Formula Formula
        {
            get { return formula; }
            set { formula = value; }
        }
        #endregion
        #region PartyAccountMerge
        /// <summary>
        /// Stored as a byte with no check against the PartyAccount settings.
        /// </summary>
        byte partyaccountmerge;
        public virtual byte PartyAccountMerge
        {
            get { return partyaccountmerge; }
            set { partyaccountmerge = value; }
        }
        #endregion
        #region ContraAccountMerge
        byte contraaccountmerge;
        public virtual byte ContraAccountMerge
        {
            get { return contraaccountmerge; }
            set { contraaccountmerge = value; }
        }
        #endregion
        #region InputDataFieldType
        /// <summary>
        /// The three data-field type strings are independent of one another and of the field
        /// references, with no enforced vocabulary.
        /// </summary>
        string inputdatafieldtype;
        public virtual string InputDataFieldType
        {
            get { return inputdatafieldtype; }
            set { inputdatafieldtype = value; }
        }
        #endregion
        #region MinimumDataFieldType
        string minimumdatafieldtype;
        public virtual string MinimumDataFieldType
        {
            get { return minimumdatafieldtype; }
            set { minimumdatafieldtype = value; }
        }
        #endregion
        #region MaximumDataFieldType
        string maximumdatafieldtype;
        public virtual string MaximumDataFieldType
        {
            get { return maximumdatafieldtype; }
            set { maximumdatafieldtype = value; }
        }
        #endregion
        #endregion
    }
}
namespace TalraVia.Poco
{
    /// <summary>
    /// Header of a collection. Its totals are stored values and are not computed from the detail
    /// lines, so whoever changes the lines must update them too.
    /// </summary>
    [Serializable]
    public class Collection : GB4Transaction
    {
        #region Constructor
        /// <summary>
        /// GB4Transaction's parameterless constructor runs implicitly first. The totals start at 0
        /// and the dates at DateTime.MinValue.
        /// </summary>
        public Collection()
        {
        }
        #endregion
        #region Properties
        #region Id
        /// <summary>
        /// Zero until assigned. The detail lines do not copy this number; they hold the Collection
        /// object itself.
        /// </summary>
        int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
        #region OU
        /// <summary>
        /// The header's OU and each CollectionDetail.OU are set separately. Nothing here requires a
        /// line to match its header.
        /// </summary>
        OrganizationUnit ou;
        public virtual OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }
        #endregion
        #region Period
        /// <summary>
        /// Nothing here checks that Date falls within this Period, or that the Period is set at
        /// all.
        /// </summary>
        Period period;
        public virtual Period Period
        {
            get { return period; }
            set { period = value; }
        }
        #endregion
        #region BizTransactionType
        /// <summary>
        /// Null until assigned. The property and its type differ only in letter case, so take care
        /// when searching.
        /// </summary>
        BIZTransactionType biztransactiontype;
        public virtual BIZTransactionType BizTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }
        #endregion
        #region Number
        /// <summary>
        /// Free text with no format or uniqueness check in this class.
        /// </summary>
        string number;
        public virtual string Number
        {
            get { return number; }
            set { number = value; }
        }
        #endregion
        #region Date
        /// <summary>
        /// DateTime is a value type. An unset date reads as DateTime.MinValue, not null, so "no
        /// date" cannot be told apart from that value.
        /// </summary>
        DateTime date;
        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }
        #endregion
        #region ReferenceNumber
        string referencenumber;
        /// <summary>
        /// Independent of Number. Null, empty or a duplicate value is stored as given.
        /// </summary>
        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        #endregion
        #region ReferenceDate
        /// <summary>
        /// Reads DateTime.MinValue when unset. Nothing orders it against Date, so a reference date
        /// later than the collection date is accepted.
        /// </summary>
        DateTime referencedate;
        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        #endregion
        #region Trip
        /// <summary>
        /// Trip, SalesMan and Route are separate references, and nothing here checks that they
        /// belong together.
        /// </summary>
        Evrenia.LogisticsDAL.Poco.Trip trip;
        public virtual Evrenia.LogisticsDAL.Poco.Trip Trip
        {
            get { return trip; }
            set { trip = value; }
        }
        #endregion
        #region SalesMan
        Evrenia.PayrollDAL.Poco.Employee salesman;
        public virtual Evrenia.PayrollDAL.Poco.Employee SalesMan
        {
            get { return salesman; }
            set { salesman = value; }
        }
        #endregion
        #region Route
        /// <summary>
        /// Can differ from any route the assigned Trip carries, because the two setters are
        /// unrelated.
        /// </summary>
        Evrenia.LogisticsDAL.Poco.Route route;
        public virtual Evrenia.LogisticsDAL.Poco.Route Route
        {
            get { return route; }
            set { route = value; }
        }
        #endregion        
        #region TotalCashSalesAmount
        /// <summary>
        /// The amounts are binary doubles, so sums can carry rounding error; for example, 0.1 + 0.2
        /// != 0.3. Compare totals within a tolerance, not with ==.
        /// </summary>
        double totalcashsalesamount;
        public virtual double TotalCashSalesAmount
        {
            get { return totalcashsalesamount; }
            set { totalcashsalesamount = value; }
        }
        #endregion
        #region TotalCreditCollection
        /// <summary>
        /// Stored on its own, like the other totals, and not summed from lines whose Account or
        /// Instrument suggest credit.
        /// </summary>
        double totalcreditcollection;
        public virtual double TotalCreditCollection
        {
            get { return totalcreditcollection; }
            set { totalcreditcollection = value; }
        }
        #endregion
        #region TotalCollection
        /// <summary>
        /// Nothing derives this from the other two totals. After setting TotalCashSalesAmount to
        /// 100 and TotalCreditCollection to 50, this still reads 0 until 150 or any other value is
        /// assigned.
        /// </summary>
        double totalcollection;
        public virtual double TotalCollection
        {
            get { return totalcollection; }
            set { totalcollection = value; }
        }
        #endregion
        #region Remarks
        /// <summary>
        /// Free text. Null is returned when nothing was assigned.
        /// </summary>
        string remarks;
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        #endregion
        #region CollectionDetailArray
        /// <summary>
        /// Null until assigned, because the constructor creates no list. Check for null before
        /// enumerating or adding.
        /// </summary>
        private IList<CollectionDetail> collectiondetailarray;
        /// <summary>
        /// The setter stores the caller's list object itself, so later adds or removes through that
        /// list show up here. Replacing the list drops the old one without touching the lines'
        /// Collection references.
        /// </summary>
        public virtual IList<CollectionDetail> CollectionDetailArray
        {
            get { return collectiondetailarray; }
            set { collectiondetailarray = value; }
        }
        #endregion
        #endregion
    }
    /// <summary>
    /// One receipt line within a Collection. Its back-reference to the header is set independently
    /// of the header's list, so the two can disagree unless both are kept in step.
    /// </summary>
    [Serializable]
    public class CollectionDetail
    {
        #region Constructor
        /// <summary>
        /// Every reference starts null and every number at 0, including DetailStatus,
        /// IsAccountPosted and both voucher ids.
        /// </summary>
        public CollectionDetail()
        {
        }
        #endregion
        #region Properties
        #region Id
        int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion      
        #region Collection
        /// <summary>
        /// When this is set and the header's list also contains this line, the two objects refer to
        /// each other. A recursive walk of the graph that does not track visited objects never
        /// ends.
        /// </summary>
        Collection collection;
        public virtual Collection Collection
        {
            get { return collection; }
            set { collection = value; }
        }
        #endregion
        #region SlNo
        /// <summary>
        /// short, so the highest serial number is 32767.
        /// </summary>
        short slno;
        /// <summary>
        /// For example, (short)40000 in an unchecked context becomes -25536, so a count past 32767
        /// silently turns negative.
        /// </summary>
        public virtual short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        #endregion
        #region OU
        /// <summary>
        /// Set independently of the header's OU, so a line can name a different unit from its
        /// Collection.
        /// </summary>
        OrganizationUnit ou;
        public virtual OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }
        #endregion
        #region Party
        /// <summary>
        /// Party and PartyBranch are assigned separately, and nothing checks that the branch
        /// belongs to the party.
        /// </summary>
        Party party;
        public virtual Party Party
        {
            get { return party; }
            set { party = value; }
        }
        #endregion
        #region PartyBranch
        PartyBranch partybranch;
        public virtual PartyBranch PartyBranch
        {
            get { return partybranch; }
            set { partybranch = value; }
        }
        #endregion
        #region Account
        /// <summary>
        /// Separate from BankAccount below. The two can be null, equal or different, and nothing
        /// here compares them.
        /// </summary>
        Account account;
        public virtual Account Account
        {
            get { return account; }
            set { account = value; }
        }
        #endregion
        #region ProvisionalNumber
        /// <summary>
        /// Free text stored as given, with no relation enforced to any other number on the line or
        /// header.
        /// </summary>
        string provisionalnumber;
        public virtual string ProvisionalNumber
        {
            get { return provisionalnumber; }
            set { provisionalnumber = value; }
        }
        #endregion
        #region Instrument
        /// <summary>
        /// The Instrument reference and the InstrumentNumber, InstrumentDate, DrawnOnBank and
        /// DrawnOnBranch details are all set independently, so any of them can be filled while the
        /// others stay empty.
        /// </summary>
        Instrument instrument;
        public virtual Instrument Instrument
        {
            get { return instrument; }
            set { instrument = value; }
        }
        #endregion
        #region InstrumentNumber
        string instrumentnumber;
        public virtual string InstrumentNumber
        {
            get { return instrumentnumber; }
            set { instrumentnumber = value; }
        }
        #endregion
        #region InstrumentDate
        /// <summary>
        /// Unset, this reads as DateTime.MinValue, as with the header dates.
        /// </summary>
        DateTime instrumentdate;
        public virtual DateTime InstrumentDate
        {
            get { return instrumentdate; }
            set { instrumentdate = value; }
        }
        #endregion
        #region DrawnOnBank
        string drawnonbank;
        public virtual string DrawnOnBank
        {
            get { return drawnonbank; }
            set { drawnonbank = value; }
        }
        #endregion
        #region DrawnOnBranch
        string drawnonbranch;
        public virtual string DrawnOnBranch
        {
            get { return drawnonbranch; }
            set { drawnonbranch = value; }
        }
        #endregion        
        #region InstrumentFCAmount
        /// <summary>
        /// Nothing here computes InstrumentAmount from this and CurrecncyConversion. With 100 here
        /// and 1.5 there, InstrumentAmount still reads 0 until a caller assigns it.
        /// </summary>
        double instrumentfcamount;
        public virtual double InstrumentFCAmount
        {
            get { return instrumentfcamount; }
            set { instrumentfcamount = value; }
        }
        #endregion
        #region Currency
        /// <summary>
        /// Can be null while the foreign-currency amount and conversion hold non-zero values, since
        /// no setter checks the other.
        /// </summary>
        Currency currency;
        public virtual Currency Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        #endregion
        #region CurrecncyConversion
        /// <summary>
        /// A double read as given. Zero is what an unset conversion reads as, and multiplying by it
        /// yields 0.
        /// </summary>
        double currecncyconversion;
        public virtual double CurrecncyConversion
        {
            get { return currecncyconversion; }
            set { currecncyconversion = value; }
        }
        #endregion
        #region InstrumentAmount
        /// <summary>
        /// As a binary double it can carry rounding from whatever calculation produced it, so
        /// compare it within a tolerance.
        /// </summary>
        double instrumentamount;
        public virtual double InstrumentAmount
        {
            get { return instrumentamount; }
            set { instrumentamount = value; }
        }
        #endregion
        #region Particulars
        string particulars;
        public virtual string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }
        #endregion
        #region DetailStatus
        /// <summary>
        /// Starts at 0 on a new line. The meaning of each value is not defined in this class.
        /// </summary>
        byte detailstatus;
        public virtual byte DetailStatus
        {
            get { return detailstatus; }
            set { detailstatus = value; }
        }
        #endregion
        #region BankAccount
        /// <summary>
        /// Null until assigned and independent of Account above.
        /// </summary>
        Account bankaccount;
        public virtual Account BankAccount
        {
            get { return bankaccount; }
            set { bankaccount = value; }
        }
        #endregion
        #region IsAccountPosted
        /// <summary>
        /// Stored as a byte, so it can hold any value from 0 to 255, not just two states.
        /// </summary>
        byte isaccountposted;
        public virtual byte IsAccountPosted
        {
            get { return isaccountposted; }
            set { isaccountposted = value; }
        }
        #endregion
        #region AccountVoucherId
        /// <summary>
        /// Defaults to 0 when no voucher is linked. Code must treat 0 as "none" only if ids are
        /// never 0.
        /// </summary>
        int accountvoucherid;
        public virtual int AccountVoucherId
        {
            get { return accountvoucherid; }
            set { accountvoucherid = value; }
        }
        #endregion
        #region InterCompanyVoucherId
        /// <summary>
        /// Zero when unset, like AccountVoucherId, and set without regard to that field or to
        /// IsAccountPosted.
        /// </summary>
        int intercompanyvoucherid;
        public virtual int InterCompanyVoucherId
        {
            get { return intercompanyvoucherid; }
            set { intercompanyvoucherid = value; }
        }
        #endregion
        #endregion
    }
}
namespace TalraVia.Poco
{
    /// <summary>
    /// Colour master. A colour can be made of up to three other colours through FirstColor,
    /// SecondColor and ThirdColor.
    /// </summary>
    [Serializable]
    public class Color : GB4Master
    {
        #region Constructor
        /// <summary>
        /// GB4Master's parameterless constructor runs implicitly first. All three component colours
        /// start as null.
        /// </summary>
        public Color()
        {
        }
        #endregion
        #region Properties
        #region Id
        int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
        #region Code
        /// <summary>
        /// No uniqueness or format rule is applied to Code, Name or NameInNative here.
        /// </summary>
        string code;
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }
        #endregion
        #region Name
        string name;
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion
        #region NameInNative
        string nameinnative;
        public virtual string NameInNative
        {
            get { return nameinnative; }
            set { nameinnative = value; }
        }
        #endregion
        #region Type
        /// <summary>
        /// A byte with no check against IsTwistColor or against which component colours are set.
        /// </summary>
        byte type;
        public virtual byte Type
        {
            get { return type; }
            set { type = value; }
        }
        #endregion
        #region IsTwistColor
        /// <summary>
        /// Stored as a byte, so values other than 0 and 1 are accepted. Nothing requires components
        /// to be set when it is non-zero.
        /// </summary>
        byte istwistcolor;
        public virtual byte IsTwistColor
        {
            get { return istwistcolor; }
            set { istwistcolor = value; }
        }
        #endregion
        #region FirstColor
        /// <summary>
        /// A colour can refer to itself or form a loop through these three references. Code that
        /// walks them must guard against cycles.
        /// </summary>
        Color firstcolor;
        public virtual Color FirstColor
        {
            get { return firstcolor; }
            set { firstcolor = value; }
        }
        #endregion
        #region SecondColor
        /// <summary>
        /// Any of the three components may be null independently. SecondColor can be set while
        /// FirstColor is null.
        /// </summary>
        Color secondcolor;
        public virtual Color SecondColor
        {
            get { return secondcolor; }
            set { secondcolor = value; }
        }
        #endregion
        #region ThirdColor
        Color thirdcolor;
        public virtual Color ThirdColor
        {
            get { return thirdcolor; }
            set { thirdcolor = value; }
        }
        #endregion
        #region RGBValue1
        /// <summary>
        /// Three separate int components. Nothing here limits them to 0–255.
        /// </summary>
        int rgbvalue1;
        public virtual int RGBValue1
        {
            get { return rgbvalue1; }
            set { rgbvalue1 = value; }
        }
        #endregion
        #region RGBValue2
        /// <summary>
        /// Each component is an int set on its own. A value such as 300 or -1 is stored unchanged.
        /// </summary>
        int rgbvalue2;
        public virtual int RGBValue2
        {
            get { return rgbvalue2; }
            set { rgbvalue2 = value; }
        }
        #endregion
        #region RGBValue3
        int rgbvalue3;
        public virtual int RGBValue3
        {
            get { return rgbvalue3; }
            set { rgbvalue3 = value; }
        }
        #endregion
        #region ShadeType
        byte shadetype;
        public virtual byte ShadeType
        {
            get { return shadetype; }
            set { shadetype = value; }
        }
        #endregion
        #region DyeingLossPercentage
        /// <summary>
        /// No range is enforced. Whether 5 or 0.05 represents five percent is not fixed in this
        /// class.
        /// </summary>
        double dyeinglosspercentage;
        public virtual double DyeingLossPercentage
        {
            get { return dyeinglosspercentage; }
            set { dyeinglosspercentage = value; }
        }
        #endregion
        #region DyeingRate
        /// <summary>
        /// Independent of DyeingLossPercentage. Neither setter reads the other.
        /// </summary>
        double dyeingrate;
        public virtual double DyeingRate
        {
            get { return dyeingrate; }
            set { dyeingrate = value; }
        }
        #endregion
        #endregion
    }
}
namespace TalraVia.Poco 
{
    /// <summary>
    /// Not marked [Serializable], unlike the classes above, so binary serialization of this type,
    /// or of a graph that contains it, throws.
    /// </summary>
    public class CostCenterAllocation  
    {
        #region Constructor
        /// <summary>
        /// There is no base class beyond object, so nothing else runs. The entity references start
        /// null and the ids and serials start at 0.
        /// </summary>
        public CostCenterAllocation()
        {
        }
        #endregion
        #region Properties
        #region Id
        int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
        #region ObjectHeaderType
        /// <summary>
        /// The header entity and the object entity are separate references, so a row can name
        /// different entity kinds for header and object.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.Entity.Entity objectheadertype;
        public virtual Evrenia.FrameworkDAL.Poco.Entity.Entity ObjectHeaderType
        {
            get { return objectheadertype; }
            set { objectheadertype = value; }
        }
        #endregion
        #region ObjectHeaderId
        /// <summary>
        /// These ids are plain ints with no reference to the object they identify. They only have
        /// meaning together with the matching Entity property.
        /// </summary>
        int objectheaderid;
        public virtual int ObjectHeaderId
        {
            get { return objectheaderid; }
            set { objectheaderid = value; }
        }
        #endregion
        #region ObjectType
        /// <summary>
        /// Paired with ObjectId the same way ObjectHeaderType pairs with ObjectHeaderId. Setting
        /// one of a pair does not clear or check the other.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.Entity.Entity objecttype;
        public virtual Evrenia.FrameworkDAL.Poco.Entity.Entity ObjectType
        {
            get { return objecttype; }
            set { objecttype = value; }
        }
        #endregion
        #region ObjectId
        int objectid;
        public virtual int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }
        #endregion
        #region CostCategorySlno
        /// <summary>
        /// byte, so the category serial number ranges from 0 to 255. Slno below is a short, capped
        /// at 32767.
        /// </summary>
        byte costcategoryslno;
        public virtual byte CostCategorySlno
        {
            get { return costcategoryslno; }
            set { costcategoryslno = value; }
        }
        #endregion
        #region CostCategory
        /// <summary>
        /// Set separately from CostCategorySlno, with no check that the serial belongs to this
        /// category.
        /// </summary>
        Evrenia.AccountsDAL.Poco.CostCategory costcategory;
        public virtual Evrenia.AccountsDAL.Poco.CostCategory CostCategory
        {
            get { return costcategory; }
            set { costcategory = value; }
        }
        #endregion
        #region Slno
        /// <summary>
        /// For example, assigning (short)33000 in an unchecked context stores -32536.
        /// </summary>
        short slno;
        public virtual short Slno
        {
            get { return slno; }
            set { slno = value; }
        }
        #endregion
        #region CostCenter
        /// <summary>
        /// Nothing here checks that this cost centre sits under CostCategory. Either can be null
        /// while the other is set.
        /// </summary>
        Evrenia.AccountsDAL.Poco.CostCenter costcenter;
        public virtual Evrenia.AccountsDAL.Poco.CostCenter CostCenter
        {
            get { return costcenter; }
            set { costcenter = value; }
        }
        #endregion
        #region AllocatedQuantity
        /// <summary>
        /// A double per row. Nothing here totals or caps allocations across rows that share a
        /// header or object.
        /// </summary>
        double allocatedquantity;
        public virtual double AllocatedQuantity
        {
            get { return allocatedquantity; }
            set { allocatedquantity = value; }
        }
        #endregion

        #endregion
    }
}
namespace TalraVia.Poco
{
    /// <summary>
    /// Not marked [Serializable]. A count can be made of up to three other counts, and those
    /// references can form cycles, so traversal must guard against them.
    /// </summary>
    public class MCount : GB4Master
    {
        #region Constructor
        /// <summary>
        /// GB4Master's parameterless constructor runs implicitly first. FirstCount, SecondCount and
        /// ThirdCount start null.
        /// </summary>
        public MCount()
        {
        }
        #endregion
        #region Properties
        #region Id
        int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
        #region Code
        string code;
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }
        #endregion
        #region Name
        string name;
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion
        #region Type
        /// <summary>
        /// A byte with no enforced link to IsTwist or to which component counts are set.
        /// </summary>
        byte type;
        public virtual byte Type
        {
            get { return type; }
            set { type = value; }
        }
        #endregion
        #region Category
        /// <summary>
        /// Category, SubCategory and Item are independent references, so nothing checks that the
        /// sub-category or item lies within the category.
        /// </summary>
        ItemCategory category;
        public virtual ItemCategory Category
        {
            get { return category; }
            set { category = value; }
        }
        #endregion
        #region SubCategory
        ItemSubCategory subcategory;
        public virtual ItemSubCategory SubCategory
        {
            get { return subcategory; }
            set { subcategory = value; }
        }
        #endregion
        #region Item
        Item item;
        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }
        #endregion

        #region SingleCount
        /// <summary>
        /// A double stored as given, and not derived from the component counts.
        /// </summary>
        double singlecount;
        public virtual double SingleCount
        {
            get { return singlecount; }
            set { singlecount = value; }
        }
        #endregion
        #region IsTwist
        /// <summary>
        /// Stored as a byte, so any value from 0 to 255 is accepted. Setting it does not require
        /// FirstCount or the others to be filled.
        /// </summary>
        byte istwist;
        public virtual byte IsTwist
        {
            get { return istwist; }
            set { istwist = value; }
        }
        #endregion
        #region LengthPerKg
        /// <summary>
        /// LengthPerKg and WeightPerMeter are stored independently. Nothing here keeps one
        /// consistent with the other.
        /// </summary>
        double lengthperkg;
        public virtual double LengthPerKg
        {
            get { return lengthperkg; }
            set { lengthperkg = value; }
        }
        #endregion
        #region WeightPerMeter
        double weightpermeter;
        public virtual double WeightPerMeter
        {
            get { return weightpermeter; }
            set { weightpermeter = value; }
        }
        #endregion 
        #region FirstCount
        /// <summary>
        /// Any of the three component counts may be null independently of the others.
        /// </summary>
        MCount firstcount;
        public virtual MCount FirstCount
        {
            get { return firstcount; }
            set { firstcount = value; }
        }
        #endregion
        #region SecondCount
        MCount secondcount;
        public virtual MCount SecondCount
        {
            get { return secondcount; }
            set { secondcount = value; }
        }
        #endregion
        #region ThirdCount
        MCount thirdcount;
        public virtual MCount ThirdCount
        {
            get { return thirdcount; }
            set { thirdcount = value; }
        }
        #endregion
        #endregion
    }
}
namespace TalraVia.Poco 
{    
    /// <summary>
    /// Not marked [Serializable]. Counters form a tree through ParentCounter.
    /// </summary>
    public class Counter : GB4Master
    {
        #region Constructor
        /// <summary>
        /// GB4Master's parameterless constructor runs implicitly first. ParentCounter starts null
        /// and Levels starts at 0.
        /// </summary>
        public Counter()
        {
        }
        #endregion
        #region Properties
        #region Id
        int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
        #region Code
        /// <summary>
        /// No uniqueness check on Code or Name is made in this class.
        /// </summary>
        string code;
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }
        #endregion
        #region Name
        string name;
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion
        #region OrganizationUnit
        Evrenia.AdminDAL.Poco.OrganizationUnit organizationunit;
        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OrganizationUnit
        {
            get { return organizationunit; }
            set { organizationunit = value; }
        }
        #endregion
        #region TerminalId
        /// <summary>
        /// Free text with no format check, and independent of Store and OrganizationUnit.
        /// </summary>
        string terminalid;
        public virtual string TerminalId
        {
            get { return terminalid; }
            set { terminalid = value; }
        }
        #endregion
        #region Store
        /// <summary>
        /// Null until assigned. Nothing checks that the store belongs to the counter's
        /// OrganizationUnit.
        /// </summary>
        Store store;
        public virtual Store Store
        {
            get { return store; }
            set { store = value; }
        }
        #endregion
        #region ParentCounter
        /// <summary>
        /// Null when the counter has no parent. The setter accepts the counter itself or a
        /// descendant, so an upward walk needs a cycle guard.
        /// </summary>
        Counter parentcounter;
        public virtual Counter ParentCounter
        {
            get { return parentcounter; }
            set { parentcounter = value; }
        }
        #endregion
        #region ParentCounterIds
        /// <summary>
        /// Stored as plain text beside ParentCounter and Levels. None of the three is updated when
        /// another changes, so they must be kept in step by whoever edits the hierarchy.
        /// </summary>
        string parentcounterids;
        public virtual string ParentCounterIds
        {
            get { return parentcounterids; }
            set { parentcounterids = value; }
        }
        #endregion
        #region Levels
        /// <summary>
        /// byte, so the depth is at most 255.
        /// </summary>
        byte levels;
        public virtual byte Levels
        {
            get { return levels; }
            set { levels = value; }
        }
        #endregion
        #region Supervisor
        /// <summary>
        /// Null until assigned. Nothing checks that a parent counter's supervisor relates to this
        /// one's.
        /// </summary>
        Evrenia.FrameworkDAL.Poco.User.User supervisor;
        public virtual Evrenia.FrameworkDAL.Poco.User.User Supervisor
        {
            get { return supervisor; }
            set { supervisor = value; }
        }
        #endregion
        #region Remarks
        /// <summary>
        /// Free text. Null is returned when nothing was assigned.
        /// </summary>
        string remarks;
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        #endregion

        #endregion


    }

}
