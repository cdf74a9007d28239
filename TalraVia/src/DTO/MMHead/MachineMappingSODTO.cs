/*
 * Flattens a document header and one of its detail lines into a single row. The header part holds
 * the document type, ids, number, date, reference, and party and branch. The line part holds the
 * serial number, item, SKU, size, D1, D2, quantities, required delivery date, organization unit,
 * employee and agent. Header values sit on every row, so a document with three lines yields three
 * instances that repeat the same header fields. Quantities are decimal and are stored rather than
 * derived, so the class never checks that they agree. Every member is a private field behind a
 * plain get/set property.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MachineMappingSODTO
    {
        /// <summary>
        /// DocType is a bare int and BIZTransactionTypeName a separate string, and nothing here
        /// ties one to the other.
        /// </summary>
        private int doctype;
        private string biztransactiontypename;
        /// <summary>
        /// DocumentId and DocumentNumber identify the header. Together with DocumentDetailId and
        /// SlNo below, they locate one line.
        /// </summary>
        private int documentid;
        private string documentnumber;
        private DateTime documentdate;
        /// <summary>
        /// The reference number and date are independent of the document's own number and date, and
        /// the date defaults to DateTime.MinValue.
        /// </summary>
        private string referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// Party and party branch each have a code and a name, and no check ensures the branch
        /// belongs to the party.
        /// </summary>
        private string partycode;
        private string partyname;
        private string partybranchcode;
        private string partybranchname;
        /// <summary>
        /// The detail id and the serial number are separate ints, both 0 on a new instance, with no
        /// uniqueness rule here.
        /// </summary>
        private int documentdetailid;
        private int slno;
        /// <summary>
        /// Item and SKU each have an int id, a code and a name, plus a size string. The class keeps
        /// them apart and does not verify that the SKU belongs to the item.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private string sizevalue;
        /// <summary>
        /// D1 and D2 are held as decimal alongside the quantities, and no other member here reads
        /// them.
        /// </summary>
        private decimal d1;
        private decimal d2;
        /// <summary>
        /// Quantity, PendingQuantity, PlanAlloted and BalanceToPlan are four independent stored
        /// figures. With Quantity at 100, PendingQuantity at 60 and PlanAlloted at 40,
        /// BalanceToPlan still reads whatever was last set, 0 on a new instance, because no member
        /// subtracts one from another.
        /// </summary>
        private decimal quantity;
        private decimal pendingquantity;
        private decimal planalloted;
        private decimal balancetoplan;
        /// <summary>
        /// RequiredDeliveryDate is non-nullable, so an unset date shows up as DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime requireddeliverydate;
        /// <summary>
        /// Organization unit, employee and agent each come as a code and name pair of strings.
        /// </summary>
        private string organizationunitcode;
        private string organizationunitname;
        private string employeecode;
        private string employeename;
        private string agentcode;
        private string agentname;
        /// <summary>
        /// All properties from here down are plain get/set pass-throughs, so setting any one has no
        /// side effect on another.
        /// </summary>
        public int DocType
        {
            get
            {
                return doctype;
            }
            set
            {
                doctype = value;
            }
        }
        public string BIZTransactionTypeName
        {
            get
            {
                return biztransactiontypename;
            }
            set
            {
                biztransactiontypename = value;
            }
        }
        public int DocumentId
        {
            get
            {
                return documentid;
            }
            set
            {
                documentid = value;
            }
        }
        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }
        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                documentdate = value;
            }
        }
        public string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }
        public DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }
        public string PartyCode
        {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }
        public string PartyName
        {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }
        public string PartyBranchCode
        {
            get
            {
                return partybranchcode;
            }
            set
            {
                partybranchcode = value;
            }
        }
        public string PartyBranchName
        {
            get
            {
                return partybranchname;
            }
            set
            {
                partybranchname = value;
            }
        }
        public int DocumentDetailId
        {
            get
            {
                return documentdetailid;
            }
            set
            {
                documentdetailid = value;
            }
        }
        public int SlNo
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }
        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }
        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }
        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }
        public string SizeValue
        {
            get
            {
                return sizevalue;
            }
            set
            {
                sizevalue = value;
            }
        }
        public decimal D1
        {
            get
            {
                return d1;
            }
            set
            {
                d1 = value;
            }
        }
        public decimal D2
        {
            get
            {
                return d2;
            }
            set
            {
                d2 = value;
            }
        }
        public decimal Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }
        public decimal PendingQuantity
        {
            get
            {
                return pendingquantity;
            }
            set
            {
                pendingquantity = value;
            }
        }
        /// <summary>
        /// The public name keeps the spelling PlanAlloted, so any lookup by member name must match
        /// it.
        /// </summary>
        public decimal PlanAlloted
        {
            get
            {
                return planalloted;
            }
            set
            {
                planalloted = value;
            }
        }
        /// <summary>
        /// Setting PlanAlloted or Quantity does not update this value; whoever fills the row must
        /// store it.
        /// </summary>
        public decimal BalanceToPlan
        {
            get
            {
                return balancetoplan;
            }
            set
            {
                balancetoplan = value;
            }
        }
        /// <summary>
        /// Like the other dates in this class, this property accepts any DateTime, including dates
        /// before DocumentDate.
        /// </summary>
        public DateTime RequiredDeliveryDate
        {
            get
            {
                return requireddeliverydate;
            }
            set
            {
                requireddeliverydate = value;
            }
        }
        public string OrganizationUnitCode
        {
            get
            {
                return organizationunitcode;
            }
            set
            {
                organizationunitcode = value;
            }
        }
        public string OrganizationUnitName
        {
            get
            {
                return organizationunitname;
            }
            set
            {
                organizationunitname = value;
            }
        }
        public string EmployeeCode
        {
            get
            {
                return employeecode;
            }
            set
            {
                employeecode = value;
            }
        }
        public string EmployeeName
        {
            get
            {
                return employeename;
            }
            set
            {
                employeename = value;
            }
        }
        public string AgentCode
        {
            get
            {
                return agentcode;
            }
            set
            {
                agentcode = value;
            }
        }
        public string AgentName
        {
            get
            {
                return agentname;
            }
            set
            {
                agentname = value;
            }
        }
    }
}
