/*
 * Holds the figures for one indent together with its previous process step. It keeps ids, status
 * and nature codes and quantities for the current indent, for the previous indent and for a
 * current-previous link. Each value is a private field behind a pass-through get/set property,
 * with no base class, no validation and no derived values. Any comparison between current and
 * previous quantities must therefore be made by whatever reads the object.
 */
namespace TalraVia.DTO.Production
{
    public class ProductionPreviousProcessDTO
    {

        #region Private members

        /// <summary>
        /// All ids are ints defaulting to 0, so an unset previous indent reads as id 0 and cannot
        /// be told apart from a real id 0 by this class alone.
        /// </summary>
        private int indentid;
        private string indentnumber;
        private int itemid;
        private string process;
        private int combineindentid;
        /// <summary>
        /// Current* quantities sit beside IndentId; nothing here checks that produced or packed
        /// quantities stay within CurrentPlannedQuantity.
        /// </summary>
        private decimal currentplannedquantity;
        private decimal currentproducedquantity;
        private decimal currentpackedquantity;
        /// <summary>
        /// PlannedQuantity is held apart from CurrentPlannedQuantity, and the class does not relate
        /// the two.
        /// </summary>
        private decimal plannedquantity;
        private int previousindentid;
        private string previousindentnumber;
        /// <summary>
        /// Status and nature are plain ints for both the current and previous indents; no
        /// enumeration restricts their values.
        /// </summary>
        private int currentstatus;
        private int currentnature;
        private int previousstatus;
        private int previousnature;
        private int previousitemid;
        private int previousskuid;
        private int currentnestingplanid;
        private decimal previousproducedquantity;
        /// <summary>
        /// CurrentPreviousIndentId, CurrentPreviousItemId and CurrentPreviousSKUId form a third set
        /// of references beside the current and Previous* ones; each is set separately, and none is
        /// copied from PreviousIndentId, PreviousItemId or PreviousSKUId.
        /// </summary>
        private int currentpreviousindentid;
        private int currentpreviousitemid;
        private int currentpreviousskuid;
        private decimal currentissuedquantity;
        /// <summary>
        /// Two produced figures exist for the current indent; the class keeps both and computes
        /// neither from the other.
        /// </summary>
        private decimal currentproducedwithoutsubcontractquantity;
        private decimal previousgoodquantity;
        /// <summary>
        /// PreviousGoodQuantity and PreviousExcessShortageQuantity are independent decimals, and
        /// negative values are accepted since nothing checks the sign.
        /// </summary>
        private decimal previousexcessshortagequantity;
        /// <summary>
        /// PreviousIndentDetailId is an int that stays 0 until assigned.
        /// </summary>
        private int previousindentdetailid;

        #endregion

        #region Public Properties

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string Process
        {
            get { return process; }
            set { process = value; }
        }
        public int CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }

        public decimal CurrentPlannedQuantity
        {
            get { return currentplannedquantity; }
            set { currentplannedquantity = value; }
        }

        public decimal CurrentProducedQuantity
        {
            get { return currentproducedquantity; }
            set { currentproducedquantity = value; }
        }

        public decimal CurrentPackedQuantity
        {
            get { return currentpackedquantity; }
            set { currentpackedquantity = value; }
        }

        public decimal PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }

        public int PreviousIndentId
        {
            get { return previousindentid; }
            set { previousindentid = value; }
        }

        public string PreviousIndentNumber
        {
            get { return previousindentnumber; }
            set { previousindentnumber = value; }
        }

        public int CurrentStatus
        {
            get { return currentstatus; }
            set { currentstatus = value; }
        }

        public int CurrentNature
        {
            get { return currentnature; }
            set { currentnature = value; }
        }

        public int PreviousStatus
        {
            get { return previousstatus; }
            set { previousstatus = value; }
        }

        public int PreviousNature
        {
            get { return previousnature; }
            set { previousnature = value; }
        }

        public int PreviousItemId
        {
            get { return previousitemid; }
            set { previousitemid = value; }
        }

        public int PreviousSKUId
        {
            get { return previousskuid; }
            set { previousskuid = value; }
        }

        public int CurrentNestingPlanId
        {
            get { return currentnestingplanid; }
            set { currentnestingplanid = value; }
        }

        public decimal PreviousProducedQuantity
        {
            get { return previousproducedquantity; }
            set { previousproducedquantity = value; }
        }

        public int CurrentPreviousIndentId
        {
            get { return currentpreviousindentid; }
            set { currentpreviousindentid = value; }
        }
 
        public int CurrentPreviousItemId
        {
            get { return currentpreviousitemid; }
            set { currentpreviousitemid = value; }
        }

        public decimal PreviousExcessShortageQuantity
        {
            get { return previousexcessshortagequantity; }
            set { previousexcessshortagequantity = value; }
        }

        public decimal PreviousGoodQuantity
        {
            get { return previousgoodquantity; }
            set { previousgoodquantity = value; }
        }

        public decimal CurrentProducedWithoutSubcontractQuantity
        {
            get { return currentproducedwithoutsubcontractquantity; }
            set { currentproducedwithoutsubcontractquantity = value; }
        }

        public decimal CurrentIssuedQuantity
        {
            get { return currentissuedquantity; }
            set { currentissuedquantity = value; }
        }

        public int CurrentPreviousSKUId
        {
            get { return currentpreviousskuid; }
            set { currentpreviousskuid = value; }
        }

        public int PreviousIndentDetailId
        {
            get { return previousindentdetailid; }
            set { previousindentdetailid = value; }
        }

        #endregion
    }
}
