/*
 * Holds one reason line recorded against an item. It covers the object header type and object type
 * with their ids, codes and names plus two linking ids; a BIZ transaction type with an asset post
 * type byte; item and SKU identity; a document date and serial number; the reason id, code and
 * name; good, rejected, rework and other quantities; remarks; and a lot id and number. Unlike most
 * DTOs beside it, it does not inherit from ReportPaginationDTO. All properties are plain get/set
 * pairs in one region, and only lotid has an initializer.
 */
using System;


namespace TalraVia.DTO.ItemReason
{
    public class ItemReasonDTO
    {
        /// <summary>
        /// LotId starts at -1, while every other int id here starts at 0, so a new instance reads
        /// LotId -1 and ItemId 0. LotNumber stays null until set, and nothing keeps the two lot
        /// fields matched.
        /// </summary>
        private int lotid = -1;
        private int itemreasonid;
        private int objectheadertypeid;
        private string objectheadertypecode;
        private string objectheadertypename;
        /// <summary>
        /// ItemReasonObjectHeaderId and ItemReasonObjectId are held apart from ObjectHeaderTypeId
        /// and ObjectTypeId. Setting one kind does not fill the other.
        /// </summary>
        private int itemreasonobjectheaderid;
        private int objecttypeid;
        private string objecttypecode;
        private string objecttypename;
        private int itemreasonobjectid;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// A byte limits BIZTransactionTypeAssetPostType to 0 through 255. Assigning an int needs
        /// an explicit cast, which in an unchecked context keeps only the low 8 bits, so (byte)300
        /// becomes 44.
        /// </summary>
        private byte biztransactiontypeassetposttype;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skuname;
        private string skucode;
        /// <summary>
        /// The document date reads DateTime.MinValue until assigned.
        /// </summary>
        private DateTime itemreasondocumentdate;
        /// <summary>
        /// ItemReasonSlNo is an Int16, so it runs from -32768 through 32767 and needs an explicit
        /// cast when assigned from an int.
        /// </summary>
        private Int16 itemreasonslno;
        private int reasonid;
        private string reasoncode;
        private string reasonname;
        /// <summary>
        /// The four quantities are doubles rather than decimals, so fractions are held as binary
        /// approximations; 0.1 * 3, for example, gives 0.30000000000000004. The class never totals
        /// them or checks one against another, so their sum is not tied to any other quantity.
        /// </summary>
        private double itemreasongoodquantity;
        private double itemreasonrejectedquantity;
        private double itemreasonreworkquantity;
        private double itemreasonotherquantity;
        private string itemreasonremarks;
        private string lotnumber;
        #region Properties
        public int ItemReasonId
        {
            get { return itemreasonid; }
            set { itemreasonid = value; }
        }
        public int ObjectHeaderTypeId
        {
            get { return objectheadertypeid; }
            set { objectheadertypeid = value; }
        }
        public string ObjectHeaderTypeCode
        {
            get { return objectheadertypecode; }
            set { objectheadertypecode = value; }
        }
        public string ObjectHeaderTypeName
        {
            get { return objectheadertypename; }
            set { objectheadertypename = value; }
        }
        public int ItemReasonObjectHeaderId
        {
            get { return itemreasonobjectheaderid; }
            set { itemreasonobjectheaderid = value; }
        }
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }
        public string ObjectTypeCode
        {
            get { return objecttypecode; }
            set { objecttypecode = value; }
        }
        public string ObjectTypeName
        {
            get { return objecttypename; }
            set { objecttypename = value; }
        }
        public int ItemReasonObjectId
        {
            get { return itemreasonobjectid; }
            set { itemreasonobjectid = value; }
        }
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public byte BIZTransactionTypeAssetPostType
        {
            get { return biztransactiontypeassetposttype; }
            set { biztransactiontypeassetposttype = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public DateTime ItemReasonDocumentDate
        {
            get { return itemreasondocumentdate; }
            set { itemreasondocumentdate = value; }
        }
        public Int16 ItemReasonSlNo
        {
            get { return itemreasonslno; }
            set { itemreasonslno = value; }
        }
        public int ReasonId
        {
            get { return reasonid; }
            set { reasonid = value; }
        }
        public string ReasonCode
        {
            get { return reasoncode; }
            set { reasoncode = value; }
        }
        public string ReasonName
        {
            get { return reasonname; }
            set { reasonname = value; }
        }
        public double ItemReasonGoodQuantity
        {
            get { return itemreasongoodquantity; }
            set { itemreasongoodquantity = value; }
        }
        public double ItemReasonRejectedQuantity
        {
            get { return itemreasonrejectedquantity; }
            set { itemreasonrejectedquantity = value; }
        }
        public double ItemReasonReworkQuantity
        {
            get { return itemreasonreworkquantity; }
            set { itemreasonreworkquantity = value; }
        }
        public double ItemReasonOtherQuantity
        {
            get { return itemreasonotherquantity; }
            set { itemreasonotherquantity = value; }
        }
        public string ItemReasonRemarks
        {
            get { return itemreasonremarks; }
            set { itemreasonremarks = value; }
        }
        /// <summary>
        /// The getter returns -1 on an untouched instance because of the field initializer.
        /// </summary>
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
        #endregion
    }
}
