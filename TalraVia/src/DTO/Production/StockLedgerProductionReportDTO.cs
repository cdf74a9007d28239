/*
 * Holds one flat record of stock-ledger and production values, such as ledger number and date,
 * post type, indent and production references, item and SKU, process, quantities, costs, employee
 * and party branch. These are private fields behind get/set properties that pass values through
 * unchanged. The class extends ReportPaginationDTO and has no constructor or logic of its own, so
 * every field starts at its language default and is filled only through setters. No cost or
 * quantity property is computed from another, so totals such as TotalCost are whatever the caller
 * stores.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Adds no constructor or logic to ReportPaginationDTO; every field starts at its default and
    /// changes only through its setter.
    /// </summary>
    public class StockLedgerProductionReportDTO : ReportPaginationDTO
    {
        private string stockledgernumber;
        private DateTime stockledgerdate;
        /// <summary>
        /// stockposttype and returntype are free strings; no allowed set of values is enforced
        /// here.
        /// </summary>
        private string stockposttype;
        private string indentnumber;
        private DateTime indentdate;
        private string productionnumber;
        private DateTime productiondate;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string allocationname;
        private string processname;
        private string biztransactiontypename;
        private string uomcode;
        /// <summary>
        /// Quantity and cost fields are stored side by side with no arithmetic between them;
        /// nothing here multiplies a quantity by a cost.
        /// </summary>
        private decimal transactionquantity;
        private decimal materialcost;
        private decimal processcost;
        private decimal postedcost;
        private decimal goodquantity;
        private decimal reworkquantity;
        private decimal rejectedquantity;
        private string employeecode;
        private string employeename;
        private string partybranchname;
        private string partybranchcode;
        private string returntype;
        private decimal issuestock;
        private decimal productionquantity;
        private decimal reservedstock;
        private decimal totalcost;
        private decimal otherquantity;
        /// <summary>
        /// A string rather than a bool, so any text, including null, can be stored.
        /// </summary>
        private string ismakeorbuy;
        private string location;
        private decimal postedvalue;

        /// <summary>
        /// The property name differs from its field ismakeorbuy; code that maps by property name,
        /// such as serializers, sees MakeOrBuy.
        /// </summary>
        public string MakeOrBuy
        {
            get { return ismakeorbuy; }
            set { ismakeorbuy = value; }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public string StockLedgerNumber
        {
            get { return stockledgernumber; }
            set { stockledgernumber = value; }
        }

        /// <summary>
        /// Returns DateTime.MinValue when never assigned, as do IndentDate and ProductionDate.
        /// </summary>
        public DateTime StockLedgerDate
        {
            get { return stockledgerdate; }
            set { stockledgerdate = value; }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }
        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        public string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
        }
        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }


        /// <summary>
        /// SKUCode and SKUName sit beside ItemCode and ItemName; none is derived from another.
        /// </summary>
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
     
        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }
  

        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

    
       
        
        public decimal TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }
        public decimal MaterialCost
        {
            get { return materialcost; }
            set { materialcost = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

       
        public decimal ProcessCost
        {
            get { return processcost; }
            set { processcost = value; }
        }
     
        /// <summary>
        /// PostedCost and PostedValue are separate fields; setting one leaves the other unchanged.
        /// </summary>
        public decimal PostedCost
        {
            get { return postedcost; }
            set { postedcost = value; }
        }

      /// <summary>
      /// Good, rework, rejected and other quantities are not summed or compared with
      /// ProductionQuantity or TransactionQuantity here.
      /// </summary>
      public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }




        /// <summary>
        /// EmployeeCode and EmployeeName are likewise independent and null until assigned.
        /// </summary>
        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }

        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }


        /// <summary>
        /// PartyBranchCode and PartyBranchName are set independently; no lookup ties the code to
        /// the name.
        /// </summary>
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        public string ReturnType
        {
            get { return returntype; }
            set { returntype = value; }
        }
        public string StockPostType
        {
            get
            {
                return stockposttype;
            }
            set
            {
                stockposttype = value;
            }
        }
        /// <summary>
        /// IssueStock and ReservedStock are stored as given; no stock balance is computed from
        /// them.
        /// </summary>
        public decimal IssueStock
        {
            get
            {
                return issuestock;
            }
            set
            {
                issuestock = value;
            }
        }

        public decimal ProductionQuantity
        {
            get
            {
                return productionquantity;
            }
            set
            {
                productionquantity = value;
            }
        }

        /// <summary>
        /// Stored, not computed: with MaterialCost 40 and ProcessCost 10, TotalCost still reads 0
        /// until a caller sets it, rather than 50.
        /// </summary>
        public decimal TotalCost
        {
            get
            {
                return totalcost;
            }
            set
            {
                totalcost = value;
            }
        }
        public decimal ReservedStock
        {
            get
            {
                return reservedstock;
            }
            set
            {
                reservedstock = value;
            }
        }
        public decimal PostedValue
        {
            get
            {
                return postedvalue;
            }
            set
            {
                postedvalue = value;
            }
        }

        /// <summary>
        /// OtherQuantity follows the same pass-through pattern; unset, it reads 0.
        /// </summary>
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
    }
}
