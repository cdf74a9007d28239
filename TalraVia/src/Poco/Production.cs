/*
 * Transaction header for a production entry. It records transaction type, organization unit,
 * period, date and number, reference date and number, the employee in charge, shift, department,
 * remarks, a select-type code, work center, source and destination stores, type, a stock-post flag
 * and a Pattern. Two child lists hold ProductionDetail lines and ProductionResource lines. It
 * derives from GB4Transaction and has only virtual get/set properties. Like the other headers, it
 * computes nothing and leaves the lists null until assigned.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.Poco;

namespace TalraVia.Poco
{
    public class Production : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        private int id;
        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        private Period period;
        /// <summary>
        /// Date and ReferenceDate are non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        private DateTime date;
        private string number;
        private DateTime referencedate;
        private string referencenumber;
        private Evrenia.PayrollDAL.Poco.Employee incharge;
        private Shift shift;
        private Department department;
        private string remarks;
        /// <summary>
        /// A byte code not interpreted in this class.
        /// </summary>
        private byte selecttype;
        private WorkCenter workcenter;
        /// <summary>
        /// FromStore and ToStore may each be null or the same store. Nothing here checks them.
        /// </summary>
        private Store fromstore;
        private Store tostore;
        private byte type;
        /// <summary>
        /// A byte flag. Any value from 0 to 255 is accepted, and setting it posts nothing by
        /// itself.
        /// </summary>
        private byte isstockpost;
        private Pattern pattern;
        /// <summary>
        /// Both lists are null until assigned. Child back-references, if any, are not set by these
        /// setters.
        /// </summary>
        private IList<ProductionDetail> productiondetailarray;
        private IList<ProductionResource> productionresourcearray;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType BIZTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        public virtual Period Period
        {
            get { return period; }
            set { period = value; }
        }

        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public virtual string Number
        {
            get { return number; }
            set { number = value; }
        }

        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public virtual Evrenia.PayrollDAL.Poco.Employee Incharge
        {
            get { return incharge; }
            set { incharge = value; }
        }

        public virtual Shift Shift
        {
            get { return shift; }
            set { shift = value; }
        }

        public virtual Department Department
        {
            get { return department; }
            set { department = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual byte SelectType
        {
            get { return selecttype; }
            set { selecttype = value; }
        }

        public virtual WorkCenter WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }

        public virtual Store FromStore
        {
            get { return fromstore; }
            set { fromstore = value; }
        }

        public virtual Store ToStore
        {
            get { return tostore; }
            set { tostore = value; }
        }

        public virtual byte Type
        {
            get { return type; }
            set { type = value; }
        }

        public virtual byte IsStockPost
        {
            get { return isstockpost; }
            set { isstockpost = value; }
        }

        public virtual Pattern Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }

        public virtual IList<ProductionDetail> ProductionDetailArray
        {
            get { return productiondetailarray; }
            set { productiondetailarray = value; }
        }

        public virtual IList<ProductionResource> ProductionResourceArray
        {
            get { return productionresourcearray; }
            set { productionresourcearray = value; }
        }


    }
}
