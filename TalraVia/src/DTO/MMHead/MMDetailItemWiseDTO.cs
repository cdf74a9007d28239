/*
 * Holds one item-wise row of detail data: item and SKU ids, codes and names, good and original
 * quantities, and the DocumentDetailId, MMDetailId and QualityParameterSetId values. Each property
 * only reads or writes its private field, so unset strings stay null and unset ids and quantities
 * stay 0.
 */
using TalraVia;
using TalraVia.DTO.MMHead;

namespace TalraVia.DTO.MMHead
{
    public class MMDetailItemWiseDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Double, unlike the decimal GoodQuantity of MMDetailItemDTO and
        /// MMHeadDeliveryScheduleDTO, so values crossing between these types need an explicit
        /// conversion and can lose decimal precision.
        /// </summary>
        private double goodquantity;
        private int documentdetailid;
        /// <summary>
        /// Stored apart from goodquantity; no code here ties the two, so keeping them consistent is
        /// left to callers.
        /// </summary>
        private double originalquantity;
        private int skuid;
        private string skucode;
        private string skuname;
        private int qualityparametersetid;
        private int mmdetailid;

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
        public double GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public double OriginalQuantity
        {
            get { return originalquantity; }
            set { originalquantity = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public int QualityParameterSetId
        {
            get { return qualityparametersetid; }
            set { qualityparametersetid = value; }
        }
        public int MMDetailId
        {
            get { return mmdetailid; }
            set { mmdetailid = value; }
        }

    }
}
