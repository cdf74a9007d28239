namespace TalraVia.Poco.Reporting;

using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.PayrollDAL.Poco.Reporting;
using Evrenia.LogisticsDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.DTO.Comment;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.PackingSlip;
using TalraVia.DTO.DutyTariff;
using TalraVia.DTO.MMReports;
using Evrenia.DevadminDAL.DTO.Enum;

/// <summary>
/// Report object for one document head. Most members only store values, but Currency, DutyAmount
/// and the byte-coded type setters also fill derived text. That makes assignment order matter when
/// the object is populated.
/// </summary>
public class MMHeadReport
{
    /// <summary>
    /// Each instance creates its own helper, which the Currency and DutyAmount setters use to turn
    /// amounts into words.
    /// </summary>
    private ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
    /// <summary>
    /// The field starts at 1 rather than 0, so an unset LRPaymentType reads as 1. Its name is still
    /// not filled in at construction.
    /// </summary>
    private byte lrpaymenttype = 1;
    private IList<MMDetailReport> mmdetail;
    private IList<MMChargesReport> mmchargesheader;
    private IList<MMChargesReport> mmotherchargesheader;
    private IList<MMChargesReport> mmadditionalchargesheader;

    #region Private Variable

    private int id;
    private PeriodReport period;
    private BIZTransactionTypeReport biztransactiontype;
    private OrganizationUnitReport organizationunit;
    private int periodid;
    private DateTime documentdate;
    private string documentdateinstringformat;
    private string documentnumber;
    private string referencenumber;
    private DateTime referencedate;
    private PartyReport party;
    private PartyBranchReport partybranch;
    private PartyReport partyagent;
    private ContactReport partycontact;
    private AddressReport billtoaddress;
    private string shiptoaddresscode;
    private string billtoaddresscode;
    private string shiptoaddressname;
    private string billtoaddressname;
    private AddressReport shiptoaddress;
    private StoreReport store;
    private int storeaddressid;
    private string storeaddressline1;
    private string storeaddressline2;
    private string storeaddressline3;
    private string storeaddressline4;
    private string storeaddressline5;
    private string storeaddresszipcode;
    private byte storeaddressnature;
    private byte storeaddresstype;
    private int storeaddresscityid;
    private string storeaddresscityname;
    private int storeaddresscountryid;
    private string storeaddresscountryname;
    private int storeaddressregionid;
    private string storeaddressregionname;
    private string storeaddressphone;
    private string storeaddressmobile;
    private string storeaddressfax;
    private string storeaddressmail;
    private string storeaddressweb;
    private string storeaddressvatnumber;
    private string storeaddressvatcstnumber;
    private string storeaddresspan;
    private string storeaddresstan;
    private string storeaddressexcisedivision;
    private string storeaddressexciserange;
    private string storeaddressexcisecodenumber;
    private string storeaddressexcisecircle;
    private string storeaddressexcisecollectrate;
    private string storeaddressexciseregisternumber;
    private string storeaddressexcisenotification;
    private string storeaddressgstin;
    private int storeaddressstateid;
    private string storeaddressstatecode;
    private string storeaddressstatename;
    private string storeaddressgststatecode;
    private string storeaddresstinstart;
    private StoreReport fromstore;
    private StoreReport tostore;
    private DepartmentReport department;
    private MAllocationReport allocation;
    private double totalquantity;
    private double totalpacks;
    private double totalitembasicvalue;
    private double totalitemamountplus;
    private double totalitemamountminus;
    private double totalotheramountplus;
    private double totalotheramountminus;
    private double totalnetvalue;
    private double roundoff;
    private double valuevalue;
    private double costvalue;
    private double realisationvalue;
    /// <summary>
    /// This is a public field, not a property. It is filled when Currency is set and may also be
    /// written directly.
    /// </summary>
    public string RealisationValueInWords;
    private CurrencyReport currency;
    private double currencyconversion;
    private double totalitembasicvaluefc;
    private double totalitemamountplusfc;
    private double totalitemamountminusfc;
    private double totalotheramountplusfc;
    private double totalotheramountminusfc;
    private double totalnetvaluefc;
    private double roundofffc;
    private double valuefc;
    private double totalgrossweight;
    private double totaltareweight;
    private double totalnetweight;
    private short nooforginalcopy;
    private short noofcopytaken;
    private PaymentTermReport paymentterm;
    private string paymenttermsremarks;
    private string modeofpaymentname;
    private string remarks;
    private EmployeeReport incharge;
    private string specialinstruction;
    private string isaccountpostname;
    private TransactionTypeReport taxtransactiontype;
    private TransactionTypeReport dutytransactiontype;
    private string shipmenttypename;
    private PartyReport transporter;
    private VehicleReport vehicle;
    private double vehicleemptyweight;
    private double vehicleloadweight;
    private double vehiclenetweight;
    private UserReport driver;
    private string modeofdeliveryname;
    private string deliveryterms;
    private string deliveryinstructions;
    private string lrnumber;
    private DateTime lrdate;
    private string iscapitalusename;
    private string naturename;
    private CountryReport country;
    private PortReport fromport;
    private PortReport toport;
    private UserReport merchandiser;
    private ParameterSetReport parameterset;
    private string season;
    private AddressReport partybranchaddress;
    private AddressReport ouaddress;
    private byte modeofpayment;
    private byte isaccountpost;
    private byte shipmenttype;
    private byte modeofdelivery;
    private byte iscapitaluse;
    private byte nature;
    private LotReport lot;
    /// <summary>
    /// Filled from TotalNetValue when Currency is set. It goes stale if TotalNetValue changes
    /// later.
    /// </summary>
    public string TotalNetValueInWords;
    /// <summary>
    /// Filled from TotalNetValueUnRounded when Currency is set.
    /// </summary>
    public string TotalNetValueInWordsUnRounded;
    /// <summary>
    /// Holds the words for TotalNetValue after banker's rounding to a whole number.
    /// </summary>
    public string TotalNetValueInWordsRoundOff;
    private double dutyamount;
    /// <summary>
    /// Filled only when a non-zero DutyAmount is set after Currency.
    /// </summary>
    public string DutyAmountInWords;
    public string BillValueInWords;
    private double totaladvanceamount;
    /// <summary>
    /// Filled from AdvanceAmount, not from totaladvanceamount, when Currency is set.
    /// </summary>
    public string TotalAdvanceAmountInWords;
    private byte status;
    private short version;
    private UserReport createdby;
    private DateTime createdon;
    private UserReport modifiedby;
    private DateTime modifiedon;
    private int dutypaidpartybranchid;
    private string dutypaidbillnumber;
    private DateTime dutypaidbilldate;
    private short amendmentslno;
    private double maxpackquantity;
    private string formsreceivedtype;
    private string formsreceivednumber;
    private DateTime formsreceiveddate;
    private double formsreceivedvalue;
    private string formsissuedtype;
    private string formsissuednumber;
    private DateTime formsissueddate;
    private double formsissuedvalue;
    private double totalitemgrossvalue;
    private double totalitemgrossvaluefc;
    private CountryReport tocountry;
    private double documentrealisationvaluefc;
    public string DocumentRealisationValueFCInWords;
    private double servicetaxamount;
    public string ServiceTaxAmountInWords;
    private string partyreferencenumber;
    private DateTime partyreferencedate;
    private DateTime requireddeliverydate;
    private TermsSetReport termsset;
    private int voucherid;
    private DateTime despatchedon;
    /// <summary>
    /// Filled from TotalNetValueFC when Currency is set.
    /// </summary>
    public string TotalNetValueFCInWords;
    private ExciseReport exciseregister;
    private int exciseregisterlastno;
    private DateTime lastvalidtill;
    private byte stockposting;
    private byte fromqualitytype;
    private byte toqualitytype;
    private double lramount;
    private string lrbillednumber;
    private MAllocationReport generateallocation;
    private DateTime effectivefrom;
    private DateTime effectiveto;
    private string revisionnumber;
    private DateTime revisiondate;
    private int revisedfromdocumentid;
    private int revisedtodocumentid;
    private int primarydocumentid;
    private byte documentstatus;
    private byte documenttype;
    private byte isstandardbill;
    private PartyReport shiptoparty;
    private PartyBranchReport shiptopartybranch;
    private byte isseparatebill;
    private GcmReport contracttype;
    private List<BookingReportDTO> bookingreportdto;
    private List<BankDetailsDTO> bankdetailsdto;
    private List<AsSuchDocumentAnnexureDTO> assuchdocumentannexturedto;

    private string previousmonthname;
    private string currentmonthname;
    private string containerno;
    private double swaachbharathamount;
    public string SwaachBharathAmountInWords;
    private double krishikalyanamount;
    public string KrishiKalyanAmountInWords;
    private double codamount;
    private double totalcgstsgst;
    private string totalnetvaluewordwithoutcurrency;
    private string totalrealisationwordwithoutcurrency;

    private byte aretype;
    private string arenumber;
    private DateTime aredate;
    private double totalgsttaxvalcalculatedvalue;
    private string gsttaxvalcalculatedvalueinwords;
    private double totalcgstvalcalculatedvalue;
    private string cgstvalcalculatedvalueinwords;
    private double totalsgstvalcalculatedvalue;
    private string sgstvalcalculatedvalueinwords;
    private double totaligstvalcalculatedvalue;
    private string igstvalcalculatedvalueinwords;
    private double totalugstvalcalculatedvalue;
    private string ugstvalcalculatedvalueinwords;
    private double totalitemnetcostvalue;
    private double totalassesablevalue;
    private string totalassesablevaluewords;
    private string totalcgstcsgstwords;
    private string headpartymaterialnumber;
    private string itempartyreferencenumber;
    private DateTime itempartyreferencedate;
    public string TotalItemAmountPlusWords;
    private List<MMHeadLinkVoucherDTO> voucher;

    private List<SOLVOFENSummaryDTO> hsnsummary;
    private List<TAXSummaryDTO> taxsummary;
    private List<MMDocumentVoucherInstrumentDTO> voucherinstrument;
    /// <summary>
    /// Plain storage. Nothing in this class fills it from a total, so the caller must supply the
    /// text.
    /// </summary>
    public virtual string TotalNetValueWordWithOUCurrency
    {
        get
        {
            return this.totalnetvaluewordwithoutcurrency;
        }
        set
        {
            this.totalnetvaluewordwithoutcurrency = value;
        }
    }
    /// <summary>
    /// Plain storage, set by the caller. Unlike the in-words fields, it is not derived when
    /// Currency is set.
    /// </summary>
    public virtual string TotalRealisationWordWithOUCurrency
    {
        get
        {
            return this.totalrealisationwordwithoutcurrency;
        }
        set
        {
            this.totalrealisationwordwithoutcurrency = value;
        }
    }


    // party material number, item party reference date and number
    public virtual string HeadPartyMaterialNumber
    {
        get
        {
            return this.headpartymaterialnumber;
        }
        set
        {
            this.headpartymaterialnumber = value;
        }
    }

    public virtual string ItemPartyReferenceNumber
    {
        get
        {
            return this.itempartyreferencenumber;
        }
        set
        {
            this.itempartyreferencenumber = value;
        }
    }

    public virtual DateTime ItemPartyReferenceDate
    {
        get
        {
            return this.itempartyreferencedate;
        }
        set
        {
            this.itempartyreferencedate = value;
        }
    }
    #endregion Private Variable

    #region Public Property
    /// <summary>
    /// Gets or sets Id
    /// </summary>
    public virtual int Id
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    /// <summary>
    /// Gets or sets Period
    /// </summary>
    public virtual PeriodReport Period
    {
        get
        {
            return this.period;
        }
        set
        {
            this.period = value;
        }
    }

    /// <summary>
    /// Gets or sets BIZTransactionType
    /// </summary>
    public virtual BIZTransactionTypeReport BIZTransactionType
    {
        get
        {
            return this.biztransactiontype;
        }
        set
        {
            this.biztransactiontype = value;
        }
    }

    /// <summary>
    /// Gets or sets OrganizationUnit
    /// </summary>
    public virtual OrganizationUnitReport OrganizationUnit
    {
        get
        {
            return this.organizationunit;
        }
        set
        {
            this.organizationunit = value;
        }
    }

    /// <summary>
    /// Gets or sets PeriodId
    /// </summary>
    public virtual int PeriodId
    {
        get
        {
            return this.periodid;
        }
        set
        {
            this.periodid = value;
        }
    }

    /// <summary>
    /// Gets or sets DocumentDate
    /// </summary>
    public virtual DateTime DocumentDate
    {
        get
        {
            return this.documentdate;
        }
        set
        {
            this.documentdate = value;
        }
    }

    /// <summary>
    /// Gets or sets DocumentDate
    /// </summary>
    public virtual string DocumentDateInstringFormat
    {
        get
        {
            return this.documentdateinstringformat;
        }
        set
        {
            this.documentdateinstringformat = value;
        }
    }

    /// <summary>
    /// Gets or sets DocumentNumber
    /// </summary>
    public virtual string DocumentNumber
    {
        get
        {
            return this.documentnumber;
        }
        set
        {
            this.documentnumber = value;
        }
    }

    /// <summary>
    /// Gets or sets ReferenceNumber
    /// </summary>
    public virtual string ReferenceNumber
    {
        get
        {
            return this.referencenumber;
        }
        set
        {
            this.referencenumber = value;
        }
    }

    /// <summary>
    /// Gets or sets ReferenceDate
    /// </summary>
    public virtual DateTime ReferenceDate
    {
        get
        {
            return this.referencedate;
        }
        set
        {
            this.referencedate = value;
        }
    }

    /// <summary>
    /// Gets or sets Party
    /// </summary>
    public virtual PartyReport Party
    {
        get
        {
            return this.party;
        }
        set
        {
            this.party = value;
        }
    }

    /// <summary>
    /// Gets or sets PartyBranch
    /// </summary>
    public virtual PartyBranchReport PartyBranch
    {
        get
        {
            return this.partybranch;
        }
        set
        {
            this.partybranch = value;
        }
    }

    /// <summary>
    /// Gets or sets PartyAgent
    /// </summary>
    public virtual PartyReport PartyAgent
    {
        get
        {
            return this.partyagent;
        }
        set
        {
            this.partyagent = value;
        }
    }

    /// <summary>
    /// Gets or sets PartyContact
    /// </summary>
    public virtual ContactReport PartyContact
    {
        get
        {
            return this.partycontact;
        }
        set
        {
            this.partycontact = value;
        }
    }

    /// <summary>
    /// Gets or sets BillToAddress
    /// </summary>
    public virtual AddressReport BillToAddress
    {
        get
        {
            return this.billtoaddress;
        }
        set
        {
            this.billtoaddress = value;
        }
    }


    /// <summary>
    /// Gets or sets BillToAddressCode
    /// </summary>
    public virtual string BillToAddressCode
    {
        get
        {
            return this.billtoaddresscode;
        }
        set
        {
            this.billtoaddresscode = value;
        }
    }

    /// <summary>
    /// Gets or sets BillToAddressName
    /// </summary>
    public virtual string BillToAddressName
    {
        get
        {
            return this.billtoaddressname;
        }
        set
        {
            this.billtoaddressname = value;
        }
    }

     /// <summary>
    /// Gets or sets shipToAddressCode
    /// </summary>
    public virtual string ShipToAddressCode
    {
        get
        {
            return this.shiptoaddresscode;
        }
        set
        {
            this.shiptoaddresscode = value;
        }
    }

    /// <summary>
    /// Gets or sets shipToAddressName
    /// </summary>
    public virtual string ShipToAddressName
    {
        get
        {
            return this.shiptoaddressname;
        }
        set
        {
            this.shiptoaddressname = value;
        }
    }
    /// <summary>
    /// Gets or sets ShipToAddress
    /// </summary>
    public virtual AddressReport ShipToAddress
    {
        get
        {
            return this.shiptoaddress;
        }
        set
        {
            this.shiptoaddress = value;
        }
    }

    /// <summary>
    /// Gets or sets Store
    /// </summary>
    public virtual StoreReport Store
    {
        get
        {
            return this.store;
        }
        set
        {
            this.store = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressId.
    /// </summary>
    public int StoreAddressId
    {
        get
        {
            return this.storeaddressid;
        }

        set
        {
            this.storeaddressid = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressLine1
    /// </summary>
    public string StoreAddressLine1
    {
        get
        {
            return this.storeaddressline1;
        }

        set
        {
            this.storeaddressline1 = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressLine2
    /// </summary>
    public string StoreAddressLine2
    {
        get
        {
            return this.storeaddressline2;
        }

        set
        {
            this.storeaddressline2 = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressLine3
    /// </summary>
    public string StoreAddressLine3
    {
        get
        {
            return this.storeaddressline3;
        }

        set
        {
            this.storeaddressline3 = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressLine4
    /// </summary>
    public string StoreAddressLine4
    {
        get
        {
            return this.storeaddressline4;
        }

        set
        {
            this.storeaddressline4 = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressLine5
    /// </summary>
    public string StoreAddressLine5
    {
        get
        {
            return this.storeaddressline5;
        }

        set
        {
            this.storeaddressline5 = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressZIPCode
    /// </summary>
    public string StoreAddressZIPCode
    {
        get
        {
            return this.storeaddresszipcode;
        }

        set
        {
            this.storeaddresszipcode = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressNature
    /// </summary>
    public byte StoreAddressNature
    {
        get
        {
            return this.storeaddressnature;
        }

        set
        {
            this.storeaddressnature = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressType
    /// </summary>
    public byte StoreAddressType
    {
        get
        {
            return this.storeaddresstype;
        }

        set
        {
            this.storeaddresstype = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressCityId.
    /// </summary>
    public int StoreAddressCityId
    {
        get
        {
            return this.storeaddresscityid;
        }

        set
        {
            this.storeaddresscityid = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressCityName.
    /// </summary>
    public string StoreAddressCityName
    {
        get
        {
            return this.storeaddresscityname;
        }

        set
        {
            this.storeaddresscityname = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressCountryId.
    /// </summary>
    public int StoreAddressCountryId
    {
        get
        {
            return this.storeaddresscountryid;
        }

        set
        {
            this.storeaddresscountryid = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressCountryName
    /// </summary>
    public string StoreAddressCountryName
    {
        get
        {
            return this.storeaddresscountryname;
        }

        set
        {
            this.storeaddresscountryname = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressRegionId.
    /// </summary>
    public int StoreAddressRegionId
    {
        get
        {
            return this.storeaddressregionid;
        }

        set
        {
            this.storeaddressregionid = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressRegionName
    /// </summary>
    public string StoreAddressRegionName
    {
        get
        {
            return this.storeaddressregionname;
        }

        set
        {
            this.storeaddressregionname = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressPhone
    /// </summary>
    public string StoreAddressPhone
    {
        get
        {
            return this.storeaddressphone;
        }

        set
        {
            this.storeaddressphone = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressMobile
    /// </summary>
    public string StoreAddressMobile
    {
        get
        {
            return this.storeaddressmobile;
        }

        set
        {
            this.storeaddressmobile = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressFax
    /// </summary>
    public string StoreAddressFax
    {
        get
        {
            return this.storeaddressfax;
        }

        set
        {
            this.storeaddressfax = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressMail
    /// </summary>
    public string StoreAddressMail
    {
        get
        {
            return this.storeaddressmail;
        }

        set
        {
            this.storeaddressmail = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressWeb
    /// </summary>
    public string StoreAddressWeb
    {
        get
        {
            return this.storeaddressweb;
        }

        set
        {
            this.storeaddressweb = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressVatNumber
    /// </summary>
    public string StoreAddressVatNumber
    {
        get
        {
            return this.storeaddressvatnumber;
        }

        set
        {
            this.storeaddressvatnumber = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressVatCstNumber
    /// </summary>
    public string StoreAddressVatCstNumber
    {
        get
        {
            return this.storeaddressvatcstnumber;
        }

        set
        {
            this.storeaddressvatcstnumber = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressPAN
    /// </summary>
    public string StoreAddressPAN
    {
        get
        {
            return this.storeaddresspan;
        }

        set
        {
            this.storeaddresspan = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressTAN
    /// </summary>
    public string StoreAddressTAN
    {
        get
        {
            return this.storeaddresstan;
        }

        set
        {
            this.storeaddresstan = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressExciseDivision
    /// </summary>
    public string StoreAddressExciseDivision
    {
        get
        {
            return this.storeaddressexcisedivision;
        }

        set
        {
            this.storeaddressexcisedivision = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressExciseRange
    /// </summary>
    public string StoreAddressExciseRange
    {
        get
        {
            return this.storeaddressexciserange;
        }

        set
        {
            this.storeaddressexciserange = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressExciseCodeNumber
    /// </summary>
    public string StoreAddressExciseCodeNumber
    {
        get
        {
            return this.storeaddressexcisecodenumber;
        }

        set
        {
            this.storeaddressexcisecodenumber = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressExciseCircle
    /// </summary>
    public string StoreAddressExciseCircle
    {
        get
        {
            return this.storeaddressexcisecircle;
        }

        set
        {
            this.storeaddressexcisecircle = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressExciseCollectrate
    /// </summary>
    public string StoreAddressExciseCollectrate
    {
        get
        {
            return this.storeaddressexcisecollectrate;
        }

        set
        {
            this.storeaddressexcisecollectrate = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressExciseRegisterNumber
    /// </summary>
    public string StoreAddressExciseRegisterNumber
    {
        get
        {
            return this.storeaddressexciseregisternumber;
        }

        set
        {
            this.storeaddressexciseregisternumber = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressExciseNotification
    /// </summary>
    public string StoreAddressExciseNotification
    {
        get
        {
            return this.storeaddressexcisenotification;
        }

        set
        {
            this.storeaddressexcisenotification = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressGSTIN
    /// </summary>
    public string StoreAddressGSTIN
    {
        get
        {
            return this.storeaddressgstin;
        }

        set
        {
            this.storeaddressgstin = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressStateId.
    /// </summary>
    public int StoreAddressStateId
    {
        get
        {
            return this.storeaddressstateid;
        }

        set
        {
            this.storeaddressstateid = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressStateCode
    /// </summary>
    public string StoreAddressStateCode
    {
        get
        {
            return this.storeaddressstatecode;
        }

        set
        {
            this.storeaddressstatecode = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressStateName
    /// </summary>
    public string StoreAddressStateName
    {
        get
        {
            return this.storeaddressstatename;
        }

        set
        {
            this.storeaddressstatename = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressGSTStateCode
    /// </summary>
    public string StoreAddressGSTStateCode
    {
        get
        {
            return this.storeaddressgststatecode;
        }

        set
        {
            this.storeaddressgststatecode = value;
        }
    }

    /// <summary>
    /// Gets or sets StoreAddressTINStart
    /// </summary>
    public string StoreAddressTINStart
    {
        get
        {
            return this.storeaddresstinstart;
        }

        set
        {
            this.storeaddresstinstart = value;
        }
    }

    /// <summary>
    /// Gets or sets FromStore
    /// </summary>
    public virtual StoreReport FromStore
    {
        get
        {
            return this.fromstore;
        }
        set
        {
            this.fromstore = value;
        }
    }

    /// <summary>
    /// Gets or sets ToStore
    /// </summary>
    public virtual StoreReport ToStore
    {
        get
        {
            return this.tostore;
        }
        set
        {
            this.tostore = value;
        }
    }

    /// <summary>
    /// Gets or sets Department
    /// </summary>
    public virtual DepartmentReport Department
    {
        get
        {
            return this.department;
        }
        set
        {
            this.department = value;
        }
    }

    /// <summary>
    /// Gets or sets Allocation
    /// </summary>
    public virtual MAllocationReport Allocation
    {
        get
        {
            return this.allocation;
        }
        set
        {
            this.allocation = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalQuantity
    /// </summary>
    public virtual double TotalQuantity
    {
        get
        {
            return this.totalquantity;
        }
        set
        {
            this.totalquantity = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalPacks
    /// </summary>
    public virtual double TotalPacks
    {
        get
        {
            return this.totalpacks;
        }
        set
        {
            this.totalpacks = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemBasicValue
    /// </summary>
    public virtual double TotalItemBasicValue
    {
        get
        {
            return this.totalitembasicvalue;
        }
        set
        {
            this.totalitembasicvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemAmountPlus
    /// </summary>
    public virtual double TotalItemAmountPlus
    {
        get
        {
            return this.totalitemamountplus;
        }
        set
        {
            this.totalitemamountplus = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemAmountMinus
    /// </summary>
    public virtual double TotalItemAmountMinus
    {
        get
        {
            return this.totalitemamountminus;
        }
        set
        {
            this.totalitemamountminus = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalOtherAmountPlus
    /// </summary>
    public virtual double TotalOtherAmountPlus
    {
        get
        {
            return this.totalotheramountplus;
        }
        set
        {
            this.totalotheramountplus = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalOtherAmountMinus
    /// </summary>
    public virtual double TotalOtherAmountMinus
    {
        get
        {
            return this.totalotheramountminus;
        }
        set
        {
            this.totalotheramountminus = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalNetValue
    /// </summary>
    public virtual double TotalNetValue
    {
        get
        {
            return this.totalnetvalue;
        }
        set
        {
            this.totalnetvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets RoundOff
    /// </summary>
    public virtual double RoundOff
    {
        get
        {
            return this.roundoff;
        }
        set
        {
            this.roundoff = value;
        }
    }

    /// <summary>
    /// Gets or sets Value
    /// </summary>
    public virtual double Value
    {
        get
        {
            return this.valuevalue;
        }
        set
        {
            this.valuevalue = value;
        }
    }

    /// <summary>
    /// Gets or sets CostValue
    /// </summary>
    public virtual double CostValue
    {
        get
        {
            return this.costvalue;
        }
        set
        {
            this.costvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets RealisationValue
    /// </summary>
    public virtual double RealisationValue
    {
        get
        {
            return this.realisationvalue;
        }
        set
        {
            this.realisationvalue = value;
        }
    }


    /// <summary>
    /// TotalAdvanceAmount is not what the Currency setter reads. Its words come from AdvanceAmount
    /// instead.
    /// </summary>
    public double TotalAdvanceAmount
    {
        get
        {
            return this.totaladvanceamount;
        }
        set
        {
            this.totaladvanceamount = value;
        }
    }

    /// <summary>
    /// Gets or sets Currency
    /// </summary>
    public virtual CurrencyReport Currency
    {
        get
        {
            return this.currency;
        }
        // Setting Currency also recomputes every amount-in-words field from the totals held at
        // that moment. All of those totals must therefore be assigned before Currency. A total set
        // afterwards keeps whatever words were produced earlier, or null if Currency has not yet
        // been set.
        set
        {
            // The field is stored before any words are built, so an exception from a later line
            // still leaves the new currency in place with only some of the words updated.
            this.currency = value;
            // A null currency leaves the words as they were, since there is no code to build them
            // with.
            if (value == null)
            {
                return;
            }
            // Convert.ToString on a double formats with the current thread culture. Where that
            // culture uses a comma as the decimal separator, ChangeToWords receives text such as
            // "1234,5" rather than "1234.5".
            this.TotalNetValueInWords = Common.ChangeToWords(Convert.ToString(this.TotalNetValue), value.Code);
            // Math.Round on a double with no mode uses banker's rounding
            // (MidpointRounding.ToEven). For example, 1234.5 becomes 1234 and 1235.5 becomes 1236,
            // and the words follow the rounded figure.
            this.TotalNetValueInWordsRoundOff = Common.ChangeToWords(Convert.ToString(Math.Round(this.TotalNetValue)), value.Code);
            // ServiceTaxAmount has a plain setter, so its words are produced only here. A later
            // change to the amount leaves the words unchanged until Currency is set again.
            this.ServiceTaxAmountInWords = Common.ChangeToWords(Convert.ToString(this.ServiceTaxAmount), value.Code);
            // SwaachBharathAmountInWords is written only by this setter, so the amount must be in
            // place before Currency is assigned.
            this.SwaachBharathAmountInWords = Common.ChangeToWords(Convert.ToString(this.SwaachBharathAmount), value.Code);
            // KrishiKalyanAmountInWords is written only by this setter, so the amount must be in
            // place before Currency is assigned.
            this.KrishiKalyanAmountInWords = Common.ChangeToWords(Convert.ToString(this.KrishiKalyanAmount), value.Code);
            // The foreign-currency total is put into words with the same currency code as the base
            // totals.
            this.TotalNetValueFCInWords = Common.ChangeToWords(Convert.ToString(this.TotalNetValueFC), value.Code);
            // RealisationValueInWords is a public field that callers can also write directly.
            // Setting Currency overwrites any such value.
            this.RealisationValueInWords = Common.ChangeToWords(Convert.ToString(this.RealisationValue), value.Code);
            // DocumentRealisationValueFC is converted with the same code as the other totals.
            this.DocumentRealisationValueFCInWords = Common.ChangeToWords(Convert.ToString(this.DocumentRealisationValueFC), value.Code);
            // TotalNetValueUnRounded is an auto-property with no side effects, so it must be
            // assigned before Currency for these words to match it.
            this.TotalNetValueInWordsUnRounded = Common.ChangeToWords(Convert.ToString(this.TotalNetValueUnRounded), value.Code);
            // BillValue is an auto-property, so its words reflect it only if it was set before
            // Currency.
            this.BillValueInWords = Common.ChangeToWords(Convert.ToString(this.BillValue), value.Code);
            // These words are built from AdvanceAmount, not from the TotalAdvanceAmount property.
            this.TotalAdvanceAmountInWords = Common.ChangeToWords(Convert.ToString(this.AdvanceAmount), value.Code);
            // The item plus amount is converted here, but its foreign-currency counterpart is not
            // put into words anywhere in this class.
            this.TotalItemAmountPlusWords = Common.ChangeToWords(Convert.ToString(this.TotalItemAmountPlus), value.Code);
        }
    }

    /// <summary>
    /// Gets or sets CurrencyConversion
    /// </summary>
    public virtual double CurrencyConversion
    {
        get
        {
            return this.currencyconversion;
        }
        set
        {
            this.currencyconversion = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemBasicValueFC
    /// </summary>
    public virtual double TotalItemBasicValueFC
    {
        get
        {
            return this.totalitembasicvaluefc;
        }
        set
        {
            this.totalitembasicvaluefc = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemAmountPlusFC
    /// </summary>
    public virtual double TotalItemAmountPlusFC
    {
        get
        {
            return this.totalitemamountplusfc;
        }
        set
        {
            this.totalitemamountplusfc = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemAmountMinusFC
    /// </summary>
    public virtual double TotalItemAmountMinusFC
    {
        get
        {
            return this.totalitemamountminusfc;
        }
        set
        {
            this.totalitemamountminusfc = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalOtherAmountPlusFC
    /// </summary>
    public virtual double TotalOtherAmountPlusFC
    {
        get
        {
            return this.totalotheramountplusfc;
        }
        set
        {
            this.totalotheramountplusfc = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalOtherAmountMinusFC
    /// </summary>
    public virtual double TotalOtherAmountMinusFC
    {
        get
        {
            return this.totalotheramountminusfc;
        }
        set
        {
            this.totalotheramountminusfc = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalNetValueFC
    /// </summary>
    public virtual double TotalNetValueFC
    {
        get
        {
            return this.totalnetvaluefc;
        }
        set
        {
            this.totalnetvaluefc = value;
        }
    }

    /// <summary>
    /// Gets or sets RoundOffFC
    /// </summary>
    public virtual double RoundOffFC
    {
        get
        {
            return this.roundofffc;
        }
        set
        {
            this.roundofffc = value;
        }
    }

    /// <summary>
    /// Gets or sets ValueFC
    /// </summary>
    public virtual double ValueFC
    {
        get
        {
            return this.valuefc;
        }
        set
        {
            this.valuefc = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalGrossWeight
    /// </summary>
    public virtual double TotalGrossWeight
    {
        get
        {
            return this.totalgrossweight;
        }
        set
        {
            this.totalgrossweight = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalTareWeight
    /// </summary>
    public virtual double TotalTareWeight
    {
        get
        {
            return this.totaltareweight;
        }
        set
        {
            this.totaltareweight = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalNetWeight
    /// </summary>
    public virtual double TotalNetWeight
    {
        get
        {
            return this.totalnetweight;
        }
        set
        {
            this.totalnetweight = value;
        }
    }

    /// <summary>
    /// Gets or sets NoOfOrginalCopy
    /// </summary>
    public virtual short NoOfOrginalCopy
    {
        get
        {
            return this.nooforginalcopy;
        }
        set
        {
            this.nooforginalcopy = value;
        }
    }

    /// <summary>
    /// Gets or sets NoOfCopyTaken
    /// </summary>
    public virtual short NoOfCopyTaken
    {
        get
        {
            return this.noofcopytaken;
        }
        set
        {
            this.noofcopytaken = value;
        }
    }

    /// <summary>
    /// Gets or sets PaymentTerm
    /// </summary>
    public virtual PaymentTermReport PaymentTerm
    {
        get
        {
            return this.paymentterm;
        }
        set
        {
            this.paymentterm = value;
        }
    }

    /// <summary>
    /// Gets or sets PaymentTermsRemarks
    /// </summary>
    public virtual string PaymentTermsRemarks
    {
        get
        {
            return this.paymenttermsremarks;
        }
        set
        {
            this.paymenttermsremarks = value;
        }
    }

    /// <summary>
    /// Gets or sets ModeofPaymentName
    /// </summary>
    public virtual string ModeofPaymentName
    {
        get
        {
            return this.modeofpaymentname;
        }
        set
        {
            this.modeofpaymentname = value;
        }
    }

    /// <summary>
    /// Gets or sets Remarks
    /// </summary>
    public virtual string Remarks
    {
        get
        {
            return this.remarks;
        }
        set
        {
            this.remarks = value;
        }
    }

    /// <summary>
    /// Gets or sets Incharge
    /// </summary>
    public virtual EmployeeReport Incharge
    {
        get
        {
            return this.incharge;
        }
        set
        {
            this.incharge = value;
        }
    }

    /// <summary>
    /// Gets or sets SpecialInstruction
    /// </summary>
    public virtual string SpecialInstruction
    {
        get
        {
            return this.specialinstruction;
        }
        set
        {
            this.specialinstruction = value;
        }
    }

    /// <summary>
    /// Gets or sets IsAccountPostName
    /// </summary>
    public virtual string IsAccountPostName
    {
        get
        {
            return this.isaccountpostname;
        }
        set
        {
            this.isaccountpostname = value;
        }
    }

    /// <summary>
    /// Gets or sets TaxTransactionType
    /// </summary>
    public virtual TransactionTypeReport TaxTransactionType
    {
        get
        {
            return this.taxtransactiontype;
        }
        set
        {
            this.taxtransactiontype = value;
        }
    }

    /// <summary>
    /// Gets or sets DutyTransactionType
    /// </summary>
    public virtual TransactionTypeReport DutyTransactionType
    {
        get
        {
            return this.dutytransactiontype;
        }
        set
        {
            this.dutytransactiontype = value;
        }
    }

    /// <summary>
    /// Gets or sets ShipmentTypeName
    /// </summary>
    public virtual string ShipmentTypeName
    {
        get
        {
            return this.shipmenttypename;
        }
        set
        {
            this.shipmenttypename = value;
        }
    }

    /// <summary>
    /// Gets or sets Transporter
    /// </summary>
    public virtual PartyReport Transporter
    {
        get
        {
            return this.transporter;
        }
        set
        {
            this.transporter = value;
        }
    }

    /// <summary>
    /// Gets or sets Vehicle
    /// </summary>
    public virtual VehicleReport Vehicle
    {
        get
        {
            return this.vehicle;
        }
        set
        {
            this.vehicle = value;
        }
    }

    /// <summary>
    /// Gets or sets VehicleEmptyWeight
    /// </summary>
    public virtual double VehicleEmptyWeight
    {
        get
        {
            return this.vehicleemptyweight;
        }
        set
        {
            this.vehicleemptyweight = value;
        }
    }

    /// <summary>
    /// Gets or sets VehicleLoadWeight
    /// </summary>
    public virtual double VehicleLoadWeight
    {
        get
        {
            return this.vehicleloadweight;
        }
        set
        {
            this.vehicleloadweight = value;
        }
    }

    /// <summary>
    /// Gets or sets VehicleNetWeight
    /// </summary>
    public virtual double VehicleNetWeight
    {
        get
        {
            return this.vehiclenetweight;
        }
        set
        {
            this.vehiclenetweight = value;
        }
    }

    /// <summary>
    /// Gets or sets Driver
    /// </summary>
    public virtual UserReport Driver
    {
        get
        {
            return this.driver;
        }
        set
        {
            this.driver = value;
        }
    }

    /// <summary>
    /// Gets or sets ModeOfDeliveryName
    /// </summary>
    public virtual string ModeOfDeliveryName
    {
        get
        {
            return this.modeofdeliveryname;
        }
        set
        {
            this.modeofdeliveryname = value;
        }
    }

    /// <summary>
    /// Gets or sets DeliveryTerms
    /// </summary>
    public virtual string DeliveryTerms
    {
        get
        {
            return this.deliveryterms;
        }
        set
        {
            this.deliveryterms = value;
        }
    }

    /// <summary>
    /// Gets or sets DeliveryInstructions
    /// </summary>
    public virtual string DeliveryInstructions
    {
        get
        {
            return this.deliveryinstructions;
        }
        set
        {
            this.deliveryinstructions = value;
        }
    }

    /// <summary>
    /// Gets or sets LRNumber
    /// </summary>
    public virtual string LRNumber
    {
        get
        {
            return this.lrnumber;
        }
        set
        {
            this.lrnumber = value;
        }
    }

    /// <summary>
    /// Gets or sets LRDate
    /// </summary>
    public virtual DateTime LRDate
    {
        get
        {
            return this.lrdate;
        }
        set
        {
            this.lrdate = value;
        }
    }

    /// <summary>
    /// Gets or sets IsCapitalUseName
    /// </summary>
    public virtual string IsCapitalUseName
    {
        get
        {
            return this.iscapitalusename;
        }
        set
        {
            this.iscapitalusename = value;
        }
    }

    /// <summary>
    /// Gets or sets NatureName
    /// </summary>
    public virtual string NatureName
    {
        get
        {
            return this.naturename;
        }
        set
        {
            this.naturename = value;
        }
    }

    /// <summary>
    /// Gets or sets Country
    /// </summary>
    public virtual CountryReport Country
    {
        get
        {
            return this.country;
        }
        set
        {
            this.country = value;
        }
    }

    /// <summary>
    /// Gets or sets FromPort
    /// </summary>
    public virtual PortReport FromPort
    {
        get
        {
            return this.fromport;
        }
        set
        {
            this.fromport = value;
        }
    }

    /// <summary>
    /// Gets or sets ToPort
    /// </summary>
    public virtual PortReport ToPort
    {
        get
        {
            return this.toport;
        }
        set
        {
            this.toport = value;
        }
    }

    /// <summary>
    /// Gets or sets Merchandiser
    /// </summary>
    public virtual UserReport Merchandiser
    {
        get
        {
            return this.merchandiser;
        }
        set
        {
            this.merchandiser = value;
        }
    }

    /// <summary>
    /// Gets or sets ParameterSet
    /// </summary>
    public virtual ParameterSetReport ParameterSet
    {
        get
        {
            return this.parameterset;
        }
        set
        {
            this.parameterset = value;
        }
    }

    /// <summary>
    /// Gets or sets Season
    /// </summary>
    public virtual string Season
    {
        get
        {
            return this.season;
        }
        set
        {
            this.season = value;
        }
    }

    /// <summary>
    /// Gets or sets MMDetailArray
    /// </summary>
    public virtual IList<MMDetailReport> MMDetailArray
    {
        get { return this.mmdetail; }
        set { this.mmdetail = value; }
    }

    /// <summary>
    /// Gets or sets MMChargesHeaderArray.
    /// </summary>
    public virtual IList<MMChargesReport> MMChargesHeaderArray
    {
        get
        {
            return this.mmchargesheader;
        }

        set
        {
            this.mmchargesheader = value;
        }
    }

    /// <summary>
    /// Gets or sets MMOtherChargesHeaderArray.
    /// </summary>
    public virtual IList<MMChargesReport> MMOtherChargesHeaderArray
    {
        get
        {
            return this.mmotherchargesheader;
        }

        set
        {
            this.mmotherchargesheader = value;
        }
    }

    /// <summary>
    /// Gets or sets MMAdditionalChargesHeaderArray.
    /// </summary>
    public virtual IList<MMChargesReport> MMAdditionalChargesHeaderArray
    {
        get
        {
            return this.mmadditionalchargesheader;
        }

        set
        {
            this.mmadditionalchargesheader = value;
        }
    }


    /// <summary>
    /// Gets or sets PartyBranchAddress
    /// </summary>
    public virtual AddressReport PartyBranchAddress
    {
        get
        {
            return this.partybranchaddress;
        }
        set
        {
            this.partybranchaddress = value;
        }
    }

    /// <summary>
    /// Gets or sets OUAddress
    /// </summary>
    public virtual AddressReport OUAddress
    {
        get
        {
            return this.ouaddress;
        }
        set
        {
            this.ouaddress = value;
        }
    }

    /// <summary>
    /// Gets or sets ModeOfPayment
    /// </summary>
    public virtual byte ModeOfPayment
    {
        get
        {
            return this.modeofpayment;
        }
        // Each byte-coded setter of this kind also writes its matching name property. If the name
        // is assigned directly and the byte is set afterwards, the direct assignment is
        // overwritten.
        set
        {
            this.modeofpayment = value;
            // Casting a byte to an enum never fails. A value with no defined member prints as its
            // number, for example 9 gives "9".
            this.ModeofPaymentName = ((Gb4EnumDTO.ModeOfPayment)this.modeofpayment).ToString();
        }
    }

    /// <summary>
    /// Gets or sets IsAccountPost
    /// </summary>
    public virtual byte IsAccountPost
    {
        get
        {
            return this.isaccountpost;
        }
        set
        {
            this.isaccountpost = value;
            // Enum ToString yields the member identifier, not a display label. IsAccountPostName
            // therefore reads like a code name.
            this.IsAccountPostName = ((Gb4EnumDTO.IsAccountPost)this.isaccountpost).ToString();
        }
    }

    /// <summary>
    /// Gets or sets ShipmentType
    /// </summary>
    public virtual byte ShipmentType
    {
        get
        {
            return this.shipmenttype;
        }
        set
        {
            this.shipmenttype = value;
            // ShipmentTypeName is kept in step with ShipmentType only when the byte setter runs.
            // Before that it is null.
            this.ShipmentTypeName = ((Gb4EnumDTO.ShipmentType)this.shipmenttype).ToString();
        }
    }

    /// <summary>
    /// Gets or sets ModeOfDelivery
    /// </summary>
    public virtual byte ModeOfDelivery
    {
        get
        {
            return this.modeofdelivery;
        }
        set
        {
            this.modeofdelivery = value;
            // A byte with no matching ModeOfDelivery member produces its digits as the name.
            this.ModeOfDeliveryName = ((Gb4EnumDTO.ModeOfDelivery)this.modeofdelivery).ToString();
        }
    }

    /// <summary>
    /// Gets or sets IsCapitalUse
    /// </summary>
    public virtual byte IsCapitalUse
    {
        get
        {
            return this.iscapitaluse;
        }
        set
        {
            this.iscapitaluse = value;
            // IsCapitalUseName is derived here only. The default of 0 leaves the name null until
            // the setter is called.
            this.IsCapitalUseName = ((Gb4EnumDTO.IsCapitalUse)this.iscapitaluse).ToString();
        }
    }

    /// <summary>
    /// Gets or sets Nature
    /// </summary>
    public virtual byte Nature
    {
        get
        {
            return this.nature;
        }
        set
        {
            this.nature = value;
            // The cast uses DocumentNature, not an enum named Nature, so the name follows
            // DocumentNature's members.
            this.NatureName = ((Gb4EnumDTO.DocumentNature)this.nature).ToString();
        }
    }

    /// <summary>
    /// Gets or sets Lot
    /// </summary>
    public virtual LotReport Lot
    {
        get
        {
            return this.lot;
        }
        set
        {
            this.lot = value;
        }
    }

    /// <summary>
    /// Gets or sets DutyAmount
    /// </summary>
    public virtual double DutyAmount
    {
        get
        {
            return this.dutyamount;
        }
        // Setting DutyAmount reads Currency.Code whenever the value is non-zero and Currency is
        // set; with no Currency the words are left untouched. Setting Currency does not refresh
        // DutyAmountInWords, so the order is Currency first, then DutyAmount.
        set
        {
            // A zero duty stores the amount but leaves DutyAmountInWords untouched. Any words from
            // an earlier non-zero value remain.
            if (value == 0)
            {
                this.dutyamount = value;
            }
            else
            {
                this.dutyamount = value;
                // The getter is read back rather than value; both give the same figure because the
                // field was assigned on the line above.
                if (this.Currency != null)
                {
                    this.DutyAmountInWords = Common.ChangeToWords(Convert.ToString(this.DutyAmount), this.Currency.Code);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets Status
    /// </summary>
    public virtual byte Status
    {
        get
        {
            return this.status;
        }
        set
        {
            this.status = value;
        }
    }

    /// <summary>
    /// Gets or sets Version
    /// </summary>
    public virtual short Version
    {
        get
        {
            return this.version;
        }
        set
        {
            this.version = value;
        }
    }

    /// <summary>
    /// Gets or sets CreatedBy
    /// </summary>
    public virtual UserReport CreatedBy
    {
        get
        {
            return this.createdby;
        }
        set
        {
            this.createdby = value;
        }
    }

    /// <summary>
    /// Gets or sets CreatedOn
    /// </summary>
    public virtual DateTime CreatedOn
    {
        get
        {
            return this.createdon;
        }
        set
        {
            this.createdon = value;
        }
    }

    /// <summary>
    /// Gets or sets ModifiedBy
    /// </summary>
    public virtual UserReport ModifiedBy
    {
        get
        {
            return this.modifiedby;
        }
        set
        {
            this.modifiedby = value;
        }
    }

    /// <summary>
    /// Gets or sets ModifiedOn
    /// </summary>
    public virtual DateTime ModifiedOn
    {
        get
        {
            return this.modifiedon;
        }
        set
        {
            this.modifiedon = value;
        }
    }

    /// <summary>
    /// Gets or sets DutyPaidPartyBranchId
    /// </summary>
    public virtual int DutyPaidPartyBranchId
    {
        get
        {
            return this.dutypaidpartybranchid;
        }
        set
        {
            this.dutypaidpartybranchid = value;
        }
    }

    /// <summary>
    /// Gets or sets DutyPaidBillNumber
    /// </summary>
    public virtual string DutyPaidBillNumber
    {
        get
        {
            return this.dutypaidbillnumber;
        }
        set
        {
            this.dutypaidbillnumber = value;
        }
    }

    /// <summary>
    /// Gets or sets DutyPaidBillDate
    /// </summary>
    public virtual DateTime DutyPaidBillDate
    {
        get
        {
            return this.dutypaidbilldate;
        }
        set
        {
            this.dutypaidbilldate = value;
        }
    }

    /// <summary>
    /// Gets or sets AmendmentSlNo
    /// </summary>
    public virtual short AmendmentSlNo
    {
        get
        {
            return this.amendmentslno;
        }
        set
        {
            this.amendmentslno = value;
        }
    }

    /// <summary>
    /// Gets or sets MaxPackQuantity
    /// </summary>
    public virtual double MaxPackQuantity
    {
        get
        {
            return this.maxpackquantity;
        }
        set
        {
            this.maxpackquantity = value;
        }
    }

    /// <summary>
    /// Gets or sets FormsReceivedType
    /// </summary>
    public virtual string FormsReceivedType
    {
        get
        {
            return this.formsreceivedtype;
        }
        set
        {
            this.formsreceivedtype = value;
        }
    }

    /// <summary>
    /// Gets or sets FormsReceivedNumber
    /// </summary>
    public virtual string FormsReceivedNumber
    {
        get
        {
            return this.formsreceivednumber;
        }
        set
        {
            this.formsreceivednumber = value;
        }
    }

    /// <summary>
    /// Gets or sets FormsReceivedDate
    /// </summary>
    public virtual DateTime FormsReceivedDate
    {
        get
        {
            return this.formsreceiveddate;
        }
        set
        {
            this.formsreceiveddate = value;
        }
    }

    /// <summary>
    /// Gets or sets FormsReceivedValue
    /// </summary>
    public virtual double FormsReceivedValue
    {
        get
        {
            return this.formsreceivedvalue;
        }
        set
        {
            this.formsreceivedvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets FormsIssuedType
    /// </summary>
    public virtual string FormsIssuedType
    {
        get
        {
            return this.formsissuedtype;
        }
        set
        {
            this.formsissuedtype = value;
        }
    }

    /// <summary>
    /// Gets or sets FormsIssuedNumber
    /// </summary>
    public virtual string FormsIssuedNumber
    {
        get
        {
            return this.formsissuednumber;
        }
        set
        {
            this.formsissuednumber = value;
        }
    }

    /// <summary>
    /// Gets or sets FormsIssuedDate
    /// </summary>
    public virtual DateTime FormsIssuedDate
    {
        get
        {
            return this.formsissueddate;
        }
        set
        {
            this.formsissueddate = value;
        }
    }

    /// <summary>
    /// Gets or sets FormsIssuedValue
    /// </summary>
    public virtual double FormsIssuedValue
    {
        get
        {
            return this.formsissuedvalue;
        }
        set
        {
            this.formsissuedvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemGrossValue
    /// </summary>
    public virtual double TotalItemGrossValue
    {
        get
        {
            return this.totalitemgrossvalue;
        }
        set
        {
            this.totalitemgrossvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemGrossValueFC
    /// </summary>
    public virtual double TotalItemGrossValueFC
    {
        get
        {
            return this.totalitemgrossvaluefc;
        }
        set
        {
            this.totalitemgrossvaluefc = value;
        }
    }

    /// <summary>
    /// Gets or sets ToCountry
    /// </summary>
    public virtual CountryReport ToCountry
    {
        get
        {
            return this.tocountry;
        }
        set
        {
            this.tocountry = value;
        }
    }

    /// <summary>
    /// Gets or sets DocumentRealisationValueFC
    /// </summary>
    public virtual double DocumentRealisationValueFC
    {
        get
        {
            return this.documentrealisationvaluefc;
        }
        set
        {
            this.documentrealisationvaluefc = value;
        }
    }

    /// <summary>
    /// Gets or sets ServiceTaxAmount
    /// </summary>
    public virtual double ServiceTaxAmount
    {
        get
        {
            return this.servicetaxamount;
        }
        set
        {
            this.servicetaxamount = value;
        }
    }

    /// <summary>
    /// Gets or sets PartyReferenceNumber
    /// </summary>
    public virtual string PartyReferenceNumber
    {
        get
        {
            return this.partyreferencenumber;
        }
        set
        {
            this.partyreferencenumber = value;
        }
    }

    /// <summary>
    /// Gets or sets PartyReferenceDate
    /// </summary>
    public virtual DateTime PartyReferenceDate
    {
        get
        {
            return this.partyreferencedate;
        }
        set
        {
            this.partyreferencedate = value;
        }
    }

    /// <summary>
    /// Gets or sets RequiredDeliveryDate
    /// </summary>
    public virtual DateTime RequiredDeliveryDate
    {
        get
        {
            return this.requireddeliverydate;
        }
        set
        {
            this.requireddeliverydate = value;
        }
    }

    /// <summary>
    /// Gets or sets TermsSet
    /// </summary>
    public virtual TermsSetReport TermsSet
    {
        get
        {
            return this.termsset;
        }
        set
        {
            this.termsset = value;
        }
    }

    /// <summary>
    /// Gets or sets VoucherId.
    /// </summary>
    public virtual int VoucherId
    {
        get
        {
            return this.voucherid;
        }

        set
        {
            this.voucherid = value;
        }
    }

    /// <summary>
    /// Gets or sets MMHeadLinkVoucherDTO details
    /// </summary>
    public virtual List<MMHeadLinkVoucherDTO> MMHeadLinkVoucherDTO
    {
        get
        {
            return this.voucher;
        }

        set
        {
            this.voucher = value;
        }
    }

    /// <summary>
    /// Gets or sets AsSuchDocumentAnnexureDTO details
    /// </summary>
    public virtual List<AsSuchDocumentAnnexureDTO> AsSuchDocumentAnnexureDTO
    {
        get
        {
            return this.assuchdocumentannexturedto;
        }

        set
        {
            this.assuchdocumentannexturedto = value;
        }
    }

    /// <summary>
    /// Gets or sets DespatchedOn
    /// </summary>
    public virtual DateTime DespatchedOn
    {
        get
        {
            return this.despatchedon;
        }

        set
        {
            this.despatchedon = value;
        }
    }

    public string LRPaymentTypeName { get; set; }

    /// <summary>
    /// Gets or sets LRPaymentType
    /// </summary>
    public virtual byte LRPaymentType
    {
        get
        {
            return this.lrpaymenttype;
        }
        // LRPaymentTypeName is an auto-property filled only by this setter. The field starts at 1,
        // but the name stays null until LRPaymentType is assigned.
        set
        {
            this.lrpaymenttype = value;
            // The byte is read as MMHeadLRPaymentTypeName. An undefined value prints as its
            // number.
            this.LRPaymentTypeName = ((Gb4EnumDTO.MMHeadLRPaymentTypeName)this.lrpaymenttype).ToString();
        }
    }

    /// <summary>
    /// Gets or sets ExciseRegister
    /// </summary>
    public virtual ExciseReport ExciseRegister
    {
        get
        {
            return this.exciseregister;
        }
        set
        {
            this.exciseregister = value;
        }
    }

    /// <summary>
    /// Gets or sets ExciseRegisterLastNo
    /// </summary>
    public virtual int ExciseRegisterLastNo
    {
        get
        {
            return this.exciseregisterlastno;
        }
        set
        {
            this.exciseregisterlastno = value;
        }
    }

    public DateTime LastValidTill
    {
        get
        {
            return this.lastvalidtill;
        }

        set
        {
            this.lastvalidtill = value;
        }
    }

    /// <summary>
    /// Gets or sets StockPosting
    /// </summary>
    public virtual byte StockPosting
    {
        get
        {
            return this.stockposting;
        }
        set
        {
            this.stockposting = value;
        }
    }
    /// <summary>
    /// Gets or sets FromQualityType
    /// </summary>
    public virtual byte FromQualityType
    {
        get
        {
            return this.fromqualitytype;
        }
        set
        {
            this.fromqualitytype = value;
        }
    }

    /// <summary>
    /// Gets or sets ToQualityType
    /// </summary>
    public virtual byte ToQualityType
    {
        get
        {
            return this.toqualitytype;
        }
        set
        {
            this.toqualitytype = value;
        }
    }

    /// <summary>
    /// Gets or sets LRAmount
    /// </summary>
    public virtual double LRAmount
    {
        get
        {
            return this.lramount;
        }
        set
        {
            this.lramount = value;
        }
    }
    /// <summary>
    /// Gets or sets LRBilledNumber
    /// </summary>
    public virtual string LRBilledNumber
    {
        get
        {
            return this.lrbillednumber;
        }
        set
        {
            this.lrbillednumber = value;
        }
    }

    /// <summary>
    /// Gets or sets GenerateAllocation
    /// </summary>
    public virtual MAllocationReport GenerateAllocation
    {
        get
        {
            return this.generateallocation;
        }
        set
        {
            this.generateallocation = value;
        }
    }


    /// <summary>
    /// Gets or sets EffectiveFrom
    /// </summary>
    public virtual DateTime EffectiveFrom
    {
        get
        {
            return this.effectivefrom;
        }
        set
        {
            this.effectivefrom = value;
        }
    }

    /// <summary>
    /// Gets or sets EffectiveTo
    /// </summary>
    public virtual DateTime EffectiveTo
    {
        get
        {
            return this.effectiveto;
        }
        set
        {
            this.effectiveto = value;
        }
    }

    /// <summary>
    /// Gets or sets RevisionNumber
    /// </summary>
    public virtual string RevisionNumber
    {
        get
        {
            return this.revisionnumber;
        }
        set
        {
            this.revisionnumber = value;
        }
    }

    /// <summary>
    /// Gets or sets RevisionDate
    /// </summary>
    public virtual DateTime RevisionDate
    {
        get
        {
            return this.revisiondate;
        }
        set
        {
            this.revisiondate = value;
        }
    }

    /// <summary>
    /// Gets or sets RevisedFromDocumentId.
    /// </summary>
    public virtual int RevisedFromDocumentId
    {
        get
        {
            return this.revisedfromdocumentid;
        }

        set
        {
            this.revisedfromdocumentid = value;
        }
    }

    /// <summary>
    /// Gets or sets RevisedTodocumentId.
    /// </summary>
    public virtual int RevisedTodocumentId
    {
        get
        {
            return this.revisedtodocumentid;
        }

        set
        {
            this.revisedtodocumentid = value;
        }
    }

    /// <summary>
    /// Gets or sets PrimaryDocumentId.
    /// </summary>
    public virtual int PrimaryDocumentId
    {
        get
        {
            return this.primarydocumentid;
        }

        set
        {
            this.primarydocumentid = value;
        }
    }

    /// <summary>
    /// Gets or sets DocumentStatus
    /// </summary>
    public virtual byte DocumentStatus
    {
        get
        {
            return this.documentstatus;
        }
        set
        {
            this.documentstatus = value;
        }
    }

    /// <summary>
    /// Gets or sets DocumentType
    /// </summary>
    public virtual byte DocumentType
    {
        get
        {
            return this.documenttype;
        }
        set
        {
            this.documenttype = value;
        }
    }

    /// <summary>
    /// Gets or sets IsStandardBill
    /// </summary>
    public virtual byte IsStandardBill
    {
        get
        {
            return this.isstandardbill;
        }
        set
        {
            this.isstandardbill = value;
        }
    }

    /// <summary>
    /// Gets or sets IsSeparateBill
    /// </summary>
    public virtual byte IsSeparateBill
    {
        get
        {
            return this.isseparatebill;
        }
        set
        {
            this.isseparatebill = value;
        }
    }

    /// <summary>
    /// Gets or sets ShipToParty
    /// </summary>
    public virtual PartyReport ShipToParty
    {
        get
        {
            return this.shiptoparty;
        }
        set
        {
            this.shiptoparty = value;
        }
    }

    /// <summary>
    /// Gets or sets ShipToPartyBranch
    /// </summary>
    public virtual PartyBranchReport ShipToPartyBranch
    {
        get
        {
            return this.shiptopartybranch;
        }
        set
        {
            this.shiptopartybranch = value;
        }
    }

    /// <summary>
    /// Gets or sets ContractType
    /// </summary>
    public virtual GcmReport ContractType
    {
        get
        {
            return this.contracttype;
        }
        set
        {
            this.contracttype = value;
        }
    }

    /// <summary>
    /// Gets or sets BookingReportDTO details
    /// </summary>
    public virtual List<BookingReportDTO> BookingReportDTO
    {
        get
        {
            return this.bookingreportdto;
        }

        set
        {
            this.bookingreportdto = value;
        }
    }

    /// <summary>
    /// Gets or sets BankDetailsDTO details
    /// </summary>
    public virtual List<BankDetailsDTO> BankDetailsDTO
    {
        get
        {
            return this.bankdetailsdto;
        }

        set
        {
            this.bankdetailsdto = value;
        }
    }

    /// <summary>
    /// Gets or sets PreviousMonthName
    /// </summary>
    public string PreviousMonthName
    {
        get
        {
            return this.previousmonthname;
        }

        set
        {
            this.previousmonthname = value;
        }
    }

    /// <summary>
    /// Gets or sets CurrentMonthName
    /// </summary>
    public string CurrentMonthName
    {
        get
        {
            return this.currentmonthname;
        }

        set
        {
            this.currentmonthname = value;
        }
    }

    /// <summary>
    /// Gets or sets ContainerNo 
    /// </summary>
    public string ContainerNo
    {
        get
        {
            return this.containerno;
        }

        set
        {
            this.containerno = value;
        }
    }

    /// <summary>
    /// Gets or sets SwaachBharathAmount
    /// </summary>
    public virtual double SwaachBharathAmount
    {
        get
        {
            return this.swaachbharathamount;
        }
        set
        {
            this.swaachbharathamount = value;
        }
    }

    /// <summary>
    /// Gets or sets KrishiKalyanAmount
    /// </summary>
    public virtual double KrishiKalyanAmount
    {
        get
        {
            return this.krishikalyanamount;
        }
        set
        {
            this.krishikalyanamount = value;
        }
    }

    /// <summary>
    /// Gets or sets CODAmount
    /// </summary>
    public virtual double CODAmount
    {
        get
        {
            return this.codamount;
        }
        set
        {
            this.codamount = value;
        }
    }

    /// <summary>
    /// Gets or sets AREType
    /// </summary>
    public virtual byte AREType
    {
        get
        {
            return this.aretype;
        }
        set
        {
            this.aretype = value;
        }
    }

    /// <summary>
    /// Gets or sets ARENumber
    /// </summary>
    public virtual string ARENumber
    {
        get
        {
            return this.arenumber;
        }
        set
        {
            this.arenumber = value;
        }
    }

    /// <summary>
    /// Gets or sets AREDate
    /// </summary>
    public virtual DateTime AREDate
    {
        get
        {
            return this.aredate;
        }
        set
        {
            this.aredate = value;
        }
    }

    /// <summary>
    /// Gets or sets Total Assesable Value
    /// </summary>
    public double TotalAssesableValue
    {
        get
        {
            return this.totalassesablevalue;
        }
        set
        {
            this.totalassesablevalue = value;
        }
    }

    /// <summary>
    /// Gets or sets Total CGST & SGST Amount
    /// </summary>
    public double TotalCGSTSGST
    {
        get
        {
            return this.totalcgstsgst;
        }
        set
        {
            this.totalcgstsgst = value;
        }
    }

    /// <summary>
    /// Gets or sets Total Assesable Value in Words
    /// </summary>
    public string TotalAssesableValueWords
    {
        // Supplied by the caller. No setter in this class derives it from TotalAssesableValue.
        get
        {
            return this.totalassesablevaluewords;
        }
        set
        {
            this.totalassesablevaluewords = value;
        }
    }

    /// <summary>
    /// Gets or sets Total CGST & SGST Value in Words
    /// </summary>
    public string TotalCGSTSGSTWords
    {
        // Supplied by the caller. It is not derived from TotalCGSTSGST.
        get
        {
            return this.totalcgstcsgstwords;
        }
        set
        {
            this.totalcgstcsgstwords = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalGSTTAXVALCalculatedValue
    /// </summary>
    public double TotalGSTTAXVALCalculatedValue
    {
        get
        {
            return this.totalgsttaxvalcalculatedvalue;
        }
        set
        {
            this.totalgsttaxvalcalculatedvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets GSTTAXVALCalculatedValueInWords
    /// </summary>
    public string GSTTAXVALCalculatedValueInWords
    {
        // Stored as given. Unlike the fields handled by the Currency setter, none of the GST
        // in-words strings is computed here.
        get
        {
            return this.gsttaxvalcalculatedvalueinwords;
        }
        set
        {
            this.gsttaxvalcalculatedvalueinwords = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalCGSTVALCalculatedValue
    /// </summary>
    public double TotalCGSTVALCalculatedValue
    {
        get
        {
            return this.totalcgstvalcalculatedvalue;
        }
        set
        {
            this.totalcgstvalcalculatedvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets CGSTVALCalculatedValueInWords
    /// </summary>
    public string CGSTVALCalculatedValueInWords
    {
        get
        {
            return this.cgstvalcalculatedvalueinwords;
        }
        set
        {
            this.cgstvalcalculatedvalueinwords = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalSGSTVALCalculatedValue
    /// </summary>
    public double TotalSGSTVALCalculatedValue
    {
        get
        {
            return this.totalsgstvalcalculatedvalue;
        }
        set
        {
            this.totalsgstvalcalculatedvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets SGSTVALCalculatedValueInWords
    /// </summary>
    public string SGSTVALCalculatedValueInWords
    {
        get
        {
            return this.sgstvalcalculatedvalueinwords;
        }
        set
        {
            this.sgstvalcalculatedvalueinwords = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalIGSTVALCalculatedValue
    /// </summary>
    public double TotalIGSTVALCalculatedValue
    {
        get
        {
            return this.totaligstvalcalculatedvalue;
        }
        set
        {
            this.totaligstvalcalculatedvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets IGSTVALCalculatedValueInWords
    /// </summary>
    public string IGSTVALCalculatedValueInWords
    {
        get
        {
            return this.igstvalcalculatedvalueinwords;
        }
        set
        {
            this.igstvalcalculatedvalueinwords = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalUGSTVALCalculatedValue
    /// </summary>
    public double TotalUGSTVALCalculatedValue
    {
        get
        {
            return this.totalugstvalcalculatedvalue;
        }
        set
        {
            this.totalugstvalcalculatedvalue = value;
        }
    }

    /// <summary>
    /// Gets or sets UGSTVALCalculatedValueInWords
    /// </summary>
    public string UGSTVALCalculatedValueInWords
    {
        get
        {
            return this.ugstvalcalculatedvalueinwords;
        }
        set
        {
            this.ugstvalcalculatedvalueinwords = value;
        }
    }

    /// <summary>
    /// Gets or sets TotalItemNetCostValue
    /// </summary>
    public double TotalItemNetCostValue
    {
        get
        {
            return this.totalitemnetcostvalue;
        }
        set
        {
            this.totalitemnetcostvalue = value;
        }
    }

    public virtual List<SOLVOFENSummaryDTO> SOLVOFENSummaryDTO
    {
        get
        {
            return this.hsnsummary;
        }

        set
        {
            this.hsnsummary = value;
        }
    }

    public virtual List<TAXSummaryDTO> TAXSummaryDTO
    {
        get
        {
            return this.taxsummary;
        }

        set
        {
            this.taxsummary = value;
        }
    }

    public virtual List<MMDocumentVoucherInstrumentDTO> MMDocumentVoucherInstrumentDTO
    {
        get
        {
            return this.voucherinstrument;
        }
        set
        {
            this.voucherinstrument = value;
        }
    }

  
    /// <summary>
    /// Gets or sets DeliveryTermType
    /// </summary>
    public  virtual byte DeliveryTermType { get; set; }
 

    /// <summary>
    /// Gets or sets Vessel No
    /// </summary>
    public virtual string VesselNo { get; set; }

    /// <summary>
    /// Gets or sets PreCarriage
    /// </summary>
    public virtual string PreCarriage { get; set; }

    /// <summary>
    /// Gets or sets Pack Description
    /// </summary>
    public virtual string PackDescription { get; set; }

    /// <summary>
    /// Gets or sets EBNumber
    /// </summary>
    public virtual string EBNumber { get; set; }

    /// <summary>
    /// Gets or sets Bill Value
    /// </summary>
    public virtual double BillValue { get; set; }

    /// <summary>
    /// Gets or sets Doc Date
    /// </summary>
    public virtual string DocDate { get; set; }

    /// <summary>
    /// Gets or sets Ref Date
    /// </summary>
    public virtual string RefDate { get; set; }

    /// <summary>
    /// Gets or sets Pt  Ref Date
    /// </summary>
    public virtual string PtRefDate { get; set; }

    /// <summary>
    /// Gets or sets Create On
    /// </summary>
    public virtual string CreateOn { get; set; }

    /// <summary>
    /// Gets or sets Modi On
    /// </summary>
    public virtual string ModiOn { get; set; }

    /// <summary>
    /// Gets or sets Despatch On
    /// </summary>
    public virtual string DespatchOn { get; set; }

    /// <summary>
    /// Gets or sets AcPostDebit
    /// </summary>
    public virtual double AcPostDebit { get; set; }

    /// <summary>
    /// Gets or sets AcPostCredit
    /// </summary>
    public virtual double AcPostCredit { get; set; }

    /// <summary>
    /// Gets or sets AcPostOpening
    /// </summary>
    public virtual double AcPostOpening { get; set; }

    /// <summary>
    /// Gets or sets AcPostClosing
    /// </summary>
    public virtual double AcPostClosing { get; set; }

    /// <summary>
    /// Gets or sets FreightType
    /// </summary>
    public virtual byte FreightType { get; set; }

    /// <summary>
    /// Gets or sets OULevelDefaultBankAccountNumber
    /// </summary>
    public string OULevelDefaultBankAccountNumber { get; set; }

    /// <summary>
    /// Gets or sets OULevelDefaultBankAccountType
    /// </summary>
    public string OULevelDefaultBankAccountType { get; set; }

    /// <summary>
    /// Gets or sets OULevelDefaultBankAccountIFSCCode
    /// </summary>
    public string OULevelDefaultBankAccountIFSCCode { get; set; }

    /// <summary>
    /// This is a short, while the other OU-level bank fields are strings.
    /// </summary>
    public short OULevelDefaultBankAccountBankType { get; set; }

    /// <summary>
    /// Gets or sets OULevelDefaultBank
    /// </summary>
    public string OULevelDefaultBank { get; set; }

    /// <summary>
    /// Gets or sets OULevelDefaultBankName
    /// </summary>
    public string OULevelDefaultBankName { get; set; }

    /// <summary>
    /// Gets or sets OULevelDefaultBankBranch
    /// </summary>
    public string OULevelDefaultBankBranch { get; set; }

    /// <summary>
    /// Gets or sets OULevelDefaultBankBranchName
    /// </summary>
    public string OULevelDefaultBankBranchName { get; set; }

    /// <summary>
    /// Gets or sets OULevelDefaultBankSwiftCode
    /// </summary>
    public string OULevelDefaultBankSwiftCode { get; set; }

    /// <summary>
    /// Gets or sets insuranceid
    /// </summary>
    public int InsuranceId { get; set; }

    /// <summary>
    /// Gets or sets insuranceinsurancetype
    /// </summary>
    public byte InsuranceInsuranceType { get; set; }

    /// <summary>
    /// Gets or sets insurancepolicynumber
    /// </summary>
    public string InsurancePolicyNumber { get; set; }

    /// <summary>
    /// Gets or sets insurancevehicleid
    /// </summary>
    public int InsuranceVehicleId { get; set; }

    /// <summary>
    /// Gets or sets insurancevehiclenumber
    /// </summary>
    public string InsuranceVehicleNumber { get; set; }

    /// <summary>
    /// Gets or sets insurancepartyid
    /// </summary>
    public int InsurancePartyId { get; set; }

    /// <summary>
    /// Gets or sets insurancepartycode
    /// </summary>
    public string InsurancePartyCode { get; set; }

    /// <summary>
    /// Gets or sets insurancepartyname
    /// </summary>
    public string InsurancePartyName { get; set; }

    /// <summary>
    /// Gets or sets insurancestartdate
    /// </summary>
    public DateTime InsuranceStartDate { get; set; }

    /// <summary>
    /// Gets or sets insuranceenddate
    /// </summary>
    public DateTime InsuranceEndDate { get; set; }

    /// <summary>
    /// Gets or sets insurancecoverageamount
    /// </summary>
    public decimal InsuranceCoverageAmount { get; set; }

    /// <summary>
    /// Gets or sets insurancepremiumamount
    /// </summary>
    public decimal InsurancePremiumAmount { get; set; }

    /// <summary>
    /// Gets or sets insuranceperiodtype
    /// </summary>
    public byte InsurancePeriodType { get; set; }

    /// <summary>
    /// Gets or sets insurancelastpaidon
    /// </summary>
    public DateTime InsuranceLastPaidOn { get; set; }

    /// <summary>
    /// Gets or sets insurancelastpaidtill
    /// </summary>
    public DateTime InsuranceLastPaidTill { get; set; }

    /// <summary>
    /// Gets or sets insurancepremiumdueon
    /// </summary>
    public DateTime InsurancePremiumDueOn { get; set; }

    /// <summary>
    /// Gets or sets insurancestatus
    /// </summary>
    public byte InsuranceStatus { get; set; }

    /// <summary>
    /// Gets or sets insuranceremarks
    /// </summary>
    public string InsuranceRemarks { get; set; }

    /// <summary>
    /// Gets or sets BlNumber
    /// </summary>
    public string BlNumber { get; set; }

    /// <summary>
    /// Gets or sets BlDate
    /// </summary>
    public DateTime BlDate { get; set; }

    /// <summary>
    /// Gets or sets SbNumber
    /// </summary>
    public string SbNumber { get; set; }

    /// <summary>
    /// Gets or sets SBDate
    /// </summary>
    public DateTime SbDate { get; set; }

    /// <summary>
    /// Gets or sets CExciseseAlNo
    /// </summary>
    public string CExciseseAlNo { get; set; }

    /// <summary>
    /// Gets or sets BottleSealNo
    /// </summary>
    public string BottleSealNo { get; set; }

    /// <summary>
    /// Gets or sets CartonDescription
    /// </summary>
    public string CartonDescription { get; set; }

    /// <summary>
    /// Gets or sets CartonMarks
    /// </summary>
    public string CartonMarks { get; set; }

    /// <summary>
    /// Gets or sets ReceiptPlace
    /// </summary>
    public string ReceiptPlace { get; set; }

    /// <summary>
    /// Gets or sets InsuranceType
    /// </summary>
    public byte InsuranceType { get; set; }

    /// <summary>
    /// Gets or sets LCId
    /// </summary>
    public int LCId { get; set; }

    /// <summary>
    /// Gets or sets LCEntryNumber
    /// </summary>
    public string LCEntryNumber { get; set; }

    /// <summary>
    /// Gets or sets LCEntryDate
    /// </summary>
    public DateTime LCEntryDate { get; set; }

    /// <summary>
    /// Gets or sets LCReferenceNumber
    /// </summary>
    public string LCReferenceNumber { get; set; }

    /// <summary>
    /// Gets or sets LCReferenceDate
    /// </summary>
    public DateTime LCReferenceDate { get; set; }

    /// <summary>
    /// Gets or sets LCPartyId
    /// </summary>
    public int LCPartyId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyCode
    /// </summary>
    public string LCPartyCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyName
    /// </summary>
    public string LCPartyName { get; set; }

    /// <summary>
    /// Gets or sets LCPartyShortName
    /// </summary>
    public string LCPartyShortName { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchId
    /// </summary>
    public int LCPartyBranchId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchCode
    /// </summary>
    public string LCPartyBranchCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchName
    /// </summary>
    public string LCPartyBranchName { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchShortName
    /// </summary>
    public string LCPartyBranchShortName { get; set; }
    
    /// <summary>
    /// Gets or sets LCPartyBranchAddressId
    /// </summary>
    public int LCPartyBranchAddressId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressLine1
    /// </summary>
    public string LCPartyBranchAddressLine1 { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressLine2
    /// </summary>
    public string LCPartyBranchAddressLine2 { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressLine3
    /// </summary>
    public string LCPartyBranchAddressLine3 { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressLine4
    /// </summary>
    public string LCPartyBranchAddressLine4 { get; set; }
    
    /// <summary>
    /// Gets or sets LCPartyBranchAddressLine5
    /// </summary>
    public string LCPartyBranchAddressLine5 { get; set; }
    
    /// <summary>
    /// Gets or sets LCPartyBranchAddressAddressNature
    /// </summary>
    public byte LCPartyBranchAddressAddressNature { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressAddressType
    /// </summary>
    public byte LCPartyBranchAddressAddressType { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressExciseCircle
    /// </summary>
    public string LCPartyBranchAddressExciseCircle { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressExciseCodeNumber
    /// </summary>
    public string LCPartyBranchAddressExciseCodeNumber { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressExciseCollectrate
    /// </summary>
    public string LCPartyBranchAddressExciseCollectrate { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressExciseDivision
    /// </summary>
    public string LCPartyBranchAddressExciseDivision { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressExciseNotification
    /// </summary>
    public string LCPartyBranchAddressExciseNotification { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressExciseRange
    /// </summary>
    public string LCPartyBranchAddressExciseRange { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressExciseRegisterNumber
    /// </summary>
    public string LCPartyBranchAddressExciseRegisterNumber { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressFax
    /// </summary>
    public string LCPartyBranchAddressFax { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressGeoCode
    /// </summary>
    public string LCPartyBranchAddressGeoCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressMail
    /// </summary>
    public string LCPartyBranchAddressMail { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressMobile
    /// </summary>
    public string LCPartyBranchAddressMobile { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressObjectTypeId
    /// </summary>
    public int LCPartyBranchAddressObjectTypeId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressPAN
    /// </summary>
    public string LCPartyBranchAddressPAN { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressPhone
    /// </summary>
    public string LCPartyBranchAddressPhone { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressServiceTaxNumber
    /// </summary>
    public string LCPartyBranchAddressServiceTaxNumber { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressTAN
    /// </summary>
    public string LCPartyBranchAddressTAN { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressVATCSTNumber
    /// </summary>
    public string LCPartyBranchAddressVATCSTNumber { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressVATTINNumber
    /// </summary>
    public string LCPartyBranchAddressVATTINNumber { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressWeb
    /// </summary>
    public string LCPartyBranchAddressWeb { get; set; }
    
    /// <summary>
    /// Gets or sets LCPartyBranchAddressObjectId
    /// </summary>
    public int LCPartyBranchAddressObjectId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressZipCode
    /// </summary>
    public string LCPartyBranchAddressZipCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressCityName
    /// </summary>
    public string LCPartyBranchAddressCityName { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressCityId
    /// </summary>
    public int LCPartyBranchAddressCityId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressCityCode
    /// </summary>
    public string LCPartyBranchAddressCityCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressCountryName
    /// </summary>
    public string LCPartyBranchAddressCountryName { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressCountryCode
    /// </summary>
    public string LCPartyBranchAddressCountryCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressCountryId
    /// </summary>
    public int LCPartyBranchAddressCountryId { get; set; }
    
    /// <summary>
    /// Gets or sets LCPartyBranchAddressStandardRegionId
    /// </summary>
    public int LCPartyBranchAddressStandardRegionId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStandardRegionName
    /// </summary>
    public string LCPartyBranchAddressStandardRegionName { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStandardRegionCode
    /// </summary>
    public string LCPartyBranchAddressStandardRegionCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressGSTIN
    /// </summary>
    public string LCPartyBranchAddressGSTIN { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStateId
    /// </summary>
    public int LCPartyBranchAddressStateId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStateCode
    /// </summary>
    public string LCPartyBranchAddressStateCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStateName
    /// </summary>
    public string LCPartyBranchAddressStateName { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStateGSTStateCode
    /// </summary>
    public string LCPartyBranchAddressStateGSTStateCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStateTINStart
    /// </summary>
    public string LCPartyBranchAddressStateTINStart { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStateCountryId
    /// </summary>
    public int LCPartyBranchAddressStateCountryId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStateCountryCode
    /// </summary>
    public string LCPartyBranchAddressStateCountryCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBranchAddressStateCountryName
    /// </summary>
    public string LCPartyBranchAddressStateCountryName { get; set; }
      
    /// <summary>
    /// Gets or sets LCNo
    /// </summary>
    public string LCNo { get; set; }

    /// <summary>
    /// Gets or sets LCDate
    /// </summary>
    public DateTime LCDate { get; set; }

    /// <summary>
    /// Gets or sets LCDescription
    /// </summary>
    public string LCDescription { get; set; }
    
    /// <summary>
    /// Gets or sets LCCurrencyId
    /// </summary>
    public int LCCurrencyId { get; set; }
    
    /// <summary>
    /// Gets or sets LCCurrencyCode
    /// </summary>
    public string LCCurrencyCode { get; set; }

    /// <summary>
    /// Gets or sets LCCurrencySymbol
    /// </summary>
    public string LCCurrencySymbol { get; set; }

    /// <summary>
    /// Gets or sets LCCurrencyName
    /// </summary>
    public string LCCurrencyName { get; set; }

    /// <summary>
    /// Gets or sets LCAmount
    /// </summary>
    public decimal LCAmount { get; set; }
    
    /// <summary>
    /// Gets or sets LCType
    /// </summary>
    public byte LCType { get; set; }

    /// <summary>
    /// Gets or sets LCExpiryDate
    /// </summary>
    public DateTime LCExpiryDate { get; set; }
    
    /// <summary>
    /// Gets or sets LCIsPartialShipment
    /// </summary>
    public byte LCIsPartialShipment { get; set; }

    /// <summary>
    /// Gets or sets LCMarkAndNos
    /// </summary>
    public string LCMarkAndNos { get; set; }
    
    /// <summary>
    /// Gets or sets LCFright
    /// </summary>
    public byte LCFright { get; set; }

    /// <summary>
    /// Gets or sets LCFrieghtTerms
    /// </summary>
    public string LCFrieghtTerms { get; set; }

    /// <summary>
    /// Gets or sets LCOurBankAccountId
    /// </summary>
    public int LCOurBankAccountId { get; set; }

    /// <summary>
    /// Gets or sets LCOurBankAccountCode
    /// </summary>
    public string LCOurBankAccountCode { get; set; }

    /// <summary>
    /// Gets or sets LCOurBankAccountName
    /// </summary>
    public string LCOurBankAccountName { get; set; }
    
    /// <summary>
    /// Gets or sets LCPartyBankId
    /// </summary>
    public int LCPartyBankId { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBankCode
    /// </summary>
    public string LCPartyBankCode { get; set; }

    /// <summary>
    /// Gets or sets LCPartyBankName
    /// </summary>
    public string LCPartyBankName { get; set; }

    /// <summary>
    /// Gets or sets LCPayType
    /// </summary>
    public byte LCPayType { get; set; }

    /// <summary>
    /// Gets or sets LCNoOfDays
    /// </summary>
    public decimal LCNoOfDays { get; set; }
    
    /// <summary>
    /// Gets or sets LCOrigin
    /// </summary>
    public string LCOrigin { get; set; }
    
    /// <summary>
    /// Gets or sets LCDestination
    /// </summary>
    public string LCDestination { get; set; }
    
    /// <summary>
    /// Gets or sets LCPrecarriage
    /// </summary>
    public string LCPrecarriage { get; set; }
    
    /// <summary>
    /// Gets or sets LCReceiptPlace
    /// </summary>
    public string LCReceiptPlace { get; set; }

    /// <summary>
    /// Gets or sets LCVesselNo
    /// </summary>
    public string LCVesselNo { get; set; }

    /// <summary>
    /// Gets or sets LCLoadPort
    /// </summary>
    public string LCLoadPort { get; set; }

    /// <summary>
    /// Gets or sets LCDischargePort
    /// </summary>
    public string LCDischargePort { get; set; }

    /// <summary>
    /// Gets or sets LCFinalDestination
    /// </summary>
    public string LCFinalDestination { get; set; }

    /// <summary>
    /// Gets or sets LCPaymentRemarks
    /// </summary>
    public string LCPaymentRemarks { get; set; }

    /// <summary>
    /// Gets or sets LCDeliveryRemarks
    /// </summary>
    public string LCDeliveryRemarks { get; set; }
   
    /// <summary>
    /// Gets or sets LCConVersionRate
    /// </summary>
    public decimal LCConVersionRate { get; set; }

    /// <summary>
    /// Gets or sets LCEnteredConversionRate
    /// </summary>
    public decimal LCEnteredConversionRate { get; set; }

    /// <summary>
    /// Gets or sets LCOpenUtilised
    /// </summary>
    public decimal LCOpenUtilised { get; set; }

    /// <summary>
    /// Gets or sets LCUtilised
    /// </summary>
    public decimal LCUtilised { get; set; }

    /// <summary>
    /// Gets or sets LCFluctuation
    /// </summary>
    public decimal LCFluctuation { get; set; }
   
    /// <summary>
    /// Gets or sets LCNature
    /// </summary>
    public byte LCNature { get; set; }

    /// <summary>
    /// Gets or sets LCTranshipment
    /// </summary>
    public byte LCTranshipment { get; set; }

    /// <summary>
    /// Gets or sets LCTransActionLCType
    /// </summary>
    public byte LCTransActionLCType { get; set; }
    /// <summary>
    /// Gets or sets PartyBankCode
    /// </summary>
    public string PartyBankCode { get; set; }

    /// <summary>
    /// Gets or sets PartyBankName
    /// </summary>
    public string PartyBankName { get; set; }

    /// <summary>
    /// Gets or sets LicenseId
    /// </summary>
    public int LicenseId { get; set; }

    /// <summary>
    ///  Gets or sets FreightRemarks
    /// </summary>
    public string FreightRemarks { get; set; }

    /// <summary>
    ///  Gets or sets TotalNetValueUnRounded
    /// </summary>
    public double TotalNetValueUnRounded { get; set; }

    private List<MMHeadWithCostingReportDTO> mmheadwithcostingreportarray;
    
    /// <summary>
    /// Gets or sets MMHead With Costing Report
    /// </summary>
    public List<MMHeadWithCostingReportDTO> MMHeadWithCostingReportArray
    {
        get
        {
            return this.mmheadwithcostingreportarray;
        }

        set
        {
            this.mmheadwithcostingreportarray = value;
        }
    }

    private List<MMHeadBillSummaryDTO> mmheadbillsummarydtos;

    /// <summary>
    /// Gets or sets MMHead BillSummary Report
    /// </summary>
    public List<MMHeadBillSummaryDTO> MMheadBillSummaryDTOs
    {
        get
        {
            return this.mmheadbillsummarydtos;
        }

        set
        {
            this.mmheadbillsummarydtos = value;
        }
    }

    /// <summary>
    /// Gets or sets ExemptionId
    /// </summary>
    public int ExemptionId { get; set; }

    /// <summary>
    /// Gets or sets ExemptionNumber
    /// </summary>
    public string ExemptionNumber { get; set; }

    /// <summary>
    /// Gets or sets ExemptionDate
    /// </summary>
    public DateTime ExemptionDate { get; set; }

    /// <summary>
    /// Gets or sets ExemptionReferenceNumber
    /// </summary>
    public string ExemptionReferenceNumber { get; set; }

    /// <summary>
    /// Gets or sets ExemptionReferenceDate
    /// </summary>
    public DateTime ExemptionReferenceDate { get; set; }

    /// <summary>
    /// Gets or sets ExemptionPartyReferenceNumber
    /// </summary>
    public string ExemptionPartyReferenceNumber { get; set; }

    /// <summary>
    /// Gets or sets ExemptionPartyRefernceDate
    /// </summary>
    public DateTime ExemptionPartyRefernceDate { get; set; }

    /// <summary>
    /// Gets or sets ExemptionPartyId
    /// </summary>
    public int ExemptionPartyId { get; set; }

    /// <summary>
    /// Gets or sets ExemptionPartyCode
    /// </summary>
    public string ExemptionPartyCode { get; set; }

    /// <summary>
    /// Gets or sets ExemptionPartyName
    /// </summary>
    public string ExemptionPartyName { get; set; }

    /// <summary>
    /// Gets or sets ExemptionPartyBranchId
    /// </summary>
    public int ExemptionPartyBranchId { get; set; }

    /// <summary>
    /// Gets or sets ExemptionPartyBranchCode
    /// </summary>
    public string ExemptionPartyBranchCode { get; set; }

    /// <summary>
    /// Gets or sets ExemptionPartyBranchName
    /// </summary>
    public string ExemptionPartyBranchName { get; set; }

    /// <summary>
    /// Gets or sets ExemptionTypeId
    /// </summary>
    public int ExemptionTypeId { get; set; }

    /// <summary>
    /// Gets or sets ExemptionTypeCode
    /// </summary>
    public string ExemptionTypeCode { get; set; }

    /// <summary>
    /// Gets or sets ExemptionTypeName
    /// </summary>
    public string ExemptionTypeName { get; set; }

    /// <summary>
    /// Gets or sets ExemptionValidFrom
    /// </summary>
    public DateTime ExemptionValidFrom { get; set; }

    /// <summary>
    /// Gets or sets ExemptionValidTo
    /// </summary>
    public DateTime ExemptionValidTo { get; set; }

    /// <summary>
    /// Gets or sets ExemptionAmount
    /// </summary>
    public decimal ExemptionAmount { get; set; }

    /// <summary>
    /// Gets or sets ExemptionOpeningValue
    /// </summary>
    public decimal ExemptionOpeningValue { get; set; }

    /// <summary>
    /// Gets or sets ExemptionOpeningBalance
    /// </summary>
    public decimal ExemptionOpeningBalance { get; set; }

    /// <summary>
    /// Gets or sets ExemptionAvailed
    /// </summary>
    public decimal ExemptionAvailed { get; set; }

    /// <summary>
    /// Gets or sets ExemptionBalance
    /// </summary>
    public decimal ExemptionBalance { get; set; }

    /// <summary>
    /// Gets or sets ExemptionRemarks
    /// </summary>
    public string ExemptionRemarks { get; set; }

    private List<MMDocumentLotInProductionParameterDTO> headlotbasedproductionparameter;

    /// <summary>
    /// Gets or sets DocumentHeadLotBasedProductionParameterArray
    /// </summary>
    public List<MMDocumentLotInProductionParameterDTO> DocumentHeadLotBasedProductionParameterArray
    {
        get
        {
            return this.headlotbasedproductionparameter;
        }

        set
        {
            this.headlotbasedproductionparameter = value;
        }
    }

    private List<ProductionPackingParameterDTO> headproductionpackingparameter;

    /// <summary>
    /// Gets or sets HeadProductionPackingParameterArray
    /// </summary>
    public List<ProductionPackingParameterDTO> HeadProductionPackingParameterArray
    {
        get
        {
            return this.headproductionpackingparameter;
        }

        set
        {
            this.headproductionpackingparameter = value;
        }
    }

    private List<MMDocumentPartyBranchAddonDTO> headdocumentpartybranchaddon;

    /// <summary>
    /// Gets or sets HeadDocumentPartyBranchAddonArray
    /// </summary>
    public List<MMDocumentPartyBranchAddonDTO> HeadDocumentPartyBranchAddonArray
    {
        get
        {
            return this.headdocumentpartybranchaddon;
        }

        set
        {
            this.headdocumentpartybranchaddon = value;
        }
    }

    private List<DocPackDetailDTO> headdocpackdetaildto;

    /// <summary>
    /// Gets or sets HeadDocPackDetailDTO
    /// </summary>
    public List<DocPackDetailDTO> HeadDocPackDetailDTO
    {
        get
        {
            return this.headdocpackdetaildto;
        }

        set
        {
            this.headdocpackdetaildto = value;
        }
    }

    private string outotalnetvalueinwords;

    /// <summary>
    /// Gets or sets OUTotalNetValueInWords
    /// </summary>
    public string OUTotalNetValueInWords
    {
        // Stored as given and independent of the Currency-driven words.
        get
        {
            return this.outotalnetvalueinwords;
        }

        set
        {
            this.outotalnetvalueinwords = value;
        }
    }

    private string outotalnetvaluefcinwords;

    /// <summary>
    /// Gets or sets OUTotalNetValueFCInWords
    /// </summary>
    public string OUTotalNetValueFCInWords
    {
        get
        {
            return this.outotalnetvaluefcinwords;
        }

        set
        {
            this.outotalnetvaluefcinwords = value;
        }
    }

    /// <summary>
    /// Gets or sets FinalDestination
    /// </summary>
    public string FinalDestination { get; set; }

    /// <summary>
    /// Gets or sets OurBankId
    /// </summary>
    public int OurBankId { get; set; } = -1;


    /// <summary>
    /// Gets or sets OurBankCode
    /// </summary>
    public string OurBankCode { get; set; }


    /// <summary>
    /// Gets or sets OurBankName
    /// </summary>
    public string OurBankName { get; set; }

    /// <summary>
    /// Gets or sets OurBankRemarks
    /// </summary>
    public string OurBankRemarks { get; set; }

    /// <summary>
    /// Gets or sets IRN
    /// </summary>
    public string IRN { get; set; }

    /// <summary>
    /// Gets or sets SignedQRCode
    /// </summary>
    public string SignedQRCode { get; set; }

    /// <summary>
    /// Gets or sets AckKnowledgementNumber
    /// </summary>
    public string AckKnowledgementNumber { get; set; }


    /// <summary>
    /// Gets or sets AckKnowledgementDate
    /// </summary>
    public DateTime AckKnowledgementDate { get; set; }

    private ContactReport contact;
    /// <summary>
    /// Gets or sets Contact
    /// </summary>
    public ContactReport Contact
    {
        get
        {
            return this.contact;
        }
        set
        {
            this.contact = value;
        }
    }
      /// <summary>
      /// Gets or sets ContactAddressId
      /// </summary>
    public int ContactAddressId { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressLine1
    /// </summary>
    public string ContactAddressLine1 { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressLine2
    /// </summary>
    public string ContactAddressLine2 { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressLine3
    /// </summary>
    public string ContactAddressLine3 { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressLine4
    /// </summary>
    public string ContactAddressLine4 { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressLine5
    /// </summary>
    public string ContactAddressLine5 { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressZIPCode
    /// </summary>
    public string ContactAddressZIPCode { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressNature
    /// </summary>
    public byte ContactAddressNature { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressType
    /// </summary>
    public byte ContactAddressType { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressCityId
    /// </summary>
    public int ContactAddressCityId { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressCityName
    /// </summary>
    public string ContactAddressCityName { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressCountryId
    /// </summary>
    public int ContactAddressCountryId { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressCountryName
    /// </summary>
    public string ContactAddressCountryName { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressRegionId
    /// </summary>
    public int ContactAddressRegionId { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressRegionName
    /// </summary>
    public string ContactAddressRegionName { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressPhone
    /// </summary>
    public string ContactAddressPhone { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressMobile
    /// </summary>
    public string ContactAddressMobile { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressFax
    /// </summary>
    public string ContactAddressFax { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressMail
    /// </summary>
    public string ContactAddressMail { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressWeb
    /// </summary>
    public string ContactAddressWeb { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressVatNumber
    /// </summary>
    public string ContactAddressVatNumber { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressVatCstNumber
    /// </summary>
    public string ContactAddressVatCstNumber { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressPAN
    /// </summary>
    public string ContactAddressPAN { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressTAN
    /// </summary>
    public string ContactAddressTAN { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressExciseDivision
    /// </summary>
    public string ContactAddressExciseDivision { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressExciseRange
    /// </summary>
    public string ContactAddressExciseRange { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressExciseCodeNumber
    /// </summary>
    public string ContactAddressExciseCodeNumber { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressExciseCircle
    /// </summary>
    public string ContactAddressExciseCircle { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressExciseCollectrate
    /// </summary>
    public string ContactAddressExciseCollectrate { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressExciseRegisterNumber
    /// </summary>
    public string ContactAddressExciseRegisterNumber { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressExciseNotification
    /// </summary>
    public string ContactAddressExciseNotification { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressGSTIN
    /// </summary>
    public string ContactAddressGSTIN { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressStateId
    /// </summary>
    public int ContactAddressStateId { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressStateCode
    /// </summary>
    public string ContactAddressStateCode { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressStateName
    /// </summary>
    public string ContactAddressStateName { get; set; }
    /// <summary>
    /// Gets or sets ContactAddressGSTStateCode
    /// </summary>
    public string ContactAddressGSTStateCode { get; set; }

    /// <summary>
    /// Gets or sets ContactAddressTINStart
    /// </summary>
    public string ContactAddressTINStart { get; set; }

    /// <summary>
    /// Gets or sets OpenName
    /// </summary>
    public string OpenName { get; set; }
    /// <summary>
    /// Gets or sets OpenPhone
    /// </summary>
    public string OpenPhone { get; set; }

    /// <summary>
    /// Gets or sets OpenMail
    /// </summary>
    public string OpenMail { get; set; }

    /// <summary>
    /// Gets or sets AdvanceAmount
    /// </summary>
    public double AdvanceAmount { get; set; }
    /// <summary>
    /// Gets or sets OpenGSTNo
    /// </summary>
    public string OpenGSTNo { get; set; }

    /// <summary>
    /// Gets or sets PartyBranchContactName
    /// </summary>
    public string PartyBranchContactName { get; set; }

    /// <summary>
    /// Gets or sets PartyBranchContactFirstName
    /// </summary>
    public string PartyBranchContactFirstName { get; set; }

    /// <summary>
    /// Gets or sets PartyBranchContactMiddleName
    /// </summary>
    public string PartyBranchContactMiddleName { get; set; }

    /// <summary>
    /// Gets or sets PartyBranchContactLastName
    /// </summary>
    public string PartyBranchContactLastName { get; set; }

    /// <summary>
    /// Gets or sets PartyBranchContactSalutation
    /// </summary>
    public string PartyBranchContactSalutation { get; set; }

    /// <summary>
    /// Gets or sets PartyBranchContactPhone
    /// </summary>
    public string PartyBranchContactPhone { get; set; }

    /// <summary>
    /// Gets or sets PartyBranchContactMobile
    /// </summary>
    public string PartyBranchContactMobile { get; set; }

    private List<MMDocumentPartyBranchContactDTO> mmpartybranchcontact;

    /// <summary>
    /// Gets or sets MMPartyBranchContactArray.
    /// </summary>
    public List<MMDocumentPartyBranchContactDTO> MMPartyBranchContactArray
    {
        get
        {
            return this.mmpartybranchcontact;
        }

        set
        {
            this.mmpartybranchcontact = value;
        }
    }

    /// <summary>
    /// Explicitly initialised to null, matching the default for the other lists.
    /// </summary>
    private List<ERPGlassPrescriptionMMDocuemntDTO> erpglassPrescription = null;

    /// <summary>
    /// Gets or sets ERPGlassPrescriptionArray.
    /// </summary>
    public List<ERPGlassPrescriptionMMDocuemntDTO> ERPGlassPrescriptionArray
    {
        get
        {
            return this.erpglassPrescription;
        }

        set
        {
            this.erpglassPrescription = value;
        }
    }

    /// <summary>
    /// Independent of AdvanceAmount and TotalAdvanceAmount. None of the three updates the others.
    /// </summary>
    public double AdvanceHeadAmount { get; set; }

    public string BillToPartyCode { get; set; }
    public string BillToPartyName { get; set; }

    public string SalesEmployeeCode { get; set; }
    public string SalesEmployeeName { get; set; }
    public string SalesEmployeePrimaryMail { get; set; }
    public string SalesEmployeePrimaryMobile { get; set; }

    public string PurchaseEmployeeCode { get; set; }
    public string PurchaseEmployeeName { get; set; }
    public string PurchaseEmployeePrimaryMail { get; set; }
    public string PurchaseEmployeePrimaryMobile { get; set; }

    public string RefDocItemCode { get; set; }
    public string RefDocItemName { get; set; }
    public decimal RefDocGoodQuantity { get; set; }

    public DateTime MMDocumentDate { get; set; }

    private List<PackingSlipReportDTO> packingslipreportdtos;
    /// <summary>
    /// Gets or sets PackingSlipReportDTOs
    /// </summary>
    public List<PackingSlipReportDTO> PackingSlipReportDTOs
    {
        get
        {
            return this.packingslipreportdtos;
        }

        set
        {
            this.packingslipreportdtos = value;
        }
    }

    /// <summary>
    /// Gets or sets OurCodeWithParty
    /// </summary>
    public string OurCodeWithParty { get; set; }

    /// <summary>
    /// Gets or sets ModifiedByDesignationCode
    /// </summary>
    public string ModifiedByDesignationCode { get; set; }

    /// <summary>
    /// Gets or sets ModifiedByDesignationName
    /// </summary>
    public string ModifiedByDesignationName { get; set; }

    /// <summary>
    /// Gets or sets MailIds
    /// </summary>
    public string MailIds { get; set; }

    /// <summary>
    /// Gets or sets ClientId.
    /// </summary>
    public int ClientId { get; set; }

    /// <summary>
    /// Gets or sets BiztransactionClassId.
    /// </summary>
    public int BiztransactionClassId { get; set; }

    /// <summary>
    /// Comments start as an empty list rather than null, so they can be iterated without a null
    /// check unless a caller assigns null. The other list members start null.
    /// </summary>
    private List<CommentDTO> commentdtos = new List<CommentDTO>();

    /// <summary>
    /// Gets or sets CommentDTOs.
    /// </summary>
    public List<CommentDTO> CommentDTOs
    {
        get
        {
            return this.commentdtos;
        }

        set
        {
            this.commentdtos = value;
        }
    }

    /// <summary>
    /// Gets or sets CodeDefineId
    /// </summary>
    public int CodeDefineId { get; set; }

    /// <summary>
    /// Gets or sets CodeCategoryCode
    /// </summary>
    public string CodeCategoryCode { get; set; }

    /// <summary>
    /// Gets or sets CodeCategoryName
    /// </summary>
    public string CodeCategoryName { get; set; }

    public string PartyBranchMSMENo { get; set; }
    public string AllocationInChargeCode { get; set; }
    public string AllocationInChargeName { get; set; }
    public string AllocationPrimaryMobile { get; set; }
    public string AllocationPrimaryMail { get; set; }

    #endregion
}
