/*
 * Holds a party-item lead-time entry and inherits from ReportPaginationDTO. It covers party and
 * head-party codes and names, the item, the employee, a price reference number and sequence, an
 * effective range, a rate with currency and UOM code, lead days, lot size, three processing lead
 * times, MOQ, transit days, despatch mode, document number and date, and header and detail
 * remarks. Parties, items and employees are carried as codes and names rather than ids. Each
 * property is a plain get/set, so no lead time is totalled or checked here.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    public class MasterListLeadTimeDTO : ReportPaginationDTO
    {
        private string partycode;
        private string partyname;
        private string itemcode;
        private string itemname;
        private string employeecode;
        private string employeename;
        private string pricereferingnumber;
        /// <summary>
        /// Sequence is a long, so it can hold values past int.MaxValue (2,147,483,647). Assigning
        /// an int to it widens implicitly, but copying it back into an int needs an explicit cast.
        /// </summary>
        private long   sequence;
        /// <summary>
        /// Both effective dates read DateTime.MinValue until set, and their order is not checked.
        /// </summary>
        private DateTime effectivefrom;
        private DateTime effectiveto;
        private decimal rate;
        private string currencycode;
        private string uomcode;
        /// <summary>
        /// LeadDays and LotSize are decimals, so fractional amounts such as 2.5 days are kept.
        /// TransitDays and NoofDays, by contrast, are whole Int16 counts.
        /// </summary>
        private decimal leaddays;
        private decimal lotsize;
        /// <summary>
        /// PartyStatus is a bare int, and the class defines no set of allowed values, so any int is
        /// accepted.
        /// </summary>
        private int partystatus;
        /// <summary>
        /// The three processing lead times are stored separately. The class never adds them or
        /// compares them with LeadDays, so pre 1, processing 3 and post 2 are not turned into a
        /// total of 6 here.
        /// </summary>
        private decimal preprocessingleadtime;
        private decimal postprocessingleadtime;
        private decimal processingleadtime;
        private decimal moq;
        /// <summary>
        /// Int16 limits TransitDays to -32768 through 32767. Assigning from an int needs an
        /// explicit cast, which in an unchecked context wraps, so (short)40000 becomes -25536.
        /// </summary>
        private Int16 transitdays;
        private string modeofdespatch;
        private DateTime documentdate;
        private string documentnumber;
        private string remarks;
        /// <summary>
        /// Remarks and DetailRemarks are separate strings, and neither is copied into the other.
        /// </summary>
        private string detailremarks;
        private string headpartycode;
        private string headpartyname;
        /// <summary>
        /// NoofDays shares the Int16 range and cast rule of TransitDays.
        /// </summary>
        private Int16 noofdays;
        public Int16 NoofDays
        {
            get { return noofdays; }
            set { noofdays = value; }
        }
        public string HeadPartyCode
        {
            get { return headpartycode; }
            set { headpartycode = value; }
        }
        public string HeadPartyName
        {
            get { return headpartyname; }
            set { headpartyname = value; }
        }
        public int PartyStatus
        {
            get { return partystatus; }
            set { partystatus = value; }
        }
        public string PriceReferingNumber
        {
            get { return pricereferingnumber; }
            set { pricereferingnumber = value; }
        }
        public DateTime EffectiveFrom
        {
            get { return effectivefrom; }
            set { effectivefrom = value; }
        }
        public DateTime EffectiveTo
        {
            get { return effectiveto; }
            set { effectiveto = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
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
        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }
        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public decimal LeadDays
        {
            get { return leaddays; }
            set { leaddays = value; }
        }
        public decimal LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }
        public decimal PreProcessingLeadTime
        {
            get { return preprocessingleadtime; }
            set { preprocessingleadtime = value; }
        }
        public decimal PostProcessingLeadTime
        {
            get { return postprocessingleadtime; }
            set { postprocessingleadtime = value; }
        }
        public decimal ProcessingLeadTime
        {
            get { return processingleadtime; }
            set { processingleadtime = value; }
        }
        public decimal MOQ
        {
            get { return moq; }
            set { moq = value; }
        }
        public long Sequence
        {
            get { return sequence; }
            set { sequence = value; }
        }
        public Int16 TransitDays
        {
            get { return transitdays; }
            set { transitdays = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public string ModeofDespatch
        {
            get { return modeofdespatch; }
            set { modeofdespatch = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string DetailRemarks
        {
            get { return detailremarks; }
            set { detailremarks = value; }
        }
    }
}
