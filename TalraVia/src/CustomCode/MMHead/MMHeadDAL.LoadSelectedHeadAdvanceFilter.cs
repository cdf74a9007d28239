/*
 * Loads an MMHead document with its charges, add-ons, detail lines and party credit limit, and
 * returns it as a list of MMHeadDTO. The document is either named by DocumentId or, when
 * DocumentId is -1, taken from the first line of a filtered line search. Both paths run the same
 * large joined head query with the chosen id in its :documentid placeholder. Children and the
 * credit limit are attached only to the first returned head. Charges and add-ons with
 * DocumentDetailId -1 or -2 stay on the head, and the rest are matched to lines by MMDetailId. A
 * party-and-OU credit limit, when one exists, replaces the account-level one, and failures are
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using Evrenia.AccountsDAL.DTO.PartyOU;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// The caller either names a document through DocumentId or passes -1 so that StoreId,
        /// BizTransactionTypeId, ItemId, PartyId and CriteriaDTO pick the document through the
        /// advance-filter line search. When a document is named, the caller's BizTransactionTypeId,
        /// ItemId, PartyId and CriteriaDTO are forwarded to the detail-line search, and the store
        /// sent there is the head's own StoreId. The returned list is empty when the head query or
        /// the line search finds nothing.
        /// </summary>
        public List<MMHeadDTO> GetLoadSelectedMMHeadWithAdvanceFilter(int DocumentId, int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Both helpers are created for each call and declared before the try, so the finally
            // block can reach them whether the method returns or throws. Every select written in
            // this method runs through GenericFrameDAL.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            // CommonFunctionFrameDAL is used only to put the document id into the head query
            // before it runs. The per-line charges query below fills its placeholder by string
            // replacement instead.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // EntityName holds the SQL text of whichever query runs next. It is overwritten for
            // the head query and again on every pass of the per-line charges loop.
            string EntityName = "";
            // MMChargesArray keeps the charge rows of the loaded document so they can be split
            // between the head and its lines. In the -1 path it feeds only the head-level split.
            List<MMChargesDTO> MMChargesArray = new List<MMChargesDTO>();
            // MMAddonArray plays the same role for add-on rows, and it is split by
            // DocumentDetailId in both paths.
            List<MMAddonDTO> MMAddonArray = new List<MMAddonDTO>();
            // The SQL calls and the helper methods all sit inside this try, so any failure reaches
            // the catch and the finally always clears the helpers.
            try
            {
                // EntityName and both lists are set again at the start of the try, so either path
                // begins with no query text and no charges or add-ons held from earlier.
                EntityName = "";
                MMChargesArray = new List<MMChargesDTO>();
                MMAddonArray = new List<MMAddonDTO>();

                // The list starts empty, so the method returns an empty list rather than null when
                // no head row is found or the -1 search returns no lines.
                List<MMHeadDTO> MMHeadDTOs = new List<MMHeadDTO>();


                // A document id other than -1 loads that document directly. The value -1 sends
                // control to the else branch, where the filtered line search chooses the document.
                if (DocumentId != -1)
                {
                    

                    // TMMHEAD is joined to every table it references through comma joins with
                    // equality tests in WHERE, which makes each one an inner join. A head row
                    // comes back only if every referenced id, such as TRIPID, VOUCHERID, LCID or
                    // SHIPTOADDRESSID, finds a row in its table. Amounts are cast to DOUBLE
                    // PRECISION, zip codes are converted to VARCHAR(10), and DriverCode is an
                    // empty literal rather than a column. The line starting with -- is an SQL
                    // comment, so it adds no condition.
                    EntityName = @"Select 
               mmhead.DOCUMENTID as MMHeadId,
               mmhead.BIZTRANSACTIONTYPEID as BizTransactionTypeId,
               biztransactiontype.BIZTRANSACTIONTYPECODE AS BizTransactionTypeCode,
               biztransactiontype.BIZTRANSACTIONTYPENAME AS BizTransactionTypeName,
               biztransactiontype.NOGENERATIONTYPE AS BizTransactionTypeNOGenerationType,
               biztransactiontype.BIZTRANSACTIONCLASSID AS BizTransactionTypeBIZTransactionTypeClassId,
               biztransactiontype.SELECTIONTYPE AS BizTransactionTypeSelectionType,
               biztransactiontype.ISALLOCATION AS BizTransactionTypeIsAllocation,
               biztransactiontype.SELECTIONCLASSID AS BizTransactionTypeSelectionClassId,
               biztransactiontype.ISPACKINGQUANTITY AS BizTransactionTypeIsPackingQuantity,
               mmhead.OUID as OUId,
               ou.ORGANIZATIONUNITCODE as OUCode,
               ou.ORGANIZATIONUNITNAME AS OUName,
               mmhead.PERIODID as MMHeadPeriodId,
               mmhead.DOCUMENTDATE as MMHeadDate,
               mmhead.DOCUMENTNUMBER as MMHeadNumber,
               mmhead.REFERENCENUMBER as MMHeadReferenceNumber,
               mmhead.REFERENCEDATE as MMHeadReferenceDate,
               mmhead.PARTYID as PartyId,
               party.PARTYCODE AS PartyCode,
               party.PARTYNAME AS PartyName,
               acc.CREDITLIMIT AS CreditLimit,
               mmhead.PARTYBRANCHID as PartyBranchId,
               partybranch1.PARTYBRANCHCODE AS PartyBranchCode,
               partybranch1.PARTYBRANCHNAME AS PartyBranchName,
               mmhead.PARTYCONTACTPERSONID as PartyContactId,
               contact.NAME as PartyContactName,
               contact.MAILID as PartyContactMailId,
               mmhead.PARTYREFERENCENUMBER as MMHeadPartyReferenceNumber,
               mmhead.PARTYREFERENCEDATE as MMHeadPartyReferenceDate,
               mmhead.PARTYAGENTID as PartyAgentId,
               party2.PARTYCODE AS PartyAgentCode,
               party2.PARTYNAME AS PartyAgentName,
               mmhead.SUBLEDGERLINKID AS SubLedgerLinkId,
               party3.PARTYCODE AS SubLedgerLinkCode,
               party3.PARTYNAME AS SubLedgerLinkName,
               mmhead.BILLTOADDRESSID as BillToAddressId,
               address.ADDRESSLINE1 AS BillToAddressLine1,
               address.ADDRESSLINE2 AS BillToAddressLine2,
               address.ADDRESSLINE3 AS BillToAddressLine3,
               address.ADDRESSLINE4 AS BillToAddressLine4,
               address.ADDRESSLINE5 AS BillToAddressLine5,
               address.OBJECTID AS BillToAddressObjectId,
               CONVERT(VARCHAR(10),address.ZIPCODE) AS BillToAddressZipCode,
               city.CITYNAME AS BillToAddressCityName,
               country.COUNTRYNAME AS BillToAddressCountryName,
               address.STANDARDREGIONID AS BillToAddressStandardRegionId,
               region.REGIONNAME AS BillToAddressStandardRegionName,
               mmhead.SHIPTOADDRESSID as ShipToAddressId,
               address1.ADDRESSLINE1 AS ShipToAddressLine1,
               address1.ADDRESSLINE2 AS ShipToAddressLine2,
               address1.ADDRESSLINE3 AS ShipToAddressLine3,
               address1.ADDRESSLINE4 AS ShipToAddressLine4,
               address1.ADDRESSLINE5 AS ShipToAddressLine5,
               address1.OBJECTID AS ShipToAddressObjectId,
               CONVERT(VARCHAR(10),address1.ZIPCODE) AS ShipToAddressZipCode,
               city1.CITYNAME AS ShipToAddressCityName,
               country1.COUNTRYNAME AS ShipToAddressCountryName,
               address1.STANDARDREGIONID AS ShipToAddressStandardRegionId,
               region1.REGIONNAME AS ShipToAddressStandardRegionName,
               mmhead.STOREID as StoreId,
               store.STORECODE AS StoreCode,
               store.STORENAME AS StoreName,
               mmhead.FROMSTOREID as FromStoreId,
               store1.STORECODE AS FromStoreCode,
               store1.STORENAME AS FromStoreName,
               mmhead.TOSTOREID as ToStoreId,
               store2.STORECODE AS ToStoreCode,
               store2.STORENAME AS ToStoreName,
               mmhead.DEPARTMENTID as DepartmentId,
               department.DEPARTMENTCODE AS DepartmentCode,
               department.DEPARTMENTNAME AS DepartmentName,
               mmhead.ALLOCATIONID as AllocationId,
               allocation.ALLOCATIONNAME AS AllocationName,
               CAST(mmhead.TOTALQUANTITY AS DOUBLE PRECISION) as MMHeadTotalQuantity,
               CAST(mmhead.TOTALPACKS AS DOUBLE PRECISION) as MMHeadTotalPacks,
               CAST(mmhead.TOTALITEMBASICVALUE AS DOUBLE PRECISION) as MMHeadTotalItemBasicValue,
               CAST(mmhead.TOTALITEMAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlus,
               CAST(mmhead.TOTALITEMAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinus,
               CAST(mmhead.TOTALOTHERAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlus,
               CAST(mmhead.TOTALOTHERAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinus,
               CAST(mmhead.TOTALNETVALUE AS DOUBLE PRECISION) as MMHeadTotalNetValue,
               CAST(mmhead.ROUNDOFF AS DOUBLE PRECISION) as MMHeadRoundOff,
               CAST(mmhead.DOCUMENTVALUE AS DOUBLE PRECISION) as MMHeadValue,
               CAST(mmhead.DOCUMENTCOSTVALUE AS DOUBLE PRECISION) as MMHeadCostValue,
               CAST(mmhead.DOCUMENTREALISATIONVALUE AS DOUBLE PRECISION) as MMHeadRealisationValue,
               mmhead.CURRENCYID as CurrencyId,
               currency.CURRENCYCODE AS CurrencyCode,
               currency.CURRENCYDECIMAL AS CurrencyDecimal,
               CAST(mmhead.CURRENCYCONVERSION AS DOUBLE PRECISION) as MMHeadCurrencyConversion,
               CAST(mmhead.TOTALITEMBASICVALUEFC AS DOUBLE PRECISION) as MMHeadTotalItemBasicValueFC,
               CAST(mmhead.TOTAIITEMAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlusFC,
               CAST(mmhead.TOTALITEMAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinusFC,
               CAST(mmhead.TOTALOTHERAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlusFC,
               CAST(mmhead.TOTALOTHERAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinusFC,
               CAST(mmhead.TOTALNETVALUEFC AS DOUBLE PRECISION) as MMHeadTotalNetValueFC,
               CAST(mmhead.ROUNDOFFFC AS DOUBLE PRECISION) as MMHeadRoundOffFC,
               CAST(mmhead.DOCUMENTVALUEFC AS DOUBLE PRECISION) as MMHeadValueFC,
               CAST(mmhead.TOTALGROSSWEIGHT AS DOUBLE PRECISION) as MMHeadTotalGrossWeight,
               CAST(mmhead.TOTALTAREWEIGHT AS DOUBLE PRECISION) as MMHeadTotalTareWeight,
               CAST(mmhead.TOTALNETWEIGHT AS DOUBLE PRECISION) as MMHeadTotalNetWeight,
               mmhead.NOOFORIGINALCOPY as MMHeadNoOfOrginalCopy,
               mmhead.NOOFCOPYTAKEN as MMHeadNoOfCopyTaken,
               mmhead.PAYMENTTERMSID AS PaymentTermId,
               paymentterm.PAYMENTTERMCODE AS PaymentTermCode,
               paymentterm.PAYMENTTERMNAME AS PaymentTermName,
               mmhead.PAYMENTTERMSREMARKS as MMHeadPaymentTermsRemarks,
               mmhead.MODEOFPAYMENT as MMHeadModeOfPayment,
               mmhead.REMARKS as MMHeadRemarks,
               mmhead.INCHARGEID as InchargeId,
               employee.EMPLOYEECODE AS InchargeCode,
               employee.EMPLOYEENAME AS InchargeName,
               employee.PRIMARYEMAILID	AS InchargePrimaryMail,
               employee.PRIMARYMOBILE	AS InchargePrimaryMobile,
               mmhead.SPECIALINSTRUCTION as MMHeadSpecialInstruction,
               mmhead.ISACCOUNTPOST as MMHeadIsAccountPost,
               mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId,
               transactiontype.TRANSACTIONTYPECODE AS TaxTransactionTypeCode,
               transactiontype.TRANSACTIONTYPENAME AS TaxTransactionTypeName,
               mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,
               transactiontype1.TRANSACTIONTYPECODE AS DutyTransactionTypeCode,
               transactiontype1.TRANSACTIONTYPENAME AS DutyTransactionTypeName,
               transactiontype1.TRACKINGTYPE AS DutyTransactionTypeTrackingType,
               mmhead.SHIPMENTTYPE as MMHeadShipmentType,
               mmhead.TRANSPORTERID as TransporterId,
               party1.PARTYCODE AS TransporterCode,
               party1.PARTYNAME AS TransporterName,
               mmhead.VEHICLEID as VehicleId,
               vehicle.VEHICLENUMBER AS VehicleNumber,
               CAST(mmhead.VEHICLEEMPTYWEIGHT AS DOUBLE PRECISION)  as MMHeadVehicleEmptyWeight,
               CAST(mmhead.VEHICLELOADWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleLoadWeight,
               CAST(mmhead.VEHICLENETWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleNetWeight,
               mmhead.DRIVERID as DriverId,
               '' AS DriverCode,
               driver.DRIVERNAME as DriverDriverName,
               mmhead.MODEOFDELIVERY as MMHeadModeOfDelivery,
               mmhead.LRNUMBER as MMHeadLRNumber,
               mmhead.LRDATE AS MMHeadLRDate,
               mmhead.TRIPID AS MMHeadTripId,
               trip.TRIPNUMBER AS MMHeadTripNumber,
               mmhead.COUNTERSESSIONID AS MMHeadCounterSessionId,
               mmhead.DELIVERYTERMS as MMHeadDeliveryTerms,
               mmhead.DELIVERYINSTRUCTIONS as MMHeadDeliveryInstructions,
               mmhead.ISCAPITALUSE as MMHeadIsCapitalUse,
               mmhead.DOCUMENTNATURE as MMHeadNature,
               mmhead.COUNTRYID as CountryId,
               Country2.COUNTRYCODE AS CountryCode,
               Country2.COUNTRYNAME AS CountryName,
               mmhead.FROMPORTID as FromPortId,
               port.PORTNAME AS FromPortName,
               mmhead.TOPORTID as ToPortId,
               port1.PORTNAME AS ToPortName,
               mmhead.MERCHANDISERID as MerchandiserId,
               muser.USERCODE AS MerchandiserCode,
               muser.USERNAME AS MerchandiserName,
               muser.PRIMARYMAIL AS MerchandiserPrimaryMail,
               muser.PRIMARYMOBILE AS MerchandiserPrimaryMobile,
               mmhead.PARAMETERSETID as ParameterSetId,
               parameterset.PARAMETERSETCODE AS ParameterSetCode,
               parameterset.PARAMETERSETNAME AS ParameterSetName,
               mmhead.SEASON as MMHeadSeason,
               mmhead.DOCUMENTCHARGESID AS MMHeadDocumentChargesId,
               mmhead.VOUCHERID as VoucherId,
               voucher.VOUCHERNUMBER AS VoucherVoucherNumber,
               mmhead.LOTID as LotId,
               lot.LOTNUMBER AS LotLotNumber,
               mmhead.FORMSRECEIVEDSTATUS AS MMHeadFormsReceivedStatus,
               mmhead.FORMSRECEIVEDTYPE AS MMHeadFormsReceivedType,
               mmhead.FORMSRECEIVEDNUMBER AS MMHeadFormsReceivedNumber,
               mmhead.FORMSRECEIVEDDATE AS MMHeadFormsReceivedDate,
               CAST(mmhead.FORMSRECEIVEDVALUE AS DOUBLE PRECISION) as MMHeadFormsReceivedValue,
               mmhead.FORMSISSUEDSTATUS AS MMHeadFormsIssuedStatus,
               mmhead.FORMSISSUEDNUMBER AS MMHeadFormsIssuedNumber,
               mmhead.FORMSISSUEDDATE AS MMHeadFormsIssuedDate,
               CAST(mmhead.FORMSISSUEDVALUE AS DOUBLE PRECISION) as MMHeadFormsIssuedValue,
               mmhead.CREATEDBYID as MMHeadCreatedById,
               createdby.USERNAME as MMHeadCreatedByName,
               mmhead.CREATEDON AS MMHeadCreatedOn,
               mmhead.MODIFIEDBYID as MMHeadModifiedById,
               mmhead.MODIFIEDON as MMHeadModifiedOn,
               mmhead.STATUS as MMHeadStatus,
               mmhead.VERSION AS MMHeadVersion,
               mmhead.ISACCOUNTPOST AS IsAccountPosting,
               mmhead.DUTYPAIDBILLNUMBER AS MMHeadDutyPaidBillNumber,
               mmhead.DUTYPAIDBILLDATE AS MMHeadDutyPaidBillDate,
               mmhead.DUTYPAIDPARTYBRANCHID as DutyPaidPartyBranchId,
               partybranch.PARTYBRANCHCODE AS DutyPaidPartyBranchCode,
               partybranch.PARTYBRANCHNAME AS DutyPaidPartyBranchName,
               mmhead.AmendmentSlNo AS MMHeadAmendmentSlNo,
               CAST(mmhead. TotalItemGrossValue  AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValue,
               CAST(mmhead. TotalItemGrossValueFC AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValueFC,
               mmhead.TOCOUNTRYID as ToCountryId,
               country3.COUNTRYCODE AS ToCountryCode,
               country3.COUNTRYNAME AS ToCountryName,
               CAST(mmhead.DocumentRealisationValueFC AS DOUBLE PRECISION) AS MMHeadDocumentRealisationValueFC,
               mmhead.TERMSETID as TermsSetId,
               termsset.TERMSSETNAME as TermsSetName,
               mmhead.REASONID AS ReasonId,
               reason.ReasonCode as ReasonCode,
               reason.ReasonName AS ReasonName,
               mmhead.GATEENTRYID AS GateEntryId,
               gateentry.GATEENTRYNUMBER AS GateEntryNumber,
               mmhead.DESPATCHEDON as MMHeadDespatchedOn,
               mmhead.EXCISEREGISTERID AS ExciseRegisterId,
               exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,
               mmhead.EXCISEREGISTERLASTNO as MMHeadExciseRegisterLastNo,
               mmhead.STOCKPOSTING AS MMHeadStockPosting,
               mmhead.FROMQUALITYTYPE AS MMHeadFromQualityType,
               mmhead.TOQUALITYTYPE AS MMHeadToQualityType,
               mmhead.LRPAYMENTTYPE AS MMHeadLRPaymentType,
               CAST(mmhead.LRAMOUNT  AS DOUBLE PRECISION) as MMHeadLRAmount,
               mmhead.LRBILLEDNUMBER as MMHeadLRBilledNumber,
               mmhead.GENERATEALLOCATIONID AS GenerateAllocationId,
               mallocation.ALLOCATIONNAME AS GenerateAllocationName,
               mmhead.EFFECTIVEFROM AS MMHeadEffectiveFrom,
               mmhead.EFFECTIVETO AS MMHeadEffectiveTo,
               mmhead.REVISIONNUMBER AS MMHeadRevisionNumber,
               mmhead.REVISIONDATE  AS MMHeadRevisionDate,
               mmhead.REVISEDFROMDOCUMENTID AS RevisedFromDocumentId,
               mmhead.REVISEDTODOCUMENTID AS RevisedTodocumentId,
               mmhead.PRIMARYDOCUMENTID AS PrimaryDocumentId,
               mmhead.DocumentStatus AS MMHeadDocumentStatus,
               mmhead.DocumentType AS MMHeadDocumentType,
               mmhead.IsStandardBill AS MMHeadIsStandardBill,
               mmhead.IsSeparateBill AS MMHeadIsSeparateBill,
               mmhead.SHIPTOPARTYID as ShipToPartyId,
               party4.PARTYCODE as ShipToPartyCode,
               party4.PARTYNAME as ShipToPartyName,
               mmhead.SHIPTOPARTYBRANCHID AS ShipToPartyBranchId,
               partybranch2.PARTYBRANCHCODE as ShipToPartyBranchCode,
               partybranch2.PARTYBRANCHNAME as ShipToPartyBranchName,
               mmhead.ContractTypeId AS ContractTypeId,
               mgcm.GCMNAME AS ContractTypeName,
               mmhead.DOCUMENTTERMSETID as DocumentTermSetId,
               termsset1.TERMSSETNAME as DocumentTermSetName,
               mmhead.MaterialReceiptStatus AS MMHeadMaterialReceiptStatus,
               mmhead.PartyMaterialNumber As MMHeadPartyMaterialNumber,
               mmhead.PartyMaterialDate AS MMHeadPartyMaterialDate,
               mmhead.PartyAccountedNumber AS MMHeadPartyAccountedNumber,
               mmhead.PartyAccountedDate AS MMHeadPartyAccountedDate,
               mmhead.ContainerNo AS MMHeadContainerNo, 
               CAST(mmhead.CODAMOUNT AS DOUBLE PRECISION) AS MMHeadCODAmount, 
               mmhead.InsuranceId AS InsuranceId, 
               insurance.PolicyNumber AS InsurancePolicyNumber, 
               mmhead.DELIVERYTERMTYPE as DeliveryTermType,
               mmhead.COUNTRYOFFINALID as CountryOfFinalId,
               countryoffinal.COUNTRYCODE as CountryOfFinalCode,
               countryoffinal.COUNTRYNAME as CountryOfFinalName,
               mmhead.FREIGHTTYPE	as	FreightType,
               mmhead.FREIGHTREMARKS	as	FreightRemarks,
               mmhead.FINALDESTINATION	as	FinalDestination,
               mmhead.BLNUMBER	as	BlNumber,
               mmhead.BLDATE	as	BlDate,
               mmhead.SBNUMBER	as	SbNumber,
               mmhead.SBDATE	as	SbDate,
               mmhead.ARETYPE	as	AREType,
               mmhead.ARENUMBER	as	ARENumber,
               mmhead.AREDATE	as	AREDate,
               mmhead.VESSELNO	as	VesselNo,
               mmhead.PRECARRIAGE	as	PreCarriage,
               mmhead.CEXCISESEALNO	as	CExciseseAlNo,
               mmhead.BOTTLESEALNO	as	BottleSealNo,
               mmhead.CARTONDESCRIPTION	as	CartonDescription,
               mmhead.PACKDESCRIPTION	as	PackDescription,
               mmhead.CARTONMARKS	as	CartonMarks,
               mmhead.RECEIPTPLACE	as	ReceiptPlace,
               mmhead.INSURANCETYPE	as	InsuranceType,
               mmhead.OurBankid as OurBankId,
               ourbank.GCMCODE as OurBankCode,
               ourbank.GCMNAME as OurBankName,
               mmhead.PartyBankId as PartyBankId,
               partybank.GCMCODE as PartyBankCode,
               partybank.GCMNAME as PartyBankName,
               mmhead.LCID as LcId,
               tlc.LCENTRYNUMBER as LcNumber,
               mmhead.LICENSEID as LicenseId,mmhead.ISREVISION as IsRevision,mmhead.ISSUPPLEMENTARY as IsSupplementary,
               mmhead.ORIGINALDOCUMENTID as OriginalDocumentId,originaldocument.DOCUMENTNUMBER as OriginalDocumentNumber,
               mmhead.REFERENCEDOCUMENTID as ReferenceDocumentId,referencedocument.DOCUMENTNUMBER as ReferenceDocumentNumber,mmhead.EBNUMBER as EBNumber,
               mmhead.ROUTEID as RouteId,
               rt.ROUTECODE as RouteCode,
               rt.ROUTENAME as RouteName,
               CAST(mmhead.BILLVALUE AS DOUBLE PRECISION) as MMHeadBillValue,
               mmhead.EXEMPTIONID as ExemptionId,
               exmp.EXEMPTIONNUMBER as ExemptionNumber,mmhead.LEADID as LeadId,mmhead.ReservationType as ReservationType,
               mmhead.CONTACTID as ContactId,
               cont.NAME as ContactName,
               mmhead.OPENNAME as MMHeadOpenName,
               mmhead.OPENPHONE as MMHeadOpenPhone,
               mmhead.OPENMAIL as MMHeadOpenMail,
               mmhead.ADVANCEAMOUNT as MMHeadAdvanceAmount,
               mmhead.ADVANCEACCOUNTID as AdvanceAccountId,
               advacc.ACCOUNTNAME as AdvanceAccountName,
               mmhead.ADVANCEDOCUMENTID as AdvanceDocumentId,advd.DOCUMENTNUMBER as AdvanceDocumentNumber,
               mmhead.OPENGSTNO as MMHeadOpenGSTNo
               
               from 
               TMMHEAD mmhead, 
               MBIZTRANSACTIONTYPE biztransactiontype,
               MPARTYBRANCH partybranch,
               MORGANIZATIONUNIT ou,MROUTE rt,
               MPARTY party,MACCOUNT acc,
               MPARTYBRANCH partybranch1,
               MCONTACT contact,
               MADDRESS address,
               MCITY city,
               MCOUNTRY country,MCOUNTRY countryoffinal,MGCM ourbank,MGCM partybank,
               MREGION region,
               MADDRESS address1,
               MCITY city1,
               MCOUNTRY country1,
               MREGION region1,
               MINSURANCE insurance,
               MSTORE store,
               MSTORE store1,
               MSTORE store2,
               MDEPARTMENT department,
               MALLOCATION allocation,
               MCURRENCY currency,
               MPAYMENTTERM paymentterm,
               MEMPLOYEE employee,
               MTRANSACTIONTYPE transactiontype,
               MTRANSACTIONTYPE transactiontype1,
               MPARTY party1,
               MVEHICLE vehicle,
               MDRIVER driver,
               MCOUNTRY country2,
               MPORT port,
               MPORT port1,
               MUSER muser,
               MPARAMETERSET parameterset,
               TLOT lot,
               MCOUNTRY country3,
               MTERMSSET termsset,
               MEXCISEREGISTER exciseregister,
               MALLOCATION mallocation,
               MGCM mgcm,
               MPARTY party2,
               MPARTY party3,
               TVOUCHER voucher,
               TGATEENTRY gateentry,
               MREASON reason,
               MTERMSSET termsset1,
               MPARTY party4,TLC tlc,
               MPARTYBRANCH partybranch2,TMMHEAD originaldocument,TMMHEAD referencedocument,TTRIP trip,TEXEMPTION exmp,MUSER createdby,MCONTACT cont,TMMHEAD advd,MACCOUNT advacc 
               where 1=1 
               and mmhead.BizTransactionTypeId=biztransactiontype.BizTransactionTypeId 
               and mmhead.TRIPID=trip.TRIPID 
               and mmhead.EXEMPTIONID=exmp.EXEMPTIONID 
               and mmhead.ADVANCEDOCUMENTID=advd.DOCUMENTID 
               and mmhead.ADVANCEACCOUNTID=advacc.ACCOUNTID 
               and mmhead.CONTACTID=cont.CONTACTID 
               and mmhead.CREATEDBYID=createdby.USERID 
               and mmhead.DutyPaidPartyBranchId = partybranch.PartyBranchId 
               and mmhead.ORIGINALDOCUMENTID = originaldocument.DOCUMENTID 
               and mmhead.REFERENCEDOCUMENTID = referencedocument.DOCUMENTID 
               and mmhead.InsuranceId = insurance.InsuranceId 
               and mmhead.OUID = ou.OUID 
               and mmhead.PARTYID = party.PARTYID 
               and acc.accountid = party.ACCOUNTLINKID  
            --   and PARTYOU.OUID = ou.OUID  
               and mmhead.PartyBranchId = partybranch1.PartyBranchId 
               and mmhead.PARTYCONTACTPERSONID = contact.CONTACTID 
               and mmhead.BillToAddressId = address.ADDRESSID 
               and mmhead.LCID = tlc.LCID
               and mmhead.COUNTRYOFFINALID = countryoffinal.COUNTRYID 
               and mmhead.OURBANKID = ourbank.GCMID 
               and mmhead.PARTYBANKID = partybank.GCMID 

               and address.CITYID = city.CITYID 
               and address.COUNTRYID = country.COUNTRYID 
               and address.STANDARDREGIONID = region.REGIONID 
               and mmhead.SHIPTOADDRESSID = address1.ADDRESSID 
               and address1.CITYID = city1.CITYID 
               and address1.COUNTRYID = country1.COUNTRYID 
               and address1.STANDARDREGIONID = region1.REGIONID 
               and mmhead.STOREID = store.STOREID 
               and mmhead.FROMSTOREID = store1.STOREID 
               and mmhead.TOSTOREID = store2.STOREID 
               and mmhead.DEPARTMENTID = department.DEPARTMENTID 
               and mmhead.ALLOCATIONID = allocation.ALLOCATIONID 
               and mmhead.CURRENCYID = currency.CurrencyId 
               and mmhead.PAYMENTTERMSID = paymentterm.PAYMENTTERMID 
               and mmhead.ROUTEID = rt.ROUTEID 
               and mmhead.INCHARGEID = employee.EMPLOYEEID 
               and mmhead.TAXTRANSACTIONTYPEID = transactiontype.TRANSACTIONTYPEID 
               and mmhead.DUTYTRANSACTIONTYPEID = transactiontype1.TRANSACTIONTYPEID 
               and mmhead.TRANSPORTERID = party1.PARTYID 
               and mmhead.VEHICLEID = vehicle.VEHICLEID 
               and mmhead.DRIVERID = driver.DRIVERID 
               and mmhead.COUNTRYID = Country2.COUNTRYID 
               and mmhead.FROMPORTID = port.PORTID 
               and mmhead.TOPORTID = port1.PORTID 
               and mmhead.MERCHANDISERID = muser.USERID 
               and mmhead.PARAMETERSETID = parameterset.PARAMETERSETID 
               and mmhead.LOTID = lot.LOTID 
               and mmhead.TOCOUNTRYID = country3.COUNTRYID 
               and mmhead.TERMSETID = termsset.TERMSSETID 
               and mmhead.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID 
               and mmhead.GENERATEALLOCATIONID = mallocation.ALLOCATIONID 
               and mmhead.CONTRACTTYPEID = mgcm.GCMID 
               and party2.PARTYID = mmhead.PARTYAGENTID 
               and mmhead.SUBLEDGERLINKID = party3.PARTYID 
               and mmhead.VOUCHERID = voucher.VOUCHERID 
               and mmhead.GATEENTRYID = gateentry.GATEENTRYID 
               and mmhead.REASONID = reason.REASONID 
               and mmhead.DOCUMENTTERMSETID = termsset1.TERMSSETID 
               and mmhead.SHIPTOPARTYID = party4.PARTYID 
               and mmhead.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID 
               and mmhead.DOCUMENTID In(:documentid)
";

                    // The name and value arrays pair by position. The name documentid matches the
                    // :documentid placeholder in the query's final condition, mmhead.DOCUMENTID
                    // In(:documentid).
                    string[] paramName = { "documentid" };

                    // DocumentId is boxed into an object array, so the same call shape can carry
                    // parameters of any type.
                    object[] paramValue = { DocumentId };

                    // ChangedByNamedParam receives the query text and the two arrays, and its
                    // result replaces EntityName. The next line therefore runs the returned text,
                    // not the text that still holds the placeholder.
                    EntityName = CommonFunctionFrameDAL.ChangedByNamedParam(EntityName, paramName, paramValue);

                    // Each result row is read as an MMHeadDTO. The code below reads
                    // BizTransactionTypeId, OUId, StoreId and PartyId from the first row, and
                    // these come from the query columns aliased with the same names.
                    MMHeadDTOs = GenericFrameDAL.ExceuteSelectQuery<MMHeadDTO>(EntityName, LoginDTO, -1, -1, null);

                    // Charges, add-ons, lines and the credit limit are attached only when a head
                    // row exists, and only to the row at index 0.
                    if (MMHeadDTOs.Count != 0)
                    {
                        // The charges fetched for the caller's DocumentId are split below by
                        // DocumentDetailId. The code treats -1 or -2 as head-level and any other
                        // value as the id of a detail line.
                        MMChargesArray = GetMMCharges(DocumentId, LoginDTO);

                        // When there are no charges, nothing is assigned here, and the per-line
                        // split below is skipped as well.
                        if (MMChargesArray.Count != 0)
                        {
                            // Each pass writes the same filtered list to the head at index 0, so
                            // that head ends up holding the head-level charges.
                            for (int i = 0; i < MMHeadDTOs.Count; i++)
                            {
                                // FindAll builds a new list, so the head's list and MMChargesArray
                                // are separate lists that refer to the same charge objects.
                                MMHeadDTOs[0].MMChargesArray = MMChargesArray.FindAll(DTO =>
                                {
                                    // Example: charges with DocumentDetailId -1, -2, 501 and 502
                                    // give the head the first two. The rows for 501 and 502 are
                                    // handed to the matching detail lines further down.
                                    return DTO.DocumentDetailId == -1 || DTO.DocumentDetailId == -2;
                                });
                            }
                        }

                        // Add-ons are fetched for the same DocumentId and split by the same rule
                        // as the charges: -1 or -2 means head level.
                        MMAddonArray = GetMMAddon(DocumentId, LoginDTO);

                        // With no add-ons nothing is assigned to the head, and the per-line add-on
                        // split below is also skipped.
                        if (MMAddonArray.Count != 0)
                        {
                            for (int i = 0; i < MMAddonArray.Count; i++)
                            {
                                // As with the charges, the filtered add-ons go to the head at
                                // index 0 whatever the loop index is.
                                MMHeadDTOs[0].MMAddonArray = MMAddonArray.FindAll(AddDTO =>
                                {
                                    return AddDTO.DocumentDetailId == -1 || AddDTO.DocumentDetailId == -2;
                                });
                            }
                        }

                        // The line search receives the loaded head's BizTransactionTypeId, OUId
                        // and StoreId first, then the caller's DocumentId, BizTransactionTypeId,
                        // ItemId, PartyId and CriteriaDTO. This keeps the head's own values apart
                        // from the caller's filter. Its result becomes the head's MMDetailArray,
                        // which the charge and add-on split below walks through.
                        MMHeadDTOs[0].MMDetailArray = GetLoadNewSelectedMMDetailWithSelectedItemAdvanceFilter(MMHeadDTOs[0].BizTransactionTypeId, MMHeadDTOs[0].OUId, MMHeadDTOs[0].StoreId, DocumentId, BizTransactionTypeId, ItemId, PartyId, CriteriaDTO, LoginDTO);

                        // Per-line charges and add-ons are handed out only when the line search
                        // returned at least one line.
                        if (MMHeadDTOs[0].MMDetailArray.Count != 0)
                        {

                            // Charges go to the lines only when the document had any. Otherwise
                            // each line keeps the MMChargesArray that the line search gave it.
                            if (MMChargesArray.Count != 0)
                            {
                                // Each detail line is visited once, and its charges are chosen
                                // from MMChargesArray by that line's MMDetailId.
                                for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                                {
                                    // The lambda reads MMDetailArray[i] while FindAll runs inside
                                    // the same pass, so it sees the current index. If the filter
                                    // were kept and evaluated after the loop, it would read i at
                                    // its final value.
                                    MMHeadDTOs[0].MMDetailArray[i].MMChargesArray = MMChargesArray.FindAll(ChargesDTO =>
                                    {
                                        return (ChargesDTO.DocumentDetailId != -1 || ChargesDTO.DocumentDetailId != -2) && ChargesDTO.DocumentDetailId == MMHeadDTOs[0].MMDetailArray[i].MMDetailId;
                                    });

                                }
                            }
                            // Add-ons are handed to the lines only when the document had any.
                            // Otherwise each line keeps the add-on list the line search gave it.
                            if (MMAddonArray.Count != 0)
                            {
                                for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                                {

                                    // As with the charges, the lambda is evaluated during this
                                    // pass, so MMDetailArray[i] is the line currently being
                                    // filled.
                                    MMHeadDTOs[0].MMDetailArray[i].MMAddonArray = MMAddonArray.FindAll(AddonDTO =>
                                    {
                                        // A line receives the add-ons whose DocumentDetailId
                                        // equals its MMDetailId. Add-ons at -1 or -2 carry no line
                                        // id and stay with the head.
                                        return (AddonDTO.DocumentDetailId != -1 || AddonDTO.DocumentDetailId != -2) && AddonDTO.DocumentDetailId == MMHeadDTOs[0].MMDetailArray[i].MMDetailId;
                                    });
                                }
                            }
                        }

                        // A PartyId of -1 skips the OU lookup. CreditLimit then stays as read from
                        // MACCOUNT through the party's ACCOUNTLINKID in the head query.
                        if (MMHeadDTOs[0].PartyId != -1)
                        {
                            // The query is built by joining the head's integer PartyId and OUId
                            // into the text. For example, PartyId 12 and OUId 3 give where
                            // pao.PARTYID=12 and pao.OUID=3.
                            string SQLQuery = "select CAST(pao.CREDITLIMIT AS DOUBLE PRECISION) as PartyOUCreditLimit from MPARTYACCOUNTOU pao where pao.PARTYID=" + MMHeadDTOs[0].PartyId.ToString() + " and pao.OUID=" + MMHeadDTOs[0].OUId.ToString();
                            // Only PartyOUCreditLimit is selected, cast to double precision, so
                            // that is the only field of each PartyOUDTO that this query fills.
                            List<PartyOUDTO> PartyOUDTOs = GenericFrameDAL.ExceuteSelectQuery<PartyOUDTO>(SQLQuery, LoginDTO, -1, -1, null);

                            // With no MPARTYACCOUNTOU row for that party and OU, the account-level
                            // limit stays. With several rows, the first one returned is used.
                            if (PartyOUDTOs.Count != 0)
                            {
                                // Convert.ToDecimal turns the double-precision value into a
                                // decimal for CreditLimit, replacing the value that came from
                                // MACCOUNT.
                                MMHeadDTOs[0].CreditLimit = Convert.ToDecimal(PartyOUDTOs[0].PartyOUCreditLimit);
                            }

                        }
                    }

                }
                else if (DocumentId == -1)
                {
                    // With no document named, the line search uses the user's working OU from
                    // LoginDTO.WorkOUId plus the caller's store, transaction type, item, party and
                    // criteria. The lines it returns decide which head is loaded.
                    List<MMDetailDTO> MMDetailArray = GetMultipleItemsForDocumentsAdvanceFilter(LoginDTO.WorkOUId, StoreId, BizTransactionTypeId, ItemId, PartyId, CriteriaDTO, LoginDTO);

                    // An empty search leaves MMHeadDTOs empty, so the method returns no heads and
                    // runs no further query.
                    if (MMDetailArray.Count > 0)
                    {
                        // This is the same head query as in the named path. Both texts fill the
                        // same MMHeadDTO, so any change to their columns, aliases or joins has to
                        // be made in both to keep the two paths returning the same fields.
                        EntityName = @"Select 
               mmhead.DOCUMENTID as MMHeadId,
               mmhead.BIZTRANSACTIONTYPEID as BizTransactionTypeId,
               biztransactiontype.BIZTRANSACTIONTYPECODE AS BizTransactionTypeCode,
               biztransactiontype.BIZTRANSACTIONTYPENAME AS BizTransactionTypeName,
               biztransactiontype.NOGENERATIONTYPE AS BizTransactionTypeNOGenerationType,
               biztransactiontype.BIZTRANSACTIONCLASSID AS BizTransactionTypeBIZTransactionTypeClassId,
               biztransactiontype.SELECTIONTYPE AS BizTransactionTypeSelectionType,
               biztransactiontype.ISALLOCATION AS BizTransactionTypeIsAllocation,
               biztransactiontype.SELECTIONCLASSID AS BizTransactionTypeSelectionClassId,
               biztransactiontype.ISPACKINGQUANTITY AS BizTransactionTypeIsPackingQuantity,
               mmhead.OUID as OUId,
               ou.ORGANIZATIONUNITCODE as OUCode,
               ou.ORGANIZATIONUNITNAME AS OUName,
               mmhead.PERIODID as MMHeadPeriodId,
               mmhead.DOCUMENTDATE as MMHeadDate,
               mmhead.DOCUMENTNUMBER as MMHeadNumber,
               mmhead.REFERENCENUMBER as MMHeadReferenceNumber,
               mmhead.REFERENCEDATE as MMHeadReferenceDate,
               mmhead.PARTYID as PartyId,
               party.PARTYCODE AS PartyCode,
               party.PARTYNAME AS PartyName,
               acc.CREDITLIMIT AS CreditLimit,
               mmhead.PARTYBRANCHID as PartyBranchId,
               partybranch1.PARTYBRANCHCODE AS PartyBranchCode,
               partybranch1.PARTYBRANCHNAME AS PartyBranchName,
               mmhead.PARTYCONTACTPERSONID as PartyContactId,
               contact.NAME as PartyContactName,
               contact.MAILID as PartyContactMailId,
               mmhead.PARTYREFERENCENUMBER as MMHeadPartyReferenceNumber,
               mmhead.PARTYREFERENCEDATE as MMHeadPartyReferenceDate,
               mmhead.PARTYAGENTID as PartyAgentId,
               party2.PARTYCODE AS PartyAgentCode,
               party2.PARTYNAME AS PartyAgentName,
               mmhead.SUBLEDGERLINKID AS SubLedgerLinkId,
               party3.PARTYCODE AS SubLedgerLinkCode,
               party3.PARTYNAME AS SubLedgerLinkName,
               mmhead.BILLTOADDRESSID as BillToAddressId,
               address.ADDRESSLINE1 AS BillToAddressLine1,
               address.ADDRESSLINE2 AS BillToAddressLine2,
               address.ADDRESSLINE3 AS BillToAddressLine3,
               address.ADDRESSLINE4 AS BillToAddressLine4,
               address.ADDRESSLINE5 AS BillToAddressLine5,
               address.OBJECTID AS BillToAddressObjectId,
               CONVERT(VARCHAR(10),address.ZIPCODE) AS BillToAddressZipCode,
               city.CITYNAME AS BillToAddressCityName,
               country.COUNTRYNAME AS BillToAddressCountryName,
               address.STANDARDREGIONID AS BillToAddressStandardRegionId,
               region.REGIONNAME AS BillToAddressStandardRegionName,
               mmhead.SHIPTOADDRESSID as ShipToAddressId,
               address1.ADDRESSLINE1 AS ShipToAddressLine1,
               address1.ADDRESSLINE2 AS ShipToAddressLine2,
               address1.ADDRESSLINE3 AS ShipToAddressLine3,
               address1.ADDRESSLINE4 AS ShipToAddressLine4,
               address1.ADDRESSLINE5 AS ShipToAddressLine5,
               address1.OBJECTID AS ShipToAddressObjectId,
               CONVERT(VARCHAR(10),address1.ZIPCODE) AS ShipToAddressZipCode,
               city1.CITYNAME AS ShipToAddressCityName,
               country1.COUNTRYNAME AS ShipToAddressCountryName,
               address1.STANDARDREGIONID AS ShipToAddressStandardRegionId,
               region1.REGIONNAME AS ShipToAddressStandardRegionName,
               mmhead.STOREID as StoreId,
               store.STORECODE AS StoreCode,
               store.STORENAME AS StoreName,
               mmhead.FROMSTOREID as FromStoreId,
               store1.STORECODE AS FromStoreCode,
               store1.STORENAME AS FromStoreName,
               mmhead.TOSTOREID as ToStoreId,
               store2.STORECODE AS ToStoreCode,
               store2.STORENAME AS ToStoreName,
               mmhead.DEPARTMENTID as DepartmentId,
               department.DEPARTMENTCODE AS DepartmentCode,
               department.DEPARTMENTNAME AS DepartmentName,
               mmhead.ALLOCATIONID as AllocationId,
               allocation.ALLOCATIONNAME AS AllocationName,
               CAST(mmhead.TOTALQUANTITY AS DOUBLE PRECISION) as MMHeadTotalQuantity,
               CAST(mmhead.TOTALPACKS AS DOUBLE PRECISION) as MMHeadTotalPacks,
               CAST(mmhead.TOTALITEMBASICVALUE AS DOUBLE PRECISION) as MMHeadTotalItemBasicValue,
               CAST(mmhead.TOTALITEMAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlus,
               CAST(mmhead.TOTALITEMAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinus,
               CAST(mmhead.TOTALOTHERAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlus,
               CAST(mmhead.TOTALOTHERAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinus,
               CAST(mmhead.TOTALNETVALUE AS DOUBLE PRECISION) as MMHeadTotalNetValue,
               CAST(mmhead.ROUNDOFF AS DOUBLE PRECISION) as MMHeadRoundOff,
               CAST(mmhead.DOCUMENTVALUE AS DOUBLE PRECISION) as MMHeadValue,
               CAST(mmhead.DOCUMENTCOSTVALUE AS DOUBLE PRECISION) as MMHeadCostValue,
               CAST(mmhead.DOCUMENTREALISATIONVALUE AS DOUBLE PRECISION) as MMHeadRealisationValue,
               mmhead.CURRENCYID as CurrencyId,
               currency.CURRENCYCODE AS CurrencyCode,
               currency.CURRENCYDECIMAL AS CurrencyDecimal,
               CAST(mmhead.CURRENCYCONVERSION AS DOUBLE PRECISION) as MMHeadCurrencyConversion,
               CAST(mmhead.TOTALITEMBASICVALUEFC AS DOUBLE PRECISION) as MMHeadTotalItemBasicValueFC,
               CAST(mmhead.TOTAIITEMAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlusFC,
               CAST(mmhead.TOTALITEMAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinusFC,
               CAST(mmhead.TOTALOTHERAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlusFC,
               CAST(mmhead.TOTALOTHERAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinusFC,
               CAST(mmhead.TOTALNETVALUEFC AS DOUBLE PRECISION) as MMHeadTotalNetValueFC,
               CAST(mmhead.ROUNDOFFFC AS DOUBLE PRECISION) as MMHeadRoundOffFC,
               CAST(mmhead.DOCUMENTVALUEFC AS DOUBLE PRECISION) as MMHeadValueFC,
               CAST(mmhead.TOTALGROSSWEIGHT AS DOUBLE PRECISION) as MMHeadTotalGrossWeight,
               CAST(mmhead.TOTALTAREWEIGHT AS DOUBLE PRECISION) as MMHeadTotalTareWeight,
               CAST(mmhead.TOTALNETWEIGHT AS DOUBLE PRECISION) as MMHeadTotalNetWeight,
               mmhead.NOOFORIGINALCOPY as MMHeadNoOfOrginalCopy,
               mmhead.NOOFCOPYTAKEN as MMHeadNoOfCopyTaken,
               mmhead.PAYMENTTERMSID AS PaymentTermId,
               paymentterm.PAYMENTTERMCODE AS PaymentTermCode,
               paymentterm.PAYMENTTERMNAME AS PaymentTermName,
               mmhead.PAYMENTTERMSREMARKS as MMHeadPaymentTermsRemarks,
               mmhead.MODEOFPAYMENT as MMHeadModeOfPayment,
               mmhead.REMARKS as MMHeadRemarks,
               mmhead.INCHARGEID as InchargeId,
               employee.EMPLOYEECODE AS InchargeCode,
               employee.EMPLOYEENAME AS InchargeName,
               employee.PRIMARYEMAILID	AS InchargePrimaryMail,
               employee.PRIMARYMOBILE	AS InchargePrimaryMobile,
               mmhead.SPECIALINSTRUCTION as MMHeadSpecialInstruction,
               mmhead.ISACCOUNTPOST as MMHeadIsAccountPost,
               mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId,
               transactiontype.TRANSACTIONTYPECODE AS TaxTransactionTypeCode,
               transactiontype.TRANSACTIONTYPENAME AS TaxTransactionTypeName,
               mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,
               transactiontype1.TRANSACTIONTYPECODE AS DutyTransactionTypeCode,
               transactiontype1.TRANSACTIONTYPENAME AS DutyTransactionTypeName,
               transactiontype1.TRACKINGTYPE AS DutyTransactionTypeTrackingType,
               mmhead.SHIPMENTTYPE as MMHeadShipmentType,
               mmhead.TRANSPORTERID as TransporterId,
               party1.PARTYCODE AS TransporterCode,
               party1.PARTYNAME AS TransporterName,
               mmhead.VEHICLEID as VehicleId,
               vehicle.VEHICLENUMBER AS VehicleNumber,
               CAST(mmhead.VEHICLEEMPTYWEIGHT AS DOUBLE PRECISION)  as MMHeadVehicleEmptyWeight,
               CAST(mmhead.VEHICLELOADWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleLoadWeight,
               CAST(mmhead.VEHICLENETWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleNetWeight,
               mmhead.DRIVERID as DriverId,
               '' AS DriverCode,
               driver.DRIVERNAME as DriverDriverName,
               mmhead.MODEOFDELIVERY as MMHeadModeOfDelivery,
               mmhead.LRNUMBER as MMHeadLRNumber,
               mmhead.LRDATE AS MMHeadLRDate,
               mmhead.TRIPID AS MMHeadTripId,
               trip.TRIPNUMBER AS MMHeadTripNumber,
               mmhead.COUNTERSESSIONID AS MMHeadCounterSessionId,
               mmhead.DELIVERYTERMS as MMHeadDeliveryTerms,
               mmhead.DELIVERYINSTRUCTIONS as MMHeadDeliveryInstructions,
               mmhead.ISCAPITALUSE as MMHeadIsCapitalUse,
               mmhead.DOCUMENTNATURE as MMHeadNature,
               mmhead.COUNTRYID as CountryId,
               Country2.COUNTRYCODE AS CountryCode,
               Country2.COUNTRYNAME AS CountryName,
               mmhead.FROMPORTID as FromPortId,
               port.PORTNAME AS FromPortName,
               mmhead.TOPORTID as ToPortId,
               port1.PORTNAME AS ToPortName,
               mmhead.MERCHANDISERID as MerchandiserId,
               muser.USERCODE AS MerchandiserCode,
               muser.USERNAME AS MerchandiserName,
               muser.PRIMARYMAIL AS MerchandiserPrimaryMail,
               muser.PRIMARYMOBILE AS MerchandiserPrimaryMobile,
               mmhead.PARAMETERSETID as ParameterSetId,
               parameterset.PARAMETERSETCODE AS ParameterSetCode,
               parameterset.PARAMETERSETNAME AS ParameterSetName,
               mmhead.SEASON as MMHeadSeason,
               mmhead.DOCUMENTCHARGESID AS MMHeadDocumentChargesId,
               mmhead.VOUCHERID as VoucherId,
               voucher.VOUCHERNUMBER AS VoucherVoucherNumber,
               mmhead.LOTID as LotId,
               lot.LOTNUMBER AS LotLotNumber,
               mmhead.FORMSRECEIVEDSTATUS AS MMHeadFormsReceivedStatus,
               mmhead.FORMSRECEIVEDTYPE AS MMHeadFormsReceivedType,
               mmhead.FORMSRECEIVEDNUMBER AS MMHeadFormsReceivedNumber,
               mmhead.FORMSRECEIVEDDATE AS MMHeadFormsReceivedDate,
               CAST(mmhead.FORMSRECEIVEDVALUE AS DOUBLE PRECISION) as MMHeadFormsReceivedValue,
               mmhead.FORMSISSUEDSTATUS AS MMHeadFormsIssuedStatus,
               mmhead.FORMSISSUEDNUMBER AS MMHeadFormsIssuedNumber,
               mmhead.FORMSISSUEDDATE AS MMHeadFormsIssuedDate,
               CAST(mmhead.FORMSISSUEDVALUE AS DOUBLE PRECISION) as MMHeadFormsIssuedValue,
               mmhead.CREATEDBYID as MMHeadCreatedById,
               createdby.USERNAME as MMHeadCreatedByName,
               mmhead.CREATEDON AS MMHeadCreatedOn,
               mmhead.MODIFIEDBYID as MMHeadModifiedById,
               mmhead.MODIFIEDON as MMHeadModifiedOn,
               mmhead.STATUS as MMHeadStatus,
               mmhead.VERSION AS MMHeadVersion,
               mmhead.ISACCOUNTPOST AS IsAccountPosting,
               mmhead.DUTYPAIDBILLNUMBER AS MMHeadDutyPaidBillNumber,
               mmhead.DUTYPAIDBILLDATE AS MMHeadDutyPaidBillDate,
               mmhead.DUTYPAIDPARTYBRANCHID as DutyPaidPartyBranchId,
               partybranch.PARTYBRANCHCODE AS DutyPaidPartyBranchCode,
               partybranch.PARTYBRANCHNAME AS DutyPaidPartyBranchName,
               mmhead.AmendmentSlNo AS MMHeadAmendmentSlNo,
               CAST(mmhead. TotalItemGrossValue  AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValue,
               CAST(mmhead. TotalItemGrossValueFC AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValueFC,
               mmhead.TOCOUNTRYID as ToCountryId,
               country3.COUNTRYCODE AS ToCountryCode,
               country3.COUNTRYNAME AS ToCountryName,
               CAST(mmhead.DocumentRealisationValueFC AS DOUBLE PRECISION) AS MMHeadDocumentRealisationValueFC,
               mmhead.TERMSETID as TermsSetId,
               termsset.TERMSSETNAME as TermsSetName,
               mmhead.REASONID AS ReasonId,
               reason.ReasonCode as ReasonCode,
               reason.ReasonName AS ReasonName,
               mmhead.GATEENTRYID AS GateEntryId,
               gateentry.GATEENTRYNUMBER AS GateEntryNumber,
               mmhead.DESPATCHEDON as MMHeadDespatchedOn,
               mmhead.EXCISEREGISTERID AS ExciseRegisterId,
               exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,
               mmhead.EXCISEREGISTERLASTNO as MMHeadExciseRegisterLastNo,
               mmhead.STOCKPOSTING AS MMHeadStockPosting,
               mmhead.FROMQUALITYTYPE AS MMHeadFromQualityType,
               mmhead.TOQUALITYTYPE AS MMHeadToQualityType,
               mmhead.LRPAYMENTTYPE AS MMHeadLRPaymentType,
               CAST(mmhead.LRAMOUNT  AS DOUBLE PRECISION) as MMHeadLRAmount,
               mmhead.LRBILLEDNUMBER as MMHeadLRBilledNumber,
               mmhead.GENERATEALLOCATIONID AS GenerateAllocationId,
               mallocation.ALLOCATIONNAME AS GenerateAllocationName,
               mmhead.EFFECTIVEFROM AS MMHeadEffectiveFrom,
               mmhead.EFFECTIVETO AS MMHeadEffectiveTo,
               mmhead.REVISIONNUMBER AS MMHeadRevisionNumber,
               mmhead.REVISIONDATE  AS MMHeadRevisionDate,
               mmhead.REVISEDFROMDOCUMENTID AS RevisedFromDocumentId,
               mmhead.REVISEDTODOCUMENTID AS RevisedTodocumentId,
               mmhead.PRIMARYDOCUMENTID AS PrimaryDocumentId,
               mmhead.DocumentStatus AS MMHeadDocumentStatus,
               mmhead.DocumentType AS MMHeadDocumentType,
               mmhead.IsStandardBill AS MMHeadIsStandardBill,
               mmhead.IsSeparateBill AS MMHeadIsSeparateBill,
               mmhead.SHIPTOPARTYID as ShipToPartyId,
               party4.PARTYCODE as ShipToPartyCode,
               party4.PARTYNAME as ShipToPartyName,
               mmhead.SHIPTOPARTYBRANCHID AS ShipToPartyBranchId,
               partybranch2.PARTYBRANCHCODE as ShipToPartyBranchCode,
               partybranch2.PARTYBRANCHNAME as ShipToPartyBranchName,
               mmhead.ContractTypeId AS ContractTypeId,
               mgcm.GCMNAME AS ContractTypeName,
               mmhead.DOCUMENTTERMSETID as DocumentTermSetId,
               termsset1.TERMSSETNAME as DocumentTermSetName,
               mmhead.MaterialReceiptStatus AS MMHeadMaterialReceiptStatus,
               mmhead.PartyMaterialNumber As MMHeadPartyMaterialNumber,
               mmhead.PartyMaterialDate AS MMHeadPartyMaterialDate,
               mmhead.PartyAccountedNumber AS MMHeadPartyAccountedNumber,
               mmhead.PartyAccountedDate AS MMHeadPartyAccountedDate,
               mmhead.ContainerNo AS MMHeadContainerNo, 
               CAST(mmhead.CODAMOUNT AS DOUBLE PRECISION) AS MMHeadCODAmount, 
               mmhead.InsuranceId AS InsuranceId, 
               insurance.PolicyNumber AS InsurancePolicyNumber, 
               mmhead.DELIVERYTERMTYPE as DeliveryTermType,
               mmhead.COUNTRYOFFINALID as CountryOfFinalId,
               countryoffinal.COUNTRYCODE as CountryOfFinalCode,
               countryoffinal.COUNTRYNAME as CountryOfFinalName,
               mmhead.FREIGHTTYPE	as	FreightType,
               mmhead.FREIGHTREMARKS	as	FreightRemarks,
               mmhead.FINALDESTINATION	as	FinalDestination,
               mmhead.BLNUMBER	as	BlNumber,
               mmhead.BLDATE	as	BlDate,
               mmhead.SBNUMBER	as	SbNumber,
               mmhead.SBDATE	as	SbDate,
               mmhead.ARETYPE	as	AREType,
               mmhead.ARENUMBER	as	ARENumber,
               mmhead.AREDATE	as	AREDate,
               mmhead.VESSELNO	as	VesselNo,
               mmhead.PRECARRIAGE	as	PreCarriage,
               mmhead.CEXCISESEALNO	as	CExciseseAlNo,
               mmhead.BOTTLESEALNO	as	BottleSealNo,
               mmhead.CARTONDESCRIPTION	as	CartonDescription,
               mmhead.PACKDESCRIPTION	as	PackDescription,
               mmhead.CARTONMARKS	as	CartonMarks,
               mmhead.RECEIPTPLACE	as	ReceiptPlace,
               mmhead.INSURANCETYPE	as	InsuranceType,
               mmhead.OurBankid as OurBankId,
               ourbank.GCMCODE as OurBankCode,
               ourbank.GCMNAME as OurBankName,
               mmhead.PartyBankId as PartyBankId,
               partybank.GCMCODE as PartyBankCode,
               partybank.GCMNAME as PartyBankName,
               mmhead.LCID as LcId,
               tlc.LCENTRYNUMBER as LcNumber,
               mmhead.LICENSEID as LicenseId,mmhead.ISREVISION as IsRevision,mmhead.ISSUPPLEMENTARY as IsSupplementary,
               mmhead.ORIGINALDOCUMENTID as OriginalDocumentId,originaldocument.DOCUMENTNUMBER as OriginalDocumentNumber,
               mmhead.REFERENCEDOCUMENTID as ReferenceDocumentId,referencedocument.DOCUMENTNUMBER as ReferenceDocumentNumber,mmhead.EBNUMBER as EBNumber,
               mmhead.ROUTEID as RouteId,
               rt.ROUTECODE as RouteCode,
               rt.ROUTENAME as RouteName,
               CAST(mmhead.BILLVALUE AS DOUBLE PRECISION) as MMHeadBillValue,
               mmhead.EXEMPTIONID as ExemptionId,
               exmp.EXEMPTIONNUMBER as ExemptionNumber,mmhead.LEADID as LeadId,mmhead.ReservationType as ReservationType,
               mmhead.CONTACTID as ContactId,
               cont.NAME as ContactName,
               mmhead.OPENNAME as MMHeadOpenName,
               mmhead.OPENPHONE as MMHeadOpenPhone,
               mmhead.OPENMAIL as MMHeadOpenMail,
               mmhead.ADVANCEAMOUNT as MMHeadAdvanceAmount,
               mmhead.ADVANCEACCOUNTID as AdvanceAccountId,
               advacc.ACCOUNTNAME as AdvanceAccountName,
               mmhead.ADVANCEDOCUMENTID as AdvanceDocumentId,advd.DOCUMENTNUMBER as AdvanceDocumentNumber,
               mmhead.OPENGSTNO as MMHeadOpenGSTNo
               
               from 
               TMMHEAD mmhead, 
               MBIZTRANSACTIONTYPE biztransactiontype,
               MPARTYBRANCH partybranch,
               MORGANIZATIONUNIT ou,MROUTE rt,
               MPARTY party,MACCOUNT acc,
               MPARTYBRANCH partybranch1,
               MCONTACT contact,
               MADDRESS address,
               MCITY city,
               MCOUNTRY country,MCOUNTRY countryoffinal,MGCM ourbank,MGCM partybank,
               MREGION region,
               MADDRESS address1,
               MCITY city1,
               MCOUNTRY country1,
               MREGION region1,
               MINSURANCE insurance,
               MSTORE store,
               MSTORE store1,
               MSTORE store2,
               MDEPARTMENT department,
               MALLOCATION allocation,
               MCURRENCY currency,
               MPAYMENTTERM paymentterm,
               MEMPLOYEE employee,
               MTRANSACTIONTYPE transactiontype,
               MTRANSACTIONTYPE transactiontype1,
               MPARTY party1,
               MVEHICLE vehicle,
               MDRIVER driver,
               MCOUNTRY country2,
               MPORT port,
               MPORT port1,
               MUSER muser,
               MPARAMETERSET parameterset,
               TLOT lot,
               MCOUNTRY country3,
               MTERMSSET termsset,
               MEXCISEREGISTER exciseregister,
               MALLOCATION mallocation,
               MGCM mgcm,
               MPARTY party2,
               MPARTY party3,
               TVOUCHER voucher,
               TGATEENTRY gateentry,
               MREASON reason,
               MTERMSSET termsset1,
               MPARTY party4,TLC tlc,
               MPARTYBRANCH partybranch2,TMMHEAD originaldocument,TMMHEAD referencedocument,TTRIP trip,TEXEMPTION exmp,MUSER createdby,MCONTACT cont,TMMHEAD advd,MACCOUNT advacc 
               where 1=1 
               and mmhead.BizTransactionTypeId=biztransactiontype.BizTransactionTypeId 
               and mmhead.TRIPID=trip.TRIPID 
               and mmhead.EXEMPTIONID=exmp.EXEMPTIONID 
               and mmhead.ADVANCEDOCUMENTID=advd.DOCUMENTID 
               and mmhead.ADVANCEACCOUNTID=advacc.ACCOUNTID 
               and mmhead.CONTACTID=cont.CONTACTID 
               and mmhead.CREATEDBYID=createdby.USERID 
               and mmhead.DutyPaidPartyBranchId = partybranch.PartyBranchId 
               and mmhead.ORIGINALDOCUMENTID = originaldocument.DOCUMENTID 
               and mmhead.REFERENCEDOCUMENTID = referencedocument.DOCUMENTID 
               and mmhead.InsuranceId = insurance.InsuranceId 
               and mmhead.OUID = ou.OUID 
               and mmhead.PARTYID = party.PARTYID 
               and acc.accountid = party.ACCOUNTLINKID  
            --   and PARTYOU.OUID = ou.OUID  
               and mmhead.PartyBranchId = partybranch1.PartyBranchId 
               and mmhead.PARTYCONTACTPERSONID = contact.CONTACTID 
               and mmhead.BillToAddressId = address.ADDRESSID 
               and mmhead.LCID = tlc.LCID
               and mmhead.COUNTRYOFFINALID = countryoffinal.COUNTRYID 
               and mmhead.OURBANKID = ourbank.GCMID 
               and mmhead.PARTYBANKID = partybank.GCMID 

               and address.CITYID = city.CITYID 
               and address.COUNTRYID = country.COUNTRYID 
               and address.STANDARDREGIONID = region.REGIONID 
               and mmhead.SHIPTOADDRESSID = address1.ADDRESSID 
               and address1.CITYID = city1.CITYID 
               and address1.COUNTRYID = country1.COUNTRYID 
               and address1.STANDARDREGIONID = region1.REGIONID 
               and mmhead.STOREID = store.STOREID 
               and mmhead.FROMSTOREID = store1.STOREID 
               and mmhead.TOSTOREID = store2.STOREID 
               and mmhead.DEPARTMENTID = department.DEPARTMENTID 
               and mmhead.ALLOCATIONID = allocation.ALLOCATIONID 
               and mmhead.CURRENCYID = currency.CurrencyId 
               and mmhead.PAYMENTTERMSID = paymentterm.PAYMENTTERMID 
               and mmhead.ROUTEID = rt.ROUTEID 
               and mmhead.INCHARGEID = employee.EMPLOYEEID 
               and mmhead.TAXTRANSACTIONTYPEID = transactiontype.TRANSACTIONTYPEID 
               and mmhead.DUTYTRANSACTIONTYPEID = transactiontype1.TRANSACTIONTYPEID 
               and mmhead.TRANSPORTERID = party1.PARTYID 
               and mmhead.VEHICLEID = vehicle.VEHICLEID 
               and mmhead.DRIVERID = driver.DRIVERID 
               and mmhead.COUNTRYID = Country2.COUNTRYID 
               and mmhead.FROMPORTID = port.PORTID 
               and mmhead.TOPORTID = port1.PORTID 
               and mmhead.MERCHANDISERID = muser.USERID 
               and mmhead.PARAMETERSETID = parameterset.PARAMETERSETID 
               and mmhead.LOTID = lot.LOTID 
               and mmhead.TOCOUNTRYID = country3.COUNTRYID 
               and mmhead.TERMSETID = termsset.TERMSSETID 
               and mmhead.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID 
               and mmhead.GENERATEALLOCATIONID = mallocation.ALLOCATIONID 
               and mmhead.CONTRACTTYPEID = mgcm.GCMID 
               and party2.PARTYID = mmhead.PARTYAGENTID 
               and mmhead.SUBLEDGERLINKID = party3.PARTYID 
               and mmhead.VOUCHERID = voucher.VOUCHERID 
               and mmhead.GATEENTRYID = gateentry.GATEENTRYID 
               and mmhead.REASONID = reason.REASONID 
               and mmhead.DOCUMENTTERMSETID = termsset1.TERMSSETID 
               and mmhead.SHIPTOPARTYID = party4.PARTYID 
               and mmhead.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID 
               and mmhead.DOCUMENTID In(:documentid)
";
                        // As above, the name documentid pairs by position with the single value in
                        // the next array.
                        string[] paramName = { "documentid" };

                        // The head is chosen by the first returned line's DocumentId. For example,
                        // if the search lists lines of document 77 first, document 77's head is
                        // loaded.
                        object[] paramValue = { MMDetailArray[0].DocumentId };

                        
                        // The returned text replaces EntityName, and the head query then runs with
                        // that document id in place.
                        EntityName = CommonFunctionFrameDAL.ChangedByNamedParam(EntityName, paramName, paramValue);
                        
                        // If the chosen id matches no row that satisfies every inner join, the
                        // list comes back empty and nothing below runs.
                        MMHeadDTOs = GenericFrameDAL.ExceuteSelectQuery<MMHeadDTO>(EntityName, LoginDTO, -1, -1, null);
                        // As in the named path, every attachment below goes only to the first head
                        // row.
                        if (MMHeadDTOs.Count != 0)
                        {
                            // Every line from the search is attached as returned, and only its
                            // first entry's DocumentId chose the head. No further detail-line
                            // lookup runs in this path.
                            MMHeadDTOs[0].MMDetailArray = MMDetailArray;

                            // Charges are read for the same document id that chose the head, taken
                            // from the first line.
                            MMChargesArray = GetMMCharges(MMDetailArray[0].DocumentId, LoginDTO);

                            if (MMChargesArray.Count != 0)
                            {
                                // The head-level charges are assigned once here, without a loop,
                                // using the same -1 or -2 test as the named path.
                                MMHeadDTOs[0].MMChargesArray = MMChargesArray.FindAll(DTO =>
                                {
                                    // Charges carrying a real line id are ignored here. In this
                                    // path the per-line charges come from their own queries below
                                    // rather than from this list.
                                    return DTO.DocumentDetailId == -1 || DTO.DocumentDetailId == -2;
                                });
                            }

                            // This call receives the id of the loaded document, taken from the
                            // first matching line.
                            MMAddonArray = GetMMAddon(MMDetailArray[0].DocumentId, LoginDTO);

                            if (MMAddonArray.Count != 0)
                            {
                                for (int i = 0; i < MMAddonArray.Count; i++)
                                {
                                    // The filtered add-ons go to the head at index 0, and the pass
                                    // count over MMAddonArray does not change the result.
                                    MMHeadDTOs[0].MMAddonArray = MMAddonArray.FindAll(AddDTO =>
                                    {
                                        // Only add-ons with DocumentDetailId -1 or -2 stay on the
                                        // head. The rest are split among the lines further down.
                                        return AddDTO.DocumentDetailId == -1 || AddDTO.DocumentDetailId == -2;
                                    });
                                }
                            }

                            // MMDetailArray was checked to be non-empty before the head query, and
                            // it was attached unchanged, so the per-line work below runs.
                            if (MMHeadDTOs[0].MMDetailArray.Count != 0)
                            {

                                // Unlike the named path, each line's charges come from a separate
                                // query against TMMCHARGES. That query runs even when the
                                // head-level charge list was empty, so there is one database round
                                // trip per line.
                                for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                                {
                                    // EntityName is rebuilt from the literal on every pass,
                                    // because the previous pass's replacements changed the text,
                                    // including the removal of the :documentid placeholder.
                                    EntityName = "";
                                    // TMMCHARGES is inner-joined to its formula, charge detail,
                                    // accounts, charge element, currency and user rows, so a
                                    // charge appears only when every one of those references
                                    // resolves. Amounts come back as DOUBLE PRECISION. The last
                                    // condition holds the :documentid placeholder that the two
                                    // replacements below rewrite.
                                    EntityName = @"Select 
               A.DOCUMENTCHARGESID	as	MMChargesId,
               A.DOCUMENTID	as	DocumentId,
               A.DOCUMENTDETAILID	as	DocumentDetailId,
               A.SLNO	as	MMChargesSlNo,
               A.FORMULAID	as	FormulaId,
               B.FORMULACODE	as	FormulaCode,
               B.FORMULANAME	as	FormulaName,
               B.EXPRESSION	as	FormulaExpression,
               CAST(A.INPUTVALUE AS DOUBLE PRECISION)	as	MMChargesInputValue,
               A.INPUTTYPE	as	MMChargesInputType,
               CAST(A.CALCULATEDON	AS DOUBLE PRECISION) as	MMChargesCalculatedOn,
               CAST(A.CALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesCalculatedValue,
               CAST(A.AMOUNTPLUS	AS DOUBLE PRECISION) as	MMChargesAmountPlus,
               CAST(A.AMOUNTMINUS	AS DOUBLE PRECISION) as	MMChargesAmountMinus,
               A.CHARGEDETAILID	as	ChargeDetailId,
               C.FORMULAID	as	ChargeDetailFormulaId,
               D.FORMULACODE	as	ChargeDetailFormulaCode,
               D.FORMULANAME	as	ChargeDetailFormulaName,
               D.EXPRESSION	as	ChargeDetailFormulaExpression,
               D.PRINTINGNAME	as	ChargeDetailFormulaPrintingName,
               C.CHARGENATURE	as	ChargeDetailChargeNature,
               C.OPERATIONTYPE	as	ChargeDetailOperationType,
               C.PARTYACCOUNTTYPE	as	ChargeDetailPartyAccountType,
               C.PARTYLINKTYPE	as	ChargeDetailPartyLinkType,
               C.PARTYACCOUNTID	as	ChargeDetailPartyAccountId,
               E.ACCOUNTCODE	as	ChargeDetailPartyAccountCode,
               E.ACCOUNTNAME	as	ChargeDetailPartyAccountName,
               E.BILLALLOCATIONTYPE	as	ChargeDetailPartyAccountBillAllocationType,
               C.CONTRAACCOUNTTYPE	as	ChargeDetailContraAccountType,
               C.CONTRAACCOUNTID	as	ChargeDetailContraAccountId,
               F.ACCOUNTCODE	as	ChargeDetailContraAccountCode,
               F.ACCOUNTNAME	as	ChargeDetailContraAccountName,
               F.BILLALLOCATIONTYPE	as	ChargeDetailContraAccountBillAllocationType,
               C.INPUTTYPE 	as	ChargeDetailInputType,
               CAST(C.DEFAULTMINIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMinimumValue,
               CAST(C.DEFAULTMAXIMUMVALUE	AS DOUBLE PRECISION) as	ChargeDetailDefaultMaximumValue,
               CAST(C.INCLUDEINCOST	AS DOUBLE PRECISION) as	ChargeDetailIncludeInCost,
               C.INCLUDEINREALISATION	as	ChargeDetailIncludeInRealisation,
               C.DEPENDSONCHARGEELEMENT	as	ChargeDetailDependsOnChargeElementId,
               G.CHARGEELEMENTCODE	as	ChargeDetailDependsOnChargeElementCode,
               G.CHARGEELEMENTNAME	as	ChargeDetailDependsOnChargeElementName,
               G.FORMULAID	as	ChargeDetailDependsOnChargeElementFormulaId,
               H.FormulaName	as	ChargeDetailDependsOnChargeElementFormulaName,
               H.EXPRESSION	as	ChargeDetailDependsOnChargeElementFormulaExpression,
               CAST(A.FCCALCULATEDVALUE	AS DOUBLE PRECISION) as	MMChargesFCCalculatedValue,
               A.CURRENCYID	as	CurrencyId,
               I.CURRENCYCODE	as	CurrencyCode,
               I.CURRENCYNAME	as	CurrencyName,
               CAST(A.CURRENCYCONVERSION	AS DOUBLE PRECISION) as	MMChargesCurrencyConversion,
               A.PARTYACCOUNTID	as	PartyAccountId,
               J.ACCOUNTCODE	as	PartyAccountCode,
               J.ACCOUNTNAME	as	PartyAccountName,
               A.CONTRAACCOUNTID	as	ContraAccountId,
               K.ACCOUNTCODE	as	ContraAccountCode,
               K.ACCOUNTNAME	as	ContraAccountName,
               A.REASON	as	MMChargesReason,
               A.REMARKS	as	MMChargesRemarks,
               A.PERSONID	as	PersonId,
               L.USERCODE	as	PersonCode,
               L.USERNAME	as	PersonName
               FROM
               TMMCHARGES A,
               MFORMULA B,
               MCHARGEDETAIL C,
               MFORMULA D,
               MACCOUNT E,
               MACCOUNT F,
               MCHARGEELEMENT G,
               MFORMULA H,
               MCURRENCY I,
               MACCOUNT J,
               MACCOUNT K,
               MUSER L
               WHERE 1=1
               AND A.FORMULAID = B.FORMULAID
               AND A.CHARGEDETAILID = C.CHARGEDETAILID
               AND C.FORMULAID = D.FORMULAID
               AND C.PARTYACCOUNTID = E.ACCOUNTID
               AND C.CONTRAACCOUNTID = F.ACCOUNTID
               AND C.DEPENDSONCHARGEELEMENT = G.CHARGEELEMENTID 
               and G.FORMULAID = H.FORMULAID
               and A.CURRENCYID = I.CURRENCYID
               and A.PARTYACCOUNTID = J.ACCOUNTID
               and A.CONTRAACCOUNTID = K.ACCOUNTID
               and A.PERSONID = L.USERID  
               and A.DOCUMENTID in (:documentid) 
";


                                    // This replacement needs the query to end with exactly the
                                    // text and A.DOCUMENTID in (:documentid), with the same case
                                    // and spacing. If that text is changed, Replace finds nothing,
                                    // no line filter is added, and every line receives all of the
                                    // document's charges. For MMDetailId 501, the result is and
                                    // A.DOCUMENTDETAILID =501 and A.DOCUMENTID in (:documentid).
                                    EntityName = EntityName.Replace("and A.DOCUMENTID in (:documentid)", "and A.DOCUMENTDETAILID =" + MMHeadDTOs[0].MMDetailArray[i].MMDetailId.ToString() + " and A.DOCUMENTID in (:documentid)");

                                    // The placeholder is filled by plain text replacement, not by
                                    // ChangedByNamedParam. With DocumentId 77 the condition
                                    // becomes and A.DOCUMENTID in (77). The order matters: this
                                    // must run after the line filter is inserted, because that
                                    // insertion looks for the placeholder text.
                                    EntityName = EntityName.Replace(":documentid", MMDetailArray[0].DocumentId.ToString());

                                    // The query's rows become this line's MMChargesArray directly,
                                    // replacing any list the line search had set on it.
                                    MMHeadDTOs[0].MMDetailArray[i].MMChargesArray = GenericFrameDAL.ExceuteSelectQuery<MMChargesDTO>(EntityName, LoginDTO, -1, -1, null);
                                }
                                // Add-ons, unlike the charges in this path, are still split from
                                // the single MMAddonArray fetched above.
                                if (MMAddonArray.Count != 0)
                                {
                                    for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                                    {
                                        // As before, the lambda runs inside this pass, so
                                        // MMDetailArray[i] is the line being filled.
                                        MMHeadDTOs[0].MMDetailArray[i].MMAddonArray = MMAddonArray.FindAll(AddonDTO =>
                                        {
                                            // A line receives the add-ons whose DocumentDetailId
                                            // equals its MMDetailId, just as in the named path.
                                            return (AddonDTO.DocumentDetailId != -1 || AddonDTO.DocumentDetailId != -2) && AddonDTO.DocumentDetailId == MMHeadDTOs[0].MMDetailArray[i].MMDetailId;
                                        });
                                    }
                                }
                            }

                            // This is the same credit-limit override as in the named path, applied
                            // to the head chosen by the first line. A PartyId of -1 keeps the
                            // account-level limit from the head query.
                            if (MMHeadDTOs[0].PartyId != -1)
                            {
                                // For example, a head with PartyId 12 in OUId 3 produces where
                                // pao.PARTYID=12 and pao.OUID=3.
                                string SQLQuery = "select CAST(pao.CREDITLIMIT AS DOUBLE PRECISION) as PartyOUCreditLimit from MPARTYACCOUNTOU pao where pao.PARTYID=" + MMHeadDTOs[0].PartyId.ToString() + " and pao.OUID=" + MMHeadDTOs[0].OUId.ToString();
                                List<PartyOUDTO> PartyOUDTOs = GenericFrameDAL.ExceuteSelectQuery<PartyOUDTO>(SQLQuery, LoginDTO, -1, -1, null);

                                // When no party-OU row exists, the limit from MACCOUNT stays.
                                // Otherwise the first returned row supplies the value.
                                if (PartyOUDTOs.Count != 0)
                                {
                                    // The double-precision result is converted to a decimal for
                                    // CreditLimit.
                                    MMHeadDTOs[0].CreditLimit = Convert.ToDecimal(PartyOUDTOs[0].PartyOUCreditLimit);
                                }

                            }
                        }

                    }

                }

                // Returns the list from whichever path ran. It holds either no rows or the head
                // query's rows, with children and the credit limit attached only to the first row.
                return MMHeadDTOs;
            }
            catch (Exception Ex)
            {
                // Any exception from the queries or the helper methods is rethrown to the caller,
                // so no partly built list is returned. The finally block still runs.
                throw Ex;
            }
            finally
            {
                // Runs after the return or the rethrow and clears the local references to the two
                // helpers created for this call.
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }

        }
    }
}
