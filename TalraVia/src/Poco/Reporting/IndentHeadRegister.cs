/*
 * Holds the header of an indent for a register listing. It covers transaction type, organisation
 * unit, period, indent and reference numbers and dates, process, party branch, work centre,
 * expected delivery and completion dates, and who received it and when. Every property stores and
 * returns its field unchanged, except that the Nature and IndentType setters also turn the byte
 * into Gb4EnumDTO enum text stored in NatureName or IndentTypeName. Those name properties have
 * public setters of their own, so whichever is assigned last wins. No detail lines are held here,
 * and the class is not marked [Serializable].
 */
namespace TalraVia.Poco.Reporting
{
    using System;
    using Evrenia.AdminDAL.Poco.Reporting;
    using Evrenia.AccountsDAL.Poco.Reporting;
    #region Using Alias Directives
    using Evrenia.FrameworkDAL.Poco.Reporting;
    using Evrenia.DevadminDAL.DTO.Enum;
    #endregion

    /// <summary>
    /// IndentHeadRegister
    /// </summary>
    public class IndentHeadRegister
    {
        #region Private And Protected Variables

        /// <summary>
        /// id
        /// </summary>
        private int id;
        /// <summary>
        /// biztransactiontype
        /// </summary>
        private BIZTransactionTypeReport biztransactiontype;
        /// <summary>
        /// ou
        /// </summary>
        private OrganizationUnitReport ou;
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
        /// naturename
        /// </summary>
        private string naturename;
        /// <summary>
        /// nature
        /// </summary>
        private byte nature;
        /// <summary>
        /// process
        /// </summary>
        private ProcessReport process;
        /// <summary>
        /// indenttypename
        /// </summary>
        private string indenttypename;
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
        /// expectedfirstdeliverydate
        /// </summary>
        private DateTime expectedfirstdeliverydate;
        /// <summary>
        /// expectedcompletiondate
        /// </summary>
        private DateTime expectedcompletiondate;
        /// <summary>
        /// receivedby
        /// </summary>
        private UserReport receivedby;
        /// <summary>
        /// receivedon
        /// </summary>
        private DateTime receivedon;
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
        /// BIZTransactionType
        /// </summary>
        public virtual BIZTransactionTypeReport BIZTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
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
            // A DateTime field that is never assigned reads as DateTime.MinValue, not null, so a
            // report cannot tell a missing date from that value. The same holds for every date in
            // this class.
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
        /// NatureName
        /// </summary>
        public virtual string NatureName
        {
            get { return naturename; }
            // Written by the Nature setter. A later direct assignment here replaces the derived
            // text without changing the nature byte.
            set { naturename = value; }
        }

        /// <summary>
        /// Nature
        /// </summary>
        public virtual byte Nature
        {
            get { return nature; }
            set
            {
                // The byte is stored before the name is derived, and the getter returns it
                // unchanged.
                nature = value;
                // Casting to Gb4EnumDTO.IndentNature never throws: a defined value gives the
                // member's identifier, and an undefined one, say 250, gives the text "250".
                NatureName = ((Gb4EnumDTO.IndentNature)nature).ToString();
            }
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
        /// Indent TypeName
        /// </summary>
        public virtual string IndentTypeName
        {
            get { return indenttypename; }
            // Derived from IndentType when that is set; assigning this directly afterwards leaves
            // the two out of step.
            set { indenttypename = value; }
        }

        /// <summary>
        /// Indent Type
        /// </summary>
        public virtual byte IndentType
        {
            get { return indenttype; }
            set
            {
                // Same pattern as Nature: store the byte, then refresh the name.
                indenttype = value;
                // Uses Gb4EnumDTO.IndentType, a different enum from the one behind Nature, so the
                // same byte can give different text in the two names.
                IndentTypeName = ((Gb4EnumDTO.IndentType)indenttype).ToString();
            }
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
        /// ExpectedFirstDeliveryDate
        /// </summary>
        public virtual DateTime ExpectedFirstDeliveryDate
        {
            get { return expectedfirstdeliverydate; }
            set { expectedfirstdeliverydate = value; }
        }

        /// <summary>
        /// ExpectedCompletionDate
        /// </summary>
        public virtual DateTime ExpectedCompletionDate
        {
            get { return expectedcompletiondate; }
            set { expectedcompletiondate = value; }
        }

        /// <summary>
        /// Received By
        /// </summary>
        public virtual UserReport ReceivedBy
        {
            // Held as a UserReport here, whereas IndentReport keeps its Receivedby as an
            // EmployeeReport; the two cannot be assigned to each other directly when copying.
            get { return receivedby; }
            set { receivedby = value; }
        }

        /// <summary>
        /// Received On
        /// </summary>
        public virtual DateTime ReceivedOn
        {
            // ReceivedOn stays DateTime.MinValue until set, even when ReceivedBy is filled.
            get { return receivedon; }
            set { receivedon = value; }
        }
        #endregion
    }
}
