/*
 * Describes one delivery record: a delivery type, the origin and destination country, port and
 * city, a mode of delivery and a number of days. It also holds sort order, status, version and
 * audit fields. Countries and cities each travel as an id, code and name, while ports carry only
 * an id and name. DeliveryReportDTO is a separate, much smaller class that exposes just a day
 * count. No property validates or derives anything.
 */
using System;

namespace TalraVia.DTO.Delivery
{
    public class DeliveryDTO
    {
        int deliveryid;
        /// <summary>
        /// A byte whose meaning this class does not define, so any value from 0 to 255 is accepted.
        /// </summary>
        byte deliverytype;
        int fromcountryid;
        string fromcountrycode;
        string fromcountryname;
        int tocountryid;
        string tocountrycode;
        string tocountryname;
        /// <summary>
        /// Unlike countries and cities, ports have no code field, so only a port's id and name can
        /// be carried.
        /// </summary>
        int fromportid;
        string fromportname;
        int toportid;
        string toportname;
        int fromcityid;
        string fromcitycode;
        string fromcityname;
        int tocityid;
        string tocitycode;
        string tocityname;
        byte deliverymodeofdelivery;
        /// <summary>
        /// This is a byte, so a day count above 255 cannot be held. Narrowing a wider integer needs
        /// an explicit cast, which wraps in an unchecked context, so 300 would become 44.
        /// </summary>
        byte deliverynoofdays;
        Int16 deliverysortorder;
        byte deliverystatus;
        Int16 deliveryversion;
        int deliverycreatedbyid;
        DateTime deliverycreatedon;
        int deliverymodifiedbyid;
        DateTime deliverymodifiedon;


        public int DeliveryId { get { return deliveryid; } set { deliveryid = value; } }
        public byte DeliveryType { get { return deliverytype; } set { deliverytype = value; } }
        public int FromCountryId { get { return fromcountryid; } set { fromcountryid = value; } }
        public string FromCountryCode { get { return fromcountrycode; } set { fromcountrycode = value; } }
        public string FromCountryName { get { return fromcountryname; } set { fromcountryname = value; } }
        public int ToCountryId { get { return tocountryid; } set { tocountryid = value; } }
        public string ToCountryCode { get { return tocountrycode; } set { tocountrycode = value; } }
        public string ToCountryName { get { return tocountryname; } set { tocountryname = value; } }
        public int FromPortId { get { return fromportid; } set { fromportid = value; } }
        public string FromPortName { get { return fromportname; } set { fromportname = value; } }
        public int ToPortId { get { return toportid; } set { toportid = value; } }
        public string ToPortName { get { return toportname; } set { toportname = value; } }
        public int FromCityId { get { return fromcityid; } set { fromcityid = value; } }
        public string FromCityCode { get { return fromcitycode; } set { fromcitycode = value; } }
        public string FromCityName { get { return fromcityname; } set { fromcityname = value; } }
        public int ToCityId { get { return tocityid; } set { tocityid = value; } }
        public string ToCityCode { get { return tocitycode; } set { tocitycode = value; } }
        public string ToCityName { get { return tocityname; } set { tocityname = value; } }
        public byte DeliveryModeOfDelivery { get { return deliverymodeofdelivery; } set { deliverymodeofdelivery = value; } }
        public byte DeliveryNoOfDays { get { return deliverynoofdays; } set { deliverynoofdays = value; } }
        public Int16 DeliverySortOrder { get { return deliverysortorder; } set { deliverysortorder = value; } }
        public byte DeliveryStatus { get { return deliverystatus; } set { deliverystatus = value; } }
        public Int16 DeliveryVersion { get { return deliveryversion; } set { deliveryversion = value; } }
        public int DeliveryCreatedById { get { return deliverycreatedbyid; } set { deliverycreatedbyid = value; } }
        public DateTime DeliveryCreatedOn { get { return deliverycreatedon; } set { deliverycreatedon = value; } }
        public int DeliveryModifiedById { get { return deliverymodifiedbyid; } set { deliverymodifiedbyid = value; } }
        public DateTime DeliveryModifiedOn { get { return deliverymodifiedon; } set { deliverymodifiedon = value; } }


    }


    public class DeliveryReportDTO
    {

        /// <summary>
        /// Uses the same byte range as DeliveryNoOfDays, so a value can be copied between them
        /// without conversion.
        /// </summary>
        byte noofdays;

        public byte NoOfDays { get { return noofdays; } set { noofdays = value; } }

    }







}
