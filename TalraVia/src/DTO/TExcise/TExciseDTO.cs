/*
 * Holds an excise entry as plain get/set containers with no logic: a header (TExciseDTO), its
 * lines (TExciseDetailDTO) and a two-field picklist struct. The header carries period, transaction
 * type, organisational unit, payment instrument and account details, plus status, version and
 * created/modified stamps, and holds its lines in TExciseDetailArray. Each line carries ExciseId
 * and ExciseRegisterId ids, a duty tariff and six separate duty amounts. Code and name strings sit
 * beside most ids, and no setter checks that the id and the text agree.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.TExcise
{
   /// <summary>
   /// One line of an excise entry. Ints and doubles start at 0 and strings at null until assigned,
   /// and no setter checks or converts its input, so any validation happens where these objects are
   /// filled.
   /// </summary>
   public class TExciseDetailDTO
    {
        private int texcisedetailid;

        public int TExciseDetailId
        {
            get { return texcisedetailid; }
            set { texcisedetailid = value; }
        }
        /// <summary>
        /// ExciseId and ExciseRegisterId are plain ints; nothing here ties ExciseId to a
        /// TExciseDTO.TExciseId or checks that the register exists.
        /// </summary>
        private int exciseid;

        public int ExciseId
        {
            get { return exciseid; }
            set { exciseid = value; }
        }
        /// <summary>
        /// Serial numbers are shorts, so only -32768 to 32767 fit. Converting a larger int needs an
        /// explicit cast, which wraps in the default unchecked context, so (short)32768 gives
        /// -32768.
        /// </summary>
        private short texcisedetailslno;

        public short TExciseDetailSlno
        {
            get { return texcisedetailslno; }
            set { texcisedetailslno = value; }
        }
        private int exciseregisterid;

        public int ExciseRegisterId
        {
            get { return exciseregisterid; }
            set { exciseregisterid = value; }
        }
        /// <summary>
        /// A second short serial held beside ExciseRegisterId, with the same range limits as
        /// TExciseDetailSlno; nothing here keeps the two serials in step.
        /// </summary>
        private short texcisedetailexciseregisterslno;

        public short TExciseDetailExciseRegisterSlno
        {
            get { return texcisedetailexciseregisterslno; }
            set { texcisedetailexciseregisterslno = value; }
        }
        /// <summary>
        /// Stored as a byte, so it holds 0 to 255; no code here gives the values a meaning or
        /// rejects unknown ones.
        /// </summary>
        private byte texcisedetailtype;

        public byte TExciseDetailType
        {
            get { return texcisedetailtype; }
            set { texcisedetailtype = value; }
        }
        private string texcisedetailparticulars;

        public string TExciseDetailParticulars
        {
            get { return texcisedetailparticulars; }
            set { texcisedetailparticulars = value; }
        }
        /// <summary>
        /// The duty tariff's id, code and name are three separate fields, and changing DutyTariffId
        /// does not refresh DutyTariffCode or DutyTariffName.
        /// </summary>
        private int dutytariffid;

        public int DutyTariffId
        {
            get { return dutytariffid; }
            set { dutytariffid = value; }
        }
        private string dutytariffcode;

        public string DutyTariffCode
        {
            get { return dutytariffcode; }
            set { dutytariffcode = value; }
        }
        private string dutytariffname;

        public string DutyTariffName
        {
            get { return dutytariffname; }
            set { dutytariffname = value; }
        }
        /// <summary>
        /// The six duty amounts are doubles and are kept apart; nothing here totals them. Binary
        /// floating point cannot hold most decimal fractions exactly, so 0.1 + 0.2 gives
        /// 0.30000000000000004, and sums should be rounded before they are compared or printed.
        /// </summary>
        private double texcisedetailbedamount;

        public double TExciseDetailBedAmount
        {
            get { return texcisedetailbedamount; }
            set { texcisedetailbedamount = value; }
        }
        private double texcisedetailaedamount;

        public double TExciseDetailAedAmount
        {
            get { return texcisedetailaedamount; }
            set { texcisedetailaedamount = value; }
        }
        private double texcisedetailcessamount;

        public double TExciseDetailCessAmount
        {
            get { return texcisedetailcessamount; }
            set { texcisedetailcessamount = value; }
        }
        private double texcisedetailhecessamount;

        public double TExciseDetailHecessAmount
        {
            get { return texcisedetailhecessamount; }
            set { texcisedetailhecessamount = value; }
        }
        private double texcisedetailmiscamount;

        public double TExciseDetailMiscAmount
        {
            get { return texcisedetailmiscamount; }
            set { texcisedetailmiscamount = value; }
        }
        private double texcisedetailstamount;

        public double TExciseDetailStAmount
        {
            get { return texcisedetailstamount; }
            set { texcisedetailstamount = value; }
        }
        /// <summary>
        /// Display text held beside ExciseRegisterId; it is not looked up or updated when the id
        /// changes.
        /// </summary>
        private string exciseregistername;

        public string ExciseRegisterName
        {
            get { return exciseregistername; }
            set { exciseregistername = value; }
        }

    }
   /// <summary>
   /// Header of an excise entry. It holds its lines in TExciseDetailArray and carries period,
   /// transaction type, unit and payment details as separate id, code and name fields.
   /// </summary>
   public class TExciseDTO
   {
         private int texciseid;

        public int TExciseId
        {
            get { return texciseid; }
            set { texciseid = value; }
        }
        private int periodid;

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        private string periodcode;

        public string PeriodCode
        {
            get { return periodcode; }
            set { periodcode = value; }
        }
        private string periodname;

        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }
        /// <summary>
        /// A DateTime field that is never assigned holds DateTime.MinValue, not null, so a null
        /// check cannot tell an unset date from a real one.
        /// </summary>
        private DateTime periodfromdate;

        public DateTime PeriodFromDate
        {
            get { return periodfromdate; }
            set { periodfromdate = value; }
        }
        private DateTime periodtodate;

        public DateTime PeriodToDate
        {
            get { return periodtodate; }
            set { periodtodate = value; }
        }
        private int biztransactiontypeid;

        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        private string biztransactiontypecode;

        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        private string biztransactiontypename;

        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        private int ouid;

        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        private string oucode;

        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        private string ouname;

        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        private DateTime texciseexcisedate;

        public DateTime TExciseExciseDate
        {
            get { return texciseexcisedate; }
            set { texciseexcisedate = value; }
        }
        private string texciseexcisenumber;

        public string TExciseExciseNumber
        {
            get { return texciseexcisenumber; }
            set { texciseexcisenumber = value; }
        }
        private string texcisereferencenumber;

        public string TExciseReferenceNumber
        {
            get { return texcisereferencenumber; }
            set { texcisereferencenumber = value; }
        }
        private DateTime texcisereferencedate;

        public DateTime TExciseReferenceDate
        {
            get { return texcisereferencedate; }
            set { texcisereferencedate = value; }
        }
        /// <summary>
        /// Payment instrument details. InstrumentTypeId and InstrumentTypeName are set
        /// independently, and InstrumentDate defaults to DateTime.MinValue like the other dates.
        /// </summary>
        private int instrumenttypeid;

        public int InstrumentTypeId
        {
            get { return instrumenttypeid; }
            set { instrumenttypeid = value; }
        }
        private string instrumenttypename;

        public string InstrumentTypeName
        {
            get { return instrumenttypename; }
            set { instrumenttypename = value; }
        }
        private string instrumentnumber;

        public string InstrumentNumber
        {
            get { return instrumentnumber; }
            set { instrumentnumber = value; }
        }
        private DateTime instrumentdate;

        public DateTime InstrumentDate
        {
            get { return instrumentdate; }
            set { instrumentdate = value; }
        }
        private string drawnonbank;

        public string DrawnOnBank
        {
            get { return drawnonbank; }
            set { drawnonbank = value; }
        }
        private int accountid;

        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }
        private string accountcode;

        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }
        private string accountname;

        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }
        private string paidto;

        public string PaidTo
        {
            get { return paidto; }
            set { paidto = value; }
        }
        private string remarks;

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// FromDate and ToDate are separate from PeriodFromDate and PeriodToDate; nothing here
        /// relates the two pairs or checks that FromDate comes before ToDate.
        /// </summary>
        private DateTime fromdate;

        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }
        private DateTime todate;

        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }
        /// <summary>
        /// A double like the line amounts; no code here checks it against the sum of the lines.
        /// </summary>
        private double instrumentamount;

        public double InstrumentAmount
        {
            get { return instrumentamount; }
            set { instrumentamount = value; }
        }
        /// <summary>
        /// Starts as an empty list, so lines can be added to a new header through
        /// TExciseDetailArray.Add straight away. The setter stores the reference it is given, so
        /// the caller and the header then share one list. After null is assigned, a later Add
        /// throws NullReferenceException.
        /// </summary>
        private List<TExciseDetailDTO> texcisedetailarray = new List<TExciseDetailDTO>();

        public List<TExciseDetailDTO> TExciseDetailArray
        {
            get { return texcisedetailarray; }
            set { texcisedetailarray = value; }
        }
        /// <summary>
        /// Status is a byte and version a short; their values are set elsewhere and carry no
        /// meaning inside this class.
        /// </summary>
        private byte texcisestatus;

        public byte TExciseStatus
        {
            get { return texcisestatus; }
            set { texcisestatus = value; }
        }
        private short texciseversion;

        public short TExciseVersion
        {
            get { return texciseversion; }
            set { texciseversion = value; }
        }
        /// <summary>
        /// Audit stamps recording who created and last changed the header, and when; nothing here
        /// fills them automatically.
        /// </summary>
        private int texcisecreatedbyid;

        public int TExciseCreatedById
        {
            get { return texcisecreatedbyid; }
            set { texcisecreatedbyid = value; }
        }
        private DateTime texcisecreatedon;

        public DateTime TExciseCreatedOn
        {
            get { return texcisecreatedon; }
            set { texcisecreatedon = value; }
        }
        private int texcisemodifiedbyid;

        public int TExciseModifiedById
        {
            get { return texcisemodifiedbyid; }
            set { texcisemodifiedbyid = value; }
        }
        private DateTime texcisemodifiedon;

        public DateTime TExciseModifiedOn
        {
            get { return texcisemodifiedon; }
            set { texcisemodifiedon = value; }
        }

  
   }
   /// <summary>
   /// Picklist entry holding just the id and excise number. Because it is a struct it is copied on
   /// assignment, so editing a copy leaves the original unchanged. On a List of these, list[i].Id =
   /// x does not compile. A default value has Id 0 and ExciseNumber null.
   /// </summary>
   public struct TExcisePicklistDTO
   {
       private int id;

       public int Id
       {
           get { return id; }
           set { id = value; }
       }
       private string excisenumber;

       public string ExciseNumber
       {
           get { return excisenumber; }
           set { excisenumber = value; }
       }
   }

}
