/*
 * Carries one invoice line and its voucher context, including item, amounts, quantity, batch,
 * voucher number and date, and a four-line address. Every value, numeric or date alike, is held as
 * a string, so any parsing or arithmetic has to happen in the code that reads these properties.
 * The class does no conversion, checking or defaulting.
 */
namespace TalraVia.DTO.SalesForce
{
    /// <summary>
    /// Backing fields start as null, so a line built without, for example, GoodQty reports null
    /// rather than "0".
    /// </summary>
    public class InvoiceItemDTO
    {
        private string branchcode;
        public string BranchCode
        {
            get { return branchcode; }
            set { branchcode = value; }
        }
        private string classcode;
        public string ClassCode
        {
            get { return classcode; }
            set { classcode = value; }
        }
        private string exemptionrefno1;
        public string ExemptionRefNo1
        {
            get { return exemptionrefno1; }
            set { exemptionrefno1 = value; }
        }
        /// <summary>
        /// Dates such as Part1Date, EWFromDate, EWToDate, VDate, FromDate and ToDate are free text,
        /// and no format is fixed by this class.
        /// </summary>
        private string part1date;
        public string Part1Date
        {
            get { return part1date; }
            set { part1date = value; }
        }
        /// <summary>
        /// ItAmtMinus and ItAmtPlus, like ItOthAmtMinus and ItOthAmtPlus, are separate string
        /// properties, and nothing here nets one against the other.
        /// </summary>
        private string itamtminus;
        public string ItAmtMinus
        {
            get { return itamtminus; }
            set { itamtminus = value; }
        }
        private string docthrutype;
        public string DocThruType
        {
            get { return docthrutype; }
            set { docthrutype = value; }
        }
        private string ewfromdate;
        public string EWFromDate
        {
            get { return ewfromdate; }
            set { ewfromdate = value; }
        }
        private string ewtodate;
        public string EWToDate
        {
            get { return ewtodate; }
            set { ewtodate = value; }
        }
        private string imeinumber;
        public string IMEINumber
        {
            get { return imeinumber; }
            set { imeinumber = value; }
        }
        /// <summary>
        /// IsFree is a string rather than a bool, so whichever marker a caller writes, such as "Y"
        /// or "1", is kept as is.
        /// </summary>
        private string isfree;
        public string IsFree
        {
            get { return isfree; }
            set { isfree = value; }
        }
        private string itcode;
        public string ItCode
        {
            get { return itcode; }
            set { itcode = value; }
        }
        private string itothamtminus;
        public string ItOthAmtMinus
        {
            get { return itothamtminus; }
            set { itothamtminus = value; }
        }
        private string itothamtplus;
        public string ItOthAmtPlus
        {
            get { return itothamtplus; }
            set { itothamtplus = value; }
        }
        private string mrp;
        /// <summary>
        /// MRP is text, so a value like "120.50" stays text until a reader converts it.
        /// </summary>
        public string MRP
        {
            get { return mrp; }
            set { mrp = value; }
        }
        private string instname;
        public string InstName
        {
            get { return instname; }
            set { instname = value; }
        }
        private string goodqty;
        /// <summary>
        /// GoodQty is a string, so fractional or malformed quantities are accepted as written.
        /// </summary>
        public string GoodQty
        {
            get { return goodqty; }
            set { goodqty = value; }
        }
        private string roundoff;
        /// <summary>
        /// RoundOff is stored independently and is not derived from the other amounts.
        /// </summary>
        public string RoundOff
        {
            get { return roundoff; }
            set { roundoff = value; }
        }
        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        private string batchno;
        public string BatchNo
        {
            get { return batchno; }
            set { batchno = value; }
        }
        private string sadd1;
        /// <summary>
        /// SAdd1 to SAdd4 and SPinCode form a separate address block alongside BranchCode, and
        /// nothing copies values between them.
        /// </summary>
        public string SAdd1
        {
            get { return sadd1; }
            set { sadd1 = value; }
        }
        private string sadd2;
        public string SAdd2
        {
            get { return sadd2; }
            set { sadd2 = value; }
        }
        private string sadd3;
        public string SAdd3
        {
            get { return sadd3; }
            set { sadd3 = value; }
        }
        private string sadd4;
        public string SAdd4
        {
            get { return sadd4; }
            set { sadd4 = value; }
        }
        private string spincode;
        public string SPinCode
        {
            get { return spincode; }
            set { spincode = value; }
        }
        private string itamtplus;
        public string ItAmtPlus
        {
            get { return itamtplus; }
            set { itamtplus = value; }
        }
        private string transtype;
        public string TransType
        {
            get { return transtype; }
            set { transtype = value; }
        }
        private string vdate;
        public string VDate
        {
            get { return vdate; }
            set { vdate = value; }
        }
        private string vno;
        /// <summary>
        /// The property is spelled Vno while its neighbours use VType and VDate, so code that maps
        /// names by exact case has to use this spelling.
        /// </summary>
        public string Vno
        {
            get { return vno; }
            set { vno = value; }
        }
        private string vtype;
        public string VType
        {
            get { return vtype; }
            set { vtype = value; }
        }
        private string fromdate;
        /// <summary>
        /// FromDate and ToDate sit on each line next to VDate; the class does not check that
        /// FromDate falls on or before ToDate.
        /// </summary>
        public string FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }
        private string todate;
        public string ToDate
        {
            get { return todate; }
            set { todate = value; }
        }
    }
}
