/*
 * Holds one part line of an indent as plain get/set properties over private fields: item, SKU,
 * part identifiers, length, weight, five decimal values D1 to D5 and a quantity, with no
 * validation or derived values.
 */
namespace TalraVia.DTO.NestingPlan
{
    public class NestingIndentDetailDTO
    {
        private int indentmaterialpartid;
        /// <summary>
        /// The serial number is a long here, wider than the short SlNo in DocumentNestingPlanDTO. A
        /// value copied into that type must fit -32768 to 32767.
        /// </summary>
        private long slno;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Length and weight use decimal, while DocumentNestingPlanDTO holds weights as double.
        /// Moving a weight between them needs an explicit conversion and may round.
        /// </summary>
        private decimal length;
        private decimal weight;
        private int skuid;
        private string skucode;
        private string skuname;
        private string partnumber;
        private string partname;
        private string particulars;
        /// <summary>
        /// PartNumber, PartName, Particulars and PartDrawingNumber are free strings; none is
        /// checked for null or empty.
        /// </summary>
        private string partdrawingnumber;
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        /// <summary>
        /// An int quantity. Copying it into DocumentNestingPlanDTO.Quantity, a short, needs a cast,
        /// and values above 32767 do not fit.
        /// </summary>
        private int quantity;

        public int IndentMaterialPartId
        {
            get { return indentmaterialpartid; }
            set { indentmaterialpartid = value; }
        }

        public long SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public decimal Length
        {
            get { return length; }
            set { length = value; }
        }

        public decimal Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string PartNumber
        {
            get { return partnumber; }
            set { partnumber = value; }
        }

        public string PartName
        {
            get { return partname; }
            set { partname = value; }
        }

        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }

        public string PartDrawingNumber
        {
            get { return partdrawingnumber; }
            set { partdrawingnumber = value; }
        }

        public decimal D1
        {
            get { return d1; }
            set { d1 = value; }
        }

        public decimal D2
        {
            get { return d2; }
            set { d2 = value; }
        }

        public decimal D3
        {
            get { return d3; }
            set { d3 = value; }
        }

        public decimal D4
        {
            get { return d4; }
            set { d4 = value; }
        }

        public decimal D5
        {
            get { return d5; }
            set { d5 = value; }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
    }
}
