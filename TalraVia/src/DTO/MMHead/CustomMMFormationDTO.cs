/*
 * Carries party, item, SKU, unit, rate, currency, quantity and related id-list values as plain
 * read/write properties. Several id fields start at -1 and several strings start empty, so a fresh
 * instance does not hold only C# defaults; nothing here enforces or derives any value.
 */
namespace TalraVia.DTO.MMHead
{
    public class CustomMMFormationDTO
    {
        /// <summary>
        /// PartyId, PartyBranchId, ItemId and SKUId have no initializer and start at 0, while the
        /// initialized id fields below start at -1, so code that tests whether an id is unset has
        /// to know which default each field uses.
        /// </summary>
        int partyid;
        int partybranchid;
        int dutytransactiontypeid = -1;
        int accountid = -1;
        int itemid;
        int skuid;
        string productdescription;
        string itemcode;
        string itemname;
        string skucode;
        string skuname;
        int stockuomid = -1;
        string uomcode;
        string uomname;
        decimal rate;
        /// <summary>
        /// Like the other -1 fields, CurrencyId keeps -1 until set, and CurrencyCode is a separate
        /// string that is not kept in step with it.
        /// </summary>
        int currencyid = -1;
        string currencycode;
        decimal quantity;
        /// <summary>
        /// SlNo starts at 0 and is never assigned inside this class, so any numbering has to come
        /// from the caller.
        /// </summary>
        int slno;
        /// <summary>
        /// Initialized to the empty string, so MonthlyAttendanceIds reads "" rather than null on a
        /// fresh instance; DocumentIds, DocumentDetailIds and PartyReferenceNo start the same way.
        /// </summary>
        string monthlyattendanceids = "";
        int serviceruleid = -1;
        /// <summary>
        /// claimids has no initializer, so ClaimIDs returns null until set, unlike the id-list
        /// strings that start as "", and calling a string method on it before it is set throws
        /// NullReferenceException.
        /// </summary>
        string claimids;
        /// <summary>
        /// Stored as given: nothing here limits RecoveryPercentage to 0 to 100 or applies it to
        /// Rate or Quantity.
        /// </summary>
        decimal recoverypercentage;
        string documentids = "";
        string documentdetailids = "";
        string partyreferenceno = "";
        int sodocumentid = -1;
        int departmentid = -1;

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        public int DutyTransactionTypeId
        {
            get { return dutytransactiontypeid; }
            set { dutytransactiontypeid = value; }
        }

        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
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

        public int StockUOMId
        {
            get { return stockuomid; }
            set { stockuomid = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public string MonthlyAttendanceIds
        {
            get { return monthlyattendanceids; }
            set { monthlyattendanceids = value; }
        }

        public int ServiceRuleId
        {
            get { return serviceruleid; }
            set { serviceruleid = value; }
        }

        public string ClaimIDs
        {
            get { return claimids; }
            set { claimids = value; }
        }

        public decimal RecoveryPercentage
        {
            get { return recoverypercentage; }
            set { recoverypercentage = value; }
        }

        public string DocumentIds
        {
            get { return documentids; }
            set { documentids = value; }
        }

        public int SoDocumentId
        {
            get { return sodocumentid; }
            set { sodocumentid = value; }
        }

        public string PartyReferenceNo
        {
            get { return partyreferenceno; }
            set { partyreferenceno = value; }
        }

        public string DocumentDetailIds
        {
            get { return documentdetailids; }
            set { documentdetailids = value; }
        }

        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }
    }
}
