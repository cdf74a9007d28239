/*
 * Holds one row of a raw material stock report: item, SKU and process ids with codes and names,
 * production and inspection quantities, rejection figures, the production item's code and name,
 * raw material code, name and quantity, and finished, process, inter-inspection, vendor and total
 * stock. It derives from ReportPaginationDTO, so a row can be passed wherever that base type is
 * expected and carries the base's members too. Every property here is a plain stored value, and
 * nothing computes TotalStock, NeedQuantity or any other figure from the rest, so the code that
 * fills a row must supply each one.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Item
{
    /// <summary>
    /// This class shares the first twenty item, SKU, process and quantity fields with
    /// ProductionMoniterServiceDTO, but it has no BalanceQuantity or indent fields and does not
    /// derive from that class.
    /// </summary>
    public class RawMaterialStockReportDTO : ReportPaginationDTO
    {
        private int processid;
        private int itemid;
        private int skuid;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string processcode;
        private string processname;
        private decimal workorderquantity;
        private decimal productionquantity;
        private decimal reworkquantity;
        private decimal rejectionquantity;
        private decimal inspectedquantity;
        private decimal waitingforinspection;
        private decimal ourstock;
        private decimal outsidestock;
        private decimal rejectedquantity;
        private decimal machinerejection;
        private decimal materialrejection;
        /// <summary>
        /// AsmQuantity and NeedQuantity are independent stored values; NeedQuantity is not worked
        /// out from AsmQuantity or stock, so with AsmQuantity 10 and TotalStock 4 it stays 0 until
        /// set.
        /// </summary>
        private decimal asmquantity;
        private decimal needquantity;
        /// <summary>
        /// Location and UOMCode are free strings with no validation, and unset they are null, so
        /// display code has to handle null.
        /// </summary>
        private string location;
        private string uomcode;
        /// <summary>
        /// ProductionItemCode and ProductionItemName sit beside ItemCode and ItemName as a second,
        /// separate code and name pair, and nothing here relates the two pairs.
        /// </summary>
        private string productionitemcode;
        private string productionitemname;
        /// <summary>
        /// PartNoQuantity is a decimal, so fractional values are kept without rounding; it defaults
        /// to 0m.
        /// </summary>
        private decimal partnoquantity;
        private string rawmaterialcode;
        private string rawmaterialname;
        /// <summary>
        /// The property is spelled RawmaterialQuantity, unlike RawMaterialCode and RawMaterialName,
        /// so members looked up by name must use that casing.
        /// </summary>
        private decimal rawmaterialquantity;
        private decimal finishedquantity;
        /// <summary>
        /// ProcessQuantity and InterInspectionQuantity are separate from WaitingForInspection and
        /// InspectedQuantity, and no property updates another.
        /// </summary>
        private decimal processquantity;
        private decimal interinspectionquantity;
        /// <summary>
        /// VendorStock, VendorOtherStock and TotalStock are not linked: with VendorStock 8 and
        /// VendorOtherStock 2, TotalStock still reads 0 until a caller assigns it.
        /// </summary>
        private decimal vendorstock;
        private decimal vendorotherstock;
        private decimal totalstock;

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
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }
        public decimal WorkOrderQuantity
        {
            get { return workorderquantity; }
            set { workorderquantity = value; }
        }
        public decimal ProductionQuantity
        {
            get { return productionquantity; }
            set { productionquantity = value; }
        }
        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public decimal RejectionQuantity
        {
            get { return rejectionquantity; }
            set { rejectionquantity = value; }
        }
        public decimal InspectedQuantity
        {
            get { return inspectedquantity; }
            set { inspectedquantity = value; }
        }
        public decimal WaitingForInspection
        {
            get { return waitingforinspection; }
            set { waitingforinspection = value; }
        }
        public decimal OurStock
        {
            get { return ourstock; }
            set { ourstock = value; }
        }
        public decimal OutsideStock
        {
            get { return outsidestock; }
            set { outsidestock = value; }
        }
        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }
        public decimal MachineRejection
        {
            get { return machinerejection; }
            set { machinerejection = value; }
        }

        public decimal MaterialRejection
        {
            get { return materialrejection; }
            set { materialrejection = value; }
        }

        public decimal NeedQuantity
        {
            get { return needquantity; }
            set { needquantity = value; }
        }
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        public decimal AsmQuantity
        {
            get { return asmquantity; }
            set { asmquantity = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public string ProductionItemCode
        {
            get { return productionitemcode; }
            set { productionitemcode = value; }
        }
        public string ProductionItemName
        {
            get { return productionitemname; }
            set { productionitemname = value; }
        }
        public decimal PartNoQuantity
        {
            get { return partnoquantity; }
            set { partnoquantity = value; }
        }
        public string RawMaterialCode
        {
            get { return rawmaterialcode; }
            set { rawmaterialcode = value; }
        }

        public string RawMaterialName
        {
            get { return rawmaterialname; }
            set { rawmaterialname = value; }
        }
        public decimal RawmaterialQuantity
        {
            get { return rawmaterialquantity; }
            set { rawmaterialquantity = value; }
        }

        public decimal FinishedQuantity
        {
            get { return finishedquantity; }
            set { finishedquantity = value; }
        }
        public decimal ProcessQuantity
        {
            get { return processquantity; }
            set { processquantity = value; }
        }

        public decimal InterInspectionQuantity
        {
            get { return interinspectionquantity; }
            set { interinspectionquantity = value; }
        }


        public decimal VendorStock
        {
            get { return vendorstock; }
            set { vendorstock = value; }
        }

        public decimal VendorOtherStock
        {
            get { return vendorotherstock; }
            set { vendorotherstock = value; }
        }

        public decimal TotalStock
        {
            get { return totalstock; }
            set { totalstock = value; }
        }
    }
}
