namespace TalraVia.Poco.Reporting
{
    using System;
    using System.Collections.Generic;
    using Evrenia.AdminDAL.Poco.Reporting;
    using Evrenia.AccountsDAL.Poco.Reporting;

    /// <summary>
    /// IndentWithDetailRegister
    /// </summary>
    public class IndentWithDetailRegister
    {
        #region Private And Protected Variables

        /// <summary>
        /// id
        /// </summary>
        private int id;
        /// <summary>
        /// ou
        /// </summary>
        private OrganizationUnitReport ou;
        /// <summary>
        /// biztransactiontype
        /// </summary>
        private BIZTransactionTypeReport biztransactiontype;
        /// <summary>
        /// period
        /// </summary>
        private PeriodReport period;
        /// <summary>
        /// indentdate
        /// </summary>
        private DateTime indentdate;
        /// <summary>
        /// indentnumber
        /// </summary>
        private string indentnumber;
        /// <summary>
        /// referencedate
        /// </summary>
        private DateTime referencedate;
        /// <summary>
        /// referencenumber
        /// </summary>
        private string referencenumber;
        /// <summary>
        /// nature
        /// </summary>
        private byte nature;
        /// <summary>
        /// process
        /// </summary>
        private ProcessReport process;
        /// <summary>
        /// indenttype
        /// </summary>
        private byte indenttype;
        /// <summary>
        /// partybranch
        /// </summary>
        private PartyBranchReport partybranch;
        /// <summary>
        /// workcenter
        /// </summary>
        private WorkCenterReport workcenter;
        /// <summary>
        /// indentdetail
        /// </summary>
        private IList<IndentDetailWithDetailRegister> indentdetail;
        #endregion

        #region Public Proprties

        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// OU
        /// </summary>
        public virtual OrganizationUnitReport OU
        {
            get { return ou; }
            set { ou = value; }
        }

        /// <summary>
        /// BIZTransactionType
        /// </summary>
        public virtual BIZTransactionTypeReport BIZTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }


        /// <summary>
        /// Period
        /// </summary>
        public virtual PeriodReport Period
        {
            get { return period; }
            set { period = value; }
        }

        /// <summary>
        /// Indent Date
        /// </summary>
        public virtual DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        /// <summary>
        /// IndentNumber
        /// </summary>
        public virtual string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        /// <summary>
        /// Reference Date
        /// </summary>
        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        /// <summary>
        /// ReferenceNumber
        /// </summary>
        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// Nature
        /// </summary>
        public virtual byte Nature
        {
            // A plain byte. No NatureName is kept here, unlike IndentReport and
            // IndentHeadRegister.
            get { return nature; }
            set { nature = value; }
        }

        /// <summary>
        /// Process
        /// </summary>
        public virtual ProcessReport Process
        {
            get { return process; }
            set { process = value; }
        }

        /// <summary>
        /// Indent Type
        /// </summary>
        public virtual byte IndentType
        {
            get { return indenttype; }
            // Stored as the raw code, and no type name is derived from it.
            set { indenttype = value; }
        }

        /// <summary>
        /// Party Branch
        /// </summary>
        public virtual PartyBranchReport PartyBranch
        {
            get { return partybranch; }
            set { partybranch = value; }
        }

        /// <summary>
        /// Work Center
        /// </summary>
        public virtual WorkCenterReport WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }

        /// <summary>
        /// Indent Detail Array
        /// </summary>
        public virtual IList<IndentDetailWithDetailRegister> IndentDetailArray
        {
            // The lines are IndentDetailWithDetailRegister rows, not IndentDetailReport, so their
            // priority and beam type stay as byte codes. The list stays null until assigned.
            get { return indentdetail; }
            set { indentdetail = value; }
        }
        #endregion
    }
}
