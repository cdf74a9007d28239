/*
 * Holds one row that sets a stock ledger line's actual quantity beside its lot quantity. The row
 * also carries the organization unit, transaction type, ledger number and date, item, post type, a
 * Nature text and object and detail ids. The class only stores these through pass-through
 * properties. It neither computes the gap between ActualQty and LotQty nor decides whether the row
 * is a mismatch.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class LotAndStockMismatchReportDTO : ReportPaginationDTO
    {
        private String organizationunitname;
        private String biztransactiontypename;
        private String stockledgernumber;
        private DateTime stockledgerdate;
        private String itemcode;
        private String itemname;
        /// <summary>
        /// StockPostType is a plain int with no range check, so any value is stored as given.
        /// </summary>
        private int stockposttype = 0;
        /// <summary>
        /// ActualQty and LotQty are independent. With 12 and 10, no property exposes the difference
        /// of 2, so callers must subtract themselves.
        /// </summary>
        private decimal actualqty = 0;
        private decimal lotqty = 0;
        private String nature;
        /// <summary>
        /// The four ids form two type/id pairs. They are not validated and read 0 when unset.
        /// </summary>
        private int objecttypeid = 0;
        private int objectid = 0;
        private int objectdetailtypeid = 0;
        private int objectdetailid = 0;

        public String OrganizationUnitName
        {
            get { return organizationunitname; }
            set { organizationunitname = value; }
        }
        public String BiztransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public String StockLedgerNumber
        {
            get { return stockledgernumber; }
            set { stockledgernumber = value; }
        }
        public DateTime StockLedgerDate
        {
            get { return stockledgerdate; }
            set { stockledgerdate = value; }
        }
        public String ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public int StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        public decimal ActualQty
        {
            get { return actualqty; }
            set { actualqty = value; }
        }
        public decimal LotQty
        {
            get { return lotqty; }
            set { lotqty = value; }
        }
        public String Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }
        public int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }
        public int ObjectDetailTypeId
        {
            get { return objectdetailtypeid; }
            set { objectdetailtypeid = value; }
        }
        public int ObjectDetailId
        {
            get { return objectdetailid; }
            set { objectdetailid = value; }
        }
    }
}
