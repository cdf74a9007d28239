/*
 * Carries one row of an item alias detail report, pairing an item's own catalogue data with the
 * data of one of its aliases. The item side holds category, subcategory, group, brand, model, SKU
 * and size set ids with their codes and names. The alias side has its own name, description,
 * group, drawing and catalogue numbers and a quantity. The class derives from ReportPaginationDTO.
 * Every property is a plain get/set over a private field, so no value is checked or derived here.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Item
{
    public class ItemAliasDetailReportDTO : ReportPaginationDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int categoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        private string itemshortname;
        private string itemdescription;
        private string drawingnumber;
        private string cataloguenumber;
        /// <summary>
        /// CodeCategoryId is a separate int beside CategoryId; nothing here links the two, so each
        /// must be filled on its own.
        /// </summary>
        private int codecategoryid;
        private int subcategoryid;
        private string itemsubcategorycode;
        private string itemsubcategoryname;
        private int itemgroupid;
        private string itemgroupcode;
        private string itemgroupname;
        private int itembrandid;
        private string itembrandcode;
        private string itembrandname;
        private int modelid;
        private string modelcode;
        private string modelname;
        /// <summary>
        /// The fields from here to itemaliasaliascataloguenumber describe the alias. Their
        /// "itemaliasalias" prefix keeps them apart from the item's own itemdescription,
        /// drawingnumber and cataloguenumber above.
        /// </summary>
        private int itemaliasid;
        private string itemaliasaliasitemname;
        private string itemaliasaliasitemdescription;
        /// <summary>
        /// The alias has its own group id, code and name, held apart from itemgroupid, so one row
        /// can carry two different groups: one for the item and one for the alias.
        /// </summary>
        private int aliasitemgroupid;
        private string aliasitemgroupcode;
        private string aliasitemgroupname;
        private string itemaliasaliasdrawingnumber;
        private string itemaliasaliascataloguenumber;
        /// <summary>
        /// This decimal quantity for the alias reads 0 when the row never sets it, and no sign or
        /// range is enforced.
        /// </summary>
        private decimal itemaliasquantityper;
        /// <summary>
        /// Breath is a decimal kept as named; like the other values, it is stored without any range
        /// check.
        /// </summary>
        private decimal breath;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Size set id, code and name are stored separately; nothing here looks up the code or name
        /// from the id, so whoever fills the row must keep the three in step.
        /// </summary>
        private int sizesetid;
        private string sizesetcode;
        private string sizesetname;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int CategoryId { get => categoryid; set => categoryid = value; }
        public string ItemCategoryCode { get => itemcategorycode; set => itemcategorycode = value; }
        public string ItemCategoryName { get => itemcategoryname; set => itemcategoryname = value; }
        public string ItemShortName { get => itemshortname; set => itemshortname = value; }
        public string ItemDescription { get => itemdescription; set => itemdescription = value; }
        public string DrawingNumber { get => drawingnumber; set => drawingnumber = value; }
        public string CatalogueNumber { get => cataloguenumber; set => cataloguenumber = value; }
        public int CodeCategoryId { get => codecategoryid; set => codecategoryid = value; }
        public int SubCategoryId { get => subcategoryid; set => subcategoryid = value; }
        public string ItemSubCategoryCode { get => itemsubcategorycode; set => itemsubcategorycode = value; }
        public string ItemSubCategoryName { get => itemsubcategoryname; set => itemsubcategoryname = value; }
        public int ItemGroupId { get => itemgroupid; set => itemgroupid = value; }
        public string ItemGroupCode { get => itemgroupcode; set => itemgroupcode = value; }
        public string ItemGroupName { get => itemgroupname; set => itemgroupname = value; }
        public int ItemBrandId { get => itembrandid; set => itembrandid = value; }
        public string ItemBrandCode { get => itembrandcode; set => itembrandcode = value; }
        public string ItemBrandName { get => itembrandname; set => itembrandname = value; }
        public int ModelId { get => modelid; set => modelid = value; }
        public string ModelCode { get => modelcode; set => modelcode = value; }
        public string ModelName { get => modelname; set => modelname = value; }
        /// <summary>
        /// ItemAliasId and ItemId are separate keys: the first identifies the alias, the second the
        /// item it is listed under.
        /// </summary>
        public int ItemAliasId { get => itemaliasid; set => itemaliasid = value; }
        public string ItemAliasAliasItemName { get => itemaliasaliasitemname; set => itemaliasaliasitemname = value; }
        public string ItemAliasAliasItemDescription { get => itemaliasaliasitemdescription; set => itemaliasaliasitemdescription = value; }
        public int AliasItemGroupId { get => aliasitemgroupid; set => aliasitemgroupid = value; }
        public string AliasItemGroupCode { get => aliasitemgroupcode; set => aliasitemgroupcode = value; }
        public string AliasItemGroupName { get => aliasitemgroupname; set => aliasitemgroupname = value; }
        public string ItemAliasAliasDrawingNumber { get => itemaliasaliasdrawingnumber; set => itemaliasaliasdrawingnumber = value; }
        public string ItemAliasAliasCatalogueNumber { get => itemaliasaliascataloguenumber; set => itemaliasaliascataloguenumber = value; }
        public decimal ItemAliasQuantityPer { get => itemaliasquantityper; set => itemaliasquantityper = value; }
        public decimal Breath { get => breath; set => breath = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public int SizeSetId { get => sizesetid; set => sizesetid = value; }
        public string SizeSetCode { get => sizesetcode; set => sizesetcode = value; }
        public string SizeSetName { get => sizesetname; set => sizesetname = value; }
    }
}
