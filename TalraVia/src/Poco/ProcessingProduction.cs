/*
 * Transaction header for a processing production run. It carries date, organization unit,
 * transaction type, production number, reference number and date, work center, store, type code,
 * job card, first- and last-lot flags, Lot and lot number, Process, input and output totals and
 * remarks. Two child lists hang off it: ProcessingDetail run lines and ProductionItem lines. It
 * derives from GB4Transaction and is [Serializable]. Every value is stored as given, so the totals
 * are not summed from the lists. The children's back-references must be set by the caller.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    [Serializable]
    public class ProcessingProduction : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        private int id;
        private DateTime processingproductiondate;
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;
        private string productionnumber;
        private string referencenumber;
        private DateTime referencedate;
        private WorkCenter workcenter;
        private Store store;
        /// <summary>
        /// A byte code not interpreted here. Production has its own separate Type field.
        /// </summary>
        private byte type;

        private JobCard jobcard;

        /// <summary>
        /// IsFirstLot and IsLastLot are independent byte flags. Both may be set, for example on a
        /// single-lot run, and nothing checks them against Lot.
        /// </summary>
        private byte isfirstlot;
        private byte islastlot;
        /// <summary>
        /// Lot and LotNumber are stored separately. Assigning a Lot does not fill LotNumber, and
        /// the two may disagree.
        /// </summary>
        private Lot lot;
        /// <summary>
        /// The header's Process is separate from the Process on each ProcessingDetail line, and
        /// nothing requires them to match.
        /// </summary>
        private Process process;
        private string lotnumber;
        /// <summary>
        /// Not summed from the child lines. A run whose items total 250 keeps 0 here until 250 is
        /// assigned.
        /// </summary>
        private double totalinputquantity;
        private double totaloutputquantity;

        private string remarks;

        /// <summary>
        /// Both lists are null until assigned. A header may carry run lines without items, or items
        /// without run lines.
        /// </summary>
        private IList<ProcessingDetail> processingdetail;
        private IList<ProductionItem> productionitem;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual DateTime ProcessingProductionDate
        {
            get { return processingproductiondate; }
            set { processingproductiondate = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType BizTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }

        public virtual string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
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

        public virtual WorkCenter WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }

        public virtual Store Store
        {
            get { return store; }
            set { store = value; }
        }

        public virtual byte Type
        {
            get { return type; }
            set { type = value; }
        }

        public virtual JobCard JobCard
        {
            get { return jobcard; }
            set { jobcard = value; }
        }

        public virtual byte IsFirstLot
        {
            get { return isfirstlot; }
            set { isfirstlot = value; }
        }

        public virtual byte IsLastLot
        {
            get { return islastlot; }
            set { islastlot = value; }
        }

        public virtual Lot Lot
        {
            get { return lot; }
            set { lot = value; }
        }

        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

        public virtual string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        public virtual double TotalInputQuantity
        {
            get { return totalinputquantity; }
            set { totalinputquantity = value; }
        }

        public virtual double TotalOutputQuantity
        {
            get { return totaloutputquantity; }
            set { totaloutputquantity = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual IList<ProcessingDetail> ProcessingDetailArray
        {
            get { return processingdetail; }
            set { processingdetail = value; }
        }

        public virtual IList<ProductionItem> ProductionItemArray
        {
            get { return productionitem; }
            set { productionitem = value; }
        }


    }
}
