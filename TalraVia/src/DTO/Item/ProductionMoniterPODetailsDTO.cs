/*
 * Holds one PO detail row: document id, number and date, the party's id, code and name, parent and
 * child item ids with the child's code and name, and a quantity and a pending quantity. These rows
 * sit in ProductionMoniterItemDetailsDTO.ProductionMoniterPODetailArray. Each row carries its own
 * ItemId and ChildItemId, and nothing checks that they match the item detail that owns the list.
 */
namespace TalraVia.DTO.Item
{
    public class ProductionMoniterPODetailsDTO
    {
        private string documentnumber;
        /// <summary>
        /// Unset, DocumentDate is DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime documentdate;
        private int itemid;
        private int partyid;
        private string partycode;
        private string partyname;
        private decimal quantity;
        /// <summary>
        /// PendingQuantity is independent of Quantity; no rule here keeps it at or below Quantity,
        /// so a reader should not assume that.
        /// </summary>
        private decimal pendingquantity;
        private int childitemid;
        private int documentid;
        private string childitemcode;
        private string childitemname;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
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

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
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

        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }

        public int ChildItemId
        {
            get { return childitemid; }
            set { childitemid = value; }
        }

        public string ChildItemCode
        {
            get { return childitemcode; }
            set { childitemcode = value; }
        }

        public string ChildItemName
        {
            get { return childitemname; }
            set { childitemname = value; }
        }

    }
}
