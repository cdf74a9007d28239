/*
 * Holds one row of a margin summary report: identity, organisation unit, currency, sub-category,
 * transaction-class and period fields, plus decimal quantity, value, cost, margin, average and
 * item-amount figures, with a parallel Final-prefixed set. Every property is a bare get/set over
 * its own field, so no total, average or percentage is worked out here. Values must arrive already
 * calculated, and changing one figure never adjusts another. Unset numbers read 0, strings null
 * and dates DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.Margin
{
    /// <summary>
    /// Only BasicValue is virtual, so a subclass can override that one property; the rest are
    /// non-virtual and always go straight to their fields.
    /// </summary>
    public class MarginSummaryReportNewDTD
    {
        /// <summary>
        /// A long rather than an int, so a count above int.MaxValue (2,147,483,647) still fits.
        /// </summary>
        long numberoforder;
        string type;
        int id;
        string code;
        string name;
        decimal quantity;
        decimal mvalue;
        decimal cost;
        decimal realisation;
        /// <summary>
        /// Margin and both margin percentages are stored values: nothing divides by Cost or Value
        /// here, so zero inputs raise no error, and the percentages stay whatever was last set even
        /// after Cost or Realisation changes.
        /// </summary>
        decimal margin;
        decimal marginpercentoncost;
        decimal marginpercentonsale;

        /// <summary>
        /// basicvalue backs BasicValue and is a different field from itembasicvalue behind
        /// ItemBasicValue, so the two can hold different amounts for the same row.
        /// </summary>
        decimal basicvalue;

        /// <summary>
        /// AvgRate and AvgCost are not computed from Value, Cost and Quantity; they stay 0 until
        /// set, even when Quantity is non-zero.
        /// </summary>
        decimal avgrate;
        decimal avgcost;

        decimal itembasicvalue;
        /// <summary>
        /// The minus, plus, other-minus and other-plus amounts and the net value have no enforced
        /// arithmetic between them: with ItemBasicValue 100 and ItemMinus 10, ItemNetValue still
        /// reads whatever was last assigned, not 90.
        /// </summary>
        decimal itemminus;
        decimal itemplus;
        decimal itemotherminus;
        decimal itemotherplus;
        decimal itemnatevalue;

        decimal itemnetweight;
        string uomcode;
        string subcategorycode;
        string subcategoryname;

        /// <summary>
        /// The currency fields and ValueFc sit alongside Value, but no conversion is applied, so
        /// ValueFc and Value agree only if the code setting them makes them agree.
        /// </summary>
        int currencyid;
        string currencycode;
        string currencyname;
        decimal valuefc;
        /// <summary>
        /// FromDate and ToDate are not checked against each other, so a range whose ToDate falls
        /// before FromDate is accepted.
        /// </summary>
        DateTime fromdate;
        DateTime todate;

        int ouid;
        string oucode;
        string ouname;
        string oushortname;

        string vehiclenumber;
        /// <summary>
        /// Held as an int, not a bool; any integer is accepted and no value has a meaning given
        /// here.
        /// </summary>
        int biztclassisrequired;

        string biztransactionclasscode;
        string biztransactionclassname;

        decimal average;
        decimal averagebasic;
        int gbperiodid;

        decimal basicafterdisc;

        /// <summary>
        /// The Final-prefixed fields are independent of Quantity, Value, Cost, Margin and the rest;
        /// filling one set leaves the other at its defaults unless it is set too.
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
        /// <summary>
        /// Tonnage is its own field and is not derived from ItemNetWeight or Quantity.
        /// </summary>
        decimal tonnage;
        public long NumberOfOrder { get { return this.numberoforder; } set { this.numberoforder = value; } }

        public DateTime FromDate { get { return this.fromdate; } set { this.fromdate = value; } }
        public DateTime ToDate { get { return this.todate; } set { this.todate = value; } }
        public string Type { get { return this.type; } set { this.type = value; } }

        public int Id { get { return this.id; } set { this.id = value; } }
        public string Code { get { return this.code; } set { this.code = value; } }
        public string Name { get { return this.name; } set { this.name = value; } }
        public decimal Quantity { get { return this.quantity; } set { this.quantity = value; } }
        public decimal Value { get { return this.mvalue; } set { this.mvalue = value; } }
        public decimal Cost { get { return this.cost; } set { this.cost = value; } }
        public decimal Realisation { get { return this.realisation; } set { this.realisation = value; } }

        public decimal Margin { get { return this.margin; } set { this.margin = value; } }

        public decimal MarginPercentCost { get { return this.marginpercentoncost; } set { this.marginpercentoncost = value; } }

        public decimal MarginPercentSale { get { return this.marginpercentonsale; } set { this.marginpercentonsale = value; } }

        public decimal AvgRate { get { return this.avgrate; } set { this.avgrate = value; } }

        public decimal AvgCost { get { return this.avgcost; } set { this.avgcost = value; } }

        public decimal ItemBasicValue { get { return this.itembasicvalue; } set { this.itembasicvalue = value; } }

        public decimal ItemMinus { get { return this.itemminus; } set { this.itemminus = value; } }

        public decimal ItemPlus { get { return this.itemplus; } set { this.itemplus = value; } }

        public decimal ItemOtherMinus { get { return this.itemotherminus; } set { this.itemotherminus = value; } }

        public decimal ItemOtherPlus { get { return this.itemotherplus; } set { this.itemotherplus = value; } }

        public decimal ItemNetValue { get { return this.itemnatevalue; } set { this.itemnatevalue = value; } }

        public decimal ItemNetWeight { get { return this.itemnetweight; } set { this.itemnetweight = value; } }
        public int CurrencyId { get { return this.currencyid; } set { this.currencyid = value; } }
        public string CurrencyCode { get { return this.currencycode; } set { this.currencycode = value; } }
        public string CurrencyName { get { return this.currencyname; } set { this.currencyname = value; } }

        public decimal ValueFc { get { return this.valuefc; } set { this.valuefc = value; } }
        public virtual decimal BasicValue { get { return this.basicvalue; } set { this.basicvalue = value; } }

        public string UomCode { get { return this.uomcode; } set { this.uomcode = value; } }

        public int OUId { get { return this.ouid; } set { this.ouid = value; } }
        public string OUCode { get { return this.oucode; } set { this.oucode = value; } }
        public string OUName { get { return this.ouname; } set { this.ouname = value; } }
        public string OUShortName { get { return this.oushortname; } set { this.oushortname = value; } }

        public string SubCategoryCode { get { return this.subcategorycode; } set { this.subcategorycode = value; } }

        public string SubCategoryName { get { return this.subcategoryname; } set { this.subcategoryname = value; } }

        public string VehicleNumber { get { return this.vehiclenumber; } set { this.vehiclenumber = value; } }

        public int BIZTClassIsRequired { get { return this.biztclassisrequired; } set { this.biztclassisrequired = value; } }

        public string BIZTransactionClassCode { get { return this.biztransactionclasscode; } set { this.biztransactionclasscode = value; } }
        public string BIZTransactionClassName { get { return this.biztransactionclassname; } set { this.biztransactionclassname = value; } }

        public decimal Average { get { return this.average; } set { this.average = value; } }

        public decimal AverageBasic { get { return this.averagebasic; } set { this.averagebasic = value; } }

        public int GbPeriodId { get { return this.gbperiodid; } set { this.gbperiodid = value; } }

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
        public decimal Tonnage { get { return this.tonnage; } set { this.tonnage = value; } }
        public decimal BasicAfterDisc { get { return this.basicafterdisc; } set { this.basicafterdisc = value; } }
    }
}
