/*
 * Describes one line of a production list report. It covers an indent (id, number, date) and a
 * production (id, number, date, serial number), plus the item, SKU and process involved. It also
 * holds six production quantities, output weight, stop time, standard cycle time and a
 * last-process flag. Every property is a direct get/set over its own private field, and none
 * derives one value from another.
 */
using System;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// A struct, so each assignment or read from a List&lt;T&gt; indexer yields a copy. Setting a
    /// property on that copy leaves the stored element unchanged, and the compiler rejects
    /// list[i].GoodQuantity = x outright. default(ProductionListReportDTO) has null strings, zero
    /// numbers and DateTime.MinValue dates.
    /// </summary>
    public struct ProductionListReportDTO
    {
        private int indentid;
        private string indentnumber;
        private DateTime indentdate;
        private int productionid;
        private string productionnumber;
        private DateTime productiondate;
        /// <summary>
        /// A short, so SlNo can only hold -32768 to 32767.
        /// </summary>
        private short slno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int processid;
        private string processcode;
        private string processname;
        private decimal productionquantity;
        private decimal goodquantity;
        private decimal reworkquantity;
        private decimal rejectedquantity;
        private decimal otherquantity;
        private decimal excessshortagequantity;
        private decimal outputweight;
        /// <summary>
        /// StopTime is a whole int while StandardCycleTime is a decimal. Neither records a unit,
        /// and nothing here relates them to the quantities.
        /// </summary>
        private int stoptime;
        private decimal standardcycletime;
        /// <summary>
        /// A byte rather than a bool, so IsLastProcess can hold any value from 0 to 255, and
        /// readers compare numbers, not true/false.
        /// </summary>
        private byte islastprocess;


        public int IndentId { get => indentid; set => indentid = value; }
        public string IndentNumber { get => indentnumber; set => indentnumber = value; }
        public DateTime IndentDate { get => indentdate; set => indentdate = value; }

        public int ProductionId { get => productionid; set => productionid = value; }
        public string ProductionNumber { get => productionnumber; set => productionnumber = value; }
        public DateTime ProductionDate { get => productiondate; set => productiondate = value; }
        public short SlNo { get => slno; set => slno = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public int ProcessId { get => processid; set => processid = value; }
        public string ProcessCode { get => processcode; set => processcode = value; }
        public string ProcessName { get => processname; set => processname = value; }
        public decimal ProductionQuantity { get => productionquantity; set => productionquantity = value; }
        public decimal GoodQuantity { get => goodquantity; set => goodquantity = value; }
        public decimal ReworkQuantity { get => reworkquantity; set => reworkquantity = value; }
        public decimal RejectedQuantity { get => rejectedquantity; set => rejectedquantity = value; }
        public decimal OtherQuantity { get => otherquantity; set => otherquantity = value; }
        public decimal ExcessShortageQuantity { get => excessshortagequantity; set => excessshortagequantity = value; }
        public decimal OutputWeight { get => outputweight; set => outputweight = value; }
        public int StopTime { get => stoptime; set => stoptime = value; }
        public decimal StandardCycleTime { get => standardcycletime; set => standardcycletime = value; }
        public byte IsLastProcess { get => islastprocess; set => islastprocess = value; }
    }
}
