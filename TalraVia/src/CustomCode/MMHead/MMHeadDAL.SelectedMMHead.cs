/*
 * Reads header rows of TMMHEAD for a comma-separated list of document ids, together with the code
 * and name of each master row a header points to. It then fills each returned header with its
 * party's OU credit details, its branch GSTIN, and its charges, addons and detail lines.
 * GetSelectedMMHead first turns the id string into a normalised numeric list through
 * ToNumericDocumentIdList. It binds that list into one large select, adjusts the select for the
 * database dialect and maps the rows onto MMHeadDTO. A single lazy-loading data-access object is
 * created at the start and runs the main query and the per-row lookups. The same object is handed
 * to the child loaders and is closed in the finally block on every exit path.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.PartyOU;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Address;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// Returns one MMHeadDTO per matching header. On success the list is never empty, because
        /// zero rows raises NotFoundException instead. DocumentId must be comma-separated whole
        /// numbers such as "105,106"; an empty or non-numeric part makes ToNumericDocumentIdList
        /// throw before the main select is executed. LoginDTO supplies the connection settings and
        /// the DatabaseType that picks the SQL dialect for the zip-code conversion.
        /// </summary>
        public List<MMHeadDTO> GetSelectedMMHead(string DocumentId, LoginDTO LoginDTO)
        {
            // Starts as null and is assigned only inside the try. If the constructor throws, the
            // finally block sees null and skips CloseConnection instead of failing on a null
            // reference and hiding the original exception.
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            // Used here only to bind the named :documentid parameter into the SQL text. It is also
            // passed to the charge, addon and detail loaders so they can work the same way.
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Created inside the try, so any failure from here on still reaches the finally
                // block that closes it. This one instance runs the main select and both per-row
                // lookups, and the child loaders receive it, so they share the connection it
                // holds.
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // Each fragment of the statement ends in \r\n, and that matters. One line of the
                // WHERE clause starts with --, which comments out text only up to the next line
                // break. Joining the fragments without those breaks would turn every later
                // condition, including the document id filter, into a comment.
                string sSQL;
                // The select uses a comma-separated FROM list with equality conditions in WHERE,
                // so every join is an inner join. A header is returned only when each referenced
                // id finds a row in its table. Tables that play several roles get numbered
                // aliases: MPARTY appears as party, party1 for the transporter, party2 for the
                // agent, party3 for the sub-ledger link and party4 for the ship-to party. TMMHEAD
                // is joined to itself as originaldocument, referencedocument and advd. The leading
                // 1=1 lets every condition begin with "and", so a condition can be added or
                // removed without touching its neighbours.
                sSQL = "Select \r\n" +
                       "               mmhead.DOCUMENTID as MMHeadId,\r\n" +
                       "               mmhead.BIZTRANSACTIONTYPEID as BizTransactionTypeId,\r\n" +
                       "               biztransactiontype.BIZTRANSACTIONTYPECODE AS BizTransactionTypeCode,\r\n" +
                       "               biztransactiontype.BIZTRANSACTIONTYPENAME AS BizTransactionTypeName,\r\n" +
                       "               biztransactiontype.NOGENERATIONTYPE AS BizTransactionTypeNOGenerationType,\r\n" +
                       "               biztransactiontype.BIZTRANSACTIONCLASSID AS BizTransactionTypeBIZTransactionTypeClassId,\r\n" +
                       "               biztransactiontype.SELECTIONTYPE AS BizTransactionTypeSelectionType,\r\n" +
                       "               biztransactiontype.ISALLOCATION AS BizTransactionTypeIsAllocation,\r\n" +
                       "               biztransactiontype.SELECTIONCLASSID AS BizTransactionTypeSelectionClassId,\r\n" +
                       "               biztransactiontype.ISPACKINGQUANTITY AS BizTransactionTypeIsPackingQuantity,\r\n" +
                       "               mmhead.OUID as OUId,\r\n" +
                       "               ou.ORGANIZATIONUNITCODE as OUCode,\r\n" +
                       "               ou.ORGANIZATIONUNITNAME AS OUName,\r\n" +
                       "               mmhead.PERIODID as MMHeadPeriodId,\r\n" +
                       "               mmhead.DOCUMENTDATE as MMHeadDate,\r\n" +
                       "               mmhead.DOCUMENTNUMBER as MMHeadNumber,\r\n" +
                       "               mmhead.REFERENCENUMBER as MMHeadReferenceNumber,\r\n" +
                       "               mmhead.REFERENCEDATE as MMHeadReferenceDate,\r\n" +
                       "               mmhead.PARTYID as PartyId,\r\n" +
                       "               party.PARTYCODE AS PartyCode,\r\n" +
                       "               party.PARTYNAME AS PartyName,\r\n" +
                       "               acc.CREDITLIMIT AS CreditLimit,\r\n" +
                       "               mmhead.PARTYBRANCHID as PartyBranchId,\r\n" +
                       "               partybranch1.PARTYBRANCHCODE AS PartyBranchCode,\r\n" +
                       "               partybranch1.PARTYBRANCHNAME AS PartyBranchName,\r\n" +
                       "               mmhead.PARTYCONTACTPERSONID as PartyContactId,\r\n" +
                       "               contact.NAME as PartyContactName,\r\n" +
                       "               contact.MAILID as PartyContactMailId,\r\n" +
                       "               mmhead.PARTYREFERENCENUMBER as MMHeadPartyReferenceNumber,\r\n" +
                       "               mmhead.PARTYREFERENCEDATE as MMHeadPartyReferenceDate,\r\n" +
                       "               mmhead.PARTYAGENTID as PartyAgentId,\r\n" +
                       "               party2.PARTYCODE AS PartyAgentCode,\r\n" +
                       "               party2.PARTYNAME AS PartyAgentName,\r\n" +
                       "               mmhead.SUBLEDGERLINKID AS SubLedgerLinkId,\r\n" +
                       "               party3.PARTYCODE AS SubLedgerLinkCode,\r\n" +
                       "               party3.PARTYNAME AS SubLedgerLinkName,\r\n" +
                       "               mmhead.BILLTOADDRESSID as BillToAddressId,\r\n" +
                       "               address.ADDRESSLINE1 AS BillToAddressLine1,\r\n" +
                       "               address.ADDRESSLINE2 AS BillToAddressLine2,\r\n" +
                       "               address.ADDRESSLINE3 AS BillToAddressLine3,\r\n" +
                       "               address.ADDRESSLINE4 AS BillToAddressLine4,\r\n" +
                       "               address.ADDRESSLINE5 AS BillToAddressLine5,\r\n" +
                       "               address.OBJECTID AS BillToAddressObjectId,\r\n" +
                       "               CONVERT(VARCHAR(10),address.ZIPCODE) AS BillToAddressZipCode,\r\n" +
                       "               city.CITYNAME AS BillToAddressCityName,\r\n" +
                       "               country.COUNTRYNAME AS BillToAddressCountryName,\r\n" +
                       "               address.STANDARDREGIONID AS BillToAddressStandardRegionId,\r\n" +
                       "               region.REGIONNAME AS BillToAddressStandardRegionName,\r\n" +
                       "               mmhead.SHIPTOADDRESSID as ShipToAddressId,\r\n" +
                       "               address1.ADDRESSLINE1 AS ShipToAddressLine1,\r\n" +
                       "               address1.ADDRESSLINE2 AS ShipToAddressLine2,\r\n" +
                       "               address1.ADDRESSLINE3 AS ShipToAddressLine3,\r\n" +
                       "               address1.ADDRESSLINE4 AS ShipToAddressLine4,\r\n" +
                       "               address1.ADDRESSLINE5 AS ShipToAddressLine5,\r\n" +
                       "               address1.OBJECTID AS ShipToAddressObjectId,\r\n" +
                       "               CONVERT(VARCHAR(10),address1.ZIPCODE) AS ShipToAddressZipCode,\r\n" +
                       "               city1.CITYNAME AS ShipToAddressCityName,\r\n" +
                       "               country1.COUNTRYNAME AS ShipToAddressCountryName,\r\n" +
                       "               address1.STANDARDREGIONID AS ShipToAddressStandardRegionId,\r\n" +
                       "               region1.REGIONNAME AS ShipToAddressStandardRegionName,\r\n" +
                       "               mmhead.STOREID as StoreId,\r\n" +
                       "               store.STORECODE AS StoreCode,\r\n" +
                       "               store.STORENAME AS StoreName,\r\n" +
                       "               mmhead.FROMSTOREID as FromStoreId,\r\n" +
                       "               store1.STORECODE AS FromStoreCode,\r\n" +
                       "               store1.STORENAME AS FromStoreName,\r\n" +
                       "               mmhead.TOSTOREID as ToStoreId,\r\n" +
                       "               store2.STORECODE AS ToStoreCode,\r\n" +
                       "               store2.STORENAME AS ToStoreName,\r\n" +
                       "               mmhead.DEPARTMENTID as DepartmentId,\r\n" +
                       "               department.DEPARTMENTCODE AS DepartmentCode,\r\n" +
                       "               department.DEPARTMENTNAME AS DepartmentName,\r\n" +
                       "               mmhead.ALLOCATIONID as AllocationId,\r\n" +
                       "               allocation.ALLOCATIONNAME AS AllocationName,\r\n" +
                       "               CAST(mmhead.TOTALQUANTITY AS DOUBLE PRECISION) as MMHeadTotalQuantity,\r\n" +
                       "               CAST(mmhead.TOTALPACKS AS DOUBLE PRECISION) as MMHeadTotalPacks,\r\n" +
                       "               CAST(mmhead.TOTALITEMBASICVALUE AS DOUBLE PRECISION) as MMHeadTotalItemBasicValue,\r\n" +
                       "               CAST(mmhead.TOTALITEMAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlus,\r\n" +
                       "               CAST(mmhead.TOTALITEMAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinus,\r\n" +
                       "               CAST(mmhead.TOTALOTHERAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlus,\r\n" +
                       "               CAST(mmhead.TOTALOTHERAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinus,\r\n" +
                       "               CAST(mmhead.TOTALNETVALUE AS DOUBLE PRECISION) as MMHeadTotalNetValue,\r\n" +
                       "               CAST(mmhead.ROUNDOFF AS DOUBLE PRECISION) as MMHeadRoundOff,\r\n" +
                       "               CAST(mmhead.DOCUMENTVALUE AS DOUBLE PRECISION) as MMHeadValue,\r\n" +
                       "               CAST(mmhead.DOCUMENTCOSTVALUE AS DOUBLE PRECISION) as MMHeadCostValue,\r\n" +
                       "               CAST(mmhead.DOCUMENTREALISATIONVALUE AS DOUBLE PRECISION) as MMHeadRealisationValue,\r\n" +
                       "               mmhead.CURRENCYID as CurrencyId,\r\n" +
                       "               currency.CURRENCYCODE AS CurrencyCode,\r\n" +
                       "               currency.CURRENCYDECIMAL AS CurrencyDecimal,\r\n" +
                       "               CAST(mmhead.CURRENCYCONVERSION AS DOUBLE PRECISION) as MMHeadCurrencyConversion,\r\n" +
                       "               CAST(mmhead.TOTALITEMBASICVALUEFC AS DOUBLE PRECISION) as MMHeadTotalItemBasicValueFC,\r\n" +
                       "               CAST(mmhead.TOTAIITEMAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlusFC,\r\n" +
                       "               CAST(mmhead.TOTALITEMAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinusFC,\r\n" +
                       "               CAST(mmhead.TOTALOTHERAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlusFC,\r\n" +
                       "               CAST(mmhead.TOTALOTHERAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinusFC,\r\n" +
                       "               CAST(mmhead.TOTALNETVALUEFC AS DOUBLE PRECISION) as MMHeadTotalNetValueFC,\r\n" +
                       "               CAST(mmhead.ROUNDOFFFC AS DOUBLE PRECISION) as MMHeadRoundOffFC,\r\n" +
                       "               CAST(mmhead.DOCUMENTVALUEFC AS DOUBLE PRECISION) as MMHeadValueFC,\r\n" +
                       "               CAST(mmhead.TOTALGROSSWEIGHT AS DOUBLE PRECISION) as MMHeadTotalGrossWeight,\r\n" +
                       "               CAST(mmhead.TOTALTAREWEIGHT AS DOUBLE PRECISION) as MMHeadTotalTareWeight,\r\n" +
                       "               CAST(mmhead.TOTALNETWEIGHT AS DOUBLE PRECISION) as MMHeadTotalNetWeight,\r\n" +
                       "               mmhead.NOOFORIGINALCOPY as MMHeadNoOfOrginalCopy,\r\n" +
                       "               mmhead.NOOFCOPYTAKEN as MMHeadNoOfCopyTaken,\r\n" +
                       "               mmhead.PAYMENTTERMSID AS PaymentTermId,\r\n" +
                       "               paymentterm.PAYMENTTERMCODE AS PaymentTermCode,\r\n" +
                       "               paymentterm.PAYMENTTERMNAME AS PaymentTermName,\r\n" +
                       "               mmhead.PAYMENTTERMSREMARKS as MMHeadPaymentTermsRemarks,\r\n" +
                       "               mmhead.MODEOFPAYMENT as MMHeadModeOfPayment,\r\n" +
                       "               mmhead.REMARKS as MMHeadRemarks,\r\n" +
                       "               mmhead.INCHARGEID as InchargeId,\r\n" +
                       "               employee.EMPLOYEECODE AS InchargeCode,\r\n" +
                       "               employee.EMPLOYEENAME AS InchargeName,\r\n" +
                       "               employee.PRIMARYEMAILID\tAS InchargePrimaryMail,\r\n" +
                       "               employee.PRIMARYMOBILE\tAS InchargePrimaryMobile,\r\n" +
                       "               mmhead.SPECIALINSTRUCTION as MMHeadSpecialInstruction,\r\n" +
                       "               mmhead.ISACCOUNTPOST as MMHeadIsAccountPost,\r\n" +
                       "               mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId,\r\n" +
                       "               transactiontype.TRANSACTIONTYPECODE AS TaxTransactionTypeCode,\r\n" +
                       "               transactiontype.TRANSACTIONTYPENAME AS TaxTransactionTypeName,\r\n" +
                       "               mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n" +
                       "               transactiontype1.TRANSACTIONTYPECODE AS DutyTransactionTypeCode,\r\n" +
                       "               transactiontype1.TRANSACTIONTYPENAME AS DutyTransactionTypeName,\r\n" +
                       "               transactiontype1.TRACKINGTYPE AS DutyTransactionTypeTrackingType,\r\n" +
                       "               mmhead.SHIPMENTTYPE as MMHeadShipmentType,\r\n" +
                       "               mmhead.TRANSPORTERID as TransporterId,\r\n" +
                       "               party1.PARTYCODE AS TransporterCode,\r\n" +
                       "               party1.PARTYNAME AS TransporterName,\r\n" +
                       "               mmhead.VEHICLEID as VehicleId,\r\n" +
                       "               vehicle.VEHICLENUMBER AS VehicleNumber,\r\n" +
                       "               CAST(mmhead.VEHICLEEMPTYWEIGHT AS DOUBLE PRECISION)  as MMHeadVehicleEmptyWeight,\r\n" +
                       "               CAST(mmhead.VEHICLELOADWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleLoadWeight,\r\n" +
                       "               CAST(mmhead.VEHICLENETWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleNetWeight,\r\n" +
                       "               mmhead.DRIVERID as DriverId,\r\n" +
                       "               '' AS DriverCode,\r\n" +
                       "               driver.DRIVERNAME as DriverDriverName,\r\n" +
                       "               mmhead.MODEOFDELIVERY as MMHeadModeOfDelivery,\r\n" +
                       "               mmhead.LRNUMBER as MMHeadLRNumber,\r\n" +
                       "               mmhead.LRDATE AS MMHeadLRDate,\r\n" +
                       "               mmhead.TRIPID AS MMHeadTripId,\r\n" +
                       "               trip.TRIPNUMBER AS MMHeadTripNumber,\r\n" +
                       "               mmhead.COUNTERSESSIONID AS MMHeadCounterSessionId,\r\n" +
                       "               mmhead.DELIVERYTERMS as MMHeadDeliveryTerms,\r\n" +
                       "               mmhead.DELIVERYINSTRUCTIONS as MMHeadDeliveryInstructions,\r\n" +
                       "               mmhead.ISCAPITALUSE as MMHeadIsCapitalUse,\r\n" +
                       "               mmhead.DOCUMENTNATURE as MMHeadNature,\r\n" +
                       "               mmhead.COUNTRYID as CountryId,\r\n" +
                       "               Country2.COUNTRYCODE AS CountryCode,\r\n" +
                       "               Country2.COUNTRYNAME AS CountryName,\r\n" +
                       "               mmhead.FROMPORTID as FromPortId,\r\n" +
                       "               port.PORTNAME AS FromPortName,\r\n" +
                       "               mmhead.TOPORTID as ToPortId,\r\n" +
                       "               port1.PORTNAME AS ToPortName,\r\n" +
                       "               mmhead.MERCHANDISERID as MerchandiserId,\r\n" +
                       "               muser.USERCODE AS MerchandiserCode,\r\n" +
                       "               muser.USERNAME AS MerchandiserName,\r\n" +
                       "               muser.PRIMARYMAIL AS MerchandiserPrimaryMail,\r\n" +
                       "               muser.PRIMARYMOBILE AS MerchandiserPrimaryMobile,\r\n" +
                       "               mmhead.PARAMETERSETID as ParameterSetId,\r\n" +
                       "               parameterset.PARAMETERSETCODE AS ParameterSetCode,\r\n" +
                       "               parameterset.PARAMETERSETNAME AS ParameterSetName,\r\n" +
                       "               mmhead.SEASON as MMHeadSeason,\r\n" +
                       "               mmhead.DOCUMENTCHARGESID AS MMHeadDocumentChargesId,\r\n" +
                       "               mmhead.VOUCHERID as VoucherId,\r\n" +
                       "               voucher.VOUCHERNUMBER AS VoucherVoucherNumber,\r\n" +
                       "               mmhead.LOTID as LotId,\r\n" +
                       "               lot.LOTNUMBER AS LotLotNumber,\r\n" +
                       "               mmhead.FORMSRECEIVEDSTATUS AS MMHeadFormsReceivedStatus,\r\n" +
                       "               mmhead.FORMSRECEIVEDTYPE AS MMHeadFormsReceivedType,\r\n" +
                       "               mmhead.FORMSRECEIVEDNUMBER AS MMHeadFormsReceivedNumber,\r\n" +
                       "               mmhead.FORMSRECEIVEDDATE AS MMHeadFormsReceivedDate,\r\n" +
                       "               CAST(mmhead.FORMSRECEIVEDVALUE AS DOUBLE PRECISION) as MMHeadFormsReceivedValue,\r\n" +
                       "               mmhead.FORMSISSUEDSTATUS AS MMHeadFormsIssuedStatus,\r\n" +
                       "               mmhead.FORMSISSUEDNUMBER AS MMHeadFormsIssuedNumber,\r\n" +
                       "               mmhead.FORMSISSUEDDATE AS MMHeadFormsIssuedDate,\r\n" +
                       "               CAST(mmhead.FORMSISSUEDVALUE AS DOUBLE PRECISION) as MMHeadFormsIssuedValue,\r\n" +
                       "               mmhead.CREATEDBYID as MMHeadCreatedById,\r\n" +
                       "               createdby.USERNAME as MMHeadCreatedByName,\r\n" +
                       "               mmhead.CREATEDON AS MMHeadCreatedOn,\r\n" +
                       "               mmhead.MODIFIEDBYID as MMHeadModifiedById,\r\n" +
                       "               mmhead.MODIFIEDON as MMHeadModifiedOn,\r\n" +
                       "               mmhead.STATUS as MMHeadStatus,\r\n" +
                       "               mmhead.VERSION AS MMHeadVersion,\r\n" +
                       "               mmhead.ISACCOUNTPOST AS IsAccountPosting,\r\n" +
                       "               mmhead.DUTYPAIDBILLNUMBER AS MMHeadDutyPaidBillNumber,\r\n" +
                       "               mmhead.DUTYPAIDBILLDATE AS MMHeadDutyPaidBillDate,\r\n" +
                       "               mmhead.DUTYPAIDPARTYBRANCHID as DutyPaidPartyBranchId,\r\n" +
                       "               partybranch.PARTYBRANCHCODE AS DutyPaidPartyBranchCode,\r\n" +
                       "               partybranch.PARTYBRANCHNAME AS DutyPaidPartyBranchName,\r\n" +
                       "               mmhead.AmendmentSlNo AS MMHeadAmendmentSlNo,\r\n" +
                       "               CAST(mmhead. TotalItemGrossValue  AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValue,\r\n" +
                       "               CAST(mmhead. TotalItemGrossValueFC AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValueFC,\r\n" +
                       "               mmhead.TOCOUNTRYID as ToCountryId,\r\n" +
                       "               country3.COUNTRYCODE AS ToCountryCode,\r\n" +
                       "               country3.COUNTRYNAME AS ToCountryName,\r\n" +
                       "               CAST(mmhead.DocumentRealisationValueFC AS DOUBLE PRECISION) AS MMHeadDocumentRealisationValueFC,\r\n" +
                       "               mmhead.TERMSETID as TermsSetId,\r\n" +
                       "               termsset.TERMSSETNAME as TermsSetName,\r\n" +
                       "               mmhead.REASONID AS ReasonId,\r\n" +
                       "               reason.ReasonCode as ReasonCode,\r\n" +
                       "               reason.ReasonName AS ReasonName,\r\n" +
                       "               mmhead.GATEENTRYID AS GateEntryId,\r\n" +
                       "               gateentry.GATEENTRYNUMBER AS GateEntryNumber,\r\n" +
                       "               mmhead.DESPATCHEDON as MMHeadDespatchedOn,\r\n" +
                       "               mmhead.EXCISEREGISTERID AS ExciseRegisterId,\r\n" +
                       "               exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,\r\n" +
                       "               mmhead.EXCISEREGISTERLASTNO as MMHeadExciseRegisterLastNo,\r\n" +
                       "               mmhead.STOCKPOSTING AS MMHeadStockPosting,\r\n" +
                       "               mmhead.FROMQUALITYTYPE AS MMHeadFromQualityType,\r\n" +
                       "               mmhead.TOQUALITYTYPE AS MMHeadToQualityType,\r\n" +
                       "               mmhead.LRPAYMENTTYPE AS MMHeadLRPaymentType,\r\n" +
                       "               CAST(mmhead.LRAMOUNT  AS DOUBLE PRECISION) as MMHeadLRAmount,\r\n" +
                       "               mmhead.LRBILLEDNUMBER as MMHeadLRBilledNumber,\r\n" +
                       "               mmhead.GENERATEALLOCATIONID AS GenerateAllocationId,\r\n" +
                       "               mallocation.ALLOCATIONNAME AS GenerateAllocationName,\r\n" +
                       "               mmhead.EFFECTIVEFROM AS MMHeadEffectiveFrom,\r\n" +
                       "               mmhead.EFFECTIVETO AS MMHeadEffectiveTo,\r\n" +
                       "               mmhead.REVISIONNUMBER AS MMHeadRevisionNumber,\r\n" +
                       "               mmhead.REVISIONDATE  AS MMHeadRevisionDate,\r\n" +
                       "               mmhead.REVISEDFROMDOCUMENTID AS RevisedFromDocumentId,\r\n" +
                       "               mmhead.REVISEDTODOCUMENTID AS RevisedTodocumentId,\r\n" +
                       "               mmhead.PRIMARYDOCUMENTID AS PrimaryDocumentId,\r\n" +
                       "               mmhead.DocumentStatus AS MMHeadDocumentStatus,\r\n" +
                       "               mmhead.DocumentType AS MMHeadDocumentType,\r\n" +
                       "               mmhead.IsStandardBill AS MMHeadIsStandardBill,\r\n" +
                       "               mmhead.IsSeparateBill AS MMHeadIsSeparateBill,\r\n" +
                       "               mmhead.SHIPTOPARTYID as ShipToPartyId,\r\n" +
                       "               party4.PARTYCODE as ShipToPartyCode,\r\n" +
                       "               party4.PARTYNAME as ShipToPartyName,\r\n" +
                       "               mmhead.SHIPTOPARTYBRANCHID AS ShipToPartyBranchId,\r\n" +
                       "               partybranch2.PARTYBRANCHCODE as ShipToPartyBranchCode,\r\n" +
                       "               partybranch2.PARTYBRANCHNAME as ShipToPartyBranchName,\r\n" +
                       "               mmhead.ContractTypeId AS ContractTypeId,\r\n" +
                       "               mgcm.GCMNAME AS ContractTypeName,\r\n" +
                       "               mmhead.DOCUMENTTERMSETID as DocumentTermSetId,\r\n" +
                       "               termsset1.TERMSSETNAME as DocumentTermSetName,\r\n" +
                       "               mmhead.MaterialReceiptStatus AS MMHeadMaterialReceiptStatus,\r\n" +
                       "               mmhead.PartyMaterialNumber As MMHeadPartyMaterialNumber,\r\n" +
                       "               mmhead.PartyMaterialDate AS MMHeadPartyMaterialDate,\r\n" +
                       "               mmhead.PartyAccountedNumber AS MMHeadPartyAccountedNumber,\r\n" +
                       "               mmhead.PartyAccountedDate AS MMHeadPartyAccountedDate,\r\n" +
                       "               mmhead.ContainerNo AS MMHeadContainerNo, \r\n" +
                       "               CAST(mmhead.CODAMOUNT AS DOUBLE PRECISION) AS MMHeadCODAmount, \r\n" +
                       "               mmhead.InsuranceId AS InsuranceId, \r\n" +
                       "               insurance.PolicyNumber AS InsurancePolicyNumber, \r\n" +
                       "               mmhead.DELIVERYTERMTYPE as DeliveryTermType,\r\n" +
                       "               mmhead.COUNTRYOFFINALID as CountryOfFinalId,\r\n" +
                       "               countryoffinal.COUNTRYCODE as CountryOfFinalCode,\r\n" +
                       "               countryoffinal.COUNTRYNAME as CountryOfFinalName,\r\n" +
                       "               mmhead.FREIGHTTYPE\tas\tFreightType,\r\n" +
                       "               mmhead.FREIGHTREMARKS\tas\tFreightRemarks,\r\n" +
                       "               mmhead.FINALDESTINATION\tas\tFinalDestination,\r\n" +
                       "               mmhead.BLNUMBER\tas\tBlNumber,\r\n" +
                       "               mmhead.BLDATE\tas\tBlDate,\r\n" +
                       "               mmhead.SBNUMBER\tas\tSbNumber,\r\n" +
                       "               mmhead.SBDATE\tas\tSbDate,\r\n" +
                       "               mmhead.ARETYPE\tas\tAREType,\r\n" +
                       "               mmhead.ARENUMBER\tas\tARENumber,\r\n" +
                       "               mmhead.AREDATE\tas\tAREDate,\r\n" +
                       "               mmhead.VESSELNO\tas\tVesselNo,\r\n" +
                       "               mmhead.PRECARRIAGE\tas\tPreCarriage,\r\n" +
                       "               mmhead.CEXCISESEALNO\tas\tCExciseseAlNo,\r\n" +
                       "               mmhead.BOTTLESEALNO\tas\tBottleSealNo,\r\n" +
                       "               mmhead.CARTONDESCRIPTION\tas\tCartonDescription,\r\n" +
                       "               mmhead.PACKDESCRIPTION\tas\tPackDescription,\r\n" +
                       "               mmhead.CARTONMARKS\tas\tCartonMarks,\r\n" +
                       "               mmhead.RECEIPTPLACE\tas\tReceiptPlace,\r\n" +
                       "               mmhead.INSURANCETYPE\tas\tInsuranceType,\r\n" +
                       "               mmhead.OurBankid as OurBankId,\r\n" +
                       "               ourbank.GCMCODE as OurBankCode,\r\n" +
                       "               ourbank.GCMNAME as OurBankName,\r\n" +
                       "               mmhead.PartyBankId as PartyBankId,\r\n" +
                       "               partybank.GCMCODE as PartyBankCode,\r\n" +
                       "               partybank.GCMNAME as PartyBankName,\r\n" +
                       "               mmhead.LCID as LcId,\r\n" +
                       "               tlc.LCENTRYNUMBER as LcNumber,\r\n" +
                       "               mmhead.LICENSEID as LicenseId,mmhead.ISREVISION as IsRevision,mmhead.ISSUPPLEMENTARY as IsSupplementary,\r\n" +
                       "               mmhead.ORIGINALDOCUMENTID as OriginalDocumentId,originaldocument.DOCUMENTNUMBER as OriginalDocumentNumber,\r\n" +
                       "               mmhead.REFERENCEDOCUMENTID as ReferenceDocumentId,referencedocument.DOCUMENTNUMBER as ReferenceDocumentNumber,mmhead.EBNUMBER as EBNumber,\r\n" +
                       "               mmhead.ROUTEID as RouteId,\r\n" +
                       "               rt.ROUTECODE as RouteCode,\r\n" +
                       "               rt.ROUTENAME as RouteName,\r\n" +
                       "               CAST(mmhead.BILLVALUE AS DOUBLE PRECISION) as MMHeadBillValue,\r\n" +
                       "               mmhead.EXEMPTIONID as ExemptionId,\r\n" +
                       "               exmp.EXEMPTIONNUMBER as ExemptionNumber,mmhead.LEADID as LeadId,mmhead.ReservationType as ReservationType,\r\n" +
                       "               mmhead.CONTACTID as ContactId,\r\n" +
                       "               cont.NAME as ContactName,\r\n" +
                       "               mmhead.OPENNAME as MMHeadOpenName,\r\n" +
                       "               mmhead.OPENPHONE as MMHeadOpenPhone,\r\n" +
                       "               mmhead.OPENMAIL as MMHeadOpenMail,\r\n" +
                       "               mmhead.ADVANCEAMOUNT as MMHeadAdvanceAmount,\r\n" +
                       "               mmhead.ADVANCEACCOUNTID as AdvanceAccountId,\r\n" +
                       "               advacc.ACCOUNTNAME as AdvanceAccountName,\r\n" +
                       "               mmhead.ADVANCEDOCUMENTID as AdvanceDocumentId,advd.DOCUMENTNUMBER as AdvanceDocumentNumber,\r\n" +
                       "               mmhead.OPENGSTNO as MMHeadOpenGSTNo\r\n" +
                       "               \r\n" +
                       "               from \r\n" +
                       "               TMMHEAD mmhead, \r\n" +
                       "               MBIZTRANSACTIONTYPE biztransactiontype,\r\n" +
                       "               MPARTYBRANCH partybranch,\r\n" +
                       "               MORGANIZATIONUNIT ou,MROUTE rt,\r\n" +
                       "               MPARTY party,MACCOUNT acc,\r\n" +
                       "               MPARTYBRANCH partybranch1,\r\n" +
                       "               MCONTACT contact,\r\n" +
                       "               MADDRESS address,\r\n" +
                       "               MCITY city,\r\n" +
                       "               MCOUNTRY country,MCOUNTRY countryoffinal,MGCM ourbank,MGCM partybank,\r\n" +
                       "               MREGION region,\r\n" +
                       "               MADDRESS address1,\r\n" +
                       "               MCITY city1,\r\n" +
                       "               MCOUNTRY country1,\r\n" +
                       "               MREGION region1,\r\n" +
                       "               MINSURANCE insurance,\r\n" +
                       "               MSTORE store,\r\n" +
                       "               MSTORE store1,\r\n" +
                       "               MSTORE store2,\r\n" +
                       "               MDEPARTMENT department,\r\n" +
                       "               MALLOCATION allocation,\r\n" +
                       "               MCURRENCY currency,\r\n" +
                       "               MPAYMENTTERM paymentterm,\r\n" +
                       "               MEMPLOYEE employee,\r\n" +
                       "               MTRANSACTIONTYPE transactiontype,\r\n" +
                       "               MTRANSACTIONTYPE transactiontype1,\r\n" +
                       "               MPARTY party1,\r\n" +
                       "               MVEHICLE vehicle,\r\n" +
                       "               MDRIVER driver,\r\n" +
                       "               MCOUNTRY country2,\r\n" +
                       "               MPORT port,\r\n" +
                       "               MPORT port1,\r\n" +
                       "               MUSER muser,\r\n" +
                       "               MPARAMETERSET parameterset,\r\n" +
                       "               TLOT lot,\r\n" +
                       "               MCOUNTRY country3,\r\n" +
                       "               MTERMSSET termsset,\r\n" +
                       "               MEXCISEREGISTER exciseregister,\r\n" +
                       "               MALLOCATION mallocation,\r\n" +
                       "               MGCM mgcm,\r\n" +
                       "               MPARTY party2,\r\n" +
                       "               MPARTY party3,\r\n" +
                       "               TVOUCHER voucher,\r\n" +
                       "               TGATEENTRY gateentry,\r\n" +
                       "               MREASON reason,\r\n" +
                       "               MTERMSSET termsset1,\r\n" +
                       "               MPARTY party4,TLC tlc,\r\n" +
                       "               MPARTYBRANCH partybranch2,TMMHEAD originaldocument,TMMHEAD referencedocument,TTRIP trip,TEXEMPTION exmp,MUSER createdby,MCONTACT cont,TMMHEAD advd,MACCOUNT advacc \r\n" +
                       "               where 1=1 \r\n" +
                       "               and mmhead.BizTransactionTypeId=biztransactiontype.BizTransactionTypeId \r\n" +
                       "               and mmhead.TRIPID=trip.TRIPID \r\n" +
                       "               and mmhead.EXEMPTIONID=exmp.EXEMPTIONID \r\n" +
                       "               and mmhead.ADVANCEDOCUMENTID=advd.DOCUMENTID \r\n" +
                       "               and mmhead.ADVANCEACCOUNTID=advacc.ACCOUNTID \r\n" +
                       "               and mmhead.CONTACTID=cont.CONTACTID \r\n" +
                       "               and mmhead.CREATEDBYID=createdby.USERID \r\n" +
                       "               and mmhead.DutyPaidPartyBranchId = partybranch.PartyBranchId \r\n" +
                       "               and mmhead.ORIGINALDOCUMENTID = originaldocument.DOCUMENTID \r\n" +
                       "               and mmhead.REFERENCEDOCUMENTID = referencedocument.DOCUMENTID \r\n" +
                       "               and mmhead.InsuranceId = insurance.InsuranceId \r\n" +
                       "               and mmhead.OUID = ou.OUID \r\n" +
                       "               and mmhead.PARTYID = party.PARTYID \r\n" +
                       "               and acc.accountid = party.ACCOUNTLINKID  \r\n" +
                       "            --   and PARTYOU.OUID = ou.OUID  \r\n" +
                       "               and mmhead.PartyBranchId = partybranch1.PartyBranchId \r\n" +
                       "               and mmhead.PARTYCONTACTPERSONID = contact.CONTACTID \r\n" +
                       "               and mmhead.BillToAddressId = address.ADDRESSID \r\n" +
                       "               and mmhead.LCID = tlc.LCID\r\n" +
                       "               and mmhead.COUNTRYOFFINALID = countryoffinal.COUNTRYID \r\n" +
                       "               and mmhead.OURBANKID = ourbank.GCMID \r\n" +
                       "               and mmhead.PARTYBANKID = partybank.GCMID \r\n" +
                       "\r\n" +
                       "               and address.CITYID = city.CITYID \r\n" +
                       "               and address.COUNTRYID = country.COUNTRYID \r\n" +
                       "               and address.STANDARDREGIONID = region.REGIONID \r\n" +
                       "               and mmhead.SHIPTOADDRESSID = address1.ADDRESSID \r\n" +
                       "               and address1.CITYID = city1.CITYID \r\n" +
                       "               and address1.COUNTRYID = country1.COUNTRYID \r\n" +
                       "               and address1.STANDARDREGIONID = region1.REGIONID \r\n" +
                       "               and mmhead.STOREID = store.STOREID \r\n" +
                       "               and mmhead.FROMSTOREID = store1.STOREID \r\n" +
                       "               and mmhead.TOSTOREID = store2.STOREID \r\n" +
                       "               and mmhead.DEPARTMENTID = department.DEPARTMENTID \r\n" +
                       "               and mmhead.ALLOCATIONID = allocation.ALLOCATIONID \r\n" +
                       "               and mmhead.CURRENCYID = currency.CurrencyId \r\n" +
                       "               and mmhead.PAYMENTTERMSID = paymentterm.PAYMENTTERMID \r\n" +
                       "               and mmhead.ROUTEID = rt.ROUTEID \r\n" +
                       "               and mmhead.INCHARGEID = employee.EMPLOYEEID \r\n" +
                       "               and mmhead.TAXTRANSACTIONTYPEID = transactiontype.TRANSACTIONTYPEID \r\n" +
                       "               and mmhead.DUTYTRANSACTIONTYPEID = transactiontype1.TRANSACTIONTYPEID \r\n" +
                       "               and mmhead.TRANSPORTERID = party1.PARTYID \r\n" +
                       "               and mmhead.VEHICLEID = vehicle.VEHICLEID \r\n" +
                       "               and mmhead.DRIVERID = driver.DRIVERID \r\n" +
                       "               and mmhead.COUNTRYID = Country2.COUNTRYID \r\n" +
                       "               and mmhead.FROMPORTID = port.PORTID \r\n" +
                       "               and mmhead.TOPORTID = port1.PORTID \r\n" +
                       "               and mmhead.MERCHANDISERID = muser.USERID \r\n" +
                       "               and mmhead.PARAMETERSETID = parameterset.PARAMETERSETID \r\n" +
                       "               and mmhead.LOTID = lot.LOTID \r\n" +
                       "               and mmhead.TOCOUNTRYID = country3.COUNTRYID \r\n" +
                       "               and mmhead.TERMSETID = termsset.TERMSSETID \r\n" +
                       "               and mmhead.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID \r\n" +
                       "               and mmhead.GENERATEALLOCATIONID = mallocation.ALLOCATIONID \r\n" +
                       "               and mmhead.CONTRACTTYPEID = mgcm.GCMID \r\n" +
                       "               and party2.PARTYID = mmhead.PARTYAGENTID \r\n" +
                       "               and mmhead.SUBLEDGERLINKID = party3.PARTYID \r\n" +
                       "               and mmhead.VOUCHERID = voucher.VOUCHERID \r\n" +
                       "               and mmhead.GATEENTRYID = gateentry.GATEENTRYID \r\n" +
                       "               and mmhead.REASONID = reason.REASONID \r\n" +
                       "               and mmhead.DOCUMENTTERMSETID = termsset1.TERMSSETID \r\n" +
                       "               and mmhead.SHIPTOPARTYID = party4.PARTYID \r\n" +
                       "               and mmhead.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID \r\n" +
                       "               and mmhead.DOCUMENTID In(:documentid)\r\n";

                // The select is written with CONVERT(VARCHAR(10), ...) for the bill-to and ship-to
                // zip codes, and this branch swaps those exact strings for to_char on Oracle.
                // Replace matches text literally. If the spacing, casing or alias inside the
                // select changes, the swap silently does nothing and the unconverted CONVERT
                // reaches the database. Other constructs, such as CAST(... AS DOUBLE PRECISION),
                // are sent unchanged for every database type.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    sSQL = sSQL.Replace("CONVERT(VARCHAR(10),address.ZIPCODE)", "to_char(address.ZIPCODE)");
                    // The ship-to address uses the alias address1, so it needs its own Replace.
                    // Changing only the first string would leave the ship-to conversion in its
                    // original form.
                    sSQL = sSQL.Replace("CONVERT(VARCHAR(10),address1.ZIPCODE)", "to_char(address1.ZIPCODE)");
                }

                // PostgreSQL gets cast(... as text) for the same two zip-code expressions. A
                // database type matched by neither branch receives the CONVERT text exactly as
                // written in the select.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                {
                    sSQL = sSQL.Replace("CONVERT(VARCHAR(10),address.ZIPCODE)", "cast(address.ZIPCODE as text)");
                    sSQL = sSQL.Replace("CONVERT(VARCHAR(10),address1.ZIPCODE)", "cast(address1.ZIPCODE as text)");
                }
                // namedParameter and oValue are matched by position. The value at index 0 is bound
                // to the :documentid placeholder in the final IN (...) condition, so adding a
                // parameter means appending to both arrays at the same index.
                string[] namedParameter = { "documentid" };
                // The bound value is the normalised id string, not the caller's text. For example,
                // " 105, 0106" becomes "105,106", so only digits, optional minus signs and commas
                // reach the IN list. A null DocumentId is passed through as null.
                object[] oValue = { ToNumericDocumentIdList(DocumentId) };
                // The returned text replaces sSQL. That bound text, not the version with the
                // placeholder, is what the next line executes.
                sSQL = objCommonFunctionFrameDAL.ChangedByNamedParam(sSQL, namedParameter, oValue);

                // Maps each result row onto an MMHeadDTO. The aliases in the select are spelled
                // like the properties read below, such as MMHeadId, PartyId, OUId, PartyBranchId,
                // StoreId, BizTransactionTypeId and BizTransactionTypeSelectionClassId. Renaming
                // an alias on one side only breaks the values the loop depends on.
                List<MMHeadDTO> lstMMHeadDTO = objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadDTO>(sSQL, LoginDTO, -1, -1, null);
                // An empty result can come from ids that do not exist or from a header that fails
                // one of the inner joins. Either way the call ends with NotFoundException, so a
                // caller gets at least one header or an exception, never an empty list.
                if (lstMMHeadDTO.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0068);
                }
                // Visits each returned header in order and changes the DTOs in place. Each pass
                // issues up to two small lookup queries of its own and then calls the three child
                // loaders, all through the shared DAL. The work per call therefore grows with the
                // number of ids requested.
                for (int i = 0; i < lstMMHeadDTO.Count; i++)
                {
                    // A PartyId of -1 skips the OU credit lookup. For such headers, CreditLimit
                    // keeps the account-level value that the main select took from
                    // acc.CREDITLIMIT.
                    if (lstMMHeadDTO[i].PartyId != -1)
                    {
                        // Both ids are numeric values read back from the main query and are
                        // concatenated into the text. The lookup is keyed on the header's own
                        // party and OU pair. For example, party 4021 under OU 7 reads the
                        // MPARTYACCOUNTOU row with PARTYID=4021 and OUID=7. The limit is cast to
                        // DOUBLE PRECISION the same way as the money columns of the main select.
                        string sSQLPartyOU = "select CAST(pao.CREDITLIMIT AS DOUBLE PRECISION) as PartyOUCreditLimit,pao.CREDITALLOWED as PartyOUCreditAllowed from MPARTYACCOUNTOU pao where pao.PARTYID=" + lstMMHeadDTO[i].PartyId + " and pao.OUID=" + lstMMHeadDTO[i].OUId;
                        // The result is mapped onto PartyOUDTO through the PartyOUCreditLimit and
                        // PartyOUCreditAllowed aliases above, which must stay in step with that
                        // DTO's property names.
                        List<PartyOUDTO> lstPartyOUDTO = objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<PartyOUDTO>(sSQLPartyOU, LoginDTO, -1, -1, null);
                        if (lstPartyOUDTO.Count != 0)
                        {
                            // When an OU-level row exists, its limit overrides the account-level
                            // CreditLimit set by the main select, and only the first row is used
                            // if several match. The value is passed through Convert.ToDecimal
                            // before assignment. With no row, CreditLimit keeps the
                            // acc.CREDITLIMIT value and CreditLimitApplicable is left as mapped.
                            lstMMHeadDTO[i].CreditLimit = Convert.ToDecimal(lstPartyOUDTO[0].PartyOUCreditLimit);
                            lstMMHeadDTO[i].CreditLimitApplicable = lstPartyOUDTO[0].PartyOUCreditAllowed;
                        }
                    }
                    // A PartyBranchId of -1 skips the GSTIN lookup, leaving PartyGSTNumber as the
                    // main mapping produced it.
                    if (lstMMHeadDTO[i].PartyBranchId != -1)
                    {
                        // Selects GSTIN from the address rows whose OBJECTID is this header's
                        // party branch id and whose OBJECTTYPEID equals the fixed type id written
                        // into the text. The alias AddressGSTIn is what lets the value land on
                        // AddressDTO.
                        string sSQLAddress = "Select GSTIN as AddressGSTIn from MADDRESS where OBJECTTYPEID=-1899999839 and OBJECTID=" + lstMMHeadDTO[i].PartyBranchId;
                        List<AddressDTO> lstAddressDTO = objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<AddressDTO>(sSQLAddress, LoginDTO, -1, -1, null);
                        if (lstAddressDTO.Count != 0)
                        {
                            // Only the first matching address is used, so a branch with several
                            // address rows of that type supplies the GSTIN of whichever row the
                            // database returns first.
                            lstMMHeadDTO[i].PartyGSTNumber = lstAddressDTO[0].AddressGSTIn;
                        }
                    }

                    // Child collections are loaded only after the header's own fields, including
                    // the credit and GSTIN adjustments, are final. Each loader is keyed by
                    // MMHeadId and receives the shared DAL and helper, so its queries go through
                    // the same object opened at the top of the try.
                    lstMMHeadDTO[i].MMChargesArray = GetSelectedMMCharges(lstMMHeadDTO[i].MMHeadId, objGenericLazyLoadingFrameDAL, objCommonFunctionFrameDAL, LoginDTO, true);
                    // Addons follow charges for the same header and take the same arguments,
                    // including the trailing true.
                    lstMMHeadDTO[i].MMAddonArray = GetSelectedMMAddon(lstMMHeadDTO[i].MMHeadId, objGenericLazyLoadingFrameDAL, objCommonFunctionFrameDAL, LoginDTO, true);
                    // The detail loader needs more than the header id. It also takes the biz
                    // transaction type, OU, store and the type's selection class as read from this
                    // header, so those fields must be mapped correctly by the main select before
                    // this call.
                    lstMMHeadDTO[i].MMDetailArray = GetNewSelectedMMDetail(lstMMHeadDTO[i].BizTransactionTypeId, lstMMHeadDTO[i].OUId, lstMMHeadDTO[i].StoreId, lstMMHeadDTO[i].MMHeadId, lstMMHeadDTO[i].BizTransactionTypeSelectionClassId, objGenericLazyLoadingFrameDAL, objCommonFunctionFrameDAL, LoginDTO);
                }
                // The connection is closed in the finally block, whether or not loading
                // succeeds.
                return lstMMHeadDTO;
            }
            catch (Exception exp)
            {
                // The caught exception, including the NotFoundException raised above, is thrown
                // again to the caller. The finally block runs after the catch in every case.
                throw exp;
            }
            finally
            {
                // Runs on success, on NotFoundException and on any other failure. By this point
                // every child loader has returned, so closing here cannot cut off one of their
                // queries.
                if (objGenericLazyLoadingFrameDAL != null)
                {
                    objGenericLazyLoadingFrameDAL.CloseConnection();
                }
                // Both locals are cleared after the close, so nothing later in this call can reach
                // the closed DAL or the helper.
                objGenericLazyLoadingFrameDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Normalises a comma-separated id string into a canonical numeric list before it is bound
        /// into the IN clause. Each part is trimmed, parsed as a 64-bit integer under the invariant
        /// culture with only a leading sign allowed, and written back the same way. For example, "
        /// 12, +7 ,-0005" becomes "12,7,-5".
        /// </summary>
        private static string ToNumericDocumentIdList(string documentIds)
        {
            // Null is returned unchanged rather than parsed. How the null is then bound is decided
            // by ChangedByNamedParam, not here.
            if (documentIds == null)
            {
                return documentIds;
            }
            List<string> lstIds = new List<string>();
            // Split keeps empty parts. An empty string, a trailing comma as in "5," or a doubled
            // comma as in "5,,6" therefore yields an empty part that long.Parse rejects with
            // FormatException; no part is ever skipped.
            foreach (string sPart in documentIds.Split(','))
            {
                // Trim is required because AllowLeadingSign on its own does not permit surrounding
                // whitespace. A value outside the long range raises OverflowException, and a group
                // separator, decimal point or letter raises FormatException. Any such id fails
                // here, before the main select runs.
                lstIds.Add(long.Parse(sPart.Trim(), System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // Joins with a bare comma and no spaces, so parts 12 and 7 give "12,7". Duplicates are
            // kept as given: "5,5" stays "5,5", and the IN condition still returns header 5 only
            // once.
            return string.Join(",", lstIds);
        }
    }
}
