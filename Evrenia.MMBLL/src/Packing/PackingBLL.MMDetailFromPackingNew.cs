/*
 * Builds a JSON list of MM head records, each with its detail lines, from one packing id or a
 * comma-separated list of packing ids. For each packing it loads the pack detail rows and looks up
 * the MM head that owns each row's document detail. It then loads that head's fields with one
 * large SQL query and its detail lines through MMHeadDAL. The matched detail takes its quantities
 * and weights from the pack rows and carries those rows; the single-packing path also attaches lot
 * details. Charges are attached to heads and details last, and the whole list is serialized once
 * more so the JSON includes them.
 */
namespace Evrenia.MMBLL.Packing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evrenia.FrameworkDAL.Constant;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using TalraVia.CustomCode.MMHead;
    using TalraVia.CustomCode.PackDetail;
    using TalraVia.DTO.LotDetail;
    using TalraVia.DTO.MMHead;
    using TalraVia.Poco;
    using TalraVia.CustomCode.Lot;
    using TalraVia.CustomCode.Packing;
    using TalraVia.DTO.Pack;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.DTO.Event;
    using TalraVia.CustomCode.Item;

    /// <summary>
    /// Provides Methods to Manage and Handle MMHead object and its associated object handled like MMDetail.,etc. It acts as an interface between GUI and data access object
    /// </summary>
    public partial class PackingBLL : IPackingBLL
    {
        /// <summary>
        /// Returns the JSON text of a List of MMHeadDTO, with one head added per packing id
        /// processed. PackingId is parsed with Convert.ToInt32, so each id must be numeric text. A
        /// null PackingId throws at the first IndexOf call. BizTransactionTypeId and PartyId are
        /// not used to find heads; they are only passed on to GetLoadNewSelectedMMDetail for every
        /// document detail. LoginDTO supplies both the session for the data access objects and the
        /// DatabaseType that decides how the SQL text is adapted.
        /// </summary>
        private string GetMMDetailFromPackingNew(string PackingId, int BizTransactionTypeId, int PartyId, LoginDTO LoginDTO)
        {
            // Declared as null outside the try so the finally block can clear it even when the
            // constructor inside the try throws.
            IGenericLazyLoadingFrameDAL genericNhibernateLazyLoadingFrameDAL = null;
            // Supplies the pack detail rows for each packing header in both branches.
            IPackDetailDAL packDetailDAL = new PackDetailDAL();
            // Used for detail lines and lot details. Charges are loaded through a separate
            // MMHeadDAL instance further down.
            IMMHeadDAL mmHeadDAL = new MMHeadDAL();
            // Serializes the result list to JSON and is also passed into the lot detail lookup.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Filled by the single-packing branch and kept in full, not grouped. The later FindAll
            // uses it to gather every pack row that belongs to one document detail.
            List<PackDetailDTO> packDetailDTOs = new List<PackDetailDTO>();
            // Replaced with a new instance for every head in the charges loop. This first instance
            // is only cleared in finally.
            MMHeadDAL mmHeadDAL1 = new MMHeadDAL();
            // Holds the charges of the head being processed in the charges loop. It is overwritten
            // for each head.
            List<MMChargesDTO> mMCharges = null;

            try
            {
                // Starts empty. The final serialization after charges are attached sets the value
                // that is returned.
                string returnString = "";
                // Constructed inside the try, so a failure while opening the session is rethrown
                // by the catch below like any other error.
                genericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Collects one MMHeadDTO per packing id, in input order, in both branches. The
                // charges loop and the final serialization both run over this list.
                List<MMHeadDTO> FinalMMHeadDTOs = new List<MMHeadDTO>();

                // A string without a comma is treated as a single packing id. For example "15"
                // takes this branch, while "15,16" takes the split branch below. "15," also takes
                // the split branch, and its empty element then makes Convert.ToInt32 throw a
                // FormatException.
                if (PackingId.IndexOf(",") == -1)
                {
                    // Starts as an empty DTO. If no head query returns a row for any detail, this
                    // empty head is still added to the result with whatever details were
                    // collected.
                    MMHeadDTO mmHeadDTOCommand = new MMHeadDTO();
                    // Collects at most one detail line per unique document detail of the packing.
                    List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();
                    // The packing record must exist, because Header is dereferenced straight away.
                    // Its BizTransactionType.Id and Id key the pack detail lookup here and the lot
                    // detail lookup further down.
                    Packing Header = genericNhibernateLazyLoadingFrameDAL.Get<Packing>(Convert.ToInt32(PackingId), LoginDTO);
                    // Loads every pack row of this packing. EntityConstant.ObjectPacking is passed
                    // as both object type arguments, and the result is stored in the outer
                    // packDetailDTOs list for the later FindAll.
                    packDetailDTOs = packDetailDAL.GetPackDetailList(Header.BizTransactionType.Id, EntityConstant.ObjectPacking, Header.Id, EntityConstant.ObjectPacking, LoginDTO, genericNhibernateLazyLoadingFrameDAL);
                    // Keeps the first pack row of each DocumentDetailId so that each document
                    // detail is processed once. For example, rows with ids 101, 101 and 102 give
                    // two entries, 101 and 102. The quantities of both 101 rows are still summed
                    // later from the full list.
                    List<PackDetailDTO> UniquePackDetailDTOs = packDetailDTOs.GroupBy(Current => new { Current.DocumentDetailId }).Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                    // Each pass resolves one document detail to its owning MM head and to at most
                    // one detail line.
                    for (int i = 0; i < UniquePackDetailDTOs.Count; i++)
                    {
                        // Joins TMMDETAIL to TMMHEAD and MBIZTRANSACTIONTYPE to find the head id,
                        // store, OU, business transaction type and its class for one document
                        // detail. The detail id is appended as plain number text at the end of the
                        // string.
                        string querystri = "select mmh.DOCUMENTID as MMHeadId,mmh.STOREID as StoreId,mmh.OUID as OUId,mmh.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,mbiz.BIZTRANSACTIONCLASSID as BIZTransactionClassId from TMMDETAIL mmd,TMMHEAD mmh,MBIZTRANSACTIONTYPE mbiz where mmh.DOCUMENTID=mmd.DOCUMENTID and mbiz.BIZTRANSACTIONTYPEID=mmh.BIZTRANSACTIONTYPEID and mmd.DOCUMENTDETAILID=";
                        string strsql = querystri + UniquePackDetailDTOs[i].DocumentDetailId.ToString();
                        // Column aliases such as MMHeadId and BIZTransactionClassId must match
                        // MMCustomPickDTO property names for the rows to map.
                        List<MMCustomPickDTO> mMCustomPickDTOs = genericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<MMCustomPickDTO>(strsql, LoginDTO).ToList();
                        // A document detail with no owning head row is skipped, so it adds no
                        // detail line and does not change the head.
                        if (mMCustomPickDTOs.Count == 0)
                        {
                            continue;
                        }
                        // Selects one MM head with the codes and names of its linked master
                        // records. Each alias must equal an MMHeadDTO property name so
                        // ExceuteSelectQuery can map the row. Because the tables are joined by
                        // comma with equality conditions, a row is returned only when every
                        // condition finds a match. The :documentid marker is filled by text
                        // replacement, not by a bound parameter.
                        string str = @"Select 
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
                        // CONVERT(VARCHAR(10), …) is SQL Server syntax, so on Oracle both zip code
                        // expressions are rewritten to to_char. The Replace calls match the exact
                        // text, including the absence of spaces, so any edit to those select lines
                        // must keep these search strings in step.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            str = str.Replace("CONVERT(VARCHAR(10),address.ZIPCODE)", "to_char(address.ZIPCODE)");
                            str = str.Replace("CONVERT(VARCHAR(10),address1.ZIPCODE)", "to_char(address1.ZIPCODE)");
                        }
                        // For PostgreSQL the same two zip code expressions become casts to text.
                        // Any other database type runs the query with CONVERT unchanged.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                        {
                            str = str.Replace("CONVERT(VARCHAR(10),address.ZIPCODE)", "cast(address.ZIPCODE as text)");
                            str = str.Replace("CONVERT(VARCHAR(10),address1.ZIPCODE)", "cast(address1.ZIPCODE as text)");
                        }
                        // Only the first lookup row is used. Its head id replaces the marker as
                        // text; for example, head id 5001 makes the last condition read In(5001).
                        str = str.Replace(":documentid", Convert.ToString(mMCustomPickDTOs[0].MMHeadId));
                        // Runs the adapted head query. The result list is empty when the head id
                        // has no row that satisfies every join condition.
                        List<MMHeadDTO> mmHeadDTOs = genericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadDTO>(str, LoginDTO).ToList();
                        // When a row is found it replaces the head built so far. If several unique
                        // details resolve to heads, the head from the last successful query is the
                        // one returned for this packing. With no row, the previous head object is
                        // kept.
                        if (mmHeadDTOs.Count > 0)
                        {
                            mmHeadDTOCommand = mmHeadDTOs[0];
                        }

                        // The new list is discarded straight away by the assignment on the next
                        // line.
                        List<MMDetailDTO> MMDetailDTOs1 = new List<MMDetailDTO>();
                        // Loads detail lines for the head's business transaction type, OU and
                        // store, passing the caller's BizTransactionTypeId and PartyId and this
                        // document detail id. The returned list may hold lines other than this
                        // detail, which is why the loop below compares MMDetailId.
                        MMDetailDTOs1 = mmHeadDAL.GetLoadNewSelectedMMDetail(mMCustomPickDTOs[0].BIZTransactionTypeId, mMCustomPickDTOs[0].OUId, mMCustomPickDTOs[0].StoreId, -1, BizTransactionTypeId, PartyId, LoginDTO, 0, UniquePackDetailDTOs[i].DocumentDetailId);
                        // Set from the lookup row even when the head query returned nothing, so an
                        // otherwise empty head still carries its transaction type and class id.
                        mmHeadDTOCommand.BizTransactionTypeId = mMCustomPickDTOs[0].BIZTransactionTypeId;
                        mmHeadDTOCommand.BizTransactionTypeBIZTransactionTypeClassId = mMCustomPickDTOs[0].BIZTransactionClassId;
                        
                        // Every returned line is stamped with the packing id. Only the line whose
                        // MMDetailId equals the current document detail gets its lot details,
                        // quantities, weights and pack rows replaced.
                        for (int k = 0; k < MMDetailDTOs1.Count; k++)
                        {
                            // Parsed again from PackingId, which is a single id in this branch.
                            // This records which packing produced the line.
                            MMDetailDTOs1[k].TMPPackingId = Convert.ToInt32(PackingId);
                            // Only the line that matches the current document detail is changed
                            // beyond the packing stamp.
                            if (MMDetailDTOs1[k].MMDetailId == UniquePackDetailDTOs[i].DocumentDetailId)
                            {
                                List<LotDetailDTO> LotDetailDTOs = new List<LotDetailDTO>();
                                // Lot details are requested for the packing header's transaction
                                // type and id, not for the MM head. The filter below keeps only
                                // the rows that belong to this detail.
                                LotDetailDTOs = mmHeadDAL.GetSelectedMMDetailLotDetail(Header.BizTransactionType.Id,Header.Id, genericNhibernateLazyLoadingFrameDAL, commonFunctionFrameDAL, LoginDTO);
                                // An empty result leaves MMLotDetailArray as the detail loader
                                // returned it.
                                if(LotDetailDTOs.Count > 0)
                                {
                                    for(int l=0;l< LotDetailDTOs.Count;l++)
                                    {
                                        // A lot row is kept only when its LotDetailObjectId equals
                                        // this document detail and its ObjectTypeId is
                                        // EntityConstant.ObjectMMDetail. Matching rows are
                                        // appended with Add, so MMLotDetailArray must already hold
                                        // a list and any rows already in it are kept.
                                        if (LotDetailDTOs[l].LotDetailObjectId == UniquePackDetailDTOs[i].DocumentDetailId && LotDetailDTOs[l].ObjectTypeId == EntityConstant.ObjectMMDetail)
                                        {
                                            MMDetailDTOs1[k].MMLotDetailArray.Add(LotDetailDTOs[l]);
                                        }
                                    }
                                }

                                // Gathers every pack row, not just the unique one, that points at
                                // this document detail. These rows feed the sums below and the
                                // attached pack array.
                                List<PackDetailDTO> PackDetailDTOs = packDetailDTOs.FindAll(DTO => DTO.DocumentDetailId == UniquePackDetailDTOs[i].DocumentDetailId);

                                // The running totals are kept as decimal and converted to double
                                // only when written back to the detail line.
                                decimal tmpActualQty = 0, tmpGoodQty = 0, tmpTransactionActualQty = 0, tmpTransactionQty = 0, tmpNwt = 0, tmpGwt = 0;
                                // The item record must exist, because its ItemorTemplate value is
                                // read without a check.
                                Item Item = genericNhibernateLazyLoadingFrameDAL.Get<Item>(MMDetailDTOs1[k].ItemId, LoginDTO);
                                // When ItemorTemplate equals 1, the line keeps its own quantities
                                // and weights and only passes them through decimal and back to
                                // double. Any other value replaces them with the sums of the pack
                                // rows.
                                if (Item.ItemorTemplate == 1)
                                {
                                    tmpActualQty = Convert.ToDecimal(MMDetailDTOs1[k].MMDetailActualQuantity);
                                    tmpGoodQty = Convert.ToDecimal(MMDetailDTOs1[k].MMDetailGoodQuantity);
                                    tmpTransactionActualQty = Convert.ToDecimal(MMDetailDTOs1[k].MMDetailTransactionActualQuantity);
                                    tmpTransactionQty = Convert.ToDecimal(MMDetailDTOs1[k].MMDetailTransactionQuantity);
                                    tmpNwt = Convert.ToDecimal(MMDetailDTOs1[k].MMDetailItemNetWeight);
                                    tmpGwt = Convert.ToDecimal(MMDetailDTOs1[k].MMDetailItemGrossWeight);
                                }
                                else
                                {
                                    // Sums the pack rows into all six totals. For example, two
                                    // rows with quantities 4 and 6, net weights 2.5 and 3.5, and
                                    // gross weights 3 and 4 give 10 for each of the four quantity
                                    // fields, 6 net and 7 gross. With no matching pack rows every
                                    // total stays 0.
                                    for (int l = 0; l < PackDetailDTOs.Count; l++)
                                    {
                                        tmpActualQty += Convert.ToDecimal(PackDetailDTOs[l].PackDetailQuantity);
                                        tmpGoodQty += Convert.ToDecimal(PackDetailDTOs[l].PackDetailQuantity);
                                        tmpTransactionActualQty += Convert.ToDecimal(PackDetailDTOs[l].PackDetailQuantity);
                                        tmpTransactionQty += Convert.ToDecimal(PackDetailDTOs[l].PackDetailQuantity);
                                        tmpNwt += Convert.ToDecimal(PackDetailDTOs[l].PackDetailNetWeight);
                                        tmpGwt += Convert.ToDecimal(PackDetailDTOs[l].PackDetailGrossWeight);

                                    }
                                }
                                // Writes the totals back. Actual, good, transaction actual and
                                // transaction quantity all get the same value whenever the pack
                                // rows were summed.
                                MMDetailDTOs1[k].MMDetailActualQuantity = Convert.ToDouble(tmpActualQty);
                                MMDetailDTOs1[k].MMDetailGoodQuantity = Convert.ToDouble(tmpGoodQty);
                                MMDetailDTOs1[k].MMDetailTransactionActualQuantity = Convert.ToDouble(tmpTransactionActualQty);
                                MMDetailDTOs1[k].MMDetailTransactionQuantity = Convert.ToDouble(tmpTransactionQty);
                                MMDetailDTOs1[k].MMDetailItemNetWeight = Convert.ToDouble(tmpNwt);
                                MMDetailDTOs1[k].MMDetailItemGrossWeight = Convert.ToDouble(tmpGwt);
                                // A new list replaces any pack rows the loader returned, so the
                                // line carries exactly the pack rows gathered above.
                                MMDetailDTOs1[k].MMPackDetailArray = new List<PackDetailDTO>();
                                for (int a = 0; a < PackDetailDTOs.Count; a++)
                                {
                                    MMDetailDTOs1[k].MMPackDetailArray.Add(PackDetailDTOs[a]);
                                }

                                // Set to the number of pack rows, not their summed quantity. In
                                // the example with quantities 4 and 6 it is 2, while the quantity
                                // fields are 10.
                                MMDetailDTOs1[k].MMDetailPackQuantity = PackDetailDTOs.Count;

                            }
                        }
                        // Only the first line returned by the loader is added for this document
                        // detail. An empty result adds nothing, and in that case no line was
                        // updated either.
                        if (MMDetailDTOs1.Count != 0)
                        {
                            MMDetailDTOs.Add(MMDetailDTOs1[0]);
                        }

                    }
                    // The head gets the lines collected over all unique document details, even
                    // when the last head query found no row.
                    mmHeadDTOCommand.MMDetailArray = MMDetailDTOs;

                    FinalMMHeadDTOs.Add(mmHeadDTOCommand);
                    returnString = commonFunctionFrameDAL.SerializeJson(FinalMMHeadDTOs);
                }
                else
                {
                    // Split on commas with no trimming. "15,16" gives "15" and "16".
                    // Convert.ToInt32 accepts surrounding spaces such as " 16", but an empty
                    // element throws FormatException.
                    string[] PackIdarray = PackingId.Split(',');

                    // One head is built per element, in input order. A repeated packing id
                    // produces a repeated head.
                    for (int v = 0; v < PackIdarray.Length; v++)
                    {
                        // Reset for each packing so heads and lines from one packing do not carry
                        // into the next.
                        MMHeadDTO mmHeadDTOCommand1 = new MMHeadDTO();
                        List<MMDetailDTO> MMDetailDTOst = new List<MMDetailDTO>();
                        // The packing record must exist, because its BizTransactionType.Id and Id
                        // are read straight away for the pack detail lookup.
                        Packing Header = genericNhibernateLazyLoadingFrameDAL.Get<Packing>(Convert.ToInt32(PackIdarray[v]), LoginDTO);
                        // Unlike the single-packing branch, these rows are not grouped by
                        // DocumentDetailId. Two rows for the same document detail are processed
                        // twice, and each pass contributes its own line carrying that row's
                        // values.
                        List<PackDetailDTO> packDetailDTOst = packDetailDAL.GetPackDetailList(Header.BizTransactionType.Id, EntityConstant.ObjectPacking, Header.Id, EntityConstant.ObjectPacking, LoginDTO, genericNhibernateLazyLoadingFrameDAL);

                        // Each pack row resolves its document detail to an owning head, exactly as
                        // in the single-packing branch.
                        for (int i = 0; i < packDetailDTOst.Count; i++)
                        {
                            // Finds the head id, store, OU, business transaction type and class
                            // for this pack row's document detail. The id is appended as number
                            // text.
                            string querystri = "select mmh.DOCUMENTID as MMHeadId,mmh.STOREID as StoreId,mmh.OUID as OUId,mmh.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,mbiz.BIZTRANSACTIONCLASSID as BIZTransactionClassId from TMMDETAIL mmd,TMMHEAD mmh,MBIZTRANSACTIONTYPE mbiz where mmh.DOCUMENTID=mmd.DOCUMENTID and mbiz.BIZTRANSACTIONTYPEID=mmh.BIZTRANSACTIONTYPEID and mmd.DOCUMENTDETAILID=";
                            string strsql = querystri + packDetailDTOst[i].DocumentDetailId.ToString();
                            List<MMCustomPickDTO> mMCustomPickDTOs = genericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<MMCustomPickDTO>(strsql, LoginDTO).ToList();
                            // A pack row whose document detail has no owning head is skipped and
                            // adds nothing for this packing.
                            if (mMCustomPickDTOs.Count == 0)
                            {
                                continue;
                            }

                            // The same head query text as in the single-packing branch, adapted
                            // and filled in the same way. Column aliases must keep matching
                            // MMHeadDTO property names.
                            string str = @"Select 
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
                            // Rewrites both zip code expressions to to_char for Oracle. The search
                            // strings must match the query text exactly.
                            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                            {
                                str = str.Replace("CONVERT(VARCHAR(10),address.ZIPCODE)", "to_char(address.ZIPCODE)");
                                str = str.Replace("CONVERT(VARCHAR(10),address1.ZIPCODE)", "to_char(address1.ZIPCODE)");
                            }
                            // Rewrites both zip code expressions to text casts for PostgreSQL.
                            // Other database types keep CONVERT.
                            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                            {
                                str = str.Replace("CONVERT(VARCHAR(10),address.ZIPCODE)", "cast(address.ZIPCODE as text)");
                                str = str.Replace("CONVERT(VARCHAR(10),address1.ZIPCODE)", "cast(address1.ZIPCODE as text)");
                            }

                            // Only the first lookup row's head id fills the marker, and the result
                            // is used as this packing's head.
                            str = str.Replace(":documentid", Convert.ToString(mMCustomPickDTOs[0].MMHeadId));
                            List<MMHeadDTO> mmHeadDTOs = genericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadDTO>(str, LoginDTO).ToList();
                            // A found row replaces the head for this packing, so the last pack row
                            // that resolves to a head decides the fields returned. With no row,
                            // the previous head object is kept.
                            if (mmHeadDTOs.Count > 0)
                            {
                                mmHeadDTOCommand1 = mmHeadDTOs[0];
                            }

                            List<MMDetailDTO> MMDetailDTOs2 = new List<MMDetailDTO>();
                            // Same loader call as in the single-packing branch, keyed by this pack
                            // row's document detail id and the caller's BizTransactionTypeId and
                            // PartyId.
                            MMDetailDTOs2 = mmHeadDAL.GetLoadNewSelectedMMDetail(mMCustomPickDTOs[0].BIZTransactionTypeId, mMCustomPickDTOs[0].OUId, mMCustomPickDTOs[0].StoreId, -1, BizTransactionTypeId, PartyId, LoginDTO, 0, packDetailDTOst[i].DocumentDetailId);
                            // Set even when the head query returned no row, so every head of this
                            // packing carries the transaction type and class from its last
                            // resolved pack row.
                            mmHeadDTOCommand1.BizTransactionTypeId = mMCustomPickDTOs[0].BIZTransactionTypeId;
                            mmHeadDTOCommand1.BizTransactionTypeBIZTransactionTypeClassId = mMCustomPickDTOs[0].BIZTransactionClassId;
                            
                            // Each returned line is stamped with the current element's packing id
                            // rather than the whole input string.
                            for (int k = 0; k < MMDetailDTOs2.Count; k++)
                            {
                                MMDetailDTOs2[k].TMPPackingId = Convert.ToInt32(PackIdarray[v]);
                                // The matching line takes its values from this single pack row as
                                // stored. There is no ItemorTemplate check, no summing across
                                // rows, no lot details and no MMDetailPackQuantity update here.
                                if (MMDetailDTOs2[k].MMDetailId == packDetailDTOst[i].DocumentDetailId)
                                {
                                    // Actual, good, transaction actual and transaction quantity
                                    // all take the same pack quantity.
                                    MMDetailDTOs2[k].MMDetailActualQuantity = packDetailDTOst[i].PackDetailQuantity;
                                    MMDetailDTOs2[k].MMDetailGoodQuantity = packDetailDTOst[i].PackDetailQuantity;
                                    MMDetailDTOs2[k].MMDetailTransactionActualQuantity = packDetailDTOst[i].PackDetailQuantity;
                                    MMDetailDTOs2[k].MMDetailTransactionQuantity = packDetailDTOst[i].PackDetailQuantity;
                                    MMDetailDTOs2[k].MMDetailItemNetWeight = packDetailDTOst[i].PackDetailNetWeight;
                                    MMDetailDTOs2[k].MMDetailItemGrossWeight = packDetailDTOst[i].PackDetailGrossWeight;
                                    // The new pack array holds only this one pack row.
                                    MMDetailDTOs2[k].MMPackDetailArray = new List<PackDetailDTO>();
                                    MMDetailDTOs2[k].MMPackDetailArray.Add(packDetailDTOst[i]);
                                }
                            }
                            // Only the first returned line is added per pack row, and an empty
                            // result adds nothing.
                            if (MMDetailDTOs2.Count != 0)
                            {
                                MMDetailDTOst.Add(MMDetailDTOs2[0]);
                            }

                        }
                        // The head gets every line collected for this packing before it is added
                        // to the result list.
                        mmHeadDTOCommand1.MMDetailArray = MMDetailDTOst;

                        FinalMMHeadDTOs.Add(mmHeadDTOCommand1);
                    }


                    // Serializes the heads before charges exist. The final serialization after the
                    // charges loop produces the returned value.
                    returnString = commonFunctionFrameDAL.SerializeJson(FinalMMHeadDTOs); ;

                }
                // Runs for heads from either branch, including a head whose query found no row.
                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {

                    // A new MMHeadDAL is made for each head, and the previous one is released to
                    // the garbage collector.
                    mmHeadDAL1 = new MMHeadDAL();
                    // Loads every charge row of the head, covering both head-level and line-level
                    // charges. The list is then split into the head's charges and each line's
                    // charges below.
                    mMCharges = mmHeadDAL1.GetMMCharges(FinalMMHeadDTOs[i].MMHeadId, LoginDTO);

                    // The head keeps only charges whose DocumentDetailId is -1 or -2. For example,
                    // from rows with ids -1, 701 and 702, only the -1 row goes to the head.
                    FinalMMHeadDTOs[i].MMChargesArray = mMCharges.FindAll(DTO => DTO.DocumentDetailId == -1 || DTO.DocumentDetailId == -2);
                    // Sorted by MMChargesSlNo. OrderBy is stable, so rows with equal serial
                    // numbers keep their loaded order.
                    FinalMMHeadDTOs[i].MMChargesArray = FinalMMHeadDTOs[i].MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                    // Each line collected for the head gets its own charge list.
                    for (int j = 0; j < FinalMMHeadDTOs[i].MMDetailArray.Count; j++)
                    {
                        FinalMMHeadDTOs[i].MMDetailArray[j].MMChargesArray = mMCharges.FindAll(ChargesDTO => (ChargesDTO.DocumentDetailId != -1 || ChargesDTO.DocumentDetailId != -2) && ChargesDTO.DocumentDetailId == FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailId);
                        // Line charges are sorted by MMChargesSlNo the same way as head charges.
                        FinalMMHeadDTOs[i].MMDetailArray[j].MMChargesArray = FinalMMHeadDTOs[i].MMDetailArray[j].MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                    }
                }
                // This serialization runs after charges are attached, so the returned JSON holds
                // heads, lines, pack rows, lot rows and charges.
                returnString = commonFunctionFrameDAL.SerializeJson(FinalMMHeadDTOs); ;

                return returnString;
            }
            catch (Exception ex)
            {
                // Any failure is passed to the caller with no partial JSON returned. Such failures
                // include a missing packing or item record, a non-numeric id or a failed query.
                throw ex;
            }
            finally
            {
                // Runs on both success and failure and only clears the local references. No method
                // is called on the data access objects here.
                genericNhibernateLazyLoadingFrameDAL = null;
                packDetailDAL = null;
                mmHeadDAL = null;
                commonFunctionFrameDAL = null;
                mmHeadDAL1 = null;
                mMCharges = null;

            }
        }

    }
}
