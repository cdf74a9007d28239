/*
 * Maps a call row to objects: its number and dates, the reported problem, what the call was made
 * on, and links to the transaction type, organization unit, party, party branch, allotted employee
 * and allocation. The properties are virtual so NHibernate can put lazy-loading proxies in their
 * place. The class is marked Serializable so instances can be serialized.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.PayrollDAL.Poco;

namespace Evrenia.CRMDAL.Poco
{
    /// <summary>
    /// A service or sales call (TCALL): who called, on what, and for which party.
    /// </summary>
    [Serializable]
    public class Call : GB4Transaction
    {
        #region "Class Variables"

        private int id;
        private string number;
        private DateTime date;
        private DateTime referencedate;
        private string reportedproblem;
        /// <summary>
        /// CallOnObjectId is read together with CallOnObjectType, an Entity, which names the kind
        /// of object the id belongs to. CallOnName sits beside them as plain text.
        /// </summary>
        private string callonname;
        private int callonobjectid;
        private Entity callonobjecttype;
        private BIZTransactionType biztransactiontype;
        /// <summary>
        /// From here down the fields are references to other entities rather than ids, so reading
        /// one may load it through NHibernate.
        /// </summary>
        private OrganizationUnit ou;
        private Party party;
        private PartyBranch partybranch;
        private Employee allotedtoemployee;
        private MAllocation allocation;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Number { get { return number; } set { this.number = value; } }
        public virtual DateTime Date { get { return date; } set { this.date = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual string ReportedProblem { get { return reportedproblem; } set { this.reportedproblem = value; } }
        public virtual string CallOnName { get { return callonname; } set { this.callonname = value; } }
        public virtual int CallOnObjectId { get { return callonobjectid; } set { this.callonobjectid = value; } }
        public virtual Entity CallOnObjectType { get { return callonobjecttype; } set { this.callonobjecttype = value; } }
        public virtual BIZTransactionType BIZTransactionType { get { return biztransactiontype; } set { this.biztransactiontype = value; } }
        public virtual OrganizationUnit OU { get { return ou; } set { this.ou = value; } }
        public virtual Party Party { get { return party; } set { this.party = value; } }
        public virtual PartyBranch PartyBranch { get { return partybranch; } set { this.partybranch = value; } }
        public virtual Employee AllotedToEmployee { get { return allotedtoemployee; } set { this.allotedtoemployee = value; } }
        public virtual MAllocation Allocation { get { return allocation; } set { this.allocation = value; } }

        #endregion
    }
}
