using System;
using Evrenia.AdminDAL.Poco.Reporting;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A business transaction type: the kind of document (indent, order, receipt, ...) a record is.
    /// </summary>
    [Serializable]
    public class BIZTransactionType
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private int biztransactiontypeclassid;
        private int biztransactiontypesubclassid;
        private StoreReport store;
        private byte selectiontype;
        private byte transferstockposttype;
        private string frompackstatus;
        private byte accountpostbasis;
        private byte accountposttype;
        private byte allocationnature;
        private byte assetposttype;
        private byte cashbillaccountingtype;
        private byte defaultdeliverytype;
        private byte isallocation;
        private byte isbatchcreationpossible;
        private byte isbatchdetails;
        private byte iscashcredit;
        private byte iscostcenter;
        private byte isdeliveryschedule;
        private byte isdeliverytracking;
        private byte isformdetails;
        private byte ismovementtype;
        private byte ismulticurrency;
        private byte ismultiplecostcategory;
        private byte ismultiplestores;
        private byte isotherquantity;
        private byte ispackingdetails;
        private byte ispackingquality;
        private byte ispendingpost;
        private byte isqualitydetails;
        private byte isqualityvariance;
        private byte isquantityvariance;
        private byte isratevariance;
        private byte isreasonapplicable;
        private byte isrejectedquantity;
        private byte isreworkquantity;
        private byte issuetype;
        private byte kitexpansiontype;
        private byte lotmarktype;
        private byte nogenerationtype;
        private byte otherncr;
        private byte pendingforprocess;
        private byte pendingforstock;
        private byte pendingposting;
        private byte previousprocess;
        private byte rejectionncr;
        private byte reworkncr;
        private byte stockchecktype;
        private byte stockposttype;
        private byte stockviewtype;
        private string topackstatus;
        private BIZTransaction accountbiztransaction;
        private ChargeReport additionalcharge;
        private AllocationTypeReport allocationtype;
        private BIZTransaction biztransaction;
        private Evrenia.AccountsDAL.Poco.Account cashaccount;
        private Currency currency;
        private ItemReport defaultitem;
        private Evrenia.AccountsDAL.Poco.Account fixedaccount;
        private LotTypeReport lottype;
        private BIZTransaction ncrbiztransaction;
        private OrganizationUnit organizationunit;
        private ChargeReport othercharge;
        private Period period;
        private ProcessReport process;
        private Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass selectionclass;
        private WorkCenterReport workcenter;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Id of the business transaction class (BIZTransactionClass) the type belongs to.
        /// </summary>
        public virtual int BIZTransactionTypeClassId { get { return biztransactiontypeclassid; } set { biztransactiontypeclassid = value; } }
        /// <summary>
        /// Id of the business transaction sub class (BIZTransactionSubClass) the type belongs to.
        /// </summary>
        public virtual int BIZTransactionTypeSubClassId { get { return biztransactiontypesubclassid; } set { biztransactiontypesubclassid = value; } }
        /// <summary>
        /// The default store of the type: stock for its documents is looked up and posted there.
        /// </summary>
        public virtual StoreReport Store { get { return store; } set { store = value; } }
        /// <summary>
        /// Allocation nature the type's documents settle against (the pending-allocation NATURE).
        /// </summary>
        public virtual byte SelectionType { get { return selectiontype; } set { selectiontype = value; } }
        /// <summary>
        /// How a transfer posts stock; 2 compares stock on hand with the run's need for shortages.
        /// </summary>
        public virtual byte TransferStockPostType { get { return transferstockposttype; } set { transferstockposttype = value; } }
        /// <summary>
        /// Status the packs must have to be picked by the type's documents; null means any status.
        /// </summary>
        public virtual string FromPackStatus { get { return frompackstatus; } set { frompackstatus = value; } }
        /// <summary>1 posts accounts on the bill basis.</summary>
        public virtual byte AccountPostBasis { get { return accountpostbasis; } set { accountpostbasis = value; } }
        /// <summary>Debit or credit side the document posts to accounts.</summary>
        public virtual byte AccountPostType { get { return accountposttype; } set { accountposttype = value; } }
        /// <summary>0 allocates against the source document, 1 against the allocation of the type.</summary>
        public virtual byte AllocationNature { get { return allocationnature; } set { allocationnature = value; } }
        /// <summary>0 none, 1 asset addition, 2 retirement, 3 transfer.</summary>
        public virtual byte AssetPostType { get { return assetposttype; } set { assetposttype = value; } }
        /// <summary>How a cash bill posts to accounts.</summary>
        public virtual byte CashBillAccountingType { get { return cashbillaccountingtype; } set { cashbillaccountingtype = value; } }
        /// <summary>Delivery type a new document starts with.</summary>
        public virtual byte DefaultDeliveryType { get { return defaultdeliverytype; } set { defaultdeliverytype = value; } }
        /// <summary>0 when documents of the type open an allocation.</summary>
        public virtual byte IsAllocation { get { return isallocation; } set { isallocation = value; } }
        /// <summary>0 when documents of the type may create batches (lots).</summary>
        public virtual byte IsBatchCreationPossible { get { return isbatchcreationpossible; } set { isbatchcreationpossible = value; } }
        /// <summary>0 when batch details are entered.</summary>
        public virtual byte IsBatchDetails { get { return isbatchdetails; } set { isbatchdetails = value; } }
        /// <summary>0 for cash documents, 1 for credit.</summary>
        public virtual byte IsCashCredit { get { return iscashcredit; } set { iscashcredit = value; } }
        /// <summary>0 when a cost centre is entered.</summary>
        public virtual byte IsCostCenter { get { return iscostcenter; } set { iscostcenter = value; } }
        /// <summary>0 when delivery schedules are entered.</summary>
        public virtual byte IsDeliverySchedule { get { return isdeliveryschedule; } set { isdeliveryschedule = value; } }
        /// <summary>0 when deliveries are tracked.</summary>
        public virtual byte IsDeliveryTracking { get { return isdeliverytracking; } set { isdeliverytracking = value; } }
        /// <summary>0 when statutory form details are entered.</summary>
        public virtual byte IsFormDetails { get { return isformdetails; } set { isformdetails = value; } }
        /// <summary>Movement the type makes: 0 is the normal (ok) material movement.</summary>
        public virtual byte IsMovementType { get { return ismovementtype; } set { ismovementtype = value; } }
        /// <summary>1 when the document may be in another currency.</summary>
        public virtual byte IsMultiCurrency { get { return ismulticurrency; } set { ismulticurrency = value; } }
        /// <summary>1 when more than one cost category is allowed.</summary>
        public virtual byte IsMultipleCostCategory { get { return ismultiplecostcategory; } set { ismultiplecostcategory = value; } }
        /// <summary>1 when the lines may take different stores.</summary>
        public virtual byte IsMultipleStores { get { return ismultiplestores; } set { ismultiplestores = value; } }
        /// <summary>0 when other quantity is entered.</summary>
        public virtual byte IsOtherQuantity { get { return isotherquantity; } set { isotherquantity = value; } }
        /// <summary>0 when packing details are entered.</summary>
        public virtual byte IsPackingDetails { get { return ispackingdetails; } set { ispackingdetails = value; } }
        /// <summary>How packs are treated: 2 and 3 name the quality the packs take.</summary>
        public virtual byte IsPackingQuality { get { return ispackingquality; } set { ispackingquality = value; } }
        /// <summary>0 when the document posts pending quantities.</summary>
        public virtual byte IsPendingPost { get { return ispendingpost; } set { ispendingpost = value; } }
        /// <summary>0 when quality details are entered.</summary>
        public virtual byte IsQualityDetails { get { return isqualitydetails; } set { isqualitydetails = value; } }
        /// <summary>0 when a quality variance with the previous document is checked.</summary>
        public virtual byte IsQualityVariance { get { return isqualityvariance; } set { isqualityvariance = value; } }
        /// <summary>0 when a quantity variance with the previous document is checked.</summary>
        public virtual byte IsQuantityVariance { get { return isquantityvariance; } set { isquantityvariance = value; } }
        /// <summary>0 when a rate variance with the previous document is checked.</summary>
        public virtual byte IsRateVariance { get { return isratevariance; } set { isratevariance = value; } }
        /// <summary>0 when a reason is entered.</summary>
        public virtual byte IsReasonApplicable { get { return isreasonapplicable; } set { isreasonapplicable = value; } }
        /// <summary>0 when rejected quantity is entered.</summary>
        public virtual byte IsRejectedQuantity { get { return isrejectedquantity; } set { isrejectedquantity = value; } }
        /// <summary>0 when rework quantity is entered.</summary>
        public virtual byte IsReworkQuantity { get { return isreworkquantity; } set { isreworkquantity = value; } }
        /// <summary>How stock is issued (the order lots are taken in).</summary>
        public virtual byte IssueType { get { return issuetype; } set { issuetype = value; } }
        /// <summary>0 and 2 expand kits into their parts.</summary>
        public virtual byte KitExpansionType { get { return kitexpansiontype; } set { kitexpansiontype = value; } }
        /// <summary>How lots are marked (none, positive, negative).</summary>
        public virtual byte LotMarkType { get { return lotmarktype; } set { lotmarktype = value; } }
        /// <summary>0: the document number is generated from the type's auto-number; otherwise it is entered.</summary>
        public virtual byte NOGenerationType { get { return nogenerationtype; } set { nogenerationtype = value; } }
        /// <summary>0 when other quantity raises an NCR.</summary>
        public virtual byte OtherNCR { get { return otherncr; } set { otherncr = value; } }
        /// <summary>0 when pending quantities are kept for the process.</summary>
        public virtual byte PendingForProcess { get { return pendingforprocess; } set { pendingforprocess = value; } }
        /// <summary>0 when pending quantities are kept for stock.</summary>
        public virtual byte PendingForStock { get { return pendingforstock; } set { pendingforstock = value; } }
        /// <summary>How pending quantities post.</summary>
        public virtual byte PendingPosting { get { return pendingposting; } set { pendingposting = value; } }
        /// <summary>0 when the previous process is checked.</summary>
        public virtual byte PreviousProcess { get { return previousprocess; } set { previousprocess = value; } }
        /// <summary>0 when rejected quantity raises an NCR.</summary>
        public virtual byte RejectionNCR { get { return rejectionncr; } set { rejectionncr = value; } }
        /// <summary>0 when rework quantity raises an NCR.</summary>
        public virtual byte ReworkNCR { get { return reworkncr; } set { reworkncr = value; } }
        /// <summary>1 checks stock on hand before the document is saved.</summary>
        public virtual byte StockCheckType { get { return stockchecktype; } set { stockchecktype = value; } }
        /// <summary>How the document posts stock: 0 receipt, 1 issue, 2 none.</summary>
        public virtual byte StockPostType { get { return stockposttype; } set { stockposttype = value; } }
        /// <summary>How stock is shown while the document is entered.</summary>
        public virtual byte StockviewType { get { return stockviewtype; } set { stockviewtype = value; } }
        /// <summary>Status the packs take once the type's documents have picked them.</summary>
        public virtual string ToPackStatus { get { return topackstatus; } set { topackstatus = value; } }
        /// <summary>The business transaction the accounts voucher of the document is made in.</summary>
        public virtual BIZTransaction AccountBizTransaction { get { return accountbiztransaction; } set { accountbiztransaction = value; } }
        /// <summary>Charge set applied to the lines.</summary>
        public virtual ChargeReport AdditionalCharge { get { return additionalcharge; } set { additionalcharge = value; } }
        /// <summary>Allocation type the type's documents open.</summary>
        public virtual AllocationTypeReport AllocationType { get { return allocationtype; } set { allocationtype = value; } }
        /// <summary>The business transaction the type belongs to.</summary>
        public virtual BIZTransaction BIZTransaction { get { return biztransaction; } set { biztransaction = value; } }
        /// <summary>Account cash documents post to.</summary>
        public virtual Evrenia.AccountsDAL.Poco.Account CashAccount { get { return cashaccount; } set { cashaccount = value; } }
        /// <summary>Currency of the type's documents.</summary>
        public virtual Currency Currency { get { return currency; } set { currency = value; } }
        /// <summary>Item a new line starts with.</summary>
        public virtual ItemReport DefaultItem { get { return defaultitem; } set { defaultitem = value; } }
        /// <summary>Account the document posts to; Id -1 when none.</summary>
        public virtual Evrenia.AccountsDAL.Poco.Account FixedAccount { get { return fixedaccount; } set { fixedaccount = value; } }
        /// <summary>Lot type new lots of the type's documents take.</summary>
        public virtual LotTypeReport LotType { get { return lottype; } set { lottype = value; } }
        /// <summary>Business transaction of the NCRs the type raises.</summary>
        public virtual BIZTransaction NcrBiztransaction { get { return ncrbiztransaction; } set { ncrbiztransaction = value; } }
        /// <summary>Organisation unit the type is set for.</summary>
        public virtual OrganizationUnit OrganizationUnit { get { return organizationunit; } set { organizationunit = value; } }
        /// <summary>Charge set applied to the header.</summary>
        public virtual ChargeReport OtherCharge { get { return othercharge; } set { othercharge = value; } }
        /// <summary>Period the type is set for.</summary>
        public virtual Period Period { get { return period; } set { period = value; } }
        /// <summary>Process the type's documents work in.</summary>
        public virtual ProcessReport Process { get { return process; } set { process = value; } }
        /// <summary>Transaction class the type's documents select their sources from.</summary>
        public virtual Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass SelectionClass { get { return selectionclass; } set { selectionclass = value; } }
        /// <summary>Work centre of the type's documents.</summary>
        public virtual WorkCenterReport WorkCenter { get { return workcenter; } set { workcenter = value; } }
        #endregion
    }
}
