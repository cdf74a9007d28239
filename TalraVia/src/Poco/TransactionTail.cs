/*
 * Holds one line of a TransactionHead. The head is referenced only by its integer HeadId, with no
 * object reference back to TransactionHead. Quantity is a long, so fractional quantities cannot be
 * stored.
 */
namespace TalraVia.Poco
{
    public class TransactionTail 
    {
        #region "Class Variables"

        private int id;
        private int headid;
        private short slno;
        private string itemname;
        private long quantity;
        private string remarks;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual int HeadId { get { return headid; } set { this.headid = value; } }
        public virtual short Slno { get { return slno; } set { this.slno = value; } }
        public virtual string ItemName { get { return itemname; } set { this.itemname = value; } }
        public virtual long Quantity { get { return quantity; } set { this.quantity = value; } }
        public virtual string Remarks { get { return remarks; } set { this.remarks = value; } }

        #endregion  

    }
}
