/*
 * Reads one document header from TMMHEAD, with its descriptive lookups, plus the detail lines
 * found for a given item, store, party and quantity. First, the requested business transaction
 * type's selection settings are turned into a comma-separated list of transaction type ids, taken
 * from a class, a subclass or a single type. That list goes to GetLoadNewSelectedItemAndQty along
 * with the login's WorkOUId and the caller's store, item, party and quantity. The DocumentId of
 * the first detail line it returns picks the header to query. The detail lines are then hung on
 * the first header row, and that list is returned.
 */
using TalraVia.DTO.MMHead;
using TalraVia.CustomCode.MMHead;
using System.Collections.Generic;
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AdminDAL.CustomeCode.BizTransactionType;
using Evrenia.AdminDAL.DTO.BIZTransactionType;


namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {

        /// <summary>
        /// Returns either an empty list, when no detail lines are found, or the header rows read
        /// for the first detail line's document, with every detail line attached to the first of
        /// them. BizTransactionTypeId is used twice: once to look up which transaction types may be
        /// selected from, and again as a direct argument to the detail lookup. LoginDTO is passed
        /// to every data call and also supplies WorkOUId, so it must be set. ItemId is a string and
        /// is passed to the detail lookup unchanged.
        /// </summary>
        public List<MMHeadDTO> GetLoadSelectedItemAndQty(int BizTransactionTypeId, int StoreId, string ItemId, int PartyId, double Qty, LoginDTO LoginDTO)
        {
            // Each call builds its own helper objects, so no state is shared between calls. The
            // finally block drops these references on every exit path.
            BizTransactionTypeDAL _BizTransactionTypeDAL = new BizTransactionTypeDAL();
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // _strDocId will hold the single document id used to filter the header query.
                // _strBiztransactiontypeId collects the selectable transaction type ids.
                string strSqlQuery = "";
                string _strDocId = "";
                string _strBiztransactiontypeId = "";

                List<BIZTransactionTypeSelectionDTO> _BIZTransactionTypeSelectionDTO = new List<BIZTransactionTypeSelectionDTO>();
                List<BIZTransactionTypeIdDTO> _BIZTransactionTypeIdDTO = new List<BIZTransactionTypeIdDTO>();
                // Only the first row of the selection settings is ever read. Any further rows have
                // no effect on which transaction type ids are collected.
                _BIZTransactionTypeSelectionDTO = _BizTransactionTypeDAL.GetBizTransactionTypeSelectionDetails(BizTransactionTypeId, LoginDTO);
                // This count check protects the [0] index below. With no selection row, no id
                // lookup runs and the id list stays as created.
                if (_BIZTransactionTypeSelectionDTO.Count != 0)
                {
                    // SelectionFromType chooses which of the three selection ids is sent to
                    // GetBizTransactionTypeBasedOnSelection. The other two argument positions are
                    // filled with -1. A value other than 0, 1 or 2 matches no branch, so the id
                    // list is left empty and the loop below does not run.
                    if (_BIZTransactionTypeSelectionDTO[0].SelectionFromType == 0) //class
                    {
                        // In this case SelectionBizTransactionClassId goes in the first position,
                        // and the subclass and type positions get -1.
                        _BIZTransactionTypeIdDTO = _BizTransactionTypeDAL.GetBizTransactionTypeBasedOnSelection(_BIZTransactionTypeSelectionDTO[0].SelectionBizTransactionClassId, -1, -1, LoginDTO);
                    }
                    else if (_BIZTransactionTypeSelectionDTO[0].SelectionFromType == 1) //subclass
                    {
                        // In this case SelectionBizTransactionSubClassId goes in the second
                        // position, and the other two positions get -1.
                        _BIZTransactionTypeIdDTO = _BizTransactionTypeDAL.GetBizTransactionTypeBasedOnSelection(-1, _BIZTransactionTypeSelectionDTO[0].SelectionBizTransactionSubClassId, -1, LoginDTO);
                    }
                    else if (_BIZTransactionTypeSelectionDTO[0].SelectionFromType == 2) //transactiontype
                    {
                        // In this case SelectionBizTransactionId goes in the third position, and
                        // the class and subclass positions get -1.
                        _BIZTransactionTypeIdDTO = _BizTransactionTypeDAL.GetBizTransactionTypeBasedOnSelection(-1, -1, _BIZTransactionTypeSelectionDTO[0].SelectionBizTransactionId, LoginDTO);
                    }
                }
                // When no ids came back, the string keeps its initial value and is passed to the
                // detail lookup as it is.
                if (_BIZTransactionTypeIdDTO.Count != 0)
                {
                    // Joins the ids in list order, separated by commas, with no spaces. For
                    // example, ids 12, 15 and 19 give "12,15,19", and a single id 7 gives "7".
                    // Duplicate ids are kept as they are.
                    for (int _inti = 0; _inti < _BIZTransactionTypeIdDTO.Count; _inti++)
                    {
                        // The first id is written without a leading comma. Every later id is
                        // appended after one.
                        if (_inti == 0)
                        {
                            _strBiztransactiontypeId = Convert.ToString(_BIZTransactionTypeIdDTO[_inti].BizTransactionTypeId);
                        }
                        else
                        {
                            // The string is rebuilt on each pass, so the cost grows with the
                            // number of ids. That is acceptable for the short lists a selection
                            // lookup returns.
                            _strBiztransactiontypeId = _strBiztransactiontypeId + "," + Convert.ToString(_BIZTransactionTypeIdDTO[_inti].BizTransactionTypeId);
                        }
                    }

                }
                List<MMDetailDTO> _MMDetailDTO = new List<MMDetailDTO>();
                // The detail lines come from GetLoadNewSelectedItemAndQty. Its first argument is
                // the login's WorkOUId, not anything the caller passed. Its other arguments are
                // the caller's store, transaction type, item, party and quantity, plus the
                // comma-separated id list built above. The check that follows relies only on how
                // many lines this call returns.
                _MMDetailDTO = GetLoadNewSelectedItemAndQty(LoginDTO.WorkOUId, StoreId, BizTransactionTypeId, ItemId, PartyId, Qty, _strBiztransactiontypeId, LoginDTO);
                // Only the first detail line's DocumentId is used to choose the header, so all the
                // returned lines are treated as belonging to that one document. If the detail
                // lookup returns no lines, an empty list is returned.
                if (_MMDetailDTO.Count == 0)
                {
                    return new List<MMHeadDTO>();
                }
                // Convert.ToString turns the first line's DocumentId into text for the IN filter.
                // DocumentIds on later lines are never read, so a mix of documents among the lines
                // is not detected.
                _strDocId = Convert.ToString(_MMDetailDTO[0].DocumentId);
                // The query selects every header column under the alias it is returned by. Money,
                // quantity and weight columns are cast to DOUBLE PRECISION, and zip codes are
                // converted to VARCHAR(10). Some lookup tables appear several times under
                // different aliases. MPARTY is party for the main party, party1 for the
                // transporter, party2 for the agent, party3 for the subledger link and party4 for
                // the ship-to party. MADDRESS is address for bill-to and address1 for ship-to,
                // each with its own city, country and region.
                strSqlQuery = @"Select 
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

                // "documentid" names the :documentid placeholder in the query's final IN clause.
                // _values supplies its replacement at the same index.
                string[] _param = { "documentid" };
               
                // Wraps the id in single quotes and turns each comma into a closing quote, a comma
                // and an opening quote. For example, "57" becomes "'57'", and "5,6" would become
                // "'5','6'". Since _strDocId comes from one DocumentId, it normally yields a
                // single quoted value.
                object[] _values = { "'" + _strDocId.Replace(",", "','") + "'" };
                // The parameter names and values are handed to ChangedByNamedParam. Its returned
                // string replaces the query text, and that text is what gets executed.
                strSqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(strSqlQuery, _param, _values);
                List<MMHeadDTO> list = new List<MMHeadDTO>();
                // Every table is joined by an equality in the WHERE clause, with no outer joins.
                // So the header comes back only when each referenced key, such as trip, voucher,
                // lot or route, matches a row in its table. The result is cast through object to
                // List<MMHeadDTO>, so the cast throws InvalidCastException if the returned object
                // is of a different type.
                list = (List<MMHeadDTO>)(object)_IGenericFrameDAL.ExceuteSelectQuery<MMHeadDTO>(strSqlQuery, LoginDTO, -1, -1, null);
                // The full detail list is placed on the first header only. Any further header rows
                // returned for the same id keep whatever MMDetailArray the query mapping gave
                // them.
                list[0].MMDetailArray = _MMDetailDTO;

                // The returned list holds the header rows, with the detail lines attached to the
                // first one.
                return list;
                   
            }

            catch (Exception Ex)
            {
                // Any exception from the selection lookups, the detail lookup or the header query
                // reaches the caller. A partly filled list is never returned.
                throw Ex;
            }
            

            finally
            {
                // Runs after both the return and the rethrow. It only clears these local
                // references and makes no other call on the objects.
                _BizTransactionTypeDAL = null;
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
    }
}
