/*
 * Holds one item row beneath a ProductionDetail, listed in that detail's ProductionItemsArray and
 * pointing back to it through ProductionDetail. The same four quantity fields and the
 * StockPostType byte also appear on ProductionDetail, and nothing here sums these rows into the
 * parent's fields. Every accessor only stores or returns its field.
 */
namespace TalraVia.Poco
{
    public class ProductionItems
    {
        public ProductionItems()
        {
        }

        private int id;
        private ProductionDetail productiondetail;
        private short slno;
        /// <summary>
        /// A raw byte with no allowed values checked here, separate from StockPostType.
        /// </summary>
        private byte type;
        private Item item;
        private SKU sku;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;
        /// <summary>
        /// The four quantities are not checked against each other or against any total, and each
        /// may be zero or negative.
        /// </summary>
        private double goodquantity;
        private double rejectedquantity;
        private double reworkquantity;
        private double otherquantity;
        /// <summary>
        /// A short here, unlike the double PackQuantity on ProductionItem, so fractions are lost
        /// and values stop at 32767. A cast from a double must be explicit and truncates, so 12.7
        /// becomes 12.
        /// </summary>
        private short packquantity;
        /// <summary>
        /// Held per row as well as on ProductionDetail, and nothing copies the parent's value down.
        /// </summary>
        private byte stockposttype;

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

        public virtual ProductionDetail ProductionDetail
        {
            get
            {
                return productiondetail;
            }
            set
            {
                productiondetail = value;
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

        public virtual byte Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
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

        public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM UOM
        {
            get
            {
                return uom;
            }
            set
            {
                uom = value;
            }
        }

        public virtual double GoodQuantity
        {
            get
            {
                return goodquantity;
            }
            set
            {
                goodquantity = value;
            }
        }

        public virtual double RejectedQuantity
        {
            get
            {
                return rejectedquantity;
            }
            set
            {
                rejectedquantity = value;
            }
        }

        public virtual double ReworkQuantity
        {
            get
            {
                return reworkquantity;
            }
            set
            {
                reworkquantity = value;
            }
        }

        public virtual double OtherQuantity
        {
            get
            {
                return otherquantity;
            }
            set
            {
                otherquantity = value;
            }
        }

        public virtual short PackQuantity
        {
            get
            {
                return packquantity;
            }
            set
            {
                packquantity = value;
            }
        }

        public virtual byte StockPostType
        {
            get
            {
                return stockposttype;
            }
            set
            {
                stockposttype = value;
            }
        }

    }
}
