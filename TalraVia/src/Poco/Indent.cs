/*
 * Holds one indent as a serializable plain object that extends GB4Transaction. It carries header
 * values such as dates, numbers and byte or int type codes, references to related records such as
 * the organization unit, period, process, party branch, work center and receiving employee, a link
 * to another Indent, and a list of detail lines. Each value sits in a private field behind a
 * virtual property whose getter returns the field and whose setter stores the given value
 * unchecked. So no call order is required, and a subclass can override any accessor.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Gcm;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.PayrollDAL.Poco;
using Evrenia.CRMDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Binary serialization of an Indent walks every field, including the base class, the details
    /// list and each referenced object. Each of those types must also be serializable, or
    /// serialization throws a SerializationException.
    /// </summary>
    [Serializable]

    public class Indent : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        /// <summary>
        /// Starts at 0 on a new instance, and nothing here assigns it, so 0 stays until set.
        /// </summary>
        private int id;
        private BIZTransactionType biztransactiontype;
        private OrganizationUnit ou;
        private Period period;
        /// <summary>
        /// As a DateTime struct this defaults to DateTime.MinValue rather than null, so "not yet
        /// set" has to be detected by comparing against MinValue.
        /// </summary>
        private DateTime indentdate;
        /// <summary>
        /// Strings start as null, not empty, so string operations on this, ReferenceNumber, Remarks
        /// or ChangeRemarks need a null check first.
        /// </summary>
        private string indentnumber;
        private DateTime referencedate;
        private string referencenumber;
        /// <summary>
        /// Stored as a bare int. This class defines no set of allowed values, so any int, negative
        /// ones included, is kept as given.
        /// </summary>
        private int nature;
        private Process process;
        /// <summary>
        /// Like Nature, an unrestricted int code with 0 as its default.
        /// </summary>
        private int indenttype;
        private PartyBranch partybranch;
        private WorkCenter workcenter;
        /// <summary>
        /// Int16, so values above 32767 cannot be stored.
        /// </summary>
        private Int16 plannednumberofmachine;
        /// <summary>
        /// A byte flag rather than a bool. This class does not restrict the value to 0 or 1.
        /// </summary>
        private Byte isbatchrequired;
        /// <summary>
        /// Both expected dates default to DateTime.MinValue. No ordering between first delivery and
        /// completion is enforced here.
        /// </summary>
        private DateTime expectedfirstdeliverydate;
        private DateTime expectedcompletiondate;
        /// <summary>
        /// Receiver and ReceivedOn are independent. A receiver can be set while the date is still
        /// DateTime.MinValue, or the other way round.
        /// </summary>
        private Employee receivedby;
        private DateTime receivedon;
        private string remarks;
        private string changeremarks;
        /// <summary>
        /// Change reason and change remarks are separate fields, and nothing here requires one when
        /// the other is set.
        /// </summary>
        private Gcm changereason;
        /// <summary>
        /// Self-reference to another Indent. Graphs can contain cycles, so code that walks
        /// CombineIndent recursively needs a visited check.
        /// </summary>
        private Indent combineindent;
        /// <summary>
        /// Int16 counter, with 32767 as its maximum.
        /// </summary>
        private Int16 amendmentslno;
        /// <summary>
        /// A byte code holding 0 to 255, with no mapping to meanings in this class.
        /// </summary>
        private byte indentnaturetype;
        private byte indentbeamtype;
        /// <summary>
        /// Never initialised here, so IndentDetailArray is null until assigned. Check it before
        /// adding to it or looping over it.
        /// </summary>
        private IList<IndentDetail> indentdetail;

        /// <summary>
        /// The setter takes any int, including 0 and negatives, and does not guard against changing
        /// the value after it has been set.
        /// </summary>
        public virtual int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public virtual BIZTransactionType BizTransactionType
        {
            get
            {
                return this.biztransactiontype;
            }
            set
            {
                this.biztransactiontype = value;
            }
        }

        public virtual OrganizationUnit OU
        {
            get
            {
                return this.ou;
            }
            set
            {
                this.ou = value;
            }
        }

        public virtual Period Period
        {
            get
            {
                return this.period;
            }
            set
            {
                this.period = value;
            }
        }

        public virtual DateTime IndentDate
        {
            get
            {
                return this.indentdate;
            }
            set
            {
                this.indentdate = value;
            }
        }

        public virtual string IndentNumber
        {
            get
            {
                return this.indentnumber;
            }
            set
            {
                this.indentnumber = value;
            }
        }

        public virtual DateTime ReferenceDate
        {
            get
            {
                return this.referencedate;
            }
            set
            {
                this.referencedate = value;
            }
        }

        public virtual string ReferenceNumber
        {
            get
            {
                return this.referencenumber;
            }
            set
            {
                this.referencenumber = value;
            }
        }

        public virtual int Nature
        {
            get
            {
                return this.nature;
            }
            set
            {
                this.nature = value;
            }
        }

        public virtual Process Process
        {
            get
            {
                return this.process;
            }
            set
            {
                this.process = value;
            }
        }

        public virtual int IndentType
        {
            get
            {
                return this.indenttype;
            }
            set
            {
                this.indenttype = value;
            }
        }

        public virtual PartyBranch PartyBranch
        {
            get
            {
                return this.partybranch;
            }
            set
            {
                this.partybranch = value;
            }
        }

        public virtual WorkCenter WorkCenter
        {
            get
            {
                return this.workcenter;
            }
            set
            {
                this.workcenter = value;
            }
        }

        /// <summary>
        /// Storing a larger int requires an explicit cast. In an unchecked context, casting 40000
        /// yields -25536, since 40000 minus 65536 is -25536.
        /// </summary>
        public virtual Int16 PlannedNumberOfMachine
        {
            get
            {
                return this.plannednumberofmachine;
            }
            set
            {
                this.plannednumberofmachine = value;
            }
        }

        /// <summary>
        /// Any byte from 0 to 255 round-trips through this property unchanged.
        /// </summary>
        public virtual Byte IsBatchRequired
        {
            get
            {
                return this.isbatchrequired;
            }
            set
            {
                this.isbatchrequired = value;
            }
        }

        /// <summary>
        /// The getter and setter do not compare this with ExpectedCompletionDate. A completion date
        /// earlier than the first delivery date is stored as given.
        /// </summary>
        public virtual DateTime ExpectedFirstDeliveryDate
        {
            get
            {
                return this.expectedfirstdeliverydate;
            }
            set
            {
                this.expectedfirstdeliverydate = value;
            }
        }

        public virtual DateTime ExpectedCompletionDate
        {
            get
            {
                return this.expectedcompletiondate;
            }
            set
            {
                this.expectedcompletiondate = value;
            }
        }

        public virtual Employee Receivedby
        {
            get
            {
                return this.receivedby;
            }
            set
            {
                this.receivedby = value;
            }
        }

        /// <summary>
        /// Returns null until assigned, so callers reading members of the change reason must check
        /// for null.
        /// </summary>
        public virtual Gcm ChangeReason
        {
            get
            {
                return this.changereason;
            }
            set
            {
                this.changereason = value;
            }
        }

        /// <summary>
        /// Reads as DateTime.MinValue until set, which is also what an unset receipt looks like.
        /// </summary>
        public virtual DateTime ReceivedOn
        {
            get
            {
                return this.receivedon;
            }
            set
            {
                this.receivedon = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }

        public virtual string ChangeRemarks
        {
            get
            {
                return this.changeremarks;
            }
            set
            {
                this.changeremarks = value;
            }
        }

        /// <summary>
        /// The setter accepts any Indent, including this same instance, which forms a cycle of
        /// length one. Following CombineIndent in a loop needs a stopping rule.
        /// </summary>
        public virtual Indent CombineIndent
        {
            get
            {
                return this.combineindent;
            }
            set
            {
                this.combineindent = value;
            }
        }

        /// <summary>
        /// Incrementing with ++ in an unchecked context turns 32767 into -32768, and the setter
        /// stores that without complaint.
        /// </summary>
        public virtual Int16 AmendmentSlNo
        {
            get
            {
                return this.amendmentslno;
            }
            set
            {
                this.amendmentslno = value;
            }
        }


        /// <summary>
        /// Default 0. The getter and setter neither map nor limit the code.
        /// </summary>
        public virtual byte IndentNatureType
        {
            get
            {
                return indentnaturetype;
            }
            set
            {
                indentnaturetype = value;
            }
        }

        /// <summary>
        /// The beam type of the whole indent.
        /// </summary>
        public virtual byte IndentBeamType
        {
            // Reads the byte field directly and applies no default or lookup.
            get
            {
                return indentbeamtype;
            }
            set
            {
                indentbeamtype = value;
            }
        }

        /// <summary>
        /// The getter hands out the stored list itself, and the setter keeps the caller's
        /// reference, not a copy. Adding to or removing from that list through either reference
        /// changes the details this Indent holds.
        /// </summary>
        public virtual IList<IndentDetail> IndentDetailArray
        {
            get
            {
                return indentdetail;
            }
            // Assigning null is allowed and returns the property to its initial null state.
            set
            {
                indentdetail = value;
            }
        }
    }
}
