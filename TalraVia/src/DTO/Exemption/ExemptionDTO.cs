/*
 * Holds one exemption record with its context: the period and its dates, a business transaction
 * type, an OU, the party and party branch, and the exemption type, each kept as id with code and
 * name. Its own data covers numbering, several reference numbers and dates, a validity window,
 * exemption, availed and balance amounts, remarks, status, version and audit fields. Every
 * property is a direct accessor over its field with no derived values, so balances are not
 * recomputed when amounts change. ExemptionPicklistDTO pairs an id with a number for selection
 * lists.
 */
namespace TalraVia.DTO.Exemption
{
    using System;
    public class ExemptionDTO
    {
        private int exemptionid;
        private int periodid;
        private string periodcode;
        private string periodname;
        private DateTime periodfromdate;
        private DateTime periodtodate;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// A byte code copied along with the transaction type; the shown code gives its values no
        /// meaning.
        /// </summary>
        private byte biztransactiontypeassetposttype;
        private int ouid;
        private string oucode;
        private string ouname;
        /// <summary>
        /// The exemption's own number and date are kept apart from the reference pair and the party
        /// reference pair; none of them is checked for presence or format.
        /// </summary>
        private string exemptionnumber;
        private DateTime exemptiondate;
        private string exemptionreferencenumber;
        /// <summary>
        /// These DateTime fields stay at DateTime.MinValue if their setters are never called.
        /// </summary>
        private DateTime exemptionreferencedate;
        private string exemptionpartyreferencenumber;
        private DateTime exemptionpartyreferencedate;
        /// <summary>
        /// Party and party branch are separate references; nothing here checks that the branch
        /// belongs to the party.
        /// </summary>
        private int partyid;
        private string partycode;
        private string partyname;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        private int exemptiontypeid;
        private string exemptiontypecode;
        private string exemptiontypename;
        /// <summary>
        /// The validity window is not checked here: ExemptionValidFrom may be later than
        /// ExemptionValidTo, and no property compares either one with ExemptionDate.
        /// </summary>
        private DateTime exemptionvalidfrom;
        private DateTime exemptionvalidto;
        /// <summary>
        /// Amounts are double, so repeated additions can drift; for example, 0.1 added ten times
        /// gives 0.9999999999999999, not 1.
        /// </summary>
        private double exemptionexemptionamount;
        /// <summary>
        /// The opening and running availed and balance values are stored independently; with an
        /// amount of 1000 and 300 availed, the balance holds 700 only if the writer sets it,
        /// because nothing here subtracts.
        /// </summary>
        private double exemptionopeningavailed;
        private double exemptionopeningbalance;
        private double exemptionavailed;
        private double exemptionbalance;
        private string exemptionremarks;
        /// <summary>
        /// Status is a raw byte and version is a short; neither setter checks a range or increments
        /// anything.
        /// </summary>
        private byte exemptionstatus;
        private short exemptionversion;
        /// <summary>
        /// Only ids and times are kept for the creator and modifier, unlike ExciseDTO, which also
        /// carries their names.
        /// </summary>
        private int exemptioncreatedbyid;
        private DateTime exemptioncreatedon;
        private int exemptionmodifiedbyid;
        private DateTime exemptionmodifiedon;
        public int ExemptionId { get { return exemptionid; } set { exemptionid = value; } } 
        public int PeriodId { get { return periodid; } set { periodid = value; } }        
        public string PeriodCode { get { return periodcode; } set { periodcode = value; } }        
        public string PeriodName { get { return periodname; } set { periodname = value; } }        
        public DateTime PeriodFromDate { get { return periodfromdate; } set { periodfromdate = value; } }        
        public DateTime PeriodToDate { get { return periodtodate; } set { periodtodate = value; } }        
        public int OUId { get { return ouid; } set { ouid = value; } }        
        public string OUCode { get { return oucode; } set { oucode = value; } }        
        public string OUName { get { return ouname; } set { ouname = value; } }        
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }        
        public string BizTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }        
        public string BizTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }        
        public byte BizTransactionTypeAssetPostType { get { return biztransactiontypeassetposttype; } set { biztransactiontypeassetposttype = value; } }        
        public string ExemptionNumber { get { return exemptionnumber; } set { exemptionnumber = value; } }        
        public DateTime ExemptionDate { get { return exemptiondate; } set { exemptiondate = value; } }        
        public string ExemptionReferenceNumber { get { return exemptionreferencenumber; } set { exemptionreferencenumber = value; } }        
        public DateTime ExemptionReferenceDate { get { return exemptionreferencedate; } set { exemptionreferencedate = value; } }        
        public string ExemptionPartyReferenceNumber { get { return exemptionpartyreferencenumber; } set { exemptionpartyreferencenumber = value; } }        
        public DateTime ExemptionPartyReferenceDate { get { return exemptionpartyreferencedate; } set { exemptionpartyreferencedate = value; } }        
        public int PartyId { get { return partyid; } set { partyid = value; } }        
        public string PartyCode { get { return partycode; } set { partycode = value; } }        
        public string PartyName { get { return partyname; } set { partyname = value; } }        
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }        
        public string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }        
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }        
        public int ExemptionTypeId { get { return exemptiontypeid; } set { exemptiontypeid = value; } }        
        public string ExemptionTypeCode { get { return exemptiontypecode; } set { exemptiontypecode = value; } }        
        public string ExemptionTypeName { get { return exemptiontypename; } set { exemptiontypename = value; } }        
        public DateTime ExemptionValidFrom { get { return exemptionvalidfrom; } set { exemptionvalidfrom = value; } }        
        public DateTime ExemptionValidTo { get { return exemptionvalidto; } set { exemptionvalidto = value; } }        
        public double ExemptionExemptionAmount { get { return exemptionexemptionamount; } set { exemptionexemptionamount = value; } }        
        public double ExemptionOpeningAvailed { get { return exemptionopeningavailed; } set { exemptionopeningavailed = value; } }        
        public double ExemptionOpeningBalance { get { return exemptionopeningbalance; } set { exemptionopeningbalance = value; } }        
        public double ExemptionAvailed { get { return exemptionavailed; } set { exemptionavailed = value; } }        
        public double ExemptionBalance { get { return exemptionbalance; } set { exemptionbalance = value; } }        
        public string ExemptionRemarks { get { return exemptionremarks; } set { exemptionremarks = value; } }        
        public byte ExemptionStatus { get { return exemptionstatus; } set { exemptionstatus = value; } }        
        public short ExemptionVersion { get { return exemptionversion; } set { exemptionversion = value; } } 
        public int ExemptionCreatedById { get { return exemptioncreatedbyid; } set { exemptioncreatedbyid = value; } }
        public DateTime ExemptionCreatedOn { get { return exemptioncreatedon; } set { exemptioncreatedon = value; } }        
        public int ExemptionModifiedById { get { return exemptionmodifiedbyid; } set { exemptionmodifiedbyid = value; } }        
        public DateTime ExemptionModifiedOn { get { return exemptionmodifiedon; } set { exemptionmodifiedon = value; } }
    }
    /// <summary>
    /// A struct, so it is copied on assignment, and a default instance has Id 0 and a null Number.
    /// </summary>
    public struct ExemptionPicklistDTO
    {
        public int Id { get; set; }
        public string Number { get; set; }
    }
}
