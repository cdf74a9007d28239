/*
 * Holds one pending allocation line for reporting as private fields behind get/set properties,
 * where every setter only stores its value. The line ties a business transaction type and a
 * process to a source identified by two pairs of entity type and id, and carries a quantity and
 * the id of the allocation it was given.
 */
using System;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// One pending allocation line. ObjectHeaderType and ObjectHeaderId point to the source
    /// document, and ObjectType and ObjectId point to the line within it.
    /// </summary>
    public class PendingAllocationReport
    {
        /// <summary>
        /// Stays 0 until assigned.
        /// </summary>
        private int id;
        #region Entity
        private BIZTransactionTypeReport biztransactiontype;
        private EntityReport objectheadertype;
        /// <summary>
        /// A plain id that has meaning only together with ObjectHeaderType.
        /// </summary>
        private int objectheaderid;
        private EntityReport objecttype;
        private int objectid;
        private Byte type;
        private Byte nature;
        /// <summary>
        /// Stored as given, with no sign or range check.
        /// </summary>
        private Double quantity;
        /// <summary>
        /// 0 when no allocation id has been assigned.
        /// </summary>
        private int allotedallocationid;
        private ProcessReport process;
        #endregion
        #region Simple Properties

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
        #region Entity Properties
        public virtual BIZTransactionTypeReport BizTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }
        public virtual EntityReport ObjectHeaderType
        {
            get { return objectheadertype; }
            set { objectheadertype = value; }
        }
        public virtual int ObjectHeaderId
        {
            get { return objectheaderid; }
            set { objectheaderid = value; }
        }
        public virtual EntityReport ObjectType
        {
            get { return objecttype; }
            set { objecttype = value; }
        }
        public virtual int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }
        /// <summary>
        /// Type and Nature are raw bytes with no readable name attached here, unlike the document
        /// header.
        /// </summary>
        public virtual Byte Type
        {
            get { return type; }
            set { type = value; }
        }
        public virtual Byte Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        public virtual Double Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        /// <summary>
        /// The key that PendingAllocationView.AllotedAllocationId matches.
        /// </summary>
        public virtual int AllotedAllocationId
        {
            get { return allotedallocationid; }
            set { allotedallocationid = value; }
        }
        /// <summary>
        /// Null until assigned, so a report must check it before reading through it.
        /// </summary>
        public virtual ProcessReport Process
        {
            get { return process; }
            set { process = value; }
        }
        #endregion
        #region Child Collections
        #endregion
    }
}
