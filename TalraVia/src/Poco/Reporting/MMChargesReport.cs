/*
 * Holds one charge line with its amounts, currency and account ids, plus three amount-in-words
 * strings. The words are built only inside the Currency setter. That setter turns the current
 * InputValue, CalculatedValue and FCCalculatedValue into strings and passes each, with the
 * currency's Code, to Common.ChangeToWords. The amounts therefore have to be assigned before
 * Currency. Changing an amount afterwards leaves its words stale until Currency is assigned again,
 * even with the same object.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.Poco.Reporting
{
    public class MMChargesReport
    {
        private int id;
        private int documentid;
        private int documentdetailid;
        private short slno;
        private FormulaReport formula;
        private double inputvalue;
        private byte inputtype;
        private double calculatedon;
        private double calculatedvalue;
        private double amountplus;
        private double amountminus;
        private int formulaid;
        private double chargedetailoperationtype;
        private int chargeslno;
        private ChargeDetailReport chargedetail;
        private CurrencyReport currency;
        private double currencyconversion;
        private double fccalculatedvalue;
        private int partyaccountid;
        private int contraaccountid;
        /// <summary>
        /// These are public fields, not properties. The Currency setter writes them, but any caller
        /// can also overwrite them directly.
        /// </summary>
        public String InputValueInWords;
        public String CalculatedValueInWords;
        public String FCCalculatedValueInWords;

        public virtual int Id { get { return id; } set { id = value; } }
        /// <summary>
        /// ChargeSlNo is an int while SlNo is a short, and the two are stored independently.
        /// </summary>
        public virtual int ChargeSlNo { get { return chargeslno; } set { chargeslno = value; } }
        public virtual int DocumentId { get { return documentid; } set { documentid = value; } }
        public virtual int DocumentDetailId { get { return documentdetailid; } set { documentdetailid = value; } }
        public virtual short SlNo { get { return slno; } set { slno = value; } }
        /// <summary>
        /// Formula and FormulaId are separate, so setting one does not update the other.
        /// </summary>
        public virtual FormulaReport Formula { get { return formula; } set { formula = value; } }    
        public virtual double InputValue { get { return inputvalue; } set { inputvalue = value; } }    
        public virtual byte InputType { get { return inputtype; } set { inputtype = value; } }    
        public virtual double CalculatedOn { get { return calculatedon; } set { calculatedon = value; } }    
        public virtual double CalculatedValue { get { return calculatedvalue; } set { calculatedvalue = value; } }    
        public virtual double AmountPlus { get { return amountplus; } set { amountplus = value; } }    
        public virtual double AmountMinus { get { return amountminus; } set { amountminus = value; } }    
        public virtual int FormulaId { get { return formulaid; } set { formulaid = value; } }    
        public virtual double ChargeDetailOperationType { get { return chargedetailoperationtype; } set { chargedetailoperationtype = value; } }    
        public virtual ChargeDetailReport ChargeDetail { get { return chargedetail; } set { chargedetail = value; } }    
        public virtual CurrencyReport Currency
        {
            get
            {
                return currency;
            }
            // A null currency clears the words, since there is no code to build them with.
            set
            {
                currency = value;
                if (value == null)
                {
                    InputValueInWords = null;
                    CalculatedValueInWords = null;
                    FCCalculatedValueInWords = null;
                    return;
                }
                // Convert.ToString on a double formats with the current culture. For example,
                // 1234.5 becomes "1234.5" where the decimal separator is a point and "1234,5"
                // where it is a comma, before ChangeToWords sees it.
                InputValueInWords = Common.ChangeToWords(Convert.ToString(InputValue), value.Code);
                CalculatedValueInWords = Common.ChangeToWords(Convert.ToString(CalculatedValue), value.Code);
                FCCalculatedValueInWords = Common.ChangeToWords(Convert.ToString(FCCalculatedValue), value.Code);
            }
        } 
        public virtual double CurrencyConversion { get { return currencyconversion; } set { currencyconversion = value; } }    
        public virtual double FCCalculatedValue { get { return fccalculatedvalue; } set { fccalculatedvalue = value; } }    
        public virtual int PartyAccountId { get { return partyaccountid; } set { partyaccountid = value; } }    
        public virtual int ContraAccountId { get { return contraaccountid; } set { contraaccountid = value; } }  

        /// <summary>
        /// This instance field has an initializer, so each MMChargesReport creates its own
        /// CommonFunctionFrameDAL. It is in place before any constructor body or property setter
        /// runs, which lets the Currency setter use it straight away.
        /// </summary>
        ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
    }
}
