/*
 * Carries one row of an Rg1 register report for an item on a date. It holds opening, MFR, good and
 * closing quantities split into pack and loose counts, quantity and value pairs for the home,
 * rebate, export bond, other bond and other categories, the duty values, and the tariff and
 * invoice the row relates to. It derives from ReportPaginationDTO, so every row also carries
 * whatever that base type declares. All properties are bare get/set pairs: nothing here adds up
 * totals or multiplies quantities by Rate, so each figure is stored exactly as supplied.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.DutyTariff
{
    public class Rg1RegisterReportDTO : ReportPaginationDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private string uomcode;
        /// <summary>
        /// Unset DateTime fields such as date and invoicedate read as DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// Pack figures are decimal while loose figures are int, so loose counts hold whole units
        /// only. Assigning a decimal to a loose count needs an explicit cast, which drops the
        /// fraction.
        /// </summary>
        private decimal openingpack;
        private int openingloose;
        private decimal mfrquantity;
        private decimal goodquantity;
        private int mfrloosequantity;
        private decimal homequantity;
        private decimal homevalue;
        private decimal rebatequantity;
        private decimal rebatevalue;
        private decimal exportbondquantity;
        private decimal otherbondquantity;
        private decimal otherquantity;
        /// <summary>
        /// Rate is stored beside the quantities and values with no link between them. A
        /// HomeQuantity of 10 with a Rate of 5 leaves HomeValue at 0 until a caller sets it to 50.
        /// </summary>
        private decimal rate;
        private decimal bedvalue;
        private decimal cessvalue;
        private decimal hecessvalue;
        private int closingloose;
        /// <summary>
        /// An int count held apart from closingpack and closingloose; no code here keeps it in step
        /// with them.
        /// </summary>
        private int closingbonded;
        private decimal closingpack;
        /// <summary>
        /// Not computed from the opening, MFR or closing figures, so TotalPack reads 0 unless a
        /// caller sets it.
        /// </summary>
        private decimal totalpack;
        private int totalloose;
        /// <summary>
        /// Tariff code and name come in as plain strings with no link to a tariff id, which this
        /// row does not carry.
        /// </summary>
        private string tariffcode;
        private string tariffname;
        private string invoicenumber;
        private DateTime invoicedate;
        /// <summary>
        /// The export bond, other bond and other categories each get a value field matching their
        /// quantity field above; none of them is summed anywhere in this class.
        /// </summary>
        private decimal exportbondvalue;
        private decimal otherbondvalue;
        private decimal othervalue;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public decimal TotalPack
        {
            get { return totalpack; }
            set { totalpack = value; }
        }

        public int TotalLoose
        {
            get { return totalloose; }
            set { totalloose = value; }
        }

        public decimal OpeningPack
        {
            get { return openingpack; }
            set { openingpack = value; }
        }

        public int OpeningLoose
        {
            get { return openingloose; }
            set { openingloose = value; }
        }

        public decimal MFRQuantity
        {
            get { return mfrquantity; }
            set { mfrquantity = value; }
        }

        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        public int MFRLooseQuantity
        {
            get { return mfrloosequantity; }
            set { mfrloosequantity = value; }
        }

        public decimal HomeQuantity
        {
            get { return homequantity; }
            set { homequantity = value; }
        }

        public decimal HomeValue
        {
            get { return homevalue; }
            set { homevalue = value; }
        }

        public decimal RebateQuantity
        {
            get { return rebatequantity; }
            set { rebatequantity = value; }
        }

        public decimal RebateValue
        {
            get { return rebatevalue; }
            set { rebatevalue = value; }
        }

        public decimal ExportBondQuantity
        {
            get { return exportbondquantity; }
            set { exportbondquantity = value; }
        }

        public decimal OtherBondQuantity
        {
            get { return otherbondquantity; }
            set { otherbondquantity = value; }
        }

        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public decimal BEDValue
        {
            get { return bedvalue; }
            set { bedvalue = value; }
        }

        public decimal CessValue
        {
            get { return cessvalue; }
            set { cessvalue = value; }
        }

        public decimal HECessValue
        {
            get { return hecessvalue; }
            set { hecessvalue = value; }
        }

        public int ClosingLoose
        {
            get { return closingloose; }
            set { closingloose = value; }
        }

        public int ClosingBonded
        {
            get { return closingbonded; }
            set { closingbonded = value; }
        }

        public decimal ClosingPack
        {
            get { return closingpack; }
            set { closingpack = value; }
        }

        public string TariffCode
        {
            get { return tariffcode; }
            set { tariffcode = value; }
        }

        public string TariffName
        {
            get { return tariffname; }
            set { tariffname = value; }
        }

        public string InvoiceNumber
        {
            get { return invoicenumber; }
            set { invoicenumber = value; }
        }

        public DateTime InvoiceDate
        {
            get { return invoicedate; }
            set { invoicedate = value; }
        }

        public decimal ExportBondValue
        {
            get { return exportbondvalue; }
            set { exportbondvalue = value; }
        }

        public decimal OtherBondValue
        {
            get { return otherbondvalue; }
            set { otherbondvalue = value; }
        }

        public decimal OtherValue
        {
            get { return othervalue; }
            set { othervalue = value; }
        }
    }
}
