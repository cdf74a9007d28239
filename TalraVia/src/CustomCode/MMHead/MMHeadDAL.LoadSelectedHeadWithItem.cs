/*
 * Loads one material-management document head with its detail lines, charges and add-ons. The head
 * is found either from a given document id or, when that id is -1, from an item search over the
 * login's work OU, the store, the transaction type and the party. Each path runs one large head
 * query joining TMMHEAD to its master tables. Only the first returned head is then filled with
 * lines, with charges and add-ons whose DocumentDetailId is -1 or -2, and with each line's own
 * charges and add-ons matched by MMDetailId. Line data comes from sibling loaders of this partial
 * class or, on the -1 path, from a direct TMMCHARGES query per line. Last, the head's CreditLimit
 * is replaced by the party's limit for the head's OU when one exists.
 */
using System;
using System.Collections.Generic;


using TalraVia.DTO.MMHead;


using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Linq;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.AccountsDAL.DTO.PartyOU;
using Omu.ValueInjecter;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// Returns an empty list when no head is found. Otherwise it returns the rows of the head
        /// query, and lines, charges, add-ons and the adjusted credit limit are attached only to
        /// element 0. DocumentId chooses the path: -1 searches by ItemId, StoreId,
        /// BizTransactionTypeId and PartyId. Any other value loads that document directly, and the
        /// same three filters are still passed to the detail loader. LoginDTO goes to every query
        /// call and, on the -1 path, also supplies WorkOUId.
        /// </summary>
        public List<MMHeadDTO> GetLoadSelectedMMHeadWithSelectedItem(int DocumentId, int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, LoginDTO LoginDTO)
        {
            // A new query executor is created on each call instead of being kept in a field, so no
            // executor object carries over from one call to the next. The finally block clears
            // this reference when the method returns or throws.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            // Supplies ChangedByNamedParam. It turns the :documentid placeholder at the end of the
            // head query into the actual document id before the text is executed.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Holds the head query text. Both paths assign the full statement and then overwrite
            // it with the substituted result of ChangedByNamedParam.
            string Query = "";
            // Starts as an empty list, not null, so Count checks never meet a null. On the -1 path
            // this list is never refilled, because line charges there come from a query per line
            // instead.
            List<MMChargesDTO> DocumentChargesDTOArray = new List<MMChargesDTO>();
            // Also starts empty. Both paths refill it from GetMMAddon before its Count is tested.
            List<MMAddonDTO> AddonDTOArray = new List<MMAddonDTO>();
            // An exception from any query or sibling loader leaves through the catch block. The
            // finally block runs after both a normal return and a throw.
            try
            {
                // Stays empty and is returned empty when neither path finds a head. That covers a
                // direct document id whose joined row is missing and a -1 search that matches no
                // item.
                List<MMHeadDTO> MMHeadDTOs = new List<MMHeadDTO>();
                // Any id other than -1, including 0 or another negative value, takes the
                // direct-load path. Only -1 switches to the item search.
                if (DocumentId != -1)
                {
                    // Lists TMMHEAD and dozens of aliased tables in one comma-separated FROM, with
                    // equality conditions in WHERE, so every join is an inner join. If any
                    // referenced id, for example TRIPID, LCID or ADVANCEDOCUMENTID, has no row in
                    // its table, the document produces no row and the method returns an empty
                    // list. Numeric columns are cast to DOUBLE PRECISION, zip codes are converted
                    // to VARCHAR(10), and DriverCode is the constant empty string. WHERE 1=1 lets
                    // every condition start with and.
                    Query = "Select \r\n" +
               "mmhead.DOCUMENTID as MMHeadId,\r\n" +
               "mmhead.BIZTRANSACTIONTYPEID as BizTransactionTypeId,\r\n" +
               "biztransactiontype.BIZTRANSACTIONTYPECODE AS BizTransactionTypeCode,\r\n" +
               "biztransactiontype.BIZTRANSACTIONTYPENAME AS BizTransactionTypeName,\r\n" +
               "biztransactiontype.NOGENERATIONTYPE AS BizTransactionTypeNOGenerationType,\r\n" +
               "biztransactiontype.BIZTRANSACTIONCLASSID AS BizTransactionTypeBIZTransactionTypeClassId,\r\n" +
               "biztransactiontype.SELECTIONTYPE AS BizTransactionTypeSelectionType,\r\n" +
               "biztransactiontype.ISALLOCATION AS BizTransactionTypeIsAllocation,\r\n" +
               "biztransactiontype.SELECTIONCLASSID AS BizTransactionTypeSelectionClassId,\r\n" +
               "biztransactiontype.ISPACKINGQUANTITY AS BizTransactionTypeIsPackingQuantity,\r\n" +
               "mmhead.OUID as OUId,\r\n" +
               "ou.ORGANIZATIONUNITCODE as OUCode,\r\n" +
               "ou.ORGANIZATIONUNITNAME AS OUName,\r\n" +
               "mmhead.PERIODID as MMHeadPeriodId,\r\n" +
               "mmhead.DOCUMENTDATE as MMHeadDate,\r\n" +
               "mmhead.DOCUMENTNUMBER as MMHeadNumber,\r\n" +
               "mmhead.REFERENCENUMBER as MMHeadReferenceNumber,\r\n" +
               "mmhead.REFERENCEDATE as MMHeadReferenceDate,\r\n" +
               "mmhead.PARTYID as PartyId,\r\n" +
               "party.PARTYCODE AS PartyCode,\r\n" +
               "party.PARTYNAME AS PartyName,\r\n" +
               "acc.CREDITLIMIT AS CreditLimit,\r\n" +
               "mmhead.PARTYBRANCHID as PartyBranchId,\r\n" +
               "partybranch1.PARTYBRANCHCODE AS PartyBranchCode,\r\n" +
               "partybranch1.PARTYBRANCHNAME AS PartyBranchName,\r\n" +
               "mmhead.PARTYCONTACTPERSONID as PartyContactId,\r\n" +
               "contact.NAME as PartyContactName,\r\n" +
               "contact.MAILID as PartyContactMailId,\r\n" +
               "mmhead.PARTYREFERENCENUMBER as MMHeadPartyReferenceNumber,\r\n" +
               "mmhead.PARTYREFERENCEDATE as MMHeadPartyReferenceDate,\r\n" +
               "mmhead.PARTYAGENTID as PartyAgentId,\r\n" +
               "party2.PARTYCODE AS PartyAgentCode,\r\n" +
               "party2.PARTYNAME AS PartyAgentName,\r\n" +
               "mmhead.SUBLEDGERLINKID AS SubLedgerLinkId,\r\n" +
               "party3.PARTYCODE AS SubLedgerLinkCode,\r\n" +
               "party3.PARTYNAME AS SubLedgerLinkName,\r\n" +
               "mmhead.BILLTOADDRESSID as BillToAddressId,\r\n" +
               "address.ADDRESSLINE1 AS BillToAddressLine1,\r\n" +
               "address.ADDRESSLINE2 AS BillToAddressLine2,\r\n" +
               "address.ADDRESSLINE3 AS BillToAddressLine3,\r\n" +
               "address.ADDRESSLINE4 AS BillToAddressLine4,\r\n" +
               "address.ADDRESSLINE5 AS BillToAddressLine5,\r\n" +
               "address.OBJECTID AS BillToAddressObjectId,\r\n" +
               "CONVERT(VARCHAR(10),address.ZIPCODE) AS BillToAddressZipCode,\r\n" +
               "city.CITYNAME AS BillToAddressCityName,\r\n" +
               "country.COUNTRYNAME AS BillToAddressCountryName,\r\n" +
               "address.STANDARDREGIONID AS BillToAddressStandardRegionId,\r\n" +
               "region.REGIONNAME AS BillToAddressStandardRegionName,\r\n" +
               "mmhead.SHIPTOADDRESSID as ShipToAddressId,\r\n" +
               "address1.ADDRESSLINE1 AS ShipToAddressLine1,\r\n" +
               "address1.ADDRESSLINE2 AS ShipToAddressLine2,\r\n" +
               "address1.ADDRESSLINE3 AS ShipToAddressLine3,\r\n" +
               "address1.ADDRESSLINE4 AS ShipToAddressLine4,\r\n" +
               "address1.ADDRESSLINE5 AS ShipToAddressLine5,\r\n" +
               "address1.OBJECTID AS ShipToAddressObjectId,\r\n" +
               "CONVERT(VARCHAR(10),address1.ZIPCODE) AS ShipToAddressZipCode,\r\n" +
               "city1.CITYNAME AS ShipToAddressCityName,\r\n" +
               "country1.COUNTRYNAME AS ShipToAddressCountryName,\r\n" +
               "address1.STANDARDREGIONID AS ShipToAddressStandardRegionId,\r\n" +
               "region1.REGIONNAME AS ShipToAddressStandardRegionName,\r\n" +
               "mmhead.STOREID as StoreId,\r\n" +
               "store.STORECODE AS StoreCode,\r\n" +
               "store.STORENAME AS StoreName,\r\n" +
               "mmhead.FROMSTOREID as FromStoreId,\r\n" +
               "store1.STORECODE AS FromStoreCode,\r\n" +
               "store1.STORENAME AS FromStoreName,\r\n" +
               "mmhead.TOSTOREID as ToStoreId,\r\n" +
               "store2.STORECODE AS ToStoreCode,\r\n" +
               "store2.STORENAME AS ToStoreName,\r\n" +
               "mmhead.DEPARTMENTID as DepartmentId,\r\n" +
               "department.DEPARTMENTCODE AS DepartmentCode,\r\n" +
               "department.DEPARTMENTNAME AS DepartmentName,\r\n" +
               "mmhead.ALLOCATIONID as AllocationId,\r\n" +
               "allocation.ALLOCATIONNAME AS AllocationName,\r\n" +
               "CAST(mmhead.TOTALQUANTITY AS DOUBLE PRECISION) as MMHeadTotalQuantity,\r\n" +
               "CAST(mmhead.TOTALPACKS AS DOUBLE PRECISION) as MMHeadTotalPacks,\r\n" +
               "CAST(mmhead.TOTALITEMBASICVALUE AS DOUBLE PRECISION) as MMHeadTotalItemBasicValue,\r\n" +
               "CAST(mmhead.TOTALITEMAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlus,\r\n" +
               "CAST(mmhead.TOTALITEMAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinus,\r\n" +
               "CAST(mmhead.TOTALOTHERAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlus,\r\n" +
               "CAST(mmhead.TOTALOTHERAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinus,\r\n" +
               "CAST(mmhead.TOTALNETVALUE AS DOUBLE PRECISION) as MMHeadTotalNetValue,\r\n" +
               "CAST(mmhead.ROUNDOFF AS DOUBLE PRECISION) as MMHeadRoundOff,\r\n" +
               "CAST(mmhead.DOCUMENTVALUE AS DOUBLE PRECISION) as MMHeadValue,\r\n" +
               "CAST(mmhead.DOCUMENTCOSTVALUE AS DOUBLE PRECISION) as MMHeadCostValue,\r\n" +
               "CAST(mmhead.DOCUMENTREALISATIONVALUE AS DOUBLE PRECISION) as MMHeadRealisationValue,\r\n" +
               "mmhead.CURRENCYID as CurrencyId,\r\n" +
               "currency.CURRENCYCODE AS CurrencyCode,\r\n" +
               "currency.CURRENCYDECIMAL AS CurrencyDecimal,\r\n" +
               "CAST(mmhead.CURRENCYCONVERSION AS DOUBLE PRECISION) as MMHeadCurrencyConversion,\r\n" +
               "CAST(mmhead.TOTALITEMBASICVALUEFC AS DOUBLE PRECISION) as MMHeadTotalItemBasicValueFC,\r\n" +
               "CAST(mmhead.TOTAIITEMAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlusFC,\r\n" +
               "CAST(mmhead.TOTALITEMAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinusFC,\r\n" +
               "CAST(mmhead.TOTALOTHERAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlusFC,\r\n" +
               "CAST(mmhead.TOTALOTHERAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinusFC,\r\n" +
               "CAST(mmhead.TOTALNETVALUEFC AS DOUBLE PRECISION) as MMHeadTotalNetValueFC,\r\n" +
               "CAST(mmhead.ROUNDOFFFC AS DOUBLE PRECISION) as MMHeadRoundOffFC,\r\n" +
               "CAST(mmhead.DOCUMENTVALUEFC AS DOUBLE PRECISION) as MMHeadValueFC,\r\n" +
               "CAST(mmhead.TOTALGROSSWEIGHT AS DOUBLE PRECISION) as MMHeadTotalGrossWeight,\r\n" +
               "CAST(mmhead.TOTALTAREWEIGHT AS DOUBLE PRECISION) as MMHeadTotalTareWeight,\r\n" +
               "CAST(mmhead.TOTALNETWEIGHT AS DOUBLE PRECISION) as MMHeadTotalNetWeight,\r\n" +
               "mmhead.NOOFORIGINALCOPY as MMHeadNoOfOrginalCopy,\r\n" +
               "mmhead.NOOFCOPYTAKEN as MMHeadNoOfCopyTaken,\r\n" +
               "mmhead.PAYMENTTERMSID AS PaymentTermId,\r\n" +
               "paymentterm.PAYMENTTERMCODE AS PaymentTermCode,\r\n" +
               "paymentterm.PAYMENTTERMNAME AS PaymentTermName,\r\n" +
               "mmhead.PAYMENTTERMSREMARKS as MMHeadPaymentTermsRemarks,\r\n" +
               "mmhead.MODEOFPAYMENT as MMHeadModeOfPayment,\r\n" +
               "mmhead.REMARKS as MMHeadRemarks,\r\n" +
               "mmhead.INCHARGEID as InchargeId,\r\n" +
               "employee.EMPLOYEECODE AS InchargeCode,\r\n" +
               "employee.EMPLOYEENAME AS InchargeName,\r\n" +
               "employee.PRIMARYEMAILID	AS InchargePrimaryMail,\r\n" +
               "employee.PRIMARYMOBILE	AS InchargePrimaryMobile,\r\n" +
               "mmhead.SPECIALINSTRUCTION as MMHeadSpecialInstruction,\r\n" +
               "mmhead.ISACCOUNTPOST as MMHeadIsAccountPost,\r\n" +
               "mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId,\r\n" +
               "transactiontype.TRANSACTIONTYPECODE AS TaxTransactionTypeCode,\r\n" +
               "transactiontype.TRANSACTIONTYPENAME AS TaxTransactionTypeName,\r\n" +
               "mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n" +
               "transactiontype1.TRANSACTIONTYPECODE AS DutyTransactionTypeCode,\r\n" +
               "transactiontype1.TRANSACTIONTYPENAME AS DutyTransactionTypeName,\r\n" +
               "transactiontype1.TRACKINGTYPE AS DutyTransactionTypeTrackingType,\r\n" +
               "mmhead.SHIPMENTTYPE as MMHeadShipmentType,\r\n" +
               "mmhead.TRANSPORTERID as TransporterId,\r\n" +
               "party1.PARTYCODE AS TransporterCode,\r\n" +
               "party1.PARTYNAME AS TransporterName,\r\n" +
               "mmhead.VEHICLEID as VehicleId,\r\n" +
               "vehicle.VEHICLENUMBER AS VehicleNumber,\r\n" +
               "CAST(mmhead.VEHICLEEMPTYWEIGHT AS DOUBLE PRECISION)  as MMHeadVehicleEmptyWeight,\r\n" +
               "CAST(mmhead.VEHICLELOADWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleLoadWeight,\r\n" +
               "CAST(mmhead.VEHICLENETWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleNetWeight,\r\n" +
               "mmhead.DRIVERID as DriverId,\r\n" +
               "'' AS DriverCode,\r\n" +
               "driver.DRIVERNAME as DriverDriverName,\r\n" +
               "mmhead.MODEOFDELIVERY as MMHeadModeOfDelivery,\r\n" +
               "mmhead.LRNUMBER as MMHeadLRNumber,\r\n" +
               "mmhead.LRDATE AS MMHeadLRDate,\r\n" +
               "mmhead.TRIPID AS MMHeadTripId,\r\n" +
               "trip.TRIPNUMBER AS MMHeadTripNumber,\r\n" +
               "mmhead.COUNTERSESSIONID AS MMHeadCounterSessionId,\r\n" +
               "mmhead.DELIVERYTERMS as MMHeadDeliveryTerms,\r\n" +
               "mmhead.DELIVERYINSTRUCTIONS as MMHeadDeliveryInstructions,\r\n" +
               "mmhead.ISCAPITALUSE as MMHeadIsCapitalUse,\r\n" +
               "mmhead.DOCUMENTNATURE as MMHeadNature,\r\n" +
               "mmhead.COUNTRYID as CountryId,\r\n" +
               "Country2.COUNTRYCODE AS CountryCode,\r\n" +
               "Country2.COUNTRYNAME AS CountryName,\r\n" +
               "mmhead.FROMPORTID as FromPortId,\r\n" +
               "port.PORTNAME AS FromPortName,\r\n" +
               "mmhead.TOPORTID as ToPortId,\r\n" +
               "port1.PORTNAME AS ToPortName,\r\n" +
               "mmhead.MERCHANDISERID as MerchandiserId,\r\n" +
               "muser.USERCODE AS MerchandiserCode,\r\n" +
               "muser.USERNAME AS MerchandiserName,\r\n" +
               "muser.PRIMARYMAIL AS MerchandiserPrimaryMail,\r\n" +
               "muser.PRIMARYMOBILE AS MerchandiserPrimaryMobile,\r\n" +
               "mmhead.PARAMETERSETID as ParameterSetId,\r\n" +
               "parameterset.PARAMETERSETCODE AS ParameterSetCode,\r\n" +
               "parameterset.PARAMETERSETNAME AS ParameterSetName,\r\n" +
               "mmhead.SEASON as MMHeadSeason,\r\n" +
               "mmhead.DOCUMENTCHARGESID AS MMHeadDocumentChargesId,\r\n" +
               "mmhead.VOUCHERID as VoucherId,\r\n" +
               "voucher.VOUCHERNUMBER AS VoucherVoucherNumber,\r\n" +
               "mmhead.LOTID as LotId,\r\n" +
               "lot.LOTNUMBER AS LotLotNumber,\r\n" +
               "mmhead.FORMSRECEIVEDSTATUS AS MMHeadFormsReceivedStatus,\r\n" +
               "mmhead.FORMSRECEIVEDTYPE AS MMHeadFormsReceivedType,\r\n" +
               "mmhead.FORMSRECEIVEDNUMBER AS MMHeadFormsReceivedNumber,\r\n" +
               "mmhead.FORMSRECEIVEDDATE AS MMHeadFormsReceivedDate,\r\n" +
               "CAST(mmhead.FORMSRECEIVEDVALUE AS DOUBLE PRECISION) as MMHeadFormsReceivedValue,\r\n" +
               "mmhead.FORMSISSUEDSTATUS AS MMHeadFormsIssuedStatus,\r\n" +
               "mmhead.FORMSISSUEDNUMBER AS MMHeadFormsIssuedNumber,\r\n" +
               "mmhead.FORMSISSUEDDATE AS MMHeadFormsIssuedDate,\r\n" +
               "CAST(mmhead.FORMSISSUEDVALUE AS DOUBLE PRECISION) as MMHeadFormsIssuedValue,\r\n" +
               "mmhead.CREATEDBYID as MMHeadCreatedById,\r\n" +
               "createdby.USERNAME as MMHeadCreatedByName,\r\n" +
               "mmhead.CREATEDON AS MMHeadCreatedOn,\r\n" +
               "mmhead.MODIFIEDBYID as MMHeadModifiedById,\r\n" +
               "mmhead.MODIFIEDON as MMHeadModifiedOn,\r\n" +
               "mmhead.STATUS as MMHeadStatus,\r\n" +
               "mmhead.VERSION AS MMHeadVersion,\r\n" +
               "mmhead.ISACCOUNTPOST AS IsAccountPosting,\r\n" +
               "mmhead.DUTYPAIDBILLNUMBER AS MMHeadDutyPaidBillNumber,\r\n" +
               "mmhead.DUTYPAIDBILLDATE AS MMHeadDutyPaidBillDate,\r\n" +
               "mmhead.DUTYPAIDPARTYBRANCHID as DutyPaidPartyBranchId,\r\n" +
               "partybranch.PARTYBRANCHCODE AS DutyPaidPartyBranchCode,\r\n" +
               "partybranch.PARTYBRANCHNAME AS DutyPaidPartyBranchName,\r\n" +
               "mmhead.AmendmentSlNo AS MMHeadAmendmentSlNo,\r\n" +
               "CAST(mmhead. TotalItemGrossValue  AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValue,\r\n" +
               "CAST(mmhead. TotalItemGrossValueFC AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValueFC,\r\n" +
               "mmhead.TOCOUNTRYID as ToCountryId,\r\n" +
               "country3.COUNTRYCODE AS ToCountryCode,\r\n" +
               "country3.COUNTRYNAME AS ToCountryName,\r\n" +
               "CAST(mmhead.DocumentRealisationValueFC AS DOUBLE PRECISION) AS MMHeadDocumentRealisationValueFC,\r\n" +
               "mmhead.TERMSETID as TermsSetId,\r\n" +
               "termsset.TERMSSETNAME as TermsSetName,\r\n" +
               "mmhead.REASONID AS ReasonId,\r\n" +
               "reason.ReasonCode as ReasonCode,\r\n" +
               "reason.ReasonName AS ReasonName,\r\n" +
               "mmhead.GATEENTRYID AS GateEntryId,\r\n" +
               "gateentry.GATEENTRYNUMBER AS GateEntryNumber,\r\n" +
               "mmhead.DESPATCHEDON as MMHeadDespatchedOn,\r\n" +
               "mmhead.EXCISEREGISTERID AS ExciseRegisterId,\r\n" +
               "exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,\r\n" +
               "mmhead.EXCISEREGISTERLASTNO as MMHeadExciseRegisterLastNo,\r\n" +
               "mmhead.STOCKPOSTING AS MMHeadStockPosting,\r\n" +
               "mmhead.FROMQUALITYTYPE AS MMHeadFromQualityType,\r\n" +
               "mmhead.TOQUALITYTYPE AS MMHeadToQualityType,\r\n" +
               "mmhead.LRPAYMENTTYPE AS MMHeadLRPaymentType,\r\n" +
               "CAST(mmhead.LRAMOUNT  AS DOUBLE PRECISION) as MMHeadLRAmount,\r\n" +
               "mmhead.LRBILLEDNUMBER as MMHeadLRBilledNumber,\r\n" +
               "mmhead.GENERATEALLOCATIONID AS GenerateAllocationId,\r\n" +
               "mallocation.ALLOCATIONNAME AS GenerateAllocationName,\r\n" +
               "mmhead.EFFECTIVEFROM AS MMHeadEffectiveFrom,\r\n" +
               "mmhead.EFFECTIVETO AS MMHeadEffectiveTo,\r\n" +
               "mmhead.REVISIONNUMBER AS MMHeadRevisionNumber,\r\n" +
               "mmhead.REVISIONDATE  AS MMHeadRevisionDate,\r\n" +
               "mmhead.REVISEDFROMDOCUMENTID AS RevisedFromDocumentId,\r\n" +
               "mmhead.REVISEDTODOCUMENTID AS RevisedTodocumentId,\r\n" +
               "mmhead.PRIMARYDOCUMENTID AS PrimaryDocumentId,\r\n" +
               "mmhead.DocumentStatus AS MMHeadDocumentStatus,\r\n" +
               "mmhead.DocumentType AS MMHeadDocumentType,\r\n" +
               "mmhead.IsStandardBill AS MMHeadIsStandardBill,\r\n" +
               "mmhead.IsSeparateBill AS MMHeadIsSeparateBill,\r\n" +
               "mmhead.SHIPTOPARTYID as ShipToPartyId,\r\n" +
               "party4.PARTYCODE as ShipToPartyCode,\r\n" +
               "party4.PARTYNAME as ShipToPartyName,\r\n" +
               "mmhead.SHIPTOPARTYBRANCHID AS ShipToPartyBranchId,\r\n" +
               "partybranch2.PARTYBRANCHCODE as ShipToPartyBranchCode,\r\n" +
               "partybranch2.PARTYBRANCHNAME as ShipToPartyBranchName,\r\n" +
               "mmhead.ContractTypeId AS ContractTypeId,\r\n" +
               "mgcm.GCMNAME AS ContractTypeName,\r\n" +
               "mmhead.DOCUMENTTERMSETID as DocumentTermSetId,\r\n" +
               "termsset1.TERMSSETNAME as DocumentTermSetName,\r\n" +
               "mmhead.MaterialReceiptStatus AS MMHeadMaterialReceiptStatus,\r\n" +
               "mmhead.PartyMaterialNumber As MMHeadPartyMaterialNumber,\r\n" +
               "mmhead.PartyMaterialDate AS MMHeadPartyMaterialDate,\r\n" +
               "mmhead.PartyAccountedNumber AS MMHeadPartyAccountedNumber,\r\n" +
               "mmhead.PartyAccountedDate AS MMHeadPartyAccountedDate,\r\n" +
               "mmhead.ContainerNo AS MMHeadContainerNo, \r\n" +
               "CAST(mmhead.CODAMOUNT AS DOUBLE PRECISION) AS MMHeadCODAmount, \r\n" +
               "mmhead.InsuranceId AS InsuranceId, \r\n" +
               "insurance.PolicyNumber AS InsurancePolicyNumber, \r\n" +
               "mmhead.DELIVERYTERMTYPE as DeliveryTermType,\r\n" +
               "mmhead.COUNTRYOFFINALID as CountryOfFinalId,\r\n" +
               "countryoffinal.COUNTRYCODE as CountryOfFinalCode,\r\n" +
               "countryoffinal.COUNTRYNAME as CountryOfFinalName,\r\n" +
               "mmhead.FREIGHTTYPE	as	FreightType,\r\n" +
               "mmhead.FREIGHTREMARKS	as	FreightRemarks,\r\n" +
               "mmhead.FINALDESTINATION	as	FinalDestination,\r\n" +
               "mmhead.BLNUMBER	as	BlNumber,\r\n" +
               "mmhead.BLDATE	as	BlDate,\r\n" +
               "mmhead.SBNUMBER	as	SbNumber,\r\n" +
               "mmhead.SBDATE	as	SbDate,\r\n" +
               "mmhead.ARETYPE	as	AREType,\r\n" +
               "mmhead.ARENUMBER	as	ARENumber,\r\n" +
               "mmhead.AREDATE	as	AREDate,\r\n" +
               "mmhead.VESSELNO	as	VesselNo,\r\n" +
               "mmhead.PRECARRIAGE	as	PreCarriage,\r\n" +
               "mmhead.CEXCISESEALNO	as	CExciseseAlNo,\r\n" +
               "mmhead.BOTTLESEALNO	as	BottleSealNo,\r\n" +
               "mmhead.CARTONDESCRIPTION	as	CartonDescription,\r\n" +
               "mmhead.PACKDESCRIPTION	as	PackDescription,\r\n" +
               "mmhead.CARTONMARKS	as	CartonMarks,\r\n" +
               "mmhead.RECEIPTPLACE	as	ReceiptPlace,\r\n" +
               "mmhead.INSURANCETYPE	as	InsuranceType,\r\n" +
               "mmhead.OurBankid as OurBankId,\r\n" +
               "ourbank.GCMCODE as OurBankCode,\r\n" +
               "ourbank.GCMNAME as OurBankName,\r\n" +
               "mmhead.PartyBankId as PartyBankId,\r\n" +
               "partybank.GCMCODE as PartyBankCode,\r\n" +
               "partybank.GCMNAME as PartyBankName,\r\n" +
               "mmhead.LCID as LcId,\r\n" +
               "tlc.LCENTRYNUMBER as LcNumber,\r\n" +
               "mmhead.LICENSEID as LicenseId,mmhead.ISREVISION as IsRevision,mmhead.ISSUPPLEMENTARY as IsSupplementary,\r\n" +
               "mmhead.ORIGINALDOCUMENTID as OriginalDocumentId,originaldocument.DOCUMENTNUMBER as OriginalDocumentNumber,\r\n" +
               "mmhead.REFERENCEDOCUMENTID as ReferenceDocumentId,referencedocument.DOCUMENTNUMBER as ReferenceDocumentNumber,mmhead.EBNUMBER as EBNumber,\r\n" +
               "mmhead.ROUTEID as RouteId,\r\n" +
               "rt.ROUTECODE as RouteCode,\r\n" +
               "rt.ROUTENAME as RouteName,\r\n" +
               "CAST(mmhead.BILLVALUE AS DOUBLE PRECISION) as MMHeadBillValue,\r\n" +
               "mmhead.EXEMPTIONID as ExemptionId,\r\n" +
               "exmp.EXEMPTIONNUMBER as ExemptionNumber,mmhead.LEADID as LeadId,mmhead.ReservationType as ReservationType,\r\n" +
               "mmhead.CONTACTID as ContactId,\r\n" +
               "cont.NAME as ContactName,\r\n" +
               "mmhead.OPENNAME as MMHeadOpenName,\r\n" +
               "mmhead.OPENPHONE as MMHeadOpenPhone,\r\n" +
               "mmhead.OPENMAIL as MMHeadOpenMail,\r\n" +
               "mmhead.ADVANCEAMOUNT as MMHeadAdvanceAmount,\r\n" +
               "mmhead.ADVANCEACCOUNTID as AdvanceAccountId,\r\n" +
               "advacc.ACCOUNTNAME as AdvanceAccountName,\r\n" +
               "mmhead.ADVANCEDOCUMENTID as AdvanceDocumentId,advd.DOCUMENTNUMBER as AdvanceDocumentNumber,\r\n" +
               "mmhead.OPENGSTNO as MMHeadOpenGSTNo\r\n" +
               "from \r\n" +
               "TMMHEAD mmhead, \r\n" +
               "MBIZTRANSACTIONTYPE biztransactiontype,\r\n" +
               "MPARTYBRANCH partybranch,\r\n" +
               "MORGANIZATIONUNIT ou,MROUTE rt,\r\n" +
               "MPARTY party,MACCOUNT acc,\r\n" +
               "MPARTYBRANCH partybranch1,\r\n" +
               "MCONTACT contact,\r\n" +
               "MADDRESS address,\r\n" +
               "MCITY city,\r\n" +
               "MCOUNTRY country,MCOUNTRY countryoffinal,MGCM ourbank,MGCM partybank,\r\n" +
               "MREGION region,\r\n" +
               "MADDRESS address1,\r\n" +
               "MCITY city1,\r\n" +
               "MCOUNTRY country1,\r\n" +
               "MREGION region1,\r\n" +
               "MINSURANCE insurance,\r\n" +
               "MSTORE store,\r\n" +
               "MSTORE store1,\r\n" +
               "MSTORE store2,\r\n" +
               "MDEPARTMENT department,\r\n" +
               "MALLOCATION allocation,\r\n" +
               "MCURRENCY currency,\r\n" +
               "MPAYMENTTERM paymentterm,\r\n" +
               "MEMPLOYEE employee,\r\n" +
               "MTRANSACTIONTYPE transactiontype,\r\n" +
               "MTRANSACTIONTYPE transactiontype1,\r\n" +
               "MPARTY party1,\r\n" +
               "MVEHICLE vehicle,\r\n" +
               "MDRIVER driver,\r\n" +
               "MCOUNTRY country2,\r\n" +
               "MPORT port,\r\n" +
               "MPORT port1,\r\n" +
               "MUSER muser,\r\n" +
               "MPARAMETERSET parameterset,\r\n" +
               "TLOT lot,\r\n" +
               "MCOUNTRY country3,\r\n" +
               "MTERMSSET termsset,\r\n" +
               "MEXCISEREGISTER exciseregister,\r\n" +
               "MALLOCATION mallocation,\r\n" +
               "MGCM mgcm,\r\n" +
               "MPARTY party2,\r\n" +
               "MPARTY party3,\r\n" +
               "TVOUCHER voucher,\r\n" +
               "TGATEENTRY gateentry,\r\n" +
               "MREASON reason,\r\n" +
               "MTERMSSET termsset1,\r\n" +
               "MPARTY party4,TLC tlc,\r\n" +
               "MPARTYBRANCH partybranch2,TMMHEAD originaldocument,TMMHEAD referencedocument,TTRIP trip,TEXEMPTION exmp,MUSER createdby,MCONTACT cont,TMMHEAD advd,MACCOUNT advacc \r\n" +
               "where 1=1 \r\n" +
               "and mmhead.BizTransactionTypeId=biztransactiontype.BizTransactionTypeId \r\n" +
               "and mmhead.TRIPID=trip.TRIPID \r\n" +
               "and mmhead.EXEMPTIONID=exmp.EXEMPTIONID \r\n" +
               "and mmhead.ADVANCEDOCUMENTID=advd.DOCUMENTID \r\n" +
               "and mmhead.ADVANCEACCOUNTID=advacc.ACCOUNTID \r\n" +
               "and mmhead.CONTACTID=cont.CONTACTID \r\n" +
               "and mmhead.CREATEDBYID=createdby.USERID \r\n" +
               "and mmhead.DutyPaidPartyBranchId = partybranch.PartyBranchId \r\n" +
               "and mmhead.ORIGINALDOCUMENTID = originaldocument.DOCUMENTID \r\n" +
               "and mmhead.REFERENCEDOCUMENTID = referencedocument.DOCUMENTID \r\n" +
               "and mmhead.InsuranceId = insurance.InsuranceId \r\n" +
               "and mmhead.OUID = ou.OUID \r\n" +
               "and mmhead.PARTYID = party.PARTYID \r\n" +
               "and acc.accountid = party.ACCOUNTLINKID  \r\n" +
               "--   and PARTYOU.OUID = ou.OUID  \r\n" +
               "and mmhead.PartyBranchId = partybranch1.PartyBranchId \r\n" +
               "and mmhead.PARTYCONTACTPERSONID = contact.CONTACTID \r\n" +
               "and mmhead.BillToAddressId = address.ADDRESSID \r\n" +
               "and mmhead.LCID = tlc.LCID\r\n" +
               "and mmhead.COUNTRYOFFINALID = countryoffinal.COUNTRYID \r\n" +
               "and mmhead.OURBANKID = ourbank.GCMID \r\n" +
               "and mmhead.PARTYBANKID = partybank.GCMID \r\n" +
               "\r\n" +
               "and address.CITYID = city.CITYID \r\n" +
               "and address.COUNTRYID = country.COUNTRYID \r\n" +
               "and address.STANDARDREGIONID = region.REGIONID \r\n" +
               "and mmhead.SHIPTOADDRESSID = address1.ADDRESSID \r\n" +
               "and address1.CITYID = city1.CITYID \r\n" +
               "and address1.COUNTRYID = country1.COUNTRYID \r\n" +
               "and address1.STANDARDREGIONID = region1.REGIONID \r\n" +
               "and mmhead.STOREID = store.STOREID \r\n" +
               "and mmhead.FROMSTOREID = store1.STOREID \r\n" +
               "and mmhead.TOSTOREID = store2.STOREID \r\n" +
               "and mmhead.DEPARTMENTID = department.DEPARTMENTID \r\n" +
               "and mmhead.ALLOCATIONID = allocation.ALLOCATIONID \r\n" +
               "and mmhead.CURRENCYID = currency.CurrencyId \r\n" +
               "and mmhead.PAYMENTTERMSID = paymentterm.PAYMENTTERMID \r\n" +
               "and mmhead.ROUTEID = rt.ROUTEID \r\n" +
               "and mmhead.INCHARGEID = employee.EMPLOYEEID \r\n" +
               "and mmhead.TAXTRANSACTIONTYPEID = transactiontype.TRANSACTIONTYPEID \r\n" +
               "and mmhead.DUTYTRANSACTIONTYPEID = transactiontype1.TRANSACTIONTYPEID \r\n" +
               "and mmhead.TRANSPORTERID = party1.PARTYID \r\n" +
               "and mmhead.VEHICLEID = vehicle.VEHICLEID \r\n" +
               "and mmhead.DRIVERID = driver.DRIVERID \r\n" +
               "and mmhead.COUNTRYID = Country2.COUNTRYID \r\n" +
               "and mmhead.FROMPORTID = port.PORTID \r\n" +
               "and mmhead.TOPORTID = port1.PORTID \r\n" +
               "and mmhead.MERCHANDISERID = muser.USERID \r\n" +
               "and mmhead.PARAMETERSETID = parameterset.PARAMETERSETID \r\n" +
               "and mmhead.LOTID = lot.LOTID \r\n" +
               "and mmhead.TOCOUNTRYID = country3.COUNTRYID \r\n" +
               "and mmhead.TERMSETID = termsset.TERMSSETID \r\n" +
               "and mmhead.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID \r\n" +
               "and mmhead.GENERATEALLOCATIONID = mallocation.ALLOCATIONID \r\n" +
               "and mmhead.CONTRACTTYPEID = mgcm.GCMID \r\n" +
               "and party2.PARTYID = mmhead.PARTYAGENTID \r\n" +
               "and mmhead.SUBLEDGERLINKID = party3.PARTYID \r\n" +
               "and mmhead.VOUCHERID = voucher.VOUCHERID \r\n" +
               "and mmhead.GATEENTRYID = gateentry.GATEENTRYID \r\n" +
               "and mmhead.REASONID = reason.REASONID \r\n" +
               "and mmhead.DOCUMENTTERMSETID = termsset1.TERMSSETID \r\n" +
               "and mmhead.SHIPTOPARTYID = party4.PARTYID \r\n" +
               "and mmhead.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID \r\n" +
               "and mmhead.DOCUMENTID In(:documentid)\r\n";

                    // The name is the :documentid placeholder of the query without its colon.
                    // ParamName and ParameValue are parallel arrays with one entry each.
                    string[] ParamName = { "documentid" };
                    // The int DocumentId is boxed as object. It is the only value in the IN list,
                    // so the query asks for exactly one document.
                    object[] ParameValue = { DocumentId };


                    // The returned text replaces Query, so the statement that runs is the
                    // substituted one, not the one with the placeholder. The substitution has to
                    // happen first because ExceuteSelectQuery receives no parameter list.
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParamName, ParameValue);
                    // Each result row becomes one MMHeadDTO. Later steps read PartyId, OUId,
                    // StoreId, BizTransactionTypeId and CreditLimit from it, which are also
                    // aliases in the SELECT list, so renaming any of those aliases changes what
                    // those steps see.
                    MMHeadDTOs = GenericFrameDAL.ExceuteSelectQuery<MMHeadDTO>(Query, LoginDTO);

                    // With no head row nothing else is loaded and the empty list is returned.
                    // Charges, add-ons, lines and the credit limit are fetched only for a head
                    // that passed every join.
                    if (MMHeadDTOs.Count != 0)
                    {
                        // Fetches all charges of the document in one call. The list is then split
                        // in memory between the head and its lines, while the -1 path queries
                        // charges line by line.
                        DocumentChargesDTOArray = GetMMCharges(DocumentId, LoginDTO);
                        // An empty charges list leaves the head's MMChargesArray at whatever the
                        // DTO holds by default. It also skips the per-line charge split further
                        // down, since that split tests the same count.
                        if (DocumentChargesDTOArray.Count != 0)
                        {
                            // The loop runs once per head row, and each pass writes the same
                            // filtered list to MMHeadDTOs[0]. When the query returns a single row,
                            // it runs once.
                            for (int i = 0; i < MMHeadDTOs.Count; i++)
                            {
                                //Summary- Header levels charges fectch into document loading
                                MMHeadDTOs[0].MMChargesArray = DocumentChargesDTOArray.FindAll(delegate (MMChargesDTO DTO) { return (DTO.DocumentDetailId == -1 || DTO.DocumentDetailId == -2); });
                            }
                        }
                        // Add-ons are loaded for the whole document, just as charges are. A
                        // DocumentDetailId of -1 or -2 marks the entries that belong to the head.
                        AddonDTOArray = GetMMAddon(DocumentId, LoginDTO);
                        // When GetMMAddon returns nothing, the head and every line keep their
                        // default MMAddonArray.
                        if (AddonDTOArray.Count != 0)
                        {
                            // The loop runs once per add-on, not once per head, and each pass
                            // repeats the same FindAll. For example, add-ons with detail ids -1,
                            // 310, -2 and 311 give 4 passes and leave the head holding the -1 and
                            // -2 entries.
                            for (int i = 0; i < AddonDTOArray.Count; i++)
                            {
                                // Keeps the add-ons with DocumentDetailId -1 or -2 for the head.
                                // Entries carrying a line id are handed out to the lines further
                                // down.
                                MMHeadDTOs[0].MMAddonArray = AddonDTOArray.FindAll(delegate (MMAddonDTO AddDTO) { return (AddDTO.DocumentDetailId == -1 || AddDTO.DocumentDetailId == -2); });
                            }
                        }

                        // Lines are loaded with the head's own BizTransactionTypeId, OUId and
                        // StoreId from the query result, then the document id, then the caller's
                        // BizTransactionTypeId, ItemId and PartyId. The document's transaction
                        // type and the requested type are therefore both passed and need not be
                        // equal. The lines must be in place before the per-line charge and add-on
                        // splits below, which index MMDetailArray.
                        MMHeadDTOs[0].MMDetailArray = GetLoadNewSelectedMMDetailWithSelectedItem(MMHeadDTOs[0].BizTransactionTypeId, MMHeadDTOs[0].OUId, MMHeadDTOs[0].StoreId, DocumentId, BizTransactionTypeId, ItemId, PartyId, LoginDTO);

                        // Lines get charges and add-ons only when the loader returned at least one
                        // line. An empty list leaves the head without lines and skips both splits.
                        if (MMHeadDTOs[0].MMDetailArray.Count != 0)
                        {
                            // Reuses the document-wide charges already fetched by GetMMCharges
                            // instead of querying again.
                            if (DocumentChargesDTOArray.Count != 0)
                            {
                                // Walks the lines in order, and each line gets its own newly
                                // filtered list.
                                for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                                {
                                    MMHeadDTOs[0].MMDetailArray[i].MMChargesArray = DocumentChargesDTOArray.FindAll(delegate (MMChargesDTO ChargesDTO) { return (ChargesDTO.DocumentDetailId == MMHeadDTOs[0].MMDetailArray[i].MMDetailId && (ChargesDTO.DocumentDetailId != -1 || ChargesDTO.DocumentDetailId != -2)); }); 
                                }
                            }
                            // Splits add-ons across the lines even when no charges were found,
                            // because this check does not depend on the charge count.
                            if (AddonDTOArray.Count != 0)
                            {
                                // One pass per line, in the same order as the charge loop above.
                                for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                                {
                                    
                                    // A line gets the add-ons whose DocumentDetailId equals its
                                    // MMDetailId. A line with no such entries gets an empty list,
                                    // not null, because FindAll returns an empty List when nothing
                                    // matches.
                                    MMHeadDTOs[0].MMDetailArray[i].MMAddonArray = AddonDTOArray.FindAll(delegate (MMAddonDTO AddonDTO) { return (AddonDTO.DocumentDetailId == MMHeadDTOs[0].MMDetailArray[i].MMDetailId && (AddonDTO.DocumentDetailId != -1 || AddonDTO.DocumentDetailId != -2)); });
                                }
                            }
                        }

                        // PartyId -1 marks a head without a party. In that case the OU-specific
                        // lookup is skipped and CreditLimit keeps the MACCOUNT value read by the
                        // head query.
                        if (MMHeadDTOs[0].PartyId != -1)
                        {
                            // Reads the credit limit of the head's party within the head's OU.
                            // Both ids are ints written into the text, so PartyId 12 and OUId 3
                            // give a statement ending in where pao.PARTYID=12 and pao.OUID=3.
                            string SQLCommand1 = "select CAST(pao.CREDITLIMIT AS DOUBLE PRECISION) as PartyOUCreditLimit from MPARTYACCOUNTOU pao where pao.PARTYID=" + MMHeadDTOs[0].PartyId.ToString() + " and pao.OUID=" + MMHeadDTOs[0].OUId.ToString();
                            // The new list made here is replaced straight away by the query
                            // result.
                            List<PartyOUDTO> PartyOUDTOs = new List<PartyOUDTO>(); PartyOUDTOs = GenericFrameDAL.ExceuteSelectQuery<PartyOUDTO>(SQLCommand1, LoginDTO);
                            // When MPARTYACCOUNTOU has no row for this party and OU, the
                            // account-level CREDITLIMIT from the head query stays in place.
                            if (PartyOUDTOs.Count != 0)
                            {
                                // Only the first row's limit is used, converted to decimal. It
                                // overrides the value the head query took from MACCOUNT through
                                // the party's ACCOUNTLINKID.
                                MMHeadDTOs[0].CreditLimit = Convert.ToDecimal(PartyOUDTOs[0].PartyOUCreditLimit);
                            }
                        }
                    }
                }
                else if (DocumentId == -1)
                {
                    // Holds the lines found by the search. They become the head's MMDetailArray as
                    // they are.
                    List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();
                    // Searches with the login's WorkOUId, not with an OU taken from a document,
                    // plus the caller's StoreId, BizTransactionTypeId, ItemId and PartyId. The
                    // lines returned decide which document head is loaded.
                    MMDetailDTOs = GetMultipleItemsForDocuments(LoginDTO.WorkOUId, StoreId, BizTransactionTypeId, ItemId, PartyId, LoginDTO);
                    // No matching line means no head query is run, and an empty list is returned.
                    if (MMDetailDTOs.Count > 0)
                    {
                        // The same head query as on the direct-load path, so any change to its
                        // columns or joins must be made in both copies for the two paths to return
                        // the same shape. Each fragment ends in \r\n, which also ends the SQL
                        // comment on the line starting with --. Without those line breaks the
                        // comment would swallow the conditions that follow it.
                        Query = "Select \r\n" +
             "mmhead.DOCUMENTID as MMHeadId,\r\n" +
             "mmhead.BIZTRANSACTIONTYPEID as BizTransactionTypeId,\r\n" +
             "biztransactiontype.BIZTRANSACTIONTYPECODE AS BizTransactionTypeCode,\r\n" +
             "biztransactiontype.BIZTRANSACTIONTYPENAME AS BizTransactionTypeName,\r\n" +
             "biztransactiontype.NOGENERATIONTYPE AS BizTransactionTypeNOGenerationType,\r\n" +
             "biztransactiontype.BIZTRANSACTIONCLASSID AS BizTransactionTypeBIZTransactionTypeClassId,\r\n" +
             "biztransactiontype.SELECTIONTYPE AS BizTransactionTypeSelectionType,\r\n" +
             "biztransactiontype.ISALLOCATION AS BizTransactionTypeIsAllocation,\r\n" +
             "biztransactiontype.SELECTIONCLASSID AS BizTransactionTypeSelectionClassId,\r\n" +
             "biztransactiontype.ISPACKINGQUANTITY AS BizTransactionTypeIsPackingQuantity,\r\n" +
             "mmhead.OUID as OUId,\r\n" +
             "ou.ORGANIZATIONUNITCODE as OUCode,\r\n" +
             "ou.ORGANIZATIONUNITNAME AS OUName,\r\n" +
             "mmhead.PERIODID as MMHeadPeriodId,\r\n" +
             "mmhead.DOCUMENTDATE as MMHeadDate,\r\n" +
             "mmhead.DOCUMENTNUMBER as MMHeadNumber,\r\n" +
             "mmhead.REFERENCENUMBER as MMHeadReferenceNumber,\r\n" +
             "mmhead.REFERENCEDATE as MMHeadReferenceDate,\r\n" +
             "mmhead.PARTYID as PartyId,\r\n" +
             "party.PARTYCODE AS PartyCode,\r\n" +
             "party.PARTYNAME AS PartyName,\r\n" +
             "acc.CREDITLIMIT AS CreditLimit,\r\n" +
             "mmhead.PARTYBRANCHID as PartyBranchId,\r\n" +
             "partybranch1.PARTYBRANCHCODE AS PartyBranchCode,\r\n" +
             "partybranch1.PARTYBRANCHNAME AS PartyBranchName,\r\n" +
             "mmhead.PARTYCONTACTPERSONID as PartyContactId,\r\n" +
             "contact.NAME as PartyContactName,\r\n" +
             "contact.MAILID as PartyContactMailId,\r\n" +
             "mmhead.PARTYREFERENCENUMBER as MMHeadPartyReferenceNumber,\r\n" +
             "mmhead.PARTYREFERENCEDATE as MMHeadPartyReferenceDate,\r\n" +
             "mmhead.PARTYAGENTID as PartyAgentId,\r\n" +
             "party2.PARTYCODE AS PartyAgentCode,\r\n" +
             "party2.PARTYNAME AS PartyAgentName,\r\n" +
             "mmhead.SUBLEDGERLINKID AS SubLedgerLinkId,\r\n" +
             "party3.PARTYCODE AS SubLedgerLinkCode,\r\n" +
             "party3.PARTYNAME AS SubLedgerLinkName,\r\n" +
             "mmhead.BILLTOADDRESSID as BillToAddressId,\r\n" +
             "address.ADDRESSLINE1 AS BillToAddressLine1,\r\n" +
             "address.ADDRESSLINE2 AS BillToAddressLine2,\r\n" +
             "address.ADDRESSLINE3 AS BillToAddressLine3,\r\n" +
             "address.ADDRESSLINE4 AS BillToAddressLine4,\r\n" +
             "address.ADDRESSLINE5 AS BillToAddressLine5,\r\n" +
             "address.OBJECTID AS BillToAddressObjectId,\r\n" +
             "CONVERT(VARCHAR(10),address.ZIPCODE) AS BillToAddressZipCode,\r\n" +
             "city.CITYNAME AS BillToAddressCityName,\r\n" +
             "country.COUNTRYNAME AS BillToAddressCountryName,\r\n" +
             "address.STANDARDREGIONID AS BillToAddressStandardRegionId,\r\n" +
             "region.REGIONNAME AS BillToAddressStandardRegionName,\r\n" +
             "mmhead.SHIPTOADDRESSID as ShipToAddressId,\r\n" +
             "address1.ADDRESSLINE1 AS ShipToAddressLine1,\r\n" +
             "address1.ADDRESSLINE2 AS ShipToAddressLine2,\r\n" +
             "address1.ADDRESSLINE3 AS ShipToAddressLine3,\r\n" +
             "address1.ADDRESSLINE4 AS ShipToAddressLine4,\r\n" +
             "address1.ADDRESSLINE5 AS ShipToAddressLine5,\r\n" +
             "address1.OBJECTID AS ShipToAddressObjectId,\r\n" +
             "CONVERT(VARCHAR(10),address1.ZIPCODE) AS ShipToAddressZipCode,\r\n" +
             "city1.CITYNAME AS ShipToAddressCityName,\r\n" +
             "country1.COUNTRYNAME AS ShipToAddressCountryName,\r\n" +
             "address1.STANDARDREGIONID AS ShipToAddressStandardRegionId,\r\n" +
             "region1.REGIONNAME AS ShipToAddressStandardRegionName,\r\n" +
             "mmhead.STOREID as StoreId,\r\n" +
             "store.STORECODE AS StoreCode,\r\n" +
             "store.STORENAME AS StoreName,\r\n" +
             "mmhead.FROMSTOREID as FromStoreId,\r\n" +
             "store1.STORECODE AS FromStoreCode,\r\n" +
             "store1.STORENAME AS FromStoreName,\r\n" +
             "mmhead.TOSTOREID as ToStoreId,\r\n" +
             "store2.STORECODE AS ToStoreCode,\r\n" +
             "store2.STORENAME AS ToStoreName,\r\n" +
             "mmhead.DEPARTMENTID as DepartmentId,\r\n" +
             "department.DEPARTMENTCODE AS DepartmentCode,\r\n" +
             "department.DEPARTMENTNAME AS DepartmentName,\r\n" +
             "mmhead.ALLOCATIONID as AllocationId,\r\n" +
             "allocation.ALLOCATIONNAME AS AllocationName,\r\n" +
             "CAST(mmhead.TOTALQUANTITY AS DOUBLE PRECISION) as MMHeadTotalQuantity,\r\n" +
             "CAST(mmhead.TOTALPACKS AS DOUBLE PRECISION) as MMHeadTotalPacks,\r\n" +
             "CAST(mmhead.TOTALITEMBASICVALUE AS DOUBLE PRECISION) as MMHeadTotalItemBasicValue,\r\n" +
             "CAST(mmhead.TOTALITEMAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlus,\r\n" +
             "CAST(mmhead.TOTALITEMAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinus,\r\n" +
             "CAST(mmhead.TOTALOTHERAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlus,\r\n" +
             "CAST(mmhead.TOTALOTHERAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinus,\r\n" +
             "CAST(mmhead.TOTALNETVALUE AS DOUBLE PRECISION) as MMHeadTotalNetValue,\r\n" +
             "CAST(mmhead.ROUNDOFF AS DOUBLE PRECISION) as MMHeadRoundOff,\r\n" +
             "CAST(mmhead.DOCUMENTVALUE AS DOUBLE PRECISION) as MMHeadValue,\r\n" +
             "CAST(mmhead.DOCUMENTCOSTVALUE AS DOUBLE PRECISION) as MMHeadCostValue,\r\n" +
             "CAST(mmhead.DOCUMENTREALISATIONVALUE AS DOUBLE PRECISION) as MMHeadRealisationValue,\r\n" +
             "mmhead.CURRENCYID as CurrencyId,\r\n" +
             "currency.CURRENCYCODE AS CurrencyCode,\r\n" +
             "currency.CURRENCYDECIMAL AS CurrencyDecimal,\r\n" +
             "CAST(mmhead.CURRENCYCONVERSION AS DOUBLE PRECISION) as MMHeadCurrencyConversion,\r\n" +
             "CAST(mmhead.TOTALITEMBASICVALUEFC AS DOUBLE PRECISION) as MMHeadTotalItemBasicValueFC,\r\n" +
             "CAST(mmhead.TOTAIITEMAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlusFC,\r\n" +
             "CAST(mmhead.TOTALITEMAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinusFC,\r\n" +
             "CAST(mmhead.TOTALOTHERAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlusFC,\r\n" +
             "CAST(mmhead.TOTALOTHERAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinusFC,\r\n" +
             "CAST(mmhead.TOTALNETVALUEFC AS DOUBLE PRECISION) as MMHeadTotalNetValueFC,\r\n" +
             "CAST(mmhead.ROUNDOFFFC AS DOUBLE PRECISION) as MMHeadRoundOffFC,\r\n" +
             "CAST(mmhead.DOCUMENTVALUEFC AS DOUBLE PRECISION) as MMHeadValueFC,\r\n" +
             "CAST(mmhead.TOTALGROSSWEIGHT AS DOUBLE PRECISION) as MMHeadTotalGrossWeight,\r\n" +
             "CAST(mmhead.TOTALTAREWEIGHT AS DOUBLE PRECISION) as MMHeadTotalTareWeight,\r\n" +
             "CAST(mmhead.TOTALNETWEIGHT AS DOUBLE PRECISION) as MMHeadTotalNetWeight,\r\n" +
             "mmhead.NOOFORIGINALCOPY as MMHeadNoOfOrginalCopy,\r\n" +
             "mmhead.NOOFCOPYTAKEN as MMHeadNoOfCopyTaken,\r\n" +
             "mmhead.PAYMENTTERMSID AS PaymentTermId,\r\n" +
             "paymentterm.PAYMENTTERMCODE AS PaymentTermCode,\r\n" +
             "paymentterm.PAYMENTTERMNAME AS PaymentTermName,\r\n" +
             "mmhead.PAYMENTTERMSREMARKS as MMHeadPaymentTermsRemarks,\r\n" +
             "mmhead.MODEOFPAYMENT as MMHeadModeOfPayment,\r\n" +
             "mmhead.REMARKS as MMHeadRemarks,\r\n" +
             "mmhead.INCHARGEID as InchargeId,\r\n" +
             "employee.EMPLOYEECODE AS InchargeCode,\r\n" +
             "employee.EMPLOYEENAME AS InchargeName,\r\n" +
             "employee.PRIMARYEMAILID	AS InchargePrimaryMail,\r\n" +
             "employee.PRIMARYMOBILE	AS InchargePrimaryMobile,\r\n" +
             "mmhead.SPECIALINSTRUCTION as MMHeadSpecialInstruction,\r\n" +
             "mmhead.ISACCOUNTPOST as MMHeadIsAccountPost,\r\n" +
             "mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId,\r\n" +
             "transactiontype.TRANSACTIONTYPECODE AS TaxTransactionTypeCode,\r\n" +
             "transactiontype.TRANSACTIONTYPENAME AS TaxTransactionTypeName,\r\n" +
             "mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n" +
             "transactiontype1.TRANSACTIONTYPECODE AS DutyTransactionTypeCode,\r\n" +
             "transactiontype1.TRANSACTIONTYPENAME AS DutyTransactionTypeName,\r\n" +
             "transactiontype1.TRACKINGTYPE AS DutyTransactionTypeTrackingType,\r\n" +
             "mmhead.SHIPMENTTYPE as MMHeadShipmentType,\r\n" +
             "mmhead.TRANSPORTERID as TransporterId,\r\n" +
             "party1.PARTYCODE AS TransporterCode,\r\n" +
             "party1.PARTYNAME AS TransporterName,\r\n" +
             "mmhead.VEHICLEID as VehicleId,\r\n" +
             "vehicle.VEHICLENUMBER AS VehicleNumber,\r\n" +
             "CAST(mmhead.VEHICLEEMPTYWEIGHT AS DOUBLE PRECISION)  as MMHeadVehicleEmptyWeight,\r\n" +
             "CAST(mmhead.VEHICLELOADWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleLoadWeight,\r\n" +
             "CAST(mmhead.VEHICLENETWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleNetWeight,\r\n" +
             "mmhead.DRIVERID as DriverId,\r\n" +
             "'' AS DriverCode,\r\n" +
             "driver.DRIVERNAME as DriverDriverName,\r\n" +
             "mmhead.MODEOFDELIVERY as MMHeadModeOfDelivery,\r\n" +
             "mmhead.LRNUMBER as MMHeadLRNumber,\r\n" +
             "mmhead.LRDATE AS MMHeadLRDate,\r\n" +
             "mmhead.TRIPID AS MMHeadTripId,\r\n" +
             "trip.TRIPNUMBER AS MMHeadTripNumber,\r\n" +
             "mmhead.COUNTERSESSIONID AS MMHeadCounterSessionId,\r\n" +
             "mmhead.DELIVERYTERMS as MMHeadDeliveryTerms,\r\n" +
             "mmhead.DELIVERYINSTRUCTIONS as MMHeadDeliveryInstructions,\r\n" +
             "mmhead.ISCAPITALUSE as MMHeadIsCapitalUse,\r\n" +
             "mmhead.DOCUMENTNATURE as MMHeadNature,\r\n" +
             "mmhead.COUNTRYID as CountryId,\r\n" +
             "Country2.COUNTRYCODE AS CountryCode,\r\n" +
             "Country2.COUNTRYNAME AS CountryName,\r\n" +
             "mmhead.FROMPORTID as FromPortId,\r\n" +
             "port.PORTNAME AS FromPortName,\r\n" +
             "mmhead.TOPORTID as ToPortId,\r\n" +
             "port1.PORTNAME AS ToPortName,\r\n" +
             "mmhead.MERCHANDISERID as MerchandiserId,\r\n" +
             "muser.USERCODE AS MerchandiserCode,\r\n" +
             "muser.USERNAME AS MerchandiserName,\r\n" +
             "muser.PRIMARYMAIL AS MerchandiserPrimaryMail,\r\n" +
             "muser.PRIMARYMOBILE AS MerchandiserPrimaryMobile,\r\n" +
             "mmhead.PARAMETERSETID as ParameterSetId,\r\n" +
             "parameterset.PARAMETERSETCODE AS ParameterSetCode,\r\n" +
             "parameterset.PARAMETERSETNAME AS ParameterSetName,\r\n" +
             "mmhead.SEASON as MMHeadSeason,\r\n" +
             "mmhead.DOCUMENTCHARGESID AS MMHeadDocumentChargesId,\r\n" +
             "mmhead.VOUCHERID as VoucherId,\r\n" +
             "voucher.VOUCHERNUMBER AS VoucherVoucherNumber,\r\n" +
             "mmhead.LOTID as LotId,\r\n" +
             "lot.LOTNUMBER AS LotLotNumber,\r\n" +
             "mmhead.FORMSRECEIVEDSTATUS AS MMHeadFormsReceivedStatus,\r\n" +
             "mmhead.FORMSRECEIVEDTYPE AS MMHeadFormsReceivedType,\r\n" +
             "mmhead.FORMSRECEIVEDNUMBER AS MMHeadFormsReceivedNumber,\r\n" +
             "mmhead.FORMSRECEIVEDDATE AS MMHeadFormsReceivedDate,\r\n" +
             "CAST(mmhead.FORMSRECEIVEDVALUE AS DOUBLE PRECISION) as MMHeadFormsReceivedValue,\r\n" +
             "mmhead.FORMSISSUEDSTATUS AS MMHeadFormsIssuedStatus,\r\n" +
             "mmhead.FORMSISSUEDNUMBER AS MMHeadFormsIssuedNumber,\r\n" +
             "mmhead.FORMSISSUEDDATE AS MMHeadFormsIssuedDate,\r\n" +
             "CAST(mmhead.FORMSISSUEDVALUE AS DOUBLE PRECISION) as MMHeadFormsIssuedValue,\r\n" +
             "mmhead.CREATEDBYID as MMHeadCreatedById,\r\n" +
             "createdby.USERNAME as MMHeadCreatedByName,\r\n" +
             "mmhead.CREATEDON AS MMHeadCreatedOn,\r\n" +
             "mmhead.MODIFIEDBYID as MMHeadModifiedById,\r\n" +
             "mmhead.MODIFIEDON as MMHeadModifiedOn,\r\n" +
             "mmhead.STATUS as MMHeadStatus,\r\n" +
             "mmhead.VERSION AS MMHeadVersion,\r\n" +
             "mmhead.ISACCOUNTPOST AS IsAccountPosting,\r\n" +
             "mmhead.DUTYPAIDBILLNUMBER AS MMHeadDutyPaidBillNumber,\r\n" +
             "mmhead.DUTYPAIDBILLDATE AS MMHeadDutyPaidBillDate,\r\n" +
             "mmhead.DUTYPAIDPARTYBRANCHID as DutyPaidPartyBranchId,\r\n" +
             "partybranch.PARTYBRANCHCODE AS DutyPaidPartyBranchCode,\r\n" +
             "partybranch.PARTYBRANCHNAME AS DutyPaidPartyBranchName,\r\n" +
             "mmhead.AmendmentSlNo AS MMHeadAmendmentSlNo,\r\n" +
             "CAST(mmhead. TotalItemGrossValue  AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValue,\r\n" +
             "CAST(mmhead. TotalItemGrossValueFC AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValueFC,\r\n" +
             "mmhead.TOCOUNTRYID as ToCountryId,\r\n" +
             "country3.COUNTRYCODE AS ToCountryCode,\r\n" +
             "country3.COUNTRYNAME AS ToCountryName,\r\n" +
             "CAST(mmhead.DocumentRealisationValueFC AS DOUBLE PRECISION) AS MMHeadDocumentRealisationValueFC,\r\n" +
             "mmhead.TERMSETID as TermsSetId,\r\n" +
             "termsset.TERMSSETNAME as TermsSetName,\r\n" +
             "mmhead.REASONID AS ReasonId,\r\n" +
             "reason.ReasonCode as ReasonCode,\r\n" +
             "reason.ReasonName AS ReasonName,\r\n" +
             "mmhead.GATEENTRYID AS GateEntryId,\r\n" +
             "gateentry.GATEENTRYNUMBER AS GateEntryNumber,\r\n" +
             "mmhead.DESPATCHEDON as MMHeadDespatchedOn,\r\n" +
             "mmhead.EXCISEREGISTERID AS ExciseRegisterId,\r\n" +
             "exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,\r\n" +
             "mmhead.EXCISEREGISTERLASTNO as MMHeadExciseRegisterLastNo,\r\n" +
             "mmhead.STOCKPOSTING AS MMHeadStockPosting,\r\n" +
             "mmhead.FROMQUALITYTYPE AS MMHeadFromQualityType,\r\n" +
             "mmhead.TOQUALITYTYPE AS MMHeadToQualityType,\r\n" +
             "mmhead.LRPAYMENTTYPE AS MMHeadLRPaymentType,\r\n" +
             "CAST(mmhead.LRAMOUNT  AS DOUBLE PRECISION) as MMHeadLRAmount,\r\n" +
             "mmhead.LRBILLEDNUMBER as MMHeadLRBilledNumber,\r\n" +
             "mmhead.GENERATEALLOCATIONID AS GenerateAllocationId,\r\n" +
             "mallocation.ALLOCATIONNAME AS GenerateAllocationName,\r\n" +
             "mmhead.EFFECTIVEFROM AS MMHeadEffectiveFrom,\r\n" +
             "mmhead.EFFECTIVETO AS MMHeadEffectiveTo,\r\n" +
             "mmhead.REVISIONNUMBER AS MMHeadRevisionNumber,\r\n" +
             "mmhead.REVISIONDATE  AS MMHeadRevisionDate,\r\n" +
             "mmhead.REVISEDFROMDOCUMENTID AS RevisedFromDocumentId,\r\n" +
             "mmhead.REVISEDTODOCUMENTID AS RevisedTodocumentId,\r\n" +
             "mmhead.PRIMARYDOCUMENTID AS PrimaryDocumentId,\r\n" +
             "mmhead.DocumentStatus AS MMHeadDocumentStatus,\r\n" +
             "mmhead.DocumentType AS MMHeadDocumentType,\r\n" +
             "mmhead.IsStandardBill AS MMHeadIsStandardBill,\r\n" +
             "mmhead.IsSeparateBill AS MMHeadIsSeparateBill,\r\n" +
             "mmhead.SHIPTOPARTYID as ShipToPartyId,\r\n" +
             "party4.PARTYCODE as ShipToPartyCode,\r\n" +
             "party4.PARTYNAME as ShipToPartyName,\r\n" +
             "mmhead.SHIPTOPARTYBRANCHID AS ShipToPartyBranchId,\r\n" +
             "partybranch2.PARTYBRANCHCODE as ShipToPartyBranchCode,\r\n" +
             "partybranch2.PARTYBRANCHNAME as ShipToPartyBranchName,\r\n" +
             "mmhead.ContractTypeId AS ContractTypeId,\r\n" +
             "mgcm.GCMNAME AS ContractTypeName,\r\n" +
             "mmhead.DOCUMENTTERMSETID as DocumentTermSetId,\r\n" +
             "termsset1.TERMSSETNAME as DocumentTermSetName,\r\n" +
             "mmhead.MaterialReceiptStatus AS MMHeadMaterialReceiptStatus,\r\n" +
             "mmhead.PartyMaterialNumber As MMHeadPartyMaterialNumber,\r\n" +
             "mmhead.PartyMaterialDate AS MMHeadPartyMaterialDate,\r\n" +
             "mmhead.PartyAccountedNumber AS MMHeadPartyAccountedNumber,\r\n" +
             "mmhead.PartyAccountedDate AS MMHeadPartyAccountedDate,\r\n" +
             "mmhead.ContainerNo AS MMHeadContainerNo, \r\n" +
             "CAST(mmhead.CODAMOUNT AS DOUBLE PRECISION) AS MMHeadCODAmount, \r\n" +
             "mmhead.InsuranceId AS InsuranceId, \r\n" +
             "insurance.PolicyNumber AS InsurancePolicyNumber, \r\n" +
             "mmhead.DELIVERYTERMTYPE as DeliveryTermType,\r\n" +
             "mmhead.COUNTRYOFFINALID as CountryOfFinalId,\r\n" +
             "countryoffinal.COUNTRYCODE as CountryOfFinalCode,\r\n" +
             "countryoffinal.COUNTRYNAME as CountryOfFinalName,\r\n" +
             "mmhead.FREIGHTTYPE	as	FreightType,\r\n" +
             "mmhead.FREIGHTREMARKS	as	FreightRemarks,\r\n" +
             "mmhead.FINALDESTINATION	as	FinalDestination,\r\n" +
             "mmhead.BLNUMBER	as	BlNumber,\r\n" +
             "mmhead.BLDATE	as	BlDate,\r\n" +
             "mmhead.SBNUMBER	as	SbNumber,\r\n" +
             "mmhead.SBDATE	as	SbDate,\r\n" +
             "mmhead.ARETYPE	as	AREType,\r\n" +
             "mmhead.ARENUMBER	as	ARENumber,\r\n" +
             "mmhead.AREDATE	as	AREDate,\r\n" +
             "mmhead.VESSELNO	as	VesselNo,\r\n" +
             "mmhead.PRECARRIAGE	as	PreCarriage,\r\n" +
             "mmhead.CEXCISESEALNO	as	CExciseseAlNo,\r\n" +
             "mmhead.BOTTLESEALNO	as	BottleSealNo,\r\n" +
             "mmhead.CARTONDESCRIPTION	as	CartonDescription,\r\n" +
             "mmhead.PACKDESCRIPTION	as	PackDescription,\r\n" +
             "mmhead.CARTONMARKS	as	CartonMarks,\r\n" +
             "mmhead.RECEIPTPLACE	as	ReceiptPlace,\r\n" +
             "mmhead.INSURANCETYPE	as	InsuranceType,\r\n" +
             "mmhead.OurBankid as OurBankId,\r\n" +
             "ourbank.GCMCODE as OurBankCode,\r\n" +
             "ourbank.GCMNAME as OurBankName,\r\n" +
             "mmhead.PartyBankId as PartyBankId,\r\n" +
             "partybank.GCMCODE as PartyBankCode,\r\n" +
             "partybank.GCMNAME as PartyBankName,\r\n" +
             "mmhead.LCID as LcId,\r\n" +
             "tlc.LCENTRYNUMBER as LcNumber,\r\n" +
             "mmhead.LICENSEID as LicenseId,mmhead.ISREVISION as IsRevision,mmhead.ISSUPPLEMENTARY as IsSupplementary,\r\n" +
             "mmhead.ORIGINALDOCUMENTID as OriginalDocumentId,originaldocument.DOCUMENTNUMBER as OriginalDocumentNumber,\r\n" +
             "mmhead.REFERENCEDOCUMENTID as ReferenceDocumentId,referencedocument.DOCUMENTNUMBER as ReferenceDocumentNumber,mmhead.EBNUMBER as EBNumber,\r\n" +
             "mmhead.ROUTEID as RouteId,\r\n" +
             "rt.ROUTECODE as RouteCode,\r\n" +
             "rt.ROUTENAME as RouteName,\r\n" +
             "CAST(mmhead.BILLVALUE AS DOUBLE PRECISION) as MMHeadBillValue,\r\n" +
             "mmhead.EXEMPTIONID as ExemptionId,\r\n" +
             "exmp.EXEMPTIONNUMBER as ExemptionNumber,mmhead.LEADID as LeadId,mmhead.ReservationType as ReservationType,\r\n" +
             "mmhead.CONTACTID as ContactId,\r\n" +
             "cont.NAME as ContactName,\r\n" +
             "mmhead.OPENNAME as MMHeadOpenName,\r\n" +
             "mmhead.OPENPHONE as MMHeadOpenPhone,\r\n" +
             "mmhead.OPENMAIL as MMHeadOpenMail,\r\n" +
             "mmhead.ADVANCEAMOUNT as MMHeadAdvanceAmount,\r\n" +
             "mmhead.ADVANCEACCOUNTID as AdvanceAccountId,\r\n" +
             "advacc.ACCOUNTNAME as AdvanceAccountName,\r\n" +
             "mmhead.ADVANCEDOCUMENTID as AdvanceDocumentId,advd.DOCUMENTNUMBER as AdvanceDocumentNumber,\r\n" +
             "mmhead.OPENGSTNO as MMHeadOpenGSTNo\r\n" +
             "from \r\n" +
             "TMMHEAD mmhead, \r\n" +
             "MBIZTRANSACTIONTYPE biztransactiontype,\r\n" +
             "MPARTYBRANCH partybranch,\r\n" +
             "MORGANIZATIONUNIT ou,MROUTE rt,\r\n" +
             "MPARTY party,MACCOUNT acc,\r\n" +
             "MPARTYBRANCH partybranch1,\r\n" +
             "MCONTACT contact,\r\n" +
             "MADDRESS address,\r\n" +
             "MCITY city,\r\n" +
             "MCOUNTRY country,MCOUNTRY countryoffinal,MGCM ourbank,MGCM partybank,\r\n" +
             "MREGION region,\r\n" +
             "MADDRESS address1,\r\n" +
             "MCITY city1,\r\n" +
             "MCOUNTRY country1,\r\n" +
             "MREGION region1,\r\n" +
             "MINSURANCE insurance,\r\n" +
             "MSTORE store,\r\n" +
             "MSTORE store1,\r\n" +
             "MSTORE store2,\r\n" +
             "MDEPARTMENT department,\r\n" +
             "MALLOCATION allocation,\r\n" +
             "MCURRENCY currency,\r\n" +
             "MPAYMENTTERM paymentterm,\r\n" +
             "MEMPLOYEE employee,\r\n" +
             "MTRANSACTIONTYPE transactiontype,\r\n" +
             "MTRANSACTIONTYPE transactiontype1,\r\n" +
             "MPARTY party1,\r\n" +
             "MVEHICLE vehicle,\r\n" +
             "MDRIVER driver,\r\n" +
             "MCOUNTRY country2,\r\n" +
             "MPORT port,\r\n" +
             "MPORT port1,\r\n" +
             "MUSER muser,\r\n" +
             "MPARAMETERSET parameterset,\r\n" +
             "TLOT lot,\r\n" +
             "MCOUNTRY country3,\r\n" +
             "MTERMSSET termsset,\r\n" +
             "MEXCISEREGISTER exciseregister,\r\n" +
             "MALLOCATION mallocation,\r\n" +
             "MGCM mgcm,\r\n" +
             "MPARTY party2,\r\n" +
             "MPARTY party3,\r\n" +
             "TVOUCHER voucher,\r\n" +
             "TGATEENTRY gateentry,\r\n" +
             "MREASON reason,\r\n" +
             "MTERMSSET termsset1,\r\n" +
             "MPARTY party4,TLC tlc,\r\n" +
             "MPARTYBRANCH partybranch2,TMMHEAD originaldocument,TMMHEAD referencedocument,TTRIP trip,TEXEMPTION exmp,MUSER createdby,MCONTACT cont,TMMHEAD advd,MACCOUNT advacc \r\n" +
             "where 1=1 \r\n" +
             "and mmhead.BizTransactionTypeId=biztransactiontype.BizTransactionTypeId \r\n" +
             "and mmhead.TRIPID=trip.TRIPID \r\n" +
             "and mmhead.EXEMPTIONID=exmp.EXEMPTIONID \r\n" +
             "and mmhead.ADVANCEDOCUMENTID=advd.DOCUMENTID \r\n" +
             "and mmhead.ADVANCEACCOUNTID=advacc.ACCOUNTID \r\n" +
             "and mmhead.CONTACTID=cont.CONTACTID \r\n" +
             "and mmhead.CREATEDBYID=createdby.USERID \r\n" +
             "and mmhead.DutyPaidPartyBranchId = partybranch.PartyBranchId \r\n" +
             "and mmhead.ORIGINALDOCUMENTID = originaldocument.DOCUMENTID \r\n" +
             "and mmhead.REFERENCEDOCUMENTID = referencedocument.DOCUMENTID \r\n" +
             "and mmhead.InsuranceId = insurance.InsuranceId \r\n" +
             "and mmhead.OUID = ou.OUID \r\n" +
             "and mmhead.PARTYID = party.PARTYID \r\n" +
             "and acc.accountid = party.ACCOUNTLINKID  \r\n" +
             "--   and PARTYOU.OUID = ou.OUID  \r\n" +
             "and mmhead.PartyBranchId = partybranch1.PartyBranchId \r\n" +
             "and mmhead.PARTYCONTACTPERSONID = contact.CONTACTID \r\n" +
             "and mmhead.BillToAddressId = address.ADDRESSID \r\n" +
             "and mmhead.LCID = tlc.LCID\r\n" +
             "and mmhead.COUNTRYOFFINALID = countryoffinal.COUNTRYID \r\n" +
             "and mmhead.OURBANKID = ourbank.GCMID \r\n" +
             "and mmhead.PARTYBANKID = partybank.GCMID \r\n" +
             "\r\n" +
             "and address.CITYID = city.CITYID \r\n" +
             "and address.COUNTRYID = country.COUNTRYID \r\n" +
             "and address.STANDARDREGIONID = region.REGIONID \r\n" +
             "and mmhead.SHIPTOADDRESSID = address1.ADDRESSID \r\n" +
             "and address1.CITYID = city1.CITYID \r\n" +
             "and address1.COUNTRYID = country1.COUNTRYID \r\n" +
             "and address1.STANDARDREGIONID = region1.REGIONID \r\n" +
             "and mmhead.STOREID = store.STOREID \r\n" +
             "and mmhead.FROMSTOREID = store1.STOREID \r\n" +
             "and mmhead.TOSTOREID = store2.STOREID \r\n" +
             "and mmhead.DEPARTMENTID = department.DEPARTMENTID \r\n" +
             "and mmhead.ALLOCATIONID = allocation.ALLOCATIONID \r\n" +
             "and mmhead.CURRENCYID = currency.CurrencyId \r\n" +
             "and mmhead.PAYMENTTERMSID = paymentterm.PAYMENTTERMID \r\n" +
             "and mmhead.ROUTEID = rt.ROUTEID \r\n" +
             "and mmhead.INCHARGEID = employee.EMPLOYEEID \r\n" +
             "and mmhead.TAXTRANSACTIONTYPEID = transactiontype.TRANSACTIONTYPEID \r\n" +
             "and mmhead.DUTYTRANSACTIONTYPEID = transactiontype1.TRANSACTIONTYPEID \r\n" +
             "and mmhead.TRANSPORTERID = party1.PARTYID \r\n" +
             "and mmhead.VEHICLEID = vehicle.VEHICLEID \r\n" +
             "and mmhead.DRIVERID = driver.DRIVERID \r\n" +
             "and mmhead.COUNTRYID = Country2.COUNTRYID \r\n" +
             "and mmhead.FROMPORTID = port.PORTID \r\n" +
             "and mmhead.TOPORTID = port1.PORTID \r\n" +
             "and mmhead.MERCHANDISERID = muser.USERID \r\n" +
             "and mmhead.PARAMETERSETID = parameterset.PARAMETERSETID \r\n" +
             "and mmhead.LOTID = lot.LOTID \r\n" +
             "and mmhead.TOCOUNTRYID = country3.COUNTRYID \r\n" +
             "and mmhead.TERMSETID = termsset.TERMSSETID \r\n" +
             "and mmhead.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID \r\n" +
             "and mmhead.GENERATEALLOCATIONID = mallocation.ALLOCATIONID \r\n" +
             "and mmhead.CONTRACTTYPEID = mgcm.GCMID \r\n" +
             "and party2.PARTYID = mmhead.PARTYAGENTID \r\n" +
             "and mmhead.SUBLEDGERLINKID = party3.PARTYID \r\n" +
             "and mmhead.VOUCHERID = voucher.VOUCHERID \r\n" +
             "and mmhead.GATEENTRYID = gateentry.GATEENTRYID \r\n" +
             "and mmhead.REASONID = reason.REASONID \r\n" +
             "and mmhead.DOCUMENTTERMSETID = termsset1.TERMSSETID \r\n" +
             "and mmhead.SHIPTOPARTYID = party4.PARTYID \r\n" +
             "and mmhead.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID \r\n" +
             "and mmhead.DOCUMENTID In(:documentid)\r\n";

                        // Binds the same :documentid placeholder as the direct-load path.
                        string[] ParamName = { "documentid" };
                        // Only the first found line's DocumentId is used. If the search returned
                        // lines from several documents, the head loaded is the one belonging to
                        // element 0.
                        object[] ParameValue = { MMDetailDTOs[0].DocumentId };


                        // Substitution comes before execution here too, since the executor gets
                        // only the finished text.
                        Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParamName, ParameValue);
                        // Replaces the empty list with the head rows. The same inner joins apply,
                        // so a found line whose document lacks any referenced master row still
                        // produces no head.
                        MMHeadDTOs = GenericFrameDAL.ExceuteSelectQuery<MMHeadDTO>(Query, LoginDTO);
                        // If the head does not come back, the search hits are dropped and an empty
                        // list is returned.
                        if (MMHeadDTOs.Count != 0)
                        {
                            // Every line from the search is attached to the head in the order and
                            // form that GetMultipleItemsForDocuments returned them.
                            MMHeadDTOs[0].MMDetailArray = MMDetailDTOs;
                            // Add-ons come from the first line's document. No GetMMCharges call is
                            // made on this path, so the head's MMChargesArray is not filled here.
                            AddonDTOArray = GetMMAddon(MMDetailDTOs[0].DocumentId, LoginDTO);
                            // With no add-ons the head and all lines keep their default
                            // MMAddonArray.
                            if (AddonDTOArray.Count != 0)
                            {
                                // Repeats the same head-level filter once per add-on, as on the
                                // direct-load path, which has the same effect as one assignment.
                                for (int i = 0; i < AddonDTOArray.Count; i++)
                                {
                                    // Head-level add-ons are those with DocumentDetailId -1 or -2.
                                    MMHeadDTOs[0].MMAddonArray = AddonDTOArray.FindAll(delegate (MMAddonDTO AddDTO) { return (AddDTO.DocumentDetailId == -1 || AddDTO.DocumentDetailId == -2); });
                                }
                            }
                            // This list is the search result, which was already checked to be
                            // non-empty before the head query ran.
                            if (MMHeadDTOs[0].MMDetailArray.Count != 0)
                            {
                                // Charges are loaded with a separate query for each line, so a
                                // document with n lines costs n extra round trips.
                                for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                                {
                                    // Rebuilt on every pass because the placeholder is replaced in
                                    // the text itself, so a used string no longer contains it.
                                    string Stractvchrdt = "";
                                    // Reads one line's charges together with their formula, charge
                                    // detail, charge element, currency, accounts and person. As in
                                    // the head query, the comma joins with equality conditions act
                                    // as inner joins. A charge whose FORMULAID, CHARGEDETAILID,
                                    // dependent charge element or PERSONID has no matching row is
                                    // left out. Amounts are cast to DOUBLE PRECISION. The filter
                                    // is the line id, so head-level charges with detail id -1 or
                                    // -2 are never read here.
                                    Stractvchrdt = "Select \r\n" +
               "A.DOCUMENTCHARGESID	as	MMChargesId,\r\n" +
               "A.DOCUMENTID	as	DocumentId,\r\n" +
               "A.DOCUMENTDETAILID	as	DocumentDetailId,\r\n" +
               "A.SLNO	as	MMChargesSlNo,\r\n" +
               "A.FORMULAID	as	FormulaId,\r\n" +
               "B.FORMULACODE	as	FormulaCode,\r\n" +
               "B.FORMULANAME	as	FormulaName,\r\n" +
               "B.EXPRESSION	as	FormulaExpression,\r\n" +
               "CAST(A.INPUTVALUE AS DOUBLE PRECISION)	as	MMChargesInputValue,\r\n" +
               "A.INPUTTYPE	as	MMChargesInputType,\r\n" +
               "CAST(A.CALCULATEDON	AS DOUBLE PRECISION) as	MMChargesCalculatedOn,\r\n" +
               "CAST(A.CALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesCalculatedValue,\r\n" +
               "CAST(A.AMOUNTPLUS	AS DOUBLE PRECISION) as	MMChargesAmountPlus,\r\n" +
               "CAST(A.AMOUNTMINUS	AS DOUBLE PRECISION) as	MMChargesAmountMinus,\r\n" +
               "A.CHARGEDETAILID	as	ChargeDetailId,\r\n" +
               "C.FORMULAID	as	ChargeDetailFormulaId,\r\n" +
               "D.FORMULACODE	as	ChargeDetailFormulaCode,\r\n" +
               "D.FORMULANAME	as	ChargeDetailFormulaName,\r\n" +
               "D.EXPRESSION	as	ChargeDetailFormulaExpression,\r\n" +
               "D.PRINTINGNAME	as	ChargeDetailFormulaPrintingName,\r\n" +
               "C.CHARGENATURE	as	ChargeDetailChargeNature,\r\n" +
               "C.OPERATIONTYPE	as	ChargeDetailOperationType,\r\n" +
               "C.PARTYACCOUNTTYPE	as	ChargeDetailPartyAccountType,\r\n" +
               "C.PARTYLINKTYPE	as	ChargeDetailPartyLinkType,\r\n" +
               "C.PARTYACCOUNTID	as	ChargeDetailPartyAccountId,\r\n" +
               "E.ACCOUNTCODE	as	ChargeDetailPartyAccountCode,\r\n" +
               "E.ACCOUNTNAME	as	ChargeDetailPartyAccountName,\r\n" +
               "E.BILLALLOCATIONTYPE	as	ChargeDetailPartyAccountBillAllocationType,\r\n" +
               "C.CONTRAACCOUNTTYPE	as	ChargeDetailContraAccountType,\r\n" +
               "C.CONTRAACCOUNTID	as	ChargeDetailContraAccountId,\r\n" +
               "F.ACCOUNTCODE	as	ChargeDetailContraAccountCode,\r\n" +
               "F.ACCOUNTNAME	as	ChargeDetailContraAccountName,\r\n" +
               "F.BILLALLOCATIONTYPE	as	ChargeDetailContraAccountBillAllocationType,\r\n" +
               "C.INPUTTYPE 	as	ChargeDetailInputType,\r\n" +
               "CAST(C.DEFAULTMINIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMinimumValue,\r\n" +
               "CAST(C.DEFAULTMAXIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMaximumValue,\r\n" +
               "CAST(C.INCLUDEINCOST	AS DOUBLE PRECISION) as	ChargeDetailIncludeInCost,\r\n" +
               "C.INCLUDEINREALISATION	as	ChargeDetailIncludeInRealisation,\r\n" +
               "C.DEPENDSONCHARGEELEMENT	as	ChargeDetailDependsOnChargeElementId,\r\n" +
               "G.CHARGEELEMENTCODE	as	ChargeDetailDependsOnChargeElementCode,\r\n" +
               "G.CHARGEELEMENTNAME	as	ChargeDetailDependsOnChargeElementName,\r\n" +
               "G.FORMULAID	as	ChargeDetailDependsOnChargeElementFormulaId,\r\n" +
               "H.FormulaName	as	ChargeDetailDependsOnChargeElementFormulaName,\r\n" +
               "H.EXPRESSION	as	ChargeDetailDependsOnChargeElementFormulaExpression,\r\n" +
               "CAST(A.FCCALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesFCCalculatedValue,\r\n" +
               "A.CURRENCYID	as	CurrencyId,\r\n" +
               "I.CURRENCYCODE	as	CurrencyCode,\r\n" +
               "I.CURRENCYNAME	as	CurrencyName,\r\n" +
               "CAST(A.CURRENCYCONVERSION	AS DOUBLE PRECISION) as	MMChargesCurrencyConversion,\r\n" +
               "A.PARTYACCOUNTID	as	PartyAccountId,\r\n" +
               "J.ACCOUNTCODE	as	PartyAccountCode,\r\n" +
               "J.ACCOUNTNAME	as	PartyAccountName,\r\n" +
               "A.CONTRAACCOUNTID	as	ContraAccountId,\r\n" +
               "K.ACCOUNTCODE	as	ContraAccountCode,\r\n" +
               "K.ACCOUNTNAME	as	ContraAccountName,\r\n" +
               "A.REASON	as	MMChargesReason,\r\n" +
               "A.REMARKS	as	MMChargesRemarks,\r\n" +
               "A.PERSONID	as	PersonId,\r\n" +
               "L.USERCODE	as	PersonCode,\r\n" +
               "L.USERNAME	as	PersonName\r\n" +
               "FROM\r\n" +
               "TMMCHARGES A,\r\n" +
               "MFORMULA B,\r\n" +
               "MCHARGEDETAIL C,\r\n" +
               "MFORMULA D,\r\n" +
               "MACCOUNT E,\r\n" +
               "MACCOUNT F,\r\n" +
               "MCHARGEELEMENT G,\r\n" +
               "MFORMULA H,\r\n" +
               "MCURRENCY I,\r\n" +
               "MACCOUNT J,\r\n" +
               "MACCOUNT K,\r\n" +
               "MUSER L\r\n" +
               "WHERE 1=1\r\n" +
               "AND A.FORMULAID = B.FORMULAID\r\n" +
               "AND A.CHARGEDETAILID = C.CHARGEDETAILID\r\n" +
               "AND C.FORMULAID = D.FORMULAID\r\n" +
               "AND C.PARTYACCOUNTID = E.ACCOUNTID\r\n" +
               "AND C.CONTRAACCOUNTID = F.ACCOUNTID\r\n" +
               "AND C.DEPENDSONCHARGEELEMENT = G.CHARGEELEMENTID \r\n" +
               "and G.FORMULAID = H.FORMULAID\r\n" +
               "and A.CURRENCYID = I.CURRENCYID\r\n" +
               "and A.PARTYACCOUNTID = J.ACCOUNTID\r\n" +
               "and A.CONTRAACCOUNTID = K.ACCOUNTID\r\n" +
               "and A.PERSONID = L.USERID  \r\n" +
               "and A.DOCUMENTDETAILID in (:documentdetailid) \r\n";
                                    // Writes the line id straight into the text. For MMDetailId
                                    // 7781, the last condition becomes A.DOCUMENTDETAILID in
                                    // (7781).
                                    Stractvchrdt = Stractvchrdt.Replace(":documentdetailid", MMHeadDTOs[0].MMDetailArray[i].MMDetailId.ToString());
                                    // Assigns the result directly, so each line gets its own list,
                                    // which is empty when the line has no charges.
                                    MMHeadDTOs[0].MMDetailArray[i].MMChargesArray = GenericFrameDAL.ExceuteSelectQuery<MMChargesDTO>(Stractvchrdt, LoginDTO);
                                }
                                // The add-on split runs only after every line has received its
                                // charges.
                                if (AddonDTOArray.Count != 0)
                                {
                                    // One pass per line, in the same order as the charge loop.
                                    for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                                    {
                                        // Matches add-ons to lines by MMDetailId, using the list
                                        // loaded for the first line's document. A line with no
                                        // matching entry gets an empty list from FindAll.
                                        MMHeadDTOs[0].MMDetailArray[i].MMAddonArray = AddonDTOArray.FindAll(delegate (MMAddonDTO AddonDTO) { return (AddonDTO.DocumentDetailId == MMHeadDTOs[0].MMDetailArray[i].MMDetailId && (AddonDTO.DocumentDetailId != -1 || AddonDTO.DocumentDetailId != -2)); });
                                    }
                                }
                            }
                            // Same party check as on the direct-load path: PartyId -1 leaves the
                            // MACCOUNT limit from the head query unchanged.
                            if (MMHeadDTOs[0].PartyId != -1)
                            {
                                // Looks up the limit for the head's party and OU. These ids come
                                // from the loaded head, not from the caller's PartyId or the
                                // login's WorkOUId.
                                string SQLCommand1 = "select CAST(pao.CREDITLIMIT AS DOUBLE PRECISION) as PartyOUCreditLimit from MPARTYACCOUNTOU pao where pao.PARTYID=" + MMHeadDTOs[0].PartyId.ToString() + " and pao.OUID=" + MMHeadDTOs[0].OUId.ToString();
                                // The empty list is discarded as soon as the query returns.
                                List<PartyOUDTO> PartyOUDTOs = new List<PartyOUDTO>(); PartyOUDTOs = GenericFrameDAL.ExceuteSelectQuery<PartyOUDTO>(SQLCommand1, LoginDTO);
                                // No row for this party and OU keeps the account-level limit.
                                if (PartyOUDTOs.Count != 0)
                                {
                                    // Overrides CreditLimit with the first row's OU-level value,
                                    // converted to decimal.
                                    MMHeadDTOs[0].CreditLimit = Convert.ToDecimal(PartyOUDTOs[0].PartyOUCreditLimit);
                                }
                            }
                        }
                    }
                }
                // Returned by both paths. Lines, add-ons, the adjusted credit limit and, on the
                // direct-load path, the head's charges are filled on element 0 only.
                return MMHeadDTOs;
            }
            catch (Exception ex)
            {
                // Any failure is passed on to the caller and nothing is handled here. The finally
                // block still runs first.
                throw ex;
            }
            finally
            {
                // Drops the references to the helpers created for this call, on both a normal
                // return and an exception.
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }


        }
    }

}
