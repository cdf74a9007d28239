/*
 * Holds one pending line for a vendor process: document and party identity, the item and SKU ids,
 * the process id and a set of quantities. Each member is a private field behind a plain property,
 * and no quantity is computed from another here.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class VendorProcessPendingDetailsDTO
    {
        private int documentid;
        private string partycode;
        private string partyname;
        private string documentnumber;
        private DateTime documentdate;
        /// <summary>
        /// itemid, skuid, partyid and processid are ints that read 0 when never set. The class
        /// keeps no flag showing whether they were assigned.
        /// </summary>
        private int itemid;
        private int skuid;
        private int partyid;
        /// <summary>
        /// The seven quantities are independent. If Quantity is 10 and ReceivedQuantity is 4,
        /// BalanceQuantity and PendingQuantity both still read 0 until a caller sets them, because
        /// neither is derived here.
        /// </summary>
        private decimal quantity;
        private decimal receivedquantity;
        private decimal inspectionquantity;
        private decimal goodquantity;
        /// <summary>
        /// goodquantity and rejectedquantity are not checked against inspectionquantity, so their
        /// sum may differ from it.
        /// </summary>
        private decimal rejectedquantity;
        private decimal balancequantity;
        private int processid;
        /// <summary>
        /// pendingquantity and balancequantity are separate fields; any relation between them is
        /// set by whoever fills the object.
        /// </summary>
        private decimal pendingquantity;

        public int DocumentId
        {
            get { return this.documentid; }
            set { this.documentid = value; }
        }
        public int ProcessId 
        {
            get { return this.processid; }
            set { this.processid = value; }
        }
        public string PartyCode
        {
            get { return this.partycode; }
            set { this.partycode = value; }
        }
        public string PartyName
        {
            get { return this.partyname; }
            set { this.partyname = value; }
        }
        public string DocumentNumber
        {
            get { return this.documentnumber; }
            set { this.documentnumber = value; }
        }
        public DateTime DocumentDate
        {
            get { return this.documentdate; }
            set { this.documentdate = value; }
        }
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }
        public int PartyId
        {
            get { return this.partyid; }
            set { this.partyid = value; }
        }
        public decimal Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }
        public decimal ReceivedQuantity
        {
            get { return this.receivedquantity; }
            set { this.receivedquantity = value; }
        }
        public decimal InspectionQuantity
        {
            get { return this.inspectionquantity; }
            set { this.inspectionquantity = value; }
        }
        public decimal GoodQuantity
        {
            get { return this.goodquantity; }
            set { this.goodquantity = value; }
        }
        public decimal RejectedQuantity
        {
            get { return this.rejectedquantity; }
            set { this.rejectedquantity = value; }
        }
        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }
        public decimal BalanceQuantity
        {
            get { return this.balancequantity; }
            set { this.balancequantity = value; }
        }
        public decimal PendingQuantity
        {
            get { return this.pendingquantity; }
            set { this.pendingquantity = value; }
        }
    }
}
