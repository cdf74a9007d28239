/*
 * Holds one item-party record and a lighter picklist entry as plain mutable objects. ItemPartyDTO
 * carries ids with their codes and names for the linked item, SKU, party, process and tariff, plus
 * planning numbers, ranks, audit stamps and a list of ItemPartyDetailDTO rows.
 * ItemPartyPicklistDTO carries only an id, code, name and detail id. Each property reads and
 * writes its backing field directly, with no validation, no derived values and no required call
 * order, so a value is returned exactly as it was stored.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.ItemParty
{
    /// <summary>
    /// Each id and its matching code and name are separate fields, so setting ItemId does not fill
    /// ItemCode or ItemName. Code that loads or copies a record must set each group itself to keep
    /// them consistent.
    /// </summary>
    public class ItemPartyDTO
    {
        private int itempartyid;
        private string itempartycode;
        private string itempartyname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private int skuid;
        private string skuname;
        private string skucode;
        private int partyid;
        private string partycode;
        private string partyname;
        private int processid;
        private string processcode;
        private string processname;
        /// <summary>
        /// Lead days, lot size, MOQ and the ranks are double here, while ItemPartyRegisterDTO holds
        /// lead days and lot size as decimal. Copying from this class to that one needs an explicit
        /// cast, which throws OverflowException for NaN, infinity or values outside decimal's
        /// range.
        /// </summary>
        private double itempartyleaddays;
        private double itempartylotsize;
        private double itempartymoq;
        /// <summary>
        /// Status, party status, type and despatch mode are bytes, so each stored value must fit in
        /// 0 to 255. Converting from an int needs an explicit cast, which wraps silently in an
        /// unchecked context.
        /// </summary>
        private byte itempartypartystatus;
        private double itempartyqualityrank;
        private double itempartydeliveryrank;
        private double itempartyraterank;
        private double itempartyoverallrank;
        /// <summary>
        /// These initializers give a new object a share of 100 and a despatch mode of 2 instead of
        /// zero. An object initializer runs after them, so it can override these values.
        /// </summary>
        private double itempartysharepercentage=100;
        private byte itempartytype;
        private byte itempartymodeofdespatch=2;
        private short itempartytransitdays;
        /// <summary>
        /// The detail list starts empty rather than null, so Add works on a new object straight
        /// away.
        /// </summary>
        private List<ItemPartyDetailDTO> itempartydetailarray=new List<ItemPartyDetailDTO>();
        private int itempartycreatedbyid;
        private string itempartycreatedbyname;
        /// <summary>
        /// The created and modified timestamps stay DateTime.MinValue until a caller sets them, and
        /// nothing here ties ModifiedOn to CreatedOn.
        /// </summary>
        private DateTime itempartycreatedon;
        private int itempartymodifiedbyid;
        private string itempartymodifiedbyname;
        private DateTime itempartymodifiedon;
        private short itempartysortorder;
        private byte itempartystatus;
        private short itempartyversion;
        private string tariffcode;
        private string tariffname;
        /// <summary>
        /// TariffId starts at -1, while every other int id starts at 0. Code that tests an
        /// untouched object's ids must not assume they all default to 0.
        /// </summary>
        private int tariffid = -1;

        public int ItemPartyId { get { return itempartyid; } set { itempartyid = value; } }
        public string ItemPartyCode { get { return itempartycode; } set { itempartycode = value; } }
        public string ItemPartyName { get { return itempartyname; } set { itempartyname = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public string ItemShortName { get { return itemshortname; } set { itemshortname = value; } }
        public int SkuId { get { return skuid; } set { skuid = value; } }
        public string SkuName { get { return skuname; } set { skuname = value; } }
        public string SkuCode { get { return skucode; } set { skucode = value; } }
        public int PartyId { get { return partyid; } set { partyid = value; } }
        public string PartyCode { get { return partycode; } set { partycode = value; } }
        public string PartyName { get { return partyname; } set { partyname = value; } }
        public int ProcessId { get { return processid; } set { processid = value; } }
        public string ProcessCode { get { return processcode; } set { processcode = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public double ItemPartyLeadDays { get { return itempartyleaddays; } set { itempartyleaddays = value; } }
        public double ItemPartyLotSize { get { return itempartylotsize; } set { itempartylotsize = value; } }
        public double ItemPartyMOQ { get { return itempartymoq; } set { itempartymoq = value; } }
        public byte ItemPartyPartyStatus { get { return itempartypartystatus; } set { itempartypartystatus = value; } }
        public double ItemPartyQualityRank { get { return itempartyqualityrank; } set { itempartyqualityrank = value; } }
        public double ItemPartyDeliveryRank { get { return itempartydeliveryrank; } set { itempartydeliveryrank = value; } }
        public double ItemPartyRateRank { get { return itempartyraterank; } set { itempartyraterank = value; } }
        public double ItemPartyOverAllRank { get { return itempartyoverallrank; } set { itempartyoverallrank = value; } }
        public double ItemPartySharePercentage { get { return itempartysharepercentage; } set { itempartysharepercentage = value; } }
        public byte ItemPartyType { get { return itempartytype; } set { itempartytype = value; } }
        public byte ItemPartyModeOfDespatch { get { return itempartymodeofdespatch; } set { itempartymodeofdespatch = value; } }
        public short ItemPartyTransitDays { get { return itempartytransitdays; } set { itempartytransitdays = value; } }
        /// <summary>
        /// The getter returns the stored list itself, not a copy, so adding or removing rows
        /// through it changes this object. The setter replaces the reference, so assigning null
        /// makes later reads return null.
        /// </summary>
        public List<ItemPartyDetailDTO> ItemPartyDetailArray { get { return itempartydetailarray; } set { itempartydetailarray = value; } }
        public int ItemPartyCreatedById { get { return itempartycreatedbyid; } set { itempartycreatedbyid = value; } }
        public string ItemPartyCreatedByName { get { return itempartycreatedbyname; } set { itempartycreatedbyname = value; } }
        public DateTime ItemPartyCreatedOn { get { return itempartycreatedon; } set { itempartycreatedon = value; } }
        public int ItemPartyModifiedById { get { return itempartymodifiedbyid; } set { itempartymodifiedbyid = value; } }
        public string ItemPartyModifiedByName { get { return itempartymodifiedbyname; } set { itempartymodifiedbyname = value; } }
        public DateTime ItemPartyModifiedOn { get { return itempartymodifiedon; } set { itempartymodifiedon = value; } }
        public short ItemPartySortOrder { get { return itempartysortorder; } set { itempartysortorder = value; } }
        public byte ItemPartyStatus { get { return itempartystatus; } set { itempartystatus = value; } }
        public short ItemPartyVersion { get { return itempartyversion; } set { itempartyversion = value; } }
        public int TariffId { get { return tariffid; } set { tariffid = value; } }
        public string TariffCode { get { return tariffcode; } set { tariffcode = value; } }
        public string TariffName { get { return tariffname; } set { tariffname = value; } }
    }

    /// <summary>
    /// Its four properties start at 0 or null and keep whatever is assigned. Nothing in this class
    /// fills them from an ItemPartyDTO, so a caller that builds one from a record must copy each
    /// value.
    /// </summary>
    public class ItemPartyPicklistDTO
    {
        private int id;
        private string code;
        private string name;
        private int detailid;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public int DetailId
        {
            get
            {
                return detailid;
            }
            set
            {
                detailid = value;
            }
        }
    }
}
