/*
 * Converts a list of flat indent DTOs into a tree of IndentReport objects for reporting; in those
 * DTOs the fields of every related entity sit directly on the DTO itself. IndentReports walks the
 * list in order. For each indent it first fills the header sub-objects: transaction type,
 * organization unit, period, party branch, the two addresses and the people involved. It then
 * builds one IndentDetailReport per detail row, and each detail gathers its nested data: nesting
 * plan, fabric with construction lines, routing rebuilt from denormalised rows, resources,
 * materials, parameters and rejection figures. An AlfrescoFileUpload token is fetched once per
 * indent that has details and is shared by every image view URL built for that indent.
 */
using Omu.ValueInjecter;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalraVia.Poco.Reporting;
using System.Linq;
using System.Drawing;
using Evrenia.AdminDAL.DTO.Reason;
using TalraVia.DTO.Indent;
using System.Dynamic;
using TalraVia.DTO.MRP;
using Evrenia.FrameworkBLL.FileUplaod.Alfresco;
using TalraVia.DTO.Costing;
using TalraVia.DTO.Routing;
using TalraVia.DTO.MMReports;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Diagnostics;

namespace TalraVia.CustomCode.MMReports
{
    public partial class MMReportsDAL : IMMReportsDAL
    {      
        /// <summary>
        /// Returns one IndentReport per input DTO in the same order, so index n of the result
        /// matches index n of the argument. The argument must not be null: reading its Count throws
        /// inside the try, the catch rethrows, and the caller gets the exception instead of a list.
        /// An empty input returns an empty list, and no AlfrescoFileUpload call is made in that
        /// case because the token request sits inside the per-indent loop.
        /// </summary>
        private List<IndentReport> IndentReports(List<DocumentIndentDTO> DocumentIndentDTO)
        {
            // Created once per call. The same instance serves the token request of every indent
            // and all GetAlfrescoViewUrl calls for items and models below, so nothing about it has
            // to be carried between loop passes.
            IAlfrescoFileUpload AlfrescoFileUpload = new AlfrescoFileUpload();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // The whole mapping runs under one try. A failure while filling any indent, detail or
            // nested row, or inside a token or URL call, abandons the call and no partly filled
            // list is returned to the caller.
            try {
                // Result list. An indent is appended only at the end of its outer pass, after its
                // header and its full detail tree are complete.
                List<IndentReport> collection = new List<IndentReport>();
                for (int num = 0; num < DocumentIndentDTO.Count; num++) {
                    // The initializer creates the transaction type together with its class (and
                    // the class's module), its subclass and its transaction before any field is
                    // written. The assignments below reach through those references, for example
                    // BIZTransactionType.BIZTransactionTypeClass.ModuleReport.Id, and would throw
                    // a NullReferenceException if any link were missing.
                    Poco.Reporting.IndentReport item = new Poco.Reporting.IndentReport {
                        Id = DocumentIndentDTO[num].IndentId,
                        BIZTransactionType = new Evrenia.AdminDAL.Poco.Reporting.BIZTransactionTypeReport { BIZTransactionTypeClass = new Evrenia.FrameworkDAL.Poco.Reporting.BIZTransactionClassReport { ModuleReport = new Evrenia.FrameworkDAL.Poco.Reporting.ModuleReport() }, BIZTransactionTypeSubClass = new Evrenia.FrameworkDAL.Poco.Reporting.BIZTransactionSubClassReport(), BIZTransaction = new Evrenia.AdminDAL.Poco.Reporting.BIZTransactionReport() }
                    };
                    // Transaction type fields come straight from the flat DTO in a fixed pattern.
                    // Id, Code and Name are copied for the type itself, then its class, the
                    // class's module, the subclass and the transaction, each from the
                    // correspondingly prefixed DTO field.
                    item.BIZTransactionType.Id = DocumentIndentDTO[num].BizTransactionTypeId;
                    item.BIZTransactionType.Code = DocumentIndentDTO[num].BizTransactionTypeCode;
                    item.BIZTransactionType.Name = DocumentIndentDTO[num].BizTransactionTypeName;
                    item.BIZTransactionType.BIZTransactionTypeClass.Id = DocumentIndentDTO[num].BizTransactionClassId;
                    item.BIZTransactionType.BIZTransactionTypeClass.Code = DocumentIndentDTO[num].BizTransactionClassCode;
                    item.BIZTransactionType.BIZTransactionTypeClass.Name = DocumentIndentDTO[num].BizTransactionClassName;
                    item.BIZTransactionType.BIZTransactionTypeClass.ModuleReport.Id = DocumentIndentDTO[num].BizTransactionClassModuleId;
                    item.BIZTransactionType.BIZTransactionTypeClass.ModuleReport.Code = DocumentIndentDTO[num].ModuleCode;
                    item.BIZTransactionType.BIZTransactionTypeClass.ModuleReport.Name = DocumentIndentDTO[num].ModuleName;
                    item.BIZTransactionType.BIZTransactionTypeSubClass.Id = DocumentIndentDTO[num].BizTransactionSubClassId;
                    item.BIZTransactionType.BIZTransactionTypeSubClass.Code = DocumentIndentDTO[num].BizTransactionSubClassCode;
                    item.BIZTransactionType.BIZTransactionTypeSubClass.Name = DocumentIndentDTO[num].BizTransactionSubClassName;
                    item.BIZTransactionType.BIZTransaction.Id = DocumentIndentDTO[num].BizTransactionId;
                    item.BIZTransactionType.BIZTransaction.Code = DocumentIndentDTO[num].BizTransactionCode;
                    item.BIZTransactionType.BIZTransaction.Name = DocumentIndentDTO[num].BizTransactionName;
                    // Besides the code triplets, the transaction type carries the
                    // delivery-tracking flag, a display name and a store id, all copied unchanged
                    // from the same DTO row.
                    item.BIZTransactionType.IsDeliveryTracking = DocumentIndentDTO[num].IsDeliveryTracking;
                    item.BIZTransactionType.DisplayName = DocumentIndentDTO[num].DisplayName;
                    item.BIZTransactionType.StoreId = DocumentIndentDTO[num].StoreId;
                    // The organization unit is built the same way. Company, branch, division and
                    // currency objects exist before the OU fields are filled, so every nested Id,
                    // Code or Name assignment has a target object to write into.
                    item.OU = new Evrenia.AdminDAL.Poco.Reporting.OrganizationUnitReport { Company = new Evrenia.AdminDAL.Poco.Reporting.CompanyReport(), Branch = new Evrenia.AdminDAL.Poco.Reporting.BranchReport(), Division = new Evrenia.AdminDAL.Poco.Reporting.DivisionReport(), Currency = new Evrenia.AdminDAL.Poco.Reporting.CurrencyReport() };
                    item.OU.Id = DocumentIndentDTO[num].OUId;
                    item.OU.Code = DocumentIndentDTO[num].OUCode;
                    item.OU.Name = DocumentIndentDTO[num].OUName;
                    item.OU.ShortName = DocumentIndentDTO[num].OUShortName;
                    item.OU.DisplayName = DocumentIndentDTO[num].OUDisplayName;
                    // OverLockDate is copied as is. It is not compared here with IndentDate or
                    // with the period range.
                    item.OU.OverLockDate = DocumentIndentDTO[num].OUOverLockDate;
                    item.OU.Company.Id = DocumentIndentDTO[num].OUCompanyId;
                    item.OU.Company.Code = DocumentIndentDTO[num].OUCompanyCode;
                    item.OU.Company.Name = DocumentIndentDTO[num].OUCompanyName;
                    item.OU.Company.ShortName = DocumentIndentDTO[num].OUCompanyShortName;
                    item.OU.Branch.Id = DocumentIndentDTO[num].OUBranchId;
                    item.OU.Branch.Code = DocumentIndentDTO[num].OUBranchCode;
                    item.OU.Branch.Name = DocumentIndentDTO[num].OUBranchName;
                    item.OU.Branch.ShortName = DocumentIndentDTO[num].OUBranchShortName;
                    item.OU.Division.Id = DocumentIndentDTO[num].OUDivisionId;
                    item.OU.Division.Code = DocumentIndentDTO[num].OUDivisionCode;
                    item.OU.Division.Name = DocumentIndentDTO[num].OUDivisionName;
                    item.OU.Division.ShortName = DocumentIndentDTO[num].OUDivisionShortName;
                    // Currency carries Symbol, Full and CurrencyDecimal in addition to Id, Code
                    // and Name. CurrencyDecimal is passed through untouched and nothing in this
                    // method rounds amounts with it.
                    item.OU.Currency.Id = DocumentIndentDTO[num].OUCurrencyId;
                    item.OU.Currency.Code = DocumentIndentDTO[num].OUCurrencyCode;
                    item.OU.Currency.Name = DocumentIndentDTO[num].OUCurrencyName;
                    item.OU.Currency.Symbol = DocumentIndentDTO[num].OUCurrencySymbol;
                    item.OU.Currency.Full = DocumentIndentDTO[num].OUCurrencyFull;
                    item.OU.Currency.CurrencyDecimal = DocumentIndentDTO[num].OUCurrencyDecimal;
                    // Period has no nested objects, so a plain constructor is enough. PeriodFrom
                    // and PeriodTo are filled from the DTO's PeriodFromDate and PeriodToDate.
                    item.Period = new Evrenia.AdminDAL.Poco.Reporting.PeriodReport();
                    item.Period.Id = DocumentIndentDTO[num].PeriodId;
                    item.Period.Code = DocumentIndentDTO[num].PeriodCode;
                    item.Period.Name = DocumentIndentDTO[num].PeriodName;
                    item.Period.PeriodFrom = DocumentIndentDTO[num].PeriodFromDate;
                    item.Period.PeriodTo = DocumentIndentDTO[num].PeriodToDate;
                    // Header identity fields: indent date and number, plus reference date and
                    // number, copied one to one.
                    item.IndentDate = DocumentIndentDTO[num].IndentDate;
                    item.IndentNumber = DocumentIndentDTO[num].IndentNumber;
                    item.ReferenceDate = DocumentIndentDTO[num].ReferenceDate;
                    item.ReferenceNumber = DocumentIndentDTO[num].ReferenceNumber;
                    item.Nature = DocumentIndentDTO[num].Nature;
                    // Nature is copied directly, while NatureName goes through Convert.ToString,
                    // so the report receives the name as a string whatever type the DTO declares
                    // for it.
                    item.NatureName = Convert.ToString(DocumentIndentDTO[num].NatureName);
                    // Process is created together with its GSTTariff child because the tariff Id
                    // is written just below. Only that Id is set on the header's tariff; its other
                    // fields keep their defaults.
                    item.Process = new Poco.Reporting.ProcessReport { GSTTariff = new Poco.Reporting.DutyTariffReport() };
                    item.Process.Id = DocumentIndentDTO[num].ProcessId;
                    item.Process.Code = DocumentIndentDTO[num].ProcessCode;
                    item.Process.Name = DocumentIndentDTO[num].ProcessName;
                    item.Process.Remarks = DocumentIndentDTO[num].ProcessRemarks;
                    item.Process.GSTTariff.Id = DocumentIndentDTO[num].GSTTariffId;
                    item.IndentType = DocumentIndentDTO[num].IndentType;
                    // IndentType is copied directly and its name gets the same Convert.ToString
                    // treatment as NatureName.
                    item.IndentTypeName = Convert.ToString(DocumentIndentDTO[num].IndentTypeName);
                    // Builds the chain of party branch, its party and that party's account link in
                    // one initializer, so the Party and AccountLink assignments that follow have
                    // objects to write into.
                    item.PartyBranch = new Evrenia.AccountsDAL.Poco.Reporting.PartyBranchReport { Party = new Evrenia.AccountsDAL.Poco.Reporting.PartyReport { AccountLink = new Evrenia.AccountsDAL.Poco.Reporting.AccountReport() } };
                    item.PartyBranch.Id = DocumentIndentDTO[num].PartyBranchId;
                    item.PartyBranch.Code = DocumentIndentDTO[num].PartyBranchCode;
                    item.PartyBranch.Name = DocumentIndentDTO[num].PartyBranchName;
                    item.PartyBranch.ShortName = DocumentIndentDTO[num].PartyBranchShortName;
                    item.PartyBranch.Party.Id = DocumentIndentDTO[num].PartybranchPartyId;
                    item.PartyBranch.Party.Code = DocumentIndentDTO[num].PartybranchPartyCode;
                    item.PartyBranch.Party.Name = DocumentIndentDTO[num].PartybranchPartyName;
                    item.PartyBranch.Party.ShortName = DocumentIndentDTO[num].PartyBranchShortName;
                    // The account link keeps only Id and Type, and Type is read from the DTO's
                    // AccountType field.
                    item.PartyBranch.Party.AccountLink.Id = DocumentIndentDTO[num].PartybrancnPartyAccountLinkId;
                    item.PartyBranch.Party.AccountLink.Type = DocumentIndentDTO[num].AccountType;
                    // Work centre Id, Code and Name. PlannedNumberOfMachine is a header-level
                    // figure stored next to it, not inside the WorkCenterReport.
                    item.WorkCenter = new Evrenia.AdminDAL.Poco.Reporting.WorkCenterReport();
                    item.WorkCenter.Id = DocumentIndentDTO[num].WorkCenterId;
                    item.WorkCenter.Code = DocumentIndentDTO[num].WorkCenterCode;
                    item.WorkCenter.Name = DocumentIndentDTO[num].WorkCenterName;
                    item.PlannedNumberOfMachine = DocumentIndentDTO[num].PlannedNumberOfMachine;
                    // Party branch address graph. City, Country, StandardRegion and State are
                    // created up front, and State gets a Country of its own that is separate from
                    // the address's Country, so the two can hold different values.
                    item.PartyBranchAddress = new Evrenia.FrameworkDAL.Poco.Reporting.AddressReport { City = new Evrenia.FrameworkDAL.Poco.Reporting.CityReport(), Country = new Evrenia.FrameworkDAL.Poco.Reporting.CountryReport(), StandardRegion = new Evrenia.FrameworkDAL.Poco.Reporting.RegionReport(), State = new Evrenia.FrameworkDAL.Poco.Reporting.StateReport { Country = new Evrenia.FrameworkDAL.Poco.Reporting.CountryReport() } };
                    // Address lines one to five are copied individually; nothing here trims, joins
                    // or skips empty lines.
                    item.PartyBranchAddress.Id = DocumentIndentDTO[num].PartyBranchAddressId;
                    item.PartyBranchAddress.Line1 = DocumentIndentDTO[num].PartyBranchAddressLine1;
                    item.PartyBranchAddress.Line2 = DocumentIndentDTO[num].PartyBranchAddressLine2;
                    item.PartyBranchAddress.Line3 = DocumentIndentDTO[num].PartyBranchAddressLine3;
                    item.PartyBranchAddress.Line4 = DocumentIndentDTO[num].PartyBranchAddressLine4;
                    item.PartyBranchAddress.Line5 = DocumentIndentDTO[num].PartyBranchAddressLine5;
                    item.PartyBranchAddress.AddressNature = DocumentIndentDTO[num].PartyBranchAddressAddressNature;
                    item.PartyBranchAddress.AddressType = DocumentIndentDTO[num].PartyBranchAddressAddressType;
                    // Excise, tax and contact fields (excise circle through VAT TIN number, plus
                    // fax, geo code, mail, mobile, phone, web and zip code) are straight copies
                    // with no validation or formatting.
                    item.PartyBranchAddress.ExciseCircle = DocumentIndentDTO[num].PartyBranchAddressExciseCircle;
                    item.PartyBranchAddress.ExciseCodeNumber = DocumentIndentDTO[num].PartyBranchAddressExciseCodeNumber;
                    item.PartyBranchAddress.ExciseCollectrate = DocumentIndentDTO[num].PartyBranchAddressExciseCollectrate;
                    item.PartyBranchAddress.ExciseDivision = DocumentIndentDTO[num].PartyBranchAddressExciseDivision;
                    item.PartyBranchAddress.ExciseNotification = DocumentIndentDTO[num].PartyBranchAddressExciseNotification;
                    item.PartyBranchAddress.ExciseRange = DocumentIndentDTO[num].PartyBranchAddressExciseRange;
                    item.PartyBranchAddress.ExciseRegisterNumber = DocumentIndentDTO[num].PartyBranchAddressExciseRegisterNumber;
                    item.PartyBranchAddress.Fax = DocumentIndentDTO[num].PartyBranchAddressFax;
                    item.PartyBranchAddress.GeoCode = DocumentIndentDTO[num].PartyBranchAddressGeoCode;
                    item.PartyBranchAddress.Mail = DocumentIndentDTO[num].PartyBranchAddressMail;
                    item.PartyBranchAddress.Mobile = DocumentIndentDTO[num].PartyBranchAddressMobile;
                    item.PartyBranchAddress.PAN = DocumentIndentDTO[num].PartyBranchAddressPAN;
                    item.PartyBranchAddress.Phone = DocumentIndentDTO[num].PartyBranchAddressPhone;
                    item.PartyBranchAddress.ServiceTaxNumber = DocumentIndentDTO[num].PartyBranchAddressServiceTaxNumber;
                    item.PartyBranchAddress.TAN = DocumentIndentDTO[num].PartyBranchAddressTAN;
                    item.PartyBranchAddress.VATCSTNumber = DocumentIndentDTO[num].PartyBranchAddressVATCSTNumber;
                    item.PartyBranchAddress.VATTINNumber = DocumentIndentDTO[num].PartyBranchAddressVATTINNumber;
                    item.PartyBranchAddress.Web = DocumentIndentDTO[num].PartyBranchAddressWeb;
                    item.PartyBranchAddress.ZipCode = DocumentIndentDTO[num].PartyBranchAddressZipCode;
                    item.PartyBranchAddress.ObjectId = DocumentIndentDTO[num].PartyBranchAddressObjectId;
                    item.PartyBranchAddress.ObjectId = DocumentIndentDTO[num].PartyBranchAddressObjectTypeId;
                    // City, country and standard region each receive Id, Code and Name from their
                    // PartyBranchAddress-prefixed DTO fields.
                    item.PartyBranchAddress.City.Id = DocumentIndentDTO[num].PartyBranchAddressCityId;
                    item.PartyBranchAddress.City.Code = DocumentIndentDTO[num].PartyBranchAddressCityCode;
                    item.PartyBranchAddress.City.Name = DocumentIndentDTO[num].PartyBranchAddressCityName;
                    item.PartyBranchAddress.Country.Id = DocumentIndentDTO[num].PartyBranchAddressCountryId;
                    item.PartyBranchAddress.Country.Code = DocumentIndentDTO[num].PartyBranchAddressCountryCode;
                    item.PartyBranchAddress.Country.Name = DocumentIndentDTO[num].PartyBranchAddressCountryName;
                    item.PartyBranchAddress.StandardRegion.Id = DocumentIndentDTO[num].PartyBranchAddressStandardRegionId;
                    item.PartyBranchAddress.StandardRegion.Code = DocumentIndentDTO[num].PartyBranchAddressStandardRegionCode;
                    item.PartyBranchAddress.StandardRegion.Name = DocumentIndentDTO[num].PartyBranchAddressStandardRegionName;
                    // The report's GSTIn property is filled from the DTO's GSTIN field.
                    item.PartyBranchAddress.GSTIn = DocumentIndentDTO[num].PartyBranchAddressGSTIN;
                    // State carries TINStart and GSTStateCode besides Id, Code and Name. Its
                    // nested Country is filled from the StateCountry fields, not from the address
                    // country set a few lines above.
                    item.PartyBranchAddress.State.Id = DocumentIndentDTO[num].PartyBranchAddressStateId;
                    item.PartyBranchAddress.State.Code = DocumentIndentDTO[num].PartyBranchAddressStateCode;
                    item.PartyBranchAddress.State.Name = DocumentIndentDTO[num].PartyBranchAddressStateName;
                    item.PartyBranchAddress.State.TINStart = DocumentIndentDTO[num].PartyBranchAddressStateTINStart;
                    item.PartyBranchAddress.State.GSTStateCode = DocumentIndentDTO[num].PartyBranchAddressStateGSTStateCode;
                    item.PartyBranchAddress.State.Country.Id = DocumentIndentDTO[num].PartyBranchAddressStateCountryId;
                    item.PartyBranchAddress.State.Country.Code = DocumentIndentDTO[num].PartyBranchAddressStateCountryCode;
                    item.PartyBranchAddress.State.Country.Name = DocumentIndentDTO[num].PartyBranchAddressStateCountryName;
                    // Organization unit address, built with the same object shape as the party
                    // branch address; the DTO fields used carry the OUAddress prefix instead.
                    item.OUAddress = new Evrenia.FrameworkDAL.Poco.Reporting.AddressReport { City = new Evrenia.FrameworkDAL.Poco.Reporting.CityReport(), Country = new Evrenia.FrameworkDAL.Poco.Reporting.CountryReport(), StandardRegion = new Evrenia.FrameworkDAL.Poco.Reporting.RegionReport(), State = new Evrenia.FrameworkDAL.Poco.Reporting.StateReport { Country = new Evrenia.FrameworkDAL.Poco.Reporting.CountryReport() } };
                    item.OUAddress.Id = DocumentIndentDTO[num].OUAddressId;
                    item.OUAddress.Line1 = DocumentIndentDTO[num].OUAddressLine1;
                    item.OUAddress.Line2 = DocumentIndentDTO[num].OUAddressLine2;
                    item.OUAddress.Line3 = DocumentIndentDTO[num].OUAddressLine3;
                    item.OUAddress.Line4 = DocumentIndentDTO[num].OUAddressLine4;
                    item.OUAddress.Line5 = DocumentIndentDTO[num].OUAddressLine5;
                    // Nature, type, excise, tax and contact fields follow the same one-to-one copy
                    // as for the party branch address.
                    item.OUAddress.AddressNature = DocumentIndentDTO[num].OUAddressAddressNature;
                    item.OUAddress.AddressType = DocumentIndentDTO[num].OUAddressAddressType;
                    item.OUAddress.ExciseCircle = DocumentIndentDTO[num].OUAddressExciseCircle;
                    item.OUAddress.ExciseCodeNumber = DocumentIndentDTO[num].OUAddressExciseCodeNumber;
                    item.OUAddress.ExciseCollectrate = DocumentIndentDTO[num].OUAddressExciseCollectrate;
                    item.OUAddress.ExciseDivision = DocumentIndentDTO[num].OUAddressExciseDivision;
                    item.OUAddress.ExciseNotification = DocumentIndentDTO[num].OUAddressExciseNotification;
                    item.OUAddress.ExciseRange = DocumentIndentDTO[num].OUAddressExciseRange;
                    item.OUAddress.ExciseRegisterNumber = DocumentIndentDTO[num].OUAddressExciseRegisterNumber;
                    item.OUAddress.Fax = DocumentIndentDTO[num].OUAddressFax;
                    item.OUAddress.GeoCode = DocumentIndentDTO[num].OUAddressGeoCode;
                    item.OUAddress.Mail = DocumentIndentDTO[num].OUAddressMail;
                    item.OUAddress.Mobile = DocumentIndentDTO[num].OUAddressMobile;
                    item.OUAddress.PAN = DocumentIndentDTO[num].OUAddressPAN;
                    item.OUAddress.Phone = DocumentIndentDTO[num].OUAddressPhone;
                    item.OUAddress.ServiceTaxNumber = DocumentIndentDTO[num].OUAddressServiceTaxNumber;
                    item.OUAddress.TAN = DocumentIndentDTO[num].OUAddressTAN;
                    item.OUAddress.VATCSTNumber = DocumentIndentDTO[num].OUAddressVATCSTNumber;
                    item.OUAddress.VATTINNumber = DocumentIndentDTO[num].OUAddressVATTINNumber;
                    item.OUAddress.Web = DocumentIndentDTO[num].OUAddressWeb;
                    item.OUAddress.ZipCode = DocumentIndentDTO[num].OUAddressZipCode;
                    item.OUAddress.ObjectId = DocumentIndentDTO[num].OUAddressObjectId;
                    item.OUAddress.ObjectId = DocumentIndentDTO[num].OUAddressObjectTypeId;
                    // City, standard region, state and the state's own country come from their
                    // OUAddress-prefixed DTO fields.
                    item.OUAddress.City.Id = DocumentIndentDTO[num].OUAddressCityId;
                    item.OUAddress.City.Code = DocumentIndentDTO[num].OUAddressCityCode;
                    item.OUAddress.City.Name = DocumentIndentDTO[num].OUAddressCityName;
                    item.OUAddress.Country.Id = DocumentIndentDTO[num].PartyBranchAddressCountryId;
                    item.OUAddress.Country.Code = DocumentIndentDTO[num].OUAddressCountryCode;
                    item.OUAddress.Country.Name = DocumentIndentDTO[num].OUAddressCountryName;
                    item.OUAddress.StandardRegion.Id = DocumentIndentDTO[num].OUAddressStandardRegionId;
                    item.OUAddress.StandardRegion.Code = DocumentIndentDTO[num].OUAddressStandardRegionCode;
                    item.OUAddress.StandardRegion.Name = DocumentIndentDTO[num].OUAddressStandardRegionName;
                    item.OUAddress.GSTIn = DocumentIndentDTO[num].OUAddressGSTIN;
                    item.OUAddress.State.Id = DocumentIndentDTO[num].OUAddressStateId;
                    item.OUAddress.State.Code = DocumentIndentDTO[num].OUAddressStateCode;
                    item.OUAddress.State.Name = DocumentIndentDTO[num].OUAddressStateName;
                    item.OUAddress.State.TINStart = DocumentIndentDTO[num].OUAddressStateTINStart;
                    item.OUAddress.State.GSTStateCode = DocumentIndentDTO[num].OUAddressStateGSTStateCode;
                    item.OUAddress.State.Country.Id = DocumentIndentDTO[num].OUAddressStateCountryId;
                    item.OUAddress.State.Country.Code = DocumentIndentDTO[num].OUAddressStateCountryCode;
                    item.OUAddress.State.Country.Name = DocumentIndentDTO[num].OUAddressStateCountryName;
                    // Batch flag and the two expected dates complete the header's planning fields.
                    // The dates are passed through without any check that completion falls after
                    // first delivery.
                    item.IsBatchRequired = DocumentIndentDTO[num].IsBatchRequired;
                    item.ExpectedFirstDeliveryDate = DocumentIndentDTO[num].ExpectedFirstDeliveryDate;
                    item.ExpectedCompletionDate = DocumentIndentDTO[num].ExpectedCompletionDate;
                    // The receiving employee is created with a Department and a GcmReport used as
                    // Designation, both in the initializer, so Department.Id and Designation.Id
                    // can be set without a null reference.
                    item.Receivedby = new Evrenia.PayrollDAL.Poco.Reporting.EmployeeReport { Department = new Evrenia.AdminDAL.Poco.Reporting.DepartmentReport(), Designation = new Evrenia.FrameworkDAL.Poco.Reporting.GcmReport() };
                    item.Receivedby.Id = DocumentIndentDTO[num].ReceivedById;
                    item.Receivedby.Code = DocumentIndentDTO[num].ReceivedByCode;
                    item.Receivedby.Name = DocumentIndentDTO[num].ReceivedByName;
                    item.Receivedby.FatherName = DocumentIndentDTO[num].ReceivedByFatherName;
                    item.Receivedby.MotherName = DocumentIndentDTO[num].ReceivedByMotherName;
                    item.Receivedby.SpouseName = DocumentIndentDTO[num].ReceivedBySpouseName;
                    // Email and mobile are taken from the DTO fields PrimaryEMailId and
                    // PrimaryMobile, which carry no ReceivedBy prefix.
                    item.Receivedby.PrimaryEMailId = DocumentIndentDTO[num].PrimaryEMailId;
                    item.Receivedby.PrimaryMobile = DocumentIndentDTO[num].PrimaryMobile;
                    item.Receivedby.Department.Id = DocumentIndentDTO[num].ReceivedByDepartmentId;
                    item.Receivedby.Department.Code = DocumentIndentDTO[num].ReceivedByDepartmentCode;
                    item.Receivedby.Department.Name = DocumentIndentDTO[num].ReceivedByDepartmentName;
                    item.Receivedby.Designation.Id = DocumentIndentDTO[num].ReceivedByDesignationId;
                    item.Receivedby.Designation.Code = DocumentIndentDTO[num].ReceivedByDesignationCode;
                    item.Receivedby.Designation.Name = DocumentIndentDTO[num].ReceivedByDesignationName;
                    // The change reason is a GcmReport with only Id filled; ChangeRemarks, set
                    // just below, is a separate plain string on the indent.
                    item.ChangeReason = new Evrenia.FrameworkDAL.Poco.Reporting.GcmReport();
                    item.ChangeReason.Id = DocumentIndentDTO[num].ChangeReasonId;
                    item.ReceivedOn = DocumentIndentDTO[num].ReceivedOn;
                    item.Remarks = DocumentIndentDTO[num].Remarks;
                    item.ChangeRemarks = DocumentIndentDTO[num].ChangeRemarks;
                    // Combine-indent id, status, document number, party code and name,
                    // JReferenceNumber and JreferenceDate, party reference number and date,
                    // drawing and heat numbers and quantity are all flat copies onto the indent.
                    item.CombineIndentId = DocumentIndentDTO[num].CombineIndentId;
                    item.Status = DocumentIndentDTO[num].Status;
                    item.DocumentNumber = DocumentIndentDTO[num].DocumentNumber;
                    item.PartyCode = DocumentIndentDTO[num].PartyCode;
                    item.PartyName = DocumentIndentDTO[num].PartyName;
                    item.JReferenceNumber = DocumentIndentDTO[num].JReferenceNumber;
                    item.PartyReferenceNumber = DocumentIndentDTO[num].PartyReferenceNumber;
                    item.JreferenceDate = DocumentIndentDTO[num].JreferenceDate;
                    item.PartyReferenceDate = DocumentIndentDTO[num].PartyReferenceDate;
                    item.DrawingNumber = DocumentIndentDTO[num].DrawingNumber;
                    item.HeatNumber = DocumentIndentDTO[num].HeatNumber;
                    item.Quantity = DocumentIndentDTO[num].Quantity;
                    // CreatedBy and ModifiedBy are separate UserReport objects, each given Id,
                    // Code and Name from its own DTO fields.
                    item.CreatedBy = new Evrenia.FrameworkDAL.Poco.Reporting.UserReport();
                    item.CreatedBy.Id = DocumentIndentDTO[num].CreatedById;
                    item.CreatedBy.Code = DocumentIndentDTO[num].CreatedByCode;
                    item.CreatedBy.Name = DocumentIndentDTO[num].CreatedByName;
                    item.ModifiedBy = new Evrenia.FrameworkDAL.Poco.Reporting.UserReport();
                    item.ModifiedBy.Id = DocumentIndentDTO[num].ModifiedById;
                    item.ModifiedBy.Code = DocumentIndentDTO[num].ModifiedByCode;
                    item.ModifiedBy.Name = DocumentIndentDTO[num].ModifiedByName;
                    item.CreatedOn = DocumentIndentDTO[num].CreatedOn;
                    item.ModifiedOn = DocumentIndentDTO[num].ReceivedOn;
                    // Reasons are copied into fresh ReasonDTO instances inside a new list, so
                    // editing the report's reasons does not change the input. A null source list
                    // still leaves the report with an empty list, never null.
                    IList<ReasonDTO> list = new List<ReasonDTO>();
                    if (DocumentIndentDTO[num].ReasonDTOs != null) {
                        for (int i = 0; i < DocumentIndentDTO[num].ReasonDTOs.Count; i++) {
                            // Six fields are carried over: the reason's id, code and name, and its
                            // type's id, code and name.
                            ReasonDTO item2 = new ReasonDTO {
                                ReasonId = DocumentIndentDTO[num].ReasonDTOs[i].ReasonId,
                                ReasonCode = DocumentIndentDTO[num].ReasonDTOs[i].ReasonCode,
                                ReasonName = DocumentIndentDTO[num].ReasonDTOs[i].ReasonName,
                                ReasonTypeId = DocumentIndentDTO[num].ReasonDTOs[i].ReasonTypeId,
                                ReasonTypeCode = DocumentIndentDTO[num].ReasonDTOs[i].ReasonTypeCode,
                                ReasonTypeName = DocumentIndentDTO[num].ReasonDTOs[i].ReasonTypeName
                            };
                            list.Add(item2);
                        }
                    }
                    item.ReasonDTOs = list;
                    // Detail collection for this indent. Like the reasons, it is assigned even
                    // when the source array is null, so IndentDetailArray on the report is empty
                    // rather than null.
                    List<IndentDetailReport> list2 = new List<IndentDetailReport>();
                    if (DocumentIndentDTO[num].IndentDetailArray != null) {
                        // One token per indent, requested only when that indent has a detail
                        // array, and reused by every GetAlfrescoViewUrl call for this indent's
                        // items and models. Example: three indents with detail arrays mean three
                        // token requests and, with four details each, twenty-four view URL calls.
                        string alfrescoToken = AlfrescoFileUpload.GetAlfrescoToken(value: false);
                        // i walks the detail rows of indent num; each pass builds one
                        // IndentDetailReport and appends it to list2 at the end of the pass.
                        for (int i = 0; i < DocumentIndentDTO[num].IndentDetailArray.Count; i++) {
                            Poco.Reporting.IndentDetailReport item3 = new Poco.Reporting.IndentDetailReport();
                            item3.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailId;
                            item3.IndentId = DocumentIndentDTO[num].IndentDetailArray[i].IndentId;
                            item3.SlNo = DocumentIndentDTO[num].IndentDetailArray[i].SlNo;
                            // The link to the source detail document is a nested graph: the linked
                            // indent, its item, and an MMDetail that has its own Document and
                            // Item. All are created here so the chained assignments below never
                            // meet a null reference.
                            item3.IndentDetailDocument = new Poco.Reporting.IndentDetailSimpleReport { Indent = new Poco.Reporting.IndentSimpleReport(), Item = new Poco.Reporting.ItemReport(), MMDetail = new Poco.Reporting.MMDetailSimpleReport { Document = new Poco.Reporting.MMHeadSimpleReport(), Item = new Poco.Reporting.ItemReport() } };
                            item3.IndentDetailDocument.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailDocumentId;
                            item3.IndentDetailDocument.Indent.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailDocumentIndentId;
                            item3.IndentDetailDocument.Indent.IndentNumber = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailDocumentIndentNumber;
                            item3.IndentDetailDocument.Indent.IndentDate = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailDocumentIndentDate;
                            item3.IndentDetailDocument.Indent.ReferenceDate = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailDocumentIndentReferenceDate;
                            item3.IndentDetailDocument.Indent.ReferenceNumber = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailDocumentIndentReferenceNumber;
                            // This PlannedQuantity belongs to the linked detail document; the
                            // detail's own PlannedQuantity is set separately further down.
                            item3.IndentDetailDocument.PlannedQuantity = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailDocumentPlannedQuantity;
                            item3.IndentDetailDocument.Item.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailDocumentItemId;
                            item3.IndentDetailDocument.MMDetail.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailMMDetailDocumentDetailId;
                            item3.IndentDetailDocument.MMDetail.Document.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailMMDetailDocumentDetailId;
                            // Document date and number, and the MMDetail item's Id, Code and Name,
                            // come from the IndentDetailMMDetail-prefixed fields.
                            item3.IndentDetailDocument.MMDetail.Document.Date = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailMMDetailDocumentDate;
                            item3.IndentDetailDocument.MMDetail.Document.Number = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailMMDetailDocumentNumber;
                            item3.IndentDetailDocument.MMDetail.Item.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailMMDetailItemId;
                            item3.IndentDetailDocument.MMDetail.Item.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailMMDetailItemCode;
                            item3.IndentDetailDocument.MMDetail.Item.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentDetailMMDetailItemName;
                            // The process group carries its number and date plus a reference
                            // number and reference date.
                            item3.ProcessGroup = new Poco.Reporting.ProcessGroupReport();
                            item3.ProcessGroup.Id = DocumentIndentDTO[num].IndentDetailArray[i].ProcessGroupId;
                            item3.ProcessGroup.Number = DocumentIndentDTO[num].IndentDetailArray[i].ProcessGroupNumber;
                            item3.ProcessGroup.Date = DocumentIndentDTO[num].IndentDetailArray[i].ProcessGroupDate;
                            item3.ProcessGroup.ReferenceNumber = DocumentIndentDTO[num].IndentDetailArray[i].ProcessGroupReferenceNumber;
                            item3.ProcessGroup.ReferenceDate = DocumentIndentDTO[num].IndentDetailArray[i].ProcessGroupReferenceDate;
                            item3.LinkType = new Evrenia.FrameworkDAL.Poco.Reporting.EntityReport();
                            item3.LinkType.Id = DocumentIndentDTO[num].IndentDetailArray[i].LinkTypeId;
                            item3.LinkType.Code = DocumentIndentDTO[num].IndentDetailArray[i].EntityCode;
                            item3.LinkType.Code = DocumentIndentDTO[num].IndentDetailArray[i].EntityName;
                            // WorkPlanDetailId is kept as a bare id; no work-plan object is built
                            // for it.
                            item3.WorkPlanDetailId = DocumentIndentDTO[num].IndentDetailArray[i].WorkPlanDetailId;
                            // SKU tree with Color, Brand, Count and Process, where Process holds a
                            // GSTTariff that in turn holds a DutyDrawBack with its own GcmType.
                            // Every level has to exist before the deep assignment to
                            // Sku.Process.GSTTariff.DutyDrawBack.GcmType.Id is reached.
                            item3.Sku = new Poco.Reporting.SKUReport { Color = new Poco.Reporting.ColorReport(), Process = new Poco.Reporting.ProcessReport { GSTTariff = new Poco.Reporting.DutyTariffReport { DutyDrawBack = new Evrenia.FrameworkDAL.Poco.Reporting.GcmReport { GcmType = new Evrenia.FrameworkDAL.Poco.Reporting.GcmTypeReport() } } }, Brand = new Poco.Reporting.ItemBrandReport(), Count = new Poco.Reporting.CountReport() };
                            item3.Sku.Id = DocumentIndentDTO[num].IndentDetailArray[i].SKUId;
                            item3.Sku.Code = DocumentIndentDTO[num].IndentDetailArray[i].SKUCode;
                            item3.Sku.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUName;
                            item3.Sku.Color.Id = DocumentIndentDTO[num].IndentDetailArray[i].SKUColorId;
                            item3.Sku.Color.Code = DocumentIndentDTO[num].IndentDetailArray[i].SKUColorCode;
                            item3.Sku.Color.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUColorName;
                            item3.Sku.Process.Id = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessId;
                            item3.Sku.Process.Code = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessCode;
                            item3.Sku.Process.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessName;
                            item3.Sku.Process.Remarks = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessRemarks;
                            item3.Sku.Process.Remarks = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessRemarks;
                            // The tariff Id comes from SKUProcessGSTTariffId, while Code, Name and
                            // Remarks come from the SKUProcessDutyTariff fields. TariffType is set
                            // from SKUProcessDutyTariffType a few lines down.
                            item3.Sku.Process.GSTTariff.Id = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessGSTTariffId;
                            item3.Sku.Process.GSTTariff.Code = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessDutyTariffCode;
                            item3.Sku.Process.GSTTariff.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessDutyTariffName;
                            item3.Sku.Process.GSTTariff.Remarks = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessDutyTariffRemarks;
                            item3.Sku.Process.GSTTariff.DutyDrawBack.Id = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessDutyTariffDutyDrawBackId;
                            item3.Sku.Process.GSTTariff.DutyDrawBack.Code = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessDutyTariffDutyDrawBackCode;
                            item3.Sku.Process.GSTTariff.DutyDrawBack.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessDutyTariffDutyDrawBackName;
                            item3.Sku.Process.GSTTariff.DutyDrawBack.GcmType.Id = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessDutyTariffDutyDrawBackTypeId;
                            item3.Sku.Process.GSTTariff.TariffType = DocumentIndentDTO[num].IndentDetailArray[i].SKUProcessDutyTariffType;
                            item3.Sku.Brand.Id = DocumentIndentDTO[num].IndentDetailArray[i].SKUBrandId;
                            item3.Sku.Brand.Code = DocumentIndentDTO[num].IndentDetailArray[i].SKUBrandCode;
                            item3.Sku.Brand.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUBrandName;
                            item3.Sku.Brand.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUBrandName;
                            // Physical SKU attributes (price point, grade, season, specs, reed,
                            // pick, ends, width, height, length, weight and thickness) are copied
                            // as given, with no unit conversion.
                            item3.Sku.PricePoint = DocumentIndentDTO[num].IndentDetailArray[i].SKUPricePoint;
                            item3.Sku.Grade = DocumentIndentDTO[num].IndentDetailArray[i].SKUGrade;
                            item3.Sku.Season = DocumentIndentDTO[num].IndentDetailArray[i].SKUSeason;
                            item3.Sku.Specs = DocumentIndentDTO[num].IndentDetailArray[i].SKUSpecs;
                            item3.Sku.Reed = DocumentIndentDTO[num].IndentDetailArray[i].SKUReed;
                            item3.Sku.Pick = DocumentIndentDTO[num].IndentDetailArray[i].SKUPick;
                            item3.Sku.Ends = DocumentIndentDTO[num].IndentDetailArray[i].SKUEnds;
                            item3.Sku.Width = DocumentIndentDTO[num].IndentDetailArray[i].SKUWidth;
                            item3.Sku.Height = DocumentIndentDTO[num].IndentDetailArray[i].SKUHeight;
                            item3.Sku.SKULength = DocumentIndentDTO[num].IndentDetailArray[i].SKULength;
                            item3.Sku.SKUWeight = DocumentIndentDTO[num].IndentDetailArray[i].SKUWeight;
                            item3.Sku.Thickness = DocumentIndentDTO[num].IndentDetailArray[i].SKUThickness;
                            item3.Sku.Count.Id = DocumentIndentDTO[num].IndentDetailArray[i].SKUCountId;
                            item3.Sku.Count.Code = DocumentIndentDTO[num].IndentDetailArray[i].SKUCountCode;
                            item3.Sku.Count.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUCountName;
                            item3.Sku.Count.Name = DocumentIndentDTO[num].IndentDetailArray[i].SKUCountName;
                            // This EntityReport is the LinkType the detail keeps. It takes Id from
                            // LinkTypeId, Code from EntityCode and Name from EntityName.
                            item3.LinkType = new Evrenia.FrameworkDAL.Poco.Reporting.EntityReport();
                            item3.LinkType.Id = DocumentIndentDTO[num].IndentDetailArray[i].LinkTypeId;
                            item3.LinkType.Code = DocumentIndentDTO[num].IndentDetailArray[i].EntityCode;
                            item3.LinkType.Name = DocumentIndentDTO[num].IndentDetailArray[i].EntityName;
                            // The detail's own planned quantity and rate. No amount is derived
                            // from them in this method.
                            item3.PlannedQuantity = DocumentIndentDTO[num].IndentDetailArray[i].PlannedQuantity;
                            item3.Rate = DocumentIndentDTO[num].IndentDetailArray[i].Rate;
                            item3.Priority = DocumentIndentDTO[num].IndentDetailArray[i].Priority;
                            // PriorityName and IndentBeamTypeName go through Convert.ToString like
                            // the header's name fields, while Priority and IndentBeamType are
                            // copied directly.
                            item3.PriorityName = Convert.ToString(DocumentIndentDTO[num].IndentDetailArray[i].PriorityName);
                            item3.Remarks = DocumentIndentDTO[num].IndentDetailArray[i].Remarks;
                            item3.IndentBeamType = DocumentIndentDTO[num].IndentDetailArray[i].IndentBeamType;
                            item3.IndentBeamTypeName = Convert.ToString(DocumentIndentDTO[num].IndentDetailArray[i].IndentBeamTypeName);
                            // RevisedWidth is copied as is and sits beside the SKU's own Width,
                            // which was set earlier.
                            item3.RevisedWidth = DocumentIndentDTO[num].IndentDetailArray[i].RevisedWidth;
                            // Machine type, machine and beam lot are each a fresh object. The
                            // first two take Id, Code and Name; the lot takes Id and LotNumber.
                            item3.MachineType = new Poco.Reporting.MachineTypeReport();
                            item3.MachineType.Id = DocumentIndentDTO[num].IndentDetailArray[i].MachineTypeId;
                            item3.MachineType.Code = DocumentIndentDTO[num].IndentDetailArray[i].MachineTypeCode;
                            item3.MachineType.Name = DocumentIndentDTO[num].IndentDetailArray[i].MachineTypeName;
                            item3.Machine = new Poco.Reporting.MachineReport();
                            item3.Machine.Id = DocumentIndentDTO[num].IndentDetailArray[i].MachineId;
                            item3.Machine.Code = DocumentIndentDTO[num].IndentDetailArray[i].MachineCode;
                            item3.Machine.Name = DocumentIndentDTO[num].IndentDetailArray[i].MachineName;
                            item3.BeamLot = new Poco.Reporting.LotReport();
                            item3.BeamLot.Id = DocumentIndentDTO[num].IndentDetailArray[i].BeamLotId;
                            item3.BeamLot.LotNumber = DocumentIndentDTO[num].IndentDetailArray[i].BeamLotNumber;
                            // Weaving figures for the detail: metres per piece, weave pick and
                            // weave width.
                            item3.MetersPerPiece = DocumentIndentDTO[num].IndentDetailArray[i].MetersPerPiece;
                            item3.WeavePick = DocumentIndentDTO[num].IndentDetailArray[i].WeavePick;
                            item3.WeaveWidth = DocumentIndentDTO[num].IndentDetailArray[i].WeaveWidth;
                            // Item graph for the detail: DutyTariff with DutyDrawBack, ItemGroup,
                            // ItemCategory, Model with its own ItemCategory, ItemBrand, GSTTariff
                            // and GSTTable. The model's category is a separate object from the
                            // item's category, so the two can hold different values.
                            item3.Item = new Poco.Reporting.ItemReport { DutyTariff = new Poco.Reporting.DutyTariffReport { DutyDrawBack = new Evrenia.FrameworkDAL.Poco.Reporting.GcmReport() }, ItemGroup = new Poco.Reporting.ItemGroupReport(), ItemCategory = new Poco.Reporting.ItemCategoryReport(), Model = new Poco.Reporting.ModelReport { ItemCategory = new Poco.Reporting.ItemCategoryReport() }, ItemBrand = new Poco.Reporting.ItemBrandReport(), GSTTariff = new Poco.Reporting.DutyTariffReport(), GSTTable = new Poco.Reporting.DutyTableReport() };
                            item3.Item.Id = DocumentIndentDTO[num].IndentDetailArray[i].ItemId;
                            item3.Item.Code = DocumentIndentDTO[num].IndentDetailArray[i].ItemCode;
                            item3.Item.Name = DocumentIndentDTO[num].IndentDetailArray[i].ItemName;
                            item3.Item.ShortName = DocumentIndentDTO[num].IndentDetailArray[i].ItemShortName;
                            item3.Item.DrawingNumber = DocumentIndentDTO[num].IndentDetailArray[i].DrawingNumber;
                            item3.Item.DutyTariff.Id = DocumentIndentDTO[num].IndentDetailArray[i].ItemDutyTariffId;
                            item3.Item.DutyTariff.Code = DocumentIndentDTO[num].IndentDetailArray[i].ItemDutyTariffCode;
                            item3.Item.DutyTariff.Name = DocumentIndentDTO[num].IndentDetailArray[i].ItemDutyTariffName;
                            item3.Item.DutyTariff.Remarks = DocumentIndentDTO[num].IndentDetailArray[i].ItemDutyTariffRemarks;
                            item3.Item.DutyTariff.DutyDrawBack.Id = DocumentIndentDTO[num].IndentDetailArray[i].ItemDutyTariffDutyDrawbackId;
                            item3.Item.DutyTariff.TariffType = DocumentIndentDTO[num].IndentDetailArray[i].ItemDutyTariffType;
                            item3.Item.ItemGroup.Id = DocumentIndentDTO[num].IndentDetailArray[i].ItemGroupId;
                            item3.Item.ItemGroup.Code = DocumentIndentDTO[num].IndentDetailArray[i].ItemGroupCode;
                            item3.Item.ItemGroup.Name = DocumentIndentDTO[num].IndentDetailArray[i].ItemGroupName;
                            item3.Item.ItemCategory.Id = DocumentIndentDTO[num].IndentDetailArray[i].ItemCategoryId;
                            item3.Item.ItemCategory.Code = DocumentIndentDTO[num].IndentDetailArray[i].ItemCategoryCode;
                            item3.Item.ItemCategory.Name = DocumentIndentDTO[num].IndentDetailArray[i].ItemCategoryName;
                            // Last purchase rate, revised-to and revised-from, lead time,
                            // description, MRP rate and weight are copied unchanged onto the item.
                            item3.Item.LastPurchaseRate = DocumentIndentDTO[num].IndentDetailArray[i].ItemLastPurchaseRate;
                            item3.Item.ItemRevisedTo = DocumentIndentDTO[num].IndentDetailArray[i].ItemRevisedTo;
                            item3.Item.ItemRevisedFrom = DocumentIndentDTO[num].IndentDetailArray[i].ItemRevisedFrom;
                            item3.Item.LeadTime = DocumentIndentDTO[num].IndentDetailArray[i].ItemLeadTime;
                            item3.Item.Description = DocumentIndentDTO[num].IndentDetailArray[i].ItemDescription;
                            item3.Item.MRPRate = DocumentIndentDTO[num].IndentDetailArray[i].ItemMRPRate;
                            item3.Item.Weight = DocumentIndentDTO[num].IndentDetailArray[i].ItemWeight;
                            item3.Item.DefaultCmsId = DocumentIndentDTO[num].IndentDetailArray[i].ItemDefaultCmsId;
                            // The item's image link is built from ItemDefaultCmsId and the
                            // indent's shared token. The call is made for every detail, whatever
                            // value the id holds.
                            item3.Item.ItemImageViewUrl = AlfrescoFileUpload.GetAlfrescoViewUrl(DocumentIndentDTO[num].IndentDetailArray[i].ItemDefaultCmsId, 0, alfrescoToken);
                            item3.Item.Model.Id = DocumentIndentDTO[num].IndentDetailArray[i].ItemModelId;
                            item3.Item.Model.Code = DocumentIndentDTO[num].IndentDetailArray[i].ItemModelCode;
                            item3.Item.Model.Name = DocumentIndentDTO[num].IndentDetailArray[i].ItemModelName;
                            item3.Item.Model.ShortName = DocumentIndentDTO[num].IndentDetailArray[i].ItemModelShortName;
                            item3.Item.Model.ItemCategory.Id = DocumentIndentDTO[num].IndentDetailArray[i].ItemModelItemCategoryId;
                            item3.Item.Model.ItemCategory.Code = DocumentIndentDTO[num].IndentDetailArray[i].ItemModelItemCategoryCode;
                            item3.Item.Model.ItemCategory.Name = DocumentIndentDTO[num].IndentDetailArray[i].ItemModelItemCategoryName;
                            item3.Item.Model.DefaultCmsId = DocumentIndentDTO[num].IndentDetailArray[i].ModelDefaultCmsId;
                            // The model image link is built the same way, keyed by
                            // ModelDefaultCmsId, so each detail makes two view URL calls in total.
                            item3.Item.Model.ModelImageViewUrl = AlfrescoFileUpload.GetAlfrescoViewUrl(DocumentIndentDTO[num].IndentDetailArray[i].ModelDefaultCmsId, 0, alfrescoToken);
                            item3.Item.ItemBrand.Id = DocumentIndentDTO[num].IndentDetailArray[i].ItemBrandId;
                            item3.Item.ItemBrand.Code = DocumentIndentDTO[num].IndentDetailArray[i].ItemBrandCode;
                            item3.Item.ItemBrand.Name = DocumentIndentDTO[num].IndentDetailArray[i].ItemBrandName;
                            // GST type and ITC type, then the item's GST tariff and GST table,
                            // each with Id, Code and Name.
                            item3.Item.GSTType = DocumentIndentDTO[num].IndentDetailArray[i].GSTType;
                            item3.Item.ITCType = DocumentIndentDTO[num].IndentDetailArray[i].ITCType;
                            item3.Item.GSTTariff.Id = DocumentIndentDTO[num].IndentDetailArray[i].GSTTariffId;
                            item3.Item.GSTTariff.Code = DocumentIndentDTO[num].IndentDetailArray[i].GSTTariffCode;
                            item3.Item.GSTTariff.Name = DocumentIndentDTO[num].IndentDetailArray[i].GSTTariffName;
                            item3.Item.GSTTable.Id = DocumentIndentDTO[num].IndentDetailArray[i].GSTTableId;
                            item3.Item.GSTTable.Code = DocumentIndentDTO[num].IndentDetailArray[i].GSTTableCode;
                            item3.Item.GSTTable.Name = DocumentIndentDTO[num].IndentDetailArray[i].GSTTableName;
                            // list3 holds at most one NestingPlanReport and list4 its detail rows.
                            // The flat NestingPlan list repeats the header fields on every row, so
                            // the header is read from row 0 and every row, row 0 included, becomes
                            // a detail.
                            List<NestingPlanReport> list3 = new List<NestingPlanReport>();
                            List<NestingPlanDetailReport> list4 = new List<NestingPlanDetailReport>();
                            // Created for every detail, but it reaches the report only when the
                            // source list has at least one row.
                            Poco.Reporting.NestingPlanReport nestplan = new Poco.Reporting.NestingPlanReport();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan != null) {
                                for (int j = 0; j < DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan.Count; j++) {
                                    // Header branch, entered once on the first row. Example: three
                                    // source rows give one header and three
                                    // NestingPlanDetailReport entries.
                                    if (j == 0) {
                                        nestplan.SheetItem = new Poco.Reporting.ItemReport();
                                        nestplan.SheetSKU = new Poco.Reporting.SKUReport();
                                        // Preparer and approver are separate EmployeeReport
                                        // objects, each filled with Id, Code and Name only.
                                        nestplan.PlanPreparedBy = new Evrenia.PayrollDAL.Poco.Reporting.EmployeeReport();
                                        nestplan.PlanApprovedBy = new Evrenia.PayrollDAL.Poco.Reporting.EmployeeReport();
                                        nestplan.Id = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].NestingPlanId;
                                        nestplan.Code = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].NestingPlanCode;
                                        nestplan.PlanDate = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].PlanDate;
                                        nestplan.PlanType = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].PlanType;
                                        nestplan.SheetItem.Id = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].SheetItemId;
                                        nestplan.SheetItem.Code = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].SheetItemCode;
                                        nestplan.SheetItem.Name = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].SheetItemName;
                                        nestplan.SheetSKU.Id = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].SheetSKUId;
                                        nestplan.SheetSKU.Code = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].SheetSKUCode;
                                        nestplan.SheetSKU.Name = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].SheetSKUName;
                                        nestplan.SheetDimension = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].SheetDimension;
                                        nestplan.ReferenceNumber = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].ReferenceNumber;
                                        nestplan.ReferenceDate = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].ReferenceDate;
                                        // Sheet weight, total component weight, wastage and
                                        // wastage percentage are taken as stored; nothing is
                                        // recomputed from the sheet and component weights.
                                        nestplan.SheetWeight = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].SheetWeight;
                                        nestplan.TotalComponentWeight = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].TotalComponentWeight;
                                        nestplan.Wastage = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].Wastage;
                                        nestplan.WastagePercentage = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].WastagePercentage;
                                        nestplan.PlanPreparedBy.Id = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].PlanPreparedById;
                                        nestplan.PlanPreparedBy.Code = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].PlanPreparedByCode;
                                        nestplan.PlanPreparedBy.Name = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].PlanPreparedByName;
                                        nestplan.PlanApprovedBy.Id = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].PlanApprovedById;
                                        nestplan.PlanApprovedBy.Code = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].PlanApprovedByCode;
                                        nestplan.PlanApprovedBy.Name = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[0].PlanApprovedByName;
                                        list3.Add(nestplan);
                                    }
                                    // A detail row is built for every index j, including 0, with
                                    // its own Item and SKU objects.
                                    Poco.Reporting.NestingPlanDetailReport item4 = new Poco.Reporting.NestingPlanDetailReport();
                                    item4.Item = new Poco.Reporting.ItemReport();
                                    item4.SKU = new Poco.Reporting.SKUReport();
                                    item4.Id = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].NestingPlanDetailId;
                                    item4.SlNo = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].SlNo;
                                    item4.Type = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].Type;
                                    item4.Item.Id = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].ItemId;
                                    item4.Item.Code = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].ItemCode;
                                    item4.Item.Name = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].ItemName;
                                    item4.SKU.Id = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].SKUId;
                                    item4.SKU.Code = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].SKUCode;
                                    item4.SKU.Name = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].SKUName;
                                    item4.Quantity = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].Quantity;
                                    item4.Weight = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].Weight;
                                    item4.TotalWeight = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].TotalWeight;
                                    item4.Remarks = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].Remarks;
                                    item4.Dimension = DocumentIndentDTO[num].IndentDetailArray[i].NestingPlan[j].Dimension;
                                    list4.Add(item4);
                                }
                                // Attaches all detail rows to the single header. When the source
                                // list is empty, list3 stays empty and this is skipped.
                                if (list3.Count != 0) {
                                    list3[0].NestingPlanDetailReportArray = list4;
                                }
                            }
                            // This check sits outside the null test, so a null or empty
                            // NestingPlan list leaves item3.NestingPlan unassigned instead of
                            // pointing at an empty header.
                            if (list3.Count != 0) {
                                item3.NestingPlan = list3[0];
                            }
                            // Allocation with its AllocationType and AllocationParty. The
                            // allocation itself gets Id, Name, Description and ShortName but no
                            // Code.
                            item3.Allocation = new Evrenia.AdminDAL.Poco.Reporting.MAllocationReport { AllocationType = new Evrenia.AdminDAL.Poco.Reporting.AllocationTypeReport(), AllocationParty = new Evrenia.AccountsDAL.Poco.Reporting.PartyReport() };
                            item3.Allocation.Id = DocumentIndentDTO[num].IndentDetailArray[i].AllocationId;
                            item3.Allocation.Name = DocumentIndentDTO[num].IndentDetailArray[i].AllocationName;
                            item3.Allocation.Description = DocumentIndentDTO[num].IndentDetailArray[i].AllocationDescription;
                            item3.Allocation.ShortName = DocumentIndentDTO[num].IndentDetailArray[i].AllocationShortName;
                            item3.Allocation.AllocationType.Id = DocumentIndentDTO[num].IndentDetailArray[i].AllocationTypeId;
                            item3.Allocation.AllocationType.Code = DocumentIndentDTO[num].IndentDetailArray[i].AllocationTypeCode;
                            item3.Allocation.AllocationType.Name = DocumentIndentDTO[num].IndentDetailArray[i].AllocationTypeName;
                            item3.Allocation.AllocationParty.Id = DocumentIndentDTO[num].IndentDetailArray[i].AllocationPartyId;
                            item3.Allocation.AllocationParty.Code = DocumentIndentDTO[num].IndentDetailArray[i].AllocationPartyCode;
                            item3.Allocation.AllocationParty.Name = DocumentIndentDTO[num].IndentDetailArray[i].AllocationPartyName;
                            // Fabric follows the nesting-plan pattern. Header fields from
                            // FabricItem row 0 go into item5, the only entry list5 ever holds, and
                            // the construction lines of every row are gathered into the single
                            // list6.
                            List<FabricReport> list5 = new List<FabricReport>();
                            Poco.Reporting.FabricReport item5 = new Poco.Reporting.FabricReport();
                            List<FabricConstructionReport> list6 = new List<FabricConstructionReport>();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].FabricItem != null) {
                                for (int j = 0; j < DocumentIndentDTO[num].IndentDetailArray[i].FabricItem.Count; j++) {
                                    // First row only: fabric identity, finished reed, pick and
                                    // width, the waste and crimp percentages, warp and weft ends,
                                    // repeats, balance ends, combo, construction and the on-loom
                                    // and on-table settings.
                                    if (j == 0) {
                                        item5.Id = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricId;
                                        item5.Name = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricName;
                                        item5.FinishedReed = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricFinishedReed;
                                        item5.FinishedPick = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricFinishedPick;
                                        item5.FinishedWidth = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricFinishedWidth);
                                        item5.TotalEnds = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricTotalEnds);
                                        item5.ProcurementWastePerCentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricProcurementWastePerCentage);
                                        item5.SelvedgeWastePerCentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricSelvedgeWastePerCentage);
                                        item5.DyeingWastePerCentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricDyeingWastePerCentage);
                                        item5.WarpingSizingWastePerCentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricWarpingSizingWastePerCentage);
                                        item5.WeaverWastePercentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricWeaverWastePercentage);
                                        item5.IkatWastePercentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricIkatWastePercentage);
                                        item5.CountWastePercentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricCountWastePercentage);
                                        item5.SSWastePercentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricSSWastePercentage);
                                        item5.WeaverCrimpPercentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricWeaverCrimpPercentage);
                                        item5.TwistWastePercentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricTwistWastePercentage);
                                        item5.FringeWastePercentage = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricFringeWastePercentage);
                                        item5.WarpEnds = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricWarpEnds;
                                        item5.WeftEnds = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricWeftEnds;
                                        item5.NoOfRepeats = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricNoOfRepeats;
                                        item5.BalanceEnds = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricBalanceEnds;
                                        item5.Combo = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricCombo;
                                        item5.Construction = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricWarpConstruction;
                                        item5.OnLoomReed = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricOnLoomReed;
                                        item5.OnTablePick = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricOnTablePick;
                                        item5.OnLoomWidth = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricOnLoomWidth);
                                        item5.OnTableReed = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricOnTableReed;
                                        item5.OnTableWidth = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricOnTableWidth);
                                        item5.Type = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricType;
                                        item5.Type = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricType;
                                        // Added on the first row, so list5[0] exists for every
                                        // later row that attaches construction lines.
                                        list5.Add(item5);
                                    }
                                    // Construction lines from each fabric row, not only row 0, are
                                    // appended to the same list6. Example: row 0 with two lines
                                    // and row 1 with three give one fabric with five construction
                                    // entries.
                                    if (DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray != null) {
                                        for (int k = 0; k < DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray.Count; k++) {
                                            FabricConstructionReport item6 = new FabricConstructionReport();
                                            item6.Count = new Poco.Reporting.CountReport();
                                            item6.Color = new Poco.Reporting.ColorReport();
                                            item6.Id = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].FabricConstructionId;
                                            item6.FabricId = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].FabricId;
                                            item6.ConstructionType = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].FabricConstructionConstructionType;
                                            item6.SlNo = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].FabricConstructionSlNo;
                                            item6.Count.Id = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].CountId;
                                            item6.Count.Code = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].CountCode;
                                            item6.Count.Name = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].CountName;
                                            item6.Color.Id = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].ColorId;
                                            item6.Color.Code = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].ColorCode;
                                            item6.Color.Name = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].ColorName;
                                            item6.Ends = Convert.ToDouble(DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].FabricConstructionEnds);
                                            item6.BeamType = DocumentIndentDTO[num].IndentDetailArray[i].FabricItem[j].FabricConstructionArray[k].FabricConstructionBeamType;
                                            list6.Add(item6);
                                        }
                                        // Assigns the same list6 reference each time a row has
                                        // lines. Because it is one shared list, the fabric ends up
                                        // with all lines once the loop finishes. If every row's
                                        // array is null, FabricConstructionArray is never set.
                                        list5[0].FabricConstructionArray = list6;
                                    }
                                }
                                // Inside the null check: a null FabricItem list leaves
                                // item3.FabricItem unset, and an empty list does the same because
                                // list5 stays empty.
                                if (list5.Count != 0) {
                                    item3.FabricItem = list5[0];
                                }
                            }
                            // Routing rows arrive flat: each DocumentRoutingDTO repeats the
                            // routing, version and detail ids alongside a single operation. The
                            // nested loops below rebuild routing, then versions, then details,
                            // then operations by grouping on those ids.
                            Poco.Reporting.RoutingReport routing = new Poco.Reporting.RoutingReport();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].Routing != null) {
                                // LINQ GroupBy keeps groups in order of first appearance and First
                                // takes the first row of each, so this is the list of distinct
                                // RoutingIds in source order, one representative row per routing.
                                var routingUniqueDTOs = DocumentIndentDTO[num].IndentDetailArray[i].Routing.GroupBy(item7 => new { item7.RoutingId }).Select(item7 => item7.First()).ToList();
                                for (int j = 0; j < routingUniqueDTOs.Count; j++) {
                                    // Each distinct routing writes its Id, Code and Name onto the
                                    // one routing object created above.
                                    routing.Id = routingUniqueDTOs[j].RoutingId;
                                    routing.Code = routingUniqueDTOs[j].RoutingCode;
                                    routing.Name = routingUniqueDTOs[j].RoutingName;
                                    // FindAll runs at once, so the lambda reads the current value
                                    // of j. The rows for this routing are then reduced to one row
                                    // per RoutingVersionId, again in order of first appearance.
                                    var range = DocumentIndentDTO[num].IndentDetailArray[i].Routing.FindAll((DocumentRoutingDTO item8) => item8.RoutingId == routingUniqueDTOs[j].RoutingId);
                                    var routingVersionarray = range.GroupBy(item8 => new { item8.RoutingVersionId })
                                        .Select(item8 => item8.First())
                                        .ToList();
                                    List<RoutingVersionReport> list7 = new List<RoutingVersionReport>();
                                    for (int k = 0; k < routingVersionarray.Count; k++) {

                                        RoutingVersionReport routingversion = new RoutingVersionReport();
                                        // Version number and validity dates come from the first
                                        // row seen for that version.
                                        routingversion.Id = routingVersionarray[k].RoutingVersionId;
                                        routingversion.Version = routingVersionarray[k].Version;
                                        routingversion.FromDate = routingVersionarray[k].FromDate;
                                        routingversion.ToDate = routingVersionarray[k].ToDate;
                                        // Detail rows are matched by RoutingVersionId across the
                                        // whole Routing list and then reduced to one row per
                                        // RoutingDetailId.
                                        var routingversionrangetwo = DocumentIndentDTO[num].IndentDetailArray[i].Routing.FindAll((DocumentRoutingDTO item8) => item8.RoutingVersionId == routingVersionarray[k].RoutingVersionId);
                                        var routingdetailarray = routingversionrangetwo.GroupBy(item8 => new { item8.RoutingDetailId })
                                            .Select(item8 => item8.First())
                                            .ToList();
                                        List<RoutingVersionDetailReport> list8 = new List<RoutingVersionDetailReport>();
                                        for (int l = 0; l < routingdetailarray.Count; l++) {
                                            Poco.Reporting.RoutingVersionDetailReport routingversiondetail = new Poco.Reporting.RoutingVersionDetailReport();
                                            routingversiondetail.Id = routingdetailarray[l].RoutingDetailId;
                                            routingversiondetail.SlNo = routingdetailarray[l].RoutingDetailSlNo;
                                            // Operations are not de-duplicated: every row with
                                            // this RoutingDetailId becomes one
                                            // RoutingOperationReport. Example: rows (R1,V1,D1,O1),
                                            // (R1,V1,D1,O2) and (R1,V1,D2,O3) give version V1 with
                                            // detail D1 holding O1 and O2, and detail D2 holding
                                            // O3.
                                            var rangethree = DocumentIndentDTO[num].IndentDetailArray[i].Routing.FindAll((DocumentRoutingDTO item8) => item8.RoutingDetailId == routingdetailarray[l].RoutingDetailId);
                                            List<RoutingOperationReport> list9 = new List<RoutingOperationReport>();
                                            for (int m = 0; m < rangethree.Count; m++) {
                                                Poco.Reporting.RoutingOperationReport routingopreation = new Poco.Reporting.RoutingOperationReport();
                                                routingopreation.Operation = new Poco.Reporting.ProcessOperationReport();
                                                routingopreation.Id = rangethree[m].RoutingOperationId;
                                                routingopreation.SlNo = rangethree[m].RoutingOperationSlNo;
                                                routingopreation.Operation.Id = rangethree[m].OperationId;
                                                routingopreation.Operation.Code = rangethree[m].OperationCode;
                                                routingopreation.Operation.Name = rangethree[m].OperationName;
                                                list9.Add(routingopreation);
                                            }

                                            routingversiondetail.RoutingOperationArray = list9;
                                            list8.Add(routingversiondetail);
                                        }
                                        routingversion.RoutingVersionDetailArray = list8;
                                        list7.Add(routingversion);
                                    }
                                    // The version list built for the current routing is attached
                                    // at the end of each routing pass.
                                    routing.RoutingVersionArray = list7;
                                }
                                // Assigned whenever the source list is non-null. An empty list
                                // yields a RoutingReport whose fields were never written.
                                item3.Routing = routing;
                            }
                            // Resources are mapped one to one. From here on, each report array is
                            // set only when its source array is non-null, so a null source leaves
                            // the property unset, while an empty source gives an empty list.
                            List<IndentResourceReport> list10 = new List<IndentResourceReport>();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray != null) {
                                for (int j = 0; j < DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray.Count; j++) {
                                    // ResourceType, Employee, Machine and Resource are all created
                                    // together with Id and SlNo, so every resource carries all
                                    // four objects even when its row fills only some of them.
                                    Poco.Reporting.IndentResourceReport item8 = new Poco.Reporting.IndentResourceReport {
                                        ResourceType = new Evrenia.CostingDAL.Poco.Reporting.ResourceTypeReport(),
                                        Employee = new Evrenia.PayrollDAL.Poco.Reporting.EmployeeReport(),
                                        Machine = new Poco.Reporting.MachineReport(),
                                        Resource = new Evrenia.CostingDAL.Poco.Reporting.ResourceReport(),
                                        Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].IndentResourceId,
                                        SlNo = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].SlNo
                                    };
                                    item8.ResourceType.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].ResourceTypeId;
                                    item8.ResourceType.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].ResourceTypeCode;
                                    item8.ResourceType.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].ResourceTypeName;
                                    item8.ResourceType.ResourceNature = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].ResourceNature;
                                    item8.Employee.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].EmployeeId;
                                    item8.Employee.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].EmployeeCode;
                                    item8.Employee.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].EmployeeName;
                                    item8.Machine.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].MachineId;
                                    item8.Machine.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].MachineCode;
                                    item8.Machine.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].MachineName;
                                    // Planned duration and the start and end dates and times are
                                    // copied as given; no duration is computed from the start and
                                    // end.
                                    item8.PlanDuration = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].PlanDuration;
                                    item8.PlanStartDate = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].PlanStartDate;
                                    item8.PlanStartTime = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].PlanStartTime;
                                    item8.PlanEndDate = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].PlanEndDate;
                                    item8.PlanEndTime = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].PlanEndTime;
                                    item8.PlanEndTime = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].PlanEndTime;
                                    item8.Resource.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].ResourceId;
                                    item8.Resource.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].ResourceCode;
                                    item8.Resource.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].ResourceName;
                                    // PlanCalcStartTime and PlanCalcEndTime are read from
                                    // CalPlanStartTime and CalPlanEndTime on the source row.
                                    item8.PlanCalcStartTime = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].CalPlanStartTime;
                                    item8.PlanCalcEndTime = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceArray[j].CalPlanEndTime;
                                    list10.Add(item8);
                                }
                                item3.IndentResourceArray = list10;
                            }
                            // References stay as IndentReferenceDTO rather than a report type.
                            // Each one is a new instance carrying the MMHead id, number and date
                            // and the fabric id and name.
                            List<IndentReferenceDTO> list11 = new List<IndentReferenceDTO>();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].IndentReferenceArray != null) {
                                for (int j = 0; j < DocumentIndentDTO[num].IndentDetailArray[i].IndentReferenceArray.Count; j++) {
                                    IndentReferenceDTO item9 = new IndentReferenceDTO {
                                        MMHeadId = DocumentIndentDTO[num].IndentDetailArray[i].IndentReferenceArray[j].MMHeadId,
                                        MMHeadNumber = DocumentIndentDTO[num].IndentDetailArray[i].IndentReferenceArray[j].MMHeadNumber,
                                        MMHeadDate = DocumentIndentDTO[num].IndentDetailArray[i].IndentReferenceArray[j].MMHeadDate,
                                        FabricId = DocumentIndentDTO[num].IndentDetailArray[i].IndentReferenceArray[j].FabricId,
                                        FabricName = DocumentIndentDTO[num].IndentDetailArray[i].IndentReferenceArray[j].FabricName
                                    };
                                    list11.Add(item9);
                                }
                                item3.IndentReferenceArray = list11;
                            }
                            // BOM code and name and the routing-detail remarks are plain strings
                            // on the detail, separate from the Routing tree built above.
                            item3.BOMCode = DocumentIndentDTO[num].IndentDetailArray[i].BOMCode;
                            item3.BOMName = DocumentIndentDTO[num].IndentDetailArray[i].BOMName;
                            item3.RoutingDetailRemarks = DocumentIndentDTO[num].IndentDetailArray[i].RoutingDetailRemarks;
                            // Materials: each row gets fresh Process, ProcessForItem, Item, SKU
                            // (with Count and Color) and UOM objects, so the nested assignments
                            // that follow have targets.
                            List<IndentMaterialReport> list12 = new List<IndentMaterialReport>();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray != null) {
                                for (int j = 0; j < DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray.Count; j++) {
                                    IndentMaterialReport item10 = new IndentMaterialReport {
                                        Process = new Poco.Reporting.ProcessReport(),
                                        ProcessForItem = new Poco.Reporting.ItemReport(),
                                        Item = new Poco.Reporting.ItemReport(),
                                        SKU = new Poco.Reporting.SKUReport { Count = new Poco.Reporting.CountReport(), Color = new Poco.Reporting.ColorReport() },
                                        UOM = new Evrenia.FrameworkDAL.Poco.Reporting.UOMReport()
                                    };
                                    item10.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialId;
                                    item10.IndentDetailId = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].IndentDetailId;
                                    item10.SlNo = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].SlNo;
                                    item10.Process.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ProcessId;
                                    item10.Process.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ProcessCode;
                                    item10.Process.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ProcessName;
                                    item10.ProcessForItem.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ProcessForItemId;
                                    item10.ProcessForItem.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ProcessForItemCode;
                                    item10.ProcessForItem.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ProcessForItemName;
                                    item10.ProcessForQty = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ProcessForQty;
                                    item10.MaterialSlNo = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].MaterialSlNo;
                                    item10.Item.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ItemId;
                                    item10.Item.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ItemCode;
                                    item10.Item.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ItemName;
                                    item10.SKU.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].SKUId;
                                    item10.SKU.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].SKUCode;
                                    item10.SKU.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].SKUName;
                                    // The SKU's count and color receive only Id and Name here,
                                    // with no Code.
                                    item10.SKU.Count.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].SKUCountId;
                                    item10.SKU.Count.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].SKUCountName;
                                    item10.SKU.Color.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].SKUColorId;
                                    item10.SKU.Color.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].SKUColorName;
                                    // Required, per, total, waste-percentage and net quantities
                                    // are copied rather than derived, so the report shows whatever
                                    // the source already calculated.
                                    item10.RequiredQuantity = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].RequiredQuantity;
                                    item10.MaterialRequiredPer = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].MaterialRequiredPer;
                                    item10.TotalQuantity = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].TotalQuantity;
                                    item10.WastePercentage = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].WastePercentage;
                                    item10.NetQuantity = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].NetQuantity;
                                    item10.UOM.Id = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].UOMId;
                                    item10.UOM.Code = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].UOMCode;
                                    item10.UOM.Name = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].UOMName;
                                    // Convert.ToByte throws when the value does not fit in a byte
                                    // (0 to 255), and that ends the whole call through the catch.
                                    item10.UOM.NoOfDecimals = Convert.ToByte(DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].UOMNoOfDecimal);
                                    item10.Remarks = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].Remarks;
                                    item10.Ends = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].Ends;
                                    // Adjust and final quantities, data type, stock bin number and
                                    // current stock are pass-through values.
                                    item10.AdjustQuantity = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].AdjustQuantity;
                                    item10.FinalQuantity = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity;
                                    item10.TypeOfData = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].TypeOfData;
                                    item10.ItemStockBinNumber = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].ItemStockBinNumber;
                                    item10.Remarks = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].Remarks;
                                    item10.CurrentStock = DocumentIndentDTO[num].IndentDetailArray[i].IndentMaterialArray[j].CurrentStock;
                                    list12.Add(item10);
                                }
                                item3.IndentMaterialArray = list12;
                            }
                            // Resource parameters are copied into new
                            // DocumentIndentResourceParameterDTO instances with twenty fields,
                            // covering ids, machine type, parameter, UOM, min and max values, LOV
                            // type, remarks, field limits, consolidation type and TypeOfInfo.
                            List<DocumentIndentResourceParameterDTO> list13 = new List<DocumentIndentResourceParameterDTO>();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray != null) {
                                for (int j = 0; j < DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray.Count; j++) {
                                    DocumentIndentResourceParameterDTO item11 = new DocumentIndentResourceParameterDTO {
                                        IndentResourceId = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].IndentResourceId,
                                        IndentDetailId = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].IndentDetailId,
                                        MachineTypeId = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].MachineTypeId,
                                        MachineTypeCode = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].MachineTypeCode,
                                        MachineTypeName = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].MachineTypeName,
                                        ParameterId = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].ParameterId,
                                        ParameterCode = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].ParameterCode,
                                        ParameterName = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].ParameterName,
                                        UOMId = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].UOMId,
                                        UOMCode = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].UOMCode,
                                        MinValue = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].MinValue,
                                        MaxValue = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].MaxValue,
                                        LOVTypeId = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].LOVTypeId,
                                        LOVTypeCode = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].LOVTypeCode,
                                        LOVTypeName = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].LOVTypeName,
                                        Remarks = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].Remarks,
                                        FieldMin = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].FieldMin,
                                        FieldMax = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].FieldMax,
                                        ConsolidationType = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].ConsolidationType,
                                        TypeOfInfo = DocumentIndentDTO[num].IndentDetailArray[i].IndentResourceParameterArray[j].TypeOfInfo
                                    };
                                    list13.Add(item11);
                                }
                                item3.IndentResourceParameterArray = list13;
                            }
                            // Routing parameters become new IndentRoutingParameterDTO instances
                            // with sixteen fields. Actual, Minimum and Maximum are copied, not
                            // compared, so an actual value outside its limits passes through
                            // without any mark.
                            List<IndentRoutingParameterDTO> list14 = new List<IndentRoutingParameterDTO>();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray != null) {
                                for (int j = 0; j < DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray.Count; j++) {
                                    IndentRoutingParameterDTO item12 = new IndentRoutingParameterDTO {
                                        Remarks = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].Remarks,
                                        Actual = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].Actual,
                                        Minimum = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].Minimum,
                                        Maximum = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].Maximum,
                                        IndentDetailId = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].IndentDetailId,
                                        IndentId = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].IndentId,
                                        ParameterId = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].ParameterId,
                                        RoutingVersionId = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].RoutingVersionId,
                                        ParameterSetId = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].ParameterSetId,
                                        SlNo = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].SlNo,
                                        ParameterCode = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].ParameterCode,
                                        ParameterName = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].ParameterName,
                                        UOMCode = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].UOMCode,
                                        InputId = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].InputId,
                                        InputValue = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].InputValue,
                                        ParameterSetName = DocumentIndentDTO[num].IndentDetailArray[i].IndentRoutingParameterArray[j].ParameterSetName
                                    };
                                    list14.Add(item12);
                                }
                                item3.IndentRoutingParameterArray = list14;
                            }
                            // Rejection rows become new WorkOrderLastBatchRejectionDTO instances.
                            // RejectionPercent is copied from the source, not recomputed from
                            // RejectedQuantity and ProductionQuantity.
                            List<WorkOrderLastBatchRejectionDTO> list15 = new List<WorkOrderLastBatchRejectionDTO>();
                            if (DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray != null) {
                                for (int j = 0; j < DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray.Count; j++) {
                                    WorkOrderLastBatchRejectionDTO item13 = new WorkOrderLastBatchRejectionDTO {
                                        IndentId = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].IndentId,
                                        IndentDetailId = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].IndentDetailId,
                                        IndentDate = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].IndentDate,
                                        ItemId = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].ItemId,
                                        ProcessId = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].ProcessId,
                                        SKUId = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].SKUId,
                                        GoodQuantity = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].GoodQuantity,
                                        ProductionQuantity = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].ProductionQuantity,
                                        RejectedQuantity = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].RejectedQuantity,
                                        RejectionPercent = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].RejectionPercent,
                                        PrevIndentNumber = DocumentIndentDTO[num].IndentDetailArray[i].WorkOrderLastBatchRejectionArray[j].PrevIndentNumber
                                    };
                                    list15.Add(item13);
                                }
                                item3.WorkOrderLastBatchRejectionArray = list15;
                            }
                            // The detail is appended only after all its nested arrays are
                            // attached, so the order of list2 matches the order of the source
                            // IndentDetailArray.
                            list2.Add(item3);
                        }
                    }
                    // Set on every indent; it is empty when the source had no detail array.
                    item.IndentDetailArray = list2;
                    // Appended after the header and all details are complete, so the result keeps
                    // the input order.
                    collection.Add(item);
                }
                // Returned only after every indent has been mapped.
                return collection;
            } catch (Exception ex) {
                // Rethrows the caught exception to the caller; nothing is logged or wrapped here.
                throw ex;
            }
        }
    }
}
