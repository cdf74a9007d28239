/*
 * Holds one item line of a scheme: a serial number, an item and SKU or a criteria config with a
 * query string, and a from and to range. It also holds a discount percent or amount with a
 * byte-coded discount type, and the list of free lines under it. Properties pass straight through
 * to fields with no checks or calculation.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Criteria;

namespace TalraVia.Poco
{
    public  class SchemeItem
    {
        #region Variables

        private int id;
        private Scheme scheme;
        /// <summary>
        /// A short, so -32768 to 32767; nothing here keeps it unique within the scheme.
        /// </summary>
        private short slno;
        private Item item;
        private SKU sku;
        /// <summary>
        /// RangeFrom and RangeTo are stored as given. Nothing checks that RangeFrom is at most
        /// RangeTo, and nothing here decides whether the bounds are inclusive.
        /// </summary>
        private double rangefrom;
        private double rangeto;
        /// <summary>
        /// Percent and amount are independent doubles and neither is derived from the other. Which
        /// one applies is not chosen here from discountpertype.
        /// </summary>
        private double discountpercent;
        private double discountamount;
        private byte discountpertype;
        /// <summary>
        /// Null until assigned. Each SchemeFree holds its own SchemeItem and Scheme references,
        /// which assigning this list does not set.
        /// </summary>
        private IList<SchemeFree> schemefreedetailarray;
        private CriteriaConfig itemcriteria;
        /// <summary>
        /// Plain text kept beside itemcriteria; nothing here runs it or checks it against Item or
        /// SKU.
        /// </summary>
        private string itemquery;
        #endregion
        #region Properties

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public virtual Scheme Scheme
        {
            get
            {
                return scheme;
            }
            set
            {
                scheme = value;
            }
        }

        public virtual short SlNo
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }

        public virtual Item Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }
        public virtual SKU SKU
        {
            get
            {
                return sku;
            }
            set
            {
                sku = value;
            }
        }
        public virtual double RangeFrom
        {
            get
            {
                return rangefrom;
            }
            set
            {
                rangefrom = value;
            }
        }
        public virtual double RangeTo
        {
            get
            {
                return rangeto;
            }
            set
            {
                rangeto = value;
            }
        }
        public virtual double DiscountPercent
        {
            get
            {
                return discountpercent;
            }
            set
            {
                discountpercent = value;
            }
        }
        public virtual double DiscountAmount
        {
            get
            {
                return discountamount;
            }
            set
            {
                discountamount = value;
            }
        }
        public virtual byte DiscountPerType
        {
            get
            {
                return discountpertype;
            }
            set
            {
                discountpertype = value;
            }
        }
        public virtual IList<SchemeFree> SchemeFreeDetailArray
        {
            get
            {
                return schemefreedetailarray;
            }
            set
            {
                schemefreedetailarray = value;
            }
        }

        public virtual CriteriaConfig ItemCriteria
        {
            get
            {
                return itemcriteria;
            }
            set
            {
                itemcriteria = value;
            }
        }
        public virtual string ItemQuery
        {
            get
            {
                return itemquery;
            }
            set
            {
                itemquery = value;
            }
        }
        #endregion
    }
}
