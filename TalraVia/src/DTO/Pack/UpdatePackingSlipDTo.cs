/*
 * Groups the ids that link a packing slip line to its lot, transaction type, packing, pack detail,
 * lot detail, store, item and document detail, together with a decimal quantity. Each is a plain
 * property over a private field.
 */
namespace TalraVia.DTO.Pack
{
    public class UpdatePackingSlipDTO
    {
        /// <summary>
        /// No field has an initializer, so every id here starts at 0. In PackingDTO and
        /// PackDetailDTO, most matching ids start at -1, so code copying between these classes
        /// meets two different starting values.
        /// </summary>
        public UpdatePackingSlipDTO() { }

        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }

        public int BizTransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }

        public int PackingId
        {
            get
            {
                return packingid;
            }
            set
            {
                packingid = value;
            }
        }

        public int PackDetailId
        {
            get
            {
                return packdetailid;
            }
            set
            {
                packdetailid = value;
            }
        }

        public int LotDetailId
        {
            get
            {
                return lotdetailid;
            }
            set
            {
                lotdetailid = value;
            }
        }

        public int StoreId
        {
            get
            {
                return storeid;
            }
            set
            {
                storeid = value;
            }
        }

        /// <summary>
        /// A decimal, whereas PackDetailDTO quantities are doubles. Converting a double in needs an
        /// explicit cast, which throws OverflowException for NaN or for values outside decimal's
        /// range.
        /// </summary>
        public decimal Quantity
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

        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public int DocumentDetailId
        {
            get
            {
                return documentdetailid;
            }
            set
            {
                documentdetailid = value;
            }
        }

        #region Private Data Members
        private int lotid;
        private int biztransactiontypeid;
        private int packingid;
        private int packdetailid;
        private int lotdetailid;
        private int storeid;
        private decimal quantity;
        private int itemid;
        private int documentdetailid;
        #endregion

    }
}
