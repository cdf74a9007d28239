/*
 * Holds the inputs for splitting an indent: the indent id, the quantity to split, a split type
 * code, and the target party branch and work center.
 */
namespace TalraVia.DTO.Indent
{
    public class SplitIndentDTO
    {
        private int indentid;
        /// <summary>
        /// SplitQuantity is a double, while the other quantities in this folder are decimals.
        /// Moving a value between them needs an explicit conversion.
        /// </summary>
        private double splitquantity;
        /// <summary>
        /// The explicit 0 matches the default an int field would get anyway.
        /// </summary>
        private int splittype=0;
        private int splitpartybranchid;
        private int splitworkcenterid;

        public int IndentId { get { return indentid; } set { indentid = value; } }
        public double SplitQuantity { get { return splitquantity; } set { splitquantity = value; } }
        public int SplitType { get { return splittype; } set { splittype = value; } }
        public int SplitPartyBranchId { get { return splitpartybranchid; } set { splitpartybranchid = value; } }
        public int SplitWorkCenterId { get { return splitworkcenterid; } set { splitworkcenterid = value; } }
    }
}
