/*
 * Holds one gate entry row for a report as a mutable object whose properties only read and write
 * private fields. Besides its own number, dates, reference, status and timings, it flattens linked
 * records into id, code and name fields. These cover the party, vehicle and vehicle type,
 * transporter, driver, village, city, state, item, and item category and subcategory, plus a
 * document and two weighment readings. It derives from ReportPaginationDTO, so each instance also
 * carries whatever that base class declares. Nothing in the class computes one value from another;
 * every field is stored as set.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;

namespace TalraVia.DTO.GateEntry
{
   public class GateEntryRegisterDTO : ReportPaginationDTO
    {
      
        #region Properties
        /// <summary>
        /// No field here has an initializer, so ids start at 0 rather than the -1 used in
        /// ForeCastDataDTO, strings start at null and dates at DateTime.MinValue.
        /// </summary>
        int gateentryid;
        public int GateEntryId
        {
            get { return gateentryid; }
            set { gateentryid = value; }
        }

        string gateentrynumber;
        public string GateEntryNumber
        {
            get { return gateentrynumber; }
            set { gateentrynumber = value; }
        }

        DateTime gateentrydate;
        public DateTime GateEntryDate
        {
            get { return gateentrydate; }
            set { gateentrydate = value; }
        }

        /// <summary>
        /// ReferenceDate and ReferenceNumber are independent of GateEntryDate and GateEntryNumber,
        /// and no check ties them together.
        /// </summary>
        DateTime referencedate;
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        decimal timein;
        /// <summary>
        /// A decimal with no unit or range fixed by this class; TimeIn24Format, TimeIn12Format and
        /// DateIn are separate fields that this setter does not update.
        /// </summary>
        public decimal TimeIn
        {
            get { return timein; }
            set { timein = value; }
        }

        decimal duration;
        public decimal TimeOut
        {
            get { return timeout; }
            set { timeout = value; }
        }

        decimal timeout;
        public decimal Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        int entrystatus;
        /// <summary>
        /// An int code paired with EntryStatusName. Setting one leaves the other unchanged, so both
        /// must be filled for a report row to read consistently.
        /// </summary>
        public int EntryStatus
        {
            get { return entrystatus; }
            set { entrystatus = value; }
        }

        string entrystatusname;
        public string EntryStatusName
        {
            get { return entrystatusname; }
            set { entrystatusname = value; }
        }

        int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        int vehicleid;
        public int VehicleId
        {
            get { return vehicleid; }
            set { vehicleid = value; }
        }

        string vehiclenumber;
        public string VehicleNumber
        {
            get { return vehiclenumber; }
            set { vehiclenumber = value; }
        }

        int documentid;
        /// <summary>
        /// DocumentId, DocumentNumber and DocumentDate describe a linked document and are set apart
        /// from the gate entry's own number and date.
        /// </summary>
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        int days;
        /// <summary>
        /// Stored as given; the class does not work it out from any of its dates.
        /// </summary>
        public int Days
        {
            get { return days; }
            set { days = value; }
        }

        string naturename;
        /// <summary>
        /// Only a name is kept for the nature, with no id or code beside it.
        /// </summary>
        public string NatureName
        {
            get { return naturename; }
            set { naturename = value; }
        }

        DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }  
                
        string timein24format;
        /// <summary>
        /// Plain strings with no format check, so any text is kept, including text that does not
        /// match the 24- or 12-hour pattern the names suggest.
        /// </summary>
        public string TimeIn24Format
        {
            get { return timein24format; }
            set { timein24format = value; }
        }

        string timeout24format;
        public string TimeOut24Format
        {
            get { return timeout24format; }
            set { timeout24format = value; }
        }
        string timein12format;
        public string TimeIn12Format
        {
            get { return timein12format; }
            set { timein12format = value; }
        }
        string timeout12format;
        public string TimeOut12Format
        {
            get { return timeout12format; }
            set { timeout12format = value; }
        }

        DateTime datein;
        /// <summary>
        /// DateIn and DateOut have no ordering check, so DateOut may be earlier than DateIn or left
        /// at DateTime.MinValue.
        /// </summary>
        public DateTime DateIn
        {
            get { return datein; }
            set { datein = value; }
        }

        DateTime dateout;
        public DateTime DateOut
        {
            get { return dateout; }
            set { dateout = value; }
        }

        byte materialtype;
        /// <summary>
        /// A byte code, so only 0 to 255 fit, with its label held separately in MaterialTypeName.
        /// </summary>
        public byte MaterialType
        {
            get { return materialtype; }
            set { materialtype = value; }
        }

        string materialtypename;
        public string MaterialTypeName
        {
            get { return materialtypename; }
            set { materialtypename = value; }
        }

        int transporterid;
        public int TransporterId
        {
            get { return transporterid; }
            set { transporterid = value; }
        }

        string transportercode;
        public string TransporterCode
        {
            get { return transportercode; }
            set { transportercode = value; }
        }

        string transportername;
        public string TransporterName
        {
            get { return transportername; }
            set { transportername = value; }
        }

        int driverid;
        public int DriverId
        {
            get { return driverid; }
            set { driverid = value; }
        }

        string drivername;
        public string DriverName
        {
            get { return drivername; }
            set { drivername = value; }
        }

        int vehicletypeid;
        /// <summary>
        /// VehicleTypeId is independent of VehicleId; nothing here checks that the type matches the
        /// vehicle.
        /// </summary>
        public int VehicleTypeId
        {
            get { return vehicletypeid; }
            set { vehicletypeid = value; }
        }

        string vehicletypecode;
        public string VehicleTypeCode
        {
            get { return vehicletypecode; }
            set { vehicletypecode = value; }
        }

        string vehicletypename;
        public string VehicleTypeName
        {
            get { return vehicletypename; }
            set { vehicletypename = value; }
        }

        int villageid;
        /// <summary>
        /// Village, city and state are three separate id/code/name triples; the class does not
        /// enforce that the village lies in the city or the city in the state.
        /// </summary>
        public int VillageId
        {
            get { return villageid; }
            set { villageid = value; }
        }

        string villagecode;
        public string VillageCode
        {
            get { return villagecode; }
            set { villagecode = value; }
        }

        string villagename;
        public string VillageName
        {
            get { return villagename; }
            set { villagename = value; }
        }

        int cityid;
        public int CityId
        {
            get { return cityid; }
            set { cityid = value; }
        }

        string citycode;
        public string CityCode
        {
            get { return citycode; }
            set { citycode = value; }
        }

        string cityname;
        public string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }

        int stateid;
        public int StateId
        {
            get { return stateid; }
            set { stateid = value; }
        }

        string statecode;
        public string StateCode
        {
            get { return statecode; }
            set { statecode = value; }
        }

        string statename;
        public string StateName
        {
            get { return statename; }
            set { statename = value; }
        }

        int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        int itemcategoryid;
        /// <summary>
        /// Item category and subcategory are stored apart from ItemId, so a row can hold a category
        /// that does not belong to its item.
        /// </summary>
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }
        string itemcategorycode;
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }

        string itemcategoryname;
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }

        int itemsubcategoryid;
        public int ItemSubCategoryId
        {
            get { return itemsubcategoryid; }
            set { itemsubcategoryid = value; }
        }

        string itemsubcategorycode;
        public string ItemSubCategoryCode
        {
            get { return itemsubcategorycode; }
            set { itemsubcategorycode = value; }
        }

        string itemsubcategoryname;
        /// <summary>
        /// The property name has a lowercase c in Subcategory, unlike ItemSubCategoryId and
        /// ItemSubCategoryCode, so code that matches on property names must use this exact
        /// spelling.
        /// </summary>
        public string ItemSubcategoryName
        {
            get { return itemsubcategoryname; }
            set { itemsubcategoryname = value; }
        }

        decimal firstweightment;
        /// <summary>
        /// Two decimal readings stored independently; no net weight is kept or computed from them,
        /// so any difference must be worked out by the caller.
        /// </summary>
        public decimal FirstWeightment
        {
            get { return firstweightment; }
            set { firstweightment = value; }
        }

        decimal secondweightment;
        public decimal SecondWeightment
        {
            get { return secondweightment; }
            set { secondweightment = value; }
        }

        #endregion
    }
}
