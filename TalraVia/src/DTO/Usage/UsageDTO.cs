/*
 * Holds a usage record and a picklist struct as plain get/set containers with no logic. UsageDTO
 * carries period, organisational unit and transaction type ids, each with its code and name, and a
 * usage number with usage, reference, start and end dates. It holds its lines in UsageDetailArray
 * and ends with audit, sort, status, version and source type fields. No setter validates or
 * derives anything, so ids and their texts, and the various dates, are only as consistent as
 * whatever fills them.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Usage
{
    /// <summary>
    /// A usage header. Numbers start at 0, strings at null and dates at DateTime.MinValue until
    /// assigned.
    /// </summary>
    public class UsageDTO
    {
        private int usageid;

        public int UsageId
        {
            get { return usageid; }
            set { usageid = value; }
        }
        private int periodid;

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        private string periodcode;

        public string PeriodCode
        {
            get { return periodcode; }
            set { periodcode = value; }
        }
        private string periodname;

        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }
        private DateTime periodfromdate;

        /// <summary>
        /// The period's from/to dates are stored as given; nothing here checks that UsageStartDate,
        /// UsageEndDate or UsageUsageDate fall inside them.
        /// </summary>
        public DateTime PeriodFromDate
        {
            get { return periodfromdate; }
            set { periodfromdate = value; }
        }
        private DateTime periodtodate;

        public DateTime PeriodToDate
        {
            get { return periodtodate; }
            set { periodtodate = value; }
        }
        private int ouid;

        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        private string oucode;

        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        private string ouname;

        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        private int biztransactiontypeid;

        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        private string biztransactiontypecode;

        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        private string biztransactiontypename;

        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        private string usagenumber;

        public string UsageNumber
        {
            get { return usagenumber; }
            set { usagenumber = value; }
        }
        private DateTime usageusagedate;

        public DateTime UsageUsageDate
        {
            get { return usageusagedate; }
            set { usageusagedate = value; }
        }
        private string usagereferencenumber;

        public string UsageReferenceNumber
        {
            get { return usagereferencenumber; }
            set { usagereferencenumber = value; }
        }
        private DateTime usagereferencedate;

        public DateTime UsageReferenceDate
        {
            get { return usagereferencedate; }
            set { usagereferencedate = value; }
        }
        private DateTime usagestartdate;

        /// <summary>
        /// UsageStartDate and UsageEndDate are independent, and nothing stops the end from being
        /// earlier than the start.
        /// </summary>
        public DateTime UsageStartDate
        {
            get { return usagestartdate; }
            set { usagestartdate = value; }
        }
        private DateTime usageenddate;

        public DateTime UsageEndDate
        {
            get { return usageenddate; }
            set { usageenddate = value; }
        }
        /// <summary>
        /// Starts as an empty list, so lines can be added at once. The setter keeps the given
        /// reference, sharing the list with the caller, and it accepts null, after which Add throws
        /// NullReferenceException.
        /// </summary>
        private List<UsageDetailDTO> usagedetailarray = new List<UsageDetailDTO>();

        public List<UsageDetailDTO> UsageDetailArray
        {
            get { return usagedetailarray; }
            set { usagedetailarray = value; }
        }
        private int usagecreatedbyid;

        public int UsageCreatedById
        {
            get { return usagecreatedbyid; }
            set { usagecreatedbyid = value; }
        }
        private DateTime usagecreatedon;

        public DateTime UsageCreatedOn
        {
            get { return usagecreatedon; }
            set { usagecreatedon = value; }
        }
        private int usagemodifiedbyid;

        public int UsageModifiedById
        {
            get { return usagemodifiedbyid; }
            set { usagemodifiedbyid = value; }
        }
        private DateTime usagemodifiedon;

        public DateTime UsageModifiedOn
        {
            get { return usagemodifiedon; }
            set { usagemodifiedon = value; }
        }
        private int usagebaseclinetid;

        /// <summary>
        /// A plain int id with no derived value; its name is used as it stands elsewhere.
        /// </summary>
        public int UsageBaseClinetId
        {
            get { return usagebaseclinetid; }
            set { usagebaseclinetid = value; }
        }
        private short usagesortorder;

        /// <summary>
        /// Sort order and version are shorts limited to -32768 to 32767; status and source type are
        /// bytes limited to 0 to 255.
        /// </summary>
        public short UsageSortOrder
        {
            get { return usagesortorder; }
            set { usagesortorder = value; }
        }
        private byte usagestatus;

        public byte UsageStatus
        {
            get { return usagestatus; }
            set { usagestatus = value; }
        }
        private short usageversion;

        public short UsageVersion
        {
            get { return usageversion; }
            set { usageversion = value; }
        }
        private byte usagesourcetype;

        public byte UsageSourceType
        {
            get { return usagesourcetype; }
            set { usagesourcetype = value; }
        }
    }

    /// <summary>
    /// Picklist struct holding a usage's id and number. It is copied on assignment, and a default
    /// value has Id 0 and Number null.
    /// </summary>
    public struct UsagePicklistDTO
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string number;

        public string Number
        {
            get { return number; }
            set { number = value; }
        }
    }
}
