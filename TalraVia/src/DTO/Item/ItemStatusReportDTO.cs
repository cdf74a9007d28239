/*
 * Holds one row of an item status report: item and SKU identity, SOH and Pending as decimals, the
 * business transaction class, the module and the unit of measure, each with an id, code and name.
 * Every property reads and writes its field directly, and no field has an initializer. Unset ids
 * and decimals therefore read 0 and unset strings read null.
 */
namespace TalraVia.DTO.Item
{
    public class ItemStatusReportDTO
    {
        int itemid;
        string itemcode;
        string itemname;
        int skuid;
        string skucode;
        string skuname;
        /// <summary>
        /// SOH and Pending are decimals, so sums over many rows keep exact decimal digits, unlike
        /// the double quantities used in ItemListForStockDTO.
        /// </summary>
        decimal soh;
        string biztransactionclasscode;
        string biztransactionclassname;
        decimal pending;
        int moduleid;
        string modulecode;
        string modulename;
        int uomid;
        string uomcode;
        string uomname;

        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public decimal SOH { get { return soh; } set { soh = value; } }
        /// <summary>
        /// The properties spell BIZ in capitals while the fields use lower case; callers must match
        /// the property casing.
        /// </summary>
        public string BIZTransactionClassCode { get { return biztransactionclasscode; } set { biztransactionclasscode = value; } }
        public string BIZTransactionClassName { get { return biztransactionclassname; } set { biztransactionclassname = value; } }
        public decimal Pending { get { return pending; } set { pending = value; } }
        public int ModuleId { get { return moduleid; } set { moduleid = value; } }
        public string ModuleCode { get { return modulecode; } set { modulecode = value; } }
        public string ModuleName { get { return modulename; } set { modulename = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public string UOMName { get { return uomname; } set { uomname = value; } }

    }
}
