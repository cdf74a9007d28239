/*
 * Builds and runs a register query over MMHead document headers and returns the rows as a list of
 * MMHeadDTO. GetMMHeadRegister writes one HQL statement that selects header fields alongside the
 * codes and names of their linked records. It passes that statement through ApplyMMHeadRegister
 * twice, first with the caller's criteria and then with the login's user criteria.
 * ApplyMMHeadRegister maps criteria keys to HQL paths and hands the work to
 * CommonFunctionFrameDAL.ApplyCriteria. The finished string goes to GenericNhibernateFrameDAL for
 * execution, and neither method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        #region GetMMHeadRegister
        /// <summary>
        /// Returns one MMHeadDTO per matching header, with criteria from both CriteriaDTO and
        /// LoginDTO.UserCriteriaDTO narrowing the result. A null LoginDTO throws a
        /// NullReferenceException at the second criteria call, because its UserCriteriaDTO is read
        /// there.
        /// </summary>
        public List<DTO.MMHead.MMHeadDTO> GetMMHeadRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A fresh data-access object is created on each call and dropped in the finally block,
            // so concurrent calls share nothing through this method.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                // The whitespace placeholder is overwritten on the next line, so only the assigned
                // query text is ever used.
                string HQL = " ";
                // Joins are written as where-clause equalities over a comma-separated from list,
                // so each one acts as an inner join. A header whose Vehicle, Driver, Allocation or
                // any other listed reference does not match a row is left out of the register
                // entirely. Country, the two ports, Merchandiser, ParameterSet and the
                // created/modified users are joined but never selected, so they only filter rows.
                // Some columns are selected twice under a plain and a "Name" alias (ModeOfPayment,
                // IsAccountPost, ShipmentType, ModeOfDelivery), and both aliases carry the same
                // stored value. The where clause starts with 1=1, which is always true, so it
                // stays valid whatever conditions follow. The party branch must belong to the same
                // party as the header, because it is checked against both mmhead.Party and party.
                HQL = @"Select 
               mmhead.Id as DocumentId,

               mmhead.BizTransactionType.Id as BizTransactionTypeId,
               biztransactiontype.Code as BizTransactionTypeCode,
               biztransactiontype.Name as BizTransactionTypeName,
               biztransactiontype.BIZTransactionTypeClassId as BizTransactionClassId,
               biztransactionclass.Code as BizTransactionClassCode,
               biztransactionclass.Name as BizTransactionClassName,
               biztransactiontype.BIZTransactionTypeSubClassId as BizTransactionSubClassId,
               biztransactionsubclass.Code as BizTransactionSubClassCode,
               biztransactionsubclass.Name as BizTransactionSubClassName,
            

         
               mmhead.OU.Id as OUId,
               organizationunit.Code as OUCode,
               organizationunit.Name as OUName,
               organizationunit.ShortName as OUShortName,
            

           
               company.Code as CompanyCode,
               company.Name as CompanyName,
               company.ShortName as CompanyShortName,
            

            
               branch.Code as BranchCode,
               branch.Name as BranchName,
               branch.ShortName as BranchShortName,
           

          
               division.Code as DivisionCode,
               division.Name as DivisionName,
               division.ShortName as DivisionShortName,
           

               mmhead.Date as DocumentDate,
               mmhead.Number as DocumentNumber,
               mmhead.ReferenceNumber as ReferenceNumber,
               mmhead.ReferenceDate as ReferenceDate,

          
               mmhead.Party.Id as PartyId,
               party.Code as PartyCode,
               party.Name as PartyName,
               party.ShortName as PartyShortName,
    

          
               mmhead.PartyBranch.Id as PartyBranchId,
               partybranch.Code as PartyBranchCode,
               partybranch.Name as PartyBranchName,
               partybranch.ShortName as PartyBranchShortName,
        

             
               mmhead.PartyAgent.Id as PartyAgentId,
               partyagent.Code as PartyAgentCode,
               partyagent.Name as PartyAgentName,
               partyagent.ShortName as PartyAgentShortName,
           

           
               mmhead.Store.Id as StoreId,
               store.Code as StoreCode,
               store.Name as StoreName,
               mmhead.FromStore.Id as FromStoreId,
               fromstore.Code as FromStoreCode,
               fromstore.Name as FromStoreName,
               mmhead.ToStore.Id as ToStoreId,
               tostore.Code as ToStoreCode,
               tostore.Name as ToStoreName,
            

          
               mmhead.Department.Id as DepartmentId,
               department.Code as DepartmentCode,
               department.Name as DepartmentName,
            

             
               mmhead.Allocation.Id as AllocationId,
               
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

           
               mmhead.Currency.Id as CurrencyId,
               currency.Code as CurrencyCode,
               currency.Name as CurrencyName,
               currency.Symbol as CurrencySymbol,
               currency.Full as CurrencyFull,
               currency.CurrencyDecimal as CurrencyDecimal,
               mmhead.CurrencyConversion as CurrencyConversion,
    

           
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

           
               mmhead.PaymentTerm.Id as PaymentTermId,
               paymentterm.Code as PaymentTermCode,
               paymentterm.Name as PaymentTermName,
               mmhead.PaymentTermsRemarks as PaymentTermsRemarks,
   

               mmhead.ModeOfPayment as ModeOfPayment,
               mmhead.ModeOfPayment as ModeOfPaymentName, 
               mmhead.Remarks as Reamrks,

           
               mmhead.Incharge.Id as InchargeId,
               user.Code as InchargeCode,
               user.Name as InchargeName,
          

                mmhead.SpecialInstruction as SpecialInstruction,
                mmhead.IsAccountPost as IsAccountPost,
                mmhead.IsAccountPost as IsAccountPostName,   

           
                mmhead.TaxTransactionType.Id as TaxTransactionTypeId,
                taxtransactiontype.Code as TaxTransactionTypeCode,
                taxtransactiontype.Name as TaxTransactionTypeName,
                mmhead.DutyTransactionType.Id as DutyTransactionTypeId,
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
            

             
                mmhead.ModeOfDelivery as ModeOfDelivery,
                mmhead.ModeOfDelivery as ModeOfDeliveryName ,
                mmhead.DeliveryTerms as DeliveryTerms 
 
         

             from 
               MMHead mmhead,BIZTransactionType biztransactiontype,BIZTransactionClass biztransactionclass,BIZTransactionSubClass biztransactionsubclass, 
               OrganizationUnit organizationunit,Company company,Branch branch,Division division,Party party,PartyBranch partybranch,
               Party partyagent,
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
               and mmhead.PartyBranch.Id = partybranch.Id
               and partybranch.PartyBranchParty.Id = mmhead.Party.Id
               and partybranch.PartyBranchParty.Id = party.Id
               and mmhead.Party.Id = party.Id
               and mmhead.PartyAgent.Id = partyagent.Id
               and mmhead.Store.Id = store.Id
               and mmhead.FromStore.Id = fromstore.Id
               and mmhead.ToStore.Id = tostore.Id
               and mmhead.Department.Id = department.Id
               and mmhead.Allocation.Id = allocation.Id
               and allocation.AllocationType.Id = allocationtype.Id
               and mmhead.Currency.Id = currency.Id
               and mmhead.PaymentTerm.Id = paymentterm.Id
               and mmhead.Incharge.Id = user.Id
               and mmhead.Vehicle.Id = vehicle.Id
               and mmhead.Driver.Id = driver.Id
               and mmhead.Country.Id = country.Id
               and mmhead.FromPort.Id = fromport.Id
               and mmhead.ToPort.Id = toport.Id
               and mmhead.Merchandiser.Id = merchandiser.Id
               and mmhead.ParameterSet.Id = parameterset.Id
               and mmhead.TaxTransactionType.Id = taxtransactiontype.Id
               and mmhead.DutyTransactionType.Id = dutytransactiontype.Id
               and mmhead.CreatedById = createdby.Id
               and mmhead.ModifiedById = modifiedby.Id  
";

                // The request's own filters are appended first. ApplyMMHeadRegister returns the
                // string unchanged when the criteria object is null, so the call is harmless when
                // there are none.
                HQL = ApplyMMHeadRegister(HQL, CriteriaDTO, LoginDTO);
                // The login's user-level criteria are appended after the request's, so both sets
                // of conditions must hold. For example, a request for PartyId 5 from a user
                // limited to OUId 2 returns only party-5 documents in unit 2.
                HQL = ApplyMMHeadRegister(HQL, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The generic DAL runs the assembled HQL and maps each row to MMHeadDTO through
                // the type argument. The three trailing arguments are passed exactly as given
                // here.
                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<DTO.MMHead.MMHeadDTO>
                    (HQL, LoginDTO, -1, -1, null);
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
            finally
            {
                // The finally block runs after the return value has already been produced, so
                // clearing the reference here does not affect what the caller receives.
                GenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Appends conditions built from CriteriaDTO to the given HQL and returns the result. The
        /// input string comes back untouched when CriteriaDTO is null. The paths used assume the
        /// query names the header alias mmhead and the allocation alias allocation, as
        /// GetMMHeadRegister's query does.
        /// </summary>
        public string ApplyMMHeadRegister(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new helper is created for each call, so ApplyMMHeadRegister holds no state between
            // its two uses in GetMMHeadRegister.
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            try
            {
                // Without this check the user-criteria call would pass a null object on to
                // ApplyCriteria whenever a login has no user criteria.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria key (first column) with the HQL expression it
                    // filters (second column). Adding a new filterable field means adding a row
                    // here and keeping its path valid in the caller's query. AllocationTypeId
                    // points at the allocation alias rather than at a path through mmhead, so it
                    // only works in queries that declare that alias. PeriodFromDate and
                    // PeriodToDate both point at mmhead.Date, so a period constrains the single
                    // document date column from both ends. Paths such as
                    // BizTransactionType.BIZTransaction.Id, PartyContact.Id and SubLedgerLink.Id
                    // go through mmhead's own associations and do not need an alias in the from
                    // list.
                    string[,] strApplyCriteria = new string[,]
                      {
                        {"DocumentId","mmhead.Id"},
                        {"Number","mmhead.Number"},
                        {"BizTransactionId","mmhead.BizTransactionType.BIZTransaction.Id"},
                        {"BizTransactionTypeId","mmhead.BizTransactionType.Id"},
                        {"BizTransactionClassId","mmhead.BizTransactionType.BIZTransactionTypeClassId"},
                        {"BizTransactionSubClassId","mmhead.BizTransactionType.BIZTransactionTypeSubClassId"},
                        {"Status","mmhead.Status"},
                        {"PartyId","mmhead.Party.Id"},
                        {"PartyName","mmhead.Party.Name"},
                        {"OUId","mmhead.OU.Id"},
                        {"ReferenceNumber","mmhead.ReferenceNumber"},
                        {"PartyContactId","mmhead.PartyContact.Id"},
                        {"PartyAgentId","mmhead.PartyAgent.Id"},
                        {"SubLedgerLinkId","mmhead.SubLedgerLink.Id"},
                        {"StoreId","mmhead.Store.Id"},
                        {"FromStoreId","mmhead.FromStore.Id"},
                        {"ToStoreId","mmhead.ToStore.Id"},
                        {"DepartmentId","mmhead.Department.Id"},
                        {"CurrencyId","mmhead.Currency.Id"},
                        {"InchargeId","mmhead.Incharge.Id"},
                        {"CountryId","mmhead.Country.Id"},                        
                        {"MerchandiserName","mmhead.Merchandiser.Name"},
                        {"MerchandiserId","mmhead.Merchandiser.Id"},
                        {"ParameterSetId","mmhead.ParameterSet.Id"},
                        {"PartyBranch","mmhead.PartyBranch.Id"},
                        {"PartyBranchName","mmhead.PartyBranch.Name"},
                        {"AllocationId","mmhead.Allocation.Id"},
                        {"AllocationTypeId","allocation.AllocationType.Id"},
                        {"TaxTransactionTypeId","mmhead.TaxTransactionTypeId"},
                        {"DutyTransactionTypeId","mmhead.DutyTransactionTypeId"},
                        {"PeriodFromDate","mmhead.Date"},
                        {"PeriodToDate","mmhead.Date"},
                      };
                    // The pair table, the criteria and the login are passed to the shared helper,
                    // and its returned string replaces Hql, so the conditions it builds end up in
                    // the query that is returned.
                    Hql = Common.ApplyCriteria(Hql, strApplyCriteria, CriteriaDTO, LoginDTO);
                }
                // The same string variable is returned whether or not criteria were applied, so
                // callers can chain this method safely, as GetMMHeadRegister does.
                return Hql;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
            finally
            {
                // Releases the helper reference once the method finishes, whichever way it exits.
                Common = null;
            }
        }
        #endregion
    }
}
