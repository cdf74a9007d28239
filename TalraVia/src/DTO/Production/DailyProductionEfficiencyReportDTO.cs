/*
 * Represents one row of a daily production efficiency report, tying a machine and work center to a
 * plan date and to an indent with its item and SKU. It carries plan, produced, good, rejected and
 * rework quantities along with cumulative, carry-over and balance figures. All members are plain
 * get/set pairs over private fields with no arithmetic. Values such as EfficiencyPercent, Balance
 * or CumulativeProduced hold only what the filler assigned and never update when the quantities
 * beside them change. It extends ReportPaginationDTO and therefore also carries that base type's
 * members.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class DailyProductionEfficiencyReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The machineid field sits above SlNo and WorkCenterOrder but backs MachineId, which is
        /// declared further down; field order in the class has no effect on behaviour.
        /// </summary>
        private int machineid;

        /// <summary>
        /// SlNo is long rather than int, so serial numbers beyond int's upper limit of
        /// 2,147,483,647 still fit.
        /// </summary>
        private long slno;

        public long SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// WorkCenterOrder is just a stored int; nothing here sorts rows by it.
        /// </summary>
        private int workcenterorder;

        public int WorkCenterOrder
        {
            get { return workcenterorder; }
            set { workcenterorder = value; }
        }
        public int MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }

        private DateTime plandate;

        public DateTime PlanDate
        {
            get { return plandate; }
            set { plandate = value; }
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

        private string workcentercode;

        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        private string workcentername;

        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        private int workingminutes;

        public int WorkingMinutes
        {
            get { return workingminutes; }
            set { workingminutes = value; }
        }

        /// <summary>
        /// DetailType is an int with no enum or check, so any integer value is accepted.
        /// </summary>
        private int detailtype;

        public int DetailType
        {
            get { return detailtype; }
            set { detailtype = value; }
        }

        /// <summary>
        /// The field is callworkingminutes but the public property is CallWorkMinutes, so anything
        /// that binds by property name, such as a serializer or a data-binding column, must use
        /// CallWorkMinutes. It is a string kept apart from the int WorkingMinutes.
        /// </summary>
        private string callworkingminutes;

        public string CallWorkMinutes
        {
            get { return callworkingminutes; }
            set { callworkingminutes = value; }
        }

        private string departmentcode;

        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }

        private string departmentname;

        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        private string indentnumber;

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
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

        private string skucode;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skuname;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        /// <summary>
        /// Quantities are decimal, so partial units like 12.5 are kept exactly. GoodQuantity,
        /// RejectedQuantity and ReworkQuantity are not checked to add up to ProducedQuantity.
        /// </summary>
        private decimal planquantity;

        public decimal PlanQuantity
        {
            get { return planquantity; }
            set { planquantity = value; }
        }

        private decimal producedquantity;

        public decimal ProducedQuantity
        {
            get { return producedquantity; }
            set { producedquantity = value; }
        }

        /// <summary>
        /// ReworkProduction and ReworkQuantity are two distinct decimals; setting one leaves the
        /// other untouched.
        /// </summary>
        private decimal reworkproduction;

        public decimal ReworkProduction
        {
            get { return reworkproduction; }
            set { reworkproduction = value; }
        }

        private decimal goodquantity;

        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        private decimal rejectedquantity;

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        private decimal reworkquantity;

        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        /// <summary>
        /// ProductionPercent is stored, not computed from PlanQuantity and ProducedQuantity, and no
        /// range is enforced on it.
        /// </summary>
        private decimal productionpercent;

        public decimal ProductionPercent
        {
            get { return productionpercent; }
            set { productionpercent = value; }
        }
        /// <summary>
        /// The cumulative members and their Prev variants are independent stored values. For
        /// example, CumulativeProduced stays 0 until assigned even if ProducedQuantity is 40.
        /// </summary>
        private decimal cumulativequantity;

        public decimal CumulativeQuantity
        {
            get { return cumulativequantity; }
            set { cumulativequantity = value; }
        }

        private decimal cumulativeproduced;

        public decimal CumulativeProduced
        {
            get { return cumulativeproduced; }
            set { cumulativeproduced = value; }
        }

        private decimal perdayquantity;

        public decimal PerDayQuantity
        {
            get { return perdayquantity; }
            set { perdayquantity = value; }
        }

        private decimal indentquantity;

        public decimal IndentQuantity
        {
            get { return indentquantity; }
            set { indentquantity = value; }
        }

        private int indentid;

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        /// <summary>
        /// ExpectedDeliveryDate and ExpectedCompletionDate are non-nullable DateTime, so a missing
        /// date reads as DateTime.MinValue rather than null. Nothing orders them against PlanDate
        /// or against each other.
        /// </summary>
        private DateTime expecteddeliverydate;

        public DateTime ExpectedDeliveryDate
        {
            get { return expecteddeliverydate; }
            set { expecteddeliverydate = value; }
        }

        private DateTime expectedcompletiondate;

        public DateTime ExpectedCompletionDate
        {
            get { return expectedcompletiondate; }
            set { expectedcompletiondate = value; }
        }

        /// <summary>
        /// CummulativePending is the public name as spelled, so callers must match it exactly; like
        /// the other cumulative values, it is not derived here.
        /// </summary>
        private decimal cummulativepending;

        public decimal CummulativePending
        {
            get { return cummulativepending; }
            set { cummulativepending = value; }
        }

        private decimal cumulativeprevquantity;

        public decimal CumulativePrevQuantity
        {
            get { return cumulativeprevquantity; }
            set { cumulativeprevquantity = value; }
        }

        private decimal cumulativeprevproduced;

        public decimal CumulativePrevProduced
        {
            get { return cumulativeprevproduced; }
            set { cumulativeprevproduced = value; }
        }

        private decimal carryover;

        public decimal CarryOver
        {
            get { return carryover; }
            set { carryover = value; }
        }

        /// <summary>
        /// PlanfortheDay, EfficiencyPercent, ExcessShort, Balance and TodayQty are all stored
        /// decimals with no sign or range rule, so ExcessShort keeps a negative or positive figure
        /// just as assigned.
        /// </summary>
        private decimal planfortheday;

        public decimal PlanfortheDay
        {
            get { return planfortheday; }
            set { planfortheday = value; }
        }

        private decimal efficiencypercent;

        public decimal EfficiencyPercent
        {
            get { return efficiencypercent; }
            set { efficiencypercent = value; }
        }

        private decimal excessshort;

        public decimal ExcessShort
        {
            get { return excessshort; }
            set { excessshort = value; }
        }

        private decimal balance;

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; }
        }

        private decimal todayqty;

        public decimal TodayQty
        {
            get { return todayqty; }
            set { todayqty = value; }
        }

    }
}
