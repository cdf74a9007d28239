/*
 * Carries one detail line of an ECR: an old and a new BOM line, the item and SKU involved, a unit
 * of measure and several quantities, with each reference kept as id plus code and name. Properties
 * are pass-through accessors over private fields, but they are declared in a different order from
 * the fields, so neither order can be relied on for mapping by position. No value is validated, so
 * the caller must keep the id, code and name of one reference consistent.
 */
namespace TalraVia.DTO.ECR
{
    public class ECRDetailDTO
    {
        private int ecrdetailid;
        /// <summary>
        /// Short caps the serial number at 32767; assigning a larger int needs an explicit cast,
        /// which wraps around instead of failing in an unchecked context.
        /// </summary>
        private short ecrdetailslno;
        /// <summary>
        /// Held as a single byte, 0 to 255; the shown code gives its values no meaning and accepts
        /// any of them.
        /// </summary>
        private byte ecrdetailchangetype;
        private int ecrid;
        private string ecrcode;
        private string ecrname;
        private int oldbomlineid;
        private string oldbomlinecode;
        private string oldbomlinename;
        /// <summary>
        /// The quantity fields are double, so 0.1 plus 0.2 comes out as 0.30000000000000004;
        /// compare these quantities with a tolerance rather than with ==.
        /// </summary>
        private double ecrdetailoldfinalquantity;
        private int newbomlineid;
        private string newbomlinecode;
        private string newbomlinename;
        private string newbomproductionstage;
        private int itemid;
        private string itemname;
        private string itemcode;
        private int skuid;
        private string skuname;
        private string skucode;
        private double ecrdetailquantity;
        private int uomid;
        private string uomcode;
        private string uomname;
        private double ecrdetailrevisedquantity;
        /// <summary>
        /// Stage fields are free text, and nothing here ties ECRDetailStage to
        /// NewBOMProductionStage.
        /// </summary>
        private string ecrdetailstage;
        public int ECRDetailId { get { return ecrdetailid; } set { ecrdetailid = value; } }
        public short ECRDetailSlno { get { return ecrdetailslno; } set { ecrdetailslno = value; } }
        public byte ECRDetailChangeType { get { return ecrdetailchangetype; } set { ecrdetailchangetype = value; } }
        public int NewBOMLineId { get { return newbomlineid; } set { newbomlineid = value; } }
        public string NewBOMLineName { get { return newbomlinename; } set { newbomlinename = value; } }
        public string NewBOMLineCode { get { return newbomlinecode; } set { newbomlinecode = value; } }
        public string NewBOMProductionStage { get { return newbomproductionstage; } set { newbomproductionstage = value; } }
        public double ECRDetailOldFinalQuantity { get { return ecrdetailoldfinalquantity; } set { ecrdetailoldfinalquantity = value; } }
        public int ECRId { get { return ecrid; } set { ecrid = value; } }
        public string ECRName { get { return ecrname; } set { ecrname = value; } }
        public string ECRCode { get { return ecrcode; } set { ecrcode = value; } }
        public int OldBOMLineId { get { return oldbomlineid; } set { oldbomlineid = value; } }
        public string OldBOMLineName { get { return oldbomlinename; } set { oldbomlinename = value; } }
        public string OldBOMLineCode { get { return oldbomlinecode; } set { oldbomlinecode = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public double ECRDetailQuantity { get { return ecrdetailquantity; } set { ecrdetailquantity = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public string UOMName { get { return uomname; } set { uomname = value; } }
        public double ECRDetailRevisedQuantity { get { return ecrdetailrevisedquantity; } set { ecrdetailrevisedquantity = value; } }
        public string ECRDetailStage { get { return ecrdetailstage; } set { ecrdetailstage = value; } }
    }
}
