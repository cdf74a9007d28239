/*
 * Holds one row of a stock ageing report plus report-wide totals, and extends ReportPaginationDTO
 * so it also carries whatever members that base type declares. A row names a grouping (Type, Id,
 * Code, Name), an item and a UOM. It then spreads stock over seven fixed age buckets, each with a
 * good quantity, a decimal value and a separate string report value. Every property is a bare
 * get/set over a private field, and nothing is validated or derived, so the caller must fill in
 * totals, day counts and the string forms.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockAgeingReportDTO : ReportPaginationDTO
    {

        /// <summary>
        /// Type is a free string, and this class enforces no set of allowed values.
        /// </summary>
        private string type;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Id, Code and Name sit beside ItemId, ItemCode and ItemName, so a row can carry a
        /// grouping key separate from the item; both sets read 0 or null when unset.
        /// </summary>
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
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

        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// The seven AgeNGoodQuantity properties are fixed slots, one per bucket, and the class has
        /// no collection. Supporting an eighth bucket means adding a field and property in each of
        /// the quantity, value, report value and total groups.
        /// </summary>
        private decimal age1goodquantity;
        public decimal Age1GoodQuantity
        {
            get { return age1goodquantity; }
            set { age1goodquantity = value; }
        }

        private decimal age2goodquantity;

        public decimal Age2GoodQuantity
        {
            get { return age2goodquantity; }
            set { age2goodquantity = value; }
        }

        private decimal age3goodquantity;

        public decimal Age3GoodQuantity
        {
            get { return age3goodquantity; }
            set { age3goodquantity = value; }
        }

        private decimal age4goodquantity;

        public decimal Age4GoodQuantity
        {
            get { return age4goodquantity; }
            set { age4goodquantity = value; }
        }

        private decimal age5goodquantity;

        public decimal Age5GoodQuantity
        {
            get { return age5goodquantity; }
            set { age5goodquantity = value; }
        }

        private decimal age6goodquantity;

        public decimal Age6GoodQuantity
        {
            get { return age6goodquantity; }
            set { age6goodquantity = value; }
        }

        private decimal age7goodquantity;

        public decimal Age7GoodQuantity
        {
            get { return age7goodquantity; }
            set { age7goodquantity = value; }
        }

        private decimal age1value;
        public decimal Age1Value
        {
            get { return age1value; }
            set { age1value = value; }
        }

        private decimal age2value;

        public decimal Age2Value
        {
            get { return age2value; }
            set { age2value = value; }
        }

        private decimal age3value;

        public decimal Age3Value
        {
            get { return age3value; }
            set { age3value = value; }
        }

        private decimal age4value;

        public decimal Age4Value
        {
            get { return age4value; }
            set { age4value = value; }
        }

        private decimal age5value;

        public decimal Age5Value
        {
            get { return age5value; }
            set { age5value = value; }
        }

        private decimal age6value;

        public decimal Age6Value
        {
            get { return age6value; }
            set { age6value = value; }
        }

        private decimal age7value;

        public decimal Age7Value
        {
            get { return age7value; }
            set { age7value = value; }
        }

        /// <summary>
        /// AgeNReportValue is a string kept apart from the matching decimal AgeNValue. Nothing here
        /// formats one from the other, so the two can disagree if only one is set.
        /// </summary>
        private string age1reportvalue;

        public string Age1ReportValue
        {
            get { return age1reportvalue; }
            set { age1reportvalue = value; }
        }

        private string age2reportvalue;

        public string Age2ReportValue
        {
            get { return age2reportvalue; }
            set { age2reportvalue = value; }
        }

        private string age3reportvalue;

        public string Age3ReportValue
        {
            get { return age3reportvalue; }
            set { age3reportvalue = value; }
        }

        private string age4reportvalue;

        public string Age4ReportValue
        {
            get { return age4reportvalue; }
            set { age4reportvalue = value; }
        }

        private string age5reportvalue;

        public string Age5ReportValue
        {
            get { return age5reportvalue; }
            set { age5reportvalue = value; }
        }

        private string age6reportvalue;

        public string Age6ReportValue
        {
            get { return age6reportvalue; }
            set { age6reportvalue = value; }
        }

        private string age7reportvalue;

        public string Age7ReportValue
        {
            get { return age7reportvalue; }
            set { age7reportvalue = value; }
        }

        /// <summary>
        /// NumberOfAge is an unchecked int and is not tied to the seven bucket slots, so a value
        /// above 7 or below 1 is stored as is; code that reads buckets by this count must keep
        /// itself within Age1 to Age7.
        /// </summary>
        private int numberofage;
        public int NumberOfAge
        {
            get { return numberofage; }
            set { numberofage = value; }
        }

        /// <summary>
        /// FirstInDate and LastOutDate are non-nullable DateTime, so an unset date reads
        /// DateTime.MinValue rather than null; a caller that needs to detect a missing date must
        /// test for that value.
        /// </summary>
        private System.DateTime firstindate;

        public System.DateTime FirstInDate
        {
            get { return firstindate; }
            set { firstindate = value; }
        }

        private System.DateTime lastoutdate;

        public System.DateTime LastOutDate
        {
            get { return lastoutdate; }
            set { lastoutdate = value; }
        }

        /// <summary>
        /// NoOfDays is stored independently and is not computed from FirstInDate or LastOutDate.
        /// </summary>
        private int noofdays;
        public int NoOfDays
        {
            get { return noofdays; }
            set { noofdays = value; }
        }

        /// <summary>
        /// TotalAge1Value to TotalAge7Value live on every row instance rather than on a separate
        /// summary object, so each row can carry the report-wide totals; nothing here sums the
        /// rows' AgeNValue fields into them.
        /// </summary>
        private decimal totalage1value;

        public decimal TotalAge1Value
        {
            get { return totalage1value; }
            set { totalage1value = value; }
        }

        private decimal totalage2value;

        public decimal TotalAge2Value
        {
            get { return totalage2value; }
            set { totalage2value = value; }
        }

        private decimal totalage3value;

        public decimal TotalAge3Value
        {
            get { return totalage3value; }
            set { totalage3value = value; }
        }

        private decimal totalage4value;

        public decimal TotalAge4Value
        {
            get { return totalage4value; }
            set { totalage4value = value; }
        }

        private decimal totalage5value;

        public decimal TotalAge5Value
        {
            get { return totalage5value; }
            set { totalage5value = value; }
        }

        private decimal totalage6value;

        public decimal TotalAge6Value
        {
            get { return totalage6value; }
            set { totalage6value = value; }
        }

        private decimal totalage7value;

        public decimal TotalAge7Value
        {
            get { return totalage7value; }
            set { totalage7value = value; }
        }

        /// <summary>
        /// TotalAgeValue is not computed from the seven TotalAgeNValue properties; with bucket
        /// totals of 10 and 20 and the rest 0, it still reads 0 until a caller assigns 30.
        /// </summary>
        private decimal totalagevalue;
        public decimal TotalAgeValue
        {
            get { return totalagevalue; }
            set { totalagevalue = value; }
        }
    }
}
