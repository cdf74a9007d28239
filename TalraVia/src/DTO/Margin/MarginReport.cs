/*
 * Declares three report row shapes for margin figures. The first is a period-based detail row with
 * decimal quantity and value. The second is a detail row whose quantity, value, cost, realisation,
 * margin, margin percentages and averages are all double, each with a Final twin. The third is a
 * summary row derived from ReportPaginationDTO that adds currency, operating unit, date range,
 * indent, order count and tonnage fields. No class computes anything: margins, percentages,
 * averages and Final values are only stored, so whoever fills a row decides how they relate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Evrenia.DevadminDAL.DTO.Base;


namespace TalraVia.DTO.Margin
{
    /// <summary>
    /// Quantity and Value are decimal here but double in the other two classes; moving them into
    /// those rows needs an explicit cast to double, which can round, so 0.1m becomes the nearest
    /// double to 0.1.
    /// </summary>
    public class MarginDetailBasedPeriodDTO
    {
        /// <summary>
        /// Type is free text and no set of allowed values is checked; Id and Name beside it are
        /// assigned independently of it.
        /// </summary>
        private string type;
        private int id;
        /// <summary>
        /// SlNo is a short (-32768 to 32767) while Row is a long; putting a row counter above 32767
        /// into SlNo needs a cast that wraps in an unchecked context, so 32768 becomes -32768.
        /// </summary>
        private short slno;
        private string name;
        private int itemid;
        private string itemcode;
        private string itemname;
        private decimal quantity;
        /// <summary>
        /// Named mvalue because a setter's implicit parameter is called value; a field of that name
        /// would be hidden inside the setter, and the assignment would have to be written
        /// this.value = value.
        /// </summary>
        private decimal mvalue;
        private long row;
        private string partycode;
        private string partyname;
        private string citycode;
        private string cityname;
        /// <summary>
        /// Only the country carries an int id; party, city and employee are carried as code and
        /// name strings alone, so only the country can be matched here by id.
        /// </summary>
        private int countryid;
        private string countrycode;
        private string countryname;
        private string employeecode;
        private string employeename;
        /// <summary>
        /// The sub-period bounds are plain DateTime values with no check that the from date is not
        /// after the to date; unset, both read DateTime.MinValue.
        /// </summary>
        private DateTime subperiodfromdate;
        private DateTime subperiodtodate;

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public short SlNo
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

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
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

        public decimal Value
        {
            get
            {
                return mvalue;
            }
            set
            {
                mvalue = value;
            }
        }

        public long Row
        {
            get
            {
                return row;
            }
            set
            {
                row = value;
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

        public string CityCode
        {
            get
            {
                return citycode;
            }
            set
            {
                citycode = value;
            }
        }

        public string CityName
        {
            get
            {
                return cityname;
            }
            set
            {
                cityname = value;
            }
        }

        public int CountryId
        {
            get
            {
                return countryid;
            }
            set
            {
                countryid = value;
            }
        }

        public string CountryCode
        {
            get
            {
                return countrycode;
            }
            set
            {
                countrycode = value;
            }
        }

        public string CountryName
        {
            get
            {
                return countryname;
            }
            set
            {
                countryname = value;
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

        public DateTime SubPeriodFromDate
        {
            get
            {
                return subperiodfromdate;
            }
            set
            {
                subperiodfromdate = value;
            }
        }

        public DateTime SubPeriodToDate
        {
            get
            {
                return subperiodtodate;
            }
            set
            {
                subperiodtodate = value;
            }
        }

        /// <summary>
        /// The empty body acts like the compiler's default constructor, but keeps a public
        /// parameterless constructor in place even if another constructor is added, which a generic
        /// new() constraint or a plain new MarginDetailBasedPeriodDTO() needs.
        /// </summary>
        public MarginDetailBasedPeriodDTO()
        {

        }
    }

    /// <summary>
    /// Every numeric measure here is double, so totals over many rows can pick up binary rounding,
    /// and a percentage a caller divides out against a zero cost or sale comes out as Infinity, or
    /// NaN for 0/0, instead of throwing, because double division does not throw.
    /// </summary>
    public class MarginDetailReportDTO
    {
        private string type;
        private int id;
        private string code;
        private string name;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// The unit is carried as a code string only, with no id or name beside it.
        /// </summary>
        private string uomcode;
        /// <summary>
        /// quantity, mvalue, cost, realisation, margin and the two margin percent fields each have
        /// a Final twin declared further down; the class never derives one set from the other.
        /// </summary>
        private double quantity;
        private double mvalue;
        private double cost;
        private double realisation;
        private double margin;
        private double marginpercentoncost;
        private double marginpercentonsale;
        private double average;
        /// <summary>
        /// Backs BasicValue, not a property named ItemBasicValue; MarginSummaryReportDTO does have
        /// an ItemBasicValue property, over its own itembasicvalue field, that is separate from its
        /// BasicValue.
        /// </summary>
        private double itembasicvalue;
        private double averagebasic;
        private double finalquantity;
        private double finalnetvalue;
        private double finalbasicvalue;
        private double finalcost;
        private double finalrealisation;
        private double finalmargin;
        private double finalmarginpercentcost;
        private double finalmarginpercentsale;
        private double finalaverage;
        private double finalaveragebasic;

        /// <summary>
        /// Spelt SkuId, SkuCode and SkuName here, while the lot DTOs use SKUId, SKUCode and
        /// SKUName; copying by case-sensitive property name does not pair them.
        /// </summary>
        private int skuid;
        private string skucode;
        private string skuname;

        /// <summary>
        /// Item group id, code and name are set independently, and nothing ties them to ItemId.
        /// </summary>
        private int itemgroupid;
        private string itemgroupcode;
        private string itemgroupname;

        private string biztransactionclasscode;
        private string biztransactionclassname;
        /// <summary>
        /// An int rather than a bool, with no check on the value stored; the transaction class code
        /// and name beside it are plain strings that start null.
        /// </summary>
        private int biztclassisrequired;

        public int BIZTClassIsRequired
        {
            get
            {
                return biztclassisrequired;
            }
            set
            {
                biztclassisrequired = value;
            }
        }

        public string BIZTransactionClassCode
        {
            get
            {
                return biztransactionclasscode;
            }
            set
            {
                biztransactionclasscode = value;
            }
        }

        public string BIZTransactionClassName
        {
            get
            {
                return biztransactionclassname;
            }
            set
            {
                biztransactionclassname = value;
            }
        }

        public int SkuId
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

        public string SkuCode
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

        public string SkuName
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

        public int ItemGroupId
        {
            get
            {
                return itemgroupid;
            }
            set
            {
                itemgroupid = value;
            }
        }

        public string ItemGroupCode
        {
            get
            {
                return itemgroupcode;
            }
            set
            {
                itemgroupcode = value;
            }
        }

        public string ItemGroupName
        {
            get
            {
                return itemgroupname;
            }
            set
            {
                itemgroupname = value;
            }
        }

        /// <summary>
        /// Assigning a Final property leaves its per-row twin untouched and the other way round, so
        /// a caller that totals rows must assign both sets itself if both are read later.
        /// </summary>
        public double FinalQuantity
        {
            get
            {
                return finalquantity;
            }
            set
            {
                finalquantity = value;
            }
        }

        public double FinalNetValue
        {
            get
            {
                return finalnetvalue;
            }
            set
            {
                finalnetvalue = value;
            }
        }
        public double FinalBasicValue
        {
            get
            {
                return finalbasicvalue;
            }
            set
            {
                finalbasicvalue = value;
            }
        }

        public double FinalCost
        {
            get
            {
                return finalcost;
            }
            set
            {
                finalcost = value;
            }
        }

        public double FinalRealisation
        {
            get
            {
                return finalrealisation;
            }
            set
            {
                finalrealisation = value;
            }
        }

        public double FinalAverage
        {
            get
            {
                return finalaverage;
            }
            set
            {
                finalaverage = value;
            }
        }

        public double FinalAverageBasic
        {
            get
            {
                return finalaveragebasic;
            }
            set
            {
                finalaveragebasic = value;
            }
        }

        public double FinalMargin
        {
            get
            {
                return finalmargin;
            }
            set
            {
                finalmargin = value;
            }
        }

        public double FinalMarginPercentCost
        {
            get
            {
                return finalmarginpercentcost;
            }
            set
            {
                finalmarginpercentcost = value;
            }
        }

        public double FinalMarginPercentSale
        {
            get
            {
                return finalmarginpercentsale;
            }
            set
            {
                finalmarginpercentsale = value;
            }
        }


        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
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


        public string UomCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }

        public double Quantity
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

        public double Value
        {
            get
            {
                return mvalue;
            }
            set
            {
                mvalue = value;
            }
        }

        public double BasicValue
        {
            get
            {
                return itembasicvalue;
            }
            set
            {
                itembasicvalue = value;
            }
        }


        public double Cost
        {
            get
            {
                return cost;
            }
            set
            {
                cost = value;
            }
        }

        public double Realisation
        {
            get
            {
                return realisation;
            }
            set
            {
                realisation = value;
            }
        }

        public double AverageBasic
        {
            get
            {
                return averagebasic;
            }
            set
            {
                averagebasic = value;
            }
        }

        public double Average
        {
            get
            {
                return average;
            }
            set
            {
                average = value;
            }
        }

        public double Margin
        {
            get
            {
                return margin;
            }
            set
            {
                margin = value;
            }
        }

        public double MarginPercentCost
        {
            get
            {
                return marginpercentoncost;
            }
            set
            {
                marginpercentoncost = value;
            }
        }

        public double MarginPercentSale
        {
            get
            {
                return marginpercentonsale;
            }
            set
            {
                marginpercentonsale = value;
            }
        }

    }


    /// <summary>
    /// Derives from ReportPaginationDTO, so an instance also carries whatever that base declares;
    /// the fields below belong to this class and start at 0, null or DateTime.MinValue.
    /// </summary>
    public class MarginSummaryReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Type, Id, Code and Name are set independently, and Type is free text with no allowed
        /// values checked.
        /// </summary>
        private string type;
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// The core measures are doubles like those of MarginDetailReportDTO, with AvgRate and
        /// AvgCost in place of Average and AverageBasic; neither average is worked out here from
        /// quantity, value or cost.
        /// </summary>
        private double quantity;
        private double mvalue;
        private double cost;
        private double realisation;
        private double margin;
        private double marginpercentoncost;
        private double marginpercentonsale;

        /// <summary>
        /// Backs BasicValue, a value separate from itembasicvalue behind ItemBasicValue; setting
        /// one leaves the other unchanged.
        /// </summary>
        private double basicvalue;
        private string uomcode;
        private double avgrate;
        private double avgcost;
        #region for Indent

        /// <summary>
        /// Seven doubles for the indent group; ItemNetValue is backed by itemnatevalue, and nothing
        /// here adds ItemPlus or subtracts ItemMinus from ItemBasicValue, so ItemNetValue holds
        /// only what was assigned.
        /// </summary>
        private double itembasicvalue;
        private double itemminus;
        private double itemplus;
        private double itemotherminus;
        private double itemotherplus;
        private double itemnatevalue;
        private double itemnetweight;

        #endregion
        #region for MultiCurrency
        /// <summary>
        /// Currency id, code, name and ValueFc are stored beside Value with no rate between them,
        /// so changing Value leaves ValueFc as it was and the other way round.
        /// </summary>
        private int currencyid;
        private string currencycode;
        private string currencyname;
        private double valuefc;
        #endregion

        /// <summary>
        /// The date range has no ordering check; unset, both ends read DateTime.MinValue.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;

        /// <summary>
        /// An operating unit id plus three strings; the short name is its own field and is not cut
        /// from OUName.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;
        private string oushortname;

        /// <summary>
        /// A long, so counts above 2147483647 fit; assigning it to an int needs an explicit cast.
        /// </summary>
        private long numberoforder;

        public long NumberOfOrder
        {
            get
            {
                return numberoforder;
            }
            set
            {
                numberoforder = value;
            }
        }

        public DateTime FromDate
        {
            get
            {
                return fromdate;
            }
            set
            {
                fromdate = value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                return todate;
            }
            set
            {
                todate = value;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }


        public double Quantity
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

        public double Value
        {
            get
            {
                return mvalue;
            }
            set
            {
                mvalue = value;
            }
        }

        public double Cost
        {
            get
            {
                return cost;
            }
            set
            {
                cost = value;
            }
        }

        public double Realisation
        {
            get
            {
                return realisation;
            }
            set
            {
                realisation = value;
            }
        }

        public double Margin
        {
            get
            {
                return margin;
            }
            set
            {
                margin = value;
            }
        }

        public double MarginPercentCost
        {
            get
            {
                return marginpercentoncost;
            }
            set
            {
                marginpercentoncost = value;
            }
        }

        public double MarginPercentSale
        {
            get
            {
                return marginpercentonsale;
            }
            set
            {
                marginpercentonsale = value;
            }
        }


        public double AvgRate
        {
            get
            {
                return avgrate;
            }
            set
            {
                avgrate = value;
            }
        }

        public double AvgCost
        {
            get
            {
                return avgcost;
            }
            set
            {
                avgcost = value;
            }
        }

        #region forIndents
        public double ItemBasicValue
        {
            get
            {
                return itembasicvalue;
            }
            set
            {
                itembasicvalue = value;
            }
        }

        public double ItemMinus
        {
            get
            {
                return itemminus;
            }
            set
            {
                itemminus = value;
            }
        }

        public double ItemPlus
        {
            get
            {
                return itemplus;
            }
            set
            {
                itemplus = value;
            }
        }

        public double ItemOtherMinus
        {
            get
            {
                return itemotherminus;
            }
            set
            {
                itemotherminus = value;
            }
        }

        public double ItemOtherPlus
        {
            get
            {
                return itemotherplus;
            }
            set
            {
                itemotherplus = value;
            }
        }

        public double ItemNetValue
        {
            get
            {
                return itemnatevalue;
            }
            set
            {
                itemnatevalue = value;
            }
        }

        public double ItemNetWeight
        {
            get
            {
                return itemnetweight;
            }
            set
            {
                itemnetweight = value;
            }
        }

        #endregion

        #region for multiCurrency
        public int CurrencyId
        {
            get
            {
                return currencyid;
            }
            set
            {
                currencyid = value;
            }
        }

        public string CurrencyCode
        {
            get
            {
                return currencycode;
            }
            set
            {
                currencycode = value;
            }
        }

        public string CurrencyName
        {
            get
            {
                return currencyname;
            }
            set
            {
                currencyname = value;
            }
        }

        public double ValueFc
        {
            get
            {
                return valuefc;
            }
            set
            {
                valuefc = value;
            }
        }
        #endregion
        /// <summary>
        /// The only virtual member of this class: a derived class can override just this accessor
        /// pair, and any call through a MarginSummaryReportDTO reference then reaches the override.
        /// </summary>
        public virtual double BasicValue
        {
            get
            {
                return basicvalue;
            }
            set
            {
                basicvalue = value;
            }
        }
        public string UomCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }

        public int OUId
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }

        public string OUCode
        {
            get
            {
                return oucode;
            }
            set
            {
                oucode = value;
            }
        }

        public string OUName
        {
            get
            {
                return ouname;
            }
            set
            {
                ouname = value;
            }
        }

        public string OUShortName
        {
            get
            {
                return oushortname;
            }
            set
            {
                oushortname = value;
            }
        }

        /// <summary>
        /// Declared after the properties above, which C# allows anywhere in a class; like the rest
        /// of the class's fields these start at 0.
        /// </summary>
        private double finalquantity;
        private double finalnetvalue;
        private double finalbasicvalue;
        private double finalcost;
        private double finalrealisation;
        private double finalmargin;
        private double finalmarginpercentcost;
        private double finalmarginpercentsale;
        private double finalaverage;
        private double finalaveragebasic;

        /// <summary>
        /// Tonnage is decimal while every other measure in this class is double, so adding it to
        /// Quantity or FinalQuantity needs an explicit conversion.
        /// </summary>
        private decimal tonnage;

        /// <summary>
        /// The Final values are separate from Quantity, Value, Cost and the rest; assigning a
        /// per-row measure does not update its Final twin.
        /// </summary>
        public double FinalQuantity
        {
            get
            {
                return finalquantity;
            }
            set
            {
                finalquantity = value;
            }
        }

        public double FinalNetValue
        {
            get
            {
                return finalnetvalue;
            }
            set
            {
                finalnetvalue = value;
            }
        }

        public double FinalBasicValue
        {
            get
            {
                return finalbasicvalue;
            }
            set
            {
                finalbasicvalue = value;
            }
        }

        public double FinalCost
        {
            get
            {
                return finalcost;
            }
            set
            {
                finalcost = value;
            }
        }

        public double FinalRealisation
        {
            get
            {
                return finalrealisation;
            }
            set
            {
                finalrealisation = value;
            }
        }

        public double FinalAverage
        {
            get
            {
                return finalaverage;
            }
            set
            {
                finalaverage = value;
            }
        }

        public double FinalAverageBasic
        {
            get
            {
                return finalaveragebasic;
            }
            set
            {
                finalaveragebasic = value;
            }
        }

        public double FinalMargin
        {
            get
            {
                return finalmargin;
            }
            set
            {
                finalmargin = value;
            }
        }

        public double FinalMarginPercentCost
        {
            get
            {
                return finalmarginpercentcost;
            }
            set
            {
                finalmarginpercentcost = value;
            }
        }

        public double FinalMarginPercentSale
        {
            get
            {
                return finalmarginpercentsale;
            }
            set
            {
                finalmarginpercentsale = value;
            }
        }
        #region for sale
        public decimal Tonnage
        {
            get
            {
                return tonnage;
            }
            set
            {
                tonnage = value;
            }
        }
        #endregion

    }
}
