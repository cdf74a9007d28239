/*
 * Holds one line of a charge's detail for reporting as a flat set of fields, each read and written
 * through a virtual property with no logic in between. A ChargeReport groups these lines in its
 * ChargeDetailArray, and the ChargeElement reference links each line to a ChargeElementReport
 * object. Nothing here computes, checks or orders values. A new instance therefore keeps zeros and
 * nulls until a caller assigns them.
 */
namespace TalraVia.Poco.Reporting
{
    public class ChargeDetailReport
    {
        /// <summary>
        /// Numeric fields start at 0, and string and object fields start at null, on a new
        /// instance; no constructor sets anything else.
        /// </summary>
        int id; //CrDid
        /// <summary>
        /// Stored apart from any ChargeReport that lists this line, so this class does not keep it
        /// equal to that report's Id.
        /// </summary>
        int chargeid; //CrDchargeid
        int slno; //CrDslno
        string section; //CrDsection 
        ChargeElementReport chargeelement; //CrDchargeelement
        int formulaid; //CrDformulaid
        /// <summary>
        /// Declared double rather than an integer type, so whatever numeric code a caller stores
        /// here is kept as a floating-point value.
        /// </summary>
        double operationtype; //CrDoperationtype
        string chargenature; //CrDchargenature
        double includeincost; // CrDincludeincost
        double includeinrealisation; // CrDincludeinrealisation
        /// <summary>
        /// The byte fields hold only 0 to 255, and assigning a wider integer to them needs an
        /// explicit cast.
        /// </summary>
        byte inputvaluetype; //CrDinputvaluetype
        byte inputtype; //CrDinputtype
        double defaultinputvalue; //CrDdefaultinputvalue
        double defaultminimumvalue; //CrDdefaultminimumvalue
        double defaultmaximumvalue; //CrDdefaultmaximumvalue
        string inputdatafieldtype; //CrDinputdatafieldtype
        byte printrequired; //CrDprintrequired
        byte partyaccounttype; //CrDpartyaccounttype

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual int ChargeId
        {
            get { return chargeid; }
            set { this.chargeid = value; }
        }
        public virtual int SlNo
        {
            get { return slno; }
            set { this.slno = value; }
        }
        public virtual string Section
        {
            get { return section; }
            set { this.section = value; }
        }
        /// <summary>
        /// Returns the stored reference itself, so changes made through it affect the same
        /// ChargeElementReport that any other holder sees; it is null until assigned.
        /// </summary>
        public virtual ChargeElementReport ChargeElement
        {
            get { return chargeelement; }
            set { this.chargeelement = value; }
        }
        public virtual int FormulaId
        {
            get { return formulaid; }
            set { this.formulaid = value; }
        }
        public virtual double OperationType
        {
            get { return operationtype; }
            set { this.operationtype = value; }
        }
        public virtual string ChargeNature
        {
            get { return chargenature; }
            set { this.chargenature = value; }
        }
        /// <summary>
        /// include in cost
        /// </summary>
        public virtual double IncludeInCost
        {
            get { return includeincost; }
            set { this.includeincost = value; }
        }
        /// <summary>
        /// include in realisation
        /// </summary>
        public virtual double IncludeInRealisation
        {
            get { return includeinrealisation; }
            set { this.includeinrealisation = value; }
        }

        public virtual byte InputValueType
        {
            get { return inputvaluetype; }
            set { this.inputvaluetype = value; }
        }
        public virtual byte InputType
        {
            get { return inputtype; }
            set { this.inputtype = value; }
        }
        public virtual double DefaultInputValue
        {
            get { return defaultinputvalue; }
            set { this.defaultinputvalue = value; }
        }
        /// <summary>
        /// Minimum, maximum and default are independent fields, and nothing ensures minimum ≤
        /// default ≤ maximum; for example, 10, 5 and 7 would all be stored as given.
        /// </summary>
        public virtual double DefaultMinimumValue
        {
            get { return defaultminimumvalue; }
            set { this.defaultminimumvalue = value; }
        }
        public virtual double DefaultMaximumValue
        {
            get { return defaultmaximumvalue; }
            set { this.defaultmaximumvalue = value; }
        }
        public virtual string InputDataFieldType
        {
            get { return inputdatafieldtype; }
            set { this.inputdatafieldtype = value; }
        }
        public virtual byte PrintRequired
        {
            get { return printrequired; }
            set { this.printrequired = value; }
        }
        public virtual byte PartyAccountType
        {
            get { return partyaccounttype; }
            set { this.partyaccounttype = value; }
        }
    }
}
