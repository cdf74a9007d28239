
/*
 * Holds an item together with its alias data and its item-level settings: alias catalogue and
 * drawing numbers, alias item group, length, material group, default BOM, default SKU and a set of
 * applicability flags. Properties are plain get/set pairs over private fields. The flags are
 * bytes, except IsSkuTrackingApplicable, which is an int.
 */
namespace TalraVia.DTO.Item
{
    public class ItemWithAliasDetailsDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string aliascataloguenumber;
        private string aliasdrawingnumber;
        /// <summary>
        /// The alias group's backing fields carry a "d" before id, code and name, but their
        /// properties are AliasItemGroupId, AliasItemGroupCode and AliasItemGroupName; any rename
        /// has to follow this mapping rather than the field spelling.
        /// </summary>
        private int aliasitemgroupdid;
        private string aliasitemgroupdcode;
        private string aliasitemgroupdname;
        private decimal length;
        private int materialgroupid;
        private string materialgroupcode;
        private string materialgroupname;
        /// <summary>
        /// DefaultBomId, DefaultSkuId and the other ids read 0 when never set, since no field here
        /// has an initializer.
        /// </summary>
        private int defaultbomid;
        /// <summary>
        /// Each Is...Applicable flag and IsMakeOrBuy is a byte, so it can hold any value from 0 to
        /// 255; nothing here limits it to 0 or 1.
        /// </summary>
        private byte isstyleapplicable;
        private byte iscolorapplicable;
        private byte issizeapplicable;
        private byte isprocessapplicable;
        private byte ismakeapplicable;
        private byte ispricepointapplicable;
        private byte isgradeapplicable;
        private byte isseasonapplicable;
        private byte ismakeorbuy;
        /// <summary>
        /// The default SKU's id, code and name are separate values, kept in step only by whoever
        /// fills this object.
        /// </summary>
        private int defaultskuid;
        private string defaultskucode;
        private string defaultskuname;
        /// <summary>
        /// This flag is an int, unlike the byte flags above, so copying it into one of them needs a
        /// cast.
        /// </summary>
        private int isskutrackingapplicable;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ItemShortName { get => itemshortname; set => itemshortname = value; }

        public string AliasCatalogueNumber { get => aliascataloguenumber; set => aliascataloguenumber = value; }

        public string AliasDrawingNumber { get => aliasdrawingnumber; set => aliasdrawingnumber = value; }
        public int AliasItemGroupId { get => aliasitemgroupdid; set => aliasitemgroupdid = value; }
        public string AliasItemGroupCode { get => aliasitemgroupdcode; set => aliasitemgroupdcode = value; }
        public string AliasItemGroupName { get => aliasitemgroupdname; set => aliasitemgroupdname = value; }
        public int DefaultBomId { get => defaultbomid; set => defaultbomid = value; }
        public byte IsStyleApplicable { get => isstyleapplicable; set => isstyleapplicable = value; }
        public byte IsColorApplicable { get => iscolorapplicable; set => iscolorapplicable = value; }
        public byte IsSizeApplicable { get => issizeapplicable; set => issizeapplicable = value; }
        public byte IsProcessApplicable { get => isprocessapplicable; set => isprocessapplicable = value; }
        public byte IsMakeApplicable { get => ismakeapplicable; set => ismakeapplicable = value; }
        public byte IsPricePointApplicable { get => ispricepointapplicable; set => ispricepointapplicable = value; }
        public byte IsGradeApplicable { get => isgradeapplicable; set => isgradeapplicable = value; }
        public byte IsSeasonApplicable { get => isseasonapplicable; set => isseasonapplicable = value; }
        public byte IsMakeOrBuy { get => ismakeorbuy; set => ismakeorbuy = value; }
        public int DefaultSkuId { get => defaultskuid; set => defaultskuid = value; }
        public string DefaultSkuCode { get => defaultskucode; set => defaultskucode = value; }
        public string DefaultSkuName { get => defaultskuname; set => defaultskuname = value; }
        public int IsSkuTrackingApplicable { get => isskutrackingapplicable; set => isskutrackingapplicable = value; }
        public decimal Length { get => length; set => length = value; }
        public int MaterialGroupId { get => materialgroupid; set => materialgroupid = value; }
        public string MaterialGroupCode { get => materialgroupcode; set => materialgroupcode = value; }
        public string MaterialGroupName { get => materialgroupname; set => materialgroupname = value; }
    }
}
