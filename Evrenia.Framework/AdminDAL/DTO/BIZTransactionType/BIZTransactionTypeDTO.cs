/*
 * Carries one transaction type's settings as SQL reads them: the shown queries alias the columns
 * they select to these property names, and members a query does not fill keep their defaults (0,
 * null, DateTime.MinValue). The number generator reads the code and the lock check reads
 * LockUpToDate. Every property is a plain get/set over its private field, with no checks or
 * derived values.
 */
using System;

namespace Evrenia.AdminDAL.DTO.BIZTransactionType
{
    /// <summary>
    /// A transaction type's settings as read by SQL: how it limits the source documents it loads, its ids and flags.
    /// </summary>
    public class BIZTransactionTypeDTO
    {
        #region Private Variables

        /// <summary>
        /// The level decides which of the class or transaction ids below applies; nothing in this
        /// class checks that the matching one is filled.
        /// </summary>
        private byte biztransactiontypeselectionfromtype;
        private int biztransactiontypeclassid;
        private int biztransactionid;
        /// <summary>
        /// The MBIZTRANSACTIONTYPE key. Both shown queries filter on it, and number series are
        /// keyed as VNO plus the type id, so type 12 counts under VNO12.
        /// </summary>
        private int biztransactiontypeid;
        private int organizationunitid;
        private int periodid;
        private int storeid;
        private int currencyid;
        private int otherchargeid;
        private int additionalchargeid;
        private int fixedaccountid;
        private int biztransactiontypepartyid;
        private int samplepartybranchid;
        private int tempfromaddress;
        /// <summary>
        /// May be null or padded: the number generator trims it and uses an empty string for null,
        /// so code " SI " with number 42 becomes SI/00042, and a null code gives /00042.
        /// </summary>
        private string biztransactiontypecode;
        private byte biztransactiontypenogenerationtype;
        private byte biztransactiontypeisbatchdetails;
        private byte biztransactiontypeselectiontype;
        private byte biztransactiontypeattachmenttype;
        private byte tempisbatchcreationpossible;
        private byte tempstockposttype;
        private byte tempismovementtype;
        private byte tempclassinputposttype;
        private byte tempclassoutputposttype;
        private byte tempclassstockposttype;
        private byte tempaccposttype;
        /// <summary>
        /// Signed because -1 is the no-limit value; a check against it has to test for -1 before
        /// counting days back.
        /// </summary>
        private int backdatedays;
        /// <summary>
        /// Value types with no null: a date the query does not fill stays DateTime.MinValue, which
        /// the type alone cannot tell apart from a set date.
        /// </summary>
        private DateTime periodfromdate;
        private DateTime periodtodate;
        /// <summary>
        /// LockChecking filters out NULL lock dates in SQL, so this field is only read from rows
        /// that have one.
        /// </summary>
        private DateTime lockuptodate;
        #endregion

        #region Public Properties

        /// <summary>
        /// 0 selects by class (BIZTransactionTypeClassId), 1 by subclass, 2 by transaction (BIZTransactionId).
        /// </summary>
        public byte BIZTransactionTypeSelectionFromType { get { return biztransactiontypeselectionfromtype; } set { biztransactiontypeselectionfromtype = value; } }
        public int BIZTransactionTypeClassId { get { return biztransactiontypeclassid; } set { biztransactiontypeclassid = value; } }
        public int BIZTransactionId { get { return biztransactionid; } set { biztransactionid = value; } }
        public int BIZTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public int OrganizationUnitId { get { return organizationunitid; } set { organizationunitid = value; } }
        public int PeriodId { get { return periodid; } set { periodid = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public int OtherChargeId { get { return otherchargeid; } set { otherchargeid = value; } }
        public int AdditionalChargeId { get { return additionalchargeid; } set { additionalchargeid = value; } }
        public int FixedAccountId { get { return fixedaccountid; } set { fixedaccountid = value; } }
        public int BIZTransactionTypePartyId { get { return biztransactiontypepartyid; } set { biztransactiontypepartyid = value; } }
        public int SamplePartyBranchId { get { return samplepartybranchid; } set { samplepartybranchid = value; } }
        public int TempFromAddress { get { return tempfromaddress; } set { tempfromaddress = value; } }
        public string BIZTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }
        /// <summary>
        /// The flags of the type (NOGENERATIONTYPE, ISBATCHDETAILS, ...) and, as Temp*, of the type and its class as the imports read them.
        /// </summary>
        public byte BIZTransactionTypeNOGenerationType { get { return biztransactiontypenogenerationtype; } set { biztransactiontypenogenerationtype = value; } }
        /// <summary>
        /// The flags are bytes rather than bools, so a flag can carry more than two codes.
        /// </summary>
        public byte BIZTransactionTypeIsBatchDetails { get { return biztransactiontypeisbatchdetails; } set { biztransactiontypeisbatchdetails = value; } }
        public byte BIZTransactionTypeSelectionType { get { return biztransactiontypeselectiontype; } set { biztransactiontypeselectiontype = value; } }
        public byte BIZTransactionTypeAttachmentType { get { return biztransactiontypeattachmenttype; } set { biztransactiontypeattachmenttype = value; } }
        /// <summary>
        /// The Temp* flags have no enum here; their codes come from the queries that fill them.
        /// </summary>
        public byte TempIsBatchCreationPossible { get { return tempisbatchcreationpossible; } set { tempisbatchcreationpossible = value; } }
        public byte TempStockPostType { get { return tempstockposttype; } set { tempstockposttype = value; } }
        public byte TempIsMovementType { get { return tempismovementtype; } set { tempismovementtype = value; } }
        public byte TempClassInputPostType { get { return tempclassinputposttype; } set { tempclassinputposttype = value; } }
        public byte TempClassOutputPostType { get { return tempclassoutputposttype; } set { tempclassoutputposttype = value; } }
        public byte TempClassStockPostType { get { return tempclassstockposttype; } set { tempclassstockposttype = value; } }
        public byte TempAccpostType { get { return tempaccposttype; } set { tempaccposttype = value; } }
        /// <summary>
        /// Days before today a document of the type may still be dated or changed; -1 sets no limit.
        /// </summary>
        public int BackDateDays { get { return backdatedays; } set { backdatedays = value; } }
        /// <summary>
        /// First and last day of the period the type is set for.
        /// </summary>
        public DateTime PeriodFromDate { get { return periodfromdate; } set { periodfromdate = value; } }
        /// <summary>
        /// Nothing here keeps PeriodFromDate on or before PeriodToDate.
        /// </summary>
        public DateTime PeriodToDate { get { return periodtodate; } set { periodtodate = value; } }
        /// <summary>
        /// Documents of the type dated up to this day are locked.
        /// </summary>
        public DateTime LockUpToDate { get { return lockuptodate; } set { lockuptodate = value; } }
        #endregion
    }
}
