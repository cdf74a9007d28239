/*
 * Holds one charge line as plain state: a serial number, a formula reference given as id, code,
 * name and expression, an input value, a calculated value, separate plus and minus amounts and a
 * free-text remark. ItemPartyDetailDTO keeps a list of these, so a detail and its charges travel
 * together as one object graph. Each property reads or writes its backing field directly, with no
 * checks and no derived values.
 */
namespace TalraVia.DTO.ItemParty
{
    public class ItemPartyChargesDTO
    {
        private int itempartychargesid;
        private int itempartydetailid;
        /// <summary>
        /// A short holds -32768 to 32767, so a caller assigning an int must cast; an unchecked cast
        /// of 40000 wraps to -25536 instead of failing.
        /// </summary>
        private short itempartychargesslno;
        private int formulaid;
        private string formulacode;
        private string formulaname;
        private string formulaexpression;
        /// <summary>
        /// Kept as a double like the amounts below, so it can hold fractional values; moving it
        /// into a decimal report field needs an explicit cast.
        /// </summary>
        private double chargedetailoperationtype;
        private double itempartychargesinputvalue;
        /// <summary>
        /// Nothing here computes this from the input value and the formula expression. With an
        /// input of 12.5 and any expression it still reads 0 until a caller sets it.
        /// </summary>
        private double itempartychargescalculatedvalue;
        /// <summary>
        /// The plus and minus amounts are two independent fields with no rule between them, so both
        /// can be non-zero at once.
        /// </summary>
        private double itempartychargesamountplus;
        private double itempartychargesamountminus;
        private string itempartychargesremarks;

        public int ItemPartyChargesId
        {
            get { return itempartychargesid; }
            set { itempartychargesid = value; }
        }
        public int ItemPartyDetailId
        {
            get { return itempartydetailid; }
            set { itempartydetailid = value; }
        }
        public short ItemPartyChargesSlNo
        {
            get { return itempartychargesslno; }
            set { itempartychargesslno = value; }
        }
        public int FormulaId
        {
            get { return formulaid; }
            set { formulaid = value; }
        }
        public string FormulaCode
        {
            get { return formulacode; }
            set { formulacode = value; }
        }
        public string FormulaName
        {
            get { return formulaname; }
            set { formulaname = value; }
        }
        public string FormulaExpression
        {
            get { return formulaexpression; }
            set { formulaexpression = value; }
        }
        public double ChargeDetailOperationType
        {
            get { return chargedetailoperationtype; }
            set { chargedetailoperationtype = value; }
        }
        public double ItemPartyChargesInputValue
        {
            get { return itempartychargesinputvalue; }
            set { itempartychargesinputvalue = value; }
        }
        public double ItemPartyChargesCalculatedValue
        {
            get { return itempartychargescalculatedvalue; }
            set { itempartychargescalculatedvalue = value; }
        }
        public double ItemPartyChargesAmountPlus
        {
            get { return itempartychargesamountplus; }
            set { itempartychargesamountplus = value; }
        }
        public double ItemPartyChargesAmountMinus
        {
            get { return itempartychargesamountminus; }
            set { itempartychargesamountminus = value; }
        }
        public string ItemPartyChargesRemarks
        {
            get { return itempartychargesremarks; }
            set { itempartychargesremarks = value; }
        }
    }
}
