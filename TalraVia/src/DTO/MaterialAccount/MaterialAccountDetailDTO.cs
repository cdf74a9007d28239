/*
 * Describes one detail line of a material account, plus a small picklist line reference, both as
 * property bags with no logic. The detail line keeps the parent account's id, code and name, its
 * serial number, and a transaction type with two further integer type fields. It also holds an id,
 * code and name for each of four accounts (sales, sales return, purchase, purchase return) and for
 * a cost center. The four account ids start at -1, while every other int, including CostCenterId,
 * starts at 0.
 */
namespace TalraVia.DTO.MaterialAccount
{
    public class MaterialAccountDetailDTO
    {
        #region Properties

        private int materialaccountdetailid;
        public int MaterialAccountDetailId
        {
            get { return materialaccountdetailid; }
            set { materialaccountdetailid = value; }
        }

        private int materialaccountid;
        public int MaterialAccountId
        {
            get { return materialaccountid; }
            set { materialaccountid = value; }
        }

        private string materialaccountcode;
        public string MaterialAccountCode
        {
            get { return materialaccountcode; }
            set { materialaccountcode = value; }
        }

        private string materialaccountname;
        public string MaterialAccountName
        {
            get { return materialaccountname; }
            set { materialaccountname = value; }
        }

        /// <summary>
        /// The serial number is a 16-bit short, so it cannot exceed 32767.
        /// </summary>
        private short materialaccountdetailslno;
        public short MaterialAccountDetailSlNo
        {
            get { return materialaccountdetailslno; }
            set { materialaccountdetailslno = value; }
        }

        private int transactiontypeid;
        public int TransactionTypeId
        {
            get { return transactiontypeid; }
            set { transactiontypeid = value; }
        }

        private string transactiontypecode;
        public string TransactionTypeCode
        {
            get { return transactiontypecode; }
            set { transactiontypecode = value; }
        }

        private string transactiontypename;
        public string TransactionTypeName
        {
            get { return transactiontypename; }
            set { transactiontypename = value; }
        }

        /// <summary>
        /// TransactionTypeType and TransactionTypeTranscType are separate ints. Nothing here links
        /// them to each other or to TransactionTypeId; whoever fills the object supplies all three.
        /// </summary>
        private int transactiontypetype;
        public int TransactionTypeType
        {
            get { return transactiontypetype; }
            set { transactiontypetype = value; }
        }

        private int transactiontypetransctype;
        public int TransactionTypeTranscType
        {
            get { return transactiontypetransctype; }
            set { transactiontypetransctype = value; }
        }

        /// <summary>
        /// Initialized to -1, so an instance whose sales account is never set reports -1 rather
        /// than 0, while the code and name beside it stay null. The same -1 initializer is used for
        /// the sales return, purchase and purchase return account ids.
        /// </summary>
        private int salesaccountid = -1;
        public int SalesAccountId
        {
            get { return salesaccountid; }
            set { salesaccountid = value; }
        }

        private string salesaccountcode;
        public string SalesAccountCode
        {
            get { return salesaccountcode; }
            set { salesaccountcode = value; }
        }

        private string salesaccountname;
        public string SalesAccountName
        {
            get { return salesaccountname; }
            set { salesaccountname = value; }
        }

        private int salesreturnaccountid = -1;
        public int SalesReturnAccountId
        {
            get { return salesreturnaccountid; }
            set { salesreturnaccountid = value; }
        }

        private string salesreturnaccountcode;
        public string SalesReturnAccountCode
        {
            get { return salesreturnaccountcode; }
            set { salesreturnaccountcode = value; }
        }

        private string salesreturnaccountname;
        public string SalesReturnAccountName
        {
            get { return salesreturnaccountname; }
            set { salesreturnaccountname = value; }
        }

        private int purchaseaccountid = -1;
        public int PurchaseAccountId
        {
            get { return purchaseaccountid; }
            set { purchaseaccountid = value; }
        }

        private string purchaseaccountcode;
        public string PurchaseAccountCode
        {
            get { return purchaseaccountcode; }
            set { purchaseaccountcode = value; }
        }

        private string purchaseaccountname;
        public string PurchaseAccountName
        {
            get { return purchaseaccountname; }
            set { purchaseaccountname = value; }
        }

        private int purchasereturnaccountid = -1;
        public int PurchaseReturnAccountId
        {
            get { return purchasereturnaccountid; }
            set { purchasereturnaccountid = value; }
        }

        private string purchasereturnaccountcode;
        public string PurchaseReturnAccountCode
        {
            get { return purchasereturnaccountcode; }
            set { purchasereturnaccountcode = value; }
        }

        private string purchasereturnaccountname;
        public string PurchaseReturnAccountName
        {
            get { return purchasereturnaccountname; }
            set { purchasereturnaccountname = value; }
        }

        /// <summary>
        /// Unlike the four account ids, CostCenterId has no initializer and starts at 0.
        /// </summary>
        private int costcenterid;
        public int CostCenterId
        {
            get { return costcenterid; }
            set { costcenterid = value; }
        }

        private string costcentercode;
        public string CostCenterCode
        {
            get { return costcentercode; }
            set { costcentercode = value; }
        }

        private string costcentername;
        public string CostCenterName
        {
            get { return costcentername; }
            set { costcentername = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Nothing runs in the constructor, so the field initializers above supply all starting
        /// values.
        /// </summary>
        public MaterialAccountDetailDTO()
        {
        }

        #endregion
    }
    /// <summary>
    /// Holds only two int ids, a line id and a picklist id, both 0 on a new instance. With no
    /// constructor declared, C# provides a public parameterless one.
    /// </summary>
    public class MaterialAccountDetailPicklistDTO
    {
        private int materialaccountdetailpicklistlineid;
        public int MaterialAccountDetailPicklistLineId
        {
            get { return materialaccountdetailpicklistlineid; }
            set { materialaccountdetailpicklistlineid = value; }
        }

        private int materialaccountdetailpicklistid;
        public int MaterialAccountDetailPicklistId
        {
            get { return materialaccountdetailpicklistid; }
            set { materialaccountdetailpicklistid = value; }
        }
    }
}
