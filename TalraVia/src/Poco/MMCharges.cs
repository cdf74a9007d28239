/*
 * Carries one charge line against a document header and one of its lines, ordered by a short
 * serial. It records the Formula applied, an input value and its type, a CalculatedOn base and
 * CalculatedValue, plus and minus amounts, a foreign-currency value with its Currency and
 * conversion rate, party and contra accounts, reason, remarks and a user. Every member is a
 * virtual get/set pair over a private field, so each figure must arrive already worked out by the
 * caller.
 */
using Evrenia.FrameworkDAL.Poco.Formula;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.User;
namespace TalraVia.Poco

{
    public class MMCharges    {
        #region Properties
        int id;
        MMHead document;
        MMDetail documentdetail;
        short slno;
		Formula formula;
        double inputvalue;
        byte inputtype;
        double calculatedon;
        double calculatedvalue;
        double amountplus;
        double amountminus;
		ChargeDetail chargedetail;
        double fccalculatedvalue;
		Currency currency;
        double currencyconversion;
		Account partyaccount;
		Account contraaccount;
        string reason;
        string remarks;
		User person;
        public virtual int Id            {
            get { return this.id; }
            set { this.id = value; }
        }
        public virtual MMHead Document            {
            get { return this.document; }
            set { this.document = value; }
        }
        public virtual MMDetail DocumentDetail            {
            get { return this.documentdetail; }
            set { this.documentdetail = value; }
        }
        public virtual short SlNo            {
            get { return this.slno; }
            set { this.slno = value; }
        }
        public virtual Formula Formula            {
            get { return this.formula; }
            set { this.formula = value; }
        }
        public virtual double InputValue            {
            get { return this.inputvalue; }
            set { this.inputvalue = value; }
        }
        /// <summary>
        /// InputType is a raw byte with no enum or check here, so any value from 0 to 255 is
        /// accepted as is.
        /// </summary>
        public virtual byte InputType            {
            get { return this.inputtype; }
            set { this.inputtype = value; }
        }
        public virtual double CalculatedOn            {
            get { return this.calculatedon; }
            set { this.calculatedon = value; }
        }
        public virtual double CalculatedValue            {
            get { return this.calculatedvalue; }
            set { this.calculatedvalue = value; }
        }
        /// <summary>
        /// AmountPlus and AmountMinus are separate doubles; nothing here keeps them consistent with
        /// CalculatedValue or stops both from being nonzero at once.
        /// </summary>
        public virtual double AmountPlus            {
            get { return this.amountplus; }
            set { this.amountplus = value; }
        }
        public virtual double AmountMinus            {
            get { return this.amountminus; }
            set { this.amountminus = value; }
        }
        public virtual ChargeDetail ChargeDetail            {
            get { return this.chargedetail; }
            set { this.chargedetail = value; }
        }
        /// <summary>
        /// FCCalculatedValue, CurrencyConversion and CalculatedValue are stored independently;
        /// setting one never updates another, so a rate change means setting the matching value
        /// too.
        /// </summary>
        public virtual double FCCalculatedValue            {
            get { return this.fccalculatedvalue; }
            set { this.fccalculatedvalue = value; }
        }
        public virtual Currency Currency            {
            get { return this.currency; }
            set { this.currency = value; }
        }
        public virtual double CurrencyConversion            {
            get { return this.currencyconversion; }
            set { this.currencyconversion = value; }
        }
        /// <summary>
        /// PartyAccount and ContraAccount are two separate Account references, and either can be
        /// left null since no constructor or setter requires them.
        /// </summary>
        public virtual Account PartyAccount            {
            get { return this.partyaccount; }
            set { this.partyaccount = value; }
        }
        public virtual Account ContraAccount            {
            get { return this.contraaccount; }
            set { this.contraaccount = value; }
        }
        /// <summary>
        /// Reason and Remarks stay null until set.
        /// </summary>
        public virtual string Reason            {
            get { return this.reason; }
            set { this.reason = value; }
        }
        public virtual string Remarks            {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
        public virtual User Person            {
            get { return this.person; }
            set { this.person = value; }
        }
        #endregion
    }

}
