/*
 * Holds the stock standing of one Item and SKU in one Store of an organization unit as a plain
 * data object. Besides the main Quantity it keeps separate shadow, rejected, rework, other, WIP,
 * reserved and unlinked WIP figures, each a Double behind a virtual pass-through property. Nothing
 * here adds these figures up or checks one against another.
 */
using Evrenia.AdminDAL.Poco;
using System;

namespace TalraVia.Poco
{
    public class StockPosition
    {
        private Int32 id;
        private OrganizationUnit ou;
        private Store store;
        private Item item;
        private SKU sku;
        private Double quantity;
        private Double shadowquantity;
        private Double rejectedquantity;
        private Double reworkquantity;
        private Double otherquantity;
        private Double wipquantity;
        private Double oldquantity;
        /// <summary>
        /// Type is a Byte with no check, so any value from 0 to 255 is stored.
        /// </summary>
        private Byte type;
        /// <summary>
        /// ReservedQuantity isn't combined with Quantity here; any figure built from the two has to
        /// be worked out by the caller.
        /// </summary>
        private Double reservedquantity;
        private Double unlinkedwipgoodquantity;
        private Double unlinkedwipreworkquantity;

        public virtual Int32 Id { get { return id; } set { id = value; } }
        public virtual OrganizationUnit OU { get { return ou; } set { ou = value; } }
        public virtual Store Store { get { return store; } set { store = value; } }
        public virtual Item Item { get { return item; } set { item = value; } }
        public virtual SKU SKU { get { return sku; } set { sku = value; } }
        public virtual Double Quantity { get { return quantity; } set { quantity = value; } }
        public virtual Double ShadowQuantity { get { return shadowquantity; } set { shadowquantity = value; } }
        public virtual Double RejectedQuantity { get { return rejectedquantity; } set { rejectedquantity = value; } }
        public virtual Double ReworkQuantity { get { return reworkquantity; } set { reworkquantity = value; } }
        public virtual Double OtherQuantity { get { return otherquantity; } set { otherquantity = value; } }
        public virtual Double WIPQuantity { get { return wipquantity; } set { wipquantity = value; } }
        /// <summary>
        /// OldQunatity is the property name callers must use to reach the oldquantity field.
        /// </summary>
        public virtual Double OldQunatity { get { return oldquantity; } set { oldquantity = value; } }
        public virtual Byte Type { get { return type; } set { type = value; } }
        public virtual Double ReservedQuantity { get { return reservedquantity; } set { reservedquantity = value; } }
        public virtual Double UnLinkedWIPGoodQuantity { get { return unlinkedwipgoodquantity; } set { unlinkedwipgoodquantity = value; } }
        public virtual Double UnLinkedWIPReworkQuantity { get { return unlinkedwipreworkquantity; } set { unlinkedwipreworkquantity = value; } }
    }
}
