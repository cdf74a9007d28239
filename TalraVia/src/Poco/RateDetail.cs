/*
 * Holds one line of a Rate: the item and SKU priced, the FCRate amount and the currency it is in,
 * with a back-reference to its Rate header and a line number.
 */
namespace TalraVia.Poco
{
    public class RateDetail
    {
        public RateDetail()
        {
        }

        private int id;
        private Rate rate;
        private short slno;
        /// <summary>
        /// Item and SKU are separate references, and nothing checks that they match.
        /// </summary>
        private Item item;
        private SKU sku;
        /// <summary>
        /// A double read in this line's own Currency, so lines of one Rate may use different
        /// currencies, and nothing here converts between them.
        /// </summary>
        private double fcrate;
        private Evrenia.AdminDAL.Poco.Currency currency;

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

        public virtual Rate Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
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

        public virtual double FCRate
        {
            get
            {
                return fcrate;
            }
            set
            {
                fcrate = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.Currency Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
            }
        }

    }
}
