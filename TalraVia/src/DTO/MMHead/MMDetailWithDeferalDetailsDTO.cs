/*
 * Holds one flat row of document, party, item, deferral and voucher values, each behind a
 * pass-through property with no validation or computation. No field has an initializer, so strings
 * start at null and numbers at 0. Every date, including the document, reference, start, end and
 * post dates, is stored as a string, so parsing and format are left to whoever reads or writes it.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMDetailWithDeferalDetailsDTO
    {
        string biztransactiontypename;
        /// <summary>
        /// deferalpercentage is stored as a plain decimal and nothing here applies it to amount.
        /// With an amount of 1000 and a percentage of 10, DeferalAmount still reads 0 until it is
        /// set directly.
        /// </summary>
        decimal deferalpercentage;
        string documentnumber;
        string documentdate;
        string referencenumber;
        string referecedate;
        string partyname;
        string partybranchname;
        string itemcode;
        string itemname;
        string skucode;
        string skuname;
        decimal amount;
        decimal deferalamount;
        string deferalcode;
        int noofperiod;
        /// <summary>
        /// The posted and balance amounts are separate fields, and the class never computes the
        /// balance from the deferral and posted amounts. With a deferral of 1200 and 400 posted,
        /// DeferalBalacneAmount reads 0 unless a caller sets it to 800.
        /// </summary>
        decimal deferalpostedamount;
        string account;
        decimal deferalbalacneamount;
        string deferalaccountname;
        string calcmethod;
        /// <summary>
        /// StartDate and EndDate are strings with no ordering check, and NoOfPeriod is not derived
        /// from them.
        /// </summary>
        string startdate;
        string enddate;
        string cufrrencyname;
        string partyreferencenumber;
        string partyreferencedate;
        int documentdetailid;
        int mmdetailslno;
        /// <summary>
        /// linenumber is long while documentdetailid and mmdetailslno are int. A value taken from
        /// it needs an explicit cast to fit either of those.
        /// </summary>
        long linenumber;
        string postdate;
        string description;
        /// <summary>
        /// defamount and defdays sit beside deferalamount and noofperiod as distinct fields, so
        /// setting one pair leaves the other unchanged.
        /// </summary>
        decimal defamount;
        int defdays;
        /// <summary>
        /// VoucherAmount and VoucherNumber are stored as given; nothing ties them to Amount or
        /// DocumentNumber.
        /// </summary>
        decimal voucheramount;
        string vouchernumber;

        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        public decimal DeferalPercentage
        {
            get { return deferalpercentage; }
            set { deferalpercentage = value; }
        }

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public string DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public string RefereceDate
        {
            get { return referecedate; }
            set { referecedate = value; }
        }

        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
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

        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public decimal DeferalAmount
        {
            get { return deferalamount; }
            set { deferalamount = value; }
        }

        public string DeferalCode
        {
            get { return deferalcode; }
            set { deferalcode = value; }
        }

        public int NoOfPeriod
        {
            get { return noofperiod; }
            set { noofperiod = value; }
        }

        public decimal DeferalPostedAmount
        {
            get { return deferalpostedamount; }
            set { deferalpostedamount = value; }
        }

        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        public decimal DeferalBalacneAmount
        {
            get { return deferalbalacneamount; }
            set { deferalbalacneamount = value; }
        }

        public string DeferalAccountName
        {
            get { return deferalaccountname; }
            set { deferalaccountname = value; }
        }

        public string CalcMethod
        {
            get { return calcmethod; }
            set { calcmethod = value; }
        }

        public string StartDate
        {
            get { return startdate; }
            set { startdate = value; }
        }

        public string EndDate
        {
            get { return enddate; }
            set { enddate = value; }
        }

        /// <summary>
        /// Property names such as CufrrencyName, DeferalBalacneAmount and RefereceDate are spelled
        /// exactly as they stand here, so anything that binds by name must use these spellings.
        /// </summary>
        public string CufrrencyName
        {
            get { return cufrrencyname; }
            set { cufrrencyname = value; }
        }

        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        public string PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        public int MMDetailSlno
        {
            get { return mmdetailslno; }
            set { mmdetailslno = value; }
        }

        public long LineNumber
        {
            get { return linenumber; }
            set { linenumber = value; }
        }

        public string PostDate
        {
            get { return postdate; }
            set { postdate = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public decimal DefAmount
        {
            get { return defamount; }
            set { defamount = value; }
        }

        public int DefDays
        {
            get { return defdays; }
            set { defdays = value; }
        }

        public decimal VoucherAmount
        {
            get { return voucheramount; }
            set { voucheramount = value; }
        }

        public string VoucherNumber
        {
            get { return vouchernumber; }
            set { vouchernumber = value; }
        }
    }
}
