/*
 * Builds and runs a margin report that splits item quantities and net values across the
 * sub-periods of stored period definitions, and returns the rows as JSON. MarginDetailReportPeriod
 * reads the attributes of a CriteriaDTO into local filter values and checks that the required ones
 * are present. It then picks one of two hand-written SQL texts by Type, adds optional filters, and
 * puts the values in through ChangedByNamedParam. Finally it runs the query with paging, rescales
 * each row by NumberConversion, serializes the list and commits. The three private helpers each
 * pair criteria field names with column paths for CommonFunctionFrameDAL.ApplyCriteria, in raw
 * SQL, HQL or period-query form.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Collections.Generic;
using Omu.ValueInjecter;
using System.Linq;
using TalraVia.DTO.Margin;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace Evrenia.MMBLL.Register
{
    public partial class RegisterBLL : IRegisterBLL
    {

        /// <summary>
        /// Adds criteria to a raw SQL text. The query must use the aliases head, biztype, bizclass,
        /// detail, Item, address and itemou, because the column expressions below refer to them. A
        /// null CriteriaDTO returns Sql unchanged.
        /// </summary>
        private string ApplyMarginCriteriaSQLNEW(string Sql,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new helper is made on each call and released in finally, so nothing is shared
            // between calls.
            ICommonFunctionFrameDAL GenericCommonFunction = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    // Each row pairs a criteria field name (column 0) with the SQL column
                    // expression given to ApplyCriteria for that field. PeriodFromDate and
                    // PeriodToDate both point at head.documentdate, so both date bounds fall on
                    // the same column. This raw-SQL map has 26 rows, including VendorId, VehicleId
                    // and KitType, which the HQL map lacks.
                    string[,] CriteriaArray = new string[,]{

                        {"PeriodFromDate","head.documentdate"},
                        {"PeriodToDate","head.documentdate"},
                        {"OUId","head.OUId"},
                        {"BizTransactionTypeId","biztype.BizTransactionTypeId"},
                        {"BizTransactionClassId","bizclass.BizTransactionClassId"},
                        {"BizTransactionSubClassId","biztype.BizTransactionSubClassId"},
                        {"BizTransactionId","biztype.BIZTransactionId"},
                        {"TaxTransactionTypeId","head.TaxTransactionTypeId"},
                        {"PartyId","head.PartyId"},
                        {"ItemId","detail.ItemId"},
                        {"ProcurmentInchargeId","Item.ProcurementInchargeId"},
                        {"InchargeId","head.InchargeId"},
                        {"CategoryId","Item.CategoryId"},
                        {"SubCategoryId","Item.SubCategoryId"},
                        {"BrandId","Item.ItemBrandId"},
                        {"GroupId","Item.ItemGroupId"},
                        {"CountryId","address.CountryId"},
                        {"CityId","address.CityId"},
                        {"AccountId","detail.AccountId"},
                        {"SkuId","detail.SKUId"} ,
                        {"MasterPlanMethod","itemou.MasterPlanMethod"},
                        {"RouteId","head.RouteId"},
                        {"AllocationId","head.AllocationId"},
                        {"VendorId","Item.EWVENDORID"},
                        {"VehicleId","head.VEHICLEID"},
                        {"KitType","detail.KITTYPE"}
                    };

                    // The text returned by ApplyCriteria replaces Sql. The caller gets it back
                    // through the return below.
                    Sql = GenericCommonFunction.ApplyCriteria(Sql, CriteriaArray, CriteriaDTO, LoginDTO);

                }

                return Sql;
            }
            catch (Exception e)
            {
                // Any failure from ApplyCriteria goes back to the caller.
                throw e;
            }
            finally
            {
                GenericCommonFunction = null;
            }
        }

        /// <summary>
        /// The HQL counterpart of ApplyMarginCriteriaSQLNEW. Its paths walk mapped entity
        /// properties (head.OU.Id, detail.Item.Category.Id) instead of foreign-key columns, so the
        /// HQL must declare the aliases head, biztype, bizclass, detail, address and itemou. A null
        /// CriteriaDTO returns Hql unchanged.
        /// </summary>
        private string ApplyMarginCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL GenericCommonFunction = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    // It has 23 rows, the same field names as the raw-SQL map up to AllocationId.
                    // Item attributes are reached through detail.Item, not through a separate item
                    // alias.
                    string[,] CriteriaArray = new string[,]{

                        {"PeriodFromDate","head.Date"},
                        {"PeriodToDate","head.Date"},
                        {"OUId","head.OU.Id"},
                        {"BizTransactionTypeId","biztype.Id"},
                        {"BizTransactionClassId","bizclass.Id"},
                        {"BizTransactionSubClassId","biztype.BIZTransactionTypeSubClassId"},
                        {"BizTransactionId","biztype.BIZTransaction.Id"},
                        {"TaxTransactionTypeId","head.TaxTransactionType.Id"},
                        {"PartyId","head.Party.Id"},
                        {"ItemId","detail.Item.Id"},
                        {"ProcurmentInchargeId","detail.Item.ProcurmentIncharge.Id"},
                        {"InchargeId","head.Incharge.Id"},
                        {"CategoryId","detail.Item.Category.Id"},
                        {"SubCategoryId","detail.Item.SubCategory.Id"},
                        {"BrandId","detail.Item.ItemBrand.Id"},
                        {"GroupId","detail.Item.ItemGroup.Id"},
                        {"CountryId","address.Country.Id"},
                        {"CityId","address.City.Id"},
                        {"AccountId","detail.Account.Id"},
                        {"SkuId","detail.SKU.Id"},
                        {"MasterPlanMethod","itemou.MasterPlanMethod"},
                        {"RouteId","head.Route.Id"},
                        {"AllocationId","head.Allocation.Id"}
                    };

                    // Hql is replaced by the criteria-applied text and returned below.
                    Hql = GenericCommonFunction.ApplyCriteria(Hql, CriteriaArray, CriteriaDTO, LoginDTO);

                }

                return Hql;   
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericCommonFunction = null;
            }
        }

        /// <summary>
        /// Type 1 gives item-level rows per sub-period. Any other Type adds party, city, country
        /// and incharge columns and requires both period dates. FirstNumber and MaxResult go
        /// unchanged to ExceuteSelectQuery for paging. The result is a JSON array of
        /// MarginDetailBasedPeriodDTO.
        /// </summary>
        public string MarginDetailReportPeriod(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cmnCommonFunction = new CommonFunctionFrameDAL();
            // Starts as null so that the catch block can tell whether a transaction object was
            // created before the failure.
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            IGenericFrameDAL GenericNHibernateFrameDAL = new GenericNhibernateFrameDAL();
            
            try
            {
                // Each filter starts at a value that means "not supplied". That is an empty string
                // for dates and OUId, and -1 for most ids, which controls whether a filter line is
                // appended later. PeriodId, NumberConversion and AccountId start at 0 instead.
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string OUId = "";
                int PeriodId = 0;
                int AreaType = -1;
                int NumberConversion = 0;
                int ItemId = -1;
                int BizTransactionTypeId = -1;
                int BizTransactionClassId = -1;
                int CategoryId = -1;
                int BrandId = -1;
                int GroupId = -1;
                int PeriodType = -1;
                int SubCategoryId = -1;
                int AccountId = 0;
                int PartyId = -1;
                int InchargeId = -1;
                int CityId =-1;

                // A missing criteria object stops the report with NotFoundException before any SQL
                // is built.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Scans every attribute of every section. Names are lower-cased before comparing,
                // so "OUId" and "ouid" both match. Unknown names are ignored. If a field appears
                // more than once, the last one read wins.
                for (int iSec = 0; iSec < CriteriaDTO.SectionCriteriaList.Count; iSec++)
                {
                    for (int iAttri = 0; iAttri < CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList.Count; iAttri++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "periodfromdate")
                        {
                            // FieldValue holds an epoch number. FromEpoch turns it into a date,
                            // which is formatted as a two-digit day, abbreviated month name and
                            // four-digit year. That text is later put into the SQL between quotes,
                            // and the month name follows the current culture because no culture is
                            // passed.
                            PeriodFromDate = cmnCommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "periodtodate")
                        {
                            PeriodToDate = cmnCommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "ouid")
                        {
                            // An empty OUId stays empty and later raises UNIB0127. Otherwise it is
                            // parsed as Int64 and written back with the invariant culture, so
                            // "0012" becomes "12". Text that is not a number throws, and the outer
                            // catch rethrows it.
                            OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                            if (OUId != "")
                            {
                                OUId = Convert.ToInt64(OUId).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "periodid")
                        {
                            // This and the numeric fields below go through Convert.ToInt32. A
                            // value that does not convert raises an exception that the outer catch
                            // rethrows.
                            PeriodId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "areatype")
                        {
                            AreaType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "numberconversion")
                        {
                            // Scale passed with each Quantity and Value to
                            // ChangeNumberFormatDouble after the query.
                            NumberConversion = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "itemid")
                        {
                            ItemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }                 
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "biztransactiontypeid")
                        {
                            BizTransactionTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }   
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "biztransactionclassid")
                        {
                            BizTransactionClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "categoryid")
                        {
                            CategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "subcategoryid")
                        {
                            SubCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "brandid")
                        {
                            BrandId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "groupid")
                        {
                            GroupId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "periodtype")
                        {
                            // A PeriodType left at -1 is replaced with 2 further down.
                            PeriodType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "accountid")
                        {
                            AccountId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "partyid")
                        {
                            PartyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "inchargeid")
                        {
                            InchargeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldName.ToLower() == "cityid")
                        {
                            CityId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iSec].AttributesCriteriaList[iAttri].FieldValue);
                        }
                    }
                }

                // Both dates are required unless Type is 1. For Type 1, a missing date only drops
                // the matching date lines from the query. The unbraced if governs just the throw.
                if (PeriodFromDate == "" || PeriodToDate == "")
                {
                    if(Type != 1)
                    throw new NotFoundException(ExceptionMessages.UNIB0126);
                }

                // An OU is required for every Type, so the head.OUId filter below is always
                // appended.
                if (OUId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0127);
                }

                // Defaulting to 2 means PeriodType is never -1 afterwards, so every PeriodType
                // check below appends its filter.
                if (PeriodType == -1)
                {
                    PeriodType = 2;
                }

                string Sql = "";

                // Type 1 selects the item-only query. Every other value takes the else branch with
                // party and location columns.
                if(Type==1)
                {

                 // The inner derived table a sums GoodQuantity and ItemNetValue per sub-period and
                 // item, for documents whose DocumentDate lies inside the sub-period range. Rows
                 // whose transaction type has one fixed BizTransactionClassId add zero quantity
                 // but still add their value. The outer left join from the period tables keeps
                 // sub-periods with no documents; isnull turns their item id into 0 and their code
                 // and name into empty text. The string ends inside the inner WHERE, so the lines
                 // appended next filter the inner query.
                 Sql = @"select  A.Type,A.Id,A.SlNo,A.Name,A.ItemId,A.ItemCode,A.ItemName,A.Quantity,A.Value,1 row
           from (

           select 
                'Period' type ,
                gbperioddetail.GBPERIODID  as Id,
                gbperioddetail.slno		 as SlNo,
                gbperioddetail.SubPeriodName  as Name,
                isnull(a.ItemId,0) itemid,
                ISNULL(a.ItemCode,'')  as ItemCode,
                ISNULL(a.ItemName,'')  as ItemName,
                a.Quantity,
                a.Value 
           from 
           MGBPeriod period ,
           MGBPeriodDetail gbperioddetail
            left outer join (
            Select 
                 'Period' as Type,
                  gbperioddetail.GBPERIODID,
                  gbperioddetail.slno,		
                  gbperioddetail.SubPeriodName , 
                  detail.ItemId,
                  ItemCode,
                  ItemName,
                  sum(case when biztype.BizTransactionClassId=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                  sum(detail.ItemNetValue )   as Value
            from
                  MGBPeriod period ,
                  MGBPeriodDetail gbperioddetail,
                  TMMHead head,
                  TMMDetail detail,
                  MItem item,
                  MBIZTransactionType biztype 
                  
         where 1=1 
           and head.DocumentDate >= gbperioddetail.SubPeriodFromDate 
           and head.DocumentDate <= gbperioddetail.SubPeriodToDate 
           and head.DocumentId=detail.DocumentId
           and detail.ItemId=item.ItemId    
           and head.BizTransactionTypeId=biztype.BizTransactionTypeId  
           and period.GBperiodId=gbperioddetail.GBPeriodId
";
                    // These conditions go into the inner WHERE, before its group by, so they
                    // restrict which documents are summed.
                    if (PeriodType != -1)
                    {
                        Sql = Sql + " and  period.PeriodType=:periodtype\r\n";
                    }
                    if (OUId != "")
                    {
                        Sql = Sql + " and head.OUId =:ouid\r\n";
                    }
                    if (ItemId != -1)
                    {
                        Sql = Sql + " and item.ItemId =:itemid\r\n";
                    }
                    // These two lines keep only periods and sub-periods that overlap the requested
                    // range, meaning they start no later than the to-date. The quotes around the
                    // marker make the substituted date a SQL string literal.
                    if (PeriodFromDate != "")
                    {
                        Sql = Sql + " and period.GBPeriodFromDate <= ':periodtodate' \r\n";
                        Sql = Sql + " and gbperioddetail.SubPeriodFromDate <= ':periodtodate' \r\n";
                    }
                    // The other half of the overlap test: periods and sub-periods must end no
                    // earlier than the from-date.
                    if (PeriodToDate != "")
                    {
                        Sql = Sql + " and period.GBPeriodToDate >= ':periodfromdate'\r\n";
                        Sql = Sql + " and gbperioddetail.SubPeriodToDate >= ':periodfromdate'\r\n";
                    }

                    // Closes the inner query and groups it by sub-period (GBPERIODID plus slno)
                    // and item. It then joins it back on the same two keys, so every sub-period
                    // row gets its item totals.
                    Sql = Sql + "group by gbperioddetail.GBPERIODID,gbperioddetail.slno,gbperioddetail.SubPeriodName,\r\n";
                    Sql = Sql + "detail.ItemId,ItemCode, ItemName  )a  on  \r\n";
                    Sql = Sql + "(gbperioddetail.GBPERIODID = a.GBPERIODID  and gbperioddetail.slno=a.slno)\r\n";
                    Sql = Sql + "where\r\n";
                    Sql = Sql + "1=1\r\n";
                    // The outer WHERE repeats the period link and the period-type and date-overlap
                    // tests. This drops sub-periods outside the range that the left join would
                    // otherwise keep with null totals.
                    Sql = Sql + "and period.GBperiodId=gbperioddetail.GBPeriodId\r\n";
                    Sql = Sql + " and  period.PeriodType=:periodtype\r\n";
                    if (PeriodToDate != "")
                    {
                        Sql = Sql + " and period.GBPeriodFromDate <= ':periodtodate' \r\n";
                        Sql = Sql + " and gbperioddetail.SubPeriodFromDate <= ':periodtodate' \r\n";
                    }
                    if (PeriodFromDate != "")
                    {
                        Sql = Sql + " and period.GBPeriodToDate >= ':periodfromdate'\r\n";
                        Sql = Sql + " and gbperioddetail.SubPeriodToDate >= ':periodfromdate'\r\n";
                    }
                    // Closes derived table A and orders by period id and then slno, so sub-periods
                    // come back in their stored sequence.
                    Sql = Sql + "  ) A\r\n";
                    Sql = Sql + " WHERE 1=1\r\n";
                    Sql = Sql + " order by id,slno  \r\n";

                    // Parallel arrays: each name at index i pairs with the value at the same
                    // index. Keep both arrays in step when adding a filter. Names with no marker
                    // in the text, such as categoryid or brandid, still go to ChangedByNamedParam,
                    // whose returned text is what gets executed.
                    string[] PropertyNames1 = { "periodid", "periodfromdate", "periodtodate", "ouid", "itemid", "categoryid", "subcategoryid", "brandid", "groupid", "biztransactiontypeid", "biztransactionclassid", "itemid", "periodtype", "accountid" };
                    Object[] PropertyValues1 = { PeriodId, PeriodFromDate, PeriodToDate, OUId, ItemId, CategoryId, SubCategoryId, BrandId, GroupId, BizTransactionTypeId, BizTransactionClassId, ItemId, PeriodType, AccountId };

                    Sql = cmnCommonFunction.ChangedByNamedParam(Sql, PropertyNames1, PropertyValues1);
                }
                else
                {
                    // Same layout as the Type 1 query, with party code and name, city, country,
                    // incharge employee and the sub-period dates added. The inner query joins
                    // party, incharge, party branch, address (with a fixed objecttypeid), country
                    // and city as inner joins. A document with no matching address, city, country
                    // or incharge therefore adds nothing to the totals.
                    Sql = @"select  A.Type,A.Id,A.SlNo,A.Name,A.ItemId,A.ItemCode,A.ItemName,A.Quantity,A.Value,1 row,
            A.PartyCode,
             A.PartyName,
             a.CityCode,
             a.CityName,
             a.CountryId,
             a.CountryCode,
             a.CountryName,
             a.EmployeeCode,
             a.EmployeeName
             ,a.SubPeriodToDate,a.SubPeriodFromDate
            from (

            select 
                 'Period' type ,
                 gbperioddetail.GBPERIODID  as Id,
                 gbperioddetail.slno		 as SlNo,
                 gbperioddetail.SubPeriodName  as Name,
                 isnull(a.ItemId,0) itemid,
                 ISNULL(a.ItemCode,'')  as ItemCode,
                 ISNULL(a.ItemName,'')  as ItemName,
                  a.partycode                  AS PartyCode,
                    a.partyname                  AS PartyName,
                   a.citycode,
                   a.cityname,
                   a.countryid,
                   a.countrycode,
                   a.countryname,
                   a.employeecode,
                   a.employeename,
                 a.Quantity,
                 a.Value 
                 ,a.SubPeriodToDate,a.SubPeriodFromDate
            from 
            MGBPeriod period ,
            MGBPeriodDetail gbperioddetail
             left outer join (
             Select 
                  'Period' as Type,
                   gbperioddetail.GBPERIODID,
                   gbperioddetail.slno,		
                   gbperioddetail.SubPeriodName , 
                   detail.ItemId,
                   ItemCode,
                   ItemName,
                   party.partycode                  AS PartyCode,
                   party.partyname                  AS PartyName,
                   city.citycode,
                   city.cityname,
                   address.countryid,
                   country.countrycode,
                   country.countryname,
                   incharge.employeecode,
                   incharge.employeename,
                   sum(case when biztype.BizTransactionClassId=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                   sum(detail.ItemNetValue )   as Value
                   ,gbperioddetail.SubPeriodToDate,gbperioddetail.SubPeriodFromDate
             from
                   MGBPeriod period ,
                   MGBPeriodDetail gbperioddetail,
                   TMMHead head,
                   TMMDetail detail,
                   MItem item,
                   MBIZTransactionType biztype, 
                   mparty party,
                    mpartybranch partybranch,
                    maddress address,
                    mcountry country,
                    memployee incharge,
                    mcity city
                   
          where 1=1 
            and head.DocumentDate >= gbperioddetail.SubPeriodFromDate 
            and head.DocumentDate <= gbperioddetail.SubPeriodToDate 
            and head.DocumentId=detail.DocumentId
            and detail.ItemId=item.ItemId    
            and head.BizTransactionTypeId=biztype.BizTransactionTypeId  
            AND head.partyid = party.partyid
            AND head.inchargeid = incharge.employeeid
            AND head.partybranchid = partybranch.partybranchid
            AND address.objecttypeid = -1899999839
            AND partybranch.partybranchid = address.objectid
            AND address.countryid = country.countryid
            AND address.cityid = city.cityid
            and period.GBperiodId=gbperioddetail.GBPeriodId
";
                    if (PeriodType != -1)
                    {
                        Sql = Sql + " and  period.PeriodType=:periodtype\r\n";
                    }
                    if (OUId != "")
                    {
                        Sql = Sql + " and head.OUId =:ouid\r\n";
                    }
                    if (ItemId != -1)
                    {
                        Sql = Sql + " and item.ItemId =:itemid\r\n";
                    }
                    // Party, incharge and city filters exist only in this branch. Each is appended
                    // only when its value was supplied, that is, not -1.
                    if (PartyId != -1)
                    {
                        Sql = Sql + " and head.PartyId =:partyid\r\n";
                    }
                    if (InchargeId != -1)
                    {
                        Sql = Sql + " and head.InchargeId =:inchargeid\r\n";
                    }
                    if (CityId != -1)
                    {
                        Sql = Sql + " and city.CityId =:cityid\r\n";
                    }
                    if (PeriodFromDate != "")
                    {
                        Sql = Sql + " and period.GBPeriodFromDate <= ':periodtodate' \r\n";
                        Sql = Sql + " and gbperioddetail.SubPeriodFromDate <= ':periodtodate' \r\n";
                    }
                    if (PeriodToDate != "")
                    {
                        Sql = Sql + " and period.GBPeriodToDate >= ':periodfromdate'\r\n";
                        Sql = Sql + " and gbperioddetail.SubPeriodToDate >= ':periodfromdate'\r\n";
                    }

                    // The group by adds the party, city, country, employee and sub-period date
                    // columns. Each row of a is therefore one sub-period, item and
                    // party/location/incharge combination, and a sub-period can appear several
                    // times.
                    Sql = Sql + "group by gbperioddetail.GBPERIODID,gbperioddetail.slno,gbperioddetail.SubPeriodName,\r\n";
                    Sql = Sql + "detail.ItemId,ItemCode, ItemName ,party.partycode,party.partyname,city.citycode,city.cityname,address.countryid, country.countrycode,country.countryname,incharge.employeecode,incharge.employeename,gbperioddetail.SubPeriodToDate,gbperioddetail.SubPeriodFromDate)a on  \r\n";
                    Sql = Sql + "(gbperioddetail.GBPERIODID = a.GBPERIODID  and gbperioddetail.slno=a.slno)\r\n";
                    Sql = Sql + "where\r\n";
                    Sql = Sql + "1=1\r\n";
                    Sql = Sql + "and period.GBperiodId=gbperioddetail.GBPeriodId\r\n";
                    // These outer filters are unconditional because this branch is reached only
                    // when both dates were supplied.
                    Sql = Sql + " and  period.PeriodType=:periodtype\r\n";
                    Sql = Sql + " and period.GBPeriodFromDate <= ':periodtodate' \r\n";
                    Sql = Sql + " and period.GBPeriodToDate >= ':periodfromdate'\r\n";
                    Sql = Sql + " and gbperioddetail.SubPeriodFromDate <= ':periodtodate' \r\n";
                    Sql = Sql + " and gbperioddetail.SubPeriodToDate >= ':periodfromdate'\r\n";
                    Sql = Sql + "  ) A\r\n";
                    Sql = Sql + " WHERE 1=1\r\n";
                    Sql = Sql + " order by id,slno  \r\n";

                    // The Type 1 name and value pairs plus partyid, inchargeid and cityid, again
                    // in matching order.
                    string[] PropertyNames1 = { "periodid", "periodfromdate", "periodtodate", "ouid", "itemid", "categoryid", "subcategoryid", "brandid", "groupid", "biztransactiontypeid", "biztransactionclassid", "itemid", "periodtype", "accountid", "partyid", "inchargeid", "cityid" };
                    Object[] PropertyValues1 = { PeriodId, PeriodFromDate, PeriodToDate, OUId, ItemId, CategoryId, SubCategoryId, BrandId, GroupId, BizTransactionTypeId, BizTransactionClassId, ItemId, PeriodType, AccountId, PartyId, InchargeId, CityId };

                    Sql = cmnCommonFunction.ChangedByNamedParam(Sql, PropertyNames1, PropertyValues1);

                }

                // Created only after the SQL is built. A failure while reading criteria or
                // building text reaches the catch with this still null, so no Rollback is
                // attempted for it.
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Runs the substituted SQL text, passing the login and the paging values through,
                // and maps each row onto MarginDetailBasedPeriodDTO.
                List<MarginDetailBasedPeriodDTO> MarginDetailReportPeriodlist = GenericNHibernateFrameDAL.ExceuteSelectQuery<MarginDetailBasedPeriodDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);

                // Rescales every row in place. Quantity and Value are converted to double,
                // formatted with NumberConversion, and stored back as decimal.
                for (int i = 0; i < MarginDetailReportPeriodlist.Count; i++)
                {
                    MarginDetailReportPeriodlist[i].Quantity = Convert.ToDecimal(cmnCommonFunction.ChangeNumberFormatDouble(Convert.ToDouble(NumberConversion), Convert.ToDouble(MarginDetailReportPeriodlist[i].Quantity)));
                    MarginDetailReportPeriodlist[i].Value = Convert.ToDecimal(cmnCommonFunction.ChangeNumberFormatDouble(Convert.ToDouble(NumberConversion), Convert.ToDouble(MarginDetailReportPeriodlist[i].Value)));
                }

                // The JSON string is produced before Commit, so a serialization failure goes to
                // the catch and rolls back.
                string MarginDetailReportPeriodDTOJosn = cmnCommonFunction.SerializeJosn(MarginDetailReportPeriodlist);

                GenericLazyLoading.Commit();

                return MarginDetailReportPeriodDTOJosn;
            }
            catch (Exception ex)
            {
                // Rollback runs only when the transaction object exists. An exception before it is
                // created is simply rethrown.
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }

                throw ex;
            }
            finally
            {
                // Releases the locals. Nothing is kept on the RegisterBLL instance between calls.
                cmnCommonFunction = null;
                GenericLazyLoading = null;
                GenericNHibernateFrameDAL = null;
            }
        }
        /// <summary>
        /// Criteria map for the period-based SQL. It uses the aliases head, biztype, bizclass, item
        /// and period, and adds PeriodId and PeriodType, which the other two maps lack. A null
        /// CriteriaDTO returns Sql unchanged.
        /// </summary>
        private string ApplyMarginPeriodCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL GenericCommonFunction = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    // AccountId is filtered against head.PartyId in this map. Item filters use the
                    // item alias directly, unlike the detail.Item paths in the HQL map.
                    string[,] CriteriaArray = new string[,]{

                        {"PeriodFromDate","head.DocumentDate"},
                        {"PeriodToDate","head.DocumentDate"},
                        {"OUId","head.OUId"},
                        {"BizTransactionTypeId","biztype.BizTransactionTypeId"},
                        {"BizTransactionClassId","bizclass.BizTransactionClassId"},                      
                        {"ItemId","item.ItemId"},                     
                        {"CategoryId","item.CategoryId"},
                        {"SubCategoryId","item.SubCategoryId"},
                        {"BrandId","item.ItemBrandId"},
                        {"GroupId","item.ItemGroupId"},
                        {"PeriodId","period.GBperiodId"},                                   
                        {"PeriodType","period.PeriodType"} ,
                        {"AccountId","head.PartyId"}

                    };

                    // The criteria-applied text replaces Sql and is returned below.
                    Sql = GenericCommonFunction.ApplyCriteria(Sql, CriteriaArray, CriteriaDTO, LoginDTO);

                }

                return Sql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericCommonFunction = null;
            }
        }
    }
}
