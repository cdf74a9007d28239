/*
 * Holds one row of document data for a report: a document's number, date and net value; the party
 * with its address; the transporter, vehicle and driver; and an LR number and date with a policy
 * number. It derives from ReportPaginationDTO, so an instance also carries that base type's
 * members and can be passed wherever the base is expected. All members declared here are plain
 * get/set pass-throughs. Strings start null, dates start at DateTime.MinValue and the value starts
 * at 0.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class LRPendingDTO : ReportPaginationDTO
    {
        /// <summary>
        /// These fields have no access modifier, so they are private; only the properties below are
        /// reachable.
        /// </summary>
        string documentnumber;
        /// <summary>
        /// DocumentDate and LRDate are non-nullable DateTime, so a row without a date can only
        /// carry DateTime.MinValue or another chosen sentinel.
        /// </summary>
        DateTime documentdate;
        /// <summary>
        /// TotalNetValue is decimal, unlike the double figures in GSTDetailsDTO. Copying between
        /// the two needs an explicit conversion, which can round trailing digits.
        /// </summary>
        decimal totalnetvalue;
        string partycode;
        string partyname;
        /// <summary>
        /// The address is split into four free-text lines plus ZIP code and city, and nothing here
        /// joins or validates them.
        /// </summary>
        string addressline1;
        string addressline2;
        string addressline3;
        string addressline4;
        string zipcode;
        string cityname;
        /// <summary>
        /// Transporter, vehicle and driver are plain strings, with no id linking them to other
        /// records.
        /// </summary>
        string transportercode;
        string transportername;
        string vehiclenumber;
        string drivername;
        /// <summary>
        /// The LR number and date are stored separately, and nothing checks that one is present
        /// when the other is.
        /// </summary>
        string lrnumber;
        DateTime lrdate;
        string policynumber;
        /// <summary>
        /// The properties mirror the fields one to one, with no checks.
        /// </summary>
        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }
        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                documentdate = value;
            }
        }
        public decimal TotalNetValue
        {
            get
            {
                return totalnetvalue;
            }
            set
            {
                totalnetvalue = value;
            }
        }
        public string PartyCode
        {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }
        public string PartyName
        {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }
        public string AddressLine1
        {
            get
            {
                return addressline1;
            }
            set
            {
                addressline1 = value;
            }
        }
        public string AddressLine2
        {
            get
            {
                return addressline2;
            }
            set
            {
                addressline2 = value;
            }
        }
        public string AddressLine3
        {
            get
            {
                return addressline3;
            }
            set
            {
                addressline3 = value;
            }
        }
        public string AddressLine4
        {
            get
            {
                return addressline4;
            }
            set
            {
                addressline4 = value;
            }
        }
        public string ZIPCode
        {
            get
            {
                return zipcode;
            }
            set
            {
                zipcode = value;
            }
        }
        public string CityName
        {
            get
            {
                return cityname;
            }
            set
            {
                cityname = value;
            }
        }
        public string TransporterCode
        {
            get
            {
                return transportercode;
            }
            set
            {
                transportercode = value;
            }
        }
        public string TransporterName
        {
            get
            {
                return transportername;
            }
            set
            {
                transportername = value;
            }
        }
        public string VehicleNumber
        {
            get
            {
                return vehiclenumber;
            }
            set
            {
                vehiclenumber = value;
            }
        }
        public string DriverName
        {
            get
            {
                return drivername;
            }
            set
            {
                drivername = value;
            }
        }
        public string LRNumber
        {
            get
            {
                return lrnumber;
            }
            set
            {
                lrnumber = value;
            }
        }
        /// <summary>
        /// This property has the same default as DocumentDate, so DateTime.MinValue on both means
        /// neither was set.
        /// </summary>
        public DateTime LRDate
        {
            get
            {
                return lrdate;
            }
            set
            {
                lrdate = value;
            }
        }
        public string PolicyNumber
        {
            get
            {
                return policynumber;
            }
            set
            {
                policynumber = value;
            }
        }
    }
}
