/*
 * One row of a packing production summary per item and SKU: the number of packs, gross and net
 * weight, a pack type and the item group. It extends ReportPaginationDTO, so a row also carries
 * whatever paging members that base declares.
 */
namespace TalraVia.DTO.Pack
{
    using Evrenia.DevadminDAL.DTO.Base;

    public class PackingProductionSummaryDTO : ReportPaginationDTO
    {
        public PackingProductionSummaryDTO()
        { }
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
        /// <summary>
        /// NumberOfPacks is a decimal and can hold fractional counts, whereas
        /// SaleOrderPackedandnotInvoicedReportDTO counts packs in an int.
        /// </summary>
        private decimal numberofpacks;
        public decimal NumberOfPacks
        {
            get { return numberofpacks; }
            set { numberofpacks = value; }
        }
        /// <summary>
        /// Gross and net weight are separate values; this class does not compute either from the
        /// other.
        /// </summary>
        private decimal grossweight;
        public decimal GrossWeight
        {
            get { return grossweight; }
            set { grossweight = value; }
        }
        private decimal netweight;
        public decimal NetWeight
        {
            get { return netweight; }
            set { netweight = value; }
        }
        /// <summary>
        /// PackType and the item group are plain text with no ids, so grouping by them here means
        /// comparing strings.
        /// </summary>
        private string packtype;
        public string PackType
        {
            get { return packtype; }
            set { packtype = value; }
        }
        private string itemgroupcode;
        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }
        private string itemgroupname;
        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }
    }
}
