/*
 * Holds one free-goods or discount line under a scheme item. It stores a serial number, a
 * byte-coded free type, a free item and SKU with quantity, a discount percent and amount, and an
 * in-lieu amount. It also stores a criteria config with a query string for choosing free items.
 * Properties pass straight through to fields with no checks or calculation.
 */
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Criteria;

namespace TalraVia.Poco
{
    public  class SchemeFree
    {
        #region Variables

        private int id;
        /// <summary>
        /// The SchemeItem and the Scheme are stored separately. Nothing here checks that
        /// SchemeItem.Scheme is the same object as Scheme, so callers must set both consistently.
        /// </summary>
        private SchemeItem schemeitem;
        private Scheme scheme;
        private short slno;
        /// <summary>
        /// Raw byte, so any value from 0 to 255 is accepted. Nothing here decides which of the
        /// item, quantity, discount or in-lieu fields apply for a given value.
        /// </summary>
        private byte freetype;
        private Item freeitem;
        private SKU freesku;
        private double freequantity;
        /// <summary>
        /// Percent and amount are stored independently and neither is derived from the other.
        /// Percent values below 0 or above 100 are accepted.
        /// </summary>
        private double discountpercent;
        private double discountamount;
        private double inlieuamount;
        private CriteriaConfig freeitemcriteria;
        /// <summary>
        /// Stored as plain text alongside freeitemcriteria; nothing here runs it or checks it
        /// against the criteria.
        /// </summary>
        private string freeitemquery;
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
        public virtual SchemeItem SchemeItem
        {
            get
            {
                return schemeitem;
            }
            set
            {
                schemeitem = value;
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

        public virtual byte FreeType
        {
            get
            {
                return freetype;
            }
            set
            {
                freetype = value;
            }
        }
    
        public virtual Item FreeItem
        {
            get
            {
                return freeitem;
            }
            set
            {
                freeitem = value;
            }
        }
        public virtual SKU FreeSKU
        {
            get
            {
                return freesku;
            }
            set
            {
                freesku = value;
            }
        }
        public virtual double FreeQuantity
        {
            get
            {
                return freequantity;
            }
            set
            {
                freequantity = value;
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

        public virtual double InlieuAmount
        {
            get
            {
                return inlieuamount;
            }
            set
            {
                inlieuamount = value;
            }
        }

        public virtual CriteriaConfig FreeItemCriteria
        {
            get
            {
                return freeitemcriteria;
            }
            set
            {
                freeitemcriteria = value;
            }
        }
        public virtual string FreeItemQuery
        {
            get
            {
                return freeitemquery;
            }
            set
            {
                freeitemquery = value;
            }
        }
        #endregion
    }
}
