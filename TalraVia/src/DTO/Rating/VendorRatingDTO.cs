/*
 * Holds vendor rating report rows in two classes. VendorRatingReportDTO is one detailed line: an
 * order document and item with their schedule, receipt, rejection, delay, rate-difference and
 * point values. VendorRatingSummaryReportDTO is one account line with a sub-period, address parts,
 * point totals, averages and grades. Both inherit from ReportPaginationDTO, so each row also
 * carries whatever that base defines. Neither class computes anything: points, percentages, grades
 * and day counts are stored as given, and every field starts at its type default.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;


namespace TalraVia.DTO.Rating
{
    /// <summary>
    /// Detailed rating row. Quantities, rates, percentages and points are decimal, so base-ten
    /// values such as 12.5 are held exactly, without binary rounding.
    /// </summary>
    public class VendorRatingReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The properties are declared before the fields they wrap; C# allows this, and the
        /// declaration order has no effect.
        /// </summary>
        public int DocumentId { get { return documentid; }  set { documentid = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public int AccountId { get { return accountid; } set { accountid = value; } }
        public string AccountCode { get { return accountcode; } set { accountcode = value; } }
        public string AccountName { get { return accountname; } set { accountname = value; } }
        public short SlNo { get { return slno; } set { slno = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public decimal Rate { get { return rate; } set { rate = value; } }
        public decimal ItemNetCost { get { return itemnetcost; } set { itemnetcost = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public string CurrencyCode { get { return currencycode; } set { currencycode = value; } }
        public string CurrencyName { get { return currencyname; } set { currencyname = value; } }
        public decimal OrderQuantity { get { return orderquantity; } set { orderquantity = value; } }
        public decimal Pending { get { return pending; } set { pending = value; } }
        /// <summary>
        /// Row is a long. Nothing in this class assigns it, so any numbering comes from whoever
        /// fills the object.
        /// </summary>
        public long Row { get { return row; } set { row = value; } }
        public DateTime ScheduleDate { get { return scheduledate; } set { scheduledate = value; } }
        public decimal ScheduleQuantity { get { return schedulequantity; } set { schedulequantity = value; } }
        public decimal SchedulePending { get { return schedulepending; } set { schedulepending = value; } }
        public int ReceivedId { get { return receivedid; } set { receivedid = value; } }
        public int ReceivedDetailId { get { return receiveddetailid; } set { receiveddetailid = value; } }
        public DateTime ReceivedDate { get { return receiveddate; } set { receiveddate = value; } }
        public string ReceivedDocumentNumber { get { return receiveddocumentnumber; } set { receiveddocumentnumber = value; } }
        public string ReceivedReferenceNumber { get { return receivedreferencenumber; } set { receivedreferencenumber = value; } }
        public DateTime ReceivedReferenceDate { get { return receivedreferencedate; } set { receivedreferencedate = value; } }
        public decimal TotalReceivedQuantity { get { return totalreceivedquantity; } set { totalreceivedquantity = value; } }
        public decimal ReceivedQuantity { get { return receivedquantity; } set { receivedquantity = value; } }
        /// <summary>
        /// AcceptedQuantity is backed by the field acceptdquantity; despite the differing spelling,
        /// both refer to the same value.
        /// </summary>
        public decimal AcceptedQuantity { get { return acceptdquantity; } set { acceptdquantity = value; } }

        public decimal RejectedQuantity { get { return rejectedquantity; } set { rejectedquantity = value; } }
        /// <summary>
        /// Percentages are not derived from quantities. With ReceivedQuantity 100 and
        /// RejectedQuantity 5, RejectedPercent stays 0 until it is assigned; it does not become 5.
        /// </summary>
        public decimal RejectedPercent { get { return rejectedpercent; } set { rejectedpercent = value; } }
        /// <summary>
        /// DelayedDays and EarlyReceiptDays are separate ints, so a row can carry both. Neither is
        /// calculated from ScheduleDate and ReceivedDate.
        /// </summary>
        public int DelayedDays { get { return delayeddays; } set { delayeddays = value; } }
        public int EarlyReceiptDays { get { return earlyreceiptdays; } set { earlyreceiptdays = value; } }
        public decimal MasterRate { get { return masterrate; } set { masterrate = value; } }
        /// <summary>
        /// RateDiffPercent is stored as given; it is not worked out from Rate and MasterRate here.
        /// </summary>
        public decimal RateDiffPercent { get { return ratediffpercent; } set { ratediffpercent = value; } }

        public decimal DeliveryPoint { get { return deliverypoint; } set { deliverypoint = value; } }
        public decimal RatePoint { get { return ratepoint; } set { ratepoint = value; } }
        public decimal QualityPoint { get { return qualitypoint; } set { qualitypoint = value; } }
        /// <summary>
        /// TotalPoint is not summed from the three parts. With delivery 30, rate 20 and quality 40
        /// it stays 0 until it is set to 90.
        /// </summary>
        public decimal TotalPoint { get { return totalpoint; } set { totalpoint = value; } }

        /// <summary>
        /// Grade and GradePoint are free strings, while TotalPointPercent is numeric. Nothing here
        /// maps a percentage to a grade.
        /// </summary>
        public string Grade { get { return grade; } set { grade = value; } }
        public decimal TotalPointPercent { get { return totalpointpercent; } set { totalpointpercent = value; } }
        public string GradePoint { get { return gradepoint; } set { gradepoint = value; } }

        /// <summary>
        /// No field has an initialiser, so DateTimes start at DateTime.MinValue, numbers at 0 and
        /// strings at null.
        /// </summary>
        int documentid;
        string documentnumber;
        DateTime documentdate;
        int accountid;
        string accountcode;
        string accountname;
        short slno;
        string itemcode;
        string itemname;
        decimal rate;
        decimal itemnetcost;
        int currencyid;
        string currencycode;
        string currencyname;
        decimal orderquantity;
        decimal pending;
        long row;
        DateTime scheduledate;
        decimal schedulequantity;
        decimal schedulepending;

        int receivedid;
        int receiveddetailid;
        DateTime receiveddate;
        string receiveddocumentnumber;
        string receivedreferencenumber;
        DateTime receivedreferencedate;
        decimal totalreceivedquantity;
        decimal receivedquantity;
        decimal acceptdquantity;
        int delayeddays;
        int earlyreceiptdays;
        decimal masterrate;
        decimal ratediffpercent;
        decimal rejectedquantity;
        decimal rejectedpercent;

        decimal deliverypoint;
        decimal ratepoint;
        decimal qualitypoint;
        decimal totalpoint;

        string grade;
        decimal totalpointpercent;
        string gradepoint;


    }

    /// <summary>
    /// Summary row carrying an account, its address and aggregated point values for a rating and
    /// sub-period.
    /// </summary>
    public class VendorRatingSummaryReportDTO : ReportPaginationDTO
    {
        public DateTime PeriodFromDate { get { return periodfromdate; } set { periodfromdate = value; } }
        public DateTime PeriodToDate { get { return periodtodate; } set { periodtodate = value; } }
        public int RatingId { get { return ratingid; } set { ratingid = value; } }
        /// <summary>
        /// SlNo is an int here, while the detailed row uses a short.
        /// </summary>
        public int SlNo { get { return slno; } set { slno = value; } }

        public string SubPeriodName { get { return subperiodname; } set { subperiodname = value; } }
        public DateTime SubPeriodFromDate { get { return subperiodfromdate; } set { subperiodfromdate = value; } }

        

        public int AccountId { get { return accountid; } set { accountid = value; } }
        public string AccountCode { get { return accountcode; } set { accountcode = value; } }
        public string AccountName { get { return accountname; } set { accountname = value; } }
        /// <summary>
        /// AddressId is backed by the field defaultaddressid, so the property and field names
        /// differ.
        /// </summary>
        public int AddressId { get { return defaultaddressid; } set { defaultaddressid = value; } }
        public string Line1 { get { return line1; } set { line1 = value; } }
        public string Line2 { get { return line2; } set { line2 = value; } }
        public string Line3 { get { return line3; } set { line3 = value; } }
        public string Line4 { get { return line4; } set { line4 = value; } }
        public string Line5 { get { return line5; } set { line5 = value; } }
        /// <summary>
        /// Address is a separate string from Line1 to Line5. Nothing joins the lines into it, so
        /// the two can disagree if only one is set.
        /// </summary>
        public string Address { get { return address; } set { address = value; } }

        public decimal DeliveryPoint { get { return deliverypoint; } set { deliverypoint = value; } }
        public decimal RatePoint { get { return ratepoint; } set { ratepoint = value; } }
        public decimal QualityPoint { get { return qualitypoint; } set { qualitypoint = value; } }
        public decimal TotalPoint { get { return totalpoint; } set { totalpoint = value; } }
        public string Grade { get { return grade; } set { grade = value; } }
        /// <summary>
        /// Rating is a decimal kept apart from the string Grade; setting one does not change the
        /// other.
        /// </summary>
        public decimal Rating { get { return rating; } set { rating = value; } }

        /// <summary>
        /// Total, Average and AverageGrade are stored values. Average is not computed from Total,
        /// so a caller that sets only Total still reads Average as 0.
        /// </summary>
        public decimal Total { get { return total; } set { total = value; } }
        public decimal Average { get { return average; } set { average = value; } }
        public string AverageGrade { get { return averagegrade; } set { averagegrade = value; } }
        public decimal TotalPointPercent { get { return totalpointpercent; } set { totalpointpercent = value; } }
        public string GradePoint { get { return gradepoint; } set { gradepoint = value; } }

        /// <summary>
        /// These fields have no initialisers, so a new summary row reads zeros, nulls and
        /// DateTime.MinValue for every value.
        /// </summary>
        int ratingid;
        decimal total;
        int slno;
        string subperiodname;
        DateTime subperiodfromdate;
        DateTime periodfromdate;
        DateTime periodtodate;

        int accountid;
        string accountcode;
        string accountname;
        int defaultaddressid;
        string line1;
        string line2;
        string line3;
        string line4;
        string line5;
        string address;
        decimal deliverypoint;
        decimal ratepoint;
        decimal qualitypoint;
        decimal totalpoint;
        string grade;
        decimal rating;

        decimal average;
        string averagegrade;
        string gradepoint;
        decimal totalpointpercent;


    }
}
