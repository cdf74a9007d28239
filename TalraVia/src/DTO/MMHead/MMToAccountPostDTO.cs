/*
 * Describes one line to be posted to accounts: the account's id, code, name and group, a cost
 * centre, a dimension value set, and five levels of L entries, each with an id, code and name. It
 * ends with the amount and its detail and account types. The properties only store what is
 * assigned. BillAllocationType is the only field that starts at 1 instead of the int default of 0.
 */
namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Amount is a single decimal held beside separate DetailType and AccountType ints. This class
    /// does not interpret the sign of Amount or the values of those type numbers.
    /// </summary>
    public class MMToAccountPostDTO
    {
        private int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        private string accountcode;
        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }

        private string accountname;
        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }

        private int accountgroupid;
        public int AccountGroupId
        {
            get { return accountgroupid; }
            set { accountgroupid = value; }
        }
        /// <summary>
        /// A fresh instance reads BillAllocationType as 1 until a caller sets it, so an object
        /// built without touching this property still carries 1.
        /// </summary>
        private int billallocationtype = 1;
        public int BillAllocationType
        {
            get { return billallocationtype; }
            set { billallocationtype = value; }
        }

        private int costcenterid;
        public int CostCenterId
        {
            get { return costcenterid; }
            set { costcenterid = value; }
        }

        private int bizdimensionvaluesetid;
        public int BizDimensionValueSetId
        {
            get { return bizdimensionvaluesetid; }
            set { bizdimensionvaluesetid = value; }
        }

        /// <summary>
        /// The L1 to L5 groups repeat the same id, code and name shape five times. Each level is
        /// independent, so filling L3 without L1 or L2 is not prevented here.
        /// </summary>
        private int l1id;
        public int L1Id
        {
            get { return l1id; }
            set { l1id = value; }
        }

        private string l1code;
        public string L1Code
        {
            get { return l1code; }
            set { l1code = value; }
        }

        private string l1name;
        public string L1Name
        {
            get { return l1name; }
            set { l1name = value; }
        }

        private int l2id;
        public int L2Id
        {
            get { return l2id; }
            set { l2id = value; }
        }

        private string l2code;
        public string L2Code
        {
            get { return l2code; }
            set { l2code = value; }
        }

        private string l2name;
        public string L2Name
        {
            get { return l2name; }
            set { l2name = value; }
        }

        private int l3id;
        public int L3Id
        {
            get { return l3id; }
            set { l3id = value; }
        }

        private string l3code;
        public string L3Code
        {
            get { return l3code; }
            set { l3code = value; }
        }

        private string l3name;
        public string L3Name
        {
            get { return l3name; }
            set { l3name = value; }
        }

        private int l4id;
        public int L4Id
        {
            get { return l4id; }
            set { l4id = value; }
        }

        private string l4code;
        public string L4Code
        {
            get { return l4code; }
            set { l4code = value; }
        }

        private string l4name;
        public string L4Name
        {
            get { return l4name; }
            set { l4name = value; }
        }

        private int l5id;
        public int L5Id
        {
            get { return l5id; }
            set { l5id = value; }
        }

        private string l5code;
        public string L5Code
        {
            get { return l5code; }
            set { l5code = value; }
        }

        private string l5name;
        public string L5Name
        {
            get { return l5name; }
            set { l5name = value; }
        }



        /// <summary>
        /// DetailType and AccountType are plain ints that default to 0, with no range check on
        /// assignment.
        /// </summary>
        private int detailtype;
        public int DetailType
        {
            get { return detailtype; }
            set { detailtype = value; }
        }

        private decimal amount;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        private int accounttype;
        public int AccountType
        {
            get { return accounttype; }
            set { accounttype = value; }
        }

    }
}
