/*
 * Holds one row of a service rule report as settable properties over private fields, inheriting
 * from ReportPaginationDTO. The properties cover the rule and its parent rule, its type, employee,
 * client and party fields, work type and subtype, currency, an effective date range and rate
 * figures. No property checks its value or relates it to another, so status texts, code and name
 * pairs and date ranges hold exactly what the filling code assigns. Unset ints and decimals read
 * 0, unset dates DateTime.MinValue and unset strings null.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class ServiceRuleReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// OTApplicable is a string, not a bool, so any text can be stored and no reading of it is
        /// fixed by this class.
        /// </summary>
        private String otapplicable;
        public String OTApplicable
        {
            get { return otapplicable; }
            set { otapplicable = value; }
        }

        /// <summary>
        /// The parent rule code and name are independent of ServiceRuleCode; nothing stops a rule
        /// from naming itself as its parent.
        /// </summary>
        private String parentservicerulecode;
        public String ParentServiceRuleCode
        {
            get { return parentservicerulecode; }
            set { parentservicerulecode = value; }
        }

        private String parentservicerulename;
        public String ParentServiceRuleName
        {
            get { return parentservicerulename; }
            set { parentservicerulename = value; }
        }

        /// <summary>
        /// ServiceRuleId is an int that reads 0 when never set, so this class alone cannot tell 0
        /// apart from an unassigned id.
        /// </summary>
        private int serviceruleid;
        public int ServiceRuleId
        {
            get { return serviceruleid; }
            set { serviceruleid = value; }
        }

        private String rateuom;
        public String RateUOM
        {
            get { return rateuom; }
            set { rateuom = value; }
        }

        /// <summary>
        /// DRCRStatus, PostingStatus and ServiceRuleStatus are free strings; no allowed values are
        /// enforced.
        /// </summary>
        private String drcrstatus;
        public String DRCRStatus
        {
            get { return drcrstatus; }
            set { drcrstatus = value; }
        }

        private String employeecode;
        public String EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }
        private String employeename;
        public String EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }

        private String clientname;
        public String ClientName
        {
            get { return clientname; }
            set { clientname = value; }
        }

        private String clientcode;
        public String ClientCode
        {
            get { return clientcode; }
            set { clientcode = value; }
        }

        private String postingstatus;
        public String PostingStatus
        {
            get { return postingstatus; }
            set { postingstatus = value; }
        }

        private String allocationname;
        public String AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        private String servicerulestatus;
        public String ServiceRuleStatus
        {
            get { return servicerulestatus; }
            set { servicerulestatus = value; }
        }

        /// <summary>
        /// Version is a plain int with no increment logic; it changes only when the setter is
        /// called.
        /// </summary>
        private int version;
        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        private String servicerulecode;
        public String ServiceRuleCode
        {
            get { return servicerulecode; }
            set { servicerulecode = value; }
        }

        private String servicerulename;
        public String ServiceRuleName
        {
            get { return servicerulename; }
            set { servicerulename = value; }
        }

        private String documentnumber;
        public String DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private String partycode;
        public String PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private String partyname;
        public String PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        /// <summary>
        /// PartyBranchCode and PartyBranchName sit beside PartyCode and PartyName with no check
        /// that the branch belongs to the party.
        /// </summary>
        private String partybranchcode;
        public String PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        private String partybranchname;
        public String PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        private String remarks;
        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// Rate and DutyHours are decimal and keep fractions exactly, for example 7.5 hours, while
        /// NoofPeriods below is an int that holds whole counts only.
        /// </summary>
        private decimal rate;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        private decimal dutyhours;
        public decimal DutyHours
        {
            get { return dutyhours; }
            set { dutyhours = value; }
        }

        private int noofperiods;
        public int NoofPeriods
        {
            get { return noofperiods; }
            set { noofperiods = value; }
        }
       
        private String worktypecode;
        public String WorkTypeCode
        {
            get { return worktypecode; }
            set { worktypecode = value; }
        }

        private String worktypename;
        public String WorkTypeName
        {
            get { return worktypename; }
            set { worktypename = value; }
        }

        private String subtypecode;
        public String SubTypeCode
        {
            get { return subtypecode; }
            set { subtypecode = value; }
        }

        private String subtypename;
        public String SubTypeName
        {
            get { return subtypename; }
            set { subtypename = value; }
        }

        /// <summary>
        /// Currency, like the other code and name pairs here, keeps code and name with no check
        /// that they match.
        /// </summary>
        private String currencycode;
        public String CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        private String currencyname;
        public String CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }

        /// <summary>
        /// EffectiveFrom and EffectiveTo are not compared: an EffectiveTo earlier than
        /// EffectiveFrom is stored as given, and an unset EffectiveTo reads as DateTime.MinValue,
        /// which is earlier than any assigned date.
        /// </summary>
        private DateTime effectivefrom;
        public DateTime EffectiveFrom
        {
            get { return effectivefrom; }
            set { effectivefrom = value; }
        }

        private DateTime effectiveto;
        public DateTime EffectiveTo
        {
            get { return effectiveto; }
            set { effectiveto = value; }
        }

        private String countryname;
        public String CountryName
        {
            get { return countryname; }
            set { countryname = value; }
        }

        /// <summary>
        /// ReferenceNumber and ReferenceDate are separate from DocumentNumber and DocumentDate and
        /// are filled independently.
        /// </summary>
        private String referencenumber;
        public String ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        private DateTime referencedate;
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        /// <summary>
        /// ServiceRuleTypeId, ServiceRuleTypeCode and ServiceRuleTypeName form a third identifier
        /// set for the rule type; the class keeps all three without cross-checking.
        /// </summary>
        private int serviceruletypeid;
        public int ServiceRuleTypeId
        {
            get { return serviceruletypeid; }
            set { serviceruletypeid = value; }
        }

        private String serviceruletypecode;
        public String ServiceRuleTypeCode
        {
            get { return serviceruletypecode; }
            set { serviceruletypecode = value; }
        }

        private String serviceruletypename;
        public String ServiceRuleTypeName
        {
            get { return serviceruletypename; }
            set { serviceruletypename = value; }
        }
    }
}
