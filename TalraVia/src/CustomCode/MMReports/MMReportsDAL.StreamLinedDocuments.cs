/*
 * Assembles report data for MM documents. One large SQL statement reads each matching TMMHEAD row
 * with its joined master data. Follow-up reads then attach charges, summaries, party-branch
 * add-ons, contacts, prescriptions, mails, detail lines, bill summaries, costing rows and comments
 * to each head by matching ids in memory. The head SQL is a template: its colon placeholders are
 * replaced with SQL Server or Oracle fragments, chosen from LoginDTO.DatabaseType, before it runs.
 * Every query goes through one lazy-loading data-access object, which is committed once at the end
 * or rolled back when any step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MMReports;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.Poco.Reporting;
using Evrenia.FrameworkDAL.DTO.Comment;
using static Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO;
using System.Data;
namespace TalraVia.CustomCode.MMReports
{
    public partial class MMReportsDAL : IMMReportsDAL
    {

        List<MMDocumentHeadDTO> GetStreamLinedMMDocuments(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,bool IsWithAnex,string FromDocumentNumber,string ToDocumentNumber,int FromDocumentId,int ToDocumentId,int IsWithPrescription )
        {
            // Declared outside the try and left null, so the catch block can tell whether there is
            // anything to roll back. It is assigned as the first statement inside the try; if that
            // constructor throws, it stays null and Rollback is skipped.
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            // Created before the try and handed, together with the data-access object, to each
            // GetStreamLined helper below. It takes no part in the commit or rollback at the end
            // of the method.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // All database work sits inside this try: the head query, every helper fetch, the
            // bill-summary, costing and comment queries. A failure at any step therefore reaches
            // the same catch, which rolls back and rethrows.
            try
            {
                // One data-access instance serves the whole method. The head, bill-summary,
                // costing and comment queries run on it, and most helpers receive it as an
                // argument. The single Commit near the end, or the Rollback in the catch, closes
                // all of that work together.
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                List<MMHeadReport> MMHeadReports = new List<MMHeadReport>();
                // Holds the head query first. It is then overwritten in turn by the bill-summary,
                // costing and comment queries, each only after the previous result has been read.
                // In the head query, the lc cross apply and the advancehead, oulevel and ouaddress
                // equalities also filter rows. A head comes back only when its LC row exists, its
                // advance document id names a TMMHEAD row, and its OU's default bank account
                // resolves through bank branch and bank. Its OU must also have an ouaddress row,
                // since those columns are compared without isnull.
                var strQuery = "";
                // Comma-joined ids of the returned heads, in result order. For example, heads 101
                // and 102 give "101,102". The same text is passed to each helper fetch, so one
                // call covers all heads instead of one call per head.
                string MMHeadIdListString = "";
                // Comma-joined party-branch ids, one entry per head, so repeats are expected. It
                // is de-duplicated before the add-on fetch: branches 7, 7, 9 become "7,9".
                string MMHeadPartyBranchIdListString = "";
                string PackDetailRemarksQuery = "";
                string PackDetailRemarksField = "";
                // Receives either the SQL Server outer applies that find the party/OU account row
                // and its two employees, or a lone comma on Oracle. Both forms must end with a
                // comma. The slot sits between the last ANSI join on the store address and the
                // comma-separated list that begins with MBIZTRANSACTIONTYPE, so the comma keeps
                // the FROM clause valid in either dialect.
                string PartyOULeftOuterJoin = "";
                // Goes right after "select" in the partybranchaddress, lcpartybranchaddress and
                // bankbranch subqueries. On SQL Server it is "top(1) ", so each subquery yields at
                // most one row; on Oracle it is empty.
                string AddressTopReplaceQuery = "";
                // Goes after the last WHERE condition of the same three subqueries. On Oracle it
                // is "and rownum <= 1", which gives the same one-row limit; on SQL Server it is
                // empty. Exactly one of the two slots carries the limit in each dialect.
                string AddressBottomReplaceQuery = "";
                // Extra select columns for the sales and purchase employees: real columns from the
                // semp and pemp applies on SQL Server, empty strings on Oracle. Both versions
                // produce the same eight aliases, so the result shape does not depend on the
                // database.
                string PartyOUPartyOuFieldNameReplaceQuery = "";
                // Body of the refdoc apply. It returns the item code, item name and good quantity
                // of one line of the document that mmhead.referencedocumentid points to. When
                // there is no such document, the apply yields nulls and the select list's isnull
                // defaults of 'NONE' and 0 show instead.
                string referdocumentquery = "";
                // Fragment for the :lastvaliddatereplace slot. The slot follows "mmhead.objectid
                // as ObjectId," and is followed directly by :partyoufieldsreplace. The fragment
                // must therefore begin with a column expression and carry no trailing comma.
                string lastvaliddate = "";
                // Charges for all heads, read in a single fetch. Each head, and later each detail
                // line of each head, receives its own filtered subset of this one list.
                List<MMDocumentChargesDTO> MMChargesArray = new List<MMDocumentChargesDTO>();
                List<MMDocumentChargesDTO> MMDetailChargesArray = new List<MMDocumentChargesDTO>();
                List<MMDocumentChargesDTO> MMChargesDetailArray = new List<MMDocumentChargesDTO>();

                // Add-on rows fetched per distinct party branch. Heads that share a branch each
                // receive the same rows, matched by PartyBranchId.
                List<MMDocumentPartyBranchAddonDTO> HeadDocumentPartyBranchAddonArray = new List<MMDocumentPartyBranchAddonDTO>();
                // Contacts fetched by head id. Each is attached only where both its DocumentId and
                // its PartyBranchId equal the head's values.
                List<MMDocumentPartyBranchContactDTO> MMPartyBranchContactArray = new List<MMDocumentPartyBranchContactDTO>();
                // Stays empty unless IsWithPrescription is 0; only then is the prescription fetch
                // made.
                List<ERPGlassPrescriptionMMDocuemntDTO> ERPGlassPrescriptionArray = new List<ERPGlassPrescriptionMMDocuemntDTO>();
                // Read only on SQL Server. On Oracle, and when the read returns nothing, every
                // head is instead given a new empty list.
                List<MMDocumentMailsDTO> MMDocumentMails = new List<MMDocumentMailsDTO>();

                // Text for the :storeaddressreplace slot. The slot sits just before the
                // storeaddresscity, storeaddresscountry, storeaddressregion and storeaddressstate
                // left joins, which refer to the StoreAddress alias this fragment defines, so each
                // dialect's fragment must define that alias.
                string StoreAddressJoin = "";


                // Head query template. Most tables are listed with commas and joined by equalities
                // in the WHERE clause, so a head returns only when each id it references (party,
                // stores, voucher, lot, insurance, exemption and so on) matches a row. Where an
                // outer-applied address may be missing, isnull(...,-1) makes its city, country,
                // region and state compare against the rows keyed -1, so the head is kept. The
                // acpost left join does not filter. The final condition keeps status 0 or 1 and
                // leaves the WHERE clause open, so text appended later adds conditions with and.
                strQuery = @"Select 
              mmhead.DOCUMENTID as MMHeadId,
--:clientid as ClientId,
              mmhead.BIZTRANSACTIONTYPEID as BizTransactionTypeId,
              biztransactiontype.BIZTRANSACTIONTYPECODE AS BizTransactionTypeCode,
              biztransactiontype.BIZTRANSACTIONTYPENAME AS BizTransactionTypeName,
              biztransactiontype.NOGENERATIONTYPE AS BizTransactionTypeNOGenerationType,
              biztransactiontype.BIZTRANSACTIONCLASSID AS BizTransactionTypeBIZTransactionTypeClassId,


              biztransactionclass.BIZTRANSACTIONCLASSCODE AS BIZTransactionClassCode,
              biztransactionclass.BIZTRANSACTIONCLASSNAME AS BIZTransactionClassName,
              biztransactiontype.BIZTRANSACTIONSUBCLASSID AS BIZTransactionSubClassId,
              biztransactionsubclass.BIZTRANSACTIONSUBCLASSCODE AS BIZTransactionSubClassCode,
              biztransactionsubclass.BIZTRANSACTIONSUBCLASSNAME AS BIZTransactionSubClassName,
              biztransactiontype.BIZTRANSACTIONID AS BIZTransactionId,
              biztransaction.BIZTRANSACTIONCODE AS BIZTransactionCode,
              biztransaction.BIZTRANSACTIONNAME AS BIZTransactionName,
              biztransactiontype.ISDELIVERYTRACKING AS BizTransactionTypeIsDelieryTracking,
              biztransactiontype.DISPLAYNAME  AS BizTransactionTypeDisplayName,
              biztransactiontype.STOREID AS BizTransactionTypeStoreId,
              biztransactionclass.MODULEID AS ModuleId,
              module.MODULECODE AS ModuleCode,
              module.MODULENAME AS ModuleName,
              biztransactiontype.PURPOSE as Purpose,


              biztransactiontype.SELECTIONTYPE AS BizTransactionTypeSelectionType,
              biztransactiontype.ISALLOCATION AS BizTransactionTypeIsAllocation,
              biztransactiontype.SELECTIONCLASSID AS BizTransactionTypeSelectionClassId,
              biztransactiontype.ISPACKINGQUANTITY AS BizTransactionTypeIsPackingQuantity,
              mmhead.OUID as OUId,
              ou.ORGANIZATIONUNITCODE as OUCode,
              ou.ORGANIZATIONUNITNAME AS OUName,


              ou.ORGANIZATIONUNITSHORTNAME as OUShortName,
              ou.DisplayName as OUDisplayName,
              ou.OVERLOCKDATE AS OUOverLockDate,
              ou.COMPANYID AS OUCompanyId,
              oucompany.COMPANYCODE AS OUCompanyCode,
              oucompany.COMPANYNAME AS OUCompanyName,
              oucompany.COMPANYSHORTNAME AS OUCompanyShortName,
              oucompany.importexportcode as ImportExportCode,
              oucompany.IECDate as IECDate,
              ou.BRANCHID AS OUBranchId,
              oubranch.BRANCHCODE AS OUBranchCode,
              oubranch.BRANCHNAME AS OUBranchName,
              oubranch.BRANCHSHORTNAME AS OUBranchShortName,
              ou.DIVISIONID AS OUDivisionId,
              oudivision.DIVISIONCODE AS OUDivisionCode,
              oudivision.DIVISIONNAME AS OUDivisionName,
              oudivision.DIVISIONSHORTNAME AS OUDivisionShortName,
              ou.CURRENCYID AS OUCurrencyId,
              oucurrency.CURRENCYCODE AS OUCurrencyCode,
              oucurrency.CURRENCYNAME AS OUCurrencyName,
              oucurrency.CURRENCYSYMBOL AS OUCurrencySymbol,
              oucurrency.CURRENCYFULL AS OUCurrencyFull,
              oucurrency.CURRENCYDECIMAL AS OUCurrencyDecimal,
              oucurrency.DECIMALNAME AS OUCurrencyDecimalName,


              mmhead.PERIODID as MMHeadPeriodId,


              period.PERIODCODE AS MMHeadPeriodCode,
              period.PERIODNAME AS MMHeadPeriodName,
              period.FROMDATE AS MMHeadPeriodFrom,
              period.TODATE AS MMHeadPeriodTo,


              mmhead.DOCUMENTDATE as MMHeadDate,
              mmhead.DOCUMENTNUMBER as MMHeadNumber,
              mmhead.REFERENCENUMBER as MMHeadReferenceNumber,
              mmhead.REFERENCEDATE as MMHeadReferenceDate,
              mmhead.PARTYID as PartyId,
              party.PARTYCODE AS PartyCode,
              party.PARTYNAME AS PartyName,


              party.PARTYSHORTNAME AS PartyShortName,
              party.ACCOUNTLINKID as PartyAccountLinkId,
              account.ACCOUNTTYPE as AccountType,


              mmhead.PARTYBRANCHID as PartyBranchId,
              partybranch1.PARTYBRANCHCODE AS PartyBranchCode,
              partybranch1.PARTYBRANCHNAME AS PartyBranchName,
            partybranch1.MSMEREGNO as PartyBranchMSMENo,

              partybranch1.PARTYBRANCHSHORTNAME AS PartyBranchShortName,
              partybranch1.PARTYID AS  PartyBranchPartyId,
              partybranch1party.PARTYCODE AS  PartyBranchPartyCode,
              partybranch1party.PARTYNAME AS PartyBranchPartyName,
              partybranch1party.PARTYSHORTNAME AS PartyBranchPartyShortName,


              mmhead.PARTYCONTACTPERSONID as PartyContactId,
              contact.NAME as PartyContactName,
              contact.MAILID as PartyContactMailId,


              contact.CONTACTNATURE as PartyContactNature,
              contact.DOB as PartyContactDOB,
              contact.FIRSTNAME as PartyContactFirstName,
              contact.LASTNAME as PartyContactLastName,
              contact.MIDDLENAME as PartyContactMiddleName,
              contact.ObjectId as PartyContactObjectId,
              contact.OBJECTTYPEID as PartyContactObjectTypeId,
              contact.SALUTATION as PartyContactSalutation,
              contact.Sex as PartyContactSex,
              contact.Designation as PartyContactDesignation,
              contact.MobileNo as PartyContactMobileNo,
               contact.PhoneNo as PartyContactPhoneNo,


              mmhead.PARTYREFERENCENUMBER as MMHeadPartyReferenceNumber,
              mmhead.PARTYREFERENCEDATE as MMHeadPartyReferenceDate,
              mmhead.PARTYAGENTID as PartyAgentId,
              party2.PARTYCODE AS PartyAgentCode,
              party2.PARTYNAME AS PartyAgentName,
              partyagentaddress.MAIL as PartyAgentMailId,

              mmhead.SUBLEDGERLINKID AS SubLedgerLinkId,
              party3.PARTYCODE AS SubLedgerLinkCode,
              party3.PARTYNAME AS SubLedgerLinkName,

              mmhead.BILLTOADDRESSID as BillToAddressId,
              address.ADDRESSLINE1 AS BillToAddressLine1,
              address.ADDRESSLINE2 AS BillToAddressLine2,
              address.ADDRESSLINE3 AS BillToAddressLine3,
              address.ADDRESSLINE4 AS BillToAddressLine4,
              address.ADDRESSLINE5 AS BillToAddressLine5,



              address.AddressNature AS BillToAddressAddressNature,
              address.AddressType AS BillToAddressAddressType,
              address.ExciseCircle as BillToAddressExciseCircle,
              address.ExciseCodeNumber as BillToAddressExciseCodeNumber,
              address.ExciseCollectrate as BillToAddressExciseCollectrate,
              address.ExciseDivision as BillToAddressExciseDivision,
              address.ExciseNotification as BillToAddressExciseNotification,
              address.ExciseRange as BillToAddressExciseRange,
              address.ExciseRegisterNumber as BillToAddressExciseRegisterNumber,
              address.Fax AS BillToAddressFax,
              address.GeoCode as BillToAddressGeoCode,
              address.Mail as BillToAddressMail,
              address.Mobile as BillToAddressMobile,
              address.ObjectId as BillToAddressObjectId,
              address.ObjectTypeId as BillToAddressObjectTypeId,
              address.PAN as BillToAddressPAN,
              address.Phone as BillToAddressPhone,
              address.ServiceTaxNumber as BillToAddressServiceTaxNumber,
              address.TAN as BillToAddressTAN,
              address.VATCSTNumber as BillToAddressVATCSTNumber,
              address.VATTINNumber as BillToAddressVATTINNumber,
              address.Web as BillToAddressWeb,

              address.OBJECTID AS BillToAddressObjectId,
              address.ZIPCODE AS BillToAddressZipCode,
              city.CITYNAME AS BillToAddressCityName,

              city.CITYID	as BillToAddressCityId,
              city.CITYCODE as BillToAddressCityCode,

              country.COUNTRYNAME AS BillToAddressCountryName,

              country.COUNTRYCODE AS BillToAddressCountryCode,
              country.COUNTRYID as BillToAddressCountryId,

              address.STANDARDREGIONID AS BillToAddressStandardRegionId,
              region.REGIONNAME AS BillToAddressStandardRegionName,

               region.REGIONCODE AS BillToAddressStandardRegionCode,
               address.GSTIN as BillToAddressGSTIN,
               address.STATEID as BillToAddressStateId,
               state.STATECODE as BillToAddressStateCode,
               state.STATENAME as BillToAddressStateName,
               state.GSTStateCode as BillToAddressStateGSTStateCode,
               state.TINStart as BillToAddressStateTINStart,
               state.CountryId as BillToAddressStateCountryId,
               statecountry.CountryCode as BillToAddressStateCountryCode,
               statecountry.CountryName as BillToAddressStateCountryName,

              mmhead.SHIPTOADDRESSID as ShipToAddressId,
              address1.ADDRESSLINE1 AS ShipToAddressLine1,
              address1.ADDRESSLINE2 AS ShipToAddressLine2,
              address1.ADDRESSLINE3 AS ShipToAddressLine3,
              address1.ADDRESSLINE4 AS ShipToAddressLine4,
              address1.ADDRESSLINE5 AS ShipToAddressLine5,

              address1.AddressNature AS ShipToAddressAddressNature,
              address1.AddressType AS ShipToAddressAddressType,
              address1.ExciseCircle as ShipToAddressExciseCircle,
              address1.ExciseCodeNumber as ShipToAddressExciseCodeNumber,
              address1.ExciseCollectrate as ShipToAddressExciseCollectrate,
              address1.ExciseDivision as ShipToAddressExciseDivision,
              address1.ExciseNotification as ShipToAddressExciseNotification,
              address1.ExciseRange as ShipToAddressExciseRange,
              address1.ExciseRegisterNumber as ShipToAddressExciseRegisterNumber,
              address1.Fax AS ShipToAddressFax,
              address1.GeoCode as ShipToAddressGeoCode,
              address1.Mail as ShipToAddressMail,
              address1.Mobile as ShipToAddressMobile,
              address1.ObjectId as ShipToAddressObjectId,
              address1.ObjectTypeId as ShipToAddressObjectTypeId,
              address1.PAN as ShipToAddressPAN,
              address1.Phone as ShipToAddressPhone,
              address1.ServiceTaxNumber as ShipToAddressServiceTaxNumber,
              address1.TAN as ShipToAddressTAN,
              address1.VATCSTNumber as ShipToAddressVATCSTNumber,
              address1.VATTINNumber as ShipToAddressVATTINNumber,
              address1.Web as ShipToAddressWeb,

              address1.OBJECTID AS ShipToAddressObjectId,
              address1.ZIPCODE AS ShipToAddressZipCode,
              city1.CITYNAME AS ShipToAddressCityName,

              city1.CITYID	as ShipToAddressCityId,
              city1.CITYCODE as ShipToAddressCityCode,

              country1.COUNTRYNAME AS ShipToAddressCountryName,

              country1.COUNTRYCODE AS ShipToAddressCountryCode,
              country1.COUNTRYID as ShipToAddressCountryId,

              address1.STANDARDREGIONID AS ShipToAddressStandardRegionId,
              region1.REGIONNAME AS ShipToAddressStandardRegionName,

              region1.REGIONCODE AS ShipToAddressStandardRegionCode,
              address1.GSTIN as ShipToAddressGSTIN,
              address1.STATEID as ShipToAddressStateId,
              state1.STATECODE as ShipToAddressStateCode,
              state1.STATENAME as ShipToAddressStateName,
              state1.GSTStateCode as ShipToAddressStateGSTStateCode,
              state1.TINStart as ShipToAddressStateTINStart,
              state1.CountryId as ShipToAddressStateCountryId,
              state1country1.CountryCode as ShipToAddressStateCountryCode,
              state1country1.CountryName as ShipToAddressStateCountryName,

              mmhead.STOREID as StoreId,
              store.STORECODE AS StoreCode,
              store.STORENAME AS StoreName,
              store.StoreType as StoreType,

           
             --storeaddress.AddressId as StoreAddressId,
             --storeaddress.ADDRESSLINE1 AS StoreAddressLine1,
             --storeaddress.ADDRESSLINE2 AS StoreAddressLine2,
             --storeaddress.ADDRESSLINE3 AS StoreAddressLine3,
             --storeaddress.ADDRESSLINE4 AS StoreAddressLine4,
             --storeaddress.ADDRESSLINE5 AS StoreAddressLine5,
             --storeaddress.AddressZIPCode AS StoreAddressZIPCode,
             --storeaddress.AddressNature AS StoreAddressNature,
             --storeaddress.AddressType AS StoreAddressType,
             --storeaddress.CityId AS StoreAddressCityId,
             --storeaddress.CityName AS StoreAddressCityName,
             --storeaddress.Countryd AS StoreAddressCountryId,
             --storeaddress.CountryName AS StoreAddressCountryName,
             --storeaddress.RegionId AS StoreAddressRegionId,
             --storeaddress.RegionName AS StoreAddressRegionName,
             --storeaddress.AddressPhone AS StoreAddressPhone,
             --storeaddress.AddressMobile AS StoreAddressMobile,
             --storeaddress.AddressFax AS StoreAddressFax,
             --storeaddress.AddressMail AS StoreAddressMail,
             --storeaddress.AddressWed AS StoreAddressWeb,
             --storeaddress.AddressVatNumber AS StoreAddressVatNumber,
             --storeaddress.AddressVatCstNumber AS StoreAddressVatCstNumber,
             --storeaddress.AddressPAN AS StoreAddressPAN,
             --storeaddress.AddressTAN AS StoreAddressTAN,
             --storeaddress.AddressExciseDivision AS StoreAddressExciseDivision,
             --storeaddress.AddressExciseRange AS StoreAddressExciseRange,
             --storeaddress.AddressExciseCodeNumber as StoreAddressExciseCodeNumber,
             --storeaddress.AddressExciseCircle as StoreAddressExciseCircle,
             --storeaddress.AddressExciseCollectRate as StoreAddressExciseCollectrate,
             --storeaddress.AddressExciseRegisterNumber as StoreAddressExciseRegisterNumber,
             --storeaddress.AddressExciseNotification as StoreAddressExciseNotification,
             --storeaddress.AddressGSTIN AS StoreAddressGSTIN,
             --storeaddress.AddressStateId AS  StoreAddressStateId,
             --storeaddress.AddressStateCode AS  StoreAddressStateCode,
             --storeaddress.AddressStateName AS  StoreAddressStateName,
             --storeaddress.AddressGSTStateCode AS  StoreAddressGSTStateCode,
             --storeaddress.TINStart AS  StoreAddressTINStart,

             --Commented and added by ravi K on 08May2024 as per mn sir

              storeaddress.AddressId as StoreAddressId,
              storeaddress.ADDRESSLINE1 AS StoreAddressLine1,
              storeaddress.ADDRESSLINE2 AS StoreAddressLine2,
              storeaddress.ADDRESSLINE3 AS StoreAddressLine3,
              storeaddress.ADDRESSLINE4 AS StoreAddressLine4,
              storeaddress.ADDRESSLINE5 AS StoreAddressLine5,
              storeaddress.ZIPCODE AS StoreAddressZIPCode,
              storeaddress.AddressNature AS StoreAddressNature,
              storeaddress.AddressType AS StoreAddressType,
              storeaddress.CityId AS StoreAddressCityId,
              storeaddresscity.CityName AS StoreAddressCityName,
              storeaddress.CountryId AS StoreAddressCountryId,
              storeaddresscountry.CountryName AS StoreAddressCountryName,
              storeaddress.STANDARDREGIONID AS StoreAddressRegionId,
              storeaddressregion.RegionName AS StoreAddressRegionName,
              storeaddress.Phone as StoreAddressPhone,
              storeaddress.Mobile as StoreAddressMobile,
              storeaddress.Fax AS StoreAddressFax,
              storeaddress.Mail as StoreAddressMail,
              storeaddress.Web as StoreAddressWeb,
              storeaddress.VATTINNumber as StoreAddressVatNumber,
              storeaddress.VATCSTNumber as StoreAddressVatCstNumber,
              storeaddress.PAN as StoreAddressPAN,
              storeaddress.TAN as StoreAddressTAN,
              storeaddress.ExciseDivision as StoreAddressExciseDivision,
              storeaddress.ExciseRange as StoreAddressExciseRange,
              storeaddress.ExciseCodeNumber as StoreAddressExciseCodeNumber,
              storeaddress.ExciseCircle as StoreAddressExciseCircle,
              storeaddress.ExciseCollectrate as StoreAddressExciseCollectrate,
              storeaddress.ExciseRegisterNumber as StoreAddressExciseRegisterNumber,
              storeaddress.ExciseNotification as StoreAddressExciseNotification,
              storeaddress.GSTIN AS StoreAddressGSTIN,
              storeaddress.StateId AS  StoreAddressStateId,
              storeaddressstate.StateCode AS  StoreAddressStateCode,
              storeaddressstate.StateName AS  StoreAddressStateName,
              storeaddressstate.GSTStateCode AS  StoreAddressGSTStateCode,
              storeaddressstate.TINStart AS  StoreAddressTINStart,
            


              mmhead.FROMSTOREID as FromStoreId,
              store1.STORECODE AS FromStoreCode,
              store1.STORENAME AS FromStoreName,
              store1.StoreType as FromStoreType,
              mmhead.TOSTOREID as ToStoreId,
              store2.STORECODE AS ToStoreCode,
              store2.STORENAME AS ToStoreName,
              store2.StoreType as ToStoreType,
              mmhead.DEPARTMENTID as DepartmentId,
              department.DEPARTMENTCODE AS DepartmentCode,
              department.DEPARTMENTNAME AS DepartmentName,
              mmhead.ALLOCATIONID as AllocationId,
              allocation.ALLOCATIONNAME AS AllocationName,

              allocation.description as AllocationDescription,
              allocation.ALLOCATIONSHORTNAME as AllocationShortName,
              allocation.ALLOCATIONTYPEID as AllocationTypeId,
              allocationtype.AllocationTypeCode as AllocationTypeCode,
              allocationtype.AllocationTypeName as AllocationTypeName,

              allocation.PartyId as AllocationPartyId,
              allocationparty.PartyCode as AllocationPartyCode,
              allocationparty.PartyName as AllocationPartyName,
              allocationparty.PartyShortName as AllocationPartyShortName,

allincharge.EMPLOYEECODE as AllocationInChargeCode,
allincharge.EMPLOYEENAME as AllocationInChargeName,
allincharge.PRIMARYMOBILE as AllocationPrimaryMobile,
allincharge.PRIMARYEMAILID as AllocationPrimaryMail,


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

              currency.CurrencyName as CurrencyName,
              currency.Currencysymbol as CurrencySymbol,
              currency.CURRENCYFULL as CurrencyFull,
              currency.CURRENCYDECIMAL as CurrencyDecimal,
              currency.DECIMALNAME AS CurrencyDecimalName,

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
              paymentterm.Remarks as  PaymentTermRemarks,
              mmhead.PAYMENTTERMSREMARKS as MMHeadPaymentTermsRemarks,
              mmhead.MODEOFPAYMENT as MMHeadModeOfPayment,
              mmhead.REMARKS as MMHeadRemarks,


              mmhead.finaldestination as FinalDestination,

              mmhead.INCHARGEID as InchargeId,
              employee.EMPLOYEECODE AS InchargeCode,
              employee.EMPLOYEENAME AS InchargeName,
              employee.PRIMARYEMAILID	AS InchargePrimaryMail,
              employee.PRIMARYMOBILE	AS InchargePrimaryMobile,

              employee.fathername as InchargeFatherName,
              employee.Mothername as InchargeMotherName,
              employee.spousename as InchargeSpouseName,
              employee.departmentid as InchargeDepartmentId,
              empdepartment.DEPARTMENTCODE as InchargeDepartmentCode,
              empdepartment.DEPARTMENTNAME as InchargeDepartmentName,
              employee.DESIGNATIONID as InchargeDesignationId,
              empdesignation.GCMCODE as InchargeDesignationCode,
              empdesignation.GCMNAME as InchargeDesignationName,
              empdesignation.GCMTYPEID as InchargeDesignationTypeId,


              mmhead.SPECIALINSTRUCTION as MMHeadSpecialInstruction,
              mmhead.ISACCOUNTPOST as MMHeadIsAccountPost,
              mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId,
              transactiontype.TRANSACTIONTYPECODE AS TaxTransactionTypeCode,
              transactiontype.TRANSACTIONTYPENAME AS TaxTransactionTypeName,
              transactiontype.LOCATIONTYPE as TaxTransactionTypeLocationType,
              mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,
              transactiontype1.TRANSACTIONTYPECODE AS DutyTransactionTypeCode,
              transactiontype1.TRANSACTIONTYPENAME AS DutyTransactionTypeName,
              transactiontype1.LOCATIONTYPE as DutyTransactionTypeLocationType,
              transactiontype1.TRACKINGTYPE AS DutyTransactionTypeTrackingType,
              mmhead.SHIPMENTTYPE as MMHeadShipmentType,
              mmhead.TRANSPORTERID as TransporterId,
              party1.PARTYCODE AS TransporterCode,
              party1.PARTYNAME AS TransporterName,

              party1.PARTYSHORTNAME as TransporterShortName,
              transaddr.GSTIN as TransporterGSTIn,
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

              partybranchaddress.AddressId as PartyBranchAddressId,
              partybranchaddress.ADDRESSLINE1 AS PartyBranchAddressLine1,
              partybranchaddress.ADDRESSLINE2 AS PartyBranchAddressLine2,
              partybranchaddress.ADDRESSLINE3 AS PartyBranchAddressLine3,
              partybranchaddress.ADDRESSLINE4 AS PartyBranchAddressLine4,
              partybranchaddress.ADDRESSLINE5 AS PartyBranchAddressLine5,
              partybranchaddress.AddressNature AS PartyBranchAddressAddressNature,
              partybranchaddress.AddressType AS PartyBranchAddressAddressType,
              partybranchaddress.ExciseCircle as PartyBranchAddressExciseCircle,
              partybranchaddress.ExciseCodeNumber as PartyBranchAddressExciseCodeNumber,
              partybranchaddress.ExciseCollectrate as PartyBranchAddressExciseCollectrate,
              partybranchaddress.ExciseDivision as PartyBranchAddressExciseDivision,
              partybranchaddress.ExciseNotification as PartyBranchAddressExciseNotification,
              partybranchaddress.ExciseRange as PartyBranchAddressExciseRange,
              partybranchaddress.ExciseRegisterNumber as PartyBranchAddressExciseRegisterNumber,
              partybranchaddress.Fax AS PartyBranchAddressFax,
              partybranchaddress.GeoCode as PartyBranchAddressGeoCode,
              partybranchaddress.Mail as PartyBranchAddressMail,
              partybranchaddress.Mobile as PartyBranchAddressMobile,
              partybranchaddress.ObjectId as PartyBranchAddressObjectId,
              partybranchaddress.ObjectTypeId as PartyBranchAddressObjectTypeId,
              partybranchaddress.PAN as PartyBranchAddressPAN,
              partybranchaddress.Phone as PartyBranchAddressPhone,
              partybranchaddress.ServiceTaxNumber as PartyBranchAddressServiceTaxNumber,
              partybranchaddress.TAN as PartyBranchAddressTAN,
              partybranchaddress.VATCSTNumber as PartyBranchAddressVATCSTNumber,
              partybranchaddress.VATTINNumber as PartyBranchAddressVATTINNumber,
              partybranchaddress.Web as PartyBranchAddressWeb,
              partybranchaddress.OBJECTID AS PartyBranchAddressObjectId,
              partybranchaddress.ZIPCODE AS PartyBranchAddressZipCode,
              partybranchaddresscity.CITYNAME AS PartyBranchAddressCityName,
              partybranchaddresscity.CITYID	as PartyBranchAddressCityId,
              partybranchaddresscity.CITYCODE as PartyBranchAddressCityCode,
              partybranchaddresscountry.COUNTRYNAME AS PartyBranchAddressCountryName,
              partybranchaddresscountry.COUNTRYCODE AS PartyBranchAddressCountryCode,
              partybranchaddresscountry.COUNTRYID as PartyBranchAddressCountryId,
              partybranchaddress.STANDARDREGIONID AS PartyBranchAddressStandardRegionId,
              partybranchaddressregion.REGIONNAME AS PartyBranchAddressStandardRegionName,
              partybranchaddressregion.REGIONCODE AS PartyBranchAddressStandardRegionCode,
              partybranchaddress.GSTIN as PartyBranchAddressGSTIN,
              partybranchaddress.StateId AS PartyBranchAddressStateId,
              partybranchaddressstate.STATECODE as PartyBranchAddressStateCode,
              partybranchaddressstate.STATENAME as PartyBranchAddressStateName,
              partybranchaddressstate.GSTStateCode as PartyBranchAddressStateGSTStateCode,
              partybranchaddressstate.TINStart as PartyBranchAddressStateTINStart,
              partybranchaddressstate.CountryId as PartyBranchAddressStateCountryId,
              partybranchaddressstatecountry.CountryCode as PartyBranchAddressStateCountryCode,
              partybranchaddressstatecountry.CountryName as PartyBranchAddressStateCountryName,
              ouaddress.AddressId as OUAddressId,
              ouaddress.ADDRESSLINE1 AS OUAddressLine1,
              ouaddress.ADDRESSLINE2 AS OUAddressLine2,
              ouaddress.ADDRESSLINE3 AS OUAddressLine3,
              ouaddress.ADDRESSLINE4 AS OUAddressLine4,
              ouaddress.ADDRESSLINE5 AS OUAddressLine5,
              ouaddress.AddressNature AS OUAddressAddressNature,
              ouaddress.AddressType AS OUAddressAddressType,
              ouaddress.ExciseCircle as OUAddressExciseCircle,
              ouaddress.ExciseCodeNumber as OUAddressExciseCodeNumber,
              ouaddress.ExciseCollectrate as OUAddressExciseCollectrate,
              ouaddress.ExciseDivision as OUAddressExciseDivision,
              ouaddress.ExciseNotification as OUAddressExciseNotification,
              ouaddress.ExciseRange as OUAddressExciseRange,
              ouaddress.ExciseRegisterNumber as OUAddressExciseRegisterNumber,
              ouaddress.Fax AS OUAddressFax,
              ouaddress.GeoCode as OUAddressGeoCode,
              ouaddress.Mail as OUAddressMail,
              ouaddress.Mobile as OUAddressMobile,
              ouaddress.ObjectId as OUAddressObjectId,
              ouaddress.ObjectTypeId as OUAddressObjectTypeId,
              ouaddress.PAN as OUAddressPAN,
              ouaddress.Phone as OUAddressPhone,
              ouaddress.ServiceTaxNumber as OUAddressServiceTaxNumber,
              ouaddress.TAN as OUAddressTAN,
              ouaddress.VATCSTNumber as OUAddressVATCSTNumber,
              ouaddress.VATTINNumber as OUAddressVATTINNumber,
              ouaddress.Web as OUAddressWeb,
              ouaddress.OBJECTID AS OUAddressObjectId,
              ouaddress.ZIPCODE AS OUAddressZipCode,
              ouaddresscity.CITYNAME AS OUAddressCityName,
              ouaddresscity.CITYID	as OUAddressCityId,
              ouaddresscity.CITYCODE as OUAddressCityCode,
              ouaddresscountry.COUNTRYNAME AS OUAddressCountryName,
              ouaddresscountry.COUNTRYCODE AS OUAddressCountryCode,
              ouaddresscountry.COUNTRYID as OUAddressCountryId,
              ouaddress.STANDARDREGIONID AS OUAddressStandardRegionId,
              ouaddressregion.REGIONNAME AS OUAddressStandardRegionName,
              ouaddressregion.REGIONCODE AS OUAddressStandardRegionCode,
              ouaddress.GSTIN as OUAddressGSTIN,
              ouaddress.StateId AS OUAddressStateId,
              ouaddressstate.STATECODE as OUAddressStateCode,
              ouaddressstate.STATENAME as OUAddressStateName,
              ouaddressstate.GSTStateCode as OUAddressStateGSTStateCode,
              ouaddressstate.TINStart as OUAddressStateTINStart,
              ouaddressstate.CountryId as OUAddressStateCountryId,
              ouaddressstatecountry.CountryCode as OUAddressStateCountryCode,
              ouaddressstatecountry.CountryName as OUAddressStateCountryName, +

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

               mmhead.formsissuedtype as MMHeadFormsIssuedType,

              mmhead.FORMSISSUEDSTATUS AS MMHeadFormsIssuedStatus,
              mmhead.FORMSISSUEDNUMBER AS MMHeadFormsIssuedNumber,
              mmhead.FORMSISSUEDDATE AS MMHeadFormsIssuedDate,
              CAST(mmhead.FORMSISSUEDVALUE AS DOUBLE PRECISION) as MMHeadFormsIssuedValue,
              mmhead.CREATEDBYID as MMHeadCreatedById,
              CreatedByUser.UserCode as  MMHeadCreatedByCode,
              CreatedByUser.UserName as  MMHeadCreatedByName, 

              CreatedByUser.PRIMARYMAIL as  MMHeadCreatedByPrimaryMail,
              CreatedByUser.PRIMARYMOBILE as  MMHeadCreatedByPrimaryMobile,
              CreatedByUser.PrimaryPhone as  MMHeadCreatedByPrimaryPhone,
              mmhead.CREATEDON AS MMHeadCreatedOn,
              CreatedByUser.OutOfOfficeRemarks as MMHeadCreatedByRemarks,
              mmhead.MODIFIEDBYID as MMHeadModifiedById,
              ModifiedByUser.UserCode as  MMHeadModifiedByCode,
              ModifiedByUser.UserName as  MMHeadModifiedByName,

              ModifiedByUser.PRIMARYMAIL as  MMHeadModifiedByPrimaryMail,
              ModifiedByUser.PRIMARYMOBILE as  MMHeadModifiedByPrimaryMobile,
              ModifiedByUser.PrimaryPhone as  MMHeadModifiedByPrimaryPhone,
              modifieddesignation.GCMCode as MMHeadModifiedByDesignationCode,
              modifieddesignation.GCMName as MMHeadModifiedByDesignationName,
              

              mmhead.MODIFIEDON as MMHeadModifiedOn,
              ModifiedByUser.OutOfOfficeRemarks as MMHeadModifiedByRemarks,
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
              termsset.TERMSSETTYPE as TermsSetType,
              termsset.ISSALESAPPLICABLE as TermsSetIsSalesApplicable,
              termsset.ISPURCHASEAPPLICABLE as TermsSetIsPurchaseApplicable,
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


              party4.PARTYSHORTNAME as ShipToPartyShortName,


              mmhead.SHIPTOPARTYBRANCHID AS ShipToPartyBranchId,
              partybranch2.PARTYBRANCHCODE as ShipToPartyBranchCode,
              partybranch2.PARTYBRANCHNAME as ShipToPartyBranchName,

              party5.PARTYID as ShipToPartyBranchPartyId,
              party5.PARTYCODE as ShipToPartyBranchPartyCode,
              party5.PARTYNAME as ShipToPartyBranchPartyName,
              party5.PARTYSHORTNAME as ShipToPartyBranchPartyShortName,


              mmhead.ContractTypeId AS ContractTypeId,

              mgcm.GCMCODE as ContractTypeCode,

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
                ourbank.remarks as OurBankRemarks,
              mmhead.PartyBankId as PartyBankId,
              partybank.GCMCODE as PartyBankCode,
              partybank.GCMNAME as PartyBankName,
              mmhead.LCID as LCId,

              lc.LCENTRYNUMBER as LCEntryNumber,
              lc.LCENTRYDATE as LCEntryDate,
              lc.REFERENCENUMBER as LCReferenceNumber,
              lc.REFERENCEDATE as LCReferenceDate,
              lc.PARTYID as LCPartyId,
              lcparty.PARTYCODE as LCPartyCode,
              lcparty.PARTYNAME as LCPartyName,
              lcparty.PARTYSHORTNAME as LCPartyShortName,
              lc.PARTYBRANCHID as LCPartyBranchId,
              lcpartybranch.PartyBranchCode as LCPartyBranchCode,
              lcpartybranch.PartyBranchName as LCPartyBranchName,
              lcpartybranchaddress.AddressId as LCPartyBranchAddressId,
              lcpartybranchaddress.ADDRESSLINE1 AS LCPartyBranchAddressLine1,
              lcpartybranchaddress.ADDRESSLINE2 AS LCPartyBranchAddressLine2,
              lcpartybranchaddress.ADDRESSLINE3 AS LCPartyBranchAddressLine3,
              lcpartybranchaddress.ADDRESSLINE4 AS LCPartyBranchAddressLine4,
              lcpartybranchaddress.ADDRESSLINE5 AS LCPartyBranchAddressLine5,
              lcpartybranchaddress.AddressNature AS LCPartyBranchAddressAddressNature,
              lcpartybranchaddress.AddressType AS LCPartyBranchAddressAddressType,
              lcpartybranchaddress.ExciseCircle as LCPartyBranchAddressExciseCircle,
              lcpartybranchaddress.ExciseCodeNumber as LCPartyBranchAddressExciseCodeNumber,
              lcpartybranchaddress.ExciseCollectrate as LCPartyBranchAddressExciseCollectrate,
              lcpartybranchaddress.ExciseDivision as LCPartyBranchAddressExciseDivision,
              lcpartybranchaddress.ExciseNotification as LCPartyBranchAddressExciseNotification,
              lcpartybranchaddress.ExciseRange as LCPartyBranchAddressExciseRange,
              lcpartybranchaddress.ExciseRegisterNumber as LCPartyBranchAddressExciseRegisterNumber,
              lcpartybranchaddress.Fax AS LCPartyBranchAddressFax,
              lcpartybranchaddress.GeoCode as LCPartyBranchAddressGeoCode,
              lcpartybranchaddress.Mail as LCPartyBranchAddressMail,
              lcpartybranchaddress.Mobile as LCPartyBranchAddressMobile,
              lcpartybranchaddress.ObjectId as LCPartyBranchAddressObjectId,
              lcpartybranchaddress.ObjectTypeId as LCPartyBranchAddressObjectTypeId,
              lcpartybranchaddress.PAN as LCPartyBranchAddressPAN,
              lcpartybranchaddress.Phone as LCPartyBranchAddressPhone,
              lcpartybranchaddress.ServiceTaxNumber as LCPartyBranchAddressServiceTaxNumber,
              lcpartybranchaddress.TAN as LCPartyBranchAddressTAN,
              lcpartybranchaddress.VATCSTNumber as LCPartyBranchAddressVATCSTNumber,
              lcpartybranchaddress.VATTINNumber as LCPartyBranchAddressVATTINNumber,
              lcpartybranchaddress.Web as LCPartyBranchAddressWeb,
              lcpartybranchaddress.OBJECTID AS LCPartyBranchAddressObjectId,
              lcpartybranchaddress.ZIPCODE AS LCPartyBranchAddressZipCode,
              lcpartybranchaddresscity.CITYNAME AS LCPartyBranchAddressCityName,
              lcpartybranchaddresscity.CITYID	as LCPartyBranchAddressCityId,
              lcpartybranchaddresscity.CITYCODE as LCPartyBranchAddressCityCode,
              lcpartybranchaddresscountry.COUNTRYNAME AS LCPartyBranchAddressCountryName,
              lcpartybranchaddresscountry.COUNTRYCODE AS LCPartyBranchAddressCountryCode,
              lcpartybranchaddresscountry.COUNTRYID as LCPartyBranchAddressCountryId,
              lcpartybranchaddress.STANDARDREGIONID AS LCPartyBranchAddressStandardRegionId,
              lcpartybranchaddressregion.REGIONNAME AS LCPartyBranchAddressStandardRegionName,
              lcpartybranchaddressregion.REGIONCODE AS LCPartyBranchAddressStandardRegionCode,
              lcpartybranchaddress.GSTIN as LCPartyBranchAddressGSTIN,
              lcpartybranchaddress.StateId AS LCPartyBranchAddressStateId,
              lcpartybranchaddressstate.STATECODE as LCPartyBranchAddressStateCode,
              lcpartybranchaddressstate.STATENAME as LCPartyBranchAddressStateName,
              lcpartybranchaddressstate.GSTStateCode as LCPartyBranchAddressStateGSTStateCode,
              lcpartybranchaddressstate.TINStart as LCPartyBranchAddressStateTINStart,
              lcpartybranchaddressstate.CountryId as LCPartyBranchAddressStateCountryId,
              lcpartybranchaddressstatecountry.CountryCode as LCPartyBranchAddressStateCountryCode,
              lcpartybranchaddressstatecountry.CountryName as LCPartyBranchAddressStateCountryName,
              lc.LCNO as LCNo,
              lc.LCDATE as  LCDate,
              lc.LCDESCRIPTION as LCDescription,
              lc.CURRENCYID as LCCurrencyId,
              lccurrency.CURRENCYCODE as LCCurrencyCode,
              lccurrency.CURRENCYSYMBOL as LCCurrencySymbol,
              lccurrency.CURRENCYNAME as LCCurrencyName,
              lc.LCAMOUNT as LCAmount,
              lc.LCTYPE as LCType,
              lc.LCEXPIRYDATE as LCExpiryDate,
              lc.ISPARTIALSHIPMENT as LCIsPartialShipment,
              lc.MARKANDNOS as LCMarkAndNos,
              lc.FRIEGHT as LCFright,
              lc.FRIEGHTTERMS as LCFrieghtTerms,
              lc.OURBANKACCOUNTID as LCOurBankAccountId,
              lcourbankaccount.ACCOUNTCODE AS LCOurBankAccountCode,
              lcourbankaccount.ACCOUNTNAME AS LCOurBankAccountName,
              lc.PARTYBANKID as LCPartyBankId,
              lcpartybank.GCMCODE AS LCPartyBankCode,
              lcpartybank.GCMNAME AS LCPartyBankName,
              lc.LCPAYTYPE as LCPayType,
              lc.NOOFDAYS as LCNoOfDays,
              lc.ORIGIN as LCOrigin,
              lc.DESTINATION as LCDestination,
              lc.PRECARRIAGE as LCPrecarriage,
              lc.RECEIPTPLACE as LCReceiptPlace,
              lc.VESSELNO as LCVesselNo,
              lc.LOADPORT as LCLoadPort,
              lc.DISCHARGEPORT as LCDischargePort,
              lc.FINALDESTINATION as LCFinalDestination,
              lc.PAYMENTREMARKS as LCPaymentRemarks,
              lc.DELIVERYREMARKS as LCDeliveryRemarks,
              lc.CONVERSIONRATE as LCConVersionRate,
              lc.ENTEREDCONVERSIONRATE as LCEnteredConversionRate,
              lc.LCOPENUTILISED	 as LCOpenUtilised,
              lc.LCUTILISED as LCUtilised,
              lc.FLUCTUATION as LCFluctuation,
              lc.LCNATURE as LCNature,
              lc.TRANSHIPMENT  as LCTranshipment,
              lc.TRANSACTIONLCTYPE as LCTransActionLCType,



              mmhead.LICENSEID as LicenseId,
              mmhead.DELIVERYTERMTYPE as DeliveryTermType,

               billparty.partyname as BillToPartyName,
               billparty.partycode as BillToPartyCode,


              CASE WHEN address.ObjectId = -1899999977 Then ou.ORGANIZATIONUNITNAME else billpb.PARTYBRANCHNAME end as BillToAddressName,
              CASE WHEN address1.ObjectId = -1899999977 then ou.ORGANIZATIONUNITNAME else partybranch2.PARTYBRANCHNAME end as ShipToAddressName, 
              CASE WHEN address.ObjectId = -1899999977 Then ou.ORGANIZATIONUNITCODE else billpb.PARTYBRANCHCODE end as BillToAddressCode,
              CASE WHEN address1.ObjectId = -1899999977 then ou.ORGANIZATIONUNITCODE else partybranch2.PARTYBRANCHCODE end as ShipToAddressCode,

              mmhead.EBNumber as EBNumber,
              CAST(mmhead.BillValue AS DOUBLE PRECISION) AS BillValue,

              CONVERT(VARCHAR(10), mmhead.DocumentDate , 105 ) as DocDate,
              CONVERT(VARCHAR(10), mmhead.ReferenceDate , 105 ) as RefDate,
              CONVERT(VARCHAR(10), mmhead.PartyReferenceDate , 105 ) as PtRefDate,
              CONVERT(VARCHAR(10), mmhead.Createdon , 105 ) as CreateOn,
              CONVERT(VARCHAR(10), mmhead.Modifiedon , 105 ) as ModiOn,
              CONVERT(VARCHAR(10), mmhead.Despatchedon , 105 ) as DespatchOn,
              CAST(acpost.DEBIT AS DOUBLE PRECISION) as AcPostDebit,
              CAST(acpost.CREDIT AS DOUBLE PRECISION) as AcPostCredit,
              CAST(acpost.OPENING AS DOUBLE PRECISION) as AcPostOpening,
              CAST(acpost.CLOSING AS DOUBLE PRECISION) as AcPostClosing,

              oulevelac.BANKACCOUNTNUMBER as OULevelDefaultBankAccountNumber,
              oulevelac.BANKACCOUNTTYPE as OULevelDefaultBankAccountType,
              oulevelac.IFSCCODE as OULevelDefaultBankAccountIFSCCode,
              oulevelac.BANKTYPE as OULevelDefaultBankAccountBankType,
              oulevelac.BANK as OULevelDefaultBank,
              isnull(bankbranch.BankName,   oulevelac.BANKBRANCHNAME) as OULevelDefaultBankName,
              oulevelac.BANKBRANCHNAME as OULevelDefaultBankBranch,
              isnull(bankbranch.BANKBRANCHNAME, oulevelac.BANKBRANCHNAME) as OULevelDefaultBankBranchName,
              oulevelac.Swift as OULevelDefaultBankSwiftCode,

              insure.INSURANCETYPE as InsuranceInsuranceType,
              insure.POLICYNUMBER as InsurancePolicyNumber,
              insure.VEHICLEID as InsuranceVehicleId,
              insveh.VEHICLENUMBER as InsuranceVehicleNumber,
              insure.PARTYID as InsurancePartyId,
              insvehparty.PARTYCODE as InsurancePartyCode,
              insvehparty.PARTYNAME as InsurancePartyName,
              insure.STARTDATE as InsuranceStartDate,
              insure.ENDDATE as InsuranceEndDate,
              insure.COVERAGEAMOUNT as InsuranceCoverageAmount,
              insure.PREMIUMAMOUNT as InsurancePremiumAmount,
              insure.PERIODTYPE as InsurancePeriodType,
              insure.LASTPAIDON as InsuranceLastPaidOn,
              insure.LASTPAIDTILL as InsuranceLastPaidTill,
              insure.PREMIUMDUEON as InsurancePremiumDueOn,
              insure.INSURANCESTATUS as InsuranceStatus,
              insure.REMARKS as InsuranceRemarks,

              mmhead.exemptionid as ExemptionId,
              exempt.EXEMPTIONNUMBER as ExemptionNumber,
              exempt.EXEMPTIONDATE as ExemptionDate,
              exempt.REFERENCENUMBER as ExemptionReferenceNumber,
              exempt.REFERENCEDATE as ExemptionReferenceDate,
              exempt.PARTYREFERENCENUMBER as ExemptionPartyReferenceNumber,
              exempt.PARTYREFERENCEDATE as ExemptionPartyRefernceDate,
              exempt.PARTYID as ExemptionPartyId,
              exemptpt.PARTYCODE as ExemptionPartyCode,
              exemptpt.PARTYNAME as ExemptionPartyName,
              exempt.PARTYBRANCHID as ExemptionPartyBranchId,
              exemptptbr.PARTYBRANCHCODE as ExemptionPartyBranchCode,
              exemptptbr.PARTYBRANCHNAME as ExemptionPartyBranchName,
              exempt.EXEMPTIONTYPEID as ExemptionTypeId,
              exempttype.GCMCODE as ExemptionTypeCode,
              exempttype.GCMNAME as ExemptionTypeName,
              exempt.VALIDFROM as ExemptionValidFrom,
              exempt.VALIDTO as ExemptionValidTo,
              exempt.EXEMPTIONAMOUNT as ExemptionAmount,
              exempt.OPENINGAVAILED as ExemptionOpeningValue,
              exempt.OPENINGBALANCE as ExemptionOpeningBalance,
              exempt.AVAILED as ExemptionAvailed,
              exempt.BALANCE as ExemptionBalance,
              exempt.REMARKS as ExemptionRemarks,

              mmhead.IRN as IRN,
              mmhead.SignedQRCode as SignedQRCode,

              mmhead.ACKNOWLEDGEMENTNUMBER as AckKnowledgementNumber,
              mmhead.ACKNOWLEDGEMENTDATE as AckKnowledgementDate,


              mmhead.CONTACTID as ContactId,
              directcontact.NAME as ContactName,
              directcontact.MAILID as ContactMailId,
              directcontact.CONTACTNATURE as ContactNature,
              directcontact.DOB as ContactDOB,
              directcontact.FIRSTNAME as ContactFirstName,
              directcontact.LASTNAME as ContactLastName,
              directcontact.MIDDLENAME as ContactMiddleName,
              directcontact.ObjectId as ContactObjectId,
              directcontact.OBJECTTYPEID as ContactObjectTypeId,
              directcontact.SALUTATION as ContactSalution,
              directcontact.Sex as ContactSex,
              directcontact.Designation as  ContactDesignation,
              directcontact.MobileNo as  ContactMobileNo,
              directcontact.PhoneNo as  ContactPhoneNo,

             -- directaddress.AddressId as ContactAddressId,
             -- directaddress.ADDRESSLINE1 AS ContactAddressLine1,
             -- directaddress.ADDRESSLINE2 AS ContactAddressLine2,
             -- directaddress.ADDRESSLINE3 AS ContactAddressLine3,
             -- directaddress.ADDRESSLINE4 AS ContactAddressLine4,
             -- directaddress.ADDRESSLINE5 AS ContactAddressLine5,
             -- directaddress.AddressZIPCode AS ContactAddressZIPCode,
             -- directaddress.AddressNature AS ContactAddressNature,
             -- directaddress.AddressType AS ContactAddressType,
             -- directaddress.CityId AS ContactAddressCityId,
             -- directaddress.CityName AS ContactAddressCityName,
             -- directaddress.Countryd AS ContactAddressCountryId,
             -- directaddress.CountryName AS ContactAddressCountryName,
             -- directaddress.RegionId AS ContactAddressRegionId,
             -- directaddress.RegionName AS ContactAddressRegionName,
             -- directaddress.AddressPhone AS ContactAddressPhone,
             -- directaddress.AddressMobile AS ContactAddressMobile,
             -- directaddress.AddressFax AS ContactAddressFax,
             -- directaddress.AddressMail AS ContactAddressMail,
             -- directaddress.AddressWed AS ContactAddressWeb,
             -- directaddress.AddressVatNumber AS ContactAddressVatNumber,
             -- directaddress.AddressVatCstNumber AS ContactAddressVatCstNumber,
             -- directaddress.AddressPAN AS ContactAddressPAN,
             -- directaddress.AddressTAN AS ContactAddressTAN,
             -- directaddress.AddressExciseDivision AS ContactAddressExciseDivision,
             -- directaddress.AddressExciseRange AS ContactAddressExciseRange,
             -- directaddress.AddressExciseCodeNumber as ContactAddressExciseCodeNumber,
             -- directaddress.AddressExciseCircle as ContactAddressExciseCircle,
             -- directaddress.AddressExciseCollectRate as ContactAddressExciseCollectrate,
             -- directaddress.AddressExciseRegisterNumber as ContactAddressExciseRegisterNumber,
             -- directaddress.AddressExciseNotification as ContactAddressExciseNotification,
             -- directaddress.AddressGSTIN AS ContactAddressGSTIN,
             -- directaddress.AddressStateId AS ContactAddressStateId,
             -- directaddress.AddressStateCode AS  ContactAddressStateCode,
             -- directaddress.AddressStateName AS  ContactAddressStateName,
             -- directaddress.AddressGSTStateCode AS  ContactAddressGSTStateCode,
             -- directaddress.TINStart AS ContactAddressTINStart,

            -- Commented and added by ravi K on 08May2024

              directaddress.AddressId as ContactAddressId,
              directaddress.ADDRESSLINE1 AS ContactAddressLine1,
              directaddress.ADDRESSLINE2 AS ContactAddressLine2,
              directaddress.ADDRESSLINE3 AS ContactAddressLine3,
              directaddress.ADDRESSLINE4 AS ContactAddressLine4,
              directaddress.ADDRESSLINE5 AS ContactAddressLine5,
              directaddress.ZIPCODE AS ContactAddressZIPCode,
              directaddress.AddressNature AS ContactAddressNature,
              directaddress.AddressType AS ContactAddressType,
              directaddress.CityId AS ContactAddressCityId,
              directaddresscity.CityName AS ContactAddressCityName,
              directaddress.CountryId AS ContactAddressCountryId,
              directaddresscountry.CountryName AS ContactAddressCountryName,
              directaddress.STANDARDREGIONID AS ContactAddressRegionId,
              directaddressregion.RegionName AS ContactAddressRegionName,
              directaddress.Phone AS ContactAddressPhone,
              directaddress.Mobile AS ContactAddressMobile,
              directaddress.Fax  AS ContactAddressFax,
              directaddress.Mail AS ContactAddressMail,
              directaddress.Web AS ContactAddressWeb,
              directaddress.VATTINNumber AS ContactAddressVatNumber,
              directaddress.VATCSTNumber AS ContactAddressVatCstNumber,
              directaddress.PAN AS ContactAddressPAN,
              directaddress.TAN AS ContactAddressTAN,
              directaddress.ExciseDivision AS ContactAddressExciseDivision,
              directaddress.ExciseRange AS ContactAddressExciseRange,
              directaddress.ExciseCodeNumber as ContactAddressExciseCodeNumber,
              directaddress.ExciseCircle as ContactAddressExciseCircle,
              directaddress.ExciseCollectrate as ContactAddressExciseCollectrate,
              directaddress.ExciseRegisterNumber as ContactAddressExciseRegisterNumber,
              directaddress.ExciseNotification as ContactAddressExciseNotification,
              directaddress.GSTIN AS ContactAddressGSTIN,
              directaddress.StateId AS ContactAddressStateId,
              directaddressstate.StateCode AS  ContactAddressStateCode,
              directaddressstate.StateName AS  ContactAddressStateName,
              directaddressstate.GSTStateCode AS  ContactAddressGSTStateCode,
              directaddressstate.TINStart AS ContactAddressTINStart,


              mmhead.OpenName as OpenName,
              mmhead.OpenPhone AS OpenPhone,
              mmhead.OpenMail AS OpenMail,

codedefine.codedefineid  as CodeDefineId,
codedefine.categorycode as CodeCategoryCode,
codedefine.categoryname as CodeCategoryName,
            
                CAST(mmhead.advanceamount AS DOUBLE PRECISION) as AdvanceAmount,

                mmhead.OPENGSTNO AS OpenGSTNo,
               isnull(refdoc.ItemCode ,'NONE') as RefDocItemCode,
               isnull(refdoc.ItemName ,'NONE') as RefDocItemName,
               isnull(refdoc.GoodQuantity ,0)  as RefDocGoodQuantity,
               cast(mmhead.DOCUMENTDATE as  Date) MMHeadDocumentDate,

              CAST(advancehead.advanceamount AS DOUBLE PRECISION)  as AdvanceHeadAmount,
              account.OurCodeWithParty as OurCodeWithParty
,mmhead.objecttypeid as ObjectTypeId,
mmhead.objectid as ObjectId,
 :lastvaliddatereplace
              :partyoufieldsreplace
             





            from 
              TMMHEAD mmhead 
              outer apply (:refdocumentquery) refdoc 
              outer apply (select :addresstopreplace * from MADDRESS where OBJECTID=mmhead.PARTYBRANCHID  and OBJECTTYPEID=case when mmhead.PARTYBRANCHID <>-1 then -1899999839  else -1 end :addressbottomreplace)partybranchaddress  
		   
              cross apply(select *from  TLC where LCID=mmhead.lcid) lc
              outer apply (select :addresstopreplace * from MADDRESS where OBJECTID = lc.PARTYBRANCHID and OBJECTTYPEID = case when  lc.PARTYBRANCHID <>-1 then -1899999839  else -1 end :addressbottomreplace)lcpartybranchaddress

               LEFT OUTER JOIN TACCOUNTPOST acpost ON ( acpost.SUBACCOUNTID =-1 and acpost.ACCOUNTID = (select ACCOUNTLINKID from MPARTY where PARTYID = mmhead.PARTYID) 
                   and acpost.OUID = mmhead.OUID and acpost.PERIODID = mmhead.PERIODID)

            
               LEFT OUTER JOIN(   select a.*
                               from 
                                   MADDRESS  a,
                                   (select  OBJECTID,MAX(ADDRESSID)ADDRESSID  from maddress where OBJECTTYPEID = -1899999977  group by objectid) b
                                       where a.ADDRESSID=b.ADDRESSID   
                                       ) ouaddress on(ouaddress.objectid=mmhead.ouid)

             --LEFT OUTER JOIN VIEWADDRESSDETAIL StoreAddress ON ( StoreAddress.AddressObjectTypeId  = -1899997963 and  StoreAddress.AddressObjectId      = mmhead.STOREID)
             --Commented and added by ravi K on 08May2024
            --  LEFT OUTER JOIN MADDRESS StoreAddress ON ( storeaddress.ObjectTypeId  = -1899997963 and  StoreAddress.ObjectId      = mmhead.STOREID)
:storeaddressreplace
LEFT OUTER JOIN MCITY storeaddresscity on ( storeaddress.CITYID=storeaddresscity.CITYID )
              LEFT OUTER JOIN MCOUNTRY storeaddresscountry on (storeaddress.COUNTRYID = storeaddresscountry.COUNTRYID  )
              LEFT OUTER JOIN MREGION storeaddressregion on ( storeaddress.STANDARDREGIONID = storeaddressregion.REGIONID )
              LEFT OUTER JOIN MSTATE storeaddressstate on ( storeaddress.STATEID = storeaddressstate.STATEID)
              LEFT OUTER JOIN MCOUNTRY storeaddressstatecountry on ( storeaddressstate.CountryId = storeaddressstatecountry.CountryId)

           :partyoureplace
              MBIZTRANSACTIONTYPE biztransactiontype,


              MPERIOD period, 
              MBIZTRANSACTIONCLASS biztransactionclass, 
              MBIZTRANSACTIONSUBCLASS biztransactionsubclass, 
              MBIZTRANSACTION biztransaction, 
              MMODULE module, 
              MDEPARTMENT empdepartment, 
              MGCM empdesignation, 


              MPARTYBRANCH partybranch,
              MORGANIZATIONUNIT ou,
              MPARTY party,
              MACCOUNT account,
              MPARTYBRANCH partybranch1,


              MPARTY partybranch1party,
              MCOMPANY oucompany,
              MBRANCH oubranch,
              MDIVISION oudivision,
              MCURRENCY oucurrency,
            
              MCITY partybranchaddresscity,
              MCOUNTRY partybranchaddresscountry,
              MREGION partybranchaddressregion,
              MSTATE partybranchaddressstate,
              MCOUNTRY partybranchaddressstatecountry,
            
              MCITY ouaddresscity,
              MCOUNTRY ouaddresscountry,
              MREGION ouaddressregion,
              MSTATE ouaddressstate,
              MCOUNTRY ouaddressstatecountry,

              MCONTACT contact,
              MADDRESS address
           left outer join mpartybranch billpb on (billpb.partybranchid=address.objectid and address.objecttypeid=-1899999839)
   left outer join mparty billparty on (billpb.partyid=billparty.partyid),
              MCITY city,
              MCOUNTRY country,MCOUNTRY countryoffinal,MGCM ourbank,MGCM partybank,
              MREGION region,
              MSTATE state,
              MCOUNTRY statecountry,
              MADDRESS address1,
              MCITY city1,
              MCOUNTRY country1,
              MREGION region1,
              MSTATE state1,
              MCOUNTRY state1country1,
              MINSURANCE insurance,
              MSTORE store,
              MSTORE store1,
              MSTORE store2,
              MDEPARTMENT department,
              MALLOCATION allocation,
              memployee allincharge,

              MALLOCATIONTYPE allocationtype,

              MPARTY allocationparty,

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
              MPARTY party4,
              MPARTYBRANCH partybranch2,


              MPARTY party5, 
              MUSER CreatedByUser,
              MUSER ModifiedByUser
              left outer join memployee modifiedemployee on(ModifiedByUser.userid= modifiedemployee.employeeid)
              left outer join mgcm modifieddesignation on(modifiedemployee.designationid= modifieddesignation.gcmid AND modifieddesignation.GCMTYPEID= -1399999992),
              MOULEVELSETTING oulevel,(select cc.GCMCODE BANK,bb.IFSC IFSCCODE,aa.BANKACCOUNTNUMBER,aa.ACCOUNTID,AA.BANKACCOUNTTYPE,0 BANKTYPE,BB.BANKBRANCHNAME,bb.Swift  from  MACCOUNT aa, MBANKBRANCH bb, MGCM CC where aa.ACCOUNTBANKBRANCHID=bb.BANKBRANCHID and bb.BANKID=CC.GCMID) oulevelac 


              outer apply (select :addresstopreplace branch.*,branchCC.GCMNAME BANKNAME from Mbankbranch branch,MGCM branchCC  where branch.IFSC=oulevelac.IFSCCODE  and branch.BANKID=branchCC.GCMID :addressbottomreplace)bankbranch ,
              MINSURANCE insure, MVEHICLE insveh,MPARTY insvehparty,


              MParty lcparty,
              MPartyBranch lcpartybranch,

              MCITY lcpartybranchaddresscity,
              MCOUNTRY lcpartybranchaddresscountry,
              MREGION lcpartybranchaddressregion,
              MSTATE lcpartybranchaddressstate,
              MCOUNTRY lcpartybranchaddressstatecountry,
              MCURRENCY lccurrency,
              MACCOUNT lcourbankaccount,
              MGCM lcpartybank,

              TEXEMPTION exempt,
              MPARTY exemptpt,
              MPARTYBRANCH exemptptbr,
              MGCM exempttype,
             tmmhead advancehead,
            mcodedefine codedefine,MADDRESS transaddr,

              MCONTACT directcontact 
             --  LEFT OUTER JOIN VIEWADDRESSDETAIL directaddress ON ( directaddress.AddressObjectTypeId  = -2147481759 and  directaddress.AddressObjectId      = directcontact.CONTACTID) 
             -- Commented and added by ravi K on 08May2024
              left outer join MADDRESS directaddress on (directaddress.ObjectTypeId  = -2147481759 and  directaddress.ObjectId      = directcontact.CONTACTID)
              left outer join MCITY directaddresscity on (directaddress.CITYID=directaddresscity.CITYID )
              left outer join MCOUNTRY directaddresscountry on ( directaddress.COUNTRYID = directaddresscountry.COUNTRYID )
              left outer join MREGION directaddressregion on ( directaddress.STANDARDREGIONID = directaddressregion.REGIONID )
              left outer join MSTATE directaddressstate on ( directaddress.STATEID = directaddressstate.STATEID)
              left outer join MCOUNTRY directaddressstatecountry on ( directaddressstate.CountryId = directaddressstatecountry.CountryId),
              Maddress partyagentaddress
             



            where 1=1 
              and mmhead.BizTransactionTypeId=biztransactiontype.BizTransactionTypeId 



              and mmhead.PeriodId = period.PeriodId 
              and biztransactiontype.BIZTRANSACTIONCLASSID = biztransactionclass.BIZTRANSACTIONCLASSID 
              and biztransactiontype.BIZTRANSACTIONSUBCLASSID = biztransactionsubclass.BIZTRANSACTIONSUBCLASSID 
              and biztransactiontype.BIZTRANSACTIONID = biztransaction.BIZTRANSACTIONID 
              and biztransactionclass.MODULEID = module.MODULEID 
              and partybranch1.PARTYID = partybranch1party.PARTYID 
              and allocation.ALLOCATIONTYPEID = allocationtype.ALLOCATIONTYPEID 
              and employee.DEPARTMENTID = empdepartment.DEPARTMENTID 
              and employee.DESIGNATIONID = empdesignation.GCMID 
              and ou.COMPANYID = oucompany.COMPANYID 
              and ou.BRANCHID = oubranch.BRANCHID 
              and ou.DIVISIONID = oudivision.DIVISIONID 
              and ou.CURRENCYID = oucurrency.CURRENCYID 
           

            
              and isnull(partybranchaddress.CITYID,-1)=partybranchaddresscity.CITYID 
              and isnull(partybranchaddress.COUNTRYID,-1) = partybranchaddresscountry.COUNTRYID 
              and isnull(partybranchaddress.STANDARDREGIONID,-1) = partybranchaddressregion.REGIONID 
              and isnull(partybranchaddress.STATEID ,-1)= partybranchaddressstate.STATEID
              and isnull(partybranchaddressstate.CountryId ,-1)= partybranchaddressstatecountry.CountryId
           
              and ouaddress.CITYID=ouaddresscity.CITYID 
              and ouaddress.COUNTRYID = ouaddresscountry.COUNTRYID 
              and ouaddress.STANDARDREGIONID = ouaddressregion.REGIONID 
              and ouaddress.STATEID = ouaddressstate.STATEID
              and ouaddressstate.CountryId = ouaddressstatecountry.CountryId
              and partybranch2.PARTYID = party5.PARTYID 


              and mmhead.DutyPaidPartyBranchId = partybranch.PartyBranchId 
              and mmhead.InsuranceId = insurance.InsuranceId 
              and mmhead.OUID = ou.OUID 
              and mmhead.PARTYID = party.PARTYID 
              and party.ACCOUNTLINKID = account.ACCOUNTID 
              and mmhead.PartyBranchId = partybranch1.PartyBranchId 
              and mmhead.PARTYCONTACTPERSONID = contact.CONTACTID 
              and mmhead.BillToAddressId = address.ADDRESSID 

              and mmhead.COUNTRYOFFINALID = countryoffinal.COUNTRYID 
              and mmhead.OURBANKID = ourbank.GCMID 
              and mmhead.PARTYBANKID = partybank.GCMID 

              and address.CITYID = city.CITYID 
              and address.COUNTRYID = country.COUNTRYID 
              and address.STANDARDREGIONID = region.REGIONID 
              and address.STATEID = state.STATEID
              and state.CountryId = statecountry.CountryId
              and mmhead.SHIPTOADDRESSID = address1.ADDRESSID 
              and address1.CITYID = city1.CITYID 
              and address1.COUNTRYID = country1.COUNTRYID 
              and address1.STANDARDREGIONID = region1.REGIONID 
              and address1.STATEID = state1.STATEID
              and state1.CountryId = state1country1.CountryId
              and mmhead.STOREID = store.STOREID 
              and mmhead.FROMSTOREID = store1.STOREID 
              and mmhead.TOSTOREID = store2.STOREID 
              and mmhead.DEPARTMENTID = department.DEPARTMENTID 
              and mmhead.ALLOCATIONID = allocation.ALLOCATIONID 
              and mmhead.INCHARGEID = allincharge.EMPLOYEEID
              and allocation.PartyId = allocationparty.PartyId 
              and mmhead.CURRENCYID = currency.CurrencyId 
              and mmhead.PAYMENTTERMSID = paymentterm.PAYMENTTERMID 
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
              and party2.DEFAULTADDRESSID= partyagentaddress.AddressId
              and mmhead.SUBLEDGERLINKID = party3.PARTYID 
              and mmhead.VOUCHERID = voucher.VOUCHERID 
              and mmhead.GATEENTRYID = gateentry.GATEENTRYID 
              and mmhead.REASONID = reason.REASONID 
              and mmhead.DOCUMENTTERMSETID = termsset1.TERMSSETID 
              and mmhead.SHIPTOPARTYID = party4.PARTYID 
              and mmhead.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID 
              and mmhead.CREATEDBYID = CreatedByUser.USERID
              and mmhead.MODIFIEDBYID = ModifiedByUser.USERID
              and ou.OUID  = oulevel.OUID
              and oulevel.DEFAULTBANKACCOUNTID = oulevelac.ACCOUNTID
              and mmhead.INSURANCEID = insure.INSURANCEID
              and insure.VEHICLEID = insveh.VEHICLEID
              and insure.PARTYID = insvehparty.PARTYID
              and lc.LCID = mmhead.LCID
              and lc.PARTYID = lcparty.PARTYID
              and lc.CURRENCYID = lccurrency.CURRENCYID
              and lc.PARTYBRANCHID = lcPartybranch.PARTYBRANCHID
              and isnull(lcpartybranchaddress.OBJECTTYPEID,-1) = case when  lc.PARTYBRANCHID <>-1 then -1899999839  else -1 end
              and isnull( lcpartybranchaddress.OBJECTID,-1) = lc.PARTYBRANCHID
              and  isnull( lcpartybranchaddress.CITYID,-1)= lcpartybranchaddresscity.cityid
              and  isnull( lcpartybranchaddress.STANDARDREGIONID,-1)= lcpartybranchaddressregion.REGIONID
              and  isnull( lcpartybranchaddress.STATEID,-1)= lcpartybranchaddressstate.STATEID
              and  isnull( lcpartybranchaddress.CountryId,-1)= lcpartybranchaddresscountry.countryid
              and  isnull( lcpartybranchaddress.COUNTRYID,-1)= lcpartybranchaddressstatecountry.countryid

              and lc.OURBANKACCOUNTID = lcourbankaccount.ACCOUNTID
              and lc.PARTYBANKID = lcpartybank.GCMID
              and mmhead.exemptionid = exempt.exemptionid
              and exempt.PARTYID = exemptpt.PARTYID
              and exempt.PARTYBRANCHID = exemptptbr.PARTYBRANCHID
              and exempt.EXEMPTIONTYPEID  = exempttype.GCMID
              and mmhead.CONTACTID = directcontact.CONTACTID
              and mmhead.advancedocumentid=advancehead.documentid 
              and party.codedefineid=codedefine.codedefineid
              and transaddr.addressid=party1.defaultaddressid
              and mmhead.status in ( 0,1) 
";

                // Any DatabaseType other than ORACLE takes this branch. The store address is read
                // through an outer apply with top(1), so at most one MADDRESS row is used per
                // store.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    PackDetailRemarksQuery = "outer apply (select *from FNPACKDETAILREMARKS(packdetail.packdetailid) r where packdetail.packdetailid = r.packdetailid)r ,\r\n";
                    PackDetailRemarksField = "max(REPLACE(REPLACE(packdetail.REMARKS, ',', '    '), ',', '   ') )   as PackDetailRemarks,\r\n";
                    // Selects one MADDRESS row whose ObjectId is the head's STOREID under the
                    // object type the store address uses. When the store has no address, the apply
                    // yields nulls, the store address columns come back empty, and the head is
                    // still returned.
                    StoreAddressJoin = "outer apply(select  top(1) StoreAddress.* from MADDRESS StoreAddress\r\nwhere 1=1\r\nand storeaddress.ObjectTypeId = -1899997963\r\nand  StoreAddress.ObjectId = mmhead.STOREID)StoreAddress\r\n";
                }
                else
                {
                    PackDetailRemarksQuery = ",";
                    PackDetailRemarksField = "'' as PackDetailRemarks\r\n";
                    // Oracle form: a plain left outer join. Every matching store address joins, so
                    // a store with two addresses gives two result rows for the same head; with
                    // none, the columns are null.
                    StoreAddressJoin = "LEFT OUTER JOIN MADDRESS StoreAddress ON ( storeaddress.ObjectTypeId  = -1899997963 and  StoreAddress.ObjectId      = mmhead.STOREID)\r\n";
                }

                strQuery = strQuery.Replace(":packremarks", PackDetailRemarksQuery);
                strQuery = strQuery.Replace(":packremarksfield", PackDetailRemarksField);
                strQuery = strQuery.Replace(":clientid", LoginDTO.ClientId.ToString());
                // The store join is placed before the Oracle rewrites further down. Those rewrites
                // only touch isnull and CONVERT text, and neither store fragment contains either,
                // so the order does not change either fragment.
                strQuery = strQuery.Replace(":storeaddressreplace", StoreAddressJoin);

                // Beyond filling placeholders, Oracle also needs edits to the query text written
                // for SQL Server. These replaces act on the whole query as built so far, including
                // fragments already inserted above.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Oracle has no top(1), so the slot before the column list stays empty and the
                    // limit is expressed by the bottom fragment instead.
                    AddressTopReplaceQuery = "";
                    strQuery = strQuery.Replace(":addresstopreplace", AddressTopReplaceQuery);
                    // Each limited subquery ends with a WHERE condition, so this fragment extends
                    // it. For example, the partybranchaddress subquery ends "...OBJECTTYPEID=case
                    // ... end and rownum <= 1".
                    AddressBottomReplaceQuery = "and rownum <= 1";
                    strQuery = strQuery.Replace(":addressbottomreplace", AddressBottomReplaceQuery);
                    // Plain text replace of every "isnull" with Oracle's nvl, which takes the same
                    // two arguments. For example, isnull(partybranchaddress.CITYID,-1) becomes
                    // nvl(partybranchaddress.CITYID,-1). Text inserted after this line is not
                    // rewritten, so any later Oracle fragment must use nvl directly.
                    strQuery = strQuery.Replace("isnull", "nvl");
                    // First half of a paired rewrite of date formatting. It relies on the exact
                    // spelling "CONVERT(VARCHAR(10), " in the query, including the space after the
                    // comma; a CONVERT written differently would be left untouched.
                    strQuery = strQuery.Replace("CONVERT(VARCHAR(10), ", "TO_CHAR(");
                    // Completes the pair. CONVERT(VARCHAR(10), mmhead.DocumentDate , 105 ) becomes
                    // TO_CHAR(mmhead.DocumentDate , 'DD-MM-YYYY'), the same dd-mm-yyyy text that
                    // style 105 produces on SQL Server. It depends on ", 105 )" being written with
                    // those spaces in all six date columns.
                    strQuery = strQuery.Replace(", 105 )", ", 'DD-MM-YYYY')");
                }
                else
                {
                    // SQL Server puts the limit right after select. For example, the
                    // partybranchaddress subquery becomes "select top(1) * from MADDRESS where
                    // OBJECTID=mmhead.PARTYBRANCHID ...", and the bankbranch subquery becomes
                    // "select top(1) branch.*, ...".
                    AddressTopReplaceQuery = "top(1) ";
                    strQuery = strQuery.Replace(":addresstopreplace", AddressTopReplaceQuery);
                    AddressBottomReplaceQuery = "";
                    // Nothing goes after the WHERE conditions on SQL Server. The placeholder is
                    // still replaced with empty text so the colon word never reaches the server.
                    strQuery = strQuery.Replace(":addressbottomreplace", AddressBottomReplaceQuery);

                }


                // Only SQL Server gets the party/OU employee lookup, because it is written with
                // outer apply and top(1). The same DatabaseType test chooses both the FROM
                // fragment and the matching select columns, so the aliases semp and pemp exist
                // exactly when the columns read them.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Takes at most one mpartyaccountou row for the head's OU and party branch
                    // where either partyid or accountid equals the head's party id. It then reads
                    // that row's sales and purchase in-charge employees. With no row, or no
                    // matching employee, their columns are null. The comma after pemp closes the
                    // apply chain before the comma-separated tables.
                    PartyOULeftOuterJoin = "outer apply (select  top(1) * from mpartyaccountou pou where (pou.partyid=mmhead.partyid or pou.accountid=mmhead.partyid)   and pou.partybranchid=mmhead.partybranchid and pou.ouid=mmhead.ouid)pou  \r\n"
                        + "outer apply (select *from memployee semp where semp.employeeid=pou.SALESINCHARGEID)semp\r\n"
                        + "  outer apply (select *from memployee pemp where pemp.employeeid=pou.INCHARGEID)pemp,\r\n";
                    // Each column starts with its own comma, because the slot follows the
                    // lastvaliddate expression with no separator of its own. For example, the text
                    // reads "...AS LastValidTill ,semp.employeecode as SalesEmployeeCode ...".
                    PartyOUPartyOuFieldNameReplaceQuery = ",semp.employeecode as SalesEmployeeCode\r\n"
                        + ",semp.employeename as SalesEmployeeName\r\n"
                        + ",pemp.employeecode as PurchaseEmployeeCode\r\n"
                        + ",pemp.employeename as PurchaseEmployeeName\r\n"
                        + ",semp.PRIMARYEMAILID as SalesEmployeePrimaryMail\r\n"
                        + ",semp.PRIMARYMOBILE as SalesEmployeePrimaryMobile\r\n"
                        + ",pemp.PRIMARYEMAILID as PurchaseEmployeePrimaryMail\r\n"
                        + ",pemp.PRIMARYMOBILE as PurchaseEmployeePrimaryMobile\r\n";
                }
                else
                {
                    // Oracle skips the lookup entirely. The lone comma still separates the store
                    // address joins from MBIZTRANSACTIONTYPE.
                    PartyOULeftOuterJoin = ",";
                    // Same eight aliases filled with empty strings, so both databases hand back
                    // identically named columns.
                    PartyOUPartyOuFieldNameReplaceQuery = ",'' as SalesEmployeeCode\r\n"
                        + ",'' as SalesEmployeeName\r\n"
                        + ",'' as PurchaseEmployeeCode\r\n"
                        + ",'' as PurchaseEmployeeName\r\n"
                        + ",'' as SalesEmployeePrimaryMail\r\n"
                        + ",'' as SalesEmployeePrimaryMobile\r\n"
                        + ",'' as PurchaseEmployeePrimaryMail\r\n"
                        + ",'' as PurchaseEmployeePrimaryMobile\r\n";
                }

                // Both party/OU slots are replaced for either dialect; a slot left in place would
                // be sent to the database as literal text.
                strQuery = strQuery.Replace(":partyoureplace", PartyOULeftOuterJoin);
                strQuery = strQuery.Replace(":partyoufieldsreplace", PartyOUPartyOuFieldNameReplaceQuery);


                // The refdoc outer apply sits directly after TMMHEAD in the FROM clause, so its
                // subquery can read mmhead.referencedocumentid. Both dialects below return at most
                // one line of the referenced document.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Oracle form, limited with rownum<=1. Without an ORDER BY, which line is
                    // returned depends on the database's row order. This fragment is inserted
                    // after the isnull rewrite and contains no isnull, so nothing in it needs
                    // converting.
                    referdocumentquery = @"select refitem.itemcode,refitem.ItemName,refdetail.GoodQuantity from Tmmhead refhead, Tmmdetail refdetail,mitem refitem where refhead.documentid=refdetail.DOCUMENTID and refdetail.itemid=refitem.itemid and  refhead.documentid=mmhead.referencedocumentid and rownum<=1";
                    strQuery = strQuery.Replace(":refdocumentquery", referdocumentquery);

                }
                else
                {
                    // SQL Server form of the same lookup with top(1), also without an ORDER BY.
                    // RefDocItemCode, RefDocItemName and RefDocGoodQuantity read from it.
                    referdocumentquery = "select top(1) refitem.itemcode,refitem.ItemName,refdetail.GoodQuantity from Tmmhead refhead, Tmmdetail refdetail,mitem refitem where refhead.documentid=refdetail.DOCUMENTID and refdetail.itemid=refitem.itemid and  refhead.documentid=mmhead.referencedocumentid";
                    strQuery = strQuery.Replace(":refdocumentquery", referdocumentquery);
                }


                // The last-valid-date column is the one select-list entry whose form differs by
                // dialect. Oracle gets the plain column and SQL Server gets the computed date.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // On Oracle the slot repeats the MMHeadExciseRegisterLastNo column that the
                    // select list already has, so these rows carry no LastValidTill value.
                    lastvaliddate = "mmhead.EXCISEREGISTERLASTNO as MMHeadExciseRegisterLastNo\r\n";
                    strQuery = strQuery.Replace(":lastvaliddatereplace", lastvaliddate);
                }
                else
                {
                    // Adds ceiling(EXCISEREGISTERLASTNO / 200) days to the document date, capping
                    // the number at 99999.99 first so it fits DECIMAL(7, 2). For example, 450
                    // gives 2.25, rounded up to 3 days. A value of 150000 is capped and gives 500
                    // days. A value of -1 gives -0.005, which rounds up to 0, so the result is the
                    // document date itself.
                    lastvaliddate = "DATEADD(D, CEILING(CAST(CASE WHEN mmhead.EXCISEREGISTERLASTNO > 99999.99 THEN 99999.99 ELSE mmhead.EXCISEREGISTERLASTNO END AS DECIMAL(7, 2)) / 200), mmhead.DOCUMENTDATE) AS LastValidTill\r\n";
                    strQuery = strQuery.Replace(":lastvaliddatereplace", lastvaliddate);
                }



                // Added after all placeholders are filled and before the criteria helpers receive
                // the text. The head query's WHERE clause ends with the status test, so this
                // condition simply joins it.
                if (IsWithAnex)
                {
                    // Keeps only heads whose voucher id is other than -1. This combines with the
                    // status 0 or 1 condition already in the query.
                    strQuery += @" and mmhead.voucherid <> -1";
                }

                // Filled by one of the two helpers below and passed, with CriteriaDTO, to the head
                // select.
                string[,] arrParameter = null;

   
                // Treated as a single-document request only when both ids are given (not -1) and
                // are equal. For example, 5012 to 5012 takes this branch, while 5012 to 5020, or
                // -1 on either side, uses ApplyNewMMDocumentNew.
                if (FromDocumentId != -1 && ToDocumentId != -1 && FromDocumentId == ToDocumentId)
                {
                    for (int sectionIndex = 0; sectionIndex < CriteriaDTO.SectionCriteriaList.Count; sectionIndex++)
                    {
                        for (int attrIndex = 0; attrIndex < CriteriaDTO.SectionCriteriaList[sectionIndex].AttributesCriteriaList.Count; attrIndex++)
                        {
                            // FieldName must not be null, since ToLower is called on it.
                            // Lower-casing both sides makes names such as FromDocumentId or
                            // FROMDOCUMENTID match.
                            if (CriteriaDTO.SectionCriteriaList[sectionIndex].AttributesCriteriaList[attrIndex].FieldName.ToLower()
                                == "fromdocumentid".ToLower())
                            {
                                // Changes the caller's CriteriaDTO in place. The EQUALS operation
                                // therefore remains on that attribute after this method returns,
                                // and also applies to the later criteria passes over the bill
                                // summary.
                                CriteriaDTO.SectionCriteriaList[sectionIndex].AttributesCriteriaList[attrIndex].OperationType
                                = OperationType.EQUALS;
                            }
                        }
                    }
                    arrParameter = ApplyNewMMDocumentNewForSameDocumentTuned(strQuery, LoginDTO);
                }
                else
                {
                    arrParameter = ApplyNewMMDocumentNew(strQuery, LoginDTO);
                }


                // Runs the fully built head query. Every later step reads, or replaces, this list.
                List<MMDocumentHeadDTO> HeadReport = objGenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<MMDocumentHeadDTO>(strQuery, CriteriaDTO, arrParameter, LoginDTO);



                // An empty result counts as an error, not an empty list. The NotFoundException
                // carrying UNID0068 goes to the catch below, which rolls back and rethrows it.
                if (HeadReport.Count == 0) { throw new NotFoundException(ExceptionMessages.UNID0068); }
                if (HeadReport.Count != 0)
                {
                    // Built in result order from the head ids. For example, heads 101 and 102 give
                    // "101,102".
                    MMHeadIdListString = string.Join(",", HeadReport.Select(x => x.MMHeadId));
                    // One entry per head, repeats included. For example, two heads on branch 7
                    // give "7,7".
                    MMHeadPartyBranchIdListString = string.Join(",", HeadReport.Select(x => x.PartyBranchId));

                    // One charges fetch covers all heads. The same list is reused later for the
                    // detail lines.
                    MMChargesArray = GetStreamLinedNewDocumentMMCharges(MMHeadIdListString, LoginDTO, objGenericLazyLoadingFrameDAL, CommonFunctionFrameDAL);
                    // With no charges at all, each head keeps the MMChargesArray it already holds
                    // rather than being given a new empty list.
                    if (MMChargesArray.Count != 0)
                    {
                        for (int i = 0; i < HeadReport.Count; i++)
                        {
                            // FindAll runs the delegate immediately within this iteration, so
                            // capturing the loop counter i reads the current head. A deferred
                            // query in its place would run after the loop and see the final i.
                            HeadReport[i].MMChargesArray =
                                MMChargesArray.FindAll(
                                    delegate (MMDocumentChargesDTO DTO)
                                    {
                                        return ((DTO.DocumentDetailId != -1 || DTO.DocumentDetailId == -1 || DTO.DocumentDetailId == -2) && DTO.DocumentId == HeadReport[i].MMHeadId);
                                    }
                                    );
                        }
                    }

                    // The SOLVOFEN and tax summaries return a HeadReport, which is reassigned. Later
                    // steps work on whatever list these calls return.
                    HeadReport = GetStreamLinedSOLVOFENSummary(MMHeadIdListString, HeadReport, LoginDTO, objGenericLazyLoadingFrameDAL, CommonFunctionFrameDAL);
                    HeadReport = GetStreamLinedTAXSummary(MMHeadIdListString, HeadReport, LoginDTO, objGenericLazyLoadingFrameDAL, CommonFunctionFrameDAL);

                    // Removes repeated branch ids so each branch's add-ons are read once. Distinct
                    // keeps the first-seen order, so "7,7,9" becomes "7,9".
                    if (MMHeadPartyBranchIdListString != "")
                    {
                        string[] MMDocumentPartyBranchIdArray = MMHeadPartyBranchIdListString.Split(',').ToArray();
                        var UniqueMMDocumentPartyBranch = MMDocumentPartyBranchIdArray.Distinct();
                        MMHeadPartyBranchIdListString = string.Join(",", UniqueMMDocumentPartyBranch);
                    }
                    // Takes the distinct branch list and the head list. The returned rows are
                    // spread back onto heads by PartyBranchId in the loop below.
                    HeadDocumentPartyBranchAddonArray = GetStreamLinedMMDocumentPartyBranchAddonDTO(MMHeadPartyBranchIdListString, HeadReport, LoginDTO, objGenericLazyLoadingFrameDAL, CommonFunctionFrameDAL);
                    if (HeadDocumentPartyBranchAddonArray.Count != 0)
                    {
                        for (int i = 0; i < HeadReport.Count; i++)
                        {
                            // Heads that share a branch receive equal subsets; each FindAll call
                            // returns a new list. When the fetch returned nothing, heads keep
                            // their existing arrays.
                            HeadReport[i].HeadDocumentPartyBranchAddonArray =
                                HeadDocumentPartyBranchAddonArray.FindAll(
                                    delegate (MMDocumentPartyBranchAddonDTO DTO)
                                    {
                                        return (DTO.PartyBranchId == HeadReport[i].PartyBranchId);
                                    }
                                    );
                        }
                    }

                    // Fetched by head id, unlike the add-ons, which are fetched by branch.
                    MMPartyBranchContactArray = GetStreamLinedNewDocumentPartyBranchContact(MMHeadIdListString, LoginDTO, objGenericLazyLoadingFrameDAL, CommonFunctionFrameDAL);
                    if (MMPartyBranchContactArray.Count != 0)
                    {
                        for (int i = 0; i < HeadReport.Count; i++)
                        {
                            HeadReport[i].MMPartyBranchContactArray =
                                MMPartyBranchContactArray.FindAll(
                                    delegate (MMDocumentPartyBranchContactDTO DTO)
                                    {
                                        // Both ids must match. A contact row for head 101 but a
                                        // different branch is not attached to head 101.
                                        return (DTO.DocumentId == HeadReport[i].MMHeadId && DTO.PartyBranchId == HeadReport[i].PartyBranchId);
                                    }
                                    );
                        }
                    }
                   

                    // Prescriptions are loaded only when the flag is 0. Any other value leaves
                    // each head's ERPGlassPrescriptionArray as the DTO already had it.
                    if (IsWithPrescription == 0)
                    {
                        ERPGlassPrescriptionArray = GetStreamLinedERPGlassPrescriptionMMDocuemnt(MMHeadIdListString, LoginDTO, objGenericLazyLoadingFrameDAL, CommonFunctionFrameDAL);
                        if (ERPGlassPrescriptionArray.Count != 0)
                        {
                            for (int i = 0; i < HeadReport.Count; i++)
                            {
                                HeadReport[i].ERPGlassPrescriptionArray =
                                    ERPGlassPrescriptionArray.FindAll(
                                        delegate (ERPGlassPrescriptionMMDocuemntDTO DTO)
                                        {
                                            // Matched by DocumentId only. Heads without
                                            // prescription rows receive empty lists whenever the
                                            // fetch returned at least one row.
                                            return (DTO.DocumentId == HeadReport[i].MMHeadId);
                                        }
                                        );
                            }
                        }

                    }

                    // Mails are read only on SQL Server. Every path through this block leaves each
                    // head with a non-null MMDocumentMails list, empty when the head has no mails.
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // Unlike the other fetches, GetDocumentMails receives only the id list and
                        // LoginDTO, not the shared data-access object or the common-function
                        // helper.
                        MMDocumentMails = GetDocumentMails(MMHeadIdListString, LoginDTO);
                        if (MMDocumentMails.Count != 0)
                        {
                            for (int i = 0; i < HeadReport.Count; i++)
                            {
                                HeadReport[i].MMDocumentMails =
                                    MMDocumentMails.FindAll(
                                        delegate (MMDocumentMailsDTO DTO)
                                        {
                                            return (DTO.DocumentId == HeadReport[i].MMHeadId);
                                        }
                                        );
                            }
                        }
                        else
                        {
                            // Explicit empty lists when nothing came back, so readers of
                            // MMDocumentMails find a list on every head.
                            for (int jj = 0; jj < HeadReport.Count; jj++)
                            {
                                HeadReport[jj].MMDocumentMails = new List<MMDocumentMailsDTO>();

                            }
                        }
                    }
                    else
                    {
                        // Oracle path: no mail read is made, and each head still receives an empty
                        // list.
                        for (int jj = 0; jj < HeadReport.Count; jj++)
                        {
                            HeadReport[jj].MMDocumentMails = new List<MMDocumentMailsDTO>();

                        }
                    }

                    // Returns the head list with detail lines attached. The loop below reads
                    // MMDetailArray.Count, so every head's MMDetailArray must be non-null after
                    // this call.
                    HeadReport = GetStreamLinedNewMMDocumentDetail(MMHeadIdListString, HeadReport, CriteriaDTO, LoginDTO, objGenericLazyLoadingFrameDAL, CommonFunctionFrameDAL);
                    if (HeadReport.Count != 0)
                    {
                        for (int i = 0; i < HeadReport.Count; i++)
                        {
                            if (HeadReport[i].MMDetailArray.Count != 0)
                            {
                                for (int k = 0; k < HeadReport[i].MMDetailArray.Count; k++)
                                {
                                    // Each detail line gets its charges from the full
                                    // MMChargesArray fetched for the heads, matched by
                                    // DocumentDetailId against MMDetailId. If that fetch found
                                    // nothing, each line receives an empty list.
                                    HeadReport[i].MMDetailArray[k].MMChargesDetailArray =
                                    MMChargesArray.FindAll(
                                        delegate (MMDocumentChargesDTO ChargesDetailDTO)
                                        {
                                            return ((ChargesDetailDTO.DocumentDetailId != -1 || ChargesDetailDTO.DocumentDetailId != -2) && ChargesDetailDTO.DocumentDetailId == HeadReport[i].MMDetailArray[k].MMDetailId
                                            );
                                        }
                                    );

                                }
                            }
                        }
                    }
                    
                }

                // First branch of the bill summary. For each head, it sums the SGST, CGST and IGST
                // values and inputs from TMMCHARGESPIVOT rows of that document. OUTER APPLY keeps
                // heads with no pivot rows, whose sums come back null. The WHERE clause is left
                // open for the criteria passes.
                strQuery = @"SELECT A.DOCUMENTID as DocumentId, A.DOCUMENTNUMBER as DocumentNumber,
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
                // Request criteria first, then the user's own criteria, applied to this branch
                // before the UNION ALL text is appended. Each call receives and returns the whole
                // query text.
                strQuery = ApplyNewMMDocumentForBillSummary(strQuery, CriteriaDTO, LoginDTO);
                strQuery = ApplyNewMMDocumentForBillSummary(strQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Second branch: from head A's voucher, it follows bill allocations of type 2 to
                // the type-0 allocations on the same allocation line. From their voucher details
                // it reaches the head that owns that voucher. Each row keeps A's DocumentId but
                // shows the other head's number, date, basic value and tax sums, so A's summary
                // lists the documents it was allocated against.
                strQuery = strQuery + @"
UNION ALL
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
                // The same two criteria passes, now applied to the text ending with the second
                // branch's WHERE clause.
                strQuery = ApplyNewMMDocumentForBillSummary(strQuery, CriteriaDTO, LoginDTO);
                strQuery = ApplyNewMMDocumentForBillSummary(strQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Runs the combined UNION ALL with no parameter array, unlike the head query.
                List<MMHeadBillSummaryDTO> MMheadBillSummaryDTOList = objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadBillSummaryDTO>(strQuery, LoginDTO);

                for (int mmcos = 0; mmcos < HeadReport.Count; mmcos++)
                {
                    List<MMHeadBillSummaryDTO> MMHeadBillSummaryDTOs = MMheadBillSummaryDTOList.FindAll(
                                    delegate (MMHeadBillSummaryDTO DTO)
                                    {
                                        // Both branches fill DocumentId from the head's own id, so
                                        // each head collects its own row plus its
                                        // allocated-against rows. For example, head 101 allocated
                                        // against 88 gets one row for 101 and one showing 88's
                                        // number.
                                        return (DTO.DocumentId == HeadReport[mmcos].MMHeadId
                                );
                                    });
                                    // FindAll never returns null, so every head ends with a list
                                    // here, empty when the bill summary had no rows for it.
                                    HeadReport[mmcos].MMheadBillSummaryDTOs = MMHeadBillSummaryDTOs;
                }

                if (HeadReport.Count != 0)
                {
                    for (int i = 0; i < HeadReport.Count; i++)
                    {

                        // Costing rows apply only to heads whose ObjectTypeId has this value. For
                        // those heads, ObjectId is then read as a costing id.
                        if (HeadReport[i].ObjectTypeId == -1390135001)
                        {
                            // Joins costing headers, detail lines and material lines with the
                            // items and UOMs at both levels. There is no costing-id condition, so
                            // it returns every costing, and the match to one head happens in
                            // memory.
                            strQuery = @"
select
a.costingid as CostingId,
a.COSTINGNUMBER as CostingNumber,
a.COSTINGDATE as CostingDate,
a.VERSION as Version,
b.PROJECTEDTOTALCOST  as ProjectedTotalCost,
b.PROJECTEDTOTALVALUE as ProjectedTotalValue,
b.MATERIALPROJECTEDCOST as CostingDetailMaterialProjectedCost,
b.MATERIALPROJECTEDVALUE as CostingDetailMaterialProjectedValue,
b.TOTALOTHERBASICVALUE as CostingDetailOtherBasicValue,
b.totalothervalue as TotalOtherValue,
b.TOTALVALUE as CostingDetailTotalValue,
b.totalcost as CostingDetailTotalCost,
i.ITEMCODE as ItemCode,
i.ITEMNAME as ItemName,
b.costingdetailid as CostingDetailId,
b.PRODUCTDESCRIPTION as ProductDescription,
b.QUANTITY as Quantity,
u.UOMCODE as UOMCode,
c.costingmaterialid as CostingMaterialId,
c.slno as SlNo,
c.description as MaterialDescription,
c.specifications as Specifications,
mi.ITEMCODE as MaterialItemCode,
mi.ITEMNAME as MaterialItemName,
c.PROJECTEDTOTALCOST as MaterialProjectedTotalCost,
c.PROJECTEDTOTALVALUE as MaterialProjectedTotalValue ,
c.PROJECTEDRATE as MaterialProjectedRate,
c.FINALQUANTITY as MaterialFinalQuantity,
c.MATERIALPROJECTEDVALUE as MaterialProjectedValue,
c.MATERIALPROJECTEDTOTALVALUE as CostingMaterialProjectedTotalValue,
c.MATERIALPROJECTEDTOTALCOST as CostingMaterialProjectedCost,
c.TOTALCOST as MaterialTotalCost,
c.TOTALVALUE as MaterialTotalValue,
c.OTHERRATE as OtherRate,
c.OTHERCOST as OtherCost,
c.OTHERVALUE as OtherValue,
c.othercharges as OtherCharges,
c.otherchargescost as OtherChargesCost,
c.MATERIALCHARGESVALUE as MaterialChargesValue,
mu.UOMCODE as MaterialUOMCode,
c.REMARKS as Remarks
from 
TCOSTING a,TCOSTINGDETAIL b,TCOSTINGMATERIAL c,MITEM i,MUOM u,MITEM mi,MUOM mu
where 1=1
and a.COSTINGID =b.COSTINGID 
and b.COSTINGDETAILID =c.COSTINGDETAILID 
and b.ITEMID =i.ITEMID 
and u.UOMID =b.UOMID 
and c.ITEMID =mi.ITEMID 
and c.UOMID =mu.UOMID  
";

                            // Runs once for each qualifying head, since the query sits inside the
                            // loop; two such heads mean two identical reads.
                            List<MMHeadWithCostingReportDTO> MMHeadWithCostingReport = objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadWithCostingReportDTO>(strQuery, LoginDTO);
                            List<MMHeadWithCostingReportDTO> MMHeadWithCostingReportArray = MMHeadWithCostingReport.FindAll(
                                delegate (MMHeadWithCostingReportDTO DTO)
                                {
                                    // A head whose ObjectId is 3007 keeps only rows of costing
                                    // 3007: one row per material line, with its detail and header
                                    // values repeated.
                                    return (DTO.CostingId == HeadReport[i].ObjectId);
                                });
                            HeadReport[i].MMHeadWithCostingReportArray = MMHeadWithCostingReportArray;
                        }
                    }
                }

                // Seeded with -1 so the IN list is never empty. For example, heads 101 and 102
                // give "-1,101,102"; the query's OBJECTID<>-1 condition then excludes anything
                // matched by the seed.
                string DocumentsIds = "-1";

                for (int i = 0; i < HeadReport.Count; i++)
                {
                    DocumentsIds += "," + HeadReport[i].MMHeadId;
                }

                strQuery = @"select COMMENTTEXT as CommentCommentText,
                    TIMESTAMP as CommentTimeStamp,
                    OBJECTID as CommentObjectId,
                    OBJECTTYPEID  as CommentObjectTypeId 
               from TCOMMENT  
                    where OBJECTTYPEID=:objecttypeid 
                    and OBJECTID in(:objectids) 
                    and OBJECTID<>-1";

                // The object type and the id list are spliced in as text, not bound as parameters.
                // The ids are the integer MMHeadId values read above.
                strQuery = strQuery.Replace(":objecttypeid", "-1899997952");
                strQuery = strQuery.Replace(":objectids", DocumentsIds);
                // One comment read covers all heads. Each row carries CommentObjectId, which links
                // it back to a head.
                List<CommentDTO> MMCommentDTOS = objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CommentDTO>(strQuery, LoginDTO);

                for (int mmcos = 0; mmcos < HeadReport.Count; mmcos++)
                {
                    List<CommentDTO> CommentDTO = MMCommentDTOS.FindAll(
                                    delegate (CommentDTO DTO)
                                    {
                                        return (DTO.CommentObjectId == HeadReport[mmcos].MMHeadId
                                );
                                    });
                    // Each head gets a list, empty when it has no comments. Comment rows keep the
                    // order the query returned them in.
                    HeadReport[mmcos].CommentDTOs = CommentDTO;
                }
                // Reached only after every read above succeeded. An exception at any earlier step
                // skips the commit and goes to the catch.
                objGenericLazyLoadingFrameDAL.Commit();
                // Returns the list produced by the last helper that reassigned HeadReport, with
                // all the child lists attached.
                return HeadReport;
            }
            catch (Exception ex)
            {
                // Null only when the constructor at the top of the try threw; in that case there
                // is no work to roll back.
                if (objGenericLazyLoadingFrameDAL != null)
                {
                    objGenericLazyLoadingFrameDAL.Rollback();
                }
                // Rethrows after the rollback, so NotFoundException and query errors both reach
                // the caller.
                throw ex;
            }
            finally
            {
                // Runs on every exit, return or throw. It only clears the local reference; it does
                // not dispose or close the object.
                objGenericLazyLoadingFrameDAL = null;
            }
        }
    }
}
