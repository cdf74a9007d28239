/*
 * Carries a gate entry as flat values between layers. Every related record is held as an int id,
 * while the GateEntry class holds BIZTransactionType, OrganizationUnit and Period objects for
 * three of them. It also declares village, city and state ids, item category and subcategory,
 * status, version and creator and modifier ids, which GateEntry does not declare itself.
 * Properties only pass values through, so nothing is checked or derived here.
 */
using System;

namespace Evrenia.PayrollDAL.DTO.GateEntry
{
    /// <summary>
    /// An entry at the gate.
    /// </summary>
    public class GateEntryDTO
    {
        int gateentryid;
        string gateentrynumber;
        DateTime gateentrydate;
        DateTime gateentrydatein;
        /// <summary>
        /// Times in and out are shorts kept apart from their dates; nothing here combines them with
        /// the dates or fixes their encoding.
        /// </summary>
        short gateentrytimein;
        DateTime gateentrydateout;
        short gateentrytimeout;
        /// <summary>
        /// Duration is stored as given; it is not computed from the in and out values.
        /// </summary>
        int gateentryduration;
        /// <summary>
        /// Nature and material type hold byte values that EnumGateEntryType (0 to 2) and
        /// EnumGateEntryMaterialType (0 to 3) name in their summaries, but the byte field itself
        /// accepts any value up to 255.
        /// </summary>
        byte gateentrynature;
        byte gateentryentrystatus;
        string gateentryreferencenumber;
        /// <summary>
        /// Any DateTime field left unset reads as DateTime.MinValue, because these value-type
        /// fields have no initializer.
        /// </summary>
        DateTime gateentryreferencedate;
        byte gateentrymaterialtype;
        int transporterid;
        int driverid;
        int vehicletypeid;
        int vehicleid;
        int partyid;
        int villageid;
        int cityid;
        int stateid;
        int itemid;
        int gateentryitemcategoryid;
        int gateentryitemsubcategoryid;
        int biztransactiontypeid;
        string gateentrydescription;
        /// <summary>
        /// The two weighments and the loading and gross weights are independent doubles; no net
        /// weight or difference is worked out here.
        /// </summary>
        double gateentryfirstweightment;
        double gateentrysecondweightment;
        int assignedstoreid;
        double gateentryloadingweight;
        double gateentrygrossweight;
        byte gateentryratefinalize;
        double gateentryvalues;
        /// <summary>
        /// Unloading weight is a short, unlike the other weights, so it holds only whole numbers
        /// from -32768 to 32767; GateEntry uses the same type.
        /// </summary>
        short gateentryunloadingweight;
        /// <summary>
        /// Document ids and numbers are strings, and this class sets no separator or format for
        /// them.
        /// </summary>
        string gateentrydocumentids;
        string gateentrydocumentnumbers;
        /// <summary>
        /// OUId and PeriodId stand where GateEntry holds OU and Period objects, so copying between
        /// the two needs a conversion between id and object.
        /// </summary>
        int ouid;
        int periodid;
        /// <summary>
        /// Status and entry status are two separate bytes, and neither is derived from the other.
        /// </summary>
        byte gateentrystatus;
        short gateentryversion;
        int gateentrycreatedbyid;
        int gateentrymodifiedbyid;

        /// <summary>
        /// Every property reads and writes its field directly, so negative ids, null strings or
        /// out-of-range bytes are kept exactly as set.
        /// </summary>
        public int GateEntryId { get { return gateentryid; } set { gateentryid = value; } }
        public string GateEntryNumber { get { return gateentrynumber; } set { gateentrynumber = value; } }
        public DateTime GateEntryDate { get { return gateentrydate; } set { gateentrydate = value; } }
        public DateTime GateEntryDateIn { get { return gateentrydatein; } set { gateentrydatein = value; } }
        public short GateEntryTimeIn { get { return gateentrytimein; } set { gateentrytimein = value; } }
        public DateTime GateEntryDateOut { get { return gateentrydateout; } set { gateentrydateout = value; } }
        public short GateEntryTimeOut { get { return gateentrytimeout; } set { gateentrytimeout = value; } }
        public int GateEntryDuration { get { return gateentryduration; } set { gateentryduration = value; } }
        public byte GateEntryNature { get { return gateentrynature; } set { gateentrynature = value; } }
        public byte GateEntryEntryStatus { get { return gateentryentrystatus; } set { gateentryentrystatus = value; } }
        public string GateEntryReferenceNumber { get { return gateentryreferencenumber; } set { gateentryreferencenumber = value; } }
        public DateTime GateEntryReferenceDate { get { return gateentryreferencedate; } set { gateentryreferencedate = value; } }
        public byte GateEntryMaterialType { get { return gateentrymaterialtype; } set { gateentrymaterialtype = value; } }
        public int TransporterId { get { return transporterid; } set { transporterid = value; } }
        public int DriverId { get { return driverid; } set { driverid = value; } }
        public int VehicleTypeId { get { return vehicletypeid; } set { vehicletypeid = value; } }
        public int VehicleId { get { return vehicleid; } set { vehicleid = value; } }
        public int PartyId { get { return partyid; } set { partyid = value; } }
        public int VillageId { get { return villageid; } set { villageid = value; } }
        public int CityId { get { return cityid; } set { cityid = value; } }
        public int StateId { get { return stateid; } set { stateid = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public int GateEntryItemCategoryId { get { return gateentryitemcategoryid; } set { gateentryitemcategoryid = value; } }
        public int GateEntryItemSubCategoryId { get { return gateentryitemsubcategoryid; } set { gateentryitemsubcategoryid = value; } }
        public int BIZTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public string GateEntryDescription { get { return gateentrydescription; } set { gateentrydescription = value; } }
        public double GateEntryFirstWeightment { get { return gateentryfirstweightment; } set { gateentryfirstweightment = value; } }
        public double GateEntrySecondWeightment { get { return gateentrysecondweightment; } set { gateentrysecondweightment = value; } }
        public int AssignedStoreId { get { return assignedstoreid; } set { assignedstoreid = value; } }
        public double GateEntryLoadingWeight { get { return gateentryloadingweight; } set { gateentryloadingweight = value; } }
        public double GateEntryGrossWeight { get { return gateentrygrossweight; } set { gateentrygrossweight = value; } }
        public byte GateEntryRateFinalize { get { return gateentryratefinalize; } set { gateentryratefinalize = value; } }
        public double GateEntryValues { get { return gateentryvalues; } set { gateentryvalues = value; } }
        public short GateEntryUnloadingWeight { get { return gateentryunloadingweight; } set { gateentryunloadingweight = value; } }
        public string GateEntryDocumentIds { get { return gateentrydocumentids; } set { gateentrydocumentids = value; } }
        public string GateEntryDocumentNumbers { get { return gateentrydocumentnumbers; } set { gateentrydocumentnumbers = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public int PeriodId { get { return periodid; } set { periodid = value; } }
        public byte GateEntryStatus { get { return gateentrystatus; } set { gateentrystatus = value; } }
        public short GateEntryVersion { get { return gateentryversion; } set { gateentryversion = value; } }
        public int GateEntryCreatedById { get { return gateentrycreatedbyid; } set { gateentrycreatedbyid = value; } }
        public int GateEntryModifiedById { get { return gateentrymodifiedbyid; } set { gateentrymodifiedbyid = value; } }
    }
}
