/*
 * Holds one charge line under a price-list detail row: a back-reference to that row, a serial
 * number, a currency with its conversion figure, three charge values, plus and minus amounts,
 * remarks and a ChargeDetail. Each member is a plain get/set over a private field, with no checks
 * and no derived values, so all arithmetic between these amounts happens in code outside this
 * class. The properties are virtual, so a derived type can intercept each read and write.
 */
using System;

namespace TalraVia.Poco
{
    public class PriceListCharges
    {
        private Int64 id;
        /// <summary>
        /// Back-reference to the owning row. PriceListDetail.PriceListChargesArray points the other
        /// way, and neither setter updates the other, so callers must set both sides.
        /// </summary>
        private PriceListDetail pricelistdetail;
        private Int16 slno;
        private Evrenia.AdminDAL.Poco.Currency currency;
        /// <summary>
        /// Stored as a plain double. Nothing in this class applies it to the amounts, and it starts
        /// at 0 until set.
        /// </summary>
        private double currencyconversion;
        /// <summary>
        /// CalcValue, CalculatedValue and InputValue are three independent doubles. None is derived
        /// from another here.
        /// </summary>
        private double calcvalue;
        private double calculatedvalue;
        private double inputvalue;
        /// <summary>
        /// AmountPlus and AmountMinus are kept apart and never netted in this class.
        /// </summary>
        private double amountplus;
        private double amountminus;
        private string remarks;
        private ChargeDetail chargedetail;

        public virtual Int64 Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual PriceListDetail PriceListDetail
        {
            get { return pricelistdetail; }
            set { pricelistdetail = value; }
        }

        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.Currency Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        public virtual double CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }

        public virtual double CalcValue
        {
            get { return calcvalue; }
            set { calcvalue = value; }
        }

        public virtual double InputValue
        {
            get { return inputvalue; }
            set { inputvalue = value; }
        }

        public virtual double CalculatedValue
        {
            get { return calculatedvalue; }
            set { calculatedvalue = value; }
        }

        public virtual double AmountPlus
        {
            get { return amountplus; }
            set { amountplus = value; }
        }

        public virtual double AmountMinus
        {
            get { return amountminus; }
            set { amountminus = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual ChargeDetail ChargeDetail
        {
            get { return chargedetail; }
            set { chargedetail = value; }
        }



    }
}
