/*
 * Holds one material line under a ProductionItem, tied to a JobCardMaterial, recording the Lot
 * drawn on, the Store, piece input and output quantities and weight. It points up to its
 * ProductionItem, but it appears in that item's ProductionMaterialArray only if the caller adds
 * it, since every accessor just stores or returns a field.
 */
namespace TalraVia.Poco
{
    public class ProductionMaterial
    {
        public ProductionMaterial()
        {
        }

        private int id;
        private ProductionItem productionitem;
        private JobCardMaterial jobcardmaterial;
        private short slno;
        /// <summary>
        /// Lot and Store are separate references, and nothing checks that the lot and the store
        /// match.
        /// </summary>
        private Lot lot;
        /// <summary>
        /// Piece quantities are doubles, with no check that output stays at or below input.
        /// </summary>
        private double pieceinputquantity;
        private double pieceoutputquantity;
        /// <summary>
        /// Not added into ProductionItem.TotalWeight by this class.
        /// </summary>
        private double weight;
        private Store store;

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

        public virtual ProductionItem ProductionItem
        {
            get
            {
                return productionitem;
            }
            set
            {
                productionitem = value;
            }
        }

        public virtual JobCardMaterial JobCardMaterial
        {
            get
            {
                return jobcardmaterial;
            }
            set
            {
                jobcardmaterial = value;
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

        public virtual Lot Lot
        {
            get
            {
                return lot;
            }
            set
            {
                lot = value;
            }
        }

        public virtual double PieceInputQuantity
        {
            get
            {
                return pieceinputquantity;
            }
            set
            {
                pieceinputquantity = value;
            }
        }

        public virtual double PieceOutputQuantity
        {
            get
            {
                return pieceoutputquantity;
            }
            set
            {
                pieceoutputquantity = value;
            }
        }

        public virtual double Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }

        public virtual Store Store
        {
            get
            {
                return store;
            }
            set
            {
                store = value;
            }
        }

    }
}
