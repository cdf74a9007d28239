/*
 * Holds one row of a document register summary. A row carries document identity and dates;
 * quantity, pack and weight totals; value totals in two parallel sets, plain and FC; payment,
 * delivery and transport details; party, store, department and OU codes, names and address lines;
 * audit fields; and the IRN and EWayBill fields. It derives from ReportPaginationDTO, so each row
 * also carries that base type's members. Every member is a read/write property over its own
 * private field, with no computation, validation or link between fields, so each value reads back
 * as last assigned. Unset values read as 0, null or DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
   public class MMHeadRegisterSummaryDTO : ReportPaginationDTO
    {
       /// <summary>
       /// IRNNumber and IRNAvailable are separate strings. Setting IRNNumber does not change
       /// IRNAvailable, so a row can hold a number while the availability string is null, or the
       /// reverse.
       /// </summary>
       public string IRNNumber
       {
           get { return irnnumber; }
           set { irnnumber = value; }
       }
       public string EWayBillNumber
       {
           get { return ewaybillnumber; }
           set { ewaybillnumber = value; }
       }
       public string IRNAvailable
       {
           get { return irnavailable; }
           set { irnavailable = value; }
       }
       /// <summary>
       /// EBAvailable is a string rather than a bool, so it can hold any text or null. It is not
       /// derived from EWayBillNumber.
       /// </summary>
       public string EBAvailable
       {
           get { return ebavailable; }
           set { ebavailable = value; }
       }
       #region Properties
       /// <summary>
       /// BIZTransactionTypeName is stored apart from BIZTransactionTypeId further down. If only
       /// the id is filled, the row carries that id with a null name.
       /// </summary>
       public string BIZTransactionTypeName
       {
           get { return biztransactiontypename; }
           set { biztransactiontypename = value; }
       }
       /// <summary>
       /// DocumentId is an int, so a row with no assigned document reads 0, which cannot be told
       /// apart here from a real id of 0.
       /// </summary>
       public int DocumentId
       {
            get { return documentid; }
          set { documentid = value; }
        }

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        /// <summary>
        /// ReferenceNumber/Date, PartyReferenceNumber/Date, PartyMaterialNumber/Date and
        /// PartyAccountedNumber/Date are four independent number-and-date pairs. Each date is a
        /// non-nullable DateTime, so a pair whose number is null still reports DateTime.MinValue as
        /// its date.
        /// </summary>
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        
        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }
        
        public decimal TotalPacks
        {
            get { return totalpacks; }
            set { totalpacks = value; }
        }
        
        /// <summary>
        /// The basic value, the item and other plus/minus totals, TotalNetValue and RoundOff are
        /// stored separately. Assigning TotalItemBasicValue = 1000, TotalItemAmountPlus = 180 and
        /// TotalItemAmountMinus = 50 leaves TotalNetValue at its own assigned value (0 if never
        /// set), not 1130.
        /// </summary>
        public decimal TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }
        
        public decimal TotalItemAmountPlus
        {
            get { return totalitemamountplus; }
            set { totalitemamountplus = value; }
        }
        
        public decimal TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }
        
        public decimal TotalOtherAmountPlus
        {
            get { return totalotheramountplus; }
            set { totalotheramountplus = value; }
        }
        
        public decimal TotalOtherAmountMinus
        {
            get { return totalotheramountminus; }
            set { totalotheramountminus = value; }
        }
        
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }
        
        /// <summary>
        /// RoundOff is a decimal and can hold a negative adjustment such as -0.40. Nothing here
        /// adds it to TotalNetValue or DocumentValue.
        /// </summary>
        public decimal RoundOff
        {
            get { return roundoff; }
            set { roundoff = value; }
        }
        
        public decimal DocumentValue
        {
            get { return documentvalue; }
            set { documentvalue = value; }
        }

        public decimal CostValue
        {
            get { return costvalue; }
            set { costvalue = value; }
        }
        
        public decimal RealisationValue
        {
            get { return realisationvalue; }
            set { realisationvalue = value; }
        }
        
        /// <summary>
        /// CurrencyConversion is only a stored decimal, and the FC totals are not produced from it.
        /// With CurrencyConversion = 80 and TotalNetValue = 8000, TotalNetValueFC still reads
        /// whatever was assigned, not 100.
        /// </summary>
        public decimal CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }
        
        public decimal TotalItemBasicValueFC
        {
            get { return totalitembasicvaluefc; }
            set { totalitembasicvaluefc = value; }
        }
        
        public decimal TotalItemAmountPlusFC
        {
            get { return totalitemamountplusfc; }
            set { totalitemamountplusfc = value; }
        }
        
        public decimal TotalItemAmountMinusFC
        {
            get { return totalitemamountminusfc; }
            set { totalitemamountminusfc = value; }
        }
        
        public decimal TotalOtherAmountPlusFC
        {
            get { return totalotheramountplusfc; }
            set { totalotheramountplusfc = value; }
        }
        
        public decimal TotalOtherAmountMinusFC
        {
            get { return totalotheramountminusfc; }
            set { totalotheramountminusfc = value; }
        }
        
        public decimal TotalNetValueFC
        {
            get { return totalnetvaluefc; }
            set { totalnetvaluefc = value; }
        }
        
        public decimal RoundOffFC
        {
            get { return roundofffc; }
            set { roundofffc = value; }
        }
        
        /// <summary>
        /// ValueFC is stored apart from DocumentValue and BillValue and is not derived from either.
        /// </summary>
        public decimal ValueFC
        {
            get { return valuefc; }
            set { valuefc = value; }
        }
        
        /// <summary>
        /// The weight totals are independent. TotalGrossWeight = 120 and TotalTareWeight = 20 do
        /// not set TotalNetWeight to 100; it keeps its own value.
        /// </summary>
        public decimal TotalGrossWeight
        {
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }
        
        public decimal TotalTareWeight
        {
            get { return totaltareweight; }
            set { totaltareweight = value; }
        }
        
        public decimal TotalNetWeight
        {
            get { return totalnetweight; }
            set { totalnetweight = value; }
        }
        
        /// <summary>
        /// NoOfOrginalCopy and NoOfCopyTaken are short, so each holds -32768 to 32767. Nothing here
        /// compares the two or increments either one.
        /// </summary>
        public short NoOfOrginalCopy
        {
            get { return nooforginalcopy; }
            set { nooforginalcopy = value; }
        }
        
        public short NoOfCopyTaken
        {
            get { return noofcopytaken; }
            set { noofcopytaken = value; }
        }
        
        /// <summary>
        /// ModeOfPayment is a byte code from 0 to 255 with no enum or range check here, so any byte
        /// is accepted as is.
        /// </summary>
        public byte ModeOfPayment
        {
            get { return modeofpayment; }
            set { modeofpayment = value; }
        }
        
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        
        public string SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }
        
        /// <summary>
        /// IsAccountPost is a byte rather than a bool, so it can hold any value from 0 to 255. For
        /// a value such as 2, a test for equality with 1 and a test for non-zero give different
        /// answers.
        /// </summary>
        public byte IsAccountPost
        {
            get { return isaccountpost; }
            set { isaccountpost = value; }
        }
        
        /// <summary>
        /// ShipmentType, like ModeOfDelivery and MaterialReceiptStatus, is an unchecked byte code
        /// that is stored as given.
        /// </summary>
        public byte ShipmentType
        {
            get { return shipmenttype; }
            set { shipmenttype = value; }
        }
        
        /// <summary>
        /// The three vehicle weights are plain stored decimals. With 5000 empty and 12000 loaded,
        /// VehicleNetWeight is not set to 7000 here and keeps its own value.
        /// </summary>
        public decimal VehicleEmptyWeight
        {
            get { return vehicleemptyweight; }
            set { vehicleemptyweight = value; }
        }
        
        public decimal VehicleLoadWeight
        {
            get { return vehicleloadweight; }
            set { vehicleloadweight = value; }
        }
        
        public decimal VehicleNetWeight
        {
            get { return vehiclenetweight; }
            set { vehiclenetweight = value; }
        }
        
        public byte ModeOfDelivery
        {
            get { return modeofdelivery; }
            set { modeofdelivery = value; }
        }
        
        /// <summary>
        /// LRNumber, LRDate and TripId are independent of each other. TripId reads 0 when no trip
        /// was assigned, and LRDate reads DateTime.MinValue when unset.
        /// </summary>
        public string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }
        
        public DateTime LRDate
        {
            get { return lrdate; }
            set { lrdate = value; }
        }
        
        public int TripId
        {
            get { return tripid; }
            set { tripid = value; }
        }
        
        public string DeliveryTerms
        {
            get { return deliveryterms; }
            set { deliveryterms = value; }
        }
        
        public string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }

        /// <summary>
        /// CreatedOn, ModifiedOn, the creator and modifier ids, and their names are stored as
        /// given. No setter stamps them, so ModifiedOn does not move when another property changes.
        /// </summary>
        public DateTime CreatedOn
        {
            get { return createdon; }
            set { createdon = value; }
        }
        
        public DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }
        
        /// <summary>
        /// Status is free text, so any comparison against it depends on the exact case and spelling
        /// of the assigned value.
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        
        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }
       
        /// <summary>
        /// InsuranceId, InsurancePolicyNumber and the insurance dates are separate values. Nothing
        /// checks that InsuranceStartDate is not after InsuranceEndDate.
        /// </summary>
        public int InsuranceId
        {
            get { return insuranceid; }
            set { insuranceid = value; }
        }
        
        /// <summary>
        /// AmendmentSlNo is a short, from -32768 to 32767, and is not tied to OriginalDocumentId.
        /// </summary>
        public short AmendmentSlNo 
        {
            get { return amendmentslno; }
            set { amendmentslno = value; }
        }

        
        public string PartyMaterialNumber
        {
            get { return partymaterialnumber; }
            set { partymaterialnumber = value; }
        }
        
        public DateTime PartyMaterialDate
        {
            get { return partymaterialdate; }
            set { partymaterialdate = value; }
        }
        
        public string PartyAccountedNumber
        {
            get { return partyaccountednumber; }
            set { partyaccountednumber = value; }
        }
        
        public DateTime PartyAccountedDate
        {
            get { return partyaccounteddate; }
            set { partyaccounteddate = value; }
        }
        
        public string ContainerNo
        {
            get { return containerno; }
            set { containerno = value; }
        }
        
        public byte MaterialReceiptStatus
        {
            get { return materialreceiptstatus; }
            set { materialreceiptstatus = value; }
        }
        
        /// <summary>
        /// OpenName, OpenPhone and OpenMail are plain strings with no format check, so any text or
        /// null is stored as given.
        /// </summary>
        public string OpenName
        {
            get { return openname; }
            set { openname = value; }
        }
        
        public string OpenPhone
        {
            get { return openphone; }
            set { openphone = value; }
        }
        
        public string OpenMail
        {
            get { return openmail; }
            set { openmail = value; }
        }
        
        /// <summary>
        /// AdvanceAmount is a stored decimal and is never subtracted from, or compared with, any of
        /// the value totals here.
        /// </summary>
        public decimal AdvanceAmount
        {
            get { return advanceamount; }
            set { advanceamount = value; }
        }
        
        /// <summary>
        /// Several of the integer ids from here to ContactId have a matching code or name property
        /// further down, but the class does no lookup between them. A row whose id is 0 but whose
        /// name is set, or the reverse, reflects only how the row was filled.
        /// </summary>
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        
        public int PartyContactPersonId
        {
            get { return partycontactpersonid; }
            set { partycontactpersonid = value; }
        }
        
        public int PartyAgentId
        {
            get { return partyagentid; }
            set { partyagentid = value; }
        }
        
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        
        /// <summary>
        /// FromStoreId/ToStoreId and FromPortId/ToPortId are not compared, so equal from and to
        /// values are stored without complaint.
        /// </summary>
        public int FromStoreId
        {
            get { return fromstoreid; }
            set { fromstoreid = value; }
        }
        
        public int ToStoreId
        {
            get { return tostoreid; }
            set { tostoreid = value; }
        }
        
        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }
        
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        
        public int PaymentTermsId
        {
            get { return paymenttermsid; }
            set { paymenttermsid = value; }
        }
        
        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }
        
        public int TaxTransactionTypeId
        {
            get { return taxtransactiontypeid; }
            set { taxtransactiontypeid = value; }
        }
        
        public int TransporterId
        {
            get { return transporterid; }
            set { transporterid = value; }
        }
        
        public int VehicleId
        {
            get { return vehicleid; }
            set { vehicleid = value; }
        }
        
        public int DriverId
        {
            get { return driverid; }
            set { driverid = value; }
        }
        
        public int CountryId
        {
            get { return countryid; }
            set { countryid = value; }
        }
        
        public int FromPortId
        {
            get { return fromportid; }
            set { fromportid = value; }
        }
        
        public int ToPortId
        {
            get { return toportid; }
            set { toportid = value; }
        }
        
        public int CreatedById
        {
            get { return createdbyid; }
            set { createdbyid = value; }
        }
        
        public int ModifiedById
        {
            get { return modifiedbyid; }
            set { modifiedbyid = value; }
        }
        
        public int OriginalDocumentId
        {
            get { return originaldocumentid; }
            set { originaldocumentid = value; }
        }
        
        public int ContactId
        {
            get { return contactid; }
            set { contactid = value; }
        }

        /// <summary>
        /// The OU and PB address lines and city names are four separate strings on each side. They
        /// are not joined here, so a null line stays null.
        /// </summary>
        public string OUAddressLine1
        {
            get { return ouaddressline1; }
            set { ouaddressline1 = value; }
        }
        
        public string OUAddressLine2
        {
            get { return ouaddressline2; }
            set { ouaddressline2 = value; }
        }
        
        public string OUAddressLine3
        {
            get { return ouaddressline3; }
            set { ouaddressline3 = value; }
        }
        
        public string OUCityName
        {
            get { return oucityname; }
            set { oucityname = value; }
        }
        
        public string PBAddressLine1
        {
            get { return pbaddressline1; }
            set { pbaddressline1 = value; }
        }
        
        public string PBAddressLine2
        {
            get { return pbaddressline2; }
            set { pbaddressline2 = value; }
        }
        
        public string PBAddressLine3
        {
            get { return pbaddressline3; }
            set { pbaddressline3 = value; }
        }
        
        public string PBCityName
        {
            get { return pbcityname; }
            set { pbcityname = value; }
        }

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
        
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        
        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }
        
        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }
        
        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }
        
        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }
        
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }
        
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
        
        public string FromStoreCode
        {
            get { return fromstorecode; }
            set { fromstorecode = value; }
        }
        
        public string FromStoreName
        {
            get { return fromstorename; }
            set { fromstorename = value; }
        }
        
        public string ToStoreCode
        {
            get { return tostorecode; }
            set { tostorecode = value; }
        }
        
        public string ToStoreName
        {
            get { return tostorename; }
            set { tostorename = value; }
        }
        
        public string TaxTransactionTypeName
        {
            get { return taxtransactiontypename; }
            set { taxtransactiontypename = value; }
        }
        
        public string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }
        
        public string PaymentTermCode
        {
            get { return paymenttermcode; }
            set { paymenttermcode = value; }
        }

        /// <summary>
        /// PaymentTermRemarks, PaymentTermCode and PaymentTermName are independent of
        /// PaymentTermsId, and setting the id fills none of them.
        /// </summary>
        public string PaymentTermRemarks
        {
            get { return paymenttermremarks; }
            set { paymenttermremarks = value; }
        }
        
        public string CreatedByName
        {
            get { return createdbyname; }
            set { createdbyname = value; }
        }
        
        public string ModifiedByName
        {
            get { return modifiedbyname; }
            set { modifiedbyname = value; }
        }
        
        public string TransporterName
        {
            get { return transportername; }
            set { transportername = value; }
        }
        
        public string InsurancePolicyNumber
        {
            get { return insurancepolicynumber; }
            set { insurancepolicynumber = value; }
        }
        
        public DateTime InsuranceStartDate
        {
            get { return insurancestartdate; }
            set { insurancestartdate = value; }
        }
        
        public DateTime InsuranceEndDate
        {
            get { return insuranceenddate; }
            set { insuranceenddate = value; }
        }

        /// <summary>
        /// The Final values are stored beside TotalNetValue, TotalItemBasicValue, BillValue and
        /// their FC forms without being computed from them. A row with TotalNetValue = 500 and
        /// FinalNetValue never set reads FinalNetValue as 0.
        /// </summary>
        public decimal FinalBillValue
        {
            get { return finalbillvalue; }
            set { finalbillvalue = value; }
        }
        public decimal FinalItemBasicValue
        {
            get { return finalitembasicvalue; }
            set { finalitembasicvalue = value; }
        }
        public decimal FinalItemBasicValueFC
        {
            get { return finalitembasicvaluefc; }
            set { finalitembasicvaluefc = value; }
        }
        public decimal FinalNetValue
        {
            get { return finalnetvalue; }
            set { finalnetvalue = value; }
        }
        public decimal FinalNetValueFC
        {
            get { return finalnetvaluefc; }
            set { finalnetvaluefc = value; }
        }
        /// <summary>
        /// OuCode and OuName have no link to OUId or to the OU address fields; each is set on its
        /// own.
        /// </summary>
        public string OuCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
       public string OuName
       {
           get { return ouname; }
           set { ouname = value; }
       }
        #endregion

        #region Accessors
        /// <summary>
        /// This region holds the backing fields. The #region directive only groups source text and
        /// has no effect on compiled behaviour.
        /// </summary>
        private int documentid;

        private int periodid;

        private DateTime documentdate;

        private string documentnumber;

        private string referencenumber;

        private DateTime referencedate;

        private decimal totalquantity;

        private decimal totalpacks;

        private decimal totalitembasicvalue;

        private decimal totalitemamountplus;

        private decimal totalitemamountminus;

        private decimal totalotheramountplus;

        private decimal totalotheramountminus;

        private decimal totalnetvalue;

        private decimal roundoff;

        private decimal documentvalue;

        private decimal costvalue;

        private decimal realisationvalue;

        private decimal currencyconversion;

        private decimal totalitembasicvaluefc;

        private decimal totalitemamountplusfc;

        private decimal totalitemamountminusfc;

        private decimal totalotheramountplusfc;

        private decimal totalotheramountminusfc;

        private decimal totalnetvaluefc;

        private decimal roundofffc;

        private decimal valuefc;

        private decimal totalgrossweight;

        private decimal totaltareweight;

        private decimal totalnetweight;

        /// <summary>
        /// nooforginalcopy and noofcopytaken default to 0, so a row that is never filled reports no
        /// copies of either kind.
        /// </summary>
        private short nooforginalcopy;

        private short noofcopytaken;

        private byte modeofpayment;

        private string remarks;

        private string specialinstruction;

        private byte isaccountpost;

        private byte shipmenttype;

        private decimal vehicleemptyweight;

        private decimal vehicleloadweight;

        private decimal vehiclenetweight;

        private byte modeofdelivery;

        private string lrnumber;

        private DateTime lrdate;

        private int tripid;

        private string deliveryterms;

        private string deliveryinstructions;

        private DateTime createdon;

        private DateTime modifiedon;

        private string status;

        private string partyreferencenumber;

        private DateTime partyreferencedate;

        private decimal billvalue;
        
        private int insuranceid;
        
        private short amendmentslno;
        
        private string partymaterialnumber;
        
        private DateTime partymaterialdate;
        
        private string partyaccountednumber;
        
        private DateTime partyaccounteddate;

        private string containerno;
        
        private byte materialreceiptstatus;
        
        private string openname;
        
        private string openphone;
        
        private string openmail;
        
        private decimal advanceamount;
        
        private int biztransactiontypeid;
        
        private int ouid;
        
        private int partyid;
        
        private int partybranchid;
        
        private int partycontactpersonid;
        
        private int partyagentid;
        
        private int storeid;
        
        private int fromstoreid;
        
        private int tostoreid;
        
        private int departmentid;
        
        private int allocationid;
        
        private int currencyid;
        
        private int paymenttermsid;
        
        private int inchargeid;
        
        private int taxtransactiontypeid;
        
        private int transporterid;
        
        private int vehicleid;
        
        private int driverid;
        
        private int countryid;
        
        private int fromportid;
        
        private int toportid;
        
        private int createdbyid;
        
        private int modifiedbyid;
        
        private int originaldocumentid;
        
        private int contactid;

        private string ouaddressline1;
        private string ouaddressline2;
        private string ouaddressline3;
        private string oucityname;
        private string pbaddressline1;
        private string pbaddressline2;
        private string pbaddressline3;
        private string pbcityname;
        
        private string allocationname;

        private string partycode;
        private string partyname;

        private string partybranchcode;
        private string partybranchname;

        private string inchargecode;
        private string inchargename;

        private string departmentcode;
        private string departmentname;

        private string storecode;
        private string storename;

        private string fromstorecode;
        private string fromstorename;

        private string tostorecode;
        private string tostorename;

        private string taxtransactiontypename;

        private string paymenttermname;
        private string paymenttermcode;
        private string paymenttermremarks;


        private string createdbyname;

        private string modifiedbyname;

        private string transportername;

        private string insurancepolicynumber;
        private DateTime insurancestartdate;
        private DateTime insuranceenddate;
        private string biztransactiontypename;
        private string irnnumber;
        private string ewaybillnumber;
        private string oucode;
        private string ouname;
        #endregion
       /// <summary>
       /// These backing fields sit outside both regions. Like the rest, each one is read and
       /// written by exactly one property.
       /// </summary>
       private string irnavailable;
       private string ebavailable;
       private decimal finalbillvalue;
       private decimal finalnetvaluefc;
       private decimal finalnetvalue;
       private decimal finalitembasicvalue;
       private decimal finalitembasicvaluefc;
    }
}
