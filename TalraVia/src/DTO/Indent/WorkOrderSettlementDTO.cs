/*
 * Holds, as settable data, a work order number with an indent detail id and two item and SKU sets.
 * One set carries the Detail prefix and the other does not. It also holds a material type, an
 * allotted object id and decimal quantities for pending, required-per, issued, produced, final and
 * variance amounts. Every quantity is kept as given, and none is derived from another here.
 */
namespace TalraVia.DTO.Indent
{
    public class WorkOrderSettlementDTO
    {
        #region Properties

        /// <summary>
        /// WorkOrderNumber is initialised to an empty string, so a fresh instance reads "" here
        /// rather than null, while the other string fields still start as null.
        /// </summary>
        private string workordernumber = "";

        public string WorkOrderNumber
        {
            get { return workordernumber; }
            set { workordernumber = value; }
        }

        private int indentdetailid;
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }

        private decimal pendingquantity;

        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }

        /// <summary>
        /// The Detail-prefixed item and SKU fields are separate from the unprefixed item and SKU
        /// fields further down. Setting one set leaves the other untouched, and nothing checks
        /// whether both refer to the same item.
        /// </summary>
        private int detailitemid;

        public int DetailItemId
        {
            get { return detailitemid; }
            set { detailitemid = value; }
        }

        private string detailitemcode;

        public string DetailItemCode
        {
            get { return detailitemcode; }
            set { detailitemcode = value; }
        }

        private string detailitemname;

        public string DetailItemName
        {
            get { return detailitemname; }
            set { detailitemname = value; }
        }


        private int detailskuid;

        public int DetailSKUId
        {
            get { return detailskuid; }
            set { detailskuid = value; }
        }

        private string detailskucode;

        public string DetailSKUCode
        {
            get { return detailskucode; }
            set { detailskucode = value; }
        }

        private string detailskuname;

        public string DetailSKUName
        {
            get { return detailskuname; }
            set { detailskuname = value; }
        }
       
        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private int skuid;

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skucode;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skuname;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private string materialtype;

        public string MaterialType
        {
            get { return materialtype; }
            set { materialtype = value; }
        }
        private int allotedobjectid;

        public int AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }
        /// <summary>
        /// MaterilFinalQuantity and IssueQuantity are explicitly set to 0, which is already the
        /// decimal default, so the initialisers do not change the starting value.
        /// </summary>
        private decimal materilfinalquantity = 0;

        public decimal MaterilFinalQuantity
        {
            get { return materilfinalquantity; }
            set { materilfinalquantity = value; }
        }

        private decimal requiredperquantity;

        public decimal RequiredPerQuantity
        {
            get { return requiredperquantity; }
            set { requiredperquantity = value; }
        }

        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal issuequantity = 0;

        public decimal IssueQuantity
        {
            get { return issuequantity; }
            set { issuequantity = value; }
        }


        private decimal producedquantity;

        public decimal ProducedQuantity
        {
            get { return producedquantity; }
            set { producedquantity = value; }
        }

        private decimal indentfinalquantity;

        public decimal IndentFinalQuantity
        {
            get { return indentfinalquantity; }
            set { indentfinalquantity = value; }
        }

        /// <summary>
        /// VarianceQuantity is stored, not calculated. For example, with IndentFinalQuantity at 100
        /// and ProducedQuantity at 95, this field still reads whatever was last assigned, which is
        /// 0 on a fresh instance.
        /// </summary>
        private decimal variancequantity;

        public decimal VarianceQuantity
        {
            get { return variancequantity; }
            set { variancequantity = value; }
        }

        #endregion
    }
}
