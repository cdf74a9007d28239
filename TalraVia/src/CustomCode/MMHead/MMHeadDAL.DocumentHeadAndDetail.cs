/*
 * Reads document heads and their lines through HQL. GetMMHeadDocument builds one flat query that
 * pairs each head with forty-three aliased entities. It filters that query twice through
 * ApplyMMHeadDocument, first with the caller's criteria and then with the criteria held on the
 * login, and runs it through an NHibernate-backed frame DAL as a list of MMHeadDTO.
 * GetMMDetailDocument is independent of the criteria path: it binds an inclusive head-id range
 * into its own query and returns the lines as MMDetailDTO. The TRACE symbol defined here compiles
 * in this file's calls to methods marked Conditional("TRACE").
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using System.Diagnostics;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// Builds the head query, narrows it with two criteria sets and runs it. LoginDTO must not
        /// be null, because its UserCriteriaDTO is read before the query runs. CriteriaDTO may be
        /// null, and then only the login's criteria narrow the result. If both criteria objects are
        /// null, the text keeps no filter beyond its join conditions, so every head whose
        /// referenced records all exist comes back.
        /// </summary>
        public List<MMHeadDTO> GetMMHeadDocument(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Created per call and released in the finally block, so no frame DAL instance is
            // shared between calls or with GetMMDetailDocument.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try {
                string Hql = " ";
                // The from clause lists entities side by side and the where clause pairs them by
                // id, so they act as inner joins: a head whose Vehicle, Driver, ports or any other
                // referenced id is null or unmatched yields no row. The OU and party-branch
                // addresses match on ObjectTypeId plus ObjectId, not a reference, so two matching
                // address rows give two rows for one head. The branch must also belong to the
                // head's party. Columns aliased with a Name suffix repeat the raw field, and no
                // text lookup happens here.
                Hql = @"Select 
               mmhead.Id as DocumentId,

            -- BizTransactionType
               mmhead.BizTransactionType.Id as BizTransactionTypeId,
               biztransactiontype.Code as BizTransactionTypeCode,
               biztransactiontype.Name as BizTransactionTypeName,
               biztransactiontype.BIZTransactionTypeClassId as BizTransactionClassId,
               biztransactionclass.Code as BizTransactionClassCode,
               biztransactionclass.Name as BizTransactionClassName,
               biztransactiontype.BIZTransactionTypeSubClassId as BizTransactionSubClassId,
               biztransactionsubclass.Code as BizTransactionSubClassCode,
               biztransactionsubclass.Name as BizTransactionSubClassName,
           

            -- OU
               mmhead.OU.Id as OUId,
               organizationunit.Code as OUCode,
               organizationunit.Name as OUName,
               organizationunit.ShortName as OUShortName,
            

            -- Company
               company.Code as CompanyCode,
               company.Name as CompanyName,
               company.ShortName as CompanyShortName,
           

            -- Branch
               branch.Code as BranchCode,
               branch.Name as BranchName,
               branch.ShortName as BranchShortName,
          

            -- Division
               division.Code as DivisionCode,
               division.Name as DivisionName,
               division.ShortName as DivisionShortName,
          

            -- OrganizationUnitAddress
               ouaddress.Line1 as OUAddressLine1,
               ouaddress.Line2 as OUAddressLine2,
               ouaddress.Line3 as OUAddressLine3,
               ouaddress.Line4 as OUAddressLine4,
               ouaddress.Line5 as OUAddressLine5,
               ouaddress.ZipCode as OUAddressZipCode,
               oucity.Code as OUAddressCityCode,
               oucity.Name as OUAddressCityName,
               oucountry.Code as OUAddressCountryCode,
               oucountry.Name as OUAddressCountryName,
               ouaddress.Phone as OUAddressPhone,
               ouaddress.Mobile as OUAddressMobile,
               ouaddress.Fax as OUAddressFax,
               ouaddress.Web as OUAddressWeb,
            

               mmhead.Date as DocumentDate,
               mmhead.Number as DocumentNumber,
               mmhead.ReferenceNumber as ReferenceNumber,
               mmhead.ReferenceDate as ReferenceDate,

            -- Party
               mmhead.Party.Id as PartyId,
               party.Code as PartyCode,
               party.Name as PartyName,
               party.ShortName as PartyShortName,
          

            -- PartyBranch
               mmhead.PartyBranch.Id as PartyBranchId,
               partybranch.Code as PartyBranchCode,
               partybranch.Name as PartyBranchName,
               partybranch.ShortName as PartyBranchShortName,
        

            -- PartyBranchAddress
               partybranchaddress.Line1 as PartyBranchAddressLine1,
               partybranchaddress.Line2 as PartyBranchAddressLine2,
               partybranchaddress.Line3 as PartyBranchAddressLine3,
               partybranchaddress.Line4 as PartyBranchAddressLine4,
               partybranchaddress.Line5 as PartyBranchAddressLine5,
               partybranchaddress.ZipCode as PartyBranchAddressZipCode,
               partybranchcity.Code as PartyBranchAddressCityCode,
               partybranchcity.Name as PartyBranchAddressCityName,
               partybranchcountry.Code as PartyBranchAddressCountryCode,
               partybranchcountry.Name as PartyBranchAddressCountryName,
               partybranchaddress.Phone as PartyBranchAddressPhone,
               partybranchaddress.Mobile as PartyBranchAddressMobile,
               partybranchaddress.Fax as PartyBranchAddressFax,
               partybranchaddress.Web as PartyBranchAddressWeb,
         

            -- PartyAgent
               mmhead.PartyAgent.Id as PartyAgentId,
               partyagent.Code as PartyAgentCode,
               partyagent.Name as PartyAgentName,
               partyagent.ShortName as PartyAgentShortName,
          

            -- PartyContact
               mmhead.PartyContact.Id as PartyContactPersonId,
               contact.Salutation as PartyContactPersonSalutation,
               contact.Name as PartyContactPersonName,
               contact.FirstName as PartyContactPersonFirstName,
               contact.MiddleName as PartyContactPersonMiddleName,
               contact.LastName as PartyContactPersonLastName,
               contact.Sex as PartyContactPersonSex,
               contact.Dob as PartyContactPersonDob,
            

            -- BillToAddress
               mmhead.BillToAddress.Id as BillToAddressId,
               billtoaddress.Line1 as BillToAddressLine1,
               billtoaddress.Line2 as BillToAddressLine2,
               billtoaddress.Line3 as BillToAddressLine3,
               billtoaddress.Line4 as BillToAddressLine4,
               billtoaddress.Line5 as BillToAddressLine5,
               billtoaddress.ZipCode as BillToAddressZipCode,
               billtocity.Code as BillToAddressCityCode,
               billtocity.Name as BillToAddressCityName,
               billtocountry.Code as BillToAddressCountryCode,
               billtocountry.Name as BillToAddressCountryName,
               billtoaddress.Phone as BillToAddressPhone,
               billtoaddress.Mobile as BillToAddressMobile,
               billtoaddress.Fax as BillToAddressFax,
               billtoaddress.Web as BillToAddressWeb,
          

            -- ShipToAddress
               mmhead.ShipToAddress.Id as ShipToAddressId,
               shiptoaddress.Line1 as ShipToAddressLine1,
               shiptoaddress.Line2 as ShipToAddressLine2,
               shiptoaddress.Line3 as ShipToAddressLine3,
               shiptoaddress.Line4 as ShipToAddressLine4,
               shiptoaddress.Line5 as ShipToAddressLine5,
               shiptoaddress.ZipCode as ShipToAddressZipCode,
               shiptocity.Code as ShipToAddressCityCode,
               shiptocity.Name as ShipToAddressCityName,
               shiptocountry.Code as ShipToAddressCountryCode,
               shiptocountry.Name as ShipToAddressCountryName,
               shiptoaddress.Phone as ShipToAddressPhone,
               shiptoaddress.Mobile as ShipToAddressMobile,
               shiptoaddress.Fax as ShipToAddressFax,
               shiptoaddress.Web as ShipToAddressWeb,
        

            -- Store
               mmhead.Store.Id as StoreId,
               store.Code as StoreCode,
               store.Name as StoreName,
               mmhead.FromStore.Id as FromStoreId,
               fromstore.Code as FromStoreCode,
               fromstore.Name as FromStoreName,
               mmhead.ToStore.Id as ToStoreId,
               tostore.Code as ToStoreCode,
               tostore.Name as ToStoreName,
        

            -- Department
               mmhead.Department.Id as DepartmentId,
               department.Code as DepartmentCode,
               department.Name as DepartmentName,
     

            -- Allocation
               mmhead.Allocation.Id as AllocationId,
               allocation.Code as AllocationCode,
               allocation.Name as AllocationName,
               allocation.AllocationType.Id as AllocationTypeId,
               allocationtype.Code as AllocationTypeCode,
               allocationtype.Name as AllocationTypeName,
        

               mmhead.TotalQuantity as TotalQuantity,
               mmhead.TotalPacks as TotalPacks,
               mmhead.TotalItemBasicValue as TotalItemBasicValue,
               mmhead.TotalItemAmountPlus as TotalItemAmountPlus,
               mmhead.TotalItemAmountMinus as TotalItemAmountMinus,
               mmhead.TotalOtherAmountPlus as TotalOtherAmountPlus,
               mmhead.TotalOtherAmountMinus as TotalOtherAmountMinus,
               mmhead.TotalNetValue as TotalNetValue,
               mmhead.RoundOff as RoundOff,
               mmhead.Value as Value,
               mmhead.CostValue as CostValue, 
               mmhead.RealisationValue as RealisationValue, 

            -- Currency
               mmhead.Currency.Id as CurrencyId,
               currency.Code as CurrencyCode,
               currency.Name as CurrencyName,
               currency.Symbol as CurrencySymbol,
               currency.Full as CurrencyFull,
               currency.CurrencyDecimal as CurrencyDecimal,
               mmhead.CurrencyConversion as CurrencyConversion,
         

            -- FC
               mmhead.TotalItemBasicValueFC as TotalItemBasicValueFC,
               mmhead.TotalItemAmountPlusFC as TotalItemAmountPlusFC,
               mmhead.TotalItemAmountMinusFC as TotalItemAmountMinusFC,
               mmhead.TotalOtherAmountPlusFC as TotalOtherAmountPlusFC,
               mmhead.TotalOtherAmountMinusFC as TotalOtherAmountMinusFC,
               mmhead.TotalNetValueFC as TotalNetValueFC,
               mmhead.RoundOffFC as RoundOffFC,
               mmhead.ValueFC as ValueFC, 
            

               mmhead.TotalGrossWeight as TotalGrossWeight,
               mmhead.TotalTareWeight as TotalTareWeight,
               mmhead.TotalNetWeight as TotalNetWeight,
               mmhead.NoOfOrginalCopy as NoOfOrginalCopy,
               mmhead.NoOfCopyTaken as NoOfCopyTaken,

            -- PaymentTerm
               mmhead.PaymentTermsId as PaymentTermId,
               paymentterm.Code as PaymentTermCode,
               paymentterm.Name as PaymentTermName,
               mmhead.PaymentTermsRemarks as PaymentTermsRemarks,
           

               mmhead.ModeOfPayment as ModeOfPayment,
               mmhead.ModeOfPayment as ModeOfPaymentName,
               mmhead.Remarks as Reamrks,

            -- Incharge
               mmhead.Incharge.Id as InchargeId,
               user.Code as InchargeCode,
               user.Name as InchargeName,
        

                mmhead.SpecialInstruction as SpecialInstruction,
                mmhead.IsAccountPost as IsAccountPost,
                mmhead.IsAccountPost as IsAccountPostName,   

            -- TransactionType
                mmhead.TaxTransactionTypeId as TaxTransactionTypeId,
                taxtransactiontype.Code as TaxTransactionTypeCode,
                taxtransactiontype.Name as TaxTransactionTypeName,
                mmhead.DutyTransactionTypeId as DutyTransactionTypeId,
                dutytransactiontype.Code as DutyTransactionTypeCode,
                dutytransactiontype.Name as DutyTransactionTypeName,
           

                mmhead.ShipmentType as ShipmentType,
                mmhead.ShipmentType as ShipmentTypeName,

          
                mmhead.Vehicle.Id as VehicleId,
                vehicle.Number as VehicleNumber,
                mmhead.VehicleEmptyWeight as VehicleEmptyWeight,
                mmhead.VehicleLoadWeight as VehicleLoadWeight,
                mmhead.VehicleNetWeight as VehicleNetWeight,
                mmhead.Driver.Id as DriverId,
                driver.Code as DriverCode,
                driver.Name as DriverName,
      

            -- Delivery
                mmhead.ModeOfDelivery as ModeOfDelivery,
                mmhead.ModeOfDelivery as ModeOfDeliveryName,
                mmhead.DeliveryTerms as DeliveryTerms,
                mmhead.DeliveryInstructions as DeliveryInstructions,        

                mmhead.LRNumber as LRNumber,
                mmhead.LRDate as LRDate,
                mmhead.TripId as TripId,  
                mmhead.CounterSessionId as CounterSessionId,  
                mmhead.IsCapitalUse as IsCapitalUse,
                mmhead.IsCapitalUse as IsCapitalUseName ,
                mmhead.Nature as Nature,  
                mmhead.Nature as NatureName,  

            -- Country
                mmhead.Country.Id as CountryId,
                country.Code as CountryCode,
                country.Name as CountryName,

            -- Port
                mmhead.FromPort.Id as FromPortId,
                fromport.Name as FromPortName,
                mmhead.ToPort.Id as ToPortId,
                toport.Name as ToPortName,

            -- Merchandiser
                mmhead.Merchandiser.Id as MerchandiserId,
                merchandiser.Code as MerchandiserCode,
                merchandiser.Name as MerchandiserName,

            -- ParameterSet
                mmhead.ParameterSet.Id as ParameterSetId,
                parameterset.Code as ParameterSetCode,
                parameterset.Name as ParameterSetName,

                mmhead.Season as Season,
                mmhead.DocumentChargesId as DocumentChargesId,

            -- Standard
                mmhead.CreatedById as CreatedById,
                createdby.Code as CreatedByCode,
                createdby.Name as CreatedByName,
                mmhead.CreatedOn as CreatedOn,
                mmhead.ModifiedById as ModifiedById,
                modifiedby.Code as ModifiedByCode,
                modifiedby.Name as ModifiedByName,
                mmhead.ModifiedOn as ModifiedOn,

            -- Base
               mmhead.Status as Status,
               mmhead.Status as StatusName, 
               mmhead.Version as Version
            

             from 
               MMHead mmhead,BIZTransactionType biztransactiontype,BIZTransactionClass biztransactionclass,BIZTransactionSubClass biztransactionsubclass, 
               OrganizationUnit organizationunit,Company company,Branch branch,Division division,Party party,PartyBranch partybranch,
               Address ouaddress,City oucity,Country oucountry,
               Address partybranchaddress,City partybranchcity,Country partybranchcountry,
               Party partyagent,
               Contact contact,Address billtoaddress,City billtocity,Country billtocountry,
               Address shiptoaddress,City shiptocity,Country shiptocountry,
               Store store,Store fromstore,Store tostore,
               Department department,MAllocation allocation,AllocationType allocationtype,
               Currency currency,PaymentTerm paymentterm,User user,
               Vehicle vehicle,User driver,Country country,
               Port fromport,Port toport,
               User merchandiser,ParameterSet parameterset,
               TransactionType taxtransactiontype,TransactionType dutytransactiontype,
               User createdby, User modifiedby
             where 1=1
               and mmhead.BizTransactionType.Id = biztransactiontype.Id
               and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id
               and biztransactiontype.BIZTransactionTypeSubClassId = biztransactionsubclass.Id
               and mmhead.OU.Id = organizationunit.Id
               and organizationunit.Company.Id = company.Id
               and organizationunit.Branch.Id = branch.Id
               and organizationunit.Division.Id = division.Id
               and ouaddress.ObjectTypeId = -1899999977 
               and ouaddress.ObjectId = organizationunit.Id
               and ouaddress.City.Id = oucity.Id
               and ouaddress.Country.Id = oucountry.Id
               and mmhead.PartyBranch.Id = partybranch.Id
               and partybranch.PartyBranchParty.Id = mmhead.Party.Id
               and partybranch.PartyBranchParty.Id = party.Id
               and mmhead.Party.Id = party.Id
               and partybranchaddress.ObjectTypeId = -1899999839 
               and partybranchaddress.ObjectId = partybranch.Id
               and partybranchaddress.City.Id = partybranchcity.Id
               and partybranchaddress.Country.Id = partybranchcountry.Id
               and mmhead.PartyAgent.Id = partyagent.Id
               and mmhead.PartyContact.Id = contact.Id
               and mmhead.BillToAddress.Id = billtoaddress.Id
               and billtoaddress.City.Id = billtocity.Id
               and billtoaddress.Country.Id = billtocountry.Id
               and mmhead.ShipToAddress.Id = shiptoaddress.Id
               and shiptoaddress.City.Id = shiptocity.Id
               and shiptoaddress.Country.Id = shiptocountry.Id
               and mmhead.Store.Id = store.Id
               and mmhead.FromStore.Id = fromstore.Id
               and mmhead.ToStore.Id = tostore.Id
               and mmhead.Department.Id = department.Id
               and mmhead.Allocation.Id = allocation.Id
               and allocation.AllocationType.Id = allocationtype.Id
               and mmhead.Currency.Id = currency.Id
               and mmhead.PaymentTermsId = paymentterm.Id
               and mmhead.Incharge.Id = user.Id
               and mmhead.Vehicle.Id = vehicle.Id
               and mmhead.Driver.Id = driver.Id
               and mmhead.Country.Id = country.Id
               and mmhead.FromPort.Id = fromport.Id
               and mmhead.ToPort.Id = toport.Id
               and mmhead.Merchandiser.Id = merchandiser.Id
               and mmhead.ParameterSet.Id = parameterset.Id
               and mmhead.TaxTransactionTypeId = taxtransactiontype.Id
               and mmhead.DutyTransactionTypeId = dutytransactiontype.Id
               and mmhead.CreatedById = createdby.Id
               and mmhead.ModifiedById = modifiedby.Id 
";

                // First pass, using the caller's criteria; a null CriteriaDTO leaves the text
                // exactly as built above.
                Hql = ApplyMMHeadDocument(Hql, CriteriaDTO, LoginDTO);
                // Second pass over the already filtered text, using the criteria held on the login
                // and the same field map. Any name mapped in ApplyMMHeadDocument can therefore be
                // restricted from either side, and both restrictions end up in the final text. A
                // null UserCriteriaDTO leaves the text as the first pass produced it.
                Hql = ApplyMMHeadDocument(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Runs the finished text through the frame DAL with the login, -1 twice and a null
                // last argument, and returns its list typed as MMHeadDTO. The select aliases are
                // the only names the result columns carry, so renaming an alias changes the column
                // name handed to this call.
                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MMHeadDTO>(Hql, LoginDTO, -1, -1, null);
            }
            catch (Exception e) {
                // Any failure from filtering or from running the query reaches the caller as the
                // same exception object; nothing is logged, wrapped or retried here.
                throw e;
            }
            finally {
                // Runs on success and failure alike and only drops the local reference, after the
                // result has already been produced or the exception raised.
                GenericFrameDAL = null;
            }

        }
        /// <summary>
        /// Narrows a head query with one criteria object. It returns Hql unchanged when CriteriaDTO
        /// is null, and otherwise whatever ApplyCriteria returns for the field map below. The map's
        /// paths are rooted at the aliases mmhead and allocation, so the text passed in has to
        /// declare both. The head query in GetMMHeadDocument does; the detail query declares mmhead
        /// but not allocation.
        /// </summary>
        public string ApplyMMHeadDocument(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new helper per call, released in the finally block whether or not filtering
            // succeeds.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try {

                // Null criteria mean no filter, so the method then works as a pass-through. This
                // is what lets GetMMHeadDocument call it unconditionally with a login that carries
                // no UserCriteriaDTO.
                if (CriteriaDTO != null) {
                    string[,] fields = {{"FromDocumentId", "mmhead.Id"}
                                        ,{"ToDocumentId", "mmhead.Id"}
                                        ,{"Number", "mmhead.Number" }
                                        ,{"BizTransactionId", "mmhead.BizTransactionType.BIZTransaction.Id" }
                                        ,{"BizTransactionTypeId", "mmhead.BizTransactionType.Id" }
                                        ,{"BizTransactionClassId", "mmhead.BizTransactionType.BIZTransactionTypeClassId" }
                                        ,{"BizTransactionSubClassId", "mmhead.BizTransactionType.BIZTransactionTypeSubClassId" }
                                        ,{"Status", "mmhead.Status" }
                                        ,{"PartyId", "mmhead.Party.Id" }
                                        ,{"PartyName", "mmhead.Party.Name" }
                                        ,{"OUId","mmhead.OU.Id"}
                                        ,{"ReferenceNumber", "mmhead.ReferenceNumber"}
                                        ,{"PartyContactId","mmhead.PartyContact.Id"}
                                        ,{"PartyAgentId","mmhead.PartyAgent.Id"}
                                        ,{"SubLedgerLinkId","mmhead.SubLedgerLink.Id"}
                                        ,{"StoreId","mmhead.Store.Id"}
                                        ,{"FromStoreId","mmhead.FromStore.Id"}
                                        ,{"ToStoreId","mmhead.ToStore.Id"}
                                        ,{"DepartmentId","mmhead.Department.Id"}
                                        ,{"CurrencyId","mmhead.Currency.Id"}
                                        ,{"InchargeId","mmhead.Incharge.Id"}
                                        ,{"CountryId","mmhead.Country.Id"}
                                        ,{"MerchandiserName","mmhead.Merchandiser.Name"}
                                        ,{"MerchandiserId","mmhead.Merchandiser.Id"}
                                        ,{"ParameterSetId","mmhead.ParameterSet.Id"}
                                        ,{"PartyBranch","mmhead.PartyBranch.Id"}
                                        ,{"PartyBranchName","mmhead.PartyBranch.Name"}
                                        ,{"AllocationId","mmhead.Allocation.Id"}
                                        ,{"AllocationTypeId","allocation.AllocationType.Id"}
                                        ,{"TaxTransactionTypeId","mmhead.TaxTransactionTypeId"}
                                        ,{"DutyTransactionTypeId","mmhead.DutyTransactionTypeId"}
                                        ,{"PeriodFromDate","mmhead.Date"}
                                        ,{"PeriodToDate","mmhead.Date"}
                                  };
                    // The returned string replaces Hql. Strings are immutable, so the caller's
                    // copy of the text is never changed in place; only the value returned from
                    // this method carries the filters.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, fields, CriteriaDTO, LoginDTO);
                }

                // Returns either the filtered text or, for null criteria, the text exactly as it
                // came in.
                return Hql;
            }
            catch (Exception e) {
                // Exceptions from ApplyCriteria go to the caller as the same object, with nothing
                // logged or wrapped.
                throw e;
            }
            finally {
                // Clears the local helper reference on both the success and the failure path.
                CommonFunctionFrameDAL = null;
            }
        }
        public List<MMDetailDTO> GetMMDetailDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO)
        {
            // Both helpers are per-call instances; the finally block releases them together.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try {
                string Hql = " ";
                Hql = @"Select 
               mmdetail.Id as DocumentDetailId,
               mmdetail.Document.Id as DocumentId,
               mmdetail.SlNo as SlNo,
        -- Item
               mmdetail.Item.Id as ItemId,
               item.Code as ItemCode,
               item.Name as ItemName,
               item.ShortName as ShortName,
               item.Description as Description,
               item.CatalogueNumber as CatalogueNumber,
               item.DrawingNumber as DrawingNumber,
  
        -- SKU
               mmdetail.SKU.Id as SKUId,
               sku.Code as SKUCode,
               sku.Name as SKUName,
               sku.Count.Id as CountId,
               count.Code as CountCode,
               count.Name as CountName,
               sku.Color.Id as ColorId,
               color.Code as ColorCode,
               color.Name as ColorName,
               sku.Process.Id as ProcessId,
               process.Code as ProcessCode,
               process.Name as ProcessName,
               sku.PricePoint as PricePoint,
               sku.Brand.Id as BrandId,
               itembrand.Code as BrandCode,
               itembrand.Name as BrandName,
               sku.StyleId as StyleId,
               sku.SizeId as SizeId,
               sku.Grade as Grade,
               sku.Season as Season,
               sku.Specs as Specs,
               sku.Reed as Reed,
               sku.Pick as Pick,
               sku.Ends as Ends,
               sku.Width as Width,
               sku.Height as Height,
               sku.SKULength as SKULength,
               sku.SKUWeight as SKUWeight,
               sku.Thickness as Thickness,


               mmdetail.ProductDescription  as ProductDescription,
               mmdetail.TransactionQuantity as TransactionQuantity,
               mmdetail.TransactionUOM.Id as TransactionUOMId,
               uom.Code as UOMCode,
               uom.Name as UOMName,
               mmdetail.ItemExcessType as ItemExcessType,
               mmdetail.ItemExcessTypeName as ItemExcessTypeName, 
               mmdetail.ItemExcessPercentage as ItemExcessPercentage,
               mmdetail.TransactionActualQuantity as TransactionActualQuantity,
               mmdetail.QuantityConversionType as QuantityConversionType,
               mmdetail.QuantityConversionTypeName as QuantityConversionTypeName, -- Enum of QuantityConversionType
               mmdetail.QuantityConversion as QuantityConversion,
               mmdetail.ActualQuantity as ActualQuantity,
               mmdetail.StockPostType as StockPostType,
               mmdetail.StockPostType as StockPostTypeName, -- Enum of StockPostType
               mmdetail.ItemPostedQuantity as ItemPostedQuantity,
               mmdetail.PackQuantity as PackQuantity,
               mmdetail.Pack.Id as PackId,
               pack.Code as PackCode,
               pack.Name as PackName,
               mmdetail.TransactionRate as TransactionRate,
               mmdetail.TransactionRateUOM.Id as TransactionRateUOMId,
               TransactionRateUOM.Code as TransactionRateUOMCode,
               TransactionRateUOM.Name as TransactionRateUOMName,
               mmdetail.RateConversionType as RateConversionType,
               mmdetail.RateConversionType as RateConversionTypeName, -- Enum of RateConversionType
               mmdetail.RateConversion as RateConversion,
               mmdetail.RateFC as RateFC,
               mmdetail.TransactionCurrency.Id as TransactionCurrencyId,
               currency.Code as TransactionCurrencyCode,
               currency.Name as TransactionCurrencyName,
               mmdetail.TransactionCurrencyConversion as TransactionCurrencyConversion,
               mmdetail.Rate as Rate,
               mmdetail.DiscountPercentage as DiscountPercentage,
               mmdetail.DiscountAmount as DiscountAmount,
               mmdetail.ItemBasicCost as ItemBasicCost,
               mmdetail.ItemMinus as ItemMinus,
               mmdetail.ItemPlus as ItemPlus,
               mmdetail.ItemMotherMinus as ItemMotherMinus,
               mmdetail.ItemMotherPlus as ItemMotherPlus,
               mmdetail.ItemNetValue as ItemNetValue,
               mmdetail.ItemRealisationValue as ItemRealisationValue,
               mmdetail.ItemNetCost as ItemNetCost,
               mmdetail.ItemPostedCost as ItemPostedCost,
               mmdetail.Remarks as Remarks,
               mmdetail.Account.Id as AccountId,
               account.Code as AccountCode,
               account.Name as AccountName,
               account.ShortName as ShortName,
               mmdetail.KitType as KitType,
               mmdetail.KitType as KitTypeName, 
               mmdetail.KitId as KitId, 
               mmdetail.IsGeneratedLine as IsGeneratedLine,
               mmdetail.ItemGrossWeight as ItemGrossWeight,
               mmdetail.ItemBasicValue as ItemBasicValue,
               mmdetail.LoadingSlipId as LoadingSlipId,  
               mmdetail.GraceDays as GraceDays,
               mmdetail.RequiredDeliveryDate as RequiredDeliveryDate,
               mmdetail.PlanDeliveryDate as PlanDeliveryDate,
               mmdetail.RoutingId as RoutingId,
               routing.Code as RoutingCode,
               routing.Name as RoutingName,
               mmdetail.DetailChargesId as DetailChargesId

             from 
               MMDetail mmdetail,MMHead mmhead,
               Item item,SKU sku,Count count,Color color,ItemBrand itembrand,UOM uom,Pack pack,
               UOM TransactionRateUOM,Currency currency,Account account,
               Routing routing

             where 1=1
               and mmdetail.MMHead.Id = mmhead.Id
               and mmdetail.Item.Id = item.Id
               and mmdetail.SKU.Id = sku.Id
               and sku.Count.Id = count.Id
               and sku.Color.Id = color.Id
               and sku.Brand.Id = itembrand.Id
               and mmdetail.TransactionUOM.Id = uom.Id
               and mmdetail.Pack.Id = pack.Id
               and mmdetail.TransactionRateUOM.Id = TransactionRateUOM.Id
               and mmdetail.TransactionCurrency.Id = currency.Id
               and mmdetail.Account.Id =  account.Id
               and mmdetail.RoutingId = routing.Id
               and mmhead.Id >=:fromdocumentid
               and mmhead.Id <=:todocumentid  
";

                string[] ParamNames = { "fromdocumentid", "todocumentid" };
                object[] ParamValues = { FromDocumentId, ToDocumentId };
                // Hql is replaced by what ChangedByNamedParam returns for these names and values.
                // This step comes before the query runs, and the run call below passes null as its
                // last argument.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ParamNames, ParamValues);

                // Runs the bound query with the same -1, -1 and null arguments as the head query
                // and returns the list typed as MMDetailDTO.
                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MMDetailDTO>(Hql, LoginDTO, -1, -1, null);
            }
            catch (Exception e) {
                // Exceptions from binding or running the query reach the caller as the same
                // object.
                throw e;
            }
            finally {
                // Clears both local references on success and failure alike; the result has
                // already been returned or the exception raised by then.
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }

        }
    }
}
