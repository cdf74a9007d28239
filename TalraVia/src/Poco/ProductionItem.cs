/*
 * Holds one item line of a ProcessingProduction, tied to a JobCardDetail, with the item, SKU,
 * pack, input and output quantities, unit and total weight. Its ProductionMaterialArray holds
 * ProductionMaterial rows, and each of those points back here through its ProductionItem property.
 * Every accessor only stores or returns a field, so the caller sets both ends of that link.
 */
namespace TalraVia.Poco
{
    /// <summary>
    /// Distinct from ProductionItems, which hangs off a ProductionDetail; this class hangs off a
    /// ProcessingProduction and owns the material rows.
    /// </summary>
    public class ProductionItem
    {
        public ProductionItem()
        {
        }

        private int id;
        private ProcessingProduction processingproduction;
        private JobCardDetail jobcarddetail;
        private short slno;
        private Item item;
        private SKU sku;
        /// <summary>
        /// Pack, input and output quantities are independent doubles. Nothing derives
        /// OutputQuantity from InputQuantity, so any loss between them is only what the caller
        /// stores.
        /// </summary>
        private double packquantity;
        private double inputquantity;
        private double outputquantity;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;
        /// <summary>
        /// Stored rather than summed from the Weight of the ProductionMaterial rows, so it differs
        /// from their total unless the caller updates it.
        /// </summary>
        private double totalweight;
        /// <summary>
        /// Exposed as ProductionMaterialArray. It starts null, so adding the first material needs a
        /// list assigned.
        /// </summary>
        private System.Collections.Generic.IList<ProductionMaterial> productionmaterial;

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

        public virtual ProcessingProduction ProcessingProduction
        {
            get
            {
                return processingproduction;
            }
            set
            {
                processingproduction = value;
            }
        }

        public virtual JobCardDetail JobCardDetail
        {
            get
            {
                return jobcarddetail;
            }
            set
            {
                jobcarddetail = value;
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

        public virtual double PackQuantity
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

        public virtual double InputQuantity
        {
            get
            {
                return inputquantity;
            }
            set
            {
                inputquantity = value;
            }
        }

        public virtual double OutputQuantity
        {
            get
            {
                return outputquantity;
            }
            set
            {
                outputquantity = value;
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

        public virtual double TotalWeight
        {
            get
            {
                return totalweight;
            }
            set
            {
                totalweight = value;
            }
        }

        public virtual System.Collections.Generic.IList<ProductionMaterial> ProductionMaterialArray
        {
            get
            {
                return productionmaterial;
            }
            set
            {
                productionmaterial = value;
            }
        }

    }
}
