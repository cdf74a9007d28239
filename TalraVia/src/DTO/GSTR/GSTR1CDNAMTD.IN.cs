namespace TalraVia.DTO.GSTR{
    /// <summary>
    /// Tax amounts of one amended note item. Its fields match GSTR1CDNAMTDETDTO, so keep the two in
    /// step.
    /// </summary>
    public class GSTR1CDNAAMTDTLDTO{

        /// <summary>
        /// Invoice Item Taxable Value
        /// </summary>
        private decimal taxablevalue;
        public decimal txval{
            get{ return taxablevalue;}
            set { taxablevalue = value;}
        }

        /// <summary>
        /// Integrated amount
        /// </summary>
        private decimal iamount;
        /// <summary>
        /// Inter-state tax. It is normally zero when camt and samt are filled.
        /// </summary>
        public decimal iamt{
            get{ return iamount;}
            set { iamount = value;}
        }

        /// <summary>
        /// Price
        /// </summary>
        private decimal irate;
        /// <summary>
        /// Tax rate, despite the comment saying price. For example, txval 500 at rt 12 gives iamt
        /// 60.
        /// </summary>
        public decimal rt{
            get{ return irate;}
            set { irate = value;}
        }

        /// <summary>
        /// Total Cess Amount
        /// </summary>
        private decimal csamount;
        public decimal csamt{
            get{ return csamount;}
            set { csamount = value;}
        }

        /// <summary>
        /// Total Central Tax Amount
        /// </summary>
        private decimal camount;
        public decimal camt{
            get{ return camount;}
            set { camount = value;}
        }

        /// <summary>
        /// Total State/UT Tax Amount
        /// </summary>
        private decimal samount;
        /// <summary>
        /// Pairs with camt. For example, a rate of 18 splits into 9 plus 9.
        /// </summary>
        public decimal samt{
            get{ return samount;}
            set { samount = value;}
        }
    }
}
