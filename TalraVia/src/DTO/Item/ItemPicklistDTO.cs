/*
 * Describes one pick list entry with identity, stock level limits, purchase unit, default SKU and
 * a quantity. Only the four properties tagged ProtoMember 1 to 4 (id, code, name, short name) take
 * part in protobuf-net serialization, so every other value is lost when an instance passes through
 * it. Id and Code are write-only aliases for ItemPicklistId and ItemPicklistCode.
 */
namespace TalraVia.DTO.Item
{
    /// <summary>
    /// The member numbers are the wire tags; changing or reusing one breaks reading data written
    /// with the old numbers.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ItemPicklistDTO
    {
        int itempicklistid;
        string itempicklistcode;
        string itempicklistname;
        string itempicklistshortname;
        string invoicenumber;
        string manufacturerslno;
        decimal rol;
        decimal minlevel;
        decimal maxlevel;
        int purchaseuomid;
        string purchaseuomname;
        int defaultskuid;
        string defaultskuname;
        double quantity;


        [ProtoBuf.ProtoMember(1)]
        public int ItemPicklistId { get { return itempicklistid; } set { itempicklistid = value; } }

        [ProtoBuf.ProtoMember(2)]
        public string ItemPicklistCode { get { return itempicklistcode; } set { itempicklistcode = value; } }

        [ProtoBuf.ProtoMember(3)]
        public string ItemPicklistName { get { return itempicklistname; } set { itempicklistname = value; } }

        [ProtoBuf.ProtoMember(4)]
        public string ItemPicklistShortName { get { return itempicklistshortname; } set { itempicklistshortname = value; } }

        public string InvoiceNumber { get { return invoicenumber; } set { invoicenumber = value; } }

        public string ManufacturerSlNo { get { return manufacturerslno; } set { manufacturerslno = value; } }

        /// <summary>
        /// ROL, MinLevel and MaxLevel are decimals stored as given; nothing checks that MinLevel
        /// stays below MaxLevel.
        /// </summary>
        public decimal ROL { get { return rol; } set { rol = value; } }

        public decimal MinLevel { get { return minlevel; } set { minlevel = value; } }

        public decimal MaxLevel { get { return maxlevel; } set { maxlevel = value; } }

        public int PurchaseUOMId { get { return purchaseuomid; } set { purchaseuomid = value; } }

        public string PurchaseUOMName { get { return purchaseuomname; } set { purchaseuomname = value; } }

        public int DefaultSKUId { get { return defaultskuid; } set { defaultskuid = value; } }

        public string DefaultSKUName { get { return defaultskuname; } set { defaultskuname = value; } }

        /// <summary>
        /// The nesting plan pick list (ItemDAL.GetNestingPlanItem) names a plan's id and code Id and Code:
        /// they fill ItemPicklistId and ItemPicklistCode. Quantity is its detail's quantity.
        /// </summary>
        public int Id { set { itempicklistid = value; } }

        /// <summary>
        /// Has no getter; Code and ItemPicklistCode both write itempicklistcode, so whichever is
        /// set last wins.
        /// </summary>
        public string Code { set { itempicklistcode = value; } }

        public double Quantity { get { return quantity; } set { quantity = value; } }
    }

}
