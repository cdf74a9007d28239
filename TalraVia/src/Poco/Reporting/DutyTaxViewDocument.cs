/*
 * Holds one row of duty and tax figures for a document: an Int32 document id and SlNo, plus many
 * double values. The doubles are named as inputs, amounts, calculated-on bases, a taxable value
 * and sales and purchase rates. Every property is a virtual pass-through to its own private field,
 * so nothing here is computed, validated or cross-checked. Whoever fills the object must keep
 * related values consistent. A new instance reports 0 for every member until it is assigned.
 */
using System;


namespace TalraVia.Poco.Reporting
{
    public class DutyTaxViewDocument
    {
        /// <summary>
        /// The constructor adds nothing to default initialization, so each Int32 field starts at 0
        /// and each double at 0.0; a 0 can therefore mean either never set or a real zero.
        /// </summary>
        public DutyTaxViewDocument() { }
        /// <summary>
        /// As an Int32, the id is capped at 2,147,483,647, and nothing in this class validates the
        /// value it holds.
        /// </summary>
        private Int32 documentid;
        /// <summary>
        /// The Input fields from here to othersinput are stored separately from the matching Amount
        /// fields below, and setting one never updates another.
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
        /// Amounts are binary floating-point doubles, so sums of them can drift: 0.1 + 0.2 gives
        /// 0.30000000000000004, which matters when totals are compared for equality or printed
        /// without rounding.
        /// </summary>
        private double predutyamount;
        /// <summary>
        /// This base sits apart from the duty amounts that follow, and no amount is derived from it
        /// here; a base and its amounts agree only if the code that sets them makes them agree.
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
        /// Like dutycalculatedon, this is a stored figure only, and taxstamount and the other tax
        /// amounts are not computed from it.
        /// </summary>
        private double taxcalculatedon;
        private double taxstamount;
        private double taxscamount;
        private double taxascamount;
        private double othersamount;
        /// <summary>
        /// The fields from cgstinput to igsttcsininput hold inputs and those from cgstamount to
        /// igsttcsamount hold amounts; each has its own property and none reads another field.
        /// </summary>
        private double cgstinput;
        private double sgstinput;
        private double igstinput;
        private double cessgstinput;
        private double cgstininput;
        private double sgstininput;
        private double igstininput;
        private double cessgstininput;
        private double sgsttcsinput;
        private double cgsttcsinput;
        private double igsttcsininput;
        private double cgstamount;
        private double sgstamount;
        private double igstamount;
        private double cessgstamount;
        private double cgstinamount;
        private double sgstinamount;
        private double igstinamount;
        private double cessgstinamount;
        private double cgsttcsamount;
        private double sgsttcsamount;
        private double igsttcsamount;
        /// <summary>
        /// This value is stored as given and is never checked against the cgst, sgst or igst
        /// amounts or against either rate.
        /// </summary>
        private double taxablevalue;
        /// <summary>
        /// Nothing enforces uniqueness or a starting value here, so duplicate or zero values pass
        /// through unchanged.
        /// </summary>
        private Int32 slno;
        /// <summary>
        /// The rate is a plain double with no unit fixed by this class, so whether 18 or 0.18 is
        /// held depends on the setting code; no calculation here uses it.
        /// </summary>
        private double salestaxrate;
        private double purchasetaxrate;
        /// <summary>
        /// Because each property is virtual, a subclass can override it; otherwise get returns
        /// exactly what the last set stored, with no rounding or range check.
        /// </summary>
        public virtual Int32 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public virtual Int32 DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        /// <summary>
        /// Negative values are accepted too, since the setter performs no check.
        /// </summary>
        public virtual double PreDutyInput
        {
            get { return predutyinput; }
            set { predutyinput = value; }
        }

        public virtual double DutyBEDInput
        {
            get { return dutybedinput; }
            set { dutybedinput = value; }
        }
        public virtual double DutyAEDInput
        {
            get { return dutyaedinput; }
            set { dutyaedinput = value; }
        }
        public virtual double DutySEDInput
        {
            get { return dutysedinput; }
            set { dutysedinput = value; }
        }
        public virtual double DutyCESSInput
        {
            get { return dutycessinput; }
            set { dutycessinput = value; }
        }
        public virtual double DutyHEDInput
        {
            get { return dutyhedinput; }
            set { dutyhedinput = value; }
        }
        public virtual double DutySERTaxInput
        {
            get { return dutysertaxinput; }
            set { dutysertaxinput = value; }
        }
        public virtual double PreTaxInput
        {
            get { return pretaxinput; }
            set { pretaxinput = value; }
        }
        public virtual double TaxSTInput
        {
            get { return taxstinput; }
            set { taxstinput = value; }
        }
        public virtual double TaxSCInput
        {
            get { return taxscinput; }
            set { taxscinput = value; }
        }
        public virtual double TaxASCInput
        {
            get { return taxascinput; }
            set { taxascinput = value; }
        }
        public virtual double OthersInput
        {
            get { return othersinput; }
            set { othersinput = value; }
        }
        public virtual double PreDutyAmount
        {
            get { return predutyamount; }
            set { predutyamount = value; }
        }
        /// <summary>
        /// Setting this base leaves DutyBEDAmount and the other duty amounts unchanged, so a change
        /// to the base is not reflected in them.
        /// </summary>
        public virtual double DutyCalculatedOn
        {
            get { return dutycalculatedon; }
            set { dutycalculatedon = value; }
        }
        public virtual double DutyBEDAmount
        {
            get { return dutybedamount; }
            set { dutybedamount = value; }
        }
        public virtual double DutyAEDAmount
        {
            get { return dutyaedamount; }
            set { dutyaedamount = value; }
        }
        public virtual double DutySEDAmount
        {
            get { return dutysedamount; }
            set { dutysedamount = value; }
        }
        public virtual double DutyCESSAmount
        {
            get { return dutycessamount; }
            set { dutycessamount = value; }
        }
        public virtual double DutyHEDAmount
        {
            get { return dutyhedamount; }
            set { dutyhedamount = value; }
        }
        public virtual double DutySERTaxAmount
        {
            get { return dutysertaxamount; }
            set { dutysertaxamount = value; }
        }

        public virtual double PreTaxAmount
        {
            get { return pretaxamount; }
            set { pretaxamount = value; }
        }
        /// <summary>
        /// Changing this base likewise leaves TaxSTAmount, TaxSCAmount and TaxASCAmount untouched.
        /// </summary>
        public virtual double TaxCalculatedOn
        {
            get { return taxcalculatedon; }
            set { taxcalculatedon = value; }
        }
        public virtual double TaxSTAmount
        {
            get { return taxstamount; }
            set { taxstamount = value; }
        }
        public virtual double TaxSCAmount
        {
            get { return taxscamount; }
            set { taxscamount = value; }
        }
        public virtual double TaxASCAmount
        {
            get { return taxascamount; }
            set { taxascamount = value; }
        }
        public virtual double OthersAmount
        {
            get { return othersamount; }
            set { othersamount = value; }
        }

        /// <summary>
        /// This property exposes cgstinput under an all-capitals name, and code that binds
        /// properties by name must use this exact spelling, because C# member names are
        /// case-sensitive.
        /// </summary>
        public virtual double CGSTINPUT
        {
            get { return cgstinput; }
            set { cgstinput = value; }
        }
        public virtual double SGSTINPUT
        {
            get { return sgstinput; }
            set { sgstinput = value; }
        }
        public virtual double IGSTINPUT
        {
            get { return igstinput; }
            set { igstinput = value; }
        }
        public virtual double CESSGSTINPUT
        {
            get { return cessgstinput; }
            set { cessgstinput = value; }
        }
        public virtual double CGSTININPUT
        {
            get { return cgstininput; }
            set { cgstininput = value; }
        }
        public virtual double SGSTININPUT
        {
            get { return sgstininput; }
            set { sgstininput = value; }
        }
        public virtual double IGSTININPUT
        {
            get { return igstininput; }
            set { igstininput = value; }
        }
        public virtual double CESSGSTININPUT
        {
            get { return cessgstininput; }
            set { cessgstininput = value; }
        }
        public virtual double SGSTTCSINPUT
        {
            get { return sgsttcsinput; }
            set { sgsttcsinput = value; }
        }
        public virtual double CGSTTCSINPUT
        {
            get { return cgsttcsinput; }
            set { cgsttcsinput = value; }
        }
        public virtual double IGSTTCSININPUT
        {
            get { return igsttcsininput; }
            set { igsttcsininput = value; }
        }
        public virtual double CGSTAMOUNT
        {
            get { return cgstamount; }
            set { cgstamount = value; }
        }
        public virtual double SGSTAMOUNT
        {
            get { return sgstamount; }
            set { sgstamount = value; }
        }
        public virtual double IGSTAMOUNT
        {
            get { return igstamount; }
            set { igstamount = value; }
        }
        public virtual double CESSGSTAMOUNT
        {
            get { return cessgstamount; }
            set { cessgstamount = value; }
        }
        public virtual double CGSTINAMOUNT
        {
            get { return cgstinamount; }
            set { cgstinamount = value; }
        }
        public virtual double SGSTINAMOUNT
        {
            get { return sgstinamount; }
            set { sgstinamount = value; }
        }
        public virtual double IGSTINAMOUNT
        {
            get { return igstinamount; }
            set { igstinamount = value; }
        }
        public virtual double CESSGSTINAMOUNT
        {
            get { return cessgstinamount; }
            set { cessgstinamount = value; }
        }
        /// <summary>
        /// The getter returns the stored value; it is not a sum of any amount properties.
        /// </summary>
        public virtual double TAXABLEVALUE
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }
        public virtual double CGSTTCSAMOUNT
        {
            get { return cgsttcsamount; }
            set { cgsttcsamount = value; }
        }
        public virtual double SGSTTCSAMOUNT
        {
            get { return sgsttcsamount; }
            set { sgsttcsamount = value; }
        }
        public virtual double IGSTTCSAMOUNT
        {
            get { return igsttcsamount; }
            set { igsttcsamount = value; }
        }
        /// <summary>
        /// The sales and purchase rates are independent doubles, and setting one changes neither
        /// the other nor any amount.
        /// </summary>
        public virtual double SALESTAXRATE
        {
            get { return salestaxrate; }
            set { salestaxrate = value; }
        }
        public virtual double PURCHASETAXRATE
        {
            get { return purchasetaxrate; }
            set { purchasetaxrate = value; }
        }
    }
}
