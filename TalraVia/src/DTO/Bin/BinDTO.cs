/*
 * Holds a bin record. It carries the bin's own values (number, cubage, two status bytes, remarks,
 * sort order, version), the ids it links to (warehouse area, storage section, warehouse, bin type)
 * with display codes and names for the warehouse and type, and audit fields for who created and
 * modified it and when. Every member is a plain property with no checks. The four link ids start
 * at -1 rather than 0, so a freshly constructed instance reports -1 for each until it is assigned.
 */
namespace TalraVia.DTO.Bin
{
    public class BinDTO
    {
        private int binid;

        public int BinId
        {
            get { return binid; }
            set { binid = value; }
        }

        private string binnumber;

        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

        /// <summary>
        /// Initialised to -1, so code testing whether a warehouse area was set must compare against
        /// -1, not 0. BinStorageSectionId, WareHouseId and BinTypeId follow the same pattern. BinId
        /// and the audit ids start at 0.
        /// </summary>
        private int binwarehouseareaid = -1;

        public int BinWareHouseAreaId
        {
            get { return binwarehouseareaid; }
            set { binwarehouseareaid = value; }
        }

        private int binstoragesectionid = -1;

        public int BinStorageSectionId
        {
            get { return binstoragesectionid; }
            set { binstoragesectionid = value; }
        }
        /// <summary>
        /// A decimal with no lower or upper bound enforced. Negative or zero cubage is accepted as
        /// given.
        /// </summary>
        private decimal bincubage;

        public decimal BinCubage
        {
            get { return bincubage; }
            set { bincubage = value; }
        }

        /// <summary>
        /// BinBinStatus and BinStatus are two separate byte fields, each limited to 0 to 255.
        /// Setting one does not change the other.
        /// </summary>
        private byte binbinstatus;

        public byte BinBinStatus
        {
            get { return binbinstatus; }
            set { binbinstatus = value; }
        }

        private string binremarks;

        public string BinRemarks
        {
            get { return binremarks; }
            set { binremarks = value; }
        }
        private int warehouseid = -1;

        public int WareHouseId
        {
            get { return warehouseid; }
            set { warehouseid = value; }
        }

        private string warehousecode;

        public string WareHouseCode
        {
            get { return warehousecode; }
            set { warehousecode = value; }
        }

        private string warehousename;

        public string WareHouseName
        {
            get { return warehousename; }
            set { warehousename = value; }
        }

        private int bintypeid = -1;

        public int BinTypeId
        {
            get { return bintypeid; }
            set { bintypeid = value; }
        }

        private string bintypecode;

        public string BinTypeCode
        {
            get { return bintypecode; }
            set { bintypecode = value; }
        }

        private string bintypename;

        public string BinTypeName
        {
            get { return bintypename; }
            set { bintypename = value; }
        }


        /// <summary>
        /// Sort order is a short, so values range from -32768 to 32767. Ordering by it is left to
        /// the caller.
        /// </summary>
        private short binsortorder;

        public short BinSortOrder
        {
            get { return binsortorder; }
            set { binsortorder = value; }
        }

        private byte binstatus;

        public byte BinStatus
        {
            get { return binstatus; }
            set { binstatus = value; }
        }

        /// <summary>
        /// The version is a short, with a maximum of 32767. Nothing here increments it.
        /// </summary>
        private short binversion;

        public short BinVersion
        {
            get { return binversion; }
            set { binversion = value; }
        }

        private int bincreatedbyid;

        public int BinCreatedById
        {
            get { return bincreatedbyid; }
            set { bincreatedbyid = value; }
        }

        /// <summary>
        /// An unset creation or modification time reads DateTime.MinValue, not null, because
        /// DateTime is a value type here.
        /// </summary>
        private System.DateTime bincreatedon;

        public System.DateTime BinCreatedOn
        {
            get { return bincreatedon; }
            set { bincreatedon = value; }
        }

        private string bincreatedbyname;

        public string BinCreatedByName
        {
            get { return bincreatedbyname; }
            set { bincreatedbyname = value; }
        }

        private int binmodifiedbyid;

        public int BinModifiedById
        {
            get { return binmodifiedbyid; }
            set { binmodifiedbyid = value; }
        }

        private string binmodifiedbyname;

        public string BinModifiedByName
        {
            get { return binmodifiedbyname; }
            set { binmodifiedbyname = value; }
        }

        private System.DateTime binmodifiedon;

        public System.DateTime BinModifiedOn
        {
            get { return binmodifiedon; }
            set { binmodifiedon = value; }
        }

    }
}
