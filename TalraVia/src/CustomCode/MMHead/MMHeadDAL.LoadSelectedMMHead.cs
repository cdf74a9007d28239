/*
 * Loads one MM document head by its DocumentId, together with its lookups, and then attaches its
 * charges, add-ons, detail lines and party credit data. One large SELECT is built first, and the
 * document id is put into it through the framework's named-parameter helper. For Oracle the SQL
 * Server-only zip-code conversion is rewritten, and the query then runs through the
 * NHibernate-based generic DAL. When a head row comes back, charges and add-ons are fetched once
 * for the whole document and split between the head and each detail line by DocumentDetailId. The
 * party's OU credit limit, closing balance and branch GST number follow, and all of this
 * enrichment goes onto the first returned head.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
         /// <summary>
        /// This function is used to Get Load Selected MMHead 
        /// </summary>
        /// <param name="DocumentId">DO Id </param>
        /// <param name="BizTransactionTypeId">BizTransactionTypeId</param> 
        /// <param name="LoginDTO">LoginDTO</param>
        public List<MMHeadDTO> GetLoadSelectedMMHead(int DocumentId, int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, LoginDTO LoginDTO)
        {
            // Both helpers are created fresh on every call and are only referenced locally; the
            // finally block drops both references whether the method returns normally or throws.
            IGenericFrameDAL TmpGenericFrameNHibernateDAL = new GenericNhibernateFrameDAL();
            // This helper is used only to merge the document id into the command text before the
            // query runs.
            ICommonFunctionFrameDAL libCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string TmpCommandText = "";
                // Both lists start empty and are replaced only when the head query returns a row.
                // Their Count is what later decides whether the head-level and detail-level
                // splitting runs at all, so an empty result from either fetch leaves the matching
                // arrays untouched.
                List<MMChargesDTO> TmpMMChargesDTO = new List<MMChargesDTO>();
                // Add-ons follow the same pattern as charges: one fetch for the whole document,
                // then a split into head-level entries and per-detail-line entries by
                // DocumentDetailId.
                List<MMAddonDTO> TmpMMAddonDTO = new List<MMAddonDTO>();

                // Every table is joined through comma syntax with equality conditions in WHERE, so
                // each is an inner join. Every reference column on the head must match an existing
                // row, and so must the address city, country and region and the party's linked
                // account, or the document returns no row at all. For example, a PartyId of -1,
                // which later code treats as no party, still needs a matching MPARTY row for the
                // document to be found. Amount, quantity and weight columns are cast to DOUBLE
                // PRECISION. ISACCOUNTPOST is selected twice, as MMHeadIsAccountPost and as
                // IsAccountPosting.
                TmpCommandText = @"Select 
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
                //for performance change the query for  'IN'
                string[] TmpStringArray = new string[1] { "documentid"};
                // The placeholder name "documentid" and its value travel as parallel arrays, so
                // index 0 of one pairs with index 0 of the other. The name must match the
                // ":documentid" marker inside the IN clause of the query.
                object[] TmpObjectArray = new object[1] { DocumentId};
                // The helper returns new command text, and that text is what runs. No separate
                // parameter collection is passed to ExceuteSelectQuery, so the document id must
                // already be part of the SQL by the time the query executes.
                TmpCommandText = libCommonFunctionFrameDAL.ChangedByNamedParam(TmpCommandText, TmpStringArray, TmpObjectArray);

                // Only the zip-code conversions use SQL Server-specific syntax, so only those are
                // rewritten for Oracle. The CAST ... AS DOUBLE PRECISION expressions are left as
                // they are for both database types.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Replace needs an exact text match, so this search string must stay identical
                    // to the bill-to zip code expression in the query, with no spaces inside
                    // CONVERT(...). If the query text is edited and the strings drift apart, the
                    // Oracle rewrite silently stops happening.
                    TmpCommandText = TmpCommandText.Replace("CONVERT(VARCHAR(10),address.ZIPCODE)", "to_char(address.ZIPCODE)");
                    // This is the same rewrite for the ship-to address alias (address1); it has to
                    // stay in step with its line in the select list in the same way.
                    TmpCommandText = TmpCommandText.Replace("CONVERT(VARCHAR(10),address1.ZIPCODE)", "to_char(address1.ZIPCODE)");
                }
                // The column aliases in the select list carry the same names as the MMHeadDTO
                // properties that the code reads back below, such as BizTransactionTypeId, OUId,
                // StoreId, PartyId, PartyBranchId and MMHeadPeriodId. Renaming an alias breaks
                // that pairing.
                List<MMHeadDTO> MMHeadDTOs = TmpGenericFrameNHibernateDAL.ExceuteSelectQuery<MMHeadDTO>(TmpCommandText, LoginDTO, -1, -1);
                // If no head row matches the document id, or one of the inner joins drops it, the
                // empty list is returned at once. No charges, add-ons, details or party queries
                // run in that case.
                if (MMHeadDTOs.Count != 0)
                {
                    //To get MMCharges
                    TmpMMChargesDTO = GetMMCharges(DocumentId, LoginDTO);
                    // Charges whose DocumentDetailId is -1 or -2 belong to the document as a whole
                    // and are placed on the first head. For example, with charge DocumentDetailIds
                    // -1, -2, 15 and 16, the head receives the first two, and the entries for 15
                    // and 16 are left for the detail lines further down.
                    if (TmpMMChargesDTO.Count != 0)
                    {
                        for (int i = 0; i < MMHeadDTOs.Count; i++)
                        {
                            MMHeadDTOs[0].MMChargesArray = TmpMMChargesDTO.FindAll(DTO => DTO.DocumentDetailId == -1 || DTO.DocumentDetailId == -2);
                        }
                    }

                    //To get MMAddon
                    TmpMMAddonDTO = GetMMAddon(DocumentId, LoginDTO);
                    // Add-ons are split in the same way: entries with DocumentDetailId -1 or -2
                    // become the head's MMAddonArray, and all others wait for the detail-line
                    // matching.
                    if (TmpMMAddonDTO.Count != 0)
                    {
                        for (int j = 0; j < TmpMMAddonDTO.Count; j++)
                        {
                            MMHeadDTOs[0].MMAddonArray = TmpMMAddonDTO.FindAll(AddDTO => AddDTO.DocumentDetailId == -1 || AddDTO.DocumentDetailId == -2 );
                        }
                    }
                    // The detail lines are loaded using the head row's own BizTransactionTypeId,
                    // OUId and StoreId together with the caller's DocumentId, BizTransactionTypeId
                    // and PartyId. Charges and add-ons are fetched before this call so that the
                    // per-line split below can reuse the same lists without querying again.
                    MMHeadDTOs[0].MMDetailArray = GetLoadNewSelectedMMDetail(MMHeadDTOs[0].BizTransactionTypeId, MMHeadDTOs[0].OUId, MMHeadDTOs[0].StoreId, DocumentId, BizTransactionTypeId, PartyId, LoginDTO);
                    // The per-line splitting and the credit limit, closing balance and GST lookups
                    // all sit inside this check. A document with no detail lines is returned with
                    // only its head fields and head-level charges and add-ons filled in.
                    if (MMHeadDTOs[0].MMDetailArray.Count != 0)
                    {

                        // This is skipped when the document has no charges, which leaves each
                        // detail line's MMChargesArray as GetLoadNewSelectedMMDetail returned it.
                        if (TmpMMChargesDTO.Count != 0)
                        {
                            for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                            {
                                MMHeadDTOs[0].MMDetailArray[i].MMChargesArray = TmpMMChargesDTO.FindAll(ChargesDTO => (ChargesDTO.DocumentDetailId != -1 || ChargesDTO.DocumentDetailId != -2) && ChargesDTO.DocumentDetailId == MMHeadDTOs[0].MMDetailArray[i].MMDetailId);
                            }

                        }

                        // This is skipped when the document has no add-ons, which leaves each
                        // detail line's MMAddonArray as the detail loader returned it.
                        if (TmpMMAddonDTO.Count != 0)
                        {
                            for (int i = 0; i < MMHeadDTOs[0].MMDetailArray.Count; i++)
                            {
                                // Each detail line receives the add-ons whose DocumentDetailId
                                // equals its MMDetailId, matched in the same way as the charges
                                // above.
                                MMHeadDTOs[0].MMDetailArray[i].MMAddonArray = TmpMMAddonDTO.FindAll(AddonDTO => (AddonDTO.DocumentDetailId != -1 || AddonDTO.DocumentDetailId != -2) && AddonDTO.DocumentDetailId == MMHeadDTOs[0].MMDetailArray[i].MMDetailId);
                            }

                        }
                        //To Get Party's OU Limit in Monetary Tran;
                        if (MMHeadDTOs[0].PartyId != -1)
                        {
                            // The party and OU ids are concatenated into the SQL as integers. This
                            // OU-level limit replaces the CreditLimit already filled from MACCOUNT
                            // in the head query, but only when a matching MPARTYACCOUNTOU row
                            // exists.
                            string TmpCmd = "select CAST(pao.CREDITLIMIT AS DOUBLE PRECISION) as PartyOUCreditLimit,pao.CREDITALLOWED as PartyOUCreditAllowed  from MPARTYACCOUNTOU pao where pao.PARTYID=" + MMHeadDTOs[0].PartyId + " and pao.OUID=" + MMHeadDTOs[0].OUId;
                            // Only the first returned row is used below, so if a party has several
                            // rows for the same OU, the rest are ignored.
                            List<Evrenia.AccountsDAL.DTO.PartyOU.PartyOUDTO> TmpPartyOUDTO = TmpGenericFrameNHibernateDAL.ExceuteSelectQuery<Evrenia.AccountsDAL.DTO.PartyOU.PartyOUDTO>(TmpCmd, LoginDTO, -1, -1);
                            // When the party has no row for this OU, CreditLimit keeps the
                            // MACCOUNT value from the head query, and CreditLimitApplicable keeps
                            // whatever the DTO already held.
                            if (TmpPartyOUDTO.Count != 0)
                            {
                                // The double read from the database is converted to decimal here
                                // because the head's CreditLimit field is assigned through
                                // Convert.ToDecimal.
                                MMHeadDTOs[0].CreditLimit = Convert.ToDecimal(TmpPartyOUDTO[0].PartyOUCreditLimit);
                                // This records whether credit is allowed for the party in this OU,
                                // alongside the limit just set.
                                MMHeadDTOs[0].CreditLimitApplicable = TmpPartyOUDTO[0].PartyOUCreditAllowed;

                            }

                            //To Get Closing Balance

                            string TmpPostCmd = "select CAST(CLOSING AS DOUBLE PRECISION) as AccountPostClosing from TACCOUNTPOST where ACCOUNTID=(select ACCOUNTLINKID from MPARTY where PARTYID=" + MMHeadDTOs[0].PartyId + ") and PERIODID=" + MMHeadDTOs[0].MMHeadPeriodId + " and OUID=" + MMHeadDTOs[0].OUId;
                            // The closing balance is read from TACCOUNTPOST for the document's own
                            // period and OU, with ACCOUNTID taken from the party's ACCOUNTLINKID.
                            List<Evrenia.AccountsDAL.DTO.AccountPost.AccountPostDTO> ListAccountPostDTOs = TmpGenericFrameNHibernateDAL.ExceuteSelectQuery<Evrenia.AccountsDAL.DTO.AccountPost.AccountPostDTO>(TmpPostCmd, LoginDTO, -1, -1);
                            // When no posting row exists for that account, period and OU,
                            // ClosingBalance is left unchanged rather than set to zero.
                            if (ListAccountPostDTOs.Count > 0)
                            {
                                // The first posting row's closing value is taken as the balance.
                                MMHeadDTOs[0].ClosingBalance = ListAccountPostDTOs[0].AccountPostClosing;
                            }
                        }
                        // A PartyBranchId of -1 skips the GST lookup, so PartyGSTNumber keeps its
                        // value from before this point.
                        if (MMHeadDTOs[0].PartyBranchId != -1)
                        {
                            // Addresses are filtered by a fixed OBJECTTYPEID together with
                            // OBJECTID equal to the party branch id, so only addresses stored
                            // against that branch are considered. The GSTIN column is aliased to
                            // AddressGSTIn so that it maps onto AddressDTO.
                            string TmpAddresscmd = "Select GSTIN as AddressGSTIn from MADDRESS where OBJECTTYPEID=-1899999839 and OBJECTID=" + MMHeadDTOs[0].PartyBranchId;
                            // Several addresses may match the branch, and only the first row
                            // returned is used.
                            List<Evrenia.FrameworkDAL.DTO.Address.AddressDTO> TmpAddressDTO = TmpGenericFrameNHibernateDAL.ExceuteSelectQuery<Evrenia.FrameworkDAL.DTO.Address.AddressDTO>(TmpAddresscmd, LoginDTO, -1, -1);
                            if (TmpAddressDTO.Count != 0)
                            {
                                // The GSTIN from that first address becomes the party GST number
                                // on the head.
                                MMHeadDTOs[0].PartyGSTNumber = TmpAddressDTO[0].AddressGSTIn;
                            }
                        }
                    }
                }

                // The full list from the head query is returned. Charges, add-ons, details, credit
                // and GST data are attached only to its first element.
                return MMHeadDTOs;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {

                // These lines run on both the normal and the exceptional exit and clear the two
                // local helper references created at the start of the method.
                TmpGenericFrameNHibernateDAL = null;
                libCommonFunctionFrameDAL = null;
            }
        }
    }
}
