/*
 * Collects everything a printed MM document report needs for the documents picked by the criteria.
 * A single large header query is first built as text. The login's database type then decides how
 * that text is rewritten, for Oracle or for SQL Server, before it runs once. The header ids that
 * come back are joined into a comma list. That list is handed to a series of batch loaders, and
 * each loader's rows are split back onto the headers in memory by document id or party branch.
 * Some loaders take and return the whole header list, so step order matters: detail lines must be
 * attached before line charges are matched. A second query, built from two parts joined by UNION
 * ALL, then adds bill-summary tax rows for each document and for the documents its voucher
 * allocations point to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MMReports;
using TalraVia.Poco.Reporting;


namespace TalraVia.CustomCode.MMReports
{
    public partial class MMReportsDAL : IMMReportsDAL
    {

        /// <summary>
        /// Loads the printable header rows for the documents picked by the criteria, then fills
        /// each header's child lists: charges, SOLVOFEN and tax summaries, party-branch add-ons,
        /// contacts, prescriptions, mails, line items with their charges, and bill-summary tax
        /// totals. It throws NotFoundException when no header matches. IsWithAnex adds a filter
        /// that keeps only headers with a voucher. Prescriptions are loaded only when
        /// IsWithPrescription is 0. The document-number and document-id range parameters are not
        /// read in this method.
        /// </summary>
        private List<MMDocumentHeadDTO> GetMMDocuments(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsWithAnex, string FromDocumentNumber, string ToDocumentNumber, int FromDocumentId, int ToDocumentId,int IsWithPrescription)
        {
            // Declared outside the try so the finally block can clear it.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            // Replaced by the query result below. It is empty only until then, because an empty
            // result throws.
            List<MMDocumentHeadDTO> MMDocumentHeadDTOs = new List<MMDocumentHeadDTO>();
            // Comma-joined header ids in result order, for example "101,102,105". It is passed to
            // every child loader, so each child kind takes one query for the whole batch instead
            // of one query per document.
            string MMHeadIdArray = "";
            // Comma-joined party-branch ids in the same order as the header ids. Duplicates are
            // removed before the add-on lookup.
            string PartyBranchIdArray = "";
            // Reused for two different placeholders: first the pack-remarks apply clause, then the
            // party-OU apply clause. Each value is written just before its Replace, so the earlier
            // value does not leak into the later one.
            string DynamicPartyBranchIdArray = "";
            // Result holder for the charge loader. The same list serves twice: once filtered by
            // document id for header charges, and later filtered by detail id for line charges, so
            // it must not be cleared between those steps.
            List<MMDocumentChargesDTO> MMDocumentChargesDTOs = new List<MMDocumentChargesDTO>();
            // Result holder for the party-branch add-on loader. It is filled from the
            // de-duplicated branch list, not from the header ids.
            List<MMDocumentPartyBranchAddonDTO> MMDocumentPartyBranchAddonDTOs = new List<MMDocumentPartyBranchAddonDTO>();
            // Result holder for the contact loader. It is matched to headers on both document id
            // and party branch.
            List<MMDocumentPartyBranchContactDTO> MMDocumentPartyBranchContactDTOs = new List<MMDocumentPartyBranchContactDTO>();
            // Result holder for the prescription loader. It stays empty when IsWithPrescription is
            // not 0, because the loader is then never called.
            List<ERPGlassPrescriptionMMDocuemntDTO> ERPGlassPrescriptionMMDocuemntDTOs = new List<ERPGlassPrescriptionMMDocuemntDTO>();
            // Result holder for the mail loader. It stays empty on Oracle, because that branch
            // assigns fresh empty lists to each header instead of calling the loader.
            List<MMDocumentMailsDTO> MMDocumentMailsDTOs = new List<MMDocumentMailsDTO>();
            // Text for the :packremarksfield placeholder. It differs by database type.
            string PackRemarksText = "";
            // Goes just after SELECT in the address sub-queries. On SQL Server it is "top(1) ",
            // which limits each party-branch address lookup to one row.
            string AddressTopText = "";
            // Goes at the end of the address sub-queries. On Oracle it is "and rownum <= 1", which
            // plays the role that top(1) plays on SQL Server.
            string AddressBottomText = "";
            // Select-list text for the sales and purchase employee columns. It fills
            // :partyoufieldsreplace and must stay in step with the apply clause put into
            // :partyoureplace.
            string partyfieldauto = "";
            
            // Every query, substitution and loader call runs inside this block. An exception at
            // any step, including the not-found case, leaves through the catch below, so a caller
            // never gets a partly filled header list back.
            try
            {

                // Each call gets its own data-access object, built from the login. The login also
                // chooses the database type, which decides every dialect branch below.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The select list reads header columns and the names and codes joined from many
                // lookup tables. Money, quantity and weight columns are cast to DOUBLE PRECISION.
                // Six date columns are also returned as dd-mm-yyyy text through CONVERT style 105,
                // which the Oracle branch later rewrites to TO_CHAR. Bill-to and ship-to names and
                // codes come from the organization unit instead of a party branch when the
                // address's ObjectId equals -1899999977. The list ends with two substitution
                // tokens placed just before FROM TMMHEAD mmhead, so the text put in their place
                // becomes the last select columns.
                string query = "Select \r\n" +
                               "              mmhead.DOCUMENTID as MMHeadId,\r\n" +
                               "--:clientid as ClientId,\r\n" +
                               "              mmhead.BIZTRANSACTIONTYPEID as BizTransactionTypeId,\r\n" +
                               "              biztransactiontype.BIZTRANSACTIONTYPECODE AS BizTransactionTypeCode,\r\n" +
                               "              biztransactiontype.BIZTRANSACTIONTYPENAME AS BizTransactionTypeName,\r\n" +
                               "              biztransactiontype.NOGENERATIONTYPE AS BizTransactionTypeNOGenerationType,\r\n" +
                               "              biztransactiontype.BIZTRANSACTIONCLASSID AS BizTransactionTypeBIZTransactionTypeClassId,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              biztransactionclass.BIZTRANSACTIONCLASSCODE AS BIZTransactionClassCode,\r\n" +
                               "              biztransactionclass.BIZTRANSACTIONCLASSNAME AS BIZTransactionClassName,\r\n" +
                               "              biztransactiontype.BIZTRANSACTIONSUBCLASSID AS BIZTransactionSubClassId,\r\n" +
                               "              biztransactionsubclass.BIZTRANSACTIONSUBCLASSCODE AS BIZTransactionSubClassCode,\r\n" +
                               "              biztransactionsubclass.BIZTRANSACTIONSUBCLASSNAME AS BIZTransactionSubClassName,\r\n" +
                               "              biztransactiontype.BIZTRANSACTIONID AS BIZTransactionId,\r\n" +
                               "              biztransaction.BIZTRANSACTIONCODE AS BIZTransactionCode,\r\n" +
                               "              biztransaction.BIZTRANSACTIONNAME AS BIZTransactionName,\r\n" +
                               "              biztransactiontype.ISDELIVERYTRACKING AS BizTransactionTypeIsDelieryTracking,\r\n" +
                               "              biztransactiontype.DISPLAYNAME  AS BizTransactionTypeDisplayName,\r\n" +
                               "              biztransactiontype.STOREID AS BizTransactionTypeStoreId,\r\n" +
                               "              biztransactionclass.MODULEID AS ModuleId,\r\n" +
                               "              module.MODULECODE AS ModuleCode,\r\n" +
                               "              module.MODULENAME AS ModuleName,\r\n" +
                               "              biztransactiontype.PURPOSE as Purpose,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              biztransactiontype.SELECTIONTYPE AS BizTransactionTypeSelectionType,\r\n" +
                               "              biztransactiontype.ISALLOCATION AS BizTransactionTypeIsAllocation,\r\n" +
                               "              biztransactiontype.SELECTIONCLASSID AS BizTransactionTypeSelectionClassId,\r\n" +
                               "              biztransactiontype.ISPACKINGQUANTITY AS BizTransactionTypeIsPackingQuantity,\r\n" +
                               "              mmhead.OUID as OUId,\r\n" +
                               "              ou.ORGANIZATIONUNITCODE as OUCode,\r\n" +
                               "              ou.ORGANIZATIONUNITNAME AS OUName,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              ou.ORGANIZATIONUNITSHORTNAME as OUShortName,\r\n" +
                               "              ou.DisplayName as OUDisplayName,\r\n" +
                               "              ou.OVERLOCKDATE AS OUOverLockDate,\r\n" +
                               "              ou.COMPANYID AS OUCompanyId,\r\n" +
                               "              oucompany.COMPANYCODE AS OUCompanyCode,\r\n" +
                               "              oucompany.COMPANYNAME AS OUCompanyName,\r\n" +
                               "              oucompany.COMPANYSHORTNAME AS OUCompanyShortName,\r\n" +
                               "              oucompany.importexportcode as ImportExportCode,\r\n" +
                               "              oucompany.IECDate as IECDate,\r\n" +
                               "              ou.BRANCHID AS OUBranchId,\r\n" +
                               "              oubranch.BRANCHCODE AS OUBranchCode,\r\n" +
                               "              oubranch.BRANCHNAME AS OUBranchName,\r\n" +
                               "              oubranch.BRANCHSHORTNAME AS OUBranchShortName,\r\n" +
                               "              ou.DIVISIONID AS OUDivisionId,\r\n" +
                               "              oudivision.DIVISIONCODE AS OUDivisionCode,\r\n" +
                               "              oudivision.DIVISIONNAME AS OUDivisionName,\r\n" +
                               "              oudivision.DIVISIONSHORTNAME AS OUDivisionShortName,\r\n" +
                               "              ou.CURRENCYID AS OUCurrencyId,\r\n" +
                               "              oucurrency.CURRENCYCODE AS OUCurrencyCode,\r\n" +
                               "              oucurrency.CURRENCYNAME AS OUCurrencyName,\r\n" +
                               "              oucurrency.CURRENCYSYMBOL AS OUCurrencySymbol,\r\n" +
                               "              oucurrency.CURRENCYFULL AS OUCurrencyFull,\r\n" +
                               "              oucurrency.CURRENCYDECIMAL AS OUCurrencyDecimal,\r\n" +
                               "              oucurrency.DECIMALNAME AS OUCurrencyDecimalName,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.PERIODID as MMHeadPeriodId,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              period.PERIODCODE AS MMHeadPeriodCode,\r\n" +
                               "              period.PERIODNAME AS MMHeadPeriodName,\r\n" +
                               "              period.FROMDATE AS MMHeadPeriodFrom,\r\n" +
                               "              period.TODATE AS MMHeadPeriodTo,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.DOCUMENTDATE as MMHeadDate,\r\n" +
                               "              mmhead.DOCUMENTNUMBER as MMHeadNumber,\r\n" +
                               "              mmhead.REFERENCENUMBER as MMHeadReferenceNumber,\r\n" +
                               "              mmhead.REFERENCEDATE as MMHeadReferenceDate,\r\n" +
                               "              mmhead.PARTYID as PartyId,\r\n" +
                               "              party.PARTYCODE AS PartyCode,\r\n" +
                               "              party.PARTYNAME AS PartyName,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              party.PARTYSHORTNAME AS PartyShortName,\r\n" +
                               "              party.ACCOUNTLINKID as PartyAccountLinkId,\r\n" +
                               "              account.ACCOUNTTYPE as AccountType,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.PARTYBRANCHID as PartyBranchId,\r\n" +
                               "              partybranch1.PARTYBRANCHCODE AS PartyBranchCode,\r\n" +
                               "              partybranch1.PARTYBRANCHNAME AS PartyBranchName,\r\n" +
                               "            partybranch1.MSMEREGNO as PartyBranchMSMENo,\r\n" +
                               "\r\n" +
                               "              partybranch1.PARTYBRANCHSHORTNAME AS PartyBranchShortName,\r\n" +
                               "              partybranch1.PARTYID AS  PartyBranchPartyId,\r\n" +
                               "              partybranch1party.PARTYCODE AS  PartyBranchPartyCode,\r\n" +
                               "              partybranch1party.PARTYNAME AS PartyBranchPartyName,\r\n" +
                               "              partybranch1party.PARTYSHORTNAME AS PartyBranchPartyShortName,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.PARTYCONTACTPERSONID as PartyContactId,\r\n" +
                               "              contact.NAME as PartyContactName,\r\n" +
                               "              contact.MAILID as PartyContactMailId,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              contact.CONTACTNATURE as PartyContactNature,\r\n" +
                               "              contact.DOB as PartyContactDOB,\r\n" +
                               "              contact.FIRSTNAME as PartyContactFirstName,\r\n" +
                               "              contact.LASTNAME as PartyContactLastName,\r\n" +
                               "              contact.MIDDLENAME as PartyContactMiddleName,\r\n" +
                               "              contact.ObjectId as PartyContactObjectId,\r\n" +
                               "              contact.OBJECTTYPEID as PartyContactObjectTypeId,\r\n" +
                               "              contact.SALUTATION as PartyContactSalutation,\r\n" +
                               "              contact.Sex as PartyContactSex,\r\n" +
                               "              contact.Designation as PartyContactDesignation,\r\n" +
                               "              contact.MobileNo as PartyContactMobileNo,\r\n" +
                               "               contact.PhoneNo as PartyContactPhoneNo,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.PARTYREFERENCENUMBER as MMHeadPartyReferenceNumber,\r\n" +
                               "              mmhead.PARTYREFERENCEDATE as MMHeadPartyReferenceDate,\r\n" +
                               "              mmhead.PARTYAGENTID as PartyAgentId,\r\n" +
                               "              party2.PARTYCODE AS PartyAgentCode,\r\n" +
                               "              party2.PARTYNAME AS PartyAgentName,\r\n" +
                               "              partyagentaddress.MAIL as PartyAgentMailId,\r\n" +
                               "\r\n" +
                               "              mmhead.SUBLEDGERLINKID AS SubLedgerLinkId,\r\n" +
                               "              party3.PARTYCODE AS SubLedgerLinkCode,\r\n" +
                               "              party3.PARTYNAME AS SubLedgerLinkName,\r\n" +
                               "\r\n" +
                               "              mmhead.BILLTOADDRESSID as BillToAddressId,\r\n" +
                               "              address.ADDRESSLINE1 AS BillToAddressLine1,\r\n" +
                               "              address.ADDRESSLINE2 AS BillToAddressLine2,\r\n" +
                               "              address.ADDRESSLINE3 AS BillToAddressLine3,\r\n" +
                               "              address.ADDRESSLINE4 AS BillToAddressLine4,\r\n" +
                               "              address.ADDRESSLINE5 AS BillToAddressLine5,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              address.AddressNature AS BillToAddressAddressNature,\r\n" +
                               "              address.AddressType AS BillToAddressAddressType,\r\n" +
                               "              address.ExciseCircle as BillToAddressExciseCircle,\r\n" +
                               "              address.ExciseCodeNumber as BillToAddressExciseCodeNumber,\r\n" +
                               "              address.ExciseCollectrate as BillToAddressExciseCollectrate,\r\n" +
                               "              address.ExciseDivision as BillToAddressExciseDivision,\r\n" +
                               "              address.ExciseNotification as BillToAddressExciseNotification,\r\n" +
                               "              address.ExciseRange as BillToAddressExciseRange,\r\n" +
                               "              address.ExciseRegisterNumber as BillToAddressExciseRegisterNumber,\r\n" +
                               "              address.Fax AS BillToAddressFax,\r\n" +
                               "              address.GeoCode as BillToAddressGeoCode,\r\n" +
                               "              address.Mail as BillToAddressMail,\r\n" +
                               "              address.Mobile as BillToAddressMobile,\r\n" +
                               "              address.ObjectId as BillToAddressObjectId,\r\n" +
                               "              address.ObjectTypeId as BillToAddressObjectTypeId,\r\n" +
                               "              address.PAN as BillToAddressPAN,\r\n" +
                               "              address.Phone as BillToAddressPhone,\r\n" +
                               "              address.ServiceTaxNumber as BillToAddressServiceTaxNumber,\r\n" +
                               "              address.TAN as BillToAddressTAN,\r\n" +
                               "              address.VATCSTNumber as BillToAddressVATCSTNumber,\r\n" +
                               "              address.VATTINNumber as BillToAddressVATTINNumber,\r\n" +
                               "              address.Web as BillToAddressWeb,\r\n" +
                               "\r\n" +
                               "              address.OBJECTID AS BillToAddressObjectId,\r\n" +
                               "              address.ZIPCODE AS BillToAddressZipCode,\r\n" +
                               "              city.CITYNAME AS BillToAddressCityName,\r\n" +
                               "\r\n" +
                               "              city.CITYID\tas BillToAddressCityId,\r\n" +
                               "              city.CITYCODE as BillToAddressCityCode,\r\n" +
                               "\r\n" +
                               "              country.COUNTRYNAME AS BillToAddressCountryName,\r\n" +
                               "\r\n" +
                               "              country.COUNTRYCODE AS BillToAddressCountryCode,\r\n" +
                               "              country.COUNTRYID as BillToAddressCountryId,\r\n" +
                               "\r\n" +
                               "              address.STANDARDREGIONID AS BillToAddressStandardRegionId,\r\n" +
                               "              region.REGIONNAME AS BillToAddressStandardRegionName,\r\n" +
                               "\r\n" +
                               "               region.REGIONCODE AS BillToAddressStandardRegionCode,\r\n" +
                               "               address.GSTIN as BillToAddressGSTIN,\r\n" +
                               "               address.STATEID as BillToAddressStateId,\r\n" +
                               "               state.STATECODE as BillToAddressStateCode,\r\n" +
                               "               state.STATENAME as BillToAddressStateName,\r\n" +
                               "               state.GSTStateCode as BillToAddressStateGSTStateCode,\r\n" +
                               "               state.TINStart as BillToAddressStateTINStart,\r\n" +
                               "               state.CountryId as BillToAddressStateCountryId,\r\n" +
                               "               statecountry.CountryCode as BillToAddressStateCountryCode,\r\n" +
                               "               statecountry.CountryName as BillToAddressStateCountryName,\r\n" +
                               "\r\n" +
                               "              mmhead.SHIPTOADDRESSID as ShipToAddressId,\r\n" +
                               "              address1.ADDRESSLINE1 AS ShipToAddressLine1,\r\n" +
                               "              address1.ADDRESSLINE2 AS ShipToAddressLine2,\r\n" +
                               "              address1.ADDRESSLINE3 AS ShipToAddressLine3,\r\n" +
                               "              address1.ADDRESSLINE4 AS ShipToAddressLine4,\r\n" +
                               "              address1.ADDRESSLINE5 AS ShipToAddressLine5,\r\n" +
                               "\r\n" +
                               "              address1.AddressNature AS ShipToAddressAddressNature,\r\n" +
                               "              address1.AddressType AS ShipToAddressAddressType,\r\n" +
                               "              address1.ExciseCircle as ShipToAddressExciseCircle,\r\n" +
                               "              address1.ExciseCodeNumber as ShipToAddressExciseCodeNumber,\r\n" +
                               "              address1.ExciseCollectrate as ShipToAddressExciseCollectrate,\r\n" +
                               "              address1.ExciseDivision as ShipToAddressExciseDivision,\r\n" +
                               "              address1.ExciseNotification as ShipToAddressExciseNotification,\r\n" +
                               "              address1.ExciseRange as ShipToAddressExciseRange,\r\n" +
                               "              address1.ExciseRegisterNumber as ShipToAddressExciseRegisterNumber,\r\n" +
                               "              address1.Fax AS ShipToAddressFax,\r\n" +
                               "              address1.GeoCode as ShipToAddressGeoCode,\r\n" +
                               "              address1.Mail as ShipToAddressMail,\r\n" +
                               "              address1.Mobile as ShipToAddressMobile,\r\n" +
                               "              address1.ObjectId as ShipToAddressObjectId,\r\n" +
                               "              address1.ObjectTypeId as ShipToAddressObjectTypeId,\r\n" +
                               "              address1.PAN as ShipToAddressPAN,\r\n" +
                               "              address1.Phone as ShipToAddressPhone,\r\n" +
                               "              address1.ServiceTaxNumber as ShipToAddressServiceTaxNumber,\r\n" +
                               "              address1.TAN as ShipToAddressTAN,\r\n" +
                               "              address1.VATCSTNumber as ShipToAddressVATCSTNumber,\r\n" +
                               "              address1.VATTINNumber as ShipToAddressVATTINNumber,\r\n" +
                               "              address1.Web as ShipToAddressWeb,\r\n" +
                               "\r\n" +
                               "              address1.OBJECTID AS ShipToAddressObjectId,\r\n" +
                               "              address1.ZIPCODE AS ShipToAddressZipCode,\r\n" +
                               "              city1.CITYNAME AS ShipToAddressCityName,\r\n" +
                               "\r\n" +
                               "              city1.CITYID\tas ShipToAddressCityId,\r\n" +
                               "              city1.CITYCODE as ShipToAddressCityCode,\r\n" +
                               "\r\n" +
                               "              country1.COUNTRYNAME AS ShipToAddressCountryName,\r\n" +
                               "\r\n" +
                               "              country1.COUNTRYCODE AS ShipToAddressCountryCode,\r\n" +
                               "              country1.COUNTRYID as ShipToAddressCountryId,\r\n" +
                               "\r\n" +
                               "              address1.STANDARDREGIONID AS ShipToAddressStandardRegionId,\r\n" +
                               "              region1.REGIONNAME AS ShipToAddressStandardRegionName,\r\n" +
                               "\r\n" +
                               "              region1.REGIONCODE AS ShipToAddressStandardRegionCode,\r\n" +
                               "              address1.GSTIN as ShipToAddressGSTIN,\r\n" +
                               "              address1.STATEID as ShipToAddressStateId,\r\n" +
                               "              state1.STATECODE as ShipToAddressStateCode,\r\n" +
                               "              state1.STATENAME as ShipToAddressStateName,\r\n" +
                               "              state1.GSTStateCode as ShipToAddressStateGSTStateCode,\r\n" +
                               "              state1.TINStart as ShipToAddressStateTINStart,\r\n" +
                               "              state1.CountryId as ShipToAddressStateCountryId,\r\n" +
                               "              state1country1.CountryCode as ShipToAddressStateCountryCode,\r\n" +
                               "              state1country1.CountryName as ShipToAddressStateCountryName,\r\n" +
                               "\r\n" +
                               "              mmhead.STOREID as StoreId,\r\n" +
                               "              store.STORECODE AS StoreCode,\r\n" +
                               "              store.STORENAME AS StoreName,\r\n" +
                               "              store.StoreType as StoreType,\r\n" +
                               "\r\n" +
                               "           \r\n" +
                               "             --storeaddress.AddressId as StoreAddressId,\r\n" +
                               "             --storeaddress.ADDRESSLINE1 AS StoreAddressLine1,\r\n" +
                               "             --storeaddress.ADDRESSLINE2 AS StoreAddressLine2,\r\n" +
                               "             --storeaddress.ADDRESSLINE3 AS StoreAddressLine3,\r\n" +
                               "             --storeaddress.ADDRESSLINE4 AS StoreAddressLine4,\r\n" +
                               "             --storeaddress.ADDRESSLINE5 AS StoreAddressLine5,\r\n" +
                               "             --storeaddress.AddressZIPCode AS StoreAddressZIPCode,\r\n" +
                               "             --storeaddress.AddressNature AS StoreAddressNature,\r\n" +
                               "             --storeaddress.AddressType AS StoreAddressType,\r\n" +
                               "             --storeaddress.CityId AS StoreAddressCityId,\r\n" +
                               "             --storeaddress.CityName AS StoreAddressCityName,\r\n" +
                               "             --storeaddress.Countryd AS StoreAddressCountryId,\r\n" +
                               "             --storeaddress.CountryName AS StoreAddressCountryName,\r\n" +
                               "             --storeaddress.RegionId AS StoreAddressRegionId,\r\n" +
                               "             --storeaddress.RegionName AS StoreAddressRegionName,\r\n" +
                               "             --storeaddress.AddressPhone AS StoreAddressPhone,\r\n" +
                               "             --storeaddress.AddressMobile AS StoreAddressMobile,\r\n" +
                               "             --storeaddress.AddressFax AS StoreAddressFax,\r\n" +
                               "             --storeaddress.AddressMail AS StoreAddressMail,\r\n" +
                               "             --storeaddress.AddressWed AS StoreAddressWeb,\r\n" +
                               "             --storeaddress.AddressVatNumber AS StoreAddressVatNumber,\r\n" +
                               "             --storeaddress.AddressVatCstNumber AS StoreAddressVatCstNumber,\r\n" +
                               "             --storeaddress.AddressPAN AS StoreAddressPAN,\r\n" +
                               "             --storeaddress.AddressTAN AS StoreAddressTAN,\r\n" +
                               "             --storeaddress.AddressExciseDivision AS StoreAddressExciseDivision,\r\n" +
                               "             --storeaddress.AddressExciseRange AS StoreAddressExciseRange,\r\n" +
                               "             --storeaddress.AddressExciseCodeNumber as StoreAddressExciseCodeNumber,\r\n" +
                               "             --storeaddress.AddressExciseCircle as StoreAddressExciseCircle,\r\n" +
                               "             --storeaddress.AddressExciseCollectRate as StoreAddressExciseCollectrate,\r\n" +
                               "             --storeaddress.AddressExciseRegisterNumber as StoreAddressExciseRegisterNumber,\r\n" +
                               "             --storeaddress.AddressExciseNotification as StoreAddressExciseNotification,\r\n" +
                               "             --storeaddress.AddressGSTIN AS StoreAddressGSTIN,\r\n" +
                               "             --storeaddress.AddressStateId AS  StoreAddressStateId,\r\n" +
                               "             --storeaddress.AddressStateCode AS  StoreAddressStateCode,\r\n" +
                               "             --storeaddress.AddressStateName AS  StoreAddressStateName,\r\n" +
                               "             --storeaddress.AddressGSTStateCode AS  StoreAddressGSTStateCode,\r\n" +
                               "             --storeaddress.TINStart AS  StoreAddressTINStart,\r\n" +
                               "\r\n" +
                               "             --Commented and added by devuser K on 08May2024 as per kp sir\r\n" +
                               "\r\n" +
                               "              storeaddress.AddressId as StoreAddressId,\r\n" +
                               "              storeaddress.ADDRESSLINE1 AS StoreAddressLine1,\r\n" +
                               "              storeaddress.ADDRESSLINE2 AS StoreAddressLine2,\r\n" +
                               "              storeaddress.ADDRESSLINE3 AS StoreAddressLine3,\r\n" +
                               "              storeaddress.ADDRESSLINE4 AS StoreAddressLine4,\r\n" +
                               "              storeaddress.ADDRESSLINE5 AS StoreAddressLine5,\r\n" +
                               "              storeaddress.ZIPCODE AS StoreAddressZIPCode,\r\n" +
                               "              storeaddress.AddressNature AS StoreAddressNature,\r\n" +
                               "              storeaddress.AddressType AS StoreAddressType,\r\n" +
                               "              storeaddress.CityId AS StoreAddressCityId,\r\n" +
                               "              storeaddresscity.CityName AS StoreAddressCityName,\r\n" +
                               "              storeaddress.CountryId AS StoreAddressCountryId,\r\n" +
                               "              storeaddresscountry.CountryName AS StoreAddressCountryName,\r\n" +
                               "              storeaddress.STANDARDREGIONID AS StoreAddressRegionId,\r\n" +
                               "              storeaddressregion.RegionName AS StoreAddressRegionName,\r\n" +
                               "              storeaddress.Phone as StoreAddressPhone,\r\n" +
                               "              storeaddress.Mobile as StoreAddressMobile,\r\n" +
                               "              storeaddress.Fax AS StoreAddressFax,\r\n" +
                               "              storeaddress.Mail as StoreAddressMail,\r\n" +
                               "              storeaddress.Web as StoreAddressWeb,\r\n" +
                               "              storeaddress.VATTINNumber as StoreAddressVatNumber,\r\n" +
                               "              storeaddress.VATCSTNumber as StoreAddressVatCstNumber,\r\n" +
                               "              storeaddress.PAN as StoreAddressPAN,\r\n" +
                               "              storeaddress.TAN as StoreAddressTAN,\r\n" +
                               "              storeaddress.ExciseDivision as StoreAddressExciseDivision,\r\n" +
                               "              storeaddress.ExciseRange as StoreAddressExciseRange,\r\n" +
                               "              storeaddress.ExciseCodeNumber as StoreAddressExciseCodeNumber,\r\n" +
                               "              storeaddress.ExciseCircle as StoreAddressExciseCircle,\r\n" +
                               "              storeaddress.ExciseCollectrate as StoreAddressExciseCollectrate,\r\n" +
                               "              storeaddress.ExciseRegisterNumber as StoreAddressExciseRegisterNumber,\r\n" +
                               "              storeaddress.ExciseNotification as StoreAddressExciseNotification,\r\n" +
                               "              storeaddress.GSTIN AS StoreAddressGSTIN,\r\n" +
                               "              storeaddress.StateId AS  StoreAddressStateId,\r\n" +
                               "              storeaddressstate.StateCode AS  StoreAddressStateCode,\r\n" +
                               "              storeaddressstate.StateName AS  StoreAddressStateName,\r\n" +
                               "              storeaddressstate.GSTStateCode AS  StoreAddressGSTStateCode,\r\n" +
                               "              storeaddressstate.TINStart AS  StoreAddressTINStart,\r\n" +
                               "            \r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.FROMSTOREID as FromStoreId,\r\n" +
                               "              store1.STORECODE AS FromStoreCode,\r\n" +
                               "              store1.STORENAME AS FromStoreName,\r\n" +
                               "              store1.StoreType as FromStoreType,\r\n" +
                               "              mmhead.TOSTOREID as ToStoreId,\r\n" +
                               "              store2.STORECODE AS ToStoreCode,\r\n" +
                               "              store2.STORENAME AS ToStoreName,\r\n" +
                               "              store2.StoreType as ToStoreType,\r\n" +
                               "              mmhead.DEPARTMENTID as DepartmentId,\r\n" +
                               "              department.DEPARTMENTCODE AS DepartmentCode,\r\n" +
                               "              department.DEPARTMENTNAME AS DepartmentName,\r\n" +
                               "              mmhead.ALLOCATIONID as AllocationId,\r\n" +
                               "              allocation.ALLOCATIONNAME AS AllocationName,\r\n" +
                               "\r\n" +
                               "              allocation.description as AllocationDescription,\r\n" +
                               "              allocation.ALLOCATIONSHORTNAME as AllocationShortName,\r\n" +
                               "              allocation.ALLOCATIONTYPEID as AllocationTypeId,\r\n" +
                               "              allocationtype.AllocationTypeCode as AllocationTypeCode,\r\n" +
                               "              allocationtype.AllocationTypeName as AllocationTypeName,\r\n" +
                               "\r\n" +
                               "              allocation.PartyId as AllocationPartyId,\r\n" +
                               "              allocationparty.PartyCode as AllocationPartyCode,\r\n" +
                               "              allocationparty.PartyName as AllocationPartyName,\r\n" +
                               "              allocationparty.PartyShortName as AllocationPartyShortName,\r\n" +
                               "\r\n" +
  "allincharge.EMPLOYEECODE as AllocationInChargeCode,\r\n" +
"allincharge.EMPLOYEENAME as AllocationInChargeName,\r\n" +
"allincharge.PRIMARYMOBILE as AllocationPrimaryMobile,\r\n" +
"allincharge.PRIMARYEMAILID as AllocationPrimaryMail,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              CAST(mmhead.TOTALQUANTITY AS DOUBLE PRECISION) as MMHeadTotalQuantity,\r\n" +
                               "              CAST(mmhead.TOTALPACKS AS DOUBLE PRECISION) as MMHeadTotalPacks,\r\n" +
                               "              CAST(mmhead.TOTALITEMBASICVALUE AS DOUBLE PRECISION) as MMHeadTotalItemBasicValue,\r\n" +
                               "              CAST(mmhead.TOTALITEMAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlus,\r\n" +
                               "              CAST(mmhead.TOTALITEMAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinus,\r\n" +
                               "              CAST(mmhead.TOTALOTHERAMOUNTPLUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlus,\r\n" +
                               "              CAST(mmhead.TOTALOTHERAMOUNTMINUS AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinus,\r\n" +
                               "              CAST(mmhead.TOTALNETVALUE AS DOUBLE PRECISION) as MMHeadTotalNetValue,\r\n" +
                               "              CAST(mmhead.ROUNDOFF AS DOUBLE PRECISION) as MMHeadRoundOff,\r\n" +
                               "              CAST(mmhead.DOCUMENTVALUE AS DOUBLE PRECISION) as MMHeadValue,\r\n" +
                               "              CAST(mmhead.DOCUMENTCOSTVALUE AS DOUBLE PRECISION) as MMHeadCostValue,\r\n" +
                               "              CAST(mmhead.DOCUMENTREALISATIONVALUE AS DOUBLE PRECISION) as MMHeadRealisationValue,\r\n" +
                               "              mmhead.CURRENCYID as CurrencyId,\r\n" +
                               "              currency.CURRENCYCODE AS CurrencyCode,\r\n" +
                               "\r\n" +
                               "              currency.CurrencyName as CurrencyName,\r\n" +
                               "              currency.Currencysymbol as CurrencySymbol,\r\n" +
                               "              currency.CURRENCYFULL as CurrencyFull,\r\n" +
                               "              currency.CURRENCYDECIMAL as CurrencyDecimal,\r\n" +
                               "              currency.DECIMALNAME AS CurrencyDecimalName,\r\n" +
                               "\r\n" +
                               "              CAST(mmhead.CURRENCYCONVERSION AS DOUBLE PRECISION) as MMHeadCurrencyConversion,\r\n" +
                               "              CAST(mmhead.TOTALITEMBASICVALUEFC AS DOUBLE PRECISION) as MMHeadTotalItemBasicValueFC,\r\n" +
                               "              CAST(mmhead.TOTAIITEMAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountPlusFC,\r\n" +
                               "              CAST(mmhead.TOTALITEMAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalItemAmountMinusFC,\r\n" +
                               "              CAST(mmhead.TOTALOTHERAMOUNTPLUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountPlusFC,\r\n" +
                               "              CAST(mmhead.TOTALOTHERAMOUNTMINUSFC AS DOUBLE PRECISION) as MMHeadTotalOtherAmountMinusFC,\r\n" +
                               "              CAST(mmhead.TOTALNETVALUEFC AS DOUBLE PRECISION) as MMHeadTotalNetValueFC,\r\n" +
                               "              CAST(mmhead.ROUNDOFFFC AS DOUBLE PRECISION) as MMHeadRoundOffFC,\r\n" +
                               "              CAST(mmhead.DOCUMENTVALUEFC AS DOUBLE PRECISION) as MMHeadValueFC,\r\n" +
                               "              CAST(mmhead.TOTALGROSSWEIGHT AS DOUBLE PRECISION) as MMHeadTotalGrossWeight,\r\n" +
                               "              CAST(mmhead.TOTALTAREWEIGHT AS DOUBLE PRECISION) as MMHeadTotalTareWeight,\r\n" +
                               "              CAST(mmhead.TOTALNETWEIGHT AS DOUBLE PRECISION) as MMHeadTotalNetWeight,\r\n" +
                               "              mmhead.NOOFORIGINALCOPY as MMHeadNoOfOrginalCopy,\r\n" +
                               "              mmhead.NOOFCOPYTAKEN as MMHeadNoOfCopyTaken,\r\n" +
                               "              mmhead.PAYMENTTERMSID AS PaymentTermId,\r\n" +
                               "              paymentterm.PAYMENTTERMCODE AS PaymentTermCode,\r\n" +
                               "              paymentterm.PAYMENTTERMNAME AS PaymentTermName,\r\n" +
                               "              paymentterm.Remarks as  PaymentTermRemarks,\r\n" +
                               "              mmhead.PAYMENTTERMSREMARKS as MMHeadPaymentTermsRemarks,\r\n" +
                               "              mmhead.MODEOFPAYMENT as MMHeadModeOfPayment,\r\n" +
                               "              mmhead.REMARKS as MMHeadRemarks,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.finaldestination as FinalDestination,\r\n" +
                               "\r\n" +
                               "              mmhead.INCHARGEID as InchargeId,\r\n" +
                               "              employee.EMPLOYEECODE AS InchargeCode,\r\n" +
                               "              employee.EMPLOYEENAME AS InchargeName,\r\n" +
                               "              employee.PRIMARYEMAILID\tAS InchargePrimaryMail,\r\n" +
                               "              employee.PRIMARYMOBILE\tAS InchargePrimaryMobile,\r\n" +
                               "\r\n" +
                               "              employee.fathername as InchargeFatherName,\r\n" +
                               "              employee.Mothername as InchargeMotherName,\r\n" +
                               "              employee.spousename as InchargeSpouseName,\r\n" +
                               "              employee.departmentid as InchargeDepartmentId,\r\n" +
                               "              empdepartment.DEPARTMENTCODE as InchargeDepartmentCode,\r\n" +
                               "              empdepartment.DEPARTMENTNAME as InchargeDepartmentName,\r\n" +
                               "              employee.DESIGNATIONID as InchargeDesignationId,\r\n" +
                               "              empdesignation.GCMCODE as InchargeDesignationCode,\r\n" +
                               "              empdesignation.GCMNAME as InchargeDesignationName,\r\n" +
                               "              empdesignation.GCMTYPEID as InchargeDesignationTypeId,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.SPECIALINSTRUCTION as MMHeadSpecialInstruction,\r\n" +
                               "              mmhead.ISACCOUNTPOST as MMHeadIsAccountPost,\r\n" +
                               "              mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId,\r\n" +
                               "              transactiontype.TRANSACTIONTYPECODE AS TaxTransactionTypeCode,\r\n" +
                               "              transactiontype.TRANSACTIONTYPENAME AS TaxTransactionTypeName,\r\n" +
                               "              transactiontype.LOCATIONTYPE as TaxTransactionTypeLocationType,\r\n" +
                               "              mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n" +
                               "              transactiontype1.TRANSACTIONTYPECODE AS DutyTransactionTypeCode,\r\n" +
                               "              transactiontype1.TRANSACTIONTYPENAME AS DutyTransactionTypeName,\r\n" +
                               "              transactiontype1.LOCATIONTYPE as DutyTransactionTypeLocationType,\r\n" +
                               "              transactiontype1.TRACKINGTYPE AS DutyTransactionTypeTrackingType,\r\n" +
                               "              mmhead.SHIPMENTTYPE as MMHeadShipmentType,\r\n" +
                               "              mmhead.TRANSPORTERID as TransporterId,\r\n" +
                               "              party1.PARTYCODE AS TransporterCode,\r\n" +
                               "              party1.PARTYNAME AS TransporterName,\r\n" +
                               "\r\n" +
                               "              party1.PARTYSHORTNAME as TransporterShortName,\r\n" +
                               "              transaddr.GSTIN as TransporterGSTIn,\r\n" +
                               "              mmhead.VEHICLEID as VehicleId,\r\n" +
                               "              vehicle.VEHICLENUMBER AS VehicleNumber,\r\n" +
                               "              CAST(mmhead.VEHICLEEMPTYWEIGHT AS DOUBLE PRECISION)  as MMHeadVehicleEmptyWeight,\r\n" +
                               "              CAST(mmhead.VEHICLELOADWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleLoadWeight,\r\n" +
                               "              CAST(mmhead.VEHICLENETWEIGHT AS DOUBLE PRECISION) as MMHeadVehicleNetWeight,\r\n" +
                               "              mmhead.DRIVERID as DriverId,\r\n" +
                               "              '' AS DriverCode,\r\n" +
                               "              driver.DRIVERNAME as DriverDriverName,\r\n" +
                               "              mmhead.MODEOFDELIVERY as MMHeadModeOfDelivery,\r\n" +
                               "              mmhead.LRNUMBER as MMHeadLRNumber,\r\n" +
                               "              mmhead.LRDATE AS MMHeadLRDate,\r\n" +
                               "              mmhead.TRIPID AS MMHeadTripId,\r\n" +
                               "              mmhead.COUNTERSESSIONID AS MMHeadCounterSessionId,\r\n" +
                               "              mmhead.DELIVERYTERMS as MMHeadDeliveryTerms,\r\n" +
                               "              mmhead.DELIVERYINSTRUCTIONS as MMHeadDeliveryInstructions,\r\n" +
                               "              mmhead.ISCAPITALUSE as MMHeadIsCapitalUse,\r\n" +
                               "              mmhead.DOCUMENTNATURE as MMHeadNature,\r\n" +
                               "              mmhead.COUNTRYID as CountryId,\r\n" +
                               "              Country2.COUNTRYCODE AS CountryCode,\r\n" +
                               "              Country2.COUNTRYNAME AS CountryName,\r\n" +
                               "              mmhead.FROMPORTID as FromPortId,\r\n" +
                               "              port.PORTNAME AS FromPortName,\r\n" +
                               "              mmhead.TOPORTID as ToPortId,\r\n" +
                               "              port1.PORTNAME AS ToPortName,\r\n" +
                               "              mmhead.MERCHANDISERID as MerchandiserId,\r\n" +
                               "              muser.USERCODE AS MerchandiserCode,\r\n" +
                               "              muser.USERNAME AS MerchandiserName,\r\n" +
                               "              muser.PRIMARYMAIL AS MerchandiserPrimaryMail,\r\n" +
                               "              muser.PRIMARYMOBILE AS MerchandiserPrimaryMobile,\r\n" +
                               "              mmhead.PARAMETERSETID as ParameterSetId,\r\n" +
                               "              parameterset.PARAMETERSETCODE AS ParameterSetCode,\r\n" +
                               "              parameterset.PARAMETERSETNAME AS ParameterSetName,\r\n" +
                               "              mmhead.SEASON as MMHeadSeason,\r\n" +
                               "\r\n" +
                               "              partybranchaddress.AddressId as PartyBranchAddressId,\r\n" +
                               "              partybranchaddress.ADDRESSLINE1 AS PartyBranchAddressLine1,\r\n" +
                               "              partybranchaddress.ADDRESSLINE2 AS PartyBranchAddressLine2,\r\n" +
                               "              partybranchaddress.ADDRESSLINE3 AS PartyBranchAddressLine3,\r\n" +
                               "              partybranchaddress.ADDRESSLINE4 AS PartyBranchAddressLine4,\r\n" +
                               "              partybranchaddress.ADDRESSLINE5 AS PartyBranchAddressLine5,\r\n" +
                               "              partybranchaddress.AddressNature AS PartyBranchAddressAddressNature,\r\n" +
                               "              partybranchaddress.AddressType AS PartyBranchAddressAddressType,\r\n" +
                               "              partybranchaddress.ExciseCircle as PartyBranchAddressExciseCircle,\r\n" +
                               "              partybranchaddress.ExciseCodeNumber as PartyBranchAddressExciseCodeNumber,\r\n" +
                               "              partybranchaddress.ExciseCollectrate as PartyBranchAddressExciseCollectrate,\r\n" +
                               "              partybranchaddress.ExciseDivision as PartyBranchAddressExciseDivision,\r\n" +
                               "              partybranchaddress.ExciseNotification as PartyBranchAddressExciseNotification,\r\n" +
                               "              partybranchaddress.ExciseRange as PartyBranchAddressExciseRange,\r\n" +
                               "              partybranchaddress.ExciseRegisterNumber as PartyBranchAddressExciseRegisterNumber,\r\n" +
                               "              partybranchaddress.Fax AS PartyBranchAddressFax,\r\n" +
                               "              partybranchaddress.GeoCode as PartyBranchAddressGeoCode,\r\n" +
                               "              partybranchaddress.Mail as PartyBranchAddressMail,\r\n" +
                               "              partybranchaddress.Mobile as PartyBranchAddressMobile,\r\n" +
                               "              partybranchaddress.ObjectId as PartyBranchAddressObjectId,\r\n" +
                               "              partybranchaddress.ObjectTypeId as PartyBranchAddressObjectTypeId,\r\n" +
                               "              partybranchaddress.PAN as PartyBranchAddressPAN,\r\n" +
                               "              partybranchaddress.Phone as PartyBranchAddressPhone,\r\n" +
                               "              partybranchaddress.ServiceTaxNumber as PartyBranchAddressServiceTaxNumber,\r\n" +
                               "              partybranchaddress.TAN as PartyBranchAddressTAN,\r\n" +
                               "              partybranchaddress.VATCSTNumber as PartyBranchAddressVATCSTNumber,\r\n" +
                               "              partybranchaddress.VATTINNumber as PartyBranchAddressVATTINNumber,\r\n" +
                               "              partybranchaddress.Web as PartyBranchAddressWeb,\r\n" +
                               "              partybranchaddress.OBJECTID AS PartyBranchAddressObjectId,\r\n" +
                               "              partybranchaddress.ZIPCODE AS PartyBranchAddressZipCode,\r\n" +
                               "              partybranchaddresscity.CITYNAME AS PartyBranchAddressCityName,\r\n" +
                               "              partybranchaddresscity.CITYID\tas PartyBranchAddressCityId,\r\n" +
                               "              partybranchaddresscity.CITYCODE as PartyBranchAddressCityCode,\r\n" +
                               "              partybranchaddresscountry.COUNTRYNAME AS PartyBranchAddressCountryName,\r\n" +
                               "              partybranchaddresscountry.COUNTRYCODE AS PartyBranchAddressCountryCode,\r\n" +
                               "              partybranchaddresscountry.COUNTRYID as PartyBranchAddressCountryId,\r\n" +
                               "              partybranchaddress.STANDARDREGIONID AS PartyBranchAddressStandardRegionId,\r\n" +
                               "              partybranchaddressregion.REGIONNAME AS PartyBranchAddressStandardRegionName,\r\n" +
                               "              partybranchaddressregion.REGIONCODE AS PartyBranchAddressStandardRegionCode,\r\n" +
                               "              partybranchaddress.GSTIN as PartyBranchAddressGSTIN,\r\n" +
                               "              partybranchaddress.StateId AS PartyBranchAddressStateId,\r\n" +
                               "              partybranchaddressstate.STATECODE as PartyBranchAddressStateCode,\r\n" +
                               "              partybranchaddressstate.STATENAME as PartyBranchAddressStateName,\r\n" +
                               "              partybranchaddressstate.GSTStateCode as PartyBranchAddressStateGSTStateCode,\r\n" +
                               "              partybranchaddressstate.TINStart as PartyBranchAddressStateTINStart,\r\n" +
                               "              partybranchaddressstate.CountryId as PartyBranchAddressStateCountryId,\r\n" +
                               "              partybranchaddressstatecountry.CountryCode as PartyBranchAddressStateCountryCode,\r\n" +
                               "              partybranchaddressstatecountry.CountryName as PartyBranchAddressStateCountryName,\r\n" +
                               "              ouaddress.AddressId as OUAddressId,\r\n" +
                               "              ouaddress.ADDRESSLINE1 AS OUAddressLine1,\r\n" +
                               "              ouaddress.ADDRESSLINE2 AS OUAddressLine2,\r\n" +
                               "              ouaddress.ADDRESSLINE3 AS OUAddressLine3,\r\n" +
                               "              ouaddress.ADDRESSLINE4 AS OUAddressLine4,\r\n" +
                               "              ouaddress.ADDRESSLINE5 AS OUAddressLine5,\r\n" +
                               "              ouaddress.AddressNature AS OUAddressAddressNature,\r\n" +
                               "              ouaddress.AddressType AS OUAddressAddressType,\r\n" +
                               "              ouaddress.ExciseCircle as OUAddressExciseCircle,\r\n" +
                               "              ouaddress.ExciseCodeNumber as OUAddressExciseCodeNumber,\r\n" +
                               "              ouaddress.ExciseCollectrate as OUAddressExciseCollectrate,\r\n" +
                               "              ouaddress.ExciseDivision as OUAddressExciseDivision,\r\n" +
                               "              ouaddress.ExciseNotification as OUAddressExciseNotification,\r\n" +
                               "              ouaddress.ExciseRange as OUAddressExciseRange,\r\n" +
                               "              ouaddress.ExciseRegisterNumber as OUAddressExciseRegisterNumber,\r\n" +
                               "              ouaddress.Fax AS OUAddressFax,\r\n" +
                               "              ouaddress.GeoCode as OUAddressGeoCode,\r\n" +
                               "              ouaddress.Mail as OUAddressMail,\r\n" +
                               "              ouaddress.Mobile as OUAddressMobile,\r\n" +
                               "              ouaddress.ObjectId as OUAddressObjectId,\r\n" +
                               "              ouaddress.ObjectTypeId as OUAddressObjectTypeId,\r\n" +
                               "              ouaddress.PAN as OUAddressPAN,\r\n" +
                               "              ouaddress.Phone as OUAddressPhone,\r\n" +
                               "              ouaddress.ServiceTaxNumber as OUAddressServiceTaxNumber,\r\n" +
                               "              ouaddress.TAN as OUAddressTAN,\r\n" +
                               "              ouaddress.VATCSTNumber as OUAddressVATCSTNumber,\r\n" +
                               "              ouaddress.VATTINNumber as OUAddressVATTINNumber,\r\n" +
                               "              ouaddress.Web as OUAddressWeb,\r\n" +
                               "              ouaddress.OBJECTID AS OUAddressObjectId,\r\n" +
                               "              ouaddress.ZIPCODE AS OUAddressZipCode,\r\n" +
                               "              ouaddresscity.CITYNAME AS OUAddressCityName,\r\n" +
                               "              ouaddresscity.CITYID\tas OUAddressCityId,\r\n" +
                               "              ouaddresscity.CITYCODE as OUAddressCityCode,\r\n" +
                               "              ouaddresscountry.COUNTRYNAME AS OUAddressCountryName,\r\n" +
                               "              ouaddresscountry.COUNTRYCODE AS OUAddressCountryCode,\r\n" +
                               "              ouaddresscountry.COUNTRYID as OUAddressCountryId,\r\n" +
                               "              ouaddress.STANDARDREGIONID AS OUAddressStandardRegionId,\r\n" +
                               "              ouaddressregion.REGIONNAME AS OUAddressStandardRegionName,\r\n" +
                               "              ouaddressregion.REGIONCODE AS OUAddressStandardRegionCode,\r\n" +
                               "              ouaddress.GSTIN as OUAddressGSTIN,\r\n" +
                               "              ouaddress.StateId AS OUAddressStateId,\r\n" +
                               "              ouaddressstate.STATECODE as OUAddressStateCode,\r\n" +
                               "              ouaddressstate.STATENAME as OUAddressStateName,\r\n" +
                               "              ouaddressstate.GSTStateCode as OUAddressStateGSTStateCode,\r\n" +
                               "              ouaddressstate.TINStart as OUAddressStateTINStart,\r\n" +
                               "              ouaddressstate.CountryId as OUAddressStateCountryId,\r\n" +
                               "              ouaddressstatecountry.CountryCode as OUAddressStateCountryCode,\r\n" +
                               "              ouaddressstatecountry.CountryName as OUAddressStateCountryName, +\r\n" +
                               "\r\n" +
                               "              mmhead.DOCUMENTCHARGESID AS MMHeadDocumentChargesId,\r\n" +
                               "              mmhead.VOUCHERID as VoucherId,\r\n" +
                               "              voucher.VOUCHERNUMBER AS VoucherVoucherNumber,\r\n" +
                               "              mmhead.LOTID as LotId,\r\n" +
                               "              lot.LOTNUMBER AS LotLotNumber,\r\n" +
                               "              mmhead.FORMSRECEIVEDSTATUS AS MMHeadFormsReceivedStatus,\r\n" +
                               "              mmhead.FORMSRECEIVEDTYPE AS MMHeadFormsReceivedType,\r\n" +
                               "              mmhead.FORMSRECEIVEDNUMBER AS MMHeadFormsReceivedNumber,\r\n" +
                               "              mmhead.FORMSRECEIVEDDATE AS MMHeadFormsReceivedDate,\r\n" +
                               "              CAST(mmhead.FORMSRECEIVEDVALUE AS DOUBLE PRECISION) as MMHeadFormsReceivedValue,\r\n" +
                               "\r\n" +
                               "               mmhead.formsissuedtype as MMHeadFormsIssuedType,\r\n" +
                               "\r\n" +
                               "              mmhead.FORMSISSUEDSTATUS AS MMHeadFormsIssuedStatus,\r\n" +
                               "              mmhead.FORMSISSUEDNUMBER AS MMHeadFormsIssuedNumber,\r\n" +
                               "              mmhead.FORMSISSUEDDATE AS MMHeadFormsIssuedDate,\r\n" +
                               "              CAST(mmhead.FORMSISSUEDVALUE AS DOUBLE PRECISION) as MMHeadFormsIssuedValue,\r\n" +
                               "              mmhead.CREATEDBYID as MMHeadCreatedById,\r\n" +
                               "              CreatedByUser.UserCode as  MMHeadCreatedByCode,\r\n" +
                               "              CreatedByUser.UserName as  MMHeadCreatedByName, \r\n" +
                               "\r\n" +
                               "              CreatedByUser.PRIMARYMAIL as  MMHeadCreatedByPrimaryMail,\r\n" +
                               "              CreatedByUser.PRIMARYMOBILE as  MMHeadCreatedByPrimaryMobile,\r\n" +
                               "              CreatedByUser.PrimaryPhone as  MMHeadCreatedByPrimaryPhone,\r\n" +
                               "              mmhead.CREATEDON AS MMHeadCreatedOn,\r\n" +
                               "              CreatedByUser.OutOfOfficeRemarks as MMHeadCreatedByRemarks,\r\n" +
                               "              mmhead.MODIFIEDBYID as MMHeadModifiedById,\r\n" +
                               "              ModifiedByUser.UserCode as  MMHeadModifiedByCode,\r\n" +
                               "              ModifiedByUser.UserName as  MMHeadModifiedByName,\r\n" +
                               "\r\n" +
                               "              ModifiedByUser.PRIMARYMAIL as  MMHeadModifiedByPrimaryMail,\r\n" +
                               "              ModifiedByUser.PRIMARYMOBILE as  MMHeadModifiedByPrimaryMobile,\r\n" +
                               "              ModifiedByUser.PrimaryPhone as  MMHeadModifiedByPrimaryPhone,\r\n" +
                               "\t\t\t\t\t    modifieddesignation.GCMCode as MMHeadModifiedByDesignationCode,\r\n" +
                               "  modifieddesignation.GCMName as MMHeadModifiedByDesignationName,\r\n" +
                               "              \r\n" +
                               "\r\n" +
                               "              mmhead.MODIFIEDON as MMHeadModifiedOn,\r\n" +
                               "              ModifiedByUser.OutOfOfficeRemarks as MMHeadModifiedByRemarks,\r\n" +
                               "              mmhead.STATUS as MMHeadStatus,\r\n" +
                               "              mmhead.VERSION AS MMHeadVersion,\r\n" +
                               "              mmhead.ISACCOUNTPOST AS IsAccountPosting,\r\n" +
                               "              mmhead.DUTYPAIDBILLNUMBER AS MMHeadDutyPaidBillNumber,\r\n" +
                               "              mmhead.DUTYPAIDBILLDATE AS MMHeadDutyPaidBillDate,\r\n" +
                               "              mmhead.DUTYPAIDPARTYBRANCHID as DutyPaidPartyBranchId,\r\n" +
                               "              partybranch.PARTYBRANCHCODE AS DutyPaidPartyBranchCode,\r\n" +
                               "              partybranch.PARTYBRANCHNAME AS DutyPaidPartyBranchName,\r\n" +
                               "              mmhead.AmendmentSlNo AS MMHeadAmendmentSlNo,\r\n" +
                               "              CAST(mmhead. TotalItemGrossValue  AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValue,\r\n" +
                               "              CAST(mmhead. TotalItemGrossValueFC AS DOUBLE PRECISION) AS MMHeadTotalItemGrossValueFC,\r\n" +
                               "              mmhead.TOCOUNTRYID as ToCountryId,\r\n" +
                               "              country3.COUNTRYCODE AS ToCountryCode,\r\n" +
                               "              country3.COUNTRYNAME AS ToCountryName,\r\n" +
                               "              CAST(mmhead.DocumentRealisationValueFC AS DOUBLE PRECISION) AS MMHeadDocumentRealisationValueFC,\r\n" +
                               "              mmhead.TERMSETID as TermsSetId,\r\n" +
                               "              termsset.TERMSSETNAME as TermsSetName,\r\n" +
                               "              termsset.TERMSSETTYPE as TermsSetType,\r\n" +
                               "              termsset.ISSALESAPPLICABLE as TermsSetIsSalesApplicable,\r\n" +
                               "              termsset.ISPURCHASEAPPLICABLE as TermsSetIsPurchaseApplicable,\r\n" +
                               "              mmhead.REASONID AS ReasonId,\r\n" +
                               "              reason.ReasonCode as ReasonCode,\r\n" +
                               "              reason.ReasonName AS ReasonName,\r\n" +
                               "              mmhead.GATEENTRYID AS GateEntryId,\r\n" +
                               "              gateentry.GATEENTRYNUMBER AS GateEntryNumber,\r\n" +
                               "              mmhead.DESPATCHEDON as MMHeadDespatchedOn,\r\n" +
                               "              mmhead.EXCISEREGISTERID AS ExciseRegisterId,\r\n" +
                               "              exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,\r\n" +
                               "              mmhead.EXCISEREGISTERLASTNO as MMHeadExciseRegisterLastNo,\r\n" +
                               "              mmhead.STOCKPOSTING AS MMHeadStockPosting,\r\n" +
                               "              mmhead.FROMQUALITYTYPE AS MMHeadFromQualityType,\r\n" +
                               "              mmhead.TOQUALITYTYPE AS MMHeadToQualityType,\r\n" +
                               "              mmhead.LRPAYMENTTYPE AS MMHeadLRPaymentType,\r\n" +
                               "              CAST(mmhead.LRAMOUNT  AS DOUBLE PRECISION) as MMHeadLRAmount,\r\n" +
                               "              mmhead.LRBILLEDNUMBER as MMHeadLRBilledNumber,\r\n" +
                               "              mmhead.GENERATEALLOCATIONID AS GenerateAllocationId,\r\n" +
                               "              mallocation.ALLOCATIONNAME AS GenerateAllocationName,\r\n" +
                               "              mmhead.EFFECTIVEFROM AS MMHeadEffectiveFrom,\r\n" +
                               "              mmhead.EFFECTIVETO AS MMHeadEffectiveTo,\r\n" +
                               "              mmhead.REVISIONNUMBER AS MMHeadRevisionNumber,\r\n" +
                               "              mmhead.REVISIONDATE  AS MMHeadRevisionDate,\r\n" +
                               "              mmhead.REVISEDFROMDOCUMENTID AS RevisedFromDocumentId,\r\n" +
                               "              mmhead.REVISEDTODOCUMENTID AS RevisedTodocumentId,\r\n" +
                               "              mmhead.PRIMARYDOCUMENTID AS PrimaryDocumentId,\r\n" +
                               "              mmhead.DocumentStatus AS MMHeadDocumentStatus,\r\n" +
                               "              mmhead.DocumentType AS MMHeadDocumentType,\r\n" +
                               "              mmhead.IsStandardBill AS MMHeadIsStandardBill,\r\n" +
                               "              mmhead.IsSeparateBill AS MMHeadIsSeparateBill,\r\n" +
                               "              mmhead.SHIPTOPARTYID as ShipToPartyId,\r\n" +
                               "              party4.PARTYCODE as ShipToPartyCode,\r\n" +
                               "              party4.PARTYNAME as ShipToPartyName,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              party4.PARTYSHORTNAME as ShipToPartyShortName,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.SHIPTOPARTYBRANCHID AS ShipToPartyBranchId,\r\n" +
                               "              partybranch2.PARTYBRANCHCODE as ShipToPartyBranchCode,\r\n" +
                               "              partybranch2.PARTYBRANCHNAME as ShipToPartyBranchName,\r\n" +
                               "\r\n" +
                               "              party5.PARTYID as ShipToPartyBranchPartyId,\r\n" +
                               "              party5.PARTYCODE as ShipToPartyBranchPartyCode,\r\n" +
                               "              party5.PARTYNAME as ShipToPartyBranchPartyName,\r\n" +
                               "              party5.PARTYSHORTNAME as ShipToPartyBranchPartyShortName,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.ContractTypeId AS ContractTypeId,\r\n" +
                               "\r\n" +
                               "              mgcm.GCMCODE as ContractTypeCode,\r\n" +
                               "\r\n" +
                               "              mgcm.GCMNAME AS ContractTypeName,\r\n" +
                               "              mmhead.DOCUMENTTERMSETID as DocumentTermSetId,\r\n" +
                               "              termsset1.TERMSSETNAME as DocumentTermSetName,\r\n" +
                               "              mmhead.MaterialReceiptStatus AS MMHeadMaterialReceiptStatus,\r\n" +
                               "              mmhead.PartyMaterialNumber As MMHeadPartyMaterialNumber,\r\n" +
                               "              mmhead.PartyMaterialDate AS MMHeadPartyMaterialDate,\r\n" +
                               "              mmhead.PartyAccountedNumber AS MMHeadPartyAccountedNumber,\r\n" +
                               "              mmhead.PartyAccountedDate AS MMHeadPartyAccountedDate,\r\n" +
                               "              mmhead.ContainerNo AS MMHeadContainerNo, \r\n" +
                               "              CAST(mmhead.CODAMOUNT AS DOUBLE PRECISION) AS MMHeadCODAmount, \r\n" +
                               "              mmhead.InsuranceId AS InsuranceId, \r\n" +
                               "              insurance.PolicyNumber AS InsurancePolicyNumber, \r\n" +
                               "              mmhead.DELIVERYTERMTYPE as DeliveryTermType,\r\n" +
                               "              mmhead.COUNTRYOFFINALID as CountryOfFinalId,\r\n" +
                               "              countryoffinal.COUNTRYCODE as CountryOfFinalCode,\r\n" +
                               "              countryoffinal.COUNTRYNAME as CountryOfFinalName,\r\n" +
                               "              mmhead.FREIGHTTYPE\tas\tFreightType,\r\n" +
                               "              mmhead.FREIGHTREMARKS\tas\tFreightRemarks,\r\n" +
                               "              mmhead.FINALDESTINATION\tas\tFinalDestination,\r\n" +
                               "              mmhead.BLNUMBER\tas\tBlNumber,\r\n" +
                               "              mmhead.BLDATE\tas\tBlDate,\r\n" +
                               "              mmhead.SBNUMBER\tas\tSbNumber,\r\n" +
                               "              mmhead.SBDATE\tas\tSbDate,\r\n" +
                               "              mmhead.ARETYPE\tas\tAREType,\r\n" +
                               "              mmhead.ARENUMBER\tas\tARENumber,\r\n" +
                               "              mmhead.AREDATE\tas\tAREDate,\r\n" +
                               "              mmhead.VESSELNO\tas\tVesselNo,\r\n" +
                               "              mmhead.PRECARRIAGE\tas\tPreCarriage,\r\n" +
                               "              mmhead.CEXCISESEALNO\tas\tCExciseseAlNo,\r\n" +
                               "              mmhead.BOTTLESEALNO\tas\tBottleSealNo,\r\n" +
                               "              mmhead.CARTONDESCRIPTION\tas\tCartonDescription,\r\n" +
                               "              mmhead.PACKDESCRIPTION\tas\tPackDescription,\r\n" +
                               "              mmhead.CARTONMARKS\tas\tCartonMarks,\r\n" +
                               "              mmhead.RECEIPTPLACE\tas\tReceiptPlace,\r\n" +
                               "              mmhead.INSURANCETYPE\tas\tInsuranceType,\r\n" +
                               "              mmhead.OurBankid as OurBankId,\r\n" +
                               "              ourbank.GCMCODE as OurBankCode,\r\n" +
                               "              ourbank.GCMNAME as OurBankName,\r\n" +
                                "                ourbank.remarks as OurBankRemarks,\r\n" +
                               "              mmhead.PartyBankId as PartyBankId,\r\n" +
                               "              partybank.GCMCODE as PartyBankCode,\r\n" +
                               "              partybank.GCMNAME as PartyBankName,\r\n" +
                               "              mmhead.LCID as LCId,\r\n" +
                               "\r\n" +
                               "              lc.LCENTRYNUMBER as LCEntryNumber,\r\n" +
                               "              lc.LCENTRYDATE as LCEntryDate,\r\n" +
                               "              lc.REFERENCENUMBER as LCReferenceNumber,\r\n" +
                               "              lc.REFERENCEDATE as LCReferenceDate,\r\n" +
                               "              lc.PARTYID as LCPartyId,\r\n" +
                               "              lcparty.PARTYCODE as LCPartyCode,\r\n" +
                               "              lcparty.PARTYNAME as LCPartyName,\r\n" +
                               "              lcparty.PARTYSHORTNAME as LCPartyShortName,\r\n" +
                               "              lc.PARTYBRANCHID as LCPartyBranchId,\r\n" +
                               "              lcpartybranch.PartyBranchCode as LCPartyBranchCode,\r\n" +
                               "              lcpartybranch.PartyBranchName as LCPartyBranchName,\r\n" +
                               "              lcpartybranchaddress.AddressId as LCPartyBranchAddressId,\r\n" +
                               "              lcpartybranchaddress.ADDRESSLINE1 AS LCPartyBranchAddressLine1,\r\n" +
                               "              lcpartybranchaddress.ADDRESSLINE2 AS LCPartyBranchAddressLine2,\r\n" +
                               "              lcpartybranchaddress.ADDRESSLINE3 AS LCPartyBranchAddressLine3,\r\n" +
                               "              lcpartybranchaddress.ADDRESSLINE4 AS LCPartyBranchAddressLine4,\r\n" +
                               "              lcpartybranchaddress.ADDRESSLINE5 AS LCPartyBranchAddressLine5,\r\n" +
                               "              lcpartybranchaddress.AddressNature AS LCPartyBranchAddressAddressNature,\r\n" +
                               "              lcpartybranchaddress.AddressType AS LCPartyBranchAddressAddressType,\r\n" +
                               "              lcpartybranchaddress.ExciseCircle as LCPartyBranchAddressExciseCircle,\r\n" +
                               "              lcpartybranchaddress.ExciseCodeNumber as LCPartyBranchAddressExciseCodeNumber,\r\n" +
                               "              lcpartybranchaddress.ExciseCollectrate as LCPartyBranchAddressExciseCollectrate,\r\n" +
                               "              lcpartybranchaddress.ExciseDivision as LCPartyBranchAddressExciseDivision,\r\n" +
                               "              lcpartybranchaddress.ExciseNotification as LCPartyBranchAddressExciseNotification,\r\n" +
                               "              lcpartybranchaddress.ExciseRange as LCPartyBranchAddressExciseRange,\r\n" +
                               "              lcpartybranchaddress.ExciseRegisterNumber as LCPartyBranchAddressExciseRegisterNumber,\r\n" +
                               "              lcpartybranchaddress.Fax AS LCPartyBranchAddressFax,\r\n" +
                               "              lcpartybranchaddress.GeoCode as LCPartyBranchAddressGeoCode,\r\n" +
                               "              lcpartybranchaddress.Mail as LCPartyBranchAddressMail,\r\n" +
                               "              lcpartybranchaddress.Mobile as LCPartyBranchAddressMobile,\r\n" +
                               "              lcpartybranchaddress.ObjectId as LCPartyBranchAddressObjectId,\r\n" +
                               "              lcpartybranchaddress.ObjectTypeId as LCPartyBranchAddressObjectTypeId,\r\n" +
                               "              lcpartybranchaddress.PAN as LCPartyBranchAddressPAN,\r\n" +
                               "              lcpartybranchaddress.Phone as LCPartyBranchAddressPhone,\r\n" +
                               "              lcpartybranchaddress.ServiceTaxNumber as LCPartyBranchAddressServiceTaxNumber,\r\n" +
                               "              lcpartybranchaddress.TAN as LCPartyBranchAddressTAN,\r\n" +
                               "              lcpartybranchaddress.VATCSTNumber as LCPartyBranchAddressVATCSTNumber,\r\n" +
                               "              lcpartybranchaddress.VATTINNumber as LCPartyBranchAddressVATTINNumber,\r\n" +
                               "              lcpartybranchaddress.Web as LCPartyBranchAddressWeb,\r\n" +
                               "              lcpartybranchaddress.OBJECTID AS LCPartyBranchAddressObjectId,\r\n" +
                               "              lcpartybranchaddress.ZIPCODE AS LCPartyBranchAddressZipCode,\r\n" +
                               "              lcpartybranchaddresscity.CITYNAME AS LCPartyBranchAddressCityName,\r\n" +
                               "              lcpartybranchaddresscity.CITYID\tas LCPartyBranchAddressCityId,\r\n" +
                               "              lcpartybranchaddresscity.CITYCODE as LCPartyBranchAddressCityCode,\r\n" +
                               "              lcpartybranchaddresscountry.COUNTRYNAME AS LCPartyBranchAddressCountryName,\r\n" +
                               "              lcpartybranchaddresscountry.COUNTRYCODE AS LCPartyBranchAddressCountryCode,\r\n" +
                               "              lcpartybranchaddresscountry.COUNTRYID as LCPartyBranchAddressCountryId,\r\n" +
                               "              lcpartybranchaddress.STANDARDREGIONID AS LCPartyBranchAddressStandardRegionId,\r\n" +
                               "              lcpartybranchaddressregion.REGIONNAME AS LCPartyBranchAddressStandardRegionName,\r\n" +
                               "              lcpartybranchaddressregion.REGIONCODE AS LCPartyBranchAddressStandardRegionCode,\r\n" +
                               "              lcpartybranchaddress.GSTIN as LCPartyBranchAddressGSTIN,\r\n" +
                               "              lcpartybranchaddress.StateId AS LCPartyBranchAddressStateId,\r\n" +
                               "              lcpartybranchaddressstate.STATECODE as LCPartyBranchAddressStateCode,\r\n" +
                               "              lcpartybranchaddressstate.STATENAME as LCPartyBranchAddressStateName,\r\n" +
                               "              lcpartybranchaddressstate.GSTStateCode as LCPartyBranchAddressStateGSTStateCode,\r\n" +
                               "              lcpartybranchaddressstate.TINStart as LCPartyBranchAddressStateTINStart,\r\n" +
                               "              lcpartybranchaddressstate.CountryId as LCPartyBranchAddressStateCountryId,\r\n" +
                               "              lcpartybranchaddressstatecountry.CountryCode as LCPartyBranchAddressStateCountryCode,\r\n" +
                               "              lcpartybranchaddressstatecountry.CountryName as LCPartyBranchAddressStateCountryName,\r\n" +
                               "              lc.LCNO as LCNo,\r\n" +
                               "              lc.LCDATE as  LCDate,\r\n" +
                               "              lc.LCDESCRIPTION as LCDescription,\r\n" +
                               "              lc.CURRENCYID as LCCurrencyId,\r\n" +
                               "              lccurrency.CURRENCYCODE as LCCurrencyCode,\r\n" +
                               "              lccurrency.CURRENCYSYMBOL as LCCurrencySymbol,\r\n" +
                               "              lccurrency.CURRENCYNAME as LCCurrencyName,\r\n" +
                               "              lc.LCAMOUNT as LCAmount,\r\n" +
                               "              lc.LCTYPE as LCType,\r\n" +
                               "              lc.LCEXPIRYDATE as LCExpiryDate,\r\n" +
                               "              lc.ISPARTIALSHIPMENT as LCIsPartialShipment,\r\n" +
                               "              lc.MARKANDNOS as LCMarkAndNos,\r\n" +
                               "              lc.FRIEGHT as LCFright,\r\n" +
                               "              lc.FRIEGHTTERMS as LCFrieghtTerms,\r\n" +
                               "              lc.OURBANKACCOUNTID as LCOurBankAccountId,\r\n" +
                               "              lcourbankaccount.ACCOUNTCODE AS LCOurBankAccountCode,\r\n" +
                               "              lcourbankaccount.ACCOUNTNAME AS LCOurBankAccountName,\r\n" +
                               "              lc.PARTYBANKID as LCPartyBankId,\r\n" +
                               "              lcpartybank.GCMCODE AS LCPartyBankCode,\r\n" +
                               "              lcpartybank.GCMNAME AS LCPartyBankName,\r\n" +
                               "              lc.LCPAYTYPE as LCPayType,\r\n" +
                               "              lc.NOOFDAYS as LCNoOfDays,\r\n" +
                               "              lc.ORIGIN as LCOrigin,\r\n" +
                               "              lc.DESTINATION as LCDestination,\r\n" +
                               "              lc.PRECARRIAGE as LCPrecarriage,\r\n" +
                               "              lc.RECEIPTPLACE as LCReceiptPlace,\r\n" +
                               "              lc.VESSELNO as LCVesselNo,\r\n" +
                               "              lc.LOADPORT as LCLoadPort,\r\n" +
                               "              lc.DISCHARGEPORT as LCDischargePort,\r\n" +
                               "              lc.FINALDESTINATION as LCFinalDestination,\r\n" +
                               "              lc.PAYMENTREMARKS as LCPaymentRemarks,\r\n" +
                               "              lc.DELIVERYREMARKS as LCDeliveryRemarks,\r\n" +
                               "              lc.CONVERSIONRATE as LCConVersionRate,\r\n" +
                               "              lc.ENTEREDCONVERSIONRATE as LCEnteredConversionRate,\r\n" +
                               "              lc.LCOPENUTILISED\t as LCOpenUtilised,\r\n" +
                               "              lc.LCUTILISED as LCUtilised,\r\n" +
                               "              lc.FLUCTUATION as LCFluctuation,\r\n" +
                               "              lc.LCNATURE as LCNature,\r\n" +
                               "              lc.TRANSHIPMENT  as LCTranshipment,\r\n" +
                               "              lc.TRANSACTIONLCTYPE as LCTransActionLCType,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              mmhead.LICENSEID as LicenseId,\r\n" +
                               "              mmhead.DELIVERYTERMTYPE as DeliveryTermType,\r\n" +
                                 "\r\n" +
                               "               billparty.partyname as BillToPartyName,\r\n" +
                               "               billparty.partycode as BillToPartyCode,\r\n" +
                               "\r\n" +
                               "\r\n" +
                               "              CASE WHEN address.ObjectId = -1899999977 Then ou.ORGANIZATIONUNITNAME else billpb.PARTYBRANCHNAME end as BillToAddressName,\r\n" +
"              CASE WHEN address1.ObjectId = -1899999977 then ou.ORGANIZATIONUNITNAME else partybranch2.PARTYBRANCHNAME end as ShipToAddressName, \r\n" +

"              CASE WHEN address.ObjectId = -1899999977 Then ou.ORGANIZATIONUNITCODE else billpb.PARTYBRANCHCODE end as BillToAddressCode,\r\n" +
"              CASE WHEN address1.ObjectId = -1899999977 then ou.ORGANIZATIONUNITCODE else partybranch2.PARTYBRANCHCODE end as ShipToAddressCode,\r\n" +

"              mmhead.EBNumber as EBNumber,\r\n" +
"              CAST(mmhead.BillValue AS DOUBLE PRECISION) AS BillValue,\r\n" +


"              CONVERT(VARCHAR(10), mmhead.DocumentDate , 105 ) as DocDate,\r\n" +
"              CONVERT(VARCHAR(10), mmhead.ReferenceDate , 105 ) as RefDate,\r\n" +
"              CONVERT(VARCHAR(10), mmhead.PartyReferenceDate , 105 ) as PtRefDate,\r\n" +
"              CONVERT(VARCHAR(10), mmhead.Createdon , 105 ) as CreateOn,\r\n" +
"              CONVERT(VARCHAR(10), mmhead.Modifiedon , 105 ) as ModiOn,\r\n" +
"              CONVERT(VARCHAR(10), mmhead.Despatchedon , 105 ) as DespatchOn,\r\n" +
"              CAST(acpost.DEBIT AS DOUBLE PRECISION) as AcPostDebit,\r\n" +
"              CAST(acpost.CREDIT AS DOUBLE PRECISION) as AcPostCredit,\r\n" +
"              CAST(acpost.OPENING AS DOUBLE PRECISION) as AcPostOpening,\r\n" +
"              CAST(acpost.CLOSING AS DOUBLE PRECISION) as AcPostClosing,\r\n" +

"              oulevelac.BANKACCOUNTNUMBER as OULevelDefaultBankAccountNumber,\r\n" +
"              oulevelac.BANKACCOUNTTYPE as OULevelDefaultBankAccountType,\r\n" +
"              oulevelac.IFSCCODE as OULevelDefaultBankAccountIFSCCode,\r\n" +
"              oulevelac.BANKTYPE as OULevelDefaultBankAccountBankType,\r\n" +
"              oulevelac.BANK as OULevelDefaultBank,\r\n" +
"              isnull(bankbranch.BankName,   oulevelac.BANKBRANCHNAME) as OULevelDefaultBankName,\r\n" +
"              oulevelac.BANKBRANCHNAME as OULevelDefaultBankBranch,\r\n" +
"              isnull(bankbranch.BANKBRANCHNAME, oulevelac.BANKBRANCHNAME) as OULevelDefaultBankBranchName,\r\n" +
"              oulevelac.Swift as OULevelDefaultBankSwiftCode,\r\n" +

"              insure.INSURANCETYPE as InsuranceInsuranceType,\r\n" +
"              insure.POLICYNUMBER as InsurancePolicyNumber,\r\n" +
"              insure.VEHICLEID as InsuranceVehicleId,\r\n" +
"              insveh.VEHICLENUMBER as InsuranceVehicleNumber,\r\n" +
"              insure.PARTYID as InsurancePartyId,\r\n" +
"              insvehparty.PARTYCODE as InsurancePartyCode,\r\n" +
"              insvehparty.PARTYNAME as InsurancePartyName,\r\n" +
"              insure.STARTDATE as InsuranceStartDate,\r\n" +
"              insure.ENDDATE as InsuranceEndDate,\r\n" +
"              insure.COVERAGEAMOUNT as InsuranceCoverageAmount,\r\n" +
"              insure.PREMIUMAMOUNT as InsurancePremiumAmount,\r\n" +
"              insure.PERIODTYPE as InsurancePeriodType,\r\n" +
"              insure.LASTPAIDON as InsuranceLastPaidOn,\r\n" +
"              insure.LASTPAIDTILL as InsuranceLastPaidTill,\r\n" +
"              insure.PREMIUMDUEON as InsurancePremiumDueOn,\r\n" +
"              insure.INSURANCESTATUS as InsuranceStatus,\r\n" +
"              insure.REMARKS as InsuranceRemarks,\r\n" +
"\r\n" +
"              mmhead.exemptionid as ExemptionId,\r\n" +
"              exempt.EXEMPTIONNUMBER as ExemptionNumber,\r\n" +
"              exempt.EXEMPTIONDATE as ExemptionDate,\r\n" +
"              exempt.REFERENCENUMBER as ExemptionReferenceNumber,\r\n" +
"              exempt.REFERENCEDATE as ExemptionReferenceDate,\r\n" +
"              exempt.PARTYREFERENCENUMBER as ExemptionPartyReferenceNumber,\r\n" +
"              exempt.PARTYREFERENCEDATE as ExemptionPartyRefernceDate,\r\n" +
"              exempt.PARTYID as ExemptionPartyId,\r\n" +
"              exemptpt.PARTYCODE as ExemptionPartyCode,\r\n" +
"              exemptpt.PARTYNAME as ExemptionPartyName,\r\n" +
"              exempt.PARTYBRANCHID as ExemptionPartyBranchId,\r\n" +
"              exemptptbr.PARTYBRANCHCODE as ExemptionPartyBranchCode,\r\n" +
"              exemptptbr.PARTYBRANCHNAME as ExemptionPartyBranchName,\r\n" +
"              exempt.EXEMPTIONTYPEID as ExemptionTypeId,\r\n" +
"              exempttype.GCMCODE as ExemptionTypeCode,\r\n" +
"              exempttype.GCMNAME as ExemptionTypeName,\r\n" +
"              exempt.VALIDFROM as ExemptionValidFrom,\r\n" +
"              exempt.VALIDTO as ExemptionValidTo,\r\n" +
"              exempt.EXEMPTIONAMOUNT as ExemptionAmount,\r\n" +
"              exempt.OPENINGAVAILED as ExemptionOpeningValue,\r\n" +
"              exempt.OPENINGBALANCE as ExemptionOpeningBalance,\r\n" +
"              exempt.AVAILED as ExemptionAvailed,\r\n" +
"              exempt.BALANCE as ExemptionBalance,\r\n" +
"              exempt.REMARKS as ExemptionRemarks,\r\n" +
"\r\n" +
"              mmhead.IRN as IRN,\r\n" +
"              mmhead.SignedQRCode as SignedQRCode,\r\n" +
"\r\n" +
"              mmhead.ACKNOWLEDGEMENTNUMBER as AckKnowledgementNumber,\r\n" +
"              mmhead.ACKNOWLEDGEMENTDATE as AckKnowledgementDate,\r\n" +
"\r\n" +
"\r\n" +
"              mmhead.CONTACTID as ContactId,\r\n" +
"              directcontact.NAME as ContactName,\r\n" +
"              directcontact.MAILID as ContactMailId,\r\n" +
"              directcontact.CONTACTNATURE as ContactNature,\r\n" +
"              directcontact.DOB as ContactDOB,\r\n" +
"              directcontact.FIRSTNAME as ContactFirstName,\r\n" +
"              directcontact.LASTNAME as ContactLastName,\r\n" +
"              directcontact.MIDDLENAME as ContactMiddleName,\r\n" +
"              directcontact.ObjectId as ContactObjectId,\r\n" +
"              directcontact.OBJECTTYPEID as ContactObjectTypeId,\r\n" +
"              directcontact.SALUTATION as ContactSalution,\r\n" +
"              directcontact.Sex as ContactSex,\r\n" +
"              directcontact.Designation as  ContactDesignation,\r\n" +
"              directcontact.MobileNo as  ContactMobileNo,\r\n" +
"              directcontact.PhoneNo as  ContactPhoneNo,\r\n" +
"\r\n" +
"             -- directaddress.AddressId as ContactAddressId,\r\n" +
"             -- directaddress.ADDRESSLINE1 AS ContactAddressLine1,\r\n" +
"             -- directaddress.ADDRESSLINE2 AS ContactAddressLine2,\r\n" +
"             -- directaddress.ADDRESSLINE3 AS ContactAddressLine3,\r\n" +
"             -- directaddress.ADDRESSLINE4 AS ContactAddressLine4,\r\n" +
"             -- directaddress.ADDRESSLINE5 AS ContactAddressLine5,\r\n" +
"             -- directaddress.AddressZIPCode AS ContactAddressZIPCode,\r\n" +
"             -- directaddress.AddressNature AS ContactAddressNature,\r\n" +
"             -- directaddress.AddressType AS ContactAddressType,\r\n" +
"             -- directaddress.CityId AS ContactAddressCityId,\r\n" +
"             -- directaddress.CityName AS ContactAddressCityName,\r\n" +
"             -- directaddress.Countryd AS ContactAddressCountryId,\r\n" +
"             -- directaddress.CountryName AS ContactAddressCountryName,\r\n" +
"             -- directaddress.RegionId AS ContactAddressRegionId,\r\n" +
"             -- directaddress.RegionName AS ContactAddressRegionName,\r\n" +
"             -- directaddress.AddressPhone AS ContactAddressPhone,\r\n" +
"             -- directaddress.AddressMobile AS ContactAddressMobile,\r\n" +
"             -- directaddress.AddressFax AS ContactAddressFax,\r\n" +
"             -- directaddress.AddressMail AS ContactAddressMail,\r\n" +
"             -- directaddress.AddressWed AS ContactAddressWeb,\r\n" +
"             -- directaddress.AddressVatNumber AS ContactAddressVatNumber,\r\n" +
"             -- directaddress.AddressVatCstNumber AS ContactAddressVatCstNumber,\r\n" +
"             -- directaddress.AddressPAN AS ContactAddressPAN,\r\n" +
"             -- directaddress.AddressTAN AS ContactAddressTAN,\r\n" +
"             -- directaddress.AddressExciseDivision AS ContactAddressExciseDivision,\r\n" +
"             -- directaddress.AddressExciseRange AS ContactAddressExciseRange,\r\n" +
"             -- directaddress.AddressExciseCodeNumber as ContactAddressExciseCodeNumber,\r\n" +
"             -- directaddress.AddressExciseCircle as ContactAddressExciseCircle,\r\n" +
"             -- directaddress.AddressExciseCollectRate as ContactAddressExciseCollectrate,\r\n" +
"             -- directaddress.AddressExciseRegisterNumber as ContactAddressExciseRegisterNumber,\r\n" +
"             -- directaddress.AddressExciseNotification as ContactAddressExciseNotification,\r\n" +
"             -- directaddress.AddressGSTIN AS ContactAddressGSTIN,\r\n" +
"             -- directaddress.AddressStateId AS ContactAddressStateId,\r\n" +
"             -- directaddress.AddressStateCode AS  ContactAddressStateCode,\r\n" +
"             -- directaddress.AddressStateName AS  ContactAddressStateName,\r\n" +
"             -- directaddress.AddressGSTStateCode AS  ContactAddressGSTStateCode,\r\n" +
"             -- directaddress.TINStart AS ContactAddressTINStart,\r\n" +
"\r\n" +
"            -- Commented and added by devuser K on 08May2024\r\n" +
"\r\n" +
"              directaddress.AddressId as ContactAddressId,\r\n" +
"              directaddress.ADDRESSLINE1 AS ContactAddressLine1,\r\n" +
"              directaddress.ADDRESSLINE2 AS ContactAddressLine2,\r\n" +
"              directaddress.ADDRESSLINE3 AS ContactAddressLine3,\r\n" +
"              directaddress.ADDRESSLINE4 AS ContactAddressLine4,\r\n" +
"              directaddress.ADDRESSLINE5 AS ContactAddressLine5,\r\n" +
"              directaddress.ZIPCODE AS ContactAddressZIPCode,\r\n" +
"              directaddress.AddressNature AS ContactAddressNature,\r\n" +
"              directaddress.AddressType AS ContactAddressType,\r\n" +
"              directaddress.CityId AS ContactAddressCityId,\r\n" +
"              directaddresscity.CityName AS ContactAddressCityName,\r\n" +
"              directaddress.CountryId AS ContactAddressCountryId,\r\n" +
"              directaddresscountry.CountryName AS ContactAddressCountryName,\r\n" +
"              directaddress.STANDARDREGIONID AS ContactAddressRegionId,\r\n" +
"              directaddressregion.RegionName AS ContactAddressRegionName,\r\n" +
"              directaddress.Phone AS ContactAddressPhone,\r\n" +
"              directaddress.Mobile AS ContactAddressMobile,\r\n" +
"              directaddress.Fax  AS ContactAddressFax,\r\n" +
"              directaddress.Mail AS ContactAddressMail,\r\n" +
"              directaddress.Web AS ContactAddressWeb,\r\n" +
"              directaddress.VATTINNumber AS ContactAddressVatNumber,\r\n" +
"              directaddress.VATCSTNumber AS ContactAddressVatCstNumber,\r\n" +
"              directaddress.PAN AS ContactAddressPAN,\r\n" +
"              directaddress.TAN AS ContactAddressTAN,\r\n" +
"              directaddress.ExciseDivision AS ContactAddressExciseDivision,\r\n" +
"              directaddress.ExciseRange AS ContactAddressExciseRange,\r\n" +
"              directaddress.ExciseCodeNumber as ContactAddressExciseCodeNumber,\r\n" +
"              directaddress.ExciseCircle as ContactAddressExciseCircle,\r\n" +
"              directaddress.ExciseCollectrate as ContactAddressExciseCollectrate,\r\n" +
"              directaddress.ExciseRegisterNumber as ContactAddressExciseRegisterNumber,\r\n" +
"              directaddress.ExciseNotification as ContactAddressExciseNotification,\r\n" +
"              directaddress.GSTIN AS ContactAddressGSTIN,\r\n" +
"              directaddress.StateId AS ContactAddressStateId,\r\n" +
"              directaddressstate.StateCode AS  ContactAddressStateCode,\r\n" +
"              directaddressstate.StateName AS  ContactAddressStateName,\r\n" +
"              directaddressstate.GSTStateCode AS  ContactAddressGSTStateCode,\r\n" +
"              directaddressstate.TINStart AS ContactAddressTINStart,\r\n" +
"\r\n" +
"\r\n" +
"              mmhead.OpenName as OpenName,\r\n" +
"              mmhead.OpenPhone AS OpenPhone,\r\n" +
"              mmhead.OpenMail AS OpenMail,\r\n" +
"\r\n" +
"codedefine.codedefineid  as CodeDefineId,\r\n" +
"codedefine.categorycode as CodeCategoryCode,\r\n" +
"codedefine.categoryname as CodeCategoryName,\r\n" +
"            \r\n" +
"                CAST(mmhead.advanceamount AS DOUBLE PRECISION) as AdvanceAmount,\r\n" +
"\r\n" +
"                mmhead.OPENGSTNO AS OpenGSTNo,\r\n" +
"               isnull(refdoc.ItemCode ,'NONE') as RefDocItemCode,\r\n" +
"               isnull(refdoc.ItemName ,'NONE') as RefDocItemName,\r\n" +
"               isnull(refdoc.GoodQuantity ,0)  as RefDocGoodQuantity,\r\n" +
"               cast(mmhead.DOCUMENTDATE as  Date) MMHeadDocumentDate,\r\n" +
"\r\n" +
"              CAST(advancehead.advanceamount AS DOUBLE PRECISION)  as AdvanceHeadAmount,\r\n" +
"              account.OurCodeWithParty as OurCodeWithParty\r\n" +
",mmhead.objecttypeid as ObjectTypeId,\r\n" +
"mmhead.objectid as ObjectId,\r\n" +
" :lastvaliddatereplace\r\n" +
"              :partyoufieldsreplace\r\n" +
"             \r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"            from \r\n" +
"              TMMHEAD mmhead \r\n";


        // Joins at most one item row from the referenced document. The SQL ISNULL defaults in the
        // select list turn a missing row into "NONE", "NONE" and 0. The sub-query text is supplied
        // later per database type.
        query += "              outer apply (:refdocumentquery) refdoc \r\n";

                        // The FROM text mixes APPLY clauses and ANSI outer joins with a long
                        // comma-separated table list, which the WHERE equalities tie together like
                        // inner joins. A header is therefore returned only when every referenced
                        // lookup, such as store, currency, vehicle, driver, lot, voucher,
                        // exemption or contact, has a row for its id. A header with no TLC row for
                        // its LCID is dropped by the CROSS APPLY. Where an address is optional,
                        // the isnull defaults of -1 still have to find city, country, region and
                        // state rows keyed -1. The OU address conditions have no such default, so
                        // an OU without an address drops its headers.
                        query += "              outer apply (select :addresstopreplace * from MADDRESS where OBJECTID=mmhead.PARTYBRANCHID " +
                                                   " and OBJECTTYPEID=case when mmhead.PARTYBRANCHID <>-1 then -1899999839 " +
                                                   " else -1 end :addressbottomreplace)partybranchaddress  \r\n\t\t   \r\n" +
                                    "              cross apply(select *from  TLC " +
                                                "where LCID=mmhead.lcid) lc\r\n" +
                                    "              outer apply (select :addresstopreplace * from MADDRESS where OBJECTID = lc.PARTYBRANCHID and OBJECTTYPEID = case when  lc.PARTYBRANCHID <>-1 then -1899999839 " +
                                                " else -1 end :addressbottomreplace)lcpartybranchaddress\r\n" +

                                "\r\n" +
                                "               LEFT OUTER JOIN TACCOUNTPOST acpost ON ( acpost.SUBACCOUNTID =-1 and acpost.ACCOUNTID = (select ACCOUNTLINKID from MPARTY where PARTYID = mmhead.PARTYID) \r\n" +
                                "                   and acpost.OUID = mmhead.OUID and acpost.PERIODID = mmhead.PERIODID)\r\n" +
                                "\r\n" +
                                "            \r\n" +
                                "               LEFT OUTER JOIN(   select a.*\r\n" +
                                "                               from \r\n" +
                                "                                   MADDRESS  a,\r\n" +
                                "                                   (select  OBJECTID,MAX(ADDRESSID)ADDRESSID  from maddress where OBJECTTYPEID = -1899999977  group by objectid) b\r\n" +
                                "                                       where a.ADDRESSID=b.ADDRESSID   \r\n" +
                                "                                       ) ouaddress on(ouaddress.objectid=mmhead.ouid)\r\n" +
                                "\r\n" +
                              "             --LEFT OUTER JOIN VIEWADDRESSDETAIL StoreAddress ON ( StoreAddress.AddressObjectTypeId  = -1899997963 and  StoreAddress.AddressObjectId      = mmhead.STOREID)\r\n" +
                              "             --Commented and added by devuser K on 08May2024\r\n" +
                              "            --  LEFT OUTER JOIN MADDRESS StoreAddress ON ( storeaddress.ObjectTypeId  = -1899997963 and  StoreAddress.ObjectId      = mmhead.STOREID)\r\n" +
                              ":storeaddressreplace\r\n"+
                              "LEFT OUTER JOIN MCITY storeaddresscity on ( storeaddress.CITYID=storeaddresscity.CITYID )\n" +
                              "              LEFT OUTER JOIN MCOUNTRY storeaddresscountry on (storeaddress.COUNTRYID = storeaddresscountry.COUNTRYID  )\n" +
                              "              LEFT OUTER JOIN MREGION storeaddressregion on ( storeaddress.STANDARDREGIONID = storeaddressregion.REGIONID )\n" +
                              "              LEFT OUTER JOIN MSTATE storeaddressstate on ( storeaddress.STATEID = storeaddressstate.STATEID)\n" +
                              "              LEFT OUTER JOIN MCOUNTRY storeaddressstatecountry on ( storeaddressstate.CountryId = storeaddressstatecountry.CountryId)\n" +
                              "\n" + 
                              "           :partyoureplace\n" +
                              "              MBIZTRANSACTIONTYPE biztransactiontype,\n" +
                              "\n\n" +
                              "              MPERIOD period, \n" +
                              "              MBIZTRANSACTIONCLASS biztransactionclass, \n" +
                              "              MBIZTRANSACTIONSUBCLASS biztransactionsubclass, \n" +
                              "              MBIZTRANSACTION biztransaction, \n" +
                              "              MMODULE module, \n" +
                              "              MDEPARTMENT empdepartment, \n" +
                              "              MGCM empdesignation, \n" +
                              "\n" +

                              "              MPARTYBRANCH partybranch,\n" +
                              "              MORGANIZATIONUNIT ou,\n" +
                              "              MPARTY party,\n" +
                              "              MACCOUNT account,\n" +
                              "              MPARTYBRANCH partybranch1,\n" +
                              "\n" +
                              "              MPARTY partybranch1party,\n" +
                              "              MCOMPANY oucompany,\n" +
                              "              MBRANCH oubranch,\n" +
                              "              MDIVISION oudivision,\n" +
                              "              MCURRENCY oucurrency,\n" +
                              "            \n" +
                              "              MCITY partybranchaddresscity,\n" +
                              "              MCOUNTRY partybranchaddresscountry,\n" +
                              "              MREGION partybranchaddressregion,\n" +
                              "              MSTATE partybranchaddressstate,\n" +
                              "              MCOUNTRY partybranchaddressstatecountry,\n" +
                              "            \n" +
                              "              MCITY ouaddresscity,\n" +
                              "              MCOUNTRY ouaddresscountry,\n" +
                              "              MREGION ouaddressregion,\n" +
                              "              MSTATE ouaddressstate,\n" +
                              "              MCOUNTRY ouaddressstatecountry,\n" +
                              "\n" +
                              "              MCONTACT contact,\n" +
                              "              MADDRESS address\n  left outer join mpartybranch billpb on (billpb.partybranchid=address.objectid and address.objecttypeid=-1899999839)\n"+
                               "   left outer join mparty billparty on (billpb.partyid=billparty.partyid),\n" +
                              "              MCITY city,\n" +
                              "              MCOUNTRY country,MCOUNTRY countryoffinal,MGCM ourbank,MGCM partybank,\n" +
                              "              MREGION region,\n" +
                              "              MSTATE state,\n" +
                              "              MCOUNTRY statecountry,\n" +
                              "              MADDRESS address1,\n" +
                              "              MCITY city1,\n" +
                              "              MCOUNTRY country1,\n" +
                              "              MREGION region1,\n" +
                              "              MSTATE state1,\n" +
                              "              MCOUNTRY state1country1,\n" +
                              "              MINSURANCE insurance,\n" +
                              "              MSTORE store,\n" +
                              "              MSTORE store1,\n" +
                              "              MSTORE store2,\n" +
                              "              MDEPARTMENT department,\n" +
                              "              MALLOCATION allocation,\n" +
                              "              memployee allincharge,\n" +
                              "\n" +
                              "              MALLOCATIONTYPE allocationtype,\n" +
                              "\n" +
                              "              MPARTY allocationparty,\n" +
                              "\n" +
                              "              MCURRENCY currency,\n" +
                              "              MPAYMENTTERM paymentterm,\n" +
                              "              MEMPLOYEE employee,\n" +
                              "              MTRANSACTIONTYPE transactiontype,\n" +
                              "              MTRANSACTIONTYPE transactiontype1,\n" +
                              "              MPARTY party1,\n" +
                              "              MVEHICLE vehicle,\n" +
                              "              MDRIVER driver,\n" +
                              "              MCOUNTRY country2,\n" +
                              "              MPORT port,\n" +
                              "              MPORT port1,\n" +
                              "              MUSER muser,\n" +
                              "              MPARAMETERSET parameterset,\n" +
                              "              TLOT lot,\n" +
                              "              MCOUNTRY country3,\n" +
                              "              MTERMSSET termsset,\n" +
                              "              MEXCISEREGISTER exciseregister,\n" +
                              "              MALLOCATION mallocation,\n" +
                              "              MGCM mgcm,\n" +
                              "              MPARTY party2,\n" +
                              "              MPARTY party3,\n" +
                              "              TVOUCHER voucher,\n" +
                              "              TGATEENTRY gateentry,\n" +
                              "              MREASON reason,\n" +
                              "              MTERMSSET termsset1,\n" +
                              "              MPARTY party4,\n" +
                              "              MPARTYBRANCH partybranch2,\n" +
                              "\n\n" +
                              "              MPARTY party5, \n" +
                              "              MUSER CreatedByUser,\n" +
                              "              MUSER ModifiedByUser\n" +
                              "              left outer join memployee modifiedemployee on(ModifiedByUser.userid= modifiedemployee.employeeid)\n" +
                              "              left outer join mgcm modifieddesignation on(modifiedemployee.designationid= modifieddesignation.gcmid AND modifieddesignation.GCMTYPEID= -1399999992),\n" +
                              "              MOULEVELSETTING oulevel,(select cc.GCMCODE BANK,bb.IFSC IFSCCODE,aa.BANKACCOUNTNUMBER,aa.ACCOUNTID,AA.BANKACCOUNTTYPE,0 BANKTYPE,BB.BANKBRANCHNAME,bb.Swift  from  MACCOUNT aa, MBANKBRANCH bb, MGCM CC where aa.ACCOUNTBANKBRANCHID=bb.BANKBRANCHID and bb.BANKID=CC.GCMID) oulevelac \n" +
                              "\n" +
                              "\n" +
                              "              outer apply (select :addresstopreplace branch.*,branchCC.GCMNAME BANKNAME from Mbankbranch branch,MGCM branchCC  where branch.IFSC=oulevelac.IFSCCODE  and branch.BANKID=branchCC.GCMID :addressbottomreplace)bankbranch ,\n" +
                              "              MINSURANCE insure, MVEHICLE insveh,MPARTY insvehparty,\n" +
                              "\n" +
                              "\n" +
                              "              MParty lcparty,\n" +
                              "              MPartyBranch lcpartybranch,\n" +
                              "\n" +
                              "              MCITY lcpartybranchaddresscity,\n" +
                              "              MCOUNTRY lcpartybranchaddresscountry,\n" +
                              "              MREGION lcpartybranchaddressregion,\n" +
                              "              MSTATE lcpartybranchaddressstate,\n" +
                              "              MCOUNTRY lcpartybranchaddressstatecountry,\n" +
                              "              MCURRENCY lccurrency,\n" +
                              "              MACCOUNT lcourbankaccount,\n" +
                              "              MGCM lcpartybank,\n" +
                              "\n" +
                              "              TEXEMPTION exempt,\n" +
                              "              MPARTY exemptpt,\n" +
                              "              MPARTYBRANCH exemptptbr,\n" +
                              "              MGCM exempttype,\n" +
                              "             tmmhead advancehead,\n" +
                              "            mcodedefine codedefine,MADDRESS transaddr,\n" +
                              "\n" +
                              "              MCONTACT directcontact \n" +
                              "             --  LEFT OUTER JOIN VIEWADDRESSDETAIL directaddress ON ( directaddress.AddressObjectTypeId  = -2147481759 and  directaddress.AddressObjectId      = directcontact.CONTACTID) \n" +
                              "             -- Commented and added by devuser K on 08May2024\r\n" +
                              "              left outer join MADDRESS directaddress on (directaddress.ObjectTypeId  = -2147481759 and  directaddress.ObjectId      = directcontact.CONTACTID)\r\n" +
                              "              left outer join MCITY directaddresscity on (directaddress.CITYID=directaddresscity.CITYID )\r\n" +
                              "              left outer join MCOUNTRY directaddresscountry on ( directaddress.COUNTRYID = directaddresscountry.COUNTRYID )\n" +
                              "              left outer join MREGION directaddressregion on ( directaddress.STANDARDREGIONID = directaddressregion.REGIONID )\n" +
                              "              left outer join MSTATE directaddressstate on ( directaddress.STATEID = directaddressstate.STATEID)\n" +
                              "              left outer join MCOUNTRY directaddressstatecountry on ( directaddressstate.CountryId = directaddressstatecountry.CountryId),\n" +

                              "              Maddress partyagentaddress\n" +
                              "             \n" +
                              "\n\n" +

                              "\n" +
                              "            where 1=1 \n" +
                              "              and mmhead.BizTransactionTypeId=biztransactiontype.BizTransactionTypeId \n" +

                              "\n\n" +
                              "\n" +
                              "              and mmhead.PeriodId = period.PeriodId \n" +
                              "              and biztransactiontype.BIZTRANSACTIONCLASSID = biztransactionclass.BIZTRANSACTIONCLASSID \n" +
                              "              and biztransactiontype.BIZTRANSACTIONSUBCLASSID = biztransactionsubclass.BIZTRANSACTIONSUBCLASSID \n" +
                              "              and biztransactiontype.BIZTRANSACTIONID = biztransaction.BIZTRANSACTIONID \n" +
                              "              and biztransactionclass.MODULEID = module.MODULEID \n" +
                              "              and partybranch1.PARTYID = partybranch1party.PARTYID \n" +
                              "              and allocation.ALLOCATIONTYPEID = allocationtype.ALLOCATIONTYPEID \n" +
                              "              and employee.DEPARTMENTID = empdepartment.DEPARTMENTID \n" +
                              "              and employee.DESIGNATIONID = empdesignation.GCMID \n" +
                              "              and ou.COMPANYID = oucompany.COMPANYID \n" +
                              "              and ou.BRANCHID = oubranch.BRANCHID \n" +
                              "              and ou.DIVISIONID = oudivision.DIVISIONID \n" +
                              "              and ou.CURRENCYID = oucurrency.CURRENCYID \n" +
                              "           \n" +

                              "\n" +
                              "            \n" +
                              "              and isnull(partybranchaddress.CITYID,-1)=partybranchaddresscity.CITYID \n" +
                              "              and isnull(partybranchaddress.COUNTRYID,-1) = partybranchaddresscountry.COUNTRYID \n" +
                              "              and isnull(partybranchaddress.STANDARDREGIONID,-1) = partybranchaddressregion.REGIONID \n" +
                              "              and isnull(partybranchaddress.STATEID ,-1)= partybranchaddressstate.STATEID\n" +
                            "              and isnull(partybranchaddressstate.CountryId ,-1)= partybranchaddressstatecountry.CountryId\n" +
                              "           \n" +
                              "              and ouaddress.CITYID=ouaddresscity.CITYID \n" +
                              "              and ouaddress.COUNTRYID = ouaddresscountry.COUNTRYID \n" +
                              "              and ouaddress.STANDARDREGIONID = ouaddressregion.REGIONID \n" +
                              "              and ouaddress.STATEID = ouaddressstate.STATEID\n" +
                              "              and ouaddressstate.CountryId = ouaddressstatecountry.CountryId\n" +
                              "              and partybranch2.PARTYID = party5.PARTYID \n" +
                              "\n\n" +
                              "              and mmhead.DutyPaidPartyBranchId = partybranch.PartyBranchId \n" +
                              "              and mmhead.InsuranceId = insurance.InsuranceId \n" +
                              "              and mmhead.OUID = ou.OUID \n" +
                              "              and mmhead.PARTYID = party.PARTYID \n" +
                              "              and party.ACCOUNTLINKID = account.ACCOUNTID \n" +
                              "              and mmhead.PartyBranchId = partybranch1.PartyBranchId \n" +
                              "              and mmhead.PARTYCONTACTPERSONID = contact.CONTACTID \n" +
                              "              and mmhead.BillToAddressId = address.ADDRESSID \n" +
                            
                              "              and mmhead.COUNTRYOFFINALID = countryoffinal.COUNTRYID \n" +
                              "              and mmhead.OURBANKID = ourbank.GCMID \n" +
                              "              and mmhead.PARTYBANKID = partybank.GCMID \n" +
                    
                              "              and address.CITYID = city.CITYID \n" +
                              "              and address.COUNTRYID = country.COUNTRYID \n" +
                              "              and address.STANDARDREGIONID = region.REGIONID \n" +
                              "              and address.STATEID = state.STATEID\n" +
                              "              and state.CountryId = statecountry.CountryId\n" +
                              "              and mmhead.SHIPTOADDRESSID = address1.ADDRESSID \n" +
                              "              and address1.CITYID = city1.CITYID \n" +
                              "              and address1.COUNTRYID = country1.COUNTRYID \n" +
                              "              and address1.STANDARDREGIONID = region1.REGIONID \n" +
                              "              and address1.STATEID = state1.STATEID\n" +
                              "              and state1.CountryId = state1country1.CountryId\n" +
                              "              and mmhead.STOREID = store.STOREID \n" +
                              "              and mmhead.FROMSTOREID = store1.STOREID \n" +
                              "              and mmhead.TOSTOREID = store2.STOREID \n" +
                              "              and mmhead.DEPARTMENTID = department.DEPARTMENTID \n" +
                              "              and mmhead.ALLOCATIONID = allocation.ALLOCATIONID \n" +
                              "              and mmhead.INCHARGEID = allincharge.EMPLOYEEID\n" +
                              "              and allocation.PartyId = allocationparty.PartyId \n" +
                              "              and mmhead.CURRENCYID = currency.CurrencyId \n" +
                              "              and mmhead.PAYMENTTERMSID = paymentterm.PAYMENTTERMID \n" +
                              "              and mmhead.INCHARGEID = employee.EMPLOYEEID \n" +
                              "              and mmhead.TAXTRANSACTIONTYPEID = transactiontype.TRANSACTIONTYPEID \n" +
                              "              and mmhead.DUTYTRANSACTIONTYPEID = transactiontype1.TRANSACTIONTYPEID \n" +
                              "              and mmhead.TRANSPORTERID = party1.PARTYID \n" +
                              "              and mmhead.VEHICLEID = vehicle.VEHICLEID \n" +
                              "              and mmhead.DRIVERID = driver.DRIVERID \n" +
                              "              and mmhead.COUNTRYID = Country2.COUNTRYID \n" +
                              "              and mmhead.FROMPORTID = port.PORTID \n" +
                              "              and mmhead.TOPORTID = port1.PORTID \n" +
                              "              and mmhead.MERCHANDISERID = muser.USERID \n" +
                              "              and mmhead.PARAMETERSETID = parameterset.PARAMETERSETID \n" +
                              "              and mmhead.LOTID = lot.LOTID \n" +
                              "              and mmhead.TOCOUNTRYID = country3.COUNTRYID \n" +
                              "              and mmhead.TERMSETID = termsset.TERMSSETID \n" +
                              "              and mmhead.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID \n" +
                              "              and mmhead.GENERATEALLOCATIONID = mallocation.ALLOCATIONID \n" +
                              "              and mmhead.CONTRACTTYPEID = mgcm.GCMID \n" +
                              "              and party2.PARTYID = mmhead.PARTYAGENTID \n" +
                              "              and party2.DEFAULTADDRESSID= partyagentaddress.AddressId\n" +
                              "              and mmhead.SUBLEDGERLINKID = party3.PARTYID \n" +
                              "              and mmhead.VOUCHERID = voucher.VOUCHERID \n" +
                              "              and mmhead.GATEENTRYID = gateentry.GATEENTRYID \n" +
                              "              and mmhead.REASONID = reason.REASONID \n" +
                              "              and mmhead.DOCUMENTTERMSETID = termsset1.TERMSSETID \n" +
                              "              and mmhead.SHIPTOPARTYID = party4.PARTYID \n" +
                              "              and mmhead.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID \n" +
                              "              and mmhead.CREATEDBYID = CreatedByUser.USERID\n" +
                              "              and mmhead.MODIFIEDBYID = ModifiedByUser.USERID\n" +
                              "              and ou.OUID  = oulevel.OUID\n" +
                              "              and oulevel.DEFAULTBANKACCOUNTID = oulevelac.ACCOUNTID\n" +
                              "              and mmhead.INSURANCEID = insure.INSURANCEID\n" +
                              "              and insure.VEHICLEID = insveh.VEHICLEID\n" +
                              "              and insure.PARTYID = insvehparty.PARTYID\n" +
                              "              and lc.LCID = mmhead.LCID\n" +
                              "              and lc.PARTYID = lcparty.PARTYID\n" +
                              "              and lc.CURRENCYID = lccurrency.CURRENCYID\n" +
                              "              and lc.PARTYBRANCHID = lcPartybranch.PARTYBRANCHID\n" +
                              "              and isnull(lcpartybranchaddress.OBJECTTYPEID,-1) = case when  lc.PARTYBRANCHID <>-1 then -1899999839 " +
                                                " else -1 end\n" +
                              "              and isnull( lcpartybranchaddress.OBJECTID,-1) = lc.PARTYBRANCHID\n" +
                              "              and  isnull( lcpartybranchaddress.CITYID,-1)= lcpartybranchaddresscity.cityid\n" +
                              "              and  isnull( lcpartybranchaddress.STANDARDREGIONID,-1)= lcpartybranchaddressregion.REGIONID\n" +
                              "              and  isnull( lcpartybranchaddress.STATEID,-1)= lcpartybranchaddressstate.STATEID\n" +
                              "              and  isnull( lcpartybranchaddress.CountryId,-1)= lcpartybranchaddresscountry.countryid\n" +
                              "              and  isnull( lcpartybranchaddress.COUNTRYID,-1)= lcpartybranchaddressstatecountry.countryid\n" +

                              "              and lc.OURBANKACCOUNTID = lcourbankaccount.ACCOUNTID\n" +
                              "              and lc.PARTYBANKID = lcpartybank.GCMID\n" +
                         "              and mmhead.exemptionid = exempt.exemptionid\n" +
"              and exempt.PARTYID = exemptpt.PARTYID\n" +
"              and exempt.PARTYBRANCHID = exemptptbr.PARTYBRANCHID\n" +
"              and exempt.EXEMPTIONTYPEID  = exempttype.GCMID\n" +
                              "              and mmhead.CONTACTID = directcontact.CONTACTID\n" +


                              "              and mmhead.advancedocumentid=advancehead.documentid \n" +
                              "              and party.codedefineid=codedefine.codedefineid\n" +

                              "              and transaddr.addressid=party1.defaultaddressid\n" +
                              "              and mmhead.status in ( 0,1) \n" +

                                "";

                // The pack-remarks apply clause calls a table function and OUTER APPLY, so it is
                // used only on non-Oracle databases. Oracle gets a bare comma and an empty column
                // instead, so that the comma-separated FROM list and the select list stay
                // well-formed in both cases.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Text for the first placeholder on SQL Server. It is stored in the shared
                    // variable only long enough for the Replace a few lines below, and it ends in
                    // a comma so that whatever table follows in the comma list stays correctly
                    // separated.
                    DynamicPartyBranchIdArray = "outer apply (select *from FNPACKDETAILREMARKS(packdetail.packdetailid) r where packdetail.packdetailid = r.packdetailid)r ,\r\n";
                    // Select-list text on SQL Server. The inner REPLACE turns each comma in the
                    // remarks into four spaces, so "a,b" becomes "a    b". The value is wrapped in
                    // max(), which picks a single remark value.
                    PackRemarksText = "max(REPLACE(REPLACE(packdetail.REMARKS, ',', '    '), ',', '   ') )   as PackDetailRemarks,\r\n";
                }
                else
                {
                    // The Oracle value is only a separator. It keeps the FROM list's commas
                    // balanced where the SQL Server branch would have inserted an apply clause.
                    DynamicPartyBranchIdArray = ",";
                    // On Oracle the column still exists under the same alias, but it always holds
                    // an empty string, so a report reading PackDetailRemarks sees blank text
                    // rather than a missing column.
                    PackRemarksText = "'' as PackDetailRemarks\r\n";
                }
                // Both tokens are replaced by plain text substitution, so the same token text must
                // not be used anywhere else in the query.
                query = query.Replace(":packremarks", DynamicPartyBranchIdArray);
                // string.Replace returns a new string and matches ordinally and case-sensitively,
                // so each result is assigned back to query. A token written in different letter
                // case inside the query text would be left untouched.
                query = query.Replace(":packremarksfield", PackRemarksText);

               
                // On Oracle, the single-row limit moves from a leading top(1) to a trailing rownum
                // condition.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                            // Oracle has no top(n) syntax, so the prefix slot in each single-row
                            // address and bank-branch sub-query is emptied.
                            AddressTopText = "";
                            // This fills every :addresstopreplace occurrence at once. That covers
                            // the party-branch address, LC party-branch address and bank-branch
                            // applies that share the token.
                            query = query.Replace(":addresstopreplace", AddressTopText);
                            // The limit moves into the trailing slot, which sits right after each
                            // sub-query's last WHERE condition. For example, "... else -1 end
                            // :addressbottomreplace" becomes "... else -1 end and rownum <= 1".
                            AddressBottomText = "and rownum <= 1";
                            // As with the prefix, one Replace fills the suffix in every sub-query
                            // that uses it, so the three single-row lookups stay consistent with
                            // each other.
                            query = query.Replace(":addressbottomreplace", AddressBottomText);
                        // Every isnull in the text built so far becomes nvl, including those in
                        // the WHERE clause. Text inserted by later Replace calls is not converted,
                        // so any Oracle-only text added later must already use nvl.
                        query = query.Replace("isnull", "nvl");
                        // Rewrites each date-to-text conversion's opening for Oracle. For example,
                        // "CONVERT(VARCHAR(10), mmhead.DocumentDate , 105 )" first becomes
                        // "TO_CHAR(mmhead.DocumentDate , 105 )".
                        query = query.Replace("CONVERT(VARCHAR(10), ", "TO_CHAR(");
                        // Finishes the same rewrite. ", 105 )" becomes ", 'DD-MM-YYYY')", so the
                        // example above ends as "TO_CHAR(mmhead.DocumentDate , 'DD-MM-YYYY')".
                        // This gives the same day-month-year text that SQL Server style 105
                        // produces. The match depends on the exact spacing in the select list.
                        query = query.Replace(", 105 )", ", 'DD-MM-YYYY')");
                }
                else
                {
                    // SQL Server limits each single-row sub-query with a leading top(1). The
                    // trailing space keeps it apart from the column list that follows, for example
                    // "select top(1) * from MADDRESS".
                    AddressTopText = "top(1) ";
                    // Fills all three sub-queries that carry the prefix token, matching what the
                    // Oracle branch does with its suffix.
                    query = query.Replace(":addresstopreplace", AddressTopText);
                    // The suffix must be emptied on SQL Server too. Otherwise the literal token
                    // text would stay in the SQL and fail when the query runs.
                    AddressBottomText = "";
                    // After this Replace neither address token remains in the query on either
                    // database path.
                    query = query.Replace(":addressbottomreplace", AddressBottomText);

                }


                // On SQL Server, the first party-account-OU row matching party (as party or as
                // account), branch and OU is applied, and from it the sales and purchase in-charge
                // employees. The clause ends with a comma because it is placed in front of the
                // comma-listed tables. Oracle gets a lone comma plus empty-string columns with the
                // same aliases, so the DTO mapping sees the same column names on both databases.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Finds the party-account-OU row for the header. A row matches when its party
                    // id or its account id equals the header's party and its branch and OU agree.
                    // top(1) has no ORDER BY, so when several rows match, which one is used is not
                    // fixed. The two employee applies are OUTER, so a header still appears with
                    // null employee columns when no row or no employee matches.
                    DynamicPartyBranchIdArray = "outer apply (select  top(1) * from mpartyaccountou pou where (pou.partyid=mmhead.partyid or pou.accountid=mmhead.partyid)   and pou.partybranchid=mmhead.partybranchid and pou.ouid=mmhead.ouid)pou  \r\n"+
                        "outer apply (select *from memployee semp where semp.employeeid=pou.SALESINCHARGEID)semp\r\n  outer apply (select *from memployee pemp where pemp.employeeid=pou.INCHARGEID)pemp,\r\n";
                    // Eight employee columns for the sales in-charge (semp) and purchase in-charge
                    // (pemp). The text starts with a comma because it follows the previous select
                    // column, and it reads only aliases that the apply clause above defines.
                    partyfieldauto = ",semp.employeecode as SalesEmployeeCode\r\n,semp.employeename as SalesEmployeeName\r\n,pemp.employeecode as PurchaseEmployeeCode\r\n,pemp.employeename as PurchaseEmployeeName\r\n,semp.PRIMARYEMAILID as SalesEmployeePrimaryMail\r\n,semp.PRIMARYMOBILE as SalesEmployeePrimaryMobile\r\n,pemp.PRIMARYEMAILID as PurchaseEmployeePrimaryMail\r\n,pemp.PRIMARYMOBILE as PurchaseEmployeePrimaryMobile\r\n";
                }
                else
                {
                    // The same lone-comma separator as the Oracle pack-remarks value. It keeps the
                    // comma-listed FROM tables correct when no apply clause is inserted.
                    DynamicPartyBranchIdArray = ",";
                    // Empty-string columns under the same eight aliases. The Oracle result shape
                    // therefore matches the SQL Server one, even though no employee data is read
                    // there.
                    partyfieldauto = ",'' as SalesEmployeeCode\r\n,'' as SalesEmployeeName\r\n,'' as PurchaseEmployeeCode\r\n,'' as PurchaseEmployeeName\r\n,'' as SalesEmployeePrimaryMail\r\n,'' as SalesEmployeePrimaryMobile\r\n,'' as PurchaseEmployeePrimaryMail\r\n,'' as PurchaseEmployeePrimaryMobile\r\n";
                }
                

                // The apply clause and the matching field list must be replaced together. A field
                // list that names semp or pemp without its apply clause would fail to compile as
                // SQL.
                query = query.Replace(":partyoureplace", DynamicPartyBranchIdArray);
                // Runs after the apply-clause Replace. Both tokens have been filled from the same
                // database-type decision, so the field list and the apply clause always come from
                // the same branch.
                query = query.Replace(":partyoufieldsreplace", partyfieldauto);




                // The referenced-document sub-query returns at most one detail row: through rownum
                // on Oracle and through top(1) elsewhere. When the referenced document has several
                // lines, which line is returned is not fixed by any ordering.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {

                    // Oracle version of the referenced-document lookup. It joins the referenced
                    // header to its detail lines and items, correlated on
                    // mmhead.referencedocumentid, and keeps one row with rownum<=1.
                    query = query.Replace(":refdocumentquery", "select refitem.itemcode,refitem.ItemName,refdetail.GoodQuantity from Tmmhead refhead, Tmmdetail refdetail,mitem refitem where refhead.documentid=refdetail.DOCUMENTID and refdetail.itemid=refitem.itemid and " +
                        " refhead.documentid=mmhead.referencedocumentid and rownum<=1");
                   
                }
                else 
                {

                    // SQL Server version of the same lookup, limited with top(1). If the header's
                    // referencedocumentid matches no document, the outer apply yields no row, and
                    // the select list's defaults take over.
                    query = query.Replace(":refdocumentquery", "select top(1) refitem.itemcode,refitem.ItemName,refdetail.GoodQuantity from Tmmhead refhead, Tmmdetail refdetail,mitem refitem where refhead.documentid=refdetail.DOCUMENTID and refdetail.itemid=refitem.itemid and " +
                        " refhead.documentid=mmhead.referencedocumentid");
                }




                        // With IsWithAnex set, only headers linked to a voucher are kept. This
                        // filter is appended after all the AND conditions, so it joins the WHERE
                        // clause directly.
                        if (IsWithAnex == true)
                    {
                        // Appended after the final "and mmhead.status in ( 0,1)" line, so it
                        // narrows the same WHERE clause. A header whose voucherid is -1 is left
                        // out.
                        query += " and mmhead.voucherid <> -1";
                    }

                    // Built from the final query text, so the parameters are taken only after all
                    // tokens are replaced and the annex filter is appended.
                    string[,] dictParm;

                    // The parameter array is produced from the finished query text and the login,
                    // and it is passed unchanged to the executor on the next line.
                    dictParm = ApplyNewMMDocumentNew(query, LoginDTO);
                    // Runs the header query with the request criteria and the parameter array, and
                    // maps the result into the header DTOs. This result list replaces the empty
                    // list created at the top.
                    MMDocumentHeadDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQueryParameter<MMDocumentHeadDTO>(query, CriteriaDTO, dictParm, LoginDTO);
                 

                // An empty result is reported as not-found instead of being returned as an empty
                // list. Callers therefore always receive at least one header or an exception.
                if (MMDocumentHeadDTOs.Count == 0)
                {
                    // The exception leaves through the catch and finally below, so no child loader
                    // runs for an empty selection.
                    throw new NotFoundException(ExceptionMessages.UNID0068);
                }


                // Always true at this point, because an empty result has already thrown.
                if (MMDocumentHeadDTOs.Count != 0)
                {

                    // Builds both id lists in one pass. Index 0 starts each list without a leading
                    // comma. For example, heads 101 and 102 on branches 5 and 5 give "101,102" and
                    // "5,5".
                    for (int i = 0; i < MMDocumentHeadDTOs.Count; i++)
                    {
                        // The first element starts each list without a leading comma. Later
                        // elements add one in front, so the lists never begin or end with a
                        // separator.
                        if (i == 0)
                        {
                            // Convert.ToString writes the id in plain numeric form, for example
                            // 101 becomes "101", which the loaders receive as part of the id list.
                            MMHeadIdArray = Convert.ToString(MMDocumentHeadDTOs[0].MMHeadId);
                            // The branch list is filled in step with the header list. Position n
                            // in both strings belongs to the same header until branch duplicates
                            // are removed.
                            PartyBranchIdArray = Convert.ToString(MMDocumentHeadDTOs[0].PartyBranchId);
                        }
                        else
                        {
                            // Repeated concatenation builds the list. For three headers 101, 102
                            // and 105 it grows "101", then "101,102", then "101,102,105".
                            MMHeadIdArray = MMHeadIdArray + "," + Convert.ToString(MMDocumentHeadDTOs[i].MMHeadId);
                            // Duplicate branch ids are kept here on purpose. They are removed only
                            // once the list is complete, before the add-on lookup.
                            PartyBranchIdArray = PartyBranchIdArray + "," + Convert.ToString(MMDocumentHeadDTOs[i].PartyBranchId);
                        }

                    }


                    // One query loads charges for all headers. Each header's list is then filtered
                    // in memory by DocumentId. The same full charge list is reused later to attach
                    // charges to individual detail lines.
                    MMDocumentChargesDTOs=GetNewDocumentMMCharges(MMHeadIdArray, LoginDTO);
                    // Headers are touched only when at least one charge came back. The later
                    // line-charge matching still uses this same list whether or not it is empty.
                    if (MMDocumentChargesDTOs.Count != 0)
                    {
                        // Each header takes its own charges by document id. A charge row whose
                        // DocumentId matches no loaded header is attached to no header.
                        for (int i = 0; i < MMDocumentHeadDTOs.Count; i++)
                        {
                            // Headers keep a null charge array when no charges came back at all,
                            // because the loop runs only for a non-empty result.
                            MMDocumentHeadDTOs[i].MMChargesArray = MMDocumentChargesDTOs.FindAll(DTO => (DTO.DocumentDetailId != -1 || DTO.DocumentDetailId == -1 || DTO.DocumentDetailId == -2) && DTO.DocumentId == MMDocumentHeadDTOs[i].MMHeadId);
                        }
                    }

                    // These helpers take and return the whole header list, so their result
                    // replaces the list. Any reordering or filtering done inside them carries
                    // forward to every later step.
                    MMDocumentHeadDTOs = GetSOLVOFENSummary(MMHeadIdArray, MMDocumentHeadDTOs, LoginDTO);
                    // Runs on the list returned by the SOLVOFEN step, so it sees any change that
                    // step made to the headers.
                    MMDocumentHeadDTOs = GetTAXSummary(MMHeadIdArray, MMDocumentHeadDTOs, LoginDTO);


                    // Removes repeated branch ids before the add-on lookup, keeping first-seen
                    // order. For example "5,7,5" becomes "5,7", so the lookup query does not
                    // repeat values.
                    if (PartyBranchIdArray != "")
                    {
                        // Splits on commas only. For example "5,7,5" gives the three strings "5",
                        // "7" and "5", compared as text, not as numbers.
                        string[] partybranchid = PartyBranchIdArray.Split(',').ToArray();
                        // Distinct keeps the first occurrence of each value in its original order,
                        // so "5,7,5" gives "5" then "7".
                        IEnumerable<string> distict = partybranchid.Distinct();
                        // Rejoins the unique values with commas, giving "5,7" for the example and
                        // keeping the same format the loader receives for header ids.
                        PartyBranchIdArray = string.Join(",", distict);
                    }


                    // Add-ons are matched on party branch only. Headers that share a branch
                    // therefore share the same add-on rows.
                    MMDocumentPartyBranchAddonDTOs = GetMMDocumentPartyBranchAddonDTO(PartyBranchIdArray, MMDocumentHeadDTOs, LoginDTO);
                    // When no add-ons come back, the header arrays are left as the mapping set
                    // them.
                    if (MMDocumentPartyBranchAddonDTOs.Count != 0)
                    {
                        // Goes through every header, including headers whose branch appears more
                        // than once in the original list, so each of them is filled.
                        for (int i = 0; i < MMDocumentHeadDTOs.Count; i++)
                        {
                            // FindAll returns a new list for each header, so headers on the same
                            // branch hold equal but separate lists.
                            MMDocumentHeadDTOs[i].HeadDocumentPartyBranchAddonArray= MMDocumentPartyBranchAddonDTOs.FindAll(DTO => DTO.PartyBranchId == MMDocumentHeadDTOs[i].PartyBranchId);
                        }
                    }


                    // Contacts are loaded by header id but matched on both document id and party
                    // branch. A contact stored for the document under a different branch is not
                    // attached.
                    MMDocumentPartyBranchContactDTOs = GetNewDocumentPartyBranchContact(MMHeadIdArray, LoginDTO);
                    // Skipped when no contacts exist at all, so no header's contact array is
                    // overwritten in that case.
                    if (MMDocumentPartyBranchContactDTOs.Count != 0)
                    {
                        // Uses the same index i for the header and in the lambda. The lambda reads
                        // i while FindAll runs inside this iteration, so it sees the current
                        // header.
                        for (int i = 0; i < MMDocumentHeadDTOs.Count; i++)
                        {
                            // Both conditions must hold. A contact for document 101 stored under
                            // branch 7 is not attached when header 101's branch is 5.
                            MMDocumentHeadDTOs[i].MMPartyBranchContactArray= MMDocumentPartyBranchContactDTOs.FindAll(DTO => DTO.DocumentId == MMDocumentHeadDTOs[i].MMHeadId && DTO.PartyBranchId == MMDocumentHeadDTOs[i].PartyBranchId);
                        }
                    }


                    // Prescriptions load only when the flag is 0. With any other value the
                    // prescription array is left as it was set by the header mapping.
                    if (IsWithPrescription == 0)
                    {
                        // The loader gets the full header id list, so all prescriptions for the
                        // batch come back in one call.
                        ERPGlassPrescriptionMMDocuemntDTOs = GetERPGlassPrescriptionMMDocuemnt(MMHeadIdArray, LoginDTO);
                        // When no prescription rows exist, nothing is assigned, which again leaves
                        // the arrays as the header mapping set them.
                        if (ERPGlassPrescriptionMMDocuemntDTOs.Count != 0)
                        {
                            // Each header is visited whether or not it has prescriptions. A header
                            // without any gets an empty list from FindAll.
                            for (int i = 0; i < MMDocumentHeadDTOs.Count; i++)
                            {
                                // Matching is by document id only. A prescription row is attached
                                // to the header whose MMHeadId equals its DocumentId.
                                MMDocumentHeadDTOs[i].ERPGlassPrescriptionArray = ERPGlassPrescriptionMMDocuemntDTOs.FindAll(DTO => DTO.DocumentId == MMDocumentHeadDTOs[i].MMHeadId);
                            }
                        }
                    }

                    // Mail history is read only on non-Oracle databases. On Oracle every header
                    // gets an empty list instead, so report code can iterate over it without a
                    // null check.
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // SQL Server path only, which matches the database check above. The batch
                        // id list is the same one used by every other loader.
                        MMDocumentMailsDTOs = GetDocumentMails(MMHeadIdArray, LoginDTO);
                        // When no mail rows come back, the headers keep whatever mail list the
                        // header mapping set, unlike the Oracle branch, which always assigns one.
                        if (MMDocumentMailsDTOs.Count != 0)
                        {
                            // Loops over all headers so that each one either gets its mails or an
                            // empty list from FindAll.
                            for (int i = 0; i < MMDocumentHeadDTOs.Count; i++)
                            {
                                // Matches mails by document id. A header without mails receives an
                                // empty list, because FindAll never returns null.
                                MMDocumentHeadDTOs[i].MMDocumentMails = MMDocumentMailsDTOs.FindAll(DTO => DTO.DocumentId == MMDocumentHeadDTOs[i].MMHeadId);
                            }
                        }
                    }
                    else
                    {
                        // Oracle path: this loop runs even for one header, so the mail property is
                        // set on every header without any query.
                        for (int i = 0; i < MMDocumentHeadDTOs.Count; i++)
                        {
                            // Each header gets its own new list object, so adding to one header's
                            // mails does not affect another header.
                            MMDocumentHeadDTOs[i].MMDocumentMails = new List<MMDocumentMailsDTO>();
                        }
                    }
                    

                    // Detail lines are attached inside this helper. Its result replaces the header
                    // list before line charges are matched.
                    MMDocumentHeadDTOs = GetNewMMDocumentDetail(MMHeadIdArray, MMDocumentHeadDTOs, CriteriaDTO, LoginDTO);
                    // Reassigning from the helper's return value lets the line-charge loop below
                    // see the header list exactly as the helper left it.
                    if (MMDocumentHeadDTOs.Count != 0)
                    {
                        // Outer loop over headers. The inner loop then visits each detail line of
                        // the current header.
                        for (int i = 0; i < MMDocumentHeadDTOs.Count; i++)
                        {
                            // Assumes the detail helper leaves MMDetailArray non-null on every
                            // header. A null array would throw here.
                            if (MMDocumentHeadDTOs[i].MMDetailArray.Count != 0)
                            {
                              
                                // Each line checks the whole charge list, so the cost grows with
                                // the number of lines times the number of charges in the batch.
                                for (int j = 0; j < MMDocumentHeadDTOs[i].MMDetailArray.Count; j++)
                                {
                                    // Line charges are matched only by DocumentDetailId equal to
                                    // the line's id. Charge rows that carry a -1 or -2 detail id
                                    // therefore never reach a line.
                                    MMDocumentHeadDTOs[i].MMDetailArray[j].MMChargesDetailArray = MMDocumentChargesDTOs.FindAll(ChargesDetailDTO => (ChargesDetailDTO.DocumentDetailId != -1 || ChargesDetailDTO.DocumentDetailId != -2)
                                     && ChargesDetailDTO.DocumentDetailId == MMDocumentHeadDTOs[i].MMDetailArray[j].MMDetailId);
                                }
                            }
                        }
                    }
                }

                // Bill-summary query, first part: one row per selected document, carrying that
                // document's own SGST, CGST and IGST output and input totals summed from the
                // charges pivot. OUTER APPLY keeps a document with no charge rows, with null sums.
                query = @"SELECT A.DOCUMENTID as DocumentId, A.DOCUMENTNUMBER as DocumentNumber,
             A.DOCUMENTDATE as DocumentDate,
             A.TOTALITEMBASICVALUE as TotalItemBasicValue,
             VV.SGST as SGST,
             VV.SGSTINPUT as SGSTInput,
             VV.CGST as CGST,
             VV.CGSTINPUT as CGSTInput,
             VV.IGST as IGST,
             VV.IGSTINPUT as IGSTInput
        FROM   TMMHEAD A
               OUTER APPLY (SELECT SUM(SGSTVALUE) SGST,
                                   SUM(SGSTINPUT) SGSTINPUT,
                                   SUM(CGSTVALUE) CGST,
                                   SUM(CGSTINPUT) CGSTINPUT,
                                   SUM(IGSTVALUE) IGST,
                                   SUM(IGSTINPUT) IGSTINPUT
                            FROM   TMMCHARGESPIVOT CHARGES
                                  -- MCHARGEDETAIL FORMULA
                            WHERE  1=1
                                   --AND CHARGES.DOCUMENTDETAILID <> -1
                                  AND A.DOCUMENTID =CHARGES .DOCUMENTID 
                                   ) VV,MBIZTRANSACTIONTYPE biztype
        WHERE        1=1 
        and         a.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID  
";

                // The request criteria and then the user's own criteria are both applied as
                // filters to this part. The second union part receives the same pair, so both
                // halves are limited to the same document set.
                query = ApplyNewMMDocumentForBillSummary(query, CriteriaDTO, LoginDTO);
                // The user's criteria are applied after the request criteria, to the same
                // first-part text. A document must pass both filters to appear in the first part.
                query = ApplyNewMMDocumentForBillSummary(query, LoginDTO.UserCriteriaDTO, LoginDTO);
                
                // The line break keeps the appended filter text apart from the UNION ALL that
                // follows, so the two parts are not glued onto one SQL line.
                query +="\r\n";
                // Second part: for each selected document's voucher allocations of type 2, follows
                // the allocation line to its type 0 counterpart and reports that
                // counter-document's number, date, basic value and tax sums. DocumentId stays the
                // selected document's id, so these rows are grouped with it. UNION ALL keeps
                // duplicate rows, so a document settled by several allocations shows one row per
                // allocation.
                query +=@"UNION ALL
        SELECT A.DOCUMENTID as DocumentId,AGAINSTMMHEAD.DOCUMENTNUMBER as DocumentNumber,
               AGAINSTMMHEAD.DOCUMENTDATE as DocumentDate,
               AGAINSTMMHEAD.TOTALITEMBASICVALUE as TotalItemBasicValue,
               VV.SGST as SGST,
               VV.SGSTINPUT as SGSTInput,
               VV.CGST as CGST,
               VV.CGSTINPUT as CGSTInput,
               VV.IGST as IGST,
               VV.IGSTINPUT as IGSTInput
        FROM   TMMHEAD A,
               TVOUCHER B,
               TVOUCHERDETAIL C,
               TBILLALLOCATION D
               INNER JOIN TBILLALLOCATION AGAINST
                 ON ( D.ALLOCATIONLINEID = AGAINST.ALLOCATIONLINEID
                      AND AGAINST.ALLOCATIONTYPE = 0 )
               INNER JOIN TVOUCHERDETAIL AGAINSTDTL
                 ON ( AGAINST.VOUCHERDETAILID = AGAINSTDTL.VOUCHERDETAILID )
               INNER JOIN TMMHEAD AGAINSTMMHEAD
                 ON ( AGAINSTDTL.VOUCHERID = AGAINSTMMHEAD.VOUCHERID )
              OUTER APPLY (SELECT 
               SUM(SGSTVALUE) SGST,
                                   SUM(SGSTINPUT) SGSTINPUT,
                                   SUM(CGSTVALUE) CGST,
                                   SUM(CGSTINPUT) CGSTINPUT,
                                   SUM(IGSTVALUE) IGST,
                                   SUM(IGSTINPUT) IGSTINPUT
                            FROM   TMMCHARGESPIVOT CHARGES
                                   
                            WHERE  AGAINSTMMHEAD.DOCUMENTID = CHARGES.DOCUMENTID
 ) VV,MBIZTRANSACTIONTYPE biztype
        WHERE  A.VOUCHERID = B.VOUCHERID
               AND A.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
               AND B.VOUCHERID = C.VOUCHERID
               AND C.VOUCHERDETAILID = D.VOUCHERDETAILID
               AND D.ALLOCATIONTYPE = 2  
";

                // This call and the next run on the combined text, which already holds the first
                // part with its filters, followed by the second part ending in "AND
                // D.ALLOCATIONTYPE = 2".
                query = ApplyNewMMDocumentForBillSummary(query, CriteriaDTO, LoginDTO);
                // Uses the same user criteria as the first part, so the second part starts from
                // the same document set. Its rows can still name other documents as the
                // counter-document.
                query = ApplyNewMMDocumentForBillSummary(query, LoginDTO.UserCriteriaDTO, LoginDTO);
             

                // This query has no bind parameters, unlike the header query. Everything it needs
                // is already in the text.
                List<MMHeadBillSummaryDTO> MMheadBillSummaryDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadBillSummaryDTO>(query, LoginDTO);


                // Each header gets its own and its settled bills' rows. A header with none gets an
                // empty list rather than null.
                for (int k = 0; k < MMDocumentHeadDTOs.Count; k++)
                {
                    // Rows from both union parts carry the selected document's id as DocumentId,
                    // so this one filter gathers a header's own summary row together with the rows
                    // for its counter-documents.
                    List<MMHeadBillSummaryDTO> list3 = MMheadBillSummaryDTOs.FindAll(DTO => DTO.DocumentId == MMDocumentHeadDTOs[k].MMHeadId);
                    // FindAll always returns a list, so every header ends with a non-null
                    // bill-summary list, even when the summary query found nothing for it.
                    MMDocumentHeadDTOs[k].MMheadBillSummaryDTOs = list3;
                }


                // The list returned here has passed through each loader above, so it carries all
                // the attached child data.
                return MMDocumentHeadDTOs;
            }
            catch (Exception ex)
            {
                // Any failure, including the not-found case, is passed on to the caller. Nothing
                // is returned partially filled.
                throw ex;
            }

            finally
            {
                // Drops the reference on every path, success or failure.
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }
    }
}
