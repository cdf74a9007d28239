/*
 * Holds one item's pick-list row as a plain value: each public property reads or writes its own
 * private field with no checks or conversion. protobuf-net serializes it because the contract is
 * marked ImplicitFields.AllPublic, so the public properties form the wire contract and the private
 * fields are reached only through them. With implicit fields, protobuf-net numbers members by name
 * order. Adding or renaming a public member can therefore shift the numbers of others and stop
 * older serialized data from reading back correctly.
 */
namespace TalraVia.DTO.Item
{
    /// <summary>
    /// This is a struct, so assignment and passing copy every field; changing a copy leaves the
    /// original untouched.
    /// </summary>
    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public  struct ItemPickListDTONew
    {
        /// <summary>
        /// Each private field here is read and written only by its matching property below, so the
        /// field names never appear on the wire.
        /// </summary>
        int id;
        string code;
        string name;
        string shortname;
        string imageurl;
        int stockuomid;
        string stockuomcode;
        string stockuomname;
        /// <summary>
        /// A default instance leaves every number at 0 and every string at null, so a reader cannot
        /// tell an unset DocumentDetailId or Slno from a real 0.
        /// </summary>
        int documentdetailid;
        short slno;
        decimal quantity;
        string itemdescription;

        string aliascataloguenumber;
        string aliasdrawingnumber;
        int aliasitemgroupdid;
        string aliasitemgroupdcode;
        string aliasitemgroupdname;

        double length;

        int materialgroupid;
        string materialgroupcode;
        string materialgroupname;

        string thumbnail;

        int defaultbomid;

        byte isstyleapplicable;
        byte iscolorapplicable;
        byte issizeapplicable;
        byte isprocessapplicable;
        byte ismakeapplicable;
        byte ispricepointapplicable;
        byte isgradeapplicable;
        byte isseasonapplicable;
        byte ismakeorbuy;

        int defaultskuid;
        /// <summary>
        /// SKU tracking is an int while the other Is* flags are bytes.
        /// </summary>
        int isskutrackingapplicable;
        string defaultskucode;
        string defaultskuname;

        /// <summary>
        /// As a struct its ids default to 0, not -1 as in ItemListForStockDTO.
        /// </summary>
        public int Id { get { return id; } set { id = value; } }
        /// <summary>
        /// Code, Name and the other string properties accept null and empty alike; nothing here
        /// trims or checks them.
        /// </summary>
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string ShortName { get { return shortname; } set { shortname = value; } }
        public string ImageUrl { get { return imageurl; } set { imageurl = value; } }
        public int StockUOMId { get { return stockuomid; } set { stockuomid = value; } }
        public string StockUOMCode { get { return stockuomcode; } set { stockuomcode = value; } }
        public string StockUOMName { get { return stockuomname; } set { stockuomname = value; } }
        public int DocumentDetailId { get { return documentdetailid; } set { documentdetailid = value; } }
        public short Slno { get { return slno; } set { slno = value; } }
        /// <summary>
        /// Quantity is decimal here but double in ItemPicklistDTO, so copying between them needs an
        /// explicit cast each way. Going from double, a value such as double.NaN or 1e30 throws
        /// OverflowException, because decimal cannot hold it.
        /// </summary>
        public decimal Quantity { get { return quantity; } set { quantity = value; } }
        public string ItemDescription { get { return itemdescription; } set { itemdescription = value; } }
        public string AliasCatalogueNumber { get { return aliascataloguenumber; } set { aliascataloguenumber = value; } }
        public string AliasDrawingNumber { get { return aliasdrawingnumber; } set { aliasdrawingnumber = value; } }
        /// <summary>
        /// The field name has an extra 'd' but the property name has none; the property is what
        /// callers use.
        /// </summary>
        public int AliasItemGroupId { get { return aliasitemgroupdid; } set { aliasitemgroupdid = value; } }
        public string AliasItemGroupCode { get { return aliasitemgroupdcode; } set { aliasitemgroupdcode = value; } }
        public string AliasItemGroupName { get { return aliasitemgroupdname; } set { aliasitemgroupdname = value; } }        
        public int DefaultBomId { get { return defaultbomid; } set { defaultbomid = value; } }
        /// <summary>
        /// These flags are bytes, not bools, so any value from 0 to 255 is accepted.
        /// </summary>
        public byte IsStyleApplicable { get { return isstyleapplicable; } set { isstyleapplicable = value; } }
        public byte IsColorApplicable { get { return iscolorapplicable; } set { iscolorapplicable = value; } }
        public byte IsSizeApplicable { get { return issizeapplicable; } set { issizeapplicable = value; } }
        public byte IsProcessApplicable { get { return isprocessapplicable; } set { isprocessapplicable = value; } }
        public byte IsMakeApplicable { get { return ismakeapplicable; } set { ismakeapplicable = value; } }
        public byte IsPricePointApplicable { get { return ispricepointapplicable; } set { ispricepointapplicable = value; } }
        public byte IsGradeApplicable { get { return isgradeapplicable; } set { isgradeapplicable = value; } }
        public byte IsSeasonApplicable { get { return isseasonapplicable; } set { isseasonapplicable = value; } }
        public byte IsMakeOrBuy { get { return ismakeorbuy; } set { ismakeorbuy = value; } }

        /// <summary>
        /// The casing here differs from ItemPicklistDTO's DefaultSKUId and DefaultSKUName, so code
        /// that pairs members by exact, case-sensitive name will not match them.
        /// </summary>
        public int DefaultSkuId { get { return defaultskuid; } set { defaultskuid = value; } }
        public int IsSkuTrackingApplicable { get { return isskutrackingapplicable; } set { isskutrackingapplicable = value; } }
        /// <summary>
        /// ThumbNail and ImageUrl are separate strings; setting one leaves the other as it was.
        /// </summary>
        public string ThumbNail { get { return thumbnail; } set { thumbnail = value; } }

        public string DefaultSkuCode { get { return defaultskucode; } set { defaultskucode = value; } }
        public string DefaultSkuName { get { return defaultskuname; } set { defaultskuname = value; } }

        /// <summary>
        /// Length is double while Quantity is decimal, so any arithmetic combining the two needs an
        /// explicit conversion first.
        /// </summary>
        public double Length { get { return length; } set { length = value; } }

        /// <summary>
        /// The material group id, code and name are set independently, and nothing keeps the three
        /// consistent with one another.
        /// </summary>
        public int MaterialGroupId { get { return materialgroupid; } set { materialgroupid = value; } }
        public string MaterialGroupCode { get { return materialgroupcode; } set { materialgroupcode = value; } }
        public string MaterialGroupName { get { return materialgroupname; } set { materialgroupname = value; } }

    }
}
