/*
 * Holds one line of a pattern: a serial number, the item and SKU it names with the item's stock
 * UOM, a quantity, a unit weight, a total weight and an IO type code. It repeats the owning
 * pattern's id, code and name, so the line carries them without reference to a PatternDTO. Every
 * property is a plain get/set, and no field has an initializer.
 */
namespace TalraVia.DTO.Pattern
{
    public class PatternDetailDTO
    {
        private int patterndetailid;
        private int patternid;
        private string patterncode;
        private string patternname;
        /// <summary>
        /// PatternDetailSlNo is a short with no uniqueness or ordering check here, so the code that
        /// builds the lines must number them.
        /// </summary>
        private short patterndetailslno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int itemstockuomid;
        private string itemstockuomcode;
        private int skuid;
        private string skuname;
        private string skucode;
        /// <summary>
        /// Quantity, weight and total weight are independent doubles. With a quantity of 4 and a
        /// weight of 2.5, PatternDetailTotalWeight stays 0 until a caller assigns it, because
        /// nothing multiplies them here.
        /// </summary>
        private double patterndetailquantity;
        private double patterndetailweight;
        private double patterndetailtotalweight;
        /// <summary>
        /// PatternDetailIOType is a byte code stored as given, so it accepts 0 to 255.
        /// </summary>
        private byte patterndetailiotype;

        public byte PatternDetailIOType
        {
            get { return patterndetailiotype; }
            set { patterndetailiotype = value; }
        }
        public int PatternDetailId
        {
            get { return patterndetailid; }
            set { patterndetailid = value; }
        }
        public int PatternId
        {
            get { return patternid; }
            set { patternid = value; }
        }
        public string PatternCode
        {
            get { return patterncode; }
            set { patterncode = value; }
        }
        public string PatternName
        {
            get { return patternname; }
            set { patternname = value; }
        }
        public short PatternDetailSlNo
        {
            get { return patterndetailslno; }
            set { patterndetailslno = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public int ItemStockUOMId
        {
            get { return itemstockuomid; }
            set { itemstockuomid = value; }
        }
        public string ItemStockUOMCode
        {
            get { return itemstockuomcode; }
            set { itemstockuomcode = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public double PatternDetailQuantity
        {
            get { return patterndetailquantity; }
            set { patterndetailquantity = value; }
        }
        public double PatternDetailWeight
        {
            get { return patterndetailweight; }
            set { patterndetailweight = value; }
        }
        public double PatternDetailTotalWeight
        {
            get { return patterndetailtotalweight; }
            set { patterndetailtotalweight = value; }
        }

        /// <summary>
        /// The explicit empty constructor leaves every field at its default, so ids read 0 and
        /// strings null, unlike the -1 reference ids in PatternDTO.
        /// </summary>
        public PatternDetailDTO()
        {
        }
    }
}
