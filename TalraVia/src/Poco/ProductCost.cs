/*
 * Cost and price record for an item or SKU in one organization unit over a date and time window.
 * It holds quantity and units, material cost components, base and inclusive rates with currency
 * and UOM conversion figures, process, charge and revenue costs, sell-side figures, MRP,
 * realisation, a CostAnalysis link and in-house versus subcontract process splits. Almost every
 * member is a plain virtual get/set. The exceptions are the decimal SMaterialCost and
 * SProcessCost: their setters also write MaterialCost and ProcessCost as doubles, so those double
 * fields follow the decimals but not the reverse. Totals such as MaterialTotalCost and TotalCost
 * are stored, not derived.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    public class ProductCost
    {
        private int id;
        private OrganizationUnit ou;
        private byte type;
        private Item item;
        private SKU sku;
        private double quantity;
        private UOM uom;
        private DateTime fromdate;
        /// <summary>
        /// FromTime and ToTime are free strings with no format check. Combining them with FromDate
        /// and ToDate is left to callers.
        /// </summary>
        private string fromtime;
        private DateTime todate;
        private string totime;
        private double materialcost;
        private double materialprocesscost;
        private double materialchargescost;
        /// <summary>
        /// Stored as given. Nothing here adds it into MaterialTotalCost.
        /// </summary>
        private double materialvenue;
        /// <summary>
        /// Not computed from MaterialCost, MaterialProcessCost or MaterialChargesCost. For example,
        /// 50, 10 and 5 leave this at 0 unless 65 is assigned.
        /// </summary>
        private double materialtotalcost;
        private double baserate;
        /// <summary>
        /// BaseRate and BaseRateInclusive are stored independently. Neither is derived from the
        /// other or from the charges.
        /// </summary>
        private double baserateinclusive;
        private Currency currency;
        /// <summary>
        /// CurrencyConversion and UOMConversion are plain doubles that nothing in this class
        /// applies. Both default to 0, so any caller multiplying by them must handle the unset
        /// case.
        /// </summary>
        private double currencyconversion;
        private UOM buyuom;
        private double uomconversion;
        private double processcost;
        private double chargescost;
        private double revenue;
        /// <summary>
        /// Stored as given, like the other cost totals, and never recalculated here.
        /// </summary>
        private double totalcost;
        /// <summary>
        /// Plain int ids for the buy and sell charges, not object references. The sell field is
        /// named sellchargedid but is exposed as SellChargeId.
        /// </summary>
        private int buychargeid;
        private int sellchargedid;
        private double sellrate;
        private double sellcharges;
        private double sellrateinclusive;
        private double totalsalerate;
        /// <summary>
        /// MRP and Realisation are independent of SellRate, SellCharges and TotalSaleRate. None is
        /// computed here.
        /// </summary>
        private double mrp;
        private double realisation;
        private CostAnalysis costanalysis;

        /// <summary>
        /// The in-house and subcontract splits are not required to add up to MaterialProcessCost or
        /// ProcessCost.
        /// </summary>
        private double materialinhouseprocesscost;
        private double materialsubcontractprocesscost;

        private double inhouseprocesscost;
        private double subcontractprocesscost;

        /// <summary>
        /// ItemId and SKUId sit beside the Item and SKU references and are not synced. Assigning
        /// Item leaves ItemId at its old value, 0 by default.
        /// </summary>
        private int itemid;

        private int skuid;

        /// <summary>
        /// An int here, whereas Production.IsStockPost is a byte. Any int value is accepted.
        /// </summary>
        private int isstockposting;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        public virtual Byte Type
        {
            get { return type; }
            set { type = value; }
        }

        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        public virtual SKU SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        public virtual double Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public virtual UOM UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        public virtual DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        public virtual string FromTime
        {
            get { return fromtime; }
            set { fromtime = value; }
        }

        public virtual DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        public virtual string ToTime
        {
            get { return totime; }
            set { totime = value; }
        }

        public virtual double MaterialCost
        {
            get { return materialcost; }
            set { materialcost = value; }
        }

        public virtual double MaterialProcessCost
        {
            get { return materialprocesscost; }
            set { materialprocesscost = value; }
        }

        public virtual double MaterialChargesCost
        {
            get { return materialchargescost; }
            set { materialchargescost = value; }
        }

        public virtual double MaterialVenue
        {
            get { return materialvenue; }
            set { materialvenue = value; }
        }

        public virtual double MaterialTotalCost
        {
            get { return materialtotalcost; }
            set { materialtotalcost = value; }
        }

        public virtual double BaseRate
        {
            get { return baserate; }
            set { baserate = value; }
        }

        public virtual double BaseRateInclusive
        {
            get { return baserateinclusive; }
            set { baserateinclusive = value; }
        }

        public virtual Currency Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        public virtual double CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }

        public virtual UOM BuyUOM
        {
            get { return buyuom; }
            set { buyuom = value; }
        }

        public virtual double UOMConversion
        {
            get { return uomconversion; }
            set { uomconversion = value; }
        }

        public virtual double ProcessCost
        {
            get { return processcost; }
            set { processcost = value; }
        }

        public virtual double ChargesCost
        {
            get { return chargescost; }
            set { chargescost = value; }
        }

        public virtual double Revenue
        {
            get { return revenue; }
            set { revenue = value; }
        }

        public virtual double TotalCost
        {
            get { return totalcost; }
            set { totalcost = value; }
        }

        public virtual int BuyChargeId
        {
            get { return buychargeid; }
            set { buychargeid = value; }
        }

        public virtual int SellChargeId
        {
            get { return sellchargedid; }
            set { sellchargedid = value; }
        }

        public virtual double SellRate
        {
            get { return sellrate; }
            set { sellrate = value; }
        }

        public virtual double SellCharges
        {
            get { return sellcharges; }
            set { sellcharges = value; }
        }

        public virtual double SellRateInclusive
        {
            get { return sellrateinclusive; }
            set { sellrateinclusive = value; }
        }

        public virtual double TotalSaleRate
        {
            get { return totalsalerate; }
            set { totalsalerate = value; }
        }

        public virtual double MRP
        {
            get { return mrp; }
            set { mrp = value; }
        }

        public virtual double Realisation
        {
            get { return realisation; }
            set { realisation = value; }
        }

        public virtual CostAnalysis CostAnalysis
        {
            get { return costanalysis; }
            set { costanalysis = value; }
        }


        public virtual double MaterialInhouseProcessCost
        {
            get { return materialinhouseprocesscost; }
            set { materialinhouseprocesscost = value; }
        }

        public virtual double MaterialSubcontractprocessCost
        {
            get { return materialsubcontractprocesscost; }
            set { materialsubcontractprocesscost = value; }
        }

        public virtual double InhouseProcessCost
        {
            get { return inhouseprocesscost; }
            set { inhouseprocesscost = value; }
        }

        public virtual double SubcontractProcessCost
        {
            get { return subcontractprocesscost; }
            set { subcontractprocesscost = value; }
        }

        public virtual int ItemId { get => itemid; set => itemid = value; }
        public virtual int SKUId { get => skuid; set => skuid = value; }

        public virtual int IsStockPosting { get => isstockposting; set => isstockposting = value; }

        /// <summary>
        /// Decimal companions to MaterialCost and ProcessCost. They are written through
        /// SMaterialCost and SProcessCost only.
        /// </summary>
        private decimal smaterialcost;
        private decimal smaterialprocesscost;

        public virtual decimal SMaterialCost { get => smaterialcost; set { smaterialcost = value;  MaterialCost = Convert.ToDouble(value) ; } }
        /// <summary>
        /// Stores the decimal in smaterialprocesscost and writes the double to ProcessCost, leaving
        /// MaterialProcessCost untouched. The getter returns the decimal, not ProcessCost.
        /// </summary>
        public virtual decimal SProcessCost { get => smaterialprocesscost; set { smaterialprocesscost = value; ProcessCost = Convert.ToDouble(value); } }
    }
}
