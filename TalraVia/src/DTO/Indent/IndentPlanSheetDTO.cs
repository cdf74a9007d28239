/*
 * Carries one plan-sheet record as a plain mutable data holder, with no checks, conversions or
 * derived values. Every value except Type sits in a private field behind a property whose getter
 * and setter only read and write that field. Besides flat schedule, document, item, SKU, BOM,
 * routing, quantity, timing and machine values, it nests a list of IndnetPlanSheetPorcessDTO rows,
 * so one parent record travels with its process detail. No member depends on another, so
 * properties can be set in any order.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Indent
{
    public class IndentPlanSheetDTO
    {
        /// <summary>
        /// Type is the only auto-property; every other value has its own private backing field, so
        /// a new member in the same style needs both a field and a property.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Unset ints default to 0 and unset DateTime fields to DateTime.MinValue, so these fields
        /// alone cannot tell a row with nothing assigned from one that was given those values.
        /// </summary>
        private int mmscheduleid;
        private DateTime mmscheduledate;
        private int documentid;
        private int documentdetailid;
        /// <summary>
        /// D1 to D5 are five independent decimals that default to 0m; nothing in this class ties
        /// them to each other or to any other field.
        /// </summary>
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        private int indentdetailid;
        private int objecttypeid;
        private string processgroupnumber;
        private string documentnumber;
        private DateTime documentdate;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int bomid;
        private string bomname;
        private int routingid;
        private string routingname;
        /// <summary>
        /// PendingQuantity and ScheduleQuantity are stored independently; nothing here keeps
        /// ScheduleQuantity within PendingQuantity, so any such limit lives outside this class.
        /// </summary>
        private decimal pendingquantity;
        private decimal schedulequantity;
        private int sequencenumber;
        private int actualduration;
        /// <summary>
        /// Dates and times of day are kept apart: ApplicableFrom and ApplicableTo are DateTime
        /// values, while ApplicableStartTime and ApplicableToTime are separate ints, so a full
        /// start or end point needs both halves of a pair read together.
        /// </summary>
        private DateTime applicablefrom;
        private int applicablestarttime;
        private DateTime applicableto;
        private int applicabletotime;
        private string remarks;
        private decimal processoutputquantity;
        private DateTime pendingdate;
        private string allocationshortname;
        private string allocationname;
        /// <summary>
        /// Duration is an int here but a decimal on IndnetPlanSheetPorcessDTO, so copying a value
        /// across needs an explicit cast.
        /// </summary>
        private int slno;
        private decimal batchsize;
        private int duration;
        private DateTime fromdate;
        private DateTime todate;
        private int machinetypeid;
        private string machinetypecode;
        private string machinetypename;
        private int machineid;
        private string machinecode;
        private string machinename;

        /// <summary>
        /// The nested list has no initializer and stays null on a new instance until a caller
        /// assigns one; code that adds to or loops over IndnetPlanSheetPorcessDTOs must assign it
        /// or check it first.
        /// </summary>
        private List<IndnetPlanSheetPorcessDTO> indnetplansheetporcessdtos;

        public int MMScheduleId { get { return mmscheduleid; } set { mmscheduleid = value; } }
        public DateTime MMScheduleDate { get { return mmscheduledate; } set { mmscheduledate = value; } }
        public int DocumentId { get { return documentid; } set { documentid = value; } }
        public int DocumentDetailId { get { return documentdetailid; } set { documentdetailid = value; } }
        public decimal D1 { get { return d1; } set { d1 = value; } }
        public decimal D2 { get { return d2; } set { d2 = value; } }
        public decimal D3 { get { return d3; } set { d3 = value; } }
        public decimal D4 { get { return d4; } set { d4 = value; } }
        public decimal D5 { get { return d5; } set { d5 = value; } }
        public int IndentDetailId { get { return indentdetailid; } set { indentdetailid = value; } }
        public int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public string ProcessgroupNumber { get { return processgroupnumber; } set { processgroupnumber = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SkuId { get { return skuid; } set { skuid = value; } }
        public string SkuCode { get { return skucode; } set { skucode = value; } }
        public string SkuName { get { return skuname; } set { skuname = value; } }
        public int BOMId { get { return bomid; } set { bomid = value; } }
        public string BOMName { get { return bomname; } set { bomname = value; } }
        public int RoutingId { get { return routingid; } set { routingid = value; } }
        public string RoutingName { get { return routingname; } set { routingname = value; } }
        public decimal PendingQuantity { get { return pendingquantity; } set { pendingquantity = value; } }
        public decimal ScheduleQuantity { get { return schedulequantity; } set { schedulequantity = value; } }
        public int SequenceNumber { get { return sequencenumber; } set { sequencenumber = value; } }
        public int ActualDuration { get { return actualduration; } set { actualduration = value; } }
        public DateTime ApplicableFrom { get { return applicablefrom; } set { applicablefrom = value; } }
        public int ApplicableStartTime { get { return applicablestarttime; } set { applicablestarttime = value; } }
        public DateTime ApplicableTo { get { return applicableto; } set { applicableto = value; } }
        public int ApplicableToTime { get { return applicabletotime; } set { applicabletotime = value; } }
        public string Remarks { get { return remarks; } set { remarks = value; } }
        public decimal ProcessOutPutQuantity { get { return processoutputquantity; } set { processoutputquantity = value; } }
        public DateTime PendingDate { get { return pendingdate; } set { pendingdate = value; } }
        public string AllocationShortName { get { return allocationshortname; } set { allocationshortname = value; } }
        public string AllocationName { get { return allocationname; } set { allocationname = value; } }
        public int SlNo { get { return slno; } set { slno = value; } }
        public decimal BatchSize { get { return batchsize; } set { batchsize = value; } }
        public int Duration { get { return duration; } set { duration = value; } }
        public DateTime FromDate { get { return fromdate; } set { fromdate = value; } }
        public DateTime ToDate { get { return todate; } set { todate = value; } }
        public int MachineTypeId { get { return machinetypeid; } set { machinetypeid = value; } }
        public string MachineTypeCode { get { return machinetypecode; } set { machinetypecode = value; } }
        public string MachineTypeName { get { return machinetypename; } set { machinetypename = value; } }
        public int MachineId { get { return machineid; } set { machineid = value; } }
        public string MachineCode { get { return machinecode; } set { machinecode = value; } }
        public string MachineName { get { return machinename; } set { machinename = value; } }

        /// <summary>
        /// The getter returns the stored list itself, so items added or removed through it are seen
        /// by every holder of this object.
        /// </summary>
        public List<IndnetPlanSheetPorcessDTO> IndnetPlanSheetPorcessDTOs { get { return indnetplansheetporcessdtos; } set { indnetplansheetporcessdtos = value; } }
    }
}
