/*
 * Flattens a pattern report row into one object. It holds pattern header values such as code,
 * type, mould, cavity and core box; a detail line's serial number, item, SKU, quantity, weights
 * and IO type; and shot-based life figures such as total and balance shots, period quantities,
 * monthly averages and remaining life in months. It extends ReportPaginationDTO, so it also
 * carries that base class's members. Amounts are Decimal here where PatternDTO uses double. Every
 * property only stores what it is given, so none of the averages or balances is computed in this
 * class.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Pattern
{
    public class PatternListReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Int32, Int16 and Decimal are the same types as int, short and decimal, only spelled out
        /// with their framework names.
        /// </summary>
        private Int32 patternid;
        private string patterncode;
        private string patternname;
        /// <summary>
        /// PatternType and Nature are Int32 here while PatternDTO holds them as byte, so any value
        /// copied from it fits.
        /// </summary>
        private Int32 patterntype;
        private string mouldname;
        private Int32 cavity;
        private string remarks;
        /// <summary>
        /// ItemCode and ItemName form a pair separate from DetailItemCode and DetailItemName, and
        /// setting one pair leaves the other unchanged.
        /// </summary>
        private string itemcode;
        private string itemname;
        private Int32 corebox;
        private Int32 nature;
        private Decimal lifecount;
        /// <summary>
        /// Start and StartDate are two separate DateTime fields. Setting one does not touch the
        /// other, and each reads DateTime.MinValue until set.
        /// </summary>
        private DateTime start;
        private Decimal openingcount;
        private Decimal transactioncount;
        private Int32 slno;
        private string detailitemcode;
        private string detailitemname;
        private string skucode;
        private string skuname;
        /// <summary>
        /// quantity is an Int16 holding whole numbers from -32768 to 32767 only, whereas
        /// PatternDetailDTO keeps its quantity as a double. A fractional or larger detail quantity
        /// needs conversion to fit here.
        /// </summary>
        private Int16 quantity;
        /// <summary>
        /// Weight and TotalWeight are stored separately, and TotalWeight is not computed from
        /// Quantity and Weight.
        /// </summary>
        private Decimal totalweight;
        private Decimal weight;
        private Int32 iotype;

        private string parametersetname;

        /// <summary>
        /// TotalShots and BalanceShots are stored as given, and BalanceShots is not derived from
        /// TotalShots here.
        /// </summary>
        private Decimal totalshots;
        private Decimal balanceshots;
        private string partycode;
        private string partyname;
        private DateTime startdate;
        /// <summary>
        /// qtypershot is an int, unlike the Decimal shot and quantity figures around it, so it
        /// holds no fractional part.
        /// </summary>
        private int qtypershot;
        private Decimal periodquantity;
        private Decimal periodnoofshots;
        private Decimal avgmonthlyquantity;
        private Decimal avgmonthlyshots;
        /// <summary>
        /// BalanceLifeInMonths is assigned, not calculated, so a zero AvgMonthlyShots causes no
        /// division in this class.
        /// </summary>
        private Decimal balancelifeinmonths;
        public Int32 PatternId
        {
            get
            {
                return patternid;
            }
            set { patternid = value; }
        }
        public string PatternCode
        {
            get { return patterncode; }
            set { patterncode = value; }
        }
        public string PatternName
        {
            get { return patternname; }
            set { patternname = value; }
        }
        public Int32 PatternType
        {
            get { return patterntype; }
            set { patterntype = value; }
        }
        public string MouldName
        {
            get { return mouldname; }
            set { mouldname = value; }
        }
        public Int32 Cavity
        {
            get { return cavity; }
            set { cavity = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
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
        public Int32 CoreBox
        {
            get { return corebox; }
            set { corebox = value; }
        }
        public Int32 Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        public string DetailItemCode
        {
            get { return detailitemcode; }
            set { detailitemcode = value; }
        }
        public string DetailItemName
        {
            get { return detailitemname; }
            set { detailitemname = value; }
        }
        public DateTime Start
        {
            get { return start; }
            set { start = value; }
        }
        public Decimal LifeCount
        {
            get { return lifecount; }
            set { lifecount = value; }
        }
        public Decimal OpeningCount
        {
            get { return openingcount; }
            set { openingcount = value; }
        }
        public Decimal TransactionCount
        {
            get { return transactioncount; }
            set { transactioncount = value; }
        }
        public Int32 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public Int16 Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public Decimal Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        public Decimal TotalWeight
        {
            get { return totalweight; }
            set { totalweight = value; }
        }
        public Int32 IOType
        {
            get { return iotype; }
            set { iotype = value; }
        }
        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        public DateTime StartDate
        {
            get { return startdate; }
            set { startdate = value; }
        }
        public Decimal TotalShots
        {
            get { return totalshots; }
            set { totalshots = value; }
        }
        public Decimal BalanceShots
        {
            get { return balanceshots; }
            set { balanceshots = value; }
        }
        public Decimal PeriodQuantity
        {
            get {
                return periodquantity;
            }
            set {
                periodquantity = value;
            }
        }
        public Decimal PeriodNoofShots
        {
            get
            {
                return periodnoofshots;
            }
            set
            {
                periodnoofshots = value;
            }
        }
        public Decimal AvgMonthlyQuantity
        {
            get
            {
                return avgmonthlyquantity;
            }
            set
            {
                avgmonthlyquantity = value;
            }
        }
        public Decimal AvgMonthlyShots
        {
            get
            {
                return avgmonthlyshots;
            }
            set
            {
                avgmonthlyshots = value;
            }
        }
        public Decimal BalanceLifeInMonths
        {
            get
            {
                return balancelifeinmonths;
            }
            set
            {
                balancelifeinmonths = value;
            }
        }
        public int QtyPerShot
        {
            get
            {
                return qtypershot;
            }
            set
            {
                qtypershot = value;
            }
        }
    }
}
