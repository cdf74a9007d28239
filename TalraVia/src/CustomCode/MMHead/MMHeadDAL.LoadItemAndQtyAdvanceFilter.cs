/*
 * Loads an MMHead record together with its detail rows for an advance filter by store, item, party
 * and quantity. It first looks up the selection settings of the given business transaction type
 * and reads the first settings row. That row's source kind (class, subclass or single type)
 * decides which business transaction types are fetched, and their ids are joined into a
 * comma-separated list. The list goes, with store, item, party, quantity and the working OU from
 * the login, to GetLoadNewSelectedItemAndQtyAdvanceFilter, and the first detail row it returns
 * supplies the document id. That id is bound into a large SELECT over TMMHEAD and its master
 * tables, and the detail list is attached to the first head row before the list is returned. The
 * detail lookup must run before the head query, because the head query's only filter comes from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AdminDAL.CustomeCode.BizTransactionType;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Data.SqlClient;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// BizTransactionTypeId is used twice: to read the selection settings and again as a plain
        /// argument to the detail lookup. StoreId, ItemId, PartyId, Qty and CriteriaDTO are only
        /// passed through to that lookup, and the OU comes from LoginDTO.WorkOUId rather than from
        /// a parameter. LoginDTO is handed to every call made here. In the normal path the result
        /// is the list produced by the head query, and the detail rows are attached to its first
        /// element only.
        /// </summary>
        public List<MMHeadDTO> GetLoadSelectedItemAndQtyAdvanceFilter(Int32 BizTransactionTypeId, Int32 StoreId, string ItemId, Int32 PartyId, double Qty, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Three helper objects are created per call. They serve the selection lookups, the
            // query run and the named-parameter substitution, and the finally block drops the
            // references whether the method returns or throws.
            BizTransactionTypeDAL bizTransactionTypeDAL = new BizTransactionTypeDAL();
            IGenericFrameDAL frameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // sqlCommand gets the literal SELECT text and is then replaced by the result of
                // the named-parameter substitution. MMHeadId gets the document id taken from the
                // first detail row. BizTctyId collects the comma-joined transaction type ids and
                // stays empty when no types are found.
                string sqlCommand = "";
                string MMHeadId = ""; string BizTctyId = "";
                // Both lists start empty, so the later Count checks still work when the selection
                // lookup returns nothing or names a source kind not handled below.
                List<BIZTransactionTypeSelectionDTO> transactionTypeSelectionDTO = new List<BIZTransactionTypeSelectionDTO>();
                List<BIZTransactionTypeIdDTO> bizTransactionTypeIdDTO = new List<BIZTransactionTypeIdDTO>();

                // Only element 0 of the returned settings is read further down. Any extra rows for
                // the same transaction type have no effect on this method.
                transactionTypeSelectionDTO = bizTransactionTypeDAL.GetBizTransactionTypeSelectionDetails(BizTransactionTypeId, LoginDTO);
                // With no settings rows, bizTransactionTypeIdDTO stays the empty list created
                // above. The concatenation is then skipped and the detail lookup receives an empty
                // type list.
                if (transactionTypeSelectionDTO.Count != 0)
                {
                    // SelectionFromType chooses which id from the settings row filters the type
                    // lookup: 0 uses the class id, 1 the subclass id and 2 a single transaction
                    // id. In each call the two positions not used get -1. Any other value matches
                    // none of the branches and leaves the type list empty.
                    if (transactionTypeSelectionDTO[0].SelectionFromType == 0)
                    {
                        // Class-based selection: the class id goes in the first argument position
                        // and the other two positions are -1.
                        bizTransactionTypeIdDTO = bizTransactionTypeDAL.GetBizTransactionTypeBasedOnSelection(transactionTypeSelectionDTO[0].SelectionBizTransactionClassId, -1, -1, LoginDTO);
                    }
                    else if (transactionTypeSelectionDTO[0].SelectionFromType == 1)
                    {
                        // Subclass-based selection: the subclass id goes in the second position,
                        // with -1 in the first and third.
                        bizTransactionTypeIdDTO = bizTransactionTypeDAL.GetBizTransactionTypeBasedOnSelection(-1, transactionTypeSelectionDTO[0].SelectionBizTransactionSubClassId, -1, LoginDTO);
                    }
                    else if (transactionTypeSelectionDTO[0].SelectionFromType == 2)
                    {
                        // Single-type selection: the transaction id goes in the third position,
                        // with -1 in the first two.
                        bizTransactionTypeIdDTO = bizTransactionTypeDAL.GetBizTransactionTypeBasedOnSelection(-1, -1, transactionTypeSelectionDTO[0].SelectionBizTransactionId, LoginDTO);
                    }
                }
                #region "Concating Bizransactiontype"
                // The ids are joined into one comma-separated string, which the detail lookup
                // receives as a single string argument.
                if (bizTransactionTypeIdDTO.Count != 0)
                {
                    // Example: types with ids 4, 7 and 9 give "4" at dr = 0, then "4,7", then
                    // "4,7,9". One type gives just its id with no comma.
                    for (int dr = 0; dr < bizTransactionTypeIdDTO.Count; dr++)
                    {
                        // The first id is written without a leading comma, so the string never
                        // begins or ends with a separator.
                        if (dr == 0)
                        {
                            BizTctyId = Convert.ToString(bizTransactionTypeIdDTO[dr].BizTransactionTypeId);
                        }
                        else
                        {
                            BizTctyId = BizTctyId + "," + Convert.ToString(bizTransactionTypeIdDTO[dr].BizTransactionTypeId);
                        }
                    }
                }
                #endregion
                #region "Getting Document Id"
                // The empty list created here is replaced right away by the lookup result. Only
                // that result is used afterwards, both for the document id and as the detail array
                // attached to the head.
                List<MMDetailDTO> MMDetailArray = new List<MMDetailDTO>();
                // The first argument is the login's WorkOUId, so the OU filter always follows the
                // logged-in working unit. The original BizTransactionTypeId and the joined
                // BizTctyId string are both passed, and CriteriaDTO and LoginDTO are forwarded as
                // received.
                MMDetailArray = GetLoadNewSelectedItemAndQtyAdvanceFilter(LoginDTO.WorkOUId, StoreId, BizTransactionTypeId, ItemId, PartyId, Qty, BizTctyId, CriteriaDTO, LoginDTO);
                #endregion
                // Only the first detail row's DocumentId is used, so the head query loads the
                // document of that row even if later rows belong to other documents. If the lookup
                // returns an empty list, indexing [0] throws ArgumentOutOfRangeException, which
                // leaves through the catch block below.
                MMHeadId = Convert.ToString(MMDetailArray[0].DocumentId);
                #region Sql Command
                // Every table in the FROM list is linked by an equality in the WHERE clause, so
                // these are inner joins. A head row is returned only when each referenced id finds
                // a matching row in its joined table. The bill-to and ship-to addresses are each
                // joined on to their own city, country and region aliases. The party's account row
                // comes through party.ACCOUNTLINKID rather than through a column on the head.
                // TMMHEAD is joined to itself three more times (originaldocument,
                // referencedocument, advd) to read the document numbers of linked documents.
                // Monetary, quantity and weight columns are cast to DOUBLE PRECISION, and the zip
                // codes are converted to VARCHAR(10). The "1=1" lets every real condition start
                // with "and", and the line starting with "--" is an SQL comment that adds no
                // condition. The only row filter is the DOCUMENTID IN(:documentid) clause at the
                // end.
                sqlCommand = @"Select 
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
                #endregion "SQL Command"
                #region Named Paramete Values
                // The names and values are parallel arrays: the entry at index 0 of each belongs
                // together, and the name matches the :documentid placeholder in the IN clause.
                string[] paramname = { "documentid" };
                // The value is shaped as a list of quoted literals to sit inside IN(...). Single
                // quotes are doubled first, then each comma becomes quote-comma-quote, so the
                // quotes added by the second step are not doubled by the first. For example, "15"
                // becomes "'15'" and "15,16" becomes "'15','16'". Because MMHeadId comes from one
                // DocumentId, the usual result is a single quoted value.
                object[] paramvalue = { "'" + MMHeadId.Replace("'", "''").Replace(",", "','") + "'" };
                #endregion "Named Paramete Values"
                // The substituted text returned by this call replaces sqlCommand. Only that
                // returned text is executed, not the literal containing the :documentid
                // placeholder.
                sqlCommand = commonFunctionFrameDAL.ChangedByNamedParam(sqlCommand, paramname, paramvalue);
                // The query runs under the caller's LoginDTO. The two -1 values and the null are
                // passed exactly as shown, and the rows come back typed as MMHeadDTO.
                var MMHead = frameDAL.ExceuteSelectQuery<MMHeadDTO>(sqlCommand, LoginDTO, -1, -1, null);
                // The full detail list is attached to the first head row only. If the joins drop
                // the document and the query returns no rows, indexing [0] throws here and the
                // exception leaves through the catch block.
                MMHead[0].MMDetailArray = MMDetailArray;
                // The caller receives the whole list from the query. In the normal path it holds
                // the one head row matched by the single document id, with its details attached.
                return MMHead;
            }
            catch (Exception ex)
            {
                // The caught exception object is thrown again to the caller, so every failure in
                // the try block leaves the method as an exception. The finally block still runs
                // first.
                throw ex;
            }
            finally
            {
                // These assignments run on both the success and the exception path. They only
                // clear the local references to the three helpers created at the top of the
                // method.
                bizTransactionTypeDAL = null;
                frameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }
    }
}
