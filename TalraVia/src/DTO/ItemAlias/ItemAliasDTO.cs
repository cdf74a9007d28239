/*
 * Holds one item alias record: the alias's names, description, drawing and catalogue numbers, its
 * group, a quantity-per figure, and sort, status, version and audit fields. Each is a private
 * field behind a plain get/set property, and nothing is validated or derived. ItemId and
 * AliasItemGroupId start at -1 rather than 0, so a fresh instance can be told apart from one
 * holding id 0. Every other field keeps its C# default.
 */
using System;
namespace TalraVia.DTO.ItemAlias
{
    public class ItemAliasDTO
    {
        #region Variables
        private int itemaliasid;
        private string itemname;
        private string itemcode;
        private string itemaliasaliasitemname;
        private string itemaliasaliasitemdescription;
        private string aliasitemgroupname;
        private string aliasitemgroupcode;
        private string itemaliasaliasdrawingnumber;
        private string itemaliasaliascataloguenumber;
        /// <summary>
        /// ItemAliasQuantityPer is a double, so a value such as 0.1 is held as its nearest binary
        /// fraction and sums can drift slightly, unlike the decimal quantities used in the
        /// inspection records.
        /// </summary>
        private double itemaliasquantityper;
        /// <summary>
        /// Source type and status are bytes limited to 0 to 255, and their meanings are not defined
        /// in this class.
        /// </summary>
        private byte itemaliassourcetype;
        private short itemaliassortorder;
        private byte itemaliasstatus;
        /// <summary>
        /// The version and the created and modified fields are not filled in automatically. Setting
        /// another property neither increments ItemAliasVersion nor stamps ItemAliasModifiedOn.
        /// </summary>
        private short itemaliasversion;
        private int itemaliascreatedbyid;
        private DateTime itemaliascreatedon;
        private int itemaliasmodifiedbyid;
        private DateTime itemaliasmodifiedon;
        #endregion
        #region Public Properties
        public int ItemAliasId
        {
            get { return itemaliasid; }
            set { itemaliasid = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        /// <summary>
        /// ItemId reads -1 until it is set, so a check against 0 would not detect a fresh instance.
        /// </summary>
        private int itemid = -1;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemAliasAliasItemName
        {
            get { return itemaliasaliasitemname; }
            set { itemaliasaliasitemname = value; }
        }
        public string ItemAliasAliasItemDescription
        {
            get { return itemaliasaliasitemdescription; }
            set { itemaliasaliasitemdescription = value; }
        }
        public string AliasItemGroupName
        {
            get { return aliasitemgroupname; }
            set { aliasitemgroupname = value; }
        }
        public string AliasItemGroupCode
        {
            get { return aliasitemgroupcode; }
            set { aliasitemgroupcode = value; }
        }
        /// <summary>
        /// AliasItemGroupId also defaults to -1 and is not tied to AliasItemGroupName or
        /// AliasItemGroupCode.
        /// </summary>
        private int aliasitemgroupid = -1;
        public int AliasItemGroupId
        {
            get { return aliasitemgroupid; }
            set { aliasitemgroupid = value; }
        }
        public string ItemAliasAliasDrawingNumber
        {
            get { return itemaliasaliasdrawingnumber; }
            set { itemaliasaliasdrawingnumber = value; }
        }
        public string ItemAliasAliasCatalogueNumber
        {
            get { return itemaliasaliascataloguenumber; }
            set { itemaliasaliascataloguenumber = value; }
        }
        public double ItemAliasQuantityPer
        {
            get { return itemaliasquantityper; }
            set { itemaliasquantityper = value; }
        }
        public byte ItemAliasSourceType
        {
            get { return itemaliassourcetype; }
            set { itemaliassourcetype = value; }
        }
        public short ItemAliasSortOrder
        {
            get { return itemaliassortorder; }
            set { itemaliassortorder = value; }
        }
        public byte ItemAliasStatus
        {
            get { return itemaliasstatus; }
            set { itemaliasstatus = value; }
        }
        public short ItemAliasVersion
        {
            get { return itemaliasversion; }
            set { itemaliasversion = value; }
        }
        public int ItemAliasCreatedById
        {
            get { return itemaliascreatedbyid; }
            set { itemaliascreatedbyid = value; }
        }
        public DateTime ItemAliasCreatedOn
        {
            get { return itemaliascreatedon; }
            set { itemaliascreatedon = value; }
        }
        public int ItemAliasModifiedById
        {
            get { return itemaliasmodifiedbyid; }
            set { itemaliasmodifiedbyid = value; }
        }
        public DateTime ItemAliasModifiedOn
        {
            get { return itemaliasmodifiedon; }
            set { itemaliasmodifiedon = value; }
        }
        #endregion
    }
}
