using System;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WorkPlanAllocation" />.
    /// </summary>
    [Serializable]
    public class WorkPlanAllocation 
    {
        /// <summary>
        /// One allocation under a plan line; WorkPlanDetail is the back link.
        /// </summary>
        private int id;

        private TalraVia.Poco.WorkPlanDetail workplandetail;

        /// <summary>
        /// Byte code, unchecked, that names the kind of action.
        /// </summary>
        private Byte actiontype;

        /// <summary>
        /// Not checked against the line's planned or required quantity; several allocations can
        /// together exceed it.
        /// </summary>
        private double allotedquantity;

        private Store store;

        private Process process;

        /// <summary>
        /// The generated document is held as a type plus a bare Int32 id, not a reference, so
        /// nothing here checks that the id exists for that type.
        /// </summary>
        private Evrenia.AdminDAL.Poco.BIZTransactionType generateddocumenttype;

        private Int32 generateddocumentid;

        private Evrenia.AccountsDAL.Poco.PartyBranch partybranch;

        private WorkCenter workcenter;

        public WorkPlanAllocation() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the WorkPlanDetail.
        /// </summary>
        public virtual TalraVia.Poco.WorkPlanDetail WorkPlanDetail
        {
            get { return workplandetail; }
            set { workplandetail = value; }
        }

        /// <summary>
        /// Gets or sets the ActionType.
        /// </summary>
        public virtual Byte ActionType
        {
            get { return actiontype; }
            set { actiontype = value; }
        }

        /// <summary>
        /// Gets or sets the AllotedQuantity.
        /// </summary>
        public virtual double AllotedQuantity
        {
            get { return allotedquantity; }
            set { allotedquantity = value; }
        }

        /// <summary>
        /// Gets or sets the Store.
        /// </summary>
        public virtual Store Store
        {
            get { return store; }
            set { store = value; }
        }

        /// <summary>
        /// Gets or sets the Process.
        /// </summary>
        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

        /// <summary>
        /// Gets or sets the GeneratedDocumentType.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType GeneratedDocumentType
        {
            get { return generateddocumenttype; }
            set { generateddocumenttype = value; }
        }

        /// <summary>
        /// Gets or sets the GeneratedDocumentId.
        /// </summary>
        public virtual Int32 GeneratedDocumentId
        {
            get { return generateddocumentid; }
            set { generateddocumentid = value; }
        }

        /// <summary>
        /// Gets or sets the PartyBranch.
        /// </summary>
        public virtual Evrenia.AccountsDAL.Poco.PartyBranch PartyBranch
        {
            get { return partybranch; }
            set { partybranch = value; }
        }

        /// <summary>
        /// Gets or sets the WorkCenter.
        /// </summary>
        public virtual WorkCenter WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }
    }
}
