/*
 * Holds one row of a price list: its parent PriceList, serial number, price-list type, rate, a
 * Charge, plus and minus amounts, net rate, discount figures, a quantity band and the list of
 * PriceListCharges lines under it. Like the charge lines, it is a plain container of virtual
 * get/set properties with no validation. Totals such as NetRate are stored as given and are never
 * computed from the other fields here. The child list and the charge lines' back-references must
 * be kept consistent by the code that builds them.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    public class PriceListDetail
    {
        private Int64 id;
        private PriceList pricelist;
        private Int16 slno;
        private PriceListType pricelisttype;
        private double rate;
        /// <summary>
        /// The field is named charges but holds a single Charge, exposed through the Charges
        /// property.
        /// </summary>
        private Charge charges;
        private double amountplus;
        private double amountminus;
        /// <summary>
        /// Not derived from Rate, AmountPlus, AmountMinus or the discount fields. For example, Rate
        /// 100 and AmountMinus 10 leave NetRate at whatever was last assigned.
        /// </summary>
        private double netrate;
        private string remarks;

        /// <summary>
        /// DiscountPercent and DiscountAmount are stored independently. Setting one does not
        /// recompute the other.
        /// </summary>
        private double discountpercent;
        private double discountamount;

        /// <summary>
        /// Stays null until assigned, so readers must check for null before iterating. Each
        /// element's PriceListDetail is not set by this setter.
        /// </summary>
        private IList<PriceListCharges> pricelistchargesarray;


        /// <summary>
        /// FromQuantity and ToQuantity bound a quantity band. Nothing checks that From is less than
        /// or equal to To, or that bands across rows do not overlap.
        /// </summary>
        private double fromquantity;
        private double toquantity;

        public virtual Int64 Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual PriceList PriceList
        {
            get { return pricelist; }
            set { pricelist = value; }
        }

        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public virtual PriceListType PriceListType
        {
            get { return pricelisttype; }
            set { pricelisttype = value; }
        }

        public virtual double Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public virtual Charge Charges
        {
            get { return charges; }
            set { charges = value; }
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

        public virtual double NetRate
        {
            get { return netrate; }
            set { netrate = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual double DiscountPercent
        {
            get { return discountpercent; }
            set { discountpercent = value; }
        }

        public virtual double DiscountAmount
        {
            get { return discountamount; }
            set { discountamount = value; }
        }

        public virtual IList<PriceListCharges> PriceListChargesArray
        {
            get { return pricelistchargesarray; }
            set { pricelistchargesarray = value; }
        }

        public virtual double FromQuantity
        {
            get { return fromquantity; }
            set { fromquantity = value; }
        }

        public virtual double ToQuantity
        {
            get { return toquantity; }
            set { toquantity = value; }
        }


    }
}
