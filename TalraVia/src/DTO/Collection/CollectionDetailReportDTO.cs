/*
 * Holds one flat report row. It joins a collection header with its salesman, trip, vehicle,
 * driver, trip locations, route and collection totals, and with the fields of a single collection
 * detail line: party, branch, account, instrument, currency, bank account and posting references.
 * It can also carry an optional list of BillDetailDTO entries. All properties are plain
 * pass-throughs to private fields with no checks or derived values, so whatever fills the object
 * decides how the parts fit together. Unlike CollectionDTO, amounts are decimal, statuses are int
 * and no field has a non-default initialiser.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Collection
{
    public class CollectionDetailReportDTO
    {
        #region class fields

        /// <summary>
        /// CollectionId belongs to the header, while cdcollectionid is the collection id carried on
        /// the detail line. Both are stored separately and nothing here keeps them equal.
        /// </summary>
        private int collectionid;
        private string collectionnumber;
        private DateTime collectiondate;
        private string collectionreferencenumber;
        private DateTime collectionreferencedate;
        /// <summary>
        /// Only the salesman's id and the employee code and name are kept. The object does not tie
        /// salesmanid to them, so they match only if the filler sets them together.
        /// </summary>
        private int salesmanid;
        private string employeecode;
        private string employeename;

        private int tripid;
        private DateTime tripdate;
        private string tripnumber;
        private DateTime tripreferencedate;
        private string tripreferencenumber;
        /// <summary>
        /// Vehicle type is stored twice, as tripvehicletype and vehicletypeid, with no check that
        /// the two agree.
        /// </summary>
        private int tripvehicletype;
        private int triptransporterid;
        /// <summary>
        /// partycode and partyname sit with the trip fields next to triptransporterid. They are
        /// separate from ptpartycode and ptpartyname, which sit with the detail line's party id.
        /// </summary>
        private string partycode;
        private string partyname;

        private int tripvehicleid;
        private string vehiclenumber;
        private int vehicletypeid;
        private int vehicledriverid;
        private string drivername;
        private string driverlicencenumber;

        /// <summary>
        /// Start and end locations and from and to local locations form four separate id, code and
        /// name triples, each filled independently.
        /// </summary>
        private int tripstartlocationid;
        private string startlocationcode;
        private string startlocationname;

        private int tripendlocationid;
        private string endlocationcode;
        private string endlocationname;

        /// <summary>
        /// The via locations are held as one string, not a list. No parsing or splitting happens
        /// here, so its layout is whatever the filler writes.
        /// </summary>
        private string tripvialocationlocationids;
        /// <summary>
        /// Start meter, end meter and run distance are three independent ints, and run distance is
        /// not computed from the meters here. With a start of 1200 and an end of 1350, the run
        /// distance still reads back whatever was set, not necessarily 150.
        /// </summary>
        private int tripstartmeter;
        private int tripendmeter;
        private int triprundistance;
        /// <summary>
        /// From and to times are ints, not DateTime or TimeSpan; this class does not define their
        /// encoding.
        /// </summary>
        private int tripfromtime;
        private int triptotime;

        /// <summary>
        /// The trip money values are decimal and are not related by code: the balance is stored as
        /// given, not derived from the rent, advance, fuel token or other amounts.
        /// </summary>
        private decimal triprentamount;
        private decimal tripadvanceamount;
        private string tripfueltokenno;
        private decimal tripfueltokenamount;
        private decimal tripbalanceamount;
        private decimal tripotheramount;

        private int tripfromlocationonid;
        private string fromlocallocationcode;
        private string fromlocallocationname;

        private int triptolocationid;
        private string tolocallocationcode;
        private string tolocallocationname;


        /// <summary>
        /// collectionrouteid is the route id for the collection. Route distance is decimal, while
        /// the trip run distance above is int.
        /// </summary>
        private int collectionrouteid;
        private string routename; 
        private string routecode;
        private decimal routedistance;

        /// <summary>
        /// These are the same three totals as in CollectionDTO but as decimal. The total is not
        /// recomputed here from cash sales and credit collection.
        /// </summary>
        private decimal collectiontotalcashsalesamount;
        private decimal collectiontotalcreditcollection;
        private decimal collectiontotalcollection;

        /// <summary>
        /// Collection status is int here, wider than CollectionDTO's byte, so any byte status fits
        /// without a cast in that direction.
        /// </summary>
        private int collectionstatus;

        /// <summary>
        /// These fields identify the detail line: its own id, its collection id and its serial
        /// number. The serial number is exposed as CollectionDetailSlNo although the field is named
        /// collectionslno.
        /// </summary>
        private int collectiondetailid;
        private int cdcollectionid;
        private int collectionslno;

        /// <summary>
        /// This is the organisation unit id of the detail line only; the row has no separate field
        /// for the header's organisation unit.
        /// </summary>
        private int collectiondetailouId;

        private int collectiondetailpartyid;
        private string ptpartycode;
        private string ptpartyname;
        
        /// <summary>
        /// Party branch, account and bank account each come as an id plus code, name and short name
        /// strings, filled independently.
        /// </summary>
        private int collectiondetailpartybranchid;
        private string partybranchname;
        private string partybranchcode;
        private string partybranchshortname;

        private int collectiondetailaccountid;
        private string accountname;
        private string accountcode;
        private string accountshortname;

        /// <summary>
        /// The instrument fields describe one instrument per row: id, number, date, drawn-on bank
        /// and branch, and two amounts.
        /// </summary>
        private int collectiondetailinstrumentid;

        private string collectiondetailinstrumentnumber;
        private DateTime collectiondetailinstrumentdate;
        private string collectiondetaildrawnonbranch;
        private string collectiondetaildrawnonbank;
        /// <summary>
        /// The foreign-currency amount and the amount are stored separately alongside the
        /// conversion value. Nothing here multiplies or checks one against the other.
        /// </summary>
        private decimal collectiondetailinstrumentfcamount;
        private decimal collectiondetailinstrumentamount;

        private int collectiondetailcurrencyid;
        private string currencycode;
        private string currencyname;

        private decimal collectiondetailcurrencyconversion;

        private string collectiondetailparticulars;
        /// <summary>
        /// Exposed as CollectionDetailDetailStatus; this is the detail line's status, separate from
        /// collectionstatus for the header.
        /// </summary>
        private int collectiondetailstatus;


        private int collectiondetailbankaccountid;
        private string bankaccountcode;
        private string bankaccountname;
        private string bankaccountshortname;

        /// <summary>
        /// An int flag rather than a bool, exposed as CollectionDetailIsAccountPosted. Any integer
        /// can be stored, and the class gives no meaning to particular values.
        /// </summary>
        private int collectiondetailisaccountposed;
        /// <summary>
        /// The voucher ids read 0 and the provisional number reads null until they are set.
        /// </summary>
        private int collectiondetailaccountvoucherid;
        private int collectiondetailintercompanyvoucherid;
        private string provisionalno;

        /// <summary>
        /// Not initialised, so BillDetailArray is null until a caller assigns a list. Code reading
        /// it must handle null as well as an empty list.
        /// </summary>
        private IList<BillDetailDTO> billdetailarray;
        #endregion

        #region class properties

        public int CollectionId { get => collectionid; set => collectionid = value; }
        public string CollectionNumber { get => collectionnumber; set => collectionnumber = value; }
        public DateTime CollectionDate { get => collectiondate; set => collectiondate = value; }
        public string CollectionReferenceNumber { get => collectionreferencenumber; set => collectionreferencenumber = value; }
        public DateTime CollectionReferenceDate { get => collectionreferencedate; set => collectionreferencedate = value; }


        public int SalesManId { get => salesmanid; set => salesmanid = value; }
        public string EmployeeCode { get => employeecode; set => employeecode = value; }
        public string EmployeeName { get => employeename; set => employeename = value; }

        public int TripId { get => tripid; set => tripid = value; }
        public DateTime TripDate { get => tripdate; set => tripdate = value; }
        public string TripNumber { get => tripnumber; set => tripnumber = value; }
        public DateTime TripReferenceDate { get => tripreferencedate; set => tripreferencedate = value; }
        public string TripReferenceNumber { get => tripreferencenumber; set => tripreferencenumber = value; }
        public int TripVehicleType { get => tripvehicletype; set => tripvehicletype = value; }
        public int TripTransporterId { get => triptransporterid; set => triptransporterid = value; }
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }

        public int TripVehicleId { get => tripvehicleid; set => tripvehicleid = value; }
        public string VehicleNumber { get => vehiclenumber; set => vehiclenumber = value; }
        public int VehicleTypeId { get => vehicletypeid; set => vehicletypeid = value; }
        public int VehicleDriverId { get => vehicledriverid; set => vehicledriverid = value; }
        public string DriverName { get => drivername; set => drivername = value; }
        public string DriverLicenceNumber { get => driverlicencenumber; set => driverlicencenumber = value; }

        public int TripStartLocationId { get => tripstartlocationid; set => tripstartlocationid = value; }
        public string StartLocationCode { get => startlocationcode ; set => startlocationcode = value; }
        public string StartLocationName { get => startlocationname; set => startlocationname = value; }

        public int TripEndLocationId { get => tripendlocationid; set => tripendlocationid = value; }
        public string EndLocationCode { get => endlocationcode; set => endlocationcode = value; }
        public string EndLocationName { get => endlocationname; set => endlocationname = value; }

        public string TripVialocationLocationIds { get => tripvialocationlocationids; set => tripvialocationlocationids = value; }
        public int TripStartMeter { get => tripstartmeter; set => tripstartmeter = value; }
        /// <summary>
        /// The property is spelled TripEndmeter with a lower-case m; it reads and writes
        /// tripendmeter.
        /// </summary>
        public int TripEndmeter { get => tripendmeter; set => tripendmeter = value; }
        public int TripRunDistance { get => triprundistance; set => triprundistance = value; }
        public int TripFromTime { get => tripfromtime; set => tripfromtime = value; }
        public int TripToTime { get => triptotime; set => triptotime = value; }

        public decimal TripRentAmount { get => triprentamount; set => triprentamount = value; }
        public decimal TripAdvanceAmount { get => tripadvanceamount; set => tripadvanceamount = value; }
        public string TripFuelTokenNo { get => tripfueltokenno; set => tripfueltokenno = value; }
        public decimal TripFuelTokenAmount { get => tripfueltokenamount; set => tripfueltokenamount = value; }
        public decimal TripBalanceAmount { get => tripbalanceamount; set => tripbalanceamount = value; }
        public decimal TripOtherAmount { get => tripotheramount; set => tripotheramount = value; }

        /// <summary>
        /// TripFromLocationOnId reads and writes tripfromlocationonid, the id paired with the from
        /// local location code and name below.
        /// </summary>
        public int TripFromLocationOnId { get => tripfromlocationonid; set => tripfromlocationonid = value; }
        public string FromLocalLocationCode { get => fromlocallocationcode; set => fromlocallocationcode = value; }
        public string FromLocalLocationName { get => fromlocallocationname; set => fromlocallocationname = value; }

        public int TripToLocationId { get => triptolocationid; set => triptolocationid = value; }
        public string ToLocalLocationCode { get => tolocallocationcode; set => tolocallocationcode = value; }
        public string ToLocalLocationName { get => tolocallocationname; set => tolocallocationname = value; }


        public int CollectionRouteId { get => collectionrouteid; set => collectionrouteid = value; }
        public string RouteCode { get => routecode; set => routecode = value; }
        public string RouteName { get => routename; set => routename = value; }
        public decimal RouteDistance { get => routedistance; set => routedistance = value; }

        public decimal CollectionTotalCashSalesAmount { get => collectiontotalcashsalesamount; set => collectiontotalcashsalesamount = value; }
        public decimal CollectionTotalCreditCollection { get => collectiontotalcreditcollection; set => collectiontotalcreditcollection = value; }
        public decimal CollectionTotalCollection { get => collectiontotalcollection; set => collectiontotalcollection = value; }

        public int CollectionDetailId { get => collectiondetailid; set => collectiondetailid = value; }
        public int CDCollectionId { get => cdcollectionid; set => cdcollectionid = value; }
        public int CollectionDetailSlNo { get => collectionslno; set => collectionslno = value; }

        public int CollectionDetailOuId { get => collectiondetailouId; set => collectiondetailouId = value; }

        public int CollectionDetailPartyId { get => collectiondetailpartyid; set => collectiondetailpartyid = value; }
        public string PTPartyCode { get => ptpartycode; set => ptpartycode = value; }
        public string PTPartyName { get => ptpartyname; set => ptpartyname = value; }

        public int CollectionDetailPartyBranchId { get => collectiondetailpartybranchid; set => collectiondetailpartybranchid = value; }
        public string PartyBranchCode { get => partybranchcode; set => partybranchcode = value; }
        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
        public string PartyBranchShortName { get => partybranchshortname; set => partybranchshortname = value; }

        public int CollectionDetailAccountId { get => collectiondetailaccountid; set => collectiondetailaccountid = value; }
        public string AccountCode { get => accountcode; set => accountcode = value; }
        public string AccountName { get => accountname; set => accountname = value; }
        public string AccountShortName  { get => accountshortname; set => accountshortname = value; }

        public int CollectionDetailInstrumentId { get => collectiondetailinstrumentid; set => collectiondetailinstrumentid = value; }
        public string CollectionDetailInstrumentNumber { get => collectiondetailinstrumentnumber; set => collectiondetailinstrumentnumber = value; }
        public DateTime CollectionDetailInstrumentDate { get => collectiondetailinstrumentdate; set => collectiondetailinstrumentdate = value; }
        public string CollectionDetailDrawnOnBank { get => collectiondetaildrawnonbank; set => collectiondetaildrawnonbank = value; }
        public string CollectionDetailDrawnOnBranch { get => collectiondetaildrawnonbranch; set => collectiondetaildrawnonbranch = value; }
        public decimal CollectionDetailInstrumentFCAmount { get => collectiondetailinstrumentfcamount; set => collectiondetailinstrumentfcamount = value; }
        public decimal CollectionDetailInstrumentAmount { get => collectiondetailinstrumentamount; set => collectiondetailinstrumentamount = value; }

        public int CollectionDetailCurrencyId { get => collectiondetailcurrencyid; set => collectiondetailcurrencyid = value; }
        public string CurrencyCode { get => currencycode; set => currencycode = value; }
        public string CurrencyName { get => currencyname; set => currencyname = value; }

        public decimal CollectionDetailCurrencyConversion { get => collectiondetailcurrencyconversion; set => collectiondetailcurrencyconversion = value; }

        public string CollectionDetailParticulars { get => collectiondetailparticulars; set => collectiondetailparticulars = value; }
        public int CollectionDetailDetailStatus { get => collectiondetailstatus; set => collectiondetailstatus = value; }


        public int CollectionDetailBankAccountId { get => collectiondetailbankaccountid; set => collectiondetailbankaccountid = value; }
        public string BankAccountCode { get => bankaccountcode; set => bankaccountcode = value; }
        public string BankAccountName { get => bankaccountname; set => bankaccountname = value; }
        public string BankAccountShortName { get => bankaccountshortname; set => bankaccountshortname = value; }

        public int CollectionDetailIsAccountPosted { get => collectiondetailisaccountposed; set => collectiondetailisaccountposed = value; }
        public int CollectionDetailAccountVoucherId { get => collectiondetailaccountvoucherid; set => collectiondetailaccountvoucherid = value; }
        public int CollectionDetailInterCompanyVoucherId { get => collectiondetailintercompanyvoucherid; set => collectiondetailintercompanyvoucherid = value; }
        /// <summary>
        /// CollectionDetailProvisionalNumber is backed by provisionalno.
        /// </summary>
        public string CollectionDetailProvisionalNumber { get => provisionalno; set => provisionalno = value; }
        /// <summary>
        /// Placed after the detail properties, but it reads the header-level collectionstatus
        /// field.
        /// </summary>
        public int CollectionStatus { get => collectionstatus; set => collectionstatus = value; }
        public IList<BillDetailDTO> BillDetailArray { get => billdetailarray; set => billdetailarray = value; }
        #endregion
    }
}
