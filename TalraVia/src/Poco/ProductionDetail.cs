/*
 * Holds one line of a production record as plain state: a back-reference to its Production,
 * optional links to a plan line, process group, document line and indent line, the item and SKU
 * made, quantities split into good, rejected, rework and other, costs, meter readings and times.
 * It is the top of a chain: ProductionProcessArray holds ProductionProcess rows, each holding
 * ProductionOperation rows, each holding ProductionResource rows. ProductionItemsArray and
 * ProductionStoppageArray hang off it directly. Every accessor only reads or writes its backing
 * field, so no total, range or link is checked or kept in step here.
 */
namespace TalraVia.Poco
{
    /// <summary>
    /// Every member is virtual, so a subclass can override any accessor. The empty constructor
    /// leaves numbers at zero and references at null, including the three lists, so a caller must
    /// assign a list before adding to it.
    /// </summary>
    public class ProductionDetail
    {
        public ProductionDetail()
        {
        }

        private int id;
        /// <summary>
        /// The setter only stores the reference and does not touch the Production it points to, so
        /// listing this detail under its parent is the caller's job.
        /// </summary>
        private Production production;
        /// <summary>
        /// Kept as a short, so it holds values up to 32767, and nothing here checks that line
        /// numbers are unique or in order.
        /// </summary>
        private short slno;
        /// <summary>
        /// Held as a framework Entity object rather than a number, and nothing here ties its value
        /// to which of the link fields below is filled.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.Entity.Entity linktype;
        /// <summary>
        /// ProductionPlanDetail, ProcessGroup, DocumentDetail and IndentDetail are independent
        /// references: any mix of them may be set or left null, and nothing requires exactly one.
        /// </summary>
        private ProductionPlanDetail productionplandetail;
        private ProcessGroup processgroup;
        private MMDetail documentdetail;
        private IndentDetail indentdetail;
        private Item item;
        private SKU sku;
        /// <summary>
        /// Quantity has no unit of its own and is read against the UOM reference below; nothing
        /// converts it if the UOM is changed.
        /// </summary>
        private double quantity;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;
        private Evrenia.AdminDAL.Poco.MAllocation allocation;
        /// <summary>
        /// ProductionQuantity and the four split quantities are stored separately and nothing makes
        /// them agree. ProductionQuantity 100 with GoodQuantity 90 and RejectedQuantity 5 is kept
        /// as is, with the other 5 in none of the fields.
        /// </summary>
        private double productionquantity;
        private double goodquantity;
        private double rejectedquantity;
        private double reworkquantity;
        private double otherquantity;
        /// <summary>
        /// Costs are held as double, so they carry binary floating-point rounding when summed.
        /// </summary>
        private double processcost;
        private double materialcost;
        /// <summary>
        /// A raw byte from 0 to 255, with no check on which codes are allowed.
        /// </summary>
        private byte stockposttype;
        /// <summary>
        /// Nothing checks that ReadingTo is at least ReadingFrom, so a difference taken from them
        /// can come out negative.
        /// </summary>
        private double readingfrom;
        private double readingto;
        /// <summary>
        /// Times are shorts with no date field beside them on this class, unlike ProductionProcess,
        /// which pairs each time with a DateTime.
        /// </summary>
        private short starttime;
        private short endtime;
        private double excessshortagequantity;
        /// <summary>
        /// The setters store the caller's list reference itself, so later changes made through that
        /// list show through the property.
        /// </summary>
        private System.Collections.Generic.IList<ProductionProcess> productionprocessarray;
        private System.Collections.Generic.IList<ProductionItems> productionitemsarray;
        /// <summary>
        /// A stoppage also carries its own ProductionDetail, ProductionProcess, ProductionOperation
        /// and ProductionResource references, and ProductionResource keeps its own stoppage list.
        /// The same stoppage can therefore be reached along two paths, and nothing here keeps them
        /// in step.
        /// </summary>
        private System.Collections.Generic.IList<ProductionStoppage> productionstoppagearray;
        /// <summary>
        /// OutputWeight and SKUWeight are stored rather than worked out from Quantity, so changing
        /// Quantity leaves both as they were.
        /// </summary>
        private double outputweight;
        private double skuweight;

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

        public virtual Production Production
        {
            get
            {
                return production;
            }
            set
            {
                production = value;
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

        public virtual Evrenia.FrameworkDAL.Poco.Entity.Entity LinkType
        {
            get
            {
                return linktype;
            }
            set
            {
                linktype = value;
            }
        }

        public virtual ProductionPlanDetail ProductionPlanDetail
        {
            get
            {
                return productionplandetail;
            }
            set
            {
                productionplandetail = value;
            }
        }

        public virtual ProcessGroup ProcessGroup
        {
            get
            {
                return processgroup;
            }
            set
            {
                processgroup = value;
            }
        }

        public virtual MMDetail DocumentDetail
        {
            get
            {
                return documentdetail;
            }
            set
            {
                documentdetail = value;
            }
        }

        public virtual IndentDetail IndentDetail
        {
            get
            {
                return indentdetail;
            }
            set
            {
                indentdetail = value;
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

        public virtual double Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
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

        public virtual Evrenia.AdminDAL.Poco.MAllocation Allocation
        {
            get
            {
                return allocation;
            }
            set
            {
                allocation = value;
            }
        }

        public virtual double ProductionQuantity
        {
            get
            {
                return productionquantity;
            }
            set
            {
                productionquantity = value;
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

        public virtual double ProcessCost
        {
            get
            {
                return processcost;
            }
            set
            {
                processcost = value;
            }
        }

        public virtual double MaterialCost
        {
            get
            {
                return materialcost;
            }
            set
            {
                materialcost = value;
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

        public virtual double ReadingFrom
        {
            get
            {
                return readingfrom;
            }
            set
            {
                readingfrom = value;
            }
        }

        public virtual double ReadingTo
        {
            get
            {
                return readingto;
            }
            set
            {
                readingto = value;
            }
        }

        public virtual short StartTime
        {
            get
            {
                return starttime;
            }
            set
            {
                starttime = value;
            }
        }

        public virtual short EndTime
        {
            get
            {
                return endtime;
            }
            set
            {
                endtime = value;
            }
        }

        public virtual double ExcessShortageQuantity
        {
            get
            {
                return excessshortagequantity;
            }
            set
            {
                excessshortagequantity = value;
            }
        }

        public virtual System.Collections.Generic.IList<ProductionProcess> ProductionProcessArray
        {
            get
            {
                return productionprocessarray;
            }
            set
            {
                productionprocessarray = value;
            }
        }

        public virtual System.Collections.Generic.IList<ProductionItems> ProductionItemsArray
        {
            get
            {
                return productionitemsarray;
            }
            set
            {
                productionitemsarray = value;
            }
        }

        public virtual System.Collections.Generic.IList<ProductionStoppage> ProductionStoppageArray
        {
            get
            {
                return productionstoppagearray;
            }
            set
            {
                productionstoppagearray = value;
            }
        }

        public virtual double OutputWeight
        {
            get
            {
                return outputweight;
            }
            set
            {
                outputweight = value;
            }
        }

        public virtual double SKUWeight
        {
            get
            {
                return skuweight;
            }
            set
            {
                skuweight = value;
            }
        }

    }
}
