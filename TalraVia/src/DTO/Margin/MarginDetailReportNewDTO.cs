/*
 * Holds one row of a margin detail report as plain settable values: identity (Type, Id, Code,
 * Name), item, SKU, item-group and transaction-class descriptors, and two parallel sets of decimal
 * figures, one per-row set and one Final-prefixed set. Every property is a bare get/set over its
 * own private field, so nothing here is computed, validated or kept in step. Whatever fills the
 * object must supply margins, percentages and averages already worked out. Unset numbers read as
 * 0, unset strings as null, and SubPeriodFromDate as DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.Margin
{
    /// <summary>
    /// No member has any logic, so the values read back are exactly the values last assigned; the
    /// class does not guard any relation between the figures.
    /// </summary>
    public class MarginDetailReportNewDTO
    {
        string type;
        int id;
        string code;
        string name;

        int itemid;
        string itemcode;
        string itemname;
        string uomcode;

        /// <summary>
        /// Money and quantity figures use decimal, so base-ten amounts such as 0.1 are held exactly
        /// and sums over many rows do not pick up binary rounding drift.
        /// </summary>
        decimal quantity;
        decimal mvalue;
        decimal cost;
        decimal realisation;
        /// <summary>
        /// The margin and its two percentage fields are stored, not derived: setting Cost or
        /// Realisation later leaves Margin unchanged, so a caller that edits one must recompute and
        /// set the others itself. No division happens here, so a zero cost or sale cannot raise an
        /// error in this class.
        /// </summary>
        decimal margin;
        decimal marginpercentoncost;
        decimal marginpercentonsale;
        decimal average;
        decimal itembasicvalue;
        decimal averagebasic;

        /// <summary>
        /// The Final-prefixed fields are independent of the per-row ones: writing Quantity does not
        /// touch FinalQuantity, or the other way round, so code that fills one set must fill the
        /// other explicitly.
        /// </summary>
        decimal finalquantity;
        decimal finalnetvalue;
        decimal finalbasicvalue;
        decimal finalcost;
        decimal finalrealisation;
        decimal finalmargin;
        decimal finalmarginpercentcost;
        decimal finalmarginpercentsale;
        decimal finalaverage;
        decimal finalaveragebasic;

        int skuid;
        string skucode;
        string skuname;

        int itemgroupid;
        string itemgroupcode;
        string itemgroupname;

        string biztransactionclasscode;
        string biztransactionclassname;

        string vehiclenumber;
        /// <summary>
        /// A DateTime is a struct, so an unset value is DateTime.MinValue rather than null, and
        /// readers cannot tell "never set" from that date.
        /// </summary>
        DateTime subperiodfromdate;
        /// <summary>
        /// Held as an int rather than a bool, so any integer is accepted; the class gives no
        /// meaning to particular values.
        /// </summary>
        int biztclassisrequired;
        decimal basicvaluewodisc;
        decimal basicafterdisc;
        public int BIZTClassIsRequired { get { return this.biztclassisrequired; } set { this.biztclassisrequired = value; } }

        public string BIZTransactionClassCode { get { return this.biztransactionclasscode; } set { this.biztransactionclasscode = value; } }
        public string BIZTransactionClassName { get { return this.biztransactionclassname; } set { this.biztransactionclassname = value; } }

        public int SkuId { get { return this.skuid; } set { this.skuid = value; } }
        public string SkuCode { get { return this.skucode; } set { this.skucode = value; } }
        public string SkuName { get { return this.skuname; } set { this.skuname = value; } }

        public int ItemGroupId { get { return this.itemgroupid; } set { this.itemgroupid = value; } }
        public string ItemGroupCode { get { return this.itemgroupcode; } set { this.itemgroupcode = value; } }
        public string ItemGroupName { get { return this.itemgroupname; } set { this.itemgroupname = value; } }

        public decimal FinalQuantity { get { return this.finalquantity; } set { this.finalquantity = value; } }
        public decimal FinalNetValue { get { return this.finalnetvalue; } set { this.finalnetvalue = value; } }
        public decimal FinalBasicValue { get { return this.finalbasicvalue; } set { this.finalbasicvalue = value; } }
        public decimal FinalCost { get { return this.finalcost; } set { this.finalcost = value; } }
        public decimal FinalRealisation { get { return this.finalrealisation; } set { this.finalrealisation = value; } }
        public decimal FinalAverage { get { return this.finalaverage; } set { this.finalaverage = value; } }
        public decimal FinalAverageBasic { get { return this.finalaveragebasic; } set { this.finalaveragebasic = value; } }
        public decimal FinalMargin { get { return this.finalmargin; } set { this.finalmargin = value; } }
        public decimal FinalMarginPercentCost { get { return this.finalmarginpercentcost; } set { this.finalmarginpercentcost = value; } }
        public decimal FinalMarginPercentSale { get { return this.finalmarginpercentsale; } set { this.finalmarginpercentsale = value; } }

        public string Type { get { return this.type; } set { this.type = value; } }

        public int Id { get { return this.id; } set { this.id = value; } }
        public string Code { get { return this.code; } set { this.code = value; } }
        public string Name { get { return this.name; } set { this.name = value; } }

        public int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        public string ItemCode { get { return this.itemcode; } set { this.itemcode = value; } }
        public string ItemName { get { return this.itemname; } set { this.itemname = value; } }

        public string UomCode { get { return this.uomcode; } set { this.uomcode = value; } }

        public decimal Quantity { get { return this.quantity; } set { this.quantity = value; } }
        /// <summary>
        /// Value reads and writes mvalue, and BasicValue below reads and writes itembasicvalue, so
        /// a property and its field do not always share a name; check the backing field before
        /// renaming either side.
        /// </summary>
        public decimal Value { get { return this.mvalue; } set { this.mvalue = value; } }
        public decimal BasicValue { get { return this.itembasicvalue; } set { this.itembasicvalue = value; } }
        public decimal Cost { get { return this.cost; } set { this.cost = value; } }
        public decimal Realisation { get { return this.realisation; } set { this.realisation = value; } }
        public decimal AverageBasic { get { return this.averagebasic; } set { this.averagebasic = value; } }
        public decimal Average { get { return this.average; } set { this.average = value; } }
        public decimal Margin { get { return this.margin; } set { this.margin = value; } }
        public decimal MarginPercentCost { get { return this.marginpercentoncost; } set { this.marginpercentoncost = value; } }
        public decimal MarginPercentSale { get { return this.marginpercentonsale; } set { this.marginpercentonsale = value; } }
        public string VehicleNumber { get { return this.vehiclenumber; } set { this.vehiclenumber = value; } }
        /// <summary>
        /// BasicValueWODisc and BasicAfterDisc are separate from BasicValue and from each other;
        /// their difference is a discount amount only if the filler sets them consistently.
        /// </summary>
        public decimal BasicValueWODisc { get { return this.basicvaluewodisc; } set { this.basicvaluewodisc = value; } }
        public decimal BasicAfterDisc { get { return this.basicafterdisc; } set { this.basicafterdisc = value; } }
        public DateTime SubPeriodFromDate { get { return this.subperiodfromdate; } set { this.subperiodfromdate = value; } }
    }
}
