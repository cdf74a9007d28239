/*
 * Carries quantity, rate, value, weight, tax and total figures as settable double properties; each
 * starts at 0 and is stored as given, with no derived calculations.
 */
namespace TalraVia.DTO.MMHead
{
    public class ExpressionDTO
    {
        /// <summary>
        /// Every field is a double rather than a decimal, so sums pick up binary rounding: 0.1 +
        /// 0.2 gives 0.30000000000000004, and an exact equality test on money values can fail.
        /// </summary>
        private double quantity=0;
        private double rate=0;
        private double bvalue=0;
        private double totalgrossvalue = 0;
        private double totalvalue = 0;
        private double itemnetweight=0;
        private double itemgrossweight=0;
        private double mrprate=0;
        private double netrate=0;
        private double discper=0;
        private double fcv=0;
        private double sgst=0;
        private double cgst=0;
        private double igst=0;
        private double vat=0;
        private double totalquantity = 0;
        private double totalrate = 0;
        public double Quantity { get { return quantity; } set { quantity = value; } }
        public double Rate { get { return rate; } set { rate = value; } }
        /// <summary>
        /// Value is backed by the field bvalue; although the names differ, its getter and setter
        /// read and write only that field.
        /// </summary>
        public double Value { get { return bvalue; } set { bvalue = value; } }
        public double TotalGrossValue { get { return totalgrossvalue; } set { totalgrossvalue = value; } }
        public double TotalValue { get { return totalvalue; } set { totalvalue = value; } }

        public double ItemNetWeight { get { return itemnetweight; } set { itemnetweight = value; } }
        public double ItemGrossWeight { get { return itemgrossweight; } set { itemgrossweight = value; } }

        public double MRPRate { get { return mrprate; } set { mrprate = value; } }
        public double NetRate { get { return netrate; } set { netrate = value; } }
        public double DiscPer { get { return discper; } set { discper = value; } }

        /// <summary>
        /// SGST, CGST, IGST and VAT are independent; no property adds them into TotalValue or any
        /// other total.
        /// </summary>
        public double SGST { get { return sgst; } set { sgst = value; } }
        public double CGST { get { return cgst; } set { cgst = value; } }
        public double IGST { get { return igst; } set { igst = value; } }
        public double VAT { get { return vat; } set { vat = value; } }

        /// <summary>
        /// TotalQuantity and TotalRate are stored, not computed from Quantity and Rate, so they
        /// stay at 0 until they are assigned.
        /// </summary>
        public double TotalQuantity { get { return totalquantity; } set { totalquantity = value; } }
        public double TotalRate { get { return totalrate; } set { totalrate = value; } }

        public double FCV { get { return fcv; } set { fcv = value; } }
    }
}
