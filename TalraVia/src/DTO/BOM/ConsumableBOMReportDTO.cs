/*
 * Holds one flat report row. It combines a BOM header (id, code, name, its production item and BOM
 * quantity), the routing step (work centre, stage, routing version and detail, process), a detail
 * item with SKU, unit and several quantities, and an indent with its number, date, department and
 * planned and production quantities. It derives from ReportPaginationDTO, so whatever that base
 * declares comes with every row. Every member is a get/set pair over a private field. Nothing is
 * computed or validated, and unset members keep the language defaults: 0, null or
 * DateTime.MinValue.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BOM
{
    /// <summary>
    /// No property reads another, so related figures stay consistent only if the code filling the
    /// row makes them so. For example, a row with PerProductionQuantity 2 and ProductionQuantity 5
    /// keeps whatever RequiredQty was assigned.
    /// </summary>
    public class ConsumableBOMReportDTO : ReportPaginationDTO
    {
        private int workcenterid;

        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }


        private int bomid;

        public int BOMId
        {
            get { return bomid; }
            set { bomid = value; }
        }

        private string bomcode;

        public string BOMCode
        {
            get { return bomcode; }
            set { bomcode = value; }
        }

        private string bomname;

        public string BOMName
        {
            get { return bomname; }
            set { bomname = value; }
        }

        private int productionitemid;

        public int ProductionItemId
        {
            get { return productionitemid; }
            set { productionitemid = value; }
        }

        private string productionitemcode;

        public string ProductionItemCode
        {
            get { return productionitemcode; }
            set { productionitemcode = value; }
        }

        private string productionitemname;

        public string ProductionItemName
        {
            get { return productionitemname; }
            set { productionitemname = value; }
        }

        /// <summary>
        /// This field is returned by the BOMQuantity property further down. The Quantity property
        /// just below reads and writes the separate quantity field instead.
        /// </summary>
        private decimal bomquantity;

        /// <summary>
        /// Get and set use the quantity field, declared after this property. Changing Quantity
        /// therefore leaves BOMQuantity untouched.
        /// </summary>
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal quantity;

        /// <summary>
        /// Reads and writes bomquantity, the field declared first in this pair. It is independent
        /// of Quantity, so the two values can differ on the same row.
        /// </summary>
        public decimal BOMQuantity
        {
            get { return bomquantity; }
            set { bomquantity = value; }
        }

        private decimal perproductionquantity;

        public decimal PerProductionQuantity
        {
            get { return perproductionquantity; }
            set { perproductionquantity = value; }
        }

        private string stage;

        public string Stage
        {
            get { return stage; }
            set { stage = value; }
        }

        private string workcenter;

        public string WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }

        /// <summary>
        /// The routing version here is an int, while BillOfResourceCustomDTO stores its Version as
        /// a short. Copying from this class into that one needs an explicit cast, and values above
        /// 32767 will not fit.
        /// </summary>
        private int routingversion;

        public int RoutingVersion
        {
            get { return routingversion; }
            set { routingversion = value; }
        }

        private int routingdetailid;

        public int RoutingDetailId
        {
            get { return routingdetailid; }
            set { routingdetailid = value; }
        }

        private int processid;

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private string processcode;

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private string processname;

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private int skuid;

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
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

        /// <summary>
        /// A plain int with no numbering logic. Rows start at 0 unless the filler assigns a
        /// sequence.
        /// </summary>
        private int slno;

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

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

        /// <summary>
        /// DetailQuantity, NetQuantity and RequiredQty are three separate decimals. None is derived
        /// from the others or from BOMQuantity, so each must be set on its own.
        /// </summary>
        private decimal detailquantity;

        public decimal DetailQuantity
        {
            get { return detailquantity; }
            set { detailquantity = value; }
        }

        private decimal netquantity;

        public decimal NetQuantity
        {
            get { return netquantity; }
            set { netquantity = value; }
        }

        private decimal requiredqty;

        public decimal RequiredQty
        {
            get { return requiredqty; }
            set { requiredqty = value; }
        }

        private string uom;

        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }


        /// <summary>
        /// IndentId, IndentNumber and IndentDate are independent fields. A row with no indent
        /// assigned reports IndentId 0, a null IndentNumber and an IndentDate of DateTime.MinValue,
        /// so readers should test those defaults rather than assume an indent exists.
        /// </summary>
        private int indentid;

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        /// <summary>
        /// ProductionQuantity and PlannedQuantity are separate stored decimals. Neither updates
        /// when the other or any BOM quantity changes.
        /// </summary>
        private decimal productionquantity;
        public decimal ProductionQuantity
        {
            get { return productionquantity; }
            set { productionquantity = value; }
        }

        private decimal plannedquantity;
        public decimal PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }

        private string indentnumber;
        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        private System.DateTime indentdate;
        public System.DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        private int departmentid;

        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }

        private int uomid;

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }



    }
}
