/*
 * Transaction header that groups material lines for one Process. It carries transaction type,
 * organization unit, period, group number and date, reference number and date, the grouping
 * employee, group type, remarks, input and output totals, priority and the list of
 * ProcessGroupDetail lines. It derives from GB4Transaction and is [Serializable]. The totals are
 * stored fields rather than sums of the detail lines, so whoever edits the lines must also refresh
 * them. Each detail's ProcessGroup back-reference is a separate field that callers set themselves.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    [Serializable]
    public class ProcessGroup : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        private int id;
        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        private Evrenia.AdminDAL.Poco.Period period;
        private string processgroupnumber;
        /// <summary>
        /// ProcessGroupDate and ReferenceDate are non-nullable DateTime values, so an unset date
        /// reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime processgroupdate;
        private string referencenumber;
        private DateTime referencedate;
        private Process process;
        private Evrenia.PayrollDAL.Poco.Employee groupedby;
        private byte grouptype;
        private string remarks;
        /// <summary>
        /// Not summed from the details. For example, details with ProcessInputQuantity 40 and 60
        /// leave this at 0 unless 100 is assigned explicitly. The output total works the same way.
        /// </summary>
        private double totalgroupinputquantity;
        private double totalgroupoutputquantity;
        /// <summary>
        /// A byte, so priorities run from 0 to 255. Nothing here defines whether lower or higher
        /// comes first.
        /// </summary>
        private byte priority;
        /// <summary>
        /// Null until assigned. The public name ProcessGroupDetailArray differs from the field
        /// name, which matters for any mapping done by name.
        /// </summary>
        private IList<ProcessGroupDetail> processgroupdetail;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType BizTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.Period Period
        {
            get { return period; }
            set { period = value; }
        }

        public virtual string ProcessGroupNumber
        {
            get { return processgroupnumber; }
            set { processgroupnumber = value; }
        }

        public virtual DateTime ProcessGroupDate
        {
            get { return processgroupdate; }
            set { processgroupdate = value; }
        }

        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

        public virtual Evrenia.PayrollDAL.Poco.Employee GroupedBy
        {
            get { return groupedby; }
            set { groupedby = value; }
        }

        public virtual byte GroupType
        {
            get { return grouptype; }
            set { grouptype = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual double TotalGroupInputQuantity
        {
            get { return totalgroupinputquantity; }
            set { totalgroupinputquantity = value; }
        }

        public virtual double TotalGroupOutputQuantity
        {
            get { return totalgroupoutputquantity; }
            set { totalgroupoutputquantity = value; }
        }

        public virtual byte Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        public virtual IList<ProcessGroupDetail> ProcessGroupDetailArray
        {
            get { return processgroupdetail; }
            set { processgroupdetail = value; }
        }


    }
}
