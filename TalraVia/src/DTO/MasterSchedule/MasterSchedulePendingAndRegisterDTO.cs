/*
 * Holds one master-schedule row that combines the item, purchase-unit, type, reference, schedule,
 * quantity, remarks and demand fields also found in MasterScheduleRegisterDTO with organisation
 * unit, party, cost, sub-period and allocation fields. It extends ReportPaginationDTO, so each row
 * also carries whatever that base class declares. Everything declared here is a plain get/set over
 * its own field, with no validation or derived values. Unset numbers read 0, strings null and
 * dates DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MasterSchedule
{
    public class MasterSchedulePendingAndRegisterDTO : ReportPaginationDTO
    {
        int itemid;
        string itemcode;
        string itemname;
        int purchaseuomid;
        string purchaseuomcode;
        string purchaseuomname;

        string type;
        string referencenumber;
        DateTime referencedate;

        /// <summary>
        /// Quantities and costs are double, unlike the decimal amounts in the margin rows, so
        /// values such as 0.1 are binary approximations and sums can show tiny rounding residue;
        /// round before display or equality tests.
        /// </summary>
        double totalquantity;
        /// <summary>
        /// BalanceQuantity is not computed from TotalQuantity, so the class accepts a balance
        /// larger than the total, or a negative one.
        /// </summary>
        double balancequantity;
        string remarks;
        DateTime scheduledate;

        string demandtype;
        int ouid;
        string oucode;
        string ouname;
        int partyid;
        string partycode;
        string partyname;

        /// <summary>
        /// MaterialCost and CostValue are separate stored values; neither is derived from Quantity
        /// or from the other.
        /// </summary>
        double materialcost;
        double costvalue;

        /// <summary>
        /// Date, ReferenceDate and ScheduleDate are separate DateTime fields, and setting one never
        /// moves another.
        /// </summary>
        DateTime date;
        string subperiodname;
        double quantity;

        int allocationid;
        string allocationname;
        string allocationshortname;
        /// <summary>
        /// IsMakeOrBuy and LowestLevelInBOM are ints, so any integer is accepted; the class gives
        /// no meaning to specific values.
        /// </summary>
        int ismakeorbuy;
        int lowestlevelinbom;

        public int AllocationId { get { return this.allocationid; } set { this.allocationid = value; } }

        public int IsMakeOrBuy { get { return this.ismakeorbuy; } set { this.ismakeorbuy = value; } }

        public string AllocationName { get { return this.allocationname; } set { this.allocationname = value; } }

        public string AllocationShortName { get { return this.allocationshortname; } set { this.allocationshortname = value; } }

        /// <summary>
        /// The only virtual property in this class, so a subclass can override it alone.
        /// </summary>
        public virtual int LowestLevelInBOM { get { return this.lowestlevelinbom; } set { this.lowestlevelinbom = value; } }

        public DateTime Date { get { return this.date; } set { this.date = value; } }

        public double Quantity { get { return this.quantity; } set { this.quantity = value; } }

        public string SubPeriodName { get { return this.subperiodname; } set { this.subperiodname = value; } }

        public int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        public string ItemCode { get { return this.itemcode; } set { this.itemcode = value; } }
        public string ItemName { get { return this.itemname; } set { this.itemname = value; } }
        public int PurchaseUOMId { get { return this.purchaseuomid; } set { this.purchaseuomid = value; } }
        public string PurchaseUOMCode { get { return this.purchaseuomcode; } set { this.purchaseuomcode = value; } }
        public string PurchaseUOMName { get { return this.purchaseuomname; } set { this.purchaseuomname = value; } }

        public string OUCode { get { return this.oucode; } set { this.oucode = value; } }
        public string OUName { get { return this.ouname; } set { this.ouname = value; } }
        public int OUId { get { return this.ouid; } set { this.ouid = value; } }

        public int PartyId { get { return this.partyid; } set { this.partyid = value; } }
        public string PartyCode { get { return this.partycode; } set { this.partycode = value; } }
        public string PartyName { get { return this.partyname; } set { this.partyname = value; } }

        public string Type { get { return this.type; } set { this.type = value; } }

        public string ReferenceNumber { get { return this.referencenumber; } set { this.referencenumber = value; } }

        public DateTime ReferenceDate { get { return this.referencedate; } set { this.referencedate = value; } }

        public double TotalQuantity { get { return this.totalquantity; } set { this.totalquantity = value; } }

        public double BalanceQuantity { get { return this.balancequantity; } set { this.balancequantity = value; } }

        public string Remarks { get { return this.remarks; } set { this.remarks = value; } }

        public DateTime ScheduleDate { get { return this.scheduledate; } set { this.scheduledate = value; } }

        public string DemandType { get { return this.demandtype; } set { this.demandtype = value; } }

        public double MaterialCost { get { return this.materialcost; } set { this.materialcost = value; } }

        public double CostValue { get { return this.costvalue; } set { this.costvalue = value; } }

        /// <summary>
        /// The explicit constructor does nothing beyond the implicit base-constructor call, leaving
        /// every field at its default.
        /// </summary>
        public MasterSchedulePendingAndRegisterDTO()
        { }
    }
}
