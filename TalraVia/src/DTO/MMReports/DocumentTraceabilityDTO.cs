/*
 * Describes one document row in a traceability report. The row has its level, allocation ids,
 * organisational, party branch, work center and transaction type ids, object header and object
 * ids, and document and reference numbers with dates. It also has item and SKU by id, code and
 * name, and four quantities. It extends ReportPaginationDTO, so each row also carries whatever
 * members that base class declares. Properties store and return their fields unchanged.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class DocumentTraceabilityDTO: ReportPaginationDTO
    {
        private int documentlevel;
        /// <summary>
        /// ParentAllocationid and AllocationId are plain ints. Nothing here checks that a parent id
        /// matches another row's AllocationId, and an unset id reads 0.
        /// </summary>
        private int parentallocationid;
        private int allocationid;
        private int ouid;
        private int partybranchid;
        private int workcenterid;
        private int biztransactiontypeid;
        private int objectheadertypeid;
        private int objectheaderid;
        private int objecttypeid;
        private int objectid;
        private string documentnumber;
        private DateTime documentdate;
        private string referencenumber;
        /// <summary>
        /// Both dates are non-nullable DateTime, so a missing reference date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime referencedate;
        private int itemid;
        private int skuid;    
        /// <summary>
        /// AllotedAllocationId is a third allocation id, kept apart from the two above. References
        /// by name must keep the 'Alloted' spelling.
        /// </summary>
        private int allotedallocationid;
        /// <summary>
        /// The four quantities are independent decimals. The class does not require
        /// RejectedQuantity, ReworkQuantity and OtherQuantity to add up to Quantity or to stay
        /// within it.
        /// </summary>
        private decimal quantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string biztransactiontypename;
        public int DocumentLevel { get => documentlevel; set => documentlevel = value; }
        /// <summary>
        /// The property ends in lowercase 'id', unlike AllocationId. C# is case-sensitive, so
        /// references by name must match it exactly.
        /// </summary>
        public int ParentAllocationid { get => parentallocationid; set => parentallocationid = value; }
        public int AllocationId { get => allocationid; set => allocationid = value; }
        public int OUId { get => ouid; set => ouid = value; }
        public int PartyBranchId { get => partybranchid; set => partybranchid = value; }
        public int WorkCenterId { get => workcenterid; set => workcenterid = value; }
        public int BIZTransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public int ObjectHeaderTypeId { get => objectheadertypeid; set => objectheadertypeid = value; }
        public int ObjectHeaderId { get => objectheaderid; set => objectheaderid = value; }
        public int ObjectTypeId { get => objecttypeid; set => objecttypeid = value; }
        public int ObjectId { get => objectid; set => objectid = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public DateTime ReferenceDate { get => referencedate; set => referencedate = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public int AllotedAllocationId { get => allotedallocationid; set => allotedallocationid = value; }
        public decimal Quantity { get => quantity; set => quantity = value; }
        public decimal RejectedQuantity { get => rejectedquantity; set => rejectedquantity = value; }
        public decimal ReworkQuantity { get => reworkquantity; set => reworkquantity = value; }
        public decimal OtherQuantity { get => otherquantity; set => otherquantity = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string SKUCode { get =>  skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public string BIZTransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }
    }
}
