/*
 * Holds one result row under an inspection detail line: the item, SKU and lot it applies to, a
 * quantity and a byte result code. Its properties are plain pass-throughs over private fields with
 * no validation.
 */
namespace TalraVia.DTO.Inspection
{
    public class InspectionResultDTO
    {
        private int inspectionresultid;
        /// <summary>
        /// Links the row to its parent detail by id only. The id is 0 until assigned and is not
        /// copied from the parent automatically.
        /// </summary>
        private int inpectiondetailid;
        private short inspectionresultslno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int lotid;
        private string lotcode;
        private string lotname;
        /// <summary>
        /// The result quantity is a double; the class does not compare it with the parent detail's
        /// quantities.
        /// </summary>
        private double inspectionresultquantity;
        /// <summary>
        /// The result is a byte code from 0 to 255, and it is 0 until assigned; its meaning is not
        /// defined here.
        /// </summary>
        private byte inspectionresultinspectionresults;

        public int InspectionResultId
        {
            get { return inspectionresultid; }
            set { inspectionresultid = value; }
        }

        public int InspectionDetailId
        {
            get { return inpectiondetailid; }
            set { inpectiondetailid = value; }
        }

        /// <summary>
        /// Serial number among the result rows of one detail, stored as a short; no ordering or
        /// uniqueness is enforced.
        /// </summary>
        public short InspectionResultSlNo
        {
            get { return inspectionresultslno; }
            set { inspectionresultslno = value; }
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
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        public double InspectionResultQuantity
        {
            get { return inspectionresultquantity; }
            set { inspectionresultquantity = value; }
        }
        public byte InspectionResultInspectionResults
        {
            get { return inspectionresultinspectionresults; }
            set { inspectionresultinspectionresults = value; }
        }
    }
}
