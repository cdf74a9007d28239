/*
 * Holds one row of values for printing an invoice annexure built from timesheet data. A row
 * carries party and branch, document number and date, work type and subtype, employee, the service
 * and wage rule identifiers, the period and day counts, and the rates and bill values as decimals.
 * Each member is a public read/write property over a private field with no logic or checks, so
 * every value reads back exactly as last assigned and is independent of the others. Unassigned
 * members read as their type defaults: 0 for int and decimal, null for string, and
 * DateTime.MinValue for dates.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class InvoiceWithTimeSheetAnnexureSheetPrintingDTO
    {
        /// <summary>
        /// documentid and partycode are declared here, while the other backing fields sit further
        /// down. Field order has no effect on these plain properties, so fields can be regrouped
        /// without changing behaviour.
        /// </summary>
        private int documentid;
        private string partycode;

        /// <summary>
        /// The four item-amount totals (plus, minus and their FC forms) are each stored on their
        /// own. None is derived from another, so changing TotalItemAmountPlus leaves
        /// TotalItemAmountPlusFC and the minus totals untouched.
        /// </summary>
        public decimal TotalItemAmountPlus
        {
            get { return totalitemamountplus; }
            set { totalitemamountplus = value; }
        }


        public decimal TotalItemAmountMinusFC
        {
            get { return totalitemamountminusfc; }
            set { totalitemamountminusfc = value; }
        }

        public decimal TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }

        public decimal TotalItemAmountPlusFC
        {
            get { return totalitemamountplusfc; }
            set { totalitemamountplusfc = value; }
        }
        public int WageRuleId
        {
            get { return wageruleid; }
            set { wageruleid = value; }
        }

        /// <summary>
        /// Three rule groups sit side by side: ServiceRuleId/Code/Name,
        /// CServiceRuleid/CserviceRuleCode/CserviceRuleName, and WageRuleId. An id is not linked to
        /// its code or name, so setting CServiceRuleid fills neither of them. A row can therefore
        /// carry an id of 0 with a non-null name if it was filled that way.
        /// </summary>
        public int CServiceRuleid
        {
            get { return cserviceruleid; }
            set { cserviceruleid = value; }
        }
        public string CserviceRuleCode
        {
            get { return cservicerulecode; }
            set { cservicerulecode = value; }
        }
        public string CserviceRuleName
        {
            get { return cservicerulename; }
            set { cservicerulename = value; }
        }

        private int serviceruleid;
        private string servicerulecode;
        private string servicerulename;
        private int cserviceruleid;
        private string cservicerulecode;
        private string cservicerulename;
        private int wageruleid;

        private decimal totalitemamountplus;

        private decimal totalitemamountminus;
        private decimal totalitemamountminusfc;
        private decimal totalitemamountplusfc;

        public int ServiceRuleId
        {
            get { return serviceruleid; }
            set { serviceruleid = value; }
        }
        public string ServiceRuleCode
        {
            get { return servicerulecode; }
            set { servicerulecode = value; }
        }
        public string ServiceRuleName
        {
            get { return servicerulename; }
            set { servicerulename = value; }
        }
        private string sonumber;
        public string SONumber
        {
            get { return sonumber; }
            set { sonumber = value; }
        }
        private DateTime sodate;
        /// <summary>
        /// SODate is a non-nullable DateTime, so a row without a value reads DateTime.MinValue
        /// rather than null. Any test for a missing date has to compare against that value.
        /// </summary>
        public DateTime SODate
        {
            get { return sodate; }
            set { sodate = value; }
        }
        private string productdescription;
        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }

        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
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
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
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

        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set{partyreferencenumber = value;}
        }
        public string WorkTypeCode
        {
            get { return worktypecode; }
            set { worktypecode=value; }
        }
        public string WorkTypeName
        {
            get { return worktypename; }
            set { worktypename = value; }
        }
        public string SubTypeCode
        {
            get { return subtypecode; }

            set { subtypecode = value; }
        }
        public string SubTypeName
        {
            get { return subtypename; }
            set { subtypename = value; }
        }

        /// <summary>
        /// FromDate and ToDate bound the period, but nothing checks that FromDate is not after
        /// ToDate or that TotalDays matches the span. For example, the 1st to the 10th of a month
        /// with TotalDays = 7 is stored exactly as given.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }

        }
        public DateTime ToDate
        {
            get {return todate;}
            set { todate = value; }
        }
        /// <summary>
        /// TotalDays and the other day counts are decimal, so a fractional figure such as 2.5 days
        /// is held exactly and not rounded.
        /// </summary>
        public decimal TotalDays
        {
            get { return totaldays; }
            set { totaldays = value; }
        }
        public decimal BillRate
        {
            get { return billrate; }
            set { billrate = value; }
        }
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        public string CurrencySymbol
        {
            get { return currencysymbol; }
            set { currencysymbol = value; }
        }
        /// <summary>
        /// YardBillValue, SiteBillValue and OthersBillValue are not summed into BillValue.
        /// Assigning 100, 50 and 25 to the three leaves BillValue at whatever was last set (0 if
        /// never set), not 175.
        /// </summary>
        public decimal YardBillValue
        {
            get { return yardbillvalue; }
            set { yardbillvalue = value; }
        }
        public decimal SiteBillValue
        {
            get { return sitebillvalue; }
            set { sitebillvalue = value; }
        }
        public decimal OthersBillValue
        {
            get { return othersbillvalue; }
            set { othersbillvalue = value; }
        }
        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }
        /// <summary>
        /// Yarddays, Sitedays and OtherDays are likewise not added into TotalDays or BillDays. With
        /// Yarddays = 3 and Sitedays = 2, TotalDays still reads its own assigned value, not 5.
        /// </summary>
        public decimal Yarddays
        {
            get { return yarddays; }
            set { yarddays = value; }
        }
        public decimal Sitedays
        {
            get { return sitedays; }
            set { sitedays = value; }
        }
        public decimal OtherDays
        {
            get { return otherdays; }
            set { otherdays = value; }
        }
        /// <summary>
        /// No arithmetic happens here: MasterYardRate, MasterSiteRate, BillRate, BillRateValue and
        /// WageRate are each a plain stored decimal, and none is computed from another.
        /// </summary>
        public decimal MasterYardRate
        {
            get { return masteryardrate; }
            set { masteryardrate = value; }
        }

        public decimal MasterSiteRate
        {
            get { return mastersiterate; }
            set { mastersiterate = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        public decimal BillDays
        {
            get { return billdays; }
            set { billdays = value; }
        }
        /// <summary>
        /// RateUOM is a free string with no link to the rate fields; a null passes through
        /// unchanged to whatever reads it.
        /// </summary>
        public string RateUOM
        {
            get { return rateuom; }
            set { rateuom = value; }
        }
        public decimal WageRate
        {
            get { return wagerate; }
            set { wagerate = value; }
        }
        public decimal BillRateValue
        {
            get { return billratevalue; }
            set { billratevalue = value; }
        }
        /// <summary>
        /// PayRollvalue is stored beside the billing figures without being derived from them, so a
        /// row can carry bill values together with a payroll value of 0.
        /// </summary>
        public decimal PayRollvalue
        {
            get { return payrollvalue;}
            set{payrollvalue = value;}
        }
        private string partyname;
        private string partybranchcode;
        private string partybranchname;
        private string documentnumber;

        private DateTime documentdate;
        private string partyreferencenumber;
        private string worktypecode;
        private string worktypename;
        private string subtypecode;

        private string subtypename;
        private int employeeid;
        private string employeecode;
        private string employeename;
        private DateTime fromdate;
        private DateTime todate;
        private decimal totaldays;
        private decimal billrate;
        private string currencycode;
        private string currencysymbol;
        private decimal billvalue;
        private decimal masteryardrate;
        private decimal mastersiterate;
        private decimal yarddays;
        private decimal sitedays;
        private decimal otherdays;
        private decimal yardbillvalue;
        private decimal sitebillvalue;
        private decimal othersbillvalue;
        private decimal billdays;
        private string rateuom;
        private decimal wagerate;
        private decimal billratevalue;
        private decimal payrollvalue;
    }
}
