/*
 * Represents one row of an in-house-with-assembly PPM report. It links a production number and
 * date to an item, component, machine, resource type, process, shift, inspector, supplier and
 * employee, plus a rejection reason and quantities with their costs. Every property is a direct
 * get/set over a private field. Nothing multiplies or otherwise fills TotalCost or
 * ReworkTotalCost, so those totals are only what the caller stores. The type extends
 * ReportPaginationDTO and so also carries that base type's members.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// The class name ends in DTD, and references must use it exactly as spelled.
    /// </summary>
    public class InhouseWithAssemblyPPMReportDTD : ReportPaginationDTO
    {
        private string productionnumber;

        public string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
        }

        private DateTime productiondate;

        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }

        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        /// <summary>
        /// ComponentId is a string while ItemId, MachineId, ResourceTypeId, InchargeId and ShiftId
        /// are int, so it is stored and compared as text and can be null.
        /// </summary>
        private string componentid;

        public string ComponentId
        {
            get { return componentid; }
            set { componentid = value; }
        }

        private int machineid;

        public int MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }

        private string machinecode;

        public string MachineCode
        {
            get { return machinecode; }
            set { machinecode = value; }
        }

        private string machinename;

        public string MachineName
        {
            get { return machinename; }
            set { machinename = value; }
        }

        /// <summary>
        /// ResourceTypeId, ResourceTypeCode and ResourceTypeName are three independent members;
        /// setting the id does not look up or change the code or name.
        /// </summary>
        private int resourcetypeid;

        public int ResourceTypeId
        {
            get { return resourcetypeid; }
            set { resourcetypeid = value; }
        }

        private string resourcetypecode;

        public string ResourceTypeCode
        {
            get { return resourcetypecode; }
            set { resourcetypecode = value; }
        }

        private string resourcetypename;

        public string ResourceTypeName
        {
            get { return resourcetypename; }
            set { resourcetypename = value; }
        }

        private string processcode;

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private string processname;

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        /// <summary>
        /// RejectedQty, ReworkQuantity and GoodQuantity are separate decimals, with no check that
        /// they add up to any total.
        /// </summary>
        private decimal rejectedqty;

        public decimal RejectedQty
        {
            get { return rejectedqty; }
            set { rejectedqty = value; }
        }

        private string reasoncode;

        public string ReasonCode
        {
            get { return reasoncode; }
            set { reasoncode = value; }
        }

        private string reasonname;

        public string ReasonName
        {
            get { return reasonname; }
            set { reasonname = value; }
        }

        private string reasonremarks;

        public string ReasonRemarks
        {
            get { return reasonremarks; }
            set { reasonremarks = value; }
        }

        /// <summary>
        /// InchargeId holds only an id, with no code or name member beside it, unlike the
        /// inspector, supplier and employee, which carry code and name strings.
        /// </summary>
        private int inchargeid;

        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        private string suppliercode;

        public string SupplierCode
        {
            get { return suppliercode; }
            set { suppliercode = value; }
        }

        private string suppliername;

        public string SupplierName
        {
            get { return suppliername; }
            set { suppliername = value; }
        }

        private int modifiedbyid;

        private int shiftid;

        public int ShiftId
        {
            get { return shiftid; }
            set { shiftid = value; }
        }

        private string shiftcode;

        public string ShiftCode
        {
            get { return shiftcode; }
            set { shiftcode = value; }
        }

        private string shiftdescription;

        public string ShiftDescription
        {
            get { return shiftdescription; }
            set { shiftdescription = value; }
        }

        private string inspectorcode;

        public string InspectorCode
        {
            get { return inspectorcode; }
            set { inspectorcode = value; }
        }

        private string inspectorname;

        public string InspectorName
        {
            get { return inspectorname; }
            set { inspectorname = value; }
        }

        /// <summary>
        /// Inward, Inprocess and Final are strings rather than flags, so each holds any text or
        /// null, and no rule keeps only one of them set.
        /// </summary>
        private string inward;

        public string Inward
        {
            get { return inward; }
            set { inward = value; }
        }

        private string inprocess;

        public string Inprocess
        {
            get { return inprocess; }
            set { inprocess = value; }
        }

        private string final;

        public string Final
        {
            get { return final; }
            set { final = value; }
        }

        /// <summary>
        /// CostPerNumber and TotalCost are decimals, so currency-style values keep exact fractions.
        /// TotalCost is not computed from CostPerNumber or any quantity here and stays 0 until
        /// assigned.
        /// </summary>
        private decimal costpernumber;

        public decimal CostPerNumber
        {
            get { return costpernumber; }
            set { costpernumber = value; }
        }

        private decimal totalcost;

        public decimal TotalCost
        {
            get { return totalcost; }
            set { totalcost = value; }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// ResourceNature is an int and ResourceNatureName is a separate string; nothing keeps the
        /// name in step with the number.
        /// </summary>
        private int resourcenature;
        public int ResourceNature
        {
            get { return resourcenature; }
            set { resourcenature = value; }
        }

        private string resourcenaturename;
        public string ResourceNatureName
        {
            get { return resourcenaturename; }
            set { resourcenaturename = value; }
        }

        private string employeecode;
        
        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }

        private string employeename;

        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }

        private decimal reworkquantity;
        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        private decimal goodquantity;
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        /// <summary>
        /// ReworkTotalCost is stored independently of TotalCost and ReworkQuantity and defaults to
        /// 0 when unset.
        /// </summary>
        private decimal reworktotalcost;
        public decimal ReworkTotalCost
        {
            get { return reworktotalcost; }
            set { reworktotalcost = value; }
        }
    }
}
