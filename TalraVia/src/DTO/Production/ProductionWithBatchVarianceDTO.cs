/*
 * Carries one row of a batch variance report. It holds item code and name, pack, output and
 * production quantities, a unit, a batch figure, a wastage-or-excess figure, and the item category
 * code and name. It derives from ReportPaginationDTO, so rows also carry that base type's members.
 * Every property is a plain get/set.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class ProductionWithBatchVarianceDTO : ReportPaginationDTO
    {
        private string itemcode;
        private string itemname;
        private decimal packquantity;
        private decimal outputquantity;
        private decimal productionquantity;
        private string uom;
        /// <summary>
        /// Batch is a decimal, so fractional values are stored. WastageExcess is not computed from
        /// the quantities here and keeps whatever sign it was given.
        /// </summary>
        private decimal batch;
        private decimal wastageexcess;
        private string itemcategorycode;
        private string itemcategoryname;
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public decimal PackQuantity { get => packquantity; set => packquantity = value; }
        public decimal OutputQuantity { get => outputquantity; set => outputquantity = value; }
        public decimal ProductionQuantity { get => productionquantity; set => productionquantity = value; }
        public string UOM { get => uom; set => uom = value; }
        public decimal Batch { get => batch; set => batch = value; }
        public decimal WastageExcess { get => wastageexcess; set => wastageexcess = value; }
        public string ItemCategoryCode { get => itemcategorycode; set => itemcategorycode = value; }
        public string ItemCategoryName { get => itemcategoryname; set => itemcategoryname = value; }
    }
}
