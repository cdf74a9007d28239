/*
 * Holds one excise transaction header as a plain property bag: period, business transaction type,
 * organisation unit, excise and reference numbers and dates, payment instrument details, account,
 * payee, a covered date range and an instrument amount. Its detail rows live in
 * TExciseDetailArray, and each TExciseDetail points back through its own Excise property. Setting
 * one of these links does not set the other, so whoever builds the graph assigns both. No property
 * validates or derives anything, and every getter returns the stored field unchanged.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Gcm;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    /// <summary>
    /// Every property is virtual, so a subclass can override any accessor. The members shared by
    /// all transactions come from the base class GB4Transaction.
    /// </summary>
    public class TExcise : GB4Transaction
    {
        #region "Class Variables"

        private int id;
        private Period period;
        private BIZTransactionType biztransactiontype;
        private OrganizationUnit ou;
        /// <summary>
        /// A DateTime field that is never assigned holds DateTime.MinValue, not null. Code reading
        /// ExciseDate, ReferenceDate, InstrumentDate, FromDate or ToDate must treat that value as
        /// "not set".
        /// </summary>
        private DateTime excisedate;
        private string excisenumber;
        private string referencenumber;
        private DateTime referencedate;
        private Instrument instrumenttype;
        private string instrumentnumber;
        private DateTime instrumentdate;
        private string drawnonbank;
        private Account account;
        private string paidto;
        private string remarks;
        /// <summary>
        /// Nothing checks that fromdate comes before todate, so an inverted range is stored as
        /// given.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        private double instrumentamount;
        /// <summary>
        /// This list is null until one is assigned. Code reading TExciseDetailArray on a fresh
        /// object must guard against null rather than expect an empty list.
        /// </summary>
        private IList<TExciseDetail> texcisedetailarray;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual Period Period { get { return period; } set { this.period = value; } }
        public virtual BIZTransactionType BizTransactionType { get { return biztransactiontype; } set { this.biztransactiontype = value; } }
        public virtual OrganizationUnit OU { get { return ou; } set { this.ou = value; } }
        public virtual DateTime ExciseDate { get { return excisedate; } set { this.excisedate = value; } }
        public virtual string ExciseNumber { get { return excisenumber; } set { this.excisenumber = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { this.referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual Instrument InstrumentType { get { return instrumenttype; } set { this.instrumenttype = value; } }
        public virtual string InstrumentNumber { get { return instrumentnumber; } set { this.instrumentnumber = value; } }
        public virtual DateTime InstrumentDate { get { return instrumentdate; } set { this.instrumentdate = value; } }
        public virtual string DrawnOnBank { get { return drawnonbank; } set { this.drawnonbank = value; } }
        public virtual Account Account { get { return account; } set { this.account = value; } }
        public virtual string PaidTo { get { return paidto; } set { this.paidto = value; } }
        public virtual string Remarks { get { return remarks; } set { this.remarks = value; } }
        public virtual DateTime FromDate { get { return fromdate; } set { this.fromdate = value; } }
        public virtual DateTime ToDate { get { return todate; } set { this.todate = value; } }
        public virtual double InstrumentAmount { get { return instrumentamount; } set { this.instrumentamount = value; } }
        public virtual IList<TExciseDetail> TExciseDetailArray { get { return texcisedetailarray; } set { this.texcisedetailarray = value; } }

        #endregion  
    }
}
