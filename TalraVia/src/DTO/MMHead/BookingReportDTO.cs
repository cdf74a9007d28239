/*
 * Carries one booking report row: document and booking ids and dates, consignor and consignee,
 * from and to cities, weights and amounts, invoice and reference numbers, and trip, vehicle,
 * manifest and delivery run details. Each property only reads or writes its own private field, so
 * no value is derived from another and whoever produces the row must fill every figure it needs.
 * Dates are non-nullable DateTime, so an unset date reads as DateTime.MinValue, not as missing.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class BookingReportDTO
    {
        /// <summary>
        /// DocumentId and BookingId are separate values; the class does not tie a booking to its
        /// document.
        /// </summary>
        private int documentid;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// Compare against DateTime.MinValue, not null, to detect a date that was never assigned.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        private int bookingid;
        public int BookingId
        {
            get { return bookingid; }
            set { bookingid = value; }
        }
        private string bookingnumber;
        public string BookingNumber
        {
            get { return bookingnumber; }
            set { bookingnumber = value; }
        }
        private DateTime bookingdate;
        public DateTime BookingDate
        {
            get { return bookingdate; }
            set { bookingdate = value; }
        }
        /// <summary>
        /// Consignor and consignee each come as an id, code and name that are set independently, so
        /// a code can disagree with its id unless whoever fills the row keeps them matched.
        /// </summary>
        private int consignorid;        
        public int ConsignorId
        {
            get { return consignorid; }
            set { consignorid = value; }
        }
        private string consignorcode;

        public string ConsignorCode
        {
            get { return consignorcode; }
            set { consignorcode = value; }
        }
        private string consignorname;

        public string ConsignorName
        {
            get { return consignorname; }
            set { consignorname = value; }
        }
        private int consigneeid;

        public int ConsigneeId
        {
            get { return consigneeid; }
            set { consigneeid = value; }
        }
        private string consigneecode;

        public string ConsigneeCode
        {
            get { return consigneecode; }
            set { consigneecode = value; }
        }
        private string consigneename;

        public string ConsigneeName
        {
            get { return consigneename; }
            set { consigneename = value; }
        }
        /// <summary>
        /// The FromCity and ToCity groups follow the same pattern, and nothing prevents both ids
        /// from being equal.
        /// </summary>
        private int fromcityid;

        public int FromCityId
        {
            get { return fromcityid; }
            set { fromcityid = value; }
        }
        private string fromcitycode;
        public string FromCityCode
        {
            get { return fromcitycode; }
            set { fromcitycode = value; }
        }
        private string fromcityname;

        public string FromCityName
        {
            get { return fromcityname; }
            set { fromcityname = value; }
        }
        private int tocityid;

        public int ToCityId
        {
            get { return tocityid; }
            set { tocityid = value; }
        }
        private string tocitycode;
        public string ToCityCode
        {
            get { return tocitycode; }
            set { tocitycode = value; }
        }
        private string tocityname;
        public string ToCityName
        {
            get { return tocityname; }
            set { tocityname = value; }
        }
        /// <summary>
        /// Pax is a short, limited to 32767; a larger int must be cast explicitly, and an unchecked
        /// cast of 40000 wraps to -25536.
        /// </summary>
        private short pax;
        public short Pax
        {
            get { return pax; }
            set { pax = value; }
        }
        /// <summary>
        /// BillableWeight is stored on its own and is not worked out from ActualWeight or
        /// VolumeWeight, so a row with ActualWeight 12 and VolumeWeight 15 still reads
        /// BillableWeight 0 until it is set.
        /// </summary>
        private decimal billableweight;
        public decimal BillableWeight
        {
            get { return billableweight; }
            set { billableweight = value; }
        }
        private decimal volumeweight;
        public decimal VolumeWeight
        {
            get { return volumeweight; }
            set { volumeweight = value; }
        }
        /// <summary>
        /// Money values use decimal, so amounts such as 0.1 plus 0.2 add to exactly 0.3.
        /// </summary>
        private decimal codamount;

        public decimal CODAmount
        {
            get { return codamount; }
            set { codamount = value; }
        }
        private decimal totalvalue;

        public decimal TotalValue
        {
            get { return totalvalue; }
            set { totalvalue = value; }
        }
        /// <summary>
        /// InvoiceNumber and CInvoiceNumber are distinct fields; setting one leaves the other null.
        /// </summary>
        private string invoicenumber;
        public string InvoiceNumber
        {
            get { return invoicenumber; }
            set { invoicenumber = value; }
        }
        private string grnnumber;
        public string GRNNumber
        {
            get { return grnnumber; }
            set { grnnumber = value; }
        }
        private DateTime deliverydate;
        public DateTime DeliveryDate
        {
            get { return deliverydate; }
            set { deliverydate = value; }
        }
        /// <summary>
        /// Rate is not multiplied into TotalValue or CODAmount anywhere in this class.
        /// </summary>
        private decimal rate;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        private string cinvoicenumber;
        public string CInvoiceNumber
        {
            get { return cinvoicenumber; }
            set { cinvoicenumber = value; }
        }
        private decimal actualweight;
        public decimal ActualWeight
        {
            get { return actualweight; }
            set { actualweight = value; }
        }
        /// <summary>
        /// Trip and vehicle ids default to 0, which reads the same as a stored 0.
        /// </summary>
        private int tripid;
        public int TripId
        {
            get { return tripid; }
            set { tripid = value; }
        }
        private int vehicleid;
        public int VehicleId
        {
            get { return vehicleid; }
            set { vehicleid = value; }
        }
        private string vehiclenumber;
        public string VehicleNumber
        {
            get { return vehiclenumber; }
            set { vehiclenumber = value; }
        }
        private int vehicletypeid;
        public int VehicleTypeId
        {
            get { return vehicletypeid; }
            set { vehicletypeid = value; }
        }
        private int gcmid;
        public int GcmId
        {
            get { return gcmid; }
            set { gcmid = value; }
        }
        private string gcmcode;
        public string GcmCode
        {
            get { return gcmcode; }
            set { gcmcode = value; }
        }
        private string gcmname;
        public string GcmName
        {
            get { return gcmname; }
            set { gcmname = value; }
        }
        private string manifestnumber;
        public string ManifestNumber
        {
            get { return manifestnumber; }
            set { manifestnumber = value; }
        }
        private string deliveryrunnumber;
        public string DeliveryRunNumber
        {
            get { return deliveryrunnumber; }
            set { deliveryrunnumber = value; }
        }
        /// <summary>
        /// DeliveryRunDate, DeliveryDate, BookingDate and DocumentDate are independent, and no
        /// ordering between them is checked.
        /// </summary>
        private DateTime deliveryrundate;
        public DateTime DeliveryRunDate
        {
            get { return deliveryrundate; }
            set { deliveryrundate = value; }
        }
    }
}
