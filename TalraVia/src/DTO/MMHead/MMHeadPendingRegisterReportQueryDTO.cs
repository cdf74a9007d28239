/*
 * Describes one row of a pending register report and inherits from ReportPaginationDTO. It covers
 * document identity, business and tax transaction types, organisational unit, party, allocation,
 * department, person in charge, currency, delivery dates, statuses and amounts. All backing fields
 * are declared together with no initialisers, so a new instance has ids and amounts at 0, strings
 * at null and dates at DateTime.MinValue. No property computes or checks another, so the pending,
 * final and bill figures are only what the filling code stores.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadPendingRegisterReportQueryDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Ids here start at 0, not at the -1 used in MMHeadFormFollowUpDTO, so a never-set id
        /// reads as 0.
        /// </summary>
        private int documentid;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int ouid;
        private string oucode;
        private string ouname;
        private DateTime documentdate;
        private string documentnumber;
        private string referencenumber;
        private DateTime referencedate;
        private int periodid;
        private int partyid;
        private string partycode;
        private string partyname;
        private string partyshortname;
        private int partybranchid;
        private int taxtransactiontypeid;
        private string taxtransactiontypecode;
        private string taxtransactiontypename;
        /// <summary>
        /// Decimal here, while MMHeadFormFollowUpDTO keeps TotalNetValue as a double, so moving a
        /// value between them needs an explicit cast and can change its last digits.
        /// </summary>
        private decimal totalnetvalue;
        private decimal totalnetvaluefc;
        private int allocationid;
        private string allocationname;
        private string allocationdescription;
        private string allocationshortname;
        private int departmentid;
        private string departmentcode;
        private string departmentname;
        private int inchargeid;
        private string inchargecode;
        private string inchargename;
        private int currencyid;
        private string currencycode;
        private string currencyname;
        private string currencysymbol;
        private string currencyfull;
        /// <summary>
        /// Held as a string, so a caller that uses it as a count of decimal places, for example in
        /// Math.Round, must parse it first.
        /// </summary>
        private string currencydecimal;
        private DateTime requireddeliverydate;
        private DateTime plandeliverydate;
        /// <summary>
        /// PendingQuantity and FinalPendingQuantity are separate fields. Setting one leaves the
        /// other unchanged, and nothing here derives the final figure.
        /// </summary>
        private decimal pendingquantity;
        private decimal finalpendingquantity;
        /// <summary>
        /// The Final* totals sit beside TotalNetValue, TotalNetValueFC, AdvanceAmount and BillValue
        /// but are separate storage, so each set keeps its own values.
        /// </summary>
        private decimal finaltotalnetvalue;
        private decimal finaltotalnetvaluefc;
        private decimal finaltotaladvanceamount;
        private decimal finaltotalbillvalue;
        private decimal advanceamount;
        private decimal billvalue;
        /// <summary>
        /// The three statuses are free strings, and this class defines no allowed values.
        /// </summary>
        private string documentstatus;
        private string detailstatus;
        private string itemstatus;
        /// <summary>
        /// TotalItemBasicValue, TotalItemAmountMinus and BasicAfterDisc have no formula linking
        /// them. For example, 1000, 100 and 900 can be stored, but so can values that don't add up.
        /// </summary>
        private decimal totalitembasicvalue;
        private decimal totalitemamountminus;
        private decimal basicafterdisc;

        /// <summary>
        /// Properties appear in a different order from their fields. Each one still pairs with the
        /// field of the same name in lower case.
        /// </summary>
        public decimal FinalPendingQuantity
        {
            get { return finalpendingquantity; }
            set { finalpendingquantity = value; }
        }
        public decimal FinalTotalNetValue
        {
            get { return finaltotalnetvalue; }
            set { finaltotalnetvalue = value; }
        }
        public decimal FinalTotalNetValueFC
        {
            get { return finaltotalnetvaluefc; }
            set { finaltotalnetvaluefc = value; }
        }
        public decimal FinalTotalBillValue
        {
            get { return finaltotalbillvalue; }
            set { finaltotalbillvalue = value; }
        }
        public decimal FinalTotalAdvanceAmount
        {
            get { return finaltotaladvanceamount; }
            set { finaltotaladvanceamount = value; }
        }
        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }
        public decimal AdvanceAmount
        {
            get { return advanceamount; }
            set { advanceamount = value; }
        }
        //Document
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        /// <summary>
        /// Spelt BIZTransactionTypeId, with three capitals, where MMHeadFormFollowUpDTO has
        /// BizTransactionTypeId. A case-sensitive lookup by property name, the default for
        /// reflection, treats them as different names.
        /// </summary>
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// ReferenceNumber and ReferenceDate are kept apart from DocumentNumber and DocumentDate,
        /// and nothing copies one pair into the other.
        /// </summary>
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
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
        public string PartyShortName
        {
            get { return partyshortname; }
            set { partyshortname = value; }
        }
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        public int TaxTransactionTypeId
        {
            get { return taxtransactiontypeid; }
            set { taxtransactiontypeid = value; }
        }
        /// <summary>
        /// The lower-case t in TaxtransactionTypeCode and TaxtransactionTypeName is part of the
        /// public name, so name-based binding must use this exact spelling.
        /// </summary>
        public string TaxtransactionTypeCode
        {
            get { return taxtransactiontypecode; }
            set { taxtransactiontypecode = value; }
        }
        public string TaxtransactionTypeName
        {
            get { return taxtransactiontypename; }
            set { taxtransactiontypename = value; }
        }
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }
        /// <summary>
        /// The only virtual member in this class, so a derived class can change how the
        /// foreign-currency net value is read or stored.
        /// </summary>
        public virtual decimal TotalNetValueFC
        {
            get { return totalnetvaluefc; }
            set { totalnetvaluefc = value; }
        }
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
        public string AllocationDescription
        {
            get { return allocationdescription; }
            set { allocationdescription = value; }
        }
        public string AllocationShortName
        {
            get { return allocationshortname; }
            set { allocationshortname = value; }
        }
        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }
        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }
        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }
        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }
        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }
        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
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
        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }
        public string CurrencySymbol
        {
            get { return currencysymbol; }
            set { currencysymbol = value; }
        }
        public string CurrencyFull
        {
            get { return currencyfull; }
            set { currencyfull = value; }
        }
        public string CurrencyDecimal
        {
            get { return currencydecimal; }
            set { currencydecimal = value; }
        }
        /// <summary>
        /// RequiredDeliveryDate and PlanDeliveryDate are independent, and nothing checks that the
        /// planned date falls on or before the required one.
        /// </summary>
        public DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set { requireddeliverydate = value; }
        }
        public DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }
        public string DocumentStatus
        {
            get { return documentstatus; }
            set { documentstatus = value; }
        }
        public string DetailStatus
        {
            get { return detailstatus; }
            set { detailstatus = value; }
        }
        public string ItemStatus
        {
            get { return itemstatus; }
            set { itemstatus = value; }
        }
        public decimal TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }
        public decimal TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }
        public decimal BasicAfterDisc
        {
            get { return basicafterdisc; }
            set { basicafterdisc = value; }
        }
    }
}
