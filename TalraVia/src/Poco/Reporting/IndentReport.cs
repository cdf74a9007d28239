/*
 * Holds a full indent header for reporting, with its detail lines in IndentDetailArray as
 * IndentDetailReport objects, so one object carries a whole indent document. Beside the fields
 * shared with IndentHeadRegister, it adds addresses, status, a batch flag, change remarks and
 * reason, a reason list, audit users and times, party and reference details, drawing and heat
 * numbers, a decimal quantity and a record count. The Nature and IndentType setters derive their
 * name text from Gb4EnumDTO enums, and every other property stores and returns its field
 * unchanged. Nothing is initialised, so lists and references start null, dates at
 * DateTime.MinValue and numbers at zero.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Enum;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.PayrollDAL.Poco.Reporting;
using Evrenia.AdminDAL.DTO.Reason;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Marked [Serializable]; the rows in IndentDetailArray are IndentDetailReport, which is marked
    /// the same way. Runtime serialization writes private fields by name, so renaming one changes
    /// the stored shape.
    /// </summary>
    [Serializable()]
    public class IndentReport
    {
        #region Private Variables

        private int id;
        private BIZTransactionTypeReport biztransactiontype;
        private OrganizationUnitReport ou;
        private PeriodReport period;
        private DateTime indentdate;
        private string indentnumber;
        private DateTime referencedate;
        private string referencenumber;
        private string naturename;
        private byte nature;
        private ProcessReport process;
        private string indenttypename;
        private byte indenttype;
        private PartyBranchReport partybranch;
        private WorkCenterReport workcenter;
        private short plannednumberofmachine;
        private AddressReport partybranchaddress;
        private AddressReport ouaddress;
        /// <summary>
        /// isbatchrequired is a byte rather than a bool. Nothing here limits it to 0 or 1, so any
        /// byte value is kept as given.
        /// </summary>
        private byte isbatchrequired;
        private DateTime expectedfirstdeliverydate;
        private DateTime expectedcompletiondate;
        private EmployeeReport receivedby;
        private DateTime receivedon;
        private string remarks;
        private string changeremarks;
        private GcmReport changereason;
        private int combineindentid;
        /// <summary>
        /// status is a raw byte with no derived name, unlike nature and indenttype.
        /// </summary>
        private byte status;
        private IList<IndentDetailReport> indentdetail;
        private IList<ReasonDTO> reasondtos;
        /// <summary>
        /// numberofreocrds is a long set from outside. Nothing here counts IndentDetailArray, so it
        /// can differ from the number of detail rows held.
        /// </summary>
        private long numberofreocrds;
        private UserReport createdby;
        private DateTime createdon;
        private UserReport modifiedby;
        private DateTime modifiedon;
        private string documentnumber;
        private string partycode;
        private string partyname;
        private string jreferencenumber;
        private DateTime jreferencedate;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        private string drawingnumber;
        private string heatnumber;
        /// <summary>
        /// quantity is decimal, while every quantity on the detail and material rows is double, so
        /// copying between them needs an explicit conversion.
        /// </summary>
        private decimal quantity;
        #endregion
        #region Public Proprties

        public virtual byte Status
        {
            get { return status; }
            set { status = value; }
        }

        public virtual int Id
        {
            get
            { return id; }
            set
            { id = value; }
        }

        public virtual BIZTransactionTypeReport BIZTransactionType
        {
            get
            { return biztransactiontype; }
            set
            { biztransactiontype = value; }
        }

        public virtual OrganizationUnitReport OU
        {
            get
            { return ou; }
            set
            { ou = value; }
        }

        public virtual PeriodReport Period
        {
            get { return period; }
            set { period = value; }
        }

        public virtual DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        public virtual string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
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

        public virtual string NatureName
        {
            get { return naturename; }
            set { naturename = value; }
        }

        public virtual byte Nature
        {
            get { return nature; }
            set
            {
                // Stores the byte first, then derives NatureName from it.
                nature = value;
                // An undefined byte, say 99, still converts and yields the text "99" rather than
                // failing. A later direct set of NatureName overwrites this text.
                NatureName = ((Gb4EnumDTO.IndentNature)nature).ToString();
            }
        }

        public virtual ProcessReport Process
        {
            get { return process; }
            set { process = value; }
        }

        public virtual string IndentTypeName
        {
            get { return indenttypename; }
            set { indenttypename = value; }
        }

        public virtual byte IndentType
        {
            get { return indenttype; }
            set
            {
                indenttype = value;
                // Same pattern with Gb4EnumDTO.IndentType: IndentTypeName holds the text from
                // whichever was assigned last, this setter or a direct set.
                IndentTypeName = ((Gb4EnumDTO.IndentType)indenttype).ToString();
            }
        }

        public virtual PartyBranchReport PartyBranch
        {
            get { return partybranch; }
            set { partybranch = value; }
        }

        public virtual WorkCenterReport WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }

        public virtual short PlannedNumberOfMachine
        {
            get { return plannednumberofmachine; }
            set { plannednumberofmachine = value; }
        }


        public virtual AddressReport PartyBranchAddress
        {
            get { return partybranchaddress; }
            set { partybranchaddress = value; }
        }

        public virtual AddressReport OUAddress
        {
            get { return ouaddress; }
            set { ouaddress = value; }
        }

        public virtual byte IsBatchRequired
        {
            get { return isbatchrequired; }
            set { isbatchrequired = value; }
        }

        public virtual DateTime ExpectedFirstDeliveryDate
        {
            get { return expectedfirstdeliverydate; }
            set { expectedfirstdeliverydate = value; }
        }

        public virtual DateTime ExpectedCompletionDate
        {
            get { return expectedcompletiondate; }
            set { expectedcompletiondate = value; }
        }

        public virtual EmployeeReport Receivedby
        {
            // Receivedby is an EmployeeReport here, not the UserReport used by
            // IndentHeadRegister.ReceivedBy, and the property name also differs in casing.
            get { return receivedby; }
            set { receivedby = value; }
        }

        public virtual GcmReport ChangeReason
        {
            get { return changereason; }
            set { changereason = value; }
        }

        public virtual DateTime ReceivedOn
        {
            get { return receivedon; }
            set { receivedon = value; }
        }

        public virtual string Remarks
        {
            get
            { return remarks; }
            set
            { remarks = value; }
        }

        public virtual string ChangeRemarks
        {
            get { return changeremarks; }
            set { changeremarks = value; }
        }

        public virtual int CombineIndentId
        {
            get
            { return combineindentid; }
            set
            { combineindentid = value; }
        }

        public virtual IList<IndentDetailReport> IndentDetailArray
        {
            // Returns the list reference itself, so rows added or removed through it change this
            // report; it is null until assigned.
            get { return indentdetail; }
            set { indentdetail = value; }
        }

        public long NumberOfReocrds
        {
            // NumberOfReocrds is not virtual, unlike its neighbours, so a derived type cannot
            // override it.
            get { return numberofreocrds; }
            set { numberofreocrds = value; }
        }

        public virtual IList<ReasonDTO> ReasonDTOs
        {
            get { return reasondtos; }
            set { reasondtos = value; }
        }

        public virtual UserReport CreatedBy
        {
            get { return createdby; }
            set { createdby = value; }
        }

        public virtual DateTime CreatedOn
        {
            get { return createdon; }
            set { createdon = value; }
        }

        public virtual UserReport ModifiedBy
        {
            get
            { return modifiedby; }
            set
            { modifiedby = value; }
        }

        public virtual DateTime ModifiedOn
        {
            get
            { return modifiedon; }
            set
            { modifiedon = value; }
        }

        public virtual string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public virtual string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        public virtual string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        public virtual string JReferenceNumber
        {
            get { return jreferencenumber; }
            set { jreferencenumber = value; }
        }

        public virtual string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        /// <summary>
        /// JreferenceDate pairs with JReferenceNumber despite the different casing, so binding by
        /// name must use each spelling as it stands.
        /// </summary>
        public virtual DateTime JreferenceDate
        {
            get { return jreferencedate; }
            set { jreferencedate = value; }
        }

        public virtual DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        public virtual string DrawingNumber
        {
            get { return drawingnumber; }
            set { drawingnumber = value; }
        }

        public virtual string HeatNumber
        {
            get { return heatnumber; }
            set { heatnumber = value; }
        }

        public virtual decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        #endregion
    }
}
