/*
 * Carries one row of item where-used data as plain get/set properties: a business transaction type
 * (id, code, name), a document number and date, particulars text, and an original and a pending
 * quantity. Each property reads and writes its own backing field directly, with no validation or
 * conversion, so callers can fill and read the object in any order.
 */
namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Object: Table [MM_ItemWhereUsed] (DTO Class Database Access Layer)
    /// </summary>
    public class MMItemWhereUsedDTO
    {
        public MMItemWhereUsedDTO()
        { }

        #region DTO Members
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private string documentnumber;
        /// <summary>
        /// Left unset, this holds default(DateTime), which is DateTime.MinValue, not null or the
        /// current date.
        /// </summary>
        private System.DateTime documentdate;
        private string particulars;
        private decimal originalquantity;
        /// <summary>
        /// Nothing ties this to the original quantity, so a pending value larger than the original
        /// is stored as given.
        /// </summary>
        private decimal pendingquantity;
        #endregion

        #region DTO Properties
        public int BizTransactionTypeid
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        public System.DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }
        public decimal OriginalQuantity
        {
            get { return originalquantity; }
            set { originalquantity = value; }
        }
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }

        #endregion
    }
}
