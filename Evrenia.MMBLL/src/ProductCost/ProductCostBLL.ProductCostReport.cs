/*
 * Builds a product cost report for one cost analysis and returns it as JSON text.
 * ProductCostReport reads its filters from the first criteria section and runs every id list
 * through ToIdList, so only comma-separated numbers are spliced into SQL. It then reads the cost
 * analysis in a short session of its own to fix the costing type and period. It turns the filters
 * into "and ..." fragments and fills named placeholders in raw SQL templates: a paged summary
 * query, a material query when the report type asks for one, one of two process queries chosen by
 * costing type, and a nesting material query, all run in one report session that is committed
 * once. Detail rows are then attached in memory to each summary row by item and variant before the
 * list is serialised, and any exception rolls back whichever session the method holds at that
 * moment before it is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using System.Data.Odbc;
using System.Data.OleDb;

using System.Data.SqlClient;
using System.Data.Common;



using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.Criteria.CommonCriteria;

using TalraVia.DTO.Production;
using Evrenia.CostingDAL.Poco;


using TalraVia;
using TalraVia.Poco;
using TalraVia.DTO.Costing;
using System.Collections;

using Oracle.DataAccess.Client;

namespace Evrenia.MMBLL.ProductCost
{
    public partial class ProductCostBLL:IProductCostBLL
    {
        /// <summary>
        /// Builds the product cost report for one cost analysis and returns it as a JSON array of
        /// CostingReportDTO. The flow runs in this order: read the filters, load the cost analysis,
        /// build the SQL condition fragments, run the summary query, run the material, process and
        /// nesting queries, then attach the matching detail rows to each summary row. FirstNumber
        /// and MaxResult page only the summary query; every detail query is read in full and
        /// matched in memory. ReportType selects which material list is filled: 0 fills
        /// MaterialNormal, 1 fills MaterialDetail, 2 fills MaterialNormalExpanded and 3 fills
        /// MaterialDetailExpended. Any other value leaves all four material lists unset.
        /// </summary>
        public string ProductCostReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Starts as null so the catch block can tell whether a session was ever opened before
            // it tries a rollback.
            IGenericLazyLoadingFrameDAL genericLazyLoadingDAL = null;
            // Created before the try so the finally block can clear it on every path. It supplies
            // the epoch-to-date conversion for the period criteria, the placeholder filling
            // through ChangedByNamedParam for all four kinds of query, and the JSON serialisation
            // at the end.
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // One try covers reading the criteria, both sessions, every query and the in-memory
            // matching. An exception from any of them, including a rejected id list or a bad
            // number, ends in the single catch below.
            try
            {
                #region Initialization

                // -1 is the "not set" marker checked after the cost analysis is loaded. Any value
                // the criteria supply here is overwritten by the cost analysis lookup further
                // down.
                int Type = -1;
                // Empty string means no item filter. Besides the condition fragments, ItemId is
                // passed into the summary query's filteritemid slot, the level-0 material query's
                // proditemid slot and the costing-type-2 process query, where it builds the
                // nesting-item filter.
                string ItemId="";
                // When present, narrows the summary, material and rate-based process queries by
                // variant.
                string SkuId="";
                // Together with ItemId, this is the only filter that can satisfy the
                // item-or-category requirement, and a category on its own is enough to run the
                // report.
                string CategoryId = "";
                // Applied through the itemsubcat alias in each of the three condition fragments.
                string SubCategoryId = "";
                // Both period strings are reassigned after the cost analysis lookup on every path
                // that continues. By the time the fragments are built they are never empty, so the
                // date conditions are always appended.
                string Periodfromdate = "";
                // The to-date does most of the work in the queries: BOM, routing, FNSKU and
                // resource-cost rows are taken as those in force on this day, through comparisons
                // such as FROMDATE<=':todate' and TODATE>=':todate'.
                string Periodtodate = "";

                // Defaults to 0 when the criteria carry no reporttype, which selects the level-0
                // material query and the MaterialNormal list. The same number is written into
                // every summary row as its ReportType column.
                int ReportTypeInt = 0;

                // -1 means no costanalysisid was supplied, and that case is rejected because every
                // query filters on it.
                int CostAnalysisIdInt = -1;

              



                #endregion

                #region GetDataFromCriteriaObject
                // A null criteria object is rejected before any session exists, so the catch block
                // sees genericLazyLoadingDAL still null and skips the rollback.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section is read below, so an empty section list is rejected here
                // instead of failing with an index error.
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }

                // Field names are compared case-insensitively. If a name appears more than once
                // the last value wins. Unknown names are ignored.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // None of these tests uses else, so each attribute is checked against all nine
                    // names and the order of the blocks has no effect on the result. FieldName is
                    // lower-cased for every test, so ItemID, ITEMID and itemid all match the same
                    // block.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "type")
                    {
                        // Convert.ToInt32 throws on non-numeric text, and that exception reaches
                        // the caller through the catch block.
                        Type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    // An itemid value such as " 12, 30" arrives in ItemId as "12,30". A value such
                    // as "12;30" or "abc" makes ToIdList throw, which ends the report before any
                    // session is opened.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                    {
                        // The id filters go through ToIdList because they are concatenated
                        // straight into the SQL text below, so only numeric lists may reach the
                        // query.
                        ItemId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                    // The variant list is spread over four fragments under three column aliases,
                    // sku.skuid, viewrouting.OUTPUTSKUID and productionsku.skuId, because each
                    // query reaches the variant through a different join.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "skuid")
                    {
                        SkuId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                    // Category ids are spliced into all three condition fragments but not into
                    // ReplaceSkuCondition.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "categoryid")
                    {
                        CategoryId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "subcategoryid")
                    {
                        SubCategoryId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                    // No range check is made here. The value decides which material query runs and
                    // which property of each row receives the material matches, through the two
                    // ReportTypeInt tests further down.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
                    {
                        ReportTypeInt = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The epoch value is converted through FromEpoch and formatted as
                        // yyyy/MM/dd. The queries compare this text against date columns inside
                        // quotes. It is replaced later by the cost analysis period, so the
                        // criteria dates have no effect on the result.
                        Periodfromdate = commonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // Like the from-date, this value is replaced after the cost analysis lookup.
                    // Convert.ToInt64 still runs here, though, so a periodtodate that is not a
                    // whole number throws and stops the report.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        Periodtodate = commonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // A supplied value of -1 cannot be told apart from an absent one, so it is
                    // rejected by the check that follows the loop.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "costanalysisid")
                    {
                        CostAnalysisIdInt = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // Every query filters on COSTANALYSISID, so the report cannot run without one.
                if (CostAnalysisIdInt == -1)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0113);
                }

                // A separate session is used only for this lookup; it is committed before the
                // report session is opened below.
                genericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The lookup is by Id with an Equal operation. Only the first element of the
                // result is read, so if several rows came back the rest would be ignored.
                IList<CostAnalysis> CostAnalysisList = genericLazyLoadingDAL.GetCondition<CostAnalysis>("Id", CostAnalysisIdInt, OperationType.Equal, LoginDTO);
                // When no cost analysis row matches, the report falls back to costing type 0 and a
                // one-day period of today. It does not throw, so an unknown id yields rows
                // filtered to today's date, which is usually none.
                if (CostAnalysisList.Count == 0)
                {
                    // Type 0 is not 2, so this fallback also selects the rate-based process query
                    // further down.
                    Type = 0;
                    // DateTime.Now is already a DateTime, so Convert.ToDateTime returns it
                    // unchanged, and the text is today's date in the server's local time zone.
                    Periodfromdate = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy/MM/dd");
                    Periodtodate = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy/MM/dd");
                }
                else
                {
                    // The period and costing type of the cost analysis always override whatever
                    // the criteria passed in, which keeps every query on the same window as the
                    // stored costs.
                    Type = CostAnalysisList[0].CostingType;
                    // In a .NET custom format string the '/' stands for the current culture's date
                    // separator, so the period text written into every query follows the thread
                    // culture.
                    Periodfromdate = CostAnalysisList[0].PeriodFrom.ToString("yyyy/MM/dd");
                    Periodtodate = CostAnalysisList[0].PeriodTo.ToString("yyyy/MM/dd");
                }
                // The lookup session ends here, before the Type and filter checks, so both checks
                // raise their errors after the cost analysis has been read and committed.
                genericLazyLoadingDAL.Commit();
                // Reachable only if the stored CostingType is itself -1, because both branches
                // above assign Type.
                if (Type == -1)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0114);
                }

                // At least one of item or category must be given so the queries are not run across
                // every item in the operating unit.
                if (ItemId == "")
                {
                    // The check fails only when both ItemId and CategoryId are empty. A skuid or
                    // subcategoryid filter on its own does not satisfy it, so the report refuses
                    // to run with only those.
                    if (CategoryId == "")
                    {
                        throw new MethodNotAllowedException("Please Select Item or Category Filter");
                    }
                }


                // Each of these holds a string of "and ..." conditions that is substituted into a
                // query. ReplaceFields serves the summary, process and nesting queries,
                // ReplaceFieldsBOM serves the level-0 material query, and ReplaceFieldsBOMFull
                // serves the expanded material query. Each fragment starts with "and", so it
                // relies on a preceding "where 1=1" or a similar condition in the query.
                string ReplaceFields = "";
                // ReplaceFieldsBOM is consumed by the level-0 material query through
                // :replacefieldsBOM. Its conditions name bom, viewrouting, itemcat, itemsubcat and
                // cost, which are all aliases in that query's first branch.
                string ReplaceFieldsBOM = "";
                // ReplaceFieldsBOMFull is consumed by the expanded query under the same
                // :replacefieldsBOM placeholder name. Its conditions name bom, productionsku,
                // itemcat, itemsubcat and cost, which are the aliases the expanded query defines.
                string ReplaceFieldsBOMFull = "";
                // Receives only the variant condition. With no SkuId it stays empty, and the
                // routed-in branch of the level-0 material query is then limited only by analysis,
                // costing type, unit and period.
                string ReplaceSkuCondition = "";

                // Fragments are appended in a fixed order (item, variant, category, subcategory,
                // then period), each starting with "and" and with no separator added between them.
                // Example: ItemId "12,30" and CategoryId "4" give ReplaceFields "and  item.ItemId
                // in (12,30)and  itemcat. itemCategoryId in (4)" followed by the two date
                // conditions.
                if (ItemId != "")
                {
                    // Safe to concatenate here because ItemId has already been passed through
                    // ToIdList and holds only numeric ids.
                    ReplaceFields = ReplaceFields+"and  item.ItemId in (" + ItemId + ")";
                    // In both material fragments the item filter applies to the produced item,
                    // bom.PRODUCTIONITEMID, not to the component on each BOM line. Filtering on
                    // item 12 therefore returns the components that go into item 12.
                    ReplaceFieldsBOM = ReplaceFieldsBOM + "and bom.PRODUCTIONITEMID in (" + ItemId + ")";
                    ReplaceFieldsBOMFull = ReplaceFieldsBOMFull + "and bom.PRODUCTIONITEMID in (" + ItemId + ")";
                }
                if (SkuId != "")
                {
                    // In the summary query, sku is the variant joined from the cost row, and in
                    // the rate-based process query it is the FNSKU result. In both cases this
                    // condition filters the costed variant.
                    ReplaceFields = ReplaceFields + "and  sku.skuid in (" + SkuId + ")";
                    // The two BOM fragments filter the variant through different aliases because
                    // the level-0 query joins routing by variant, while the expanded query joins
                    // the production variant.
                    ReplaceFieldsBOM = ReplaceFieldsBOM + "and  viewrouting.OUTPUTSKUID in (" + SkuId + ")";
                    ReplaceFieldsBOMFull = ReplaceFieldsBOMFull + "and  productionsku.skuId in (" + SkuId + ")";
                    // ReplaceSkuCondition is applied only in the routed-input branch of the
                    // material query, where neither the bom alias nor the category aliases exist.
                    ReplaceSkuCondition = ReplaceSkuCondition + "and  viewrouting.OUTPUTSKUID in (" + SkuId + ")";
                }
                if (CategoryId != "")
                {
                    // Category and subcategory filters always test the produced item: the item
                    // alias in the summary and process queries, and productionItem in both
                    // material queries.
                    ReplaceFields = ReplaceFields + "and  itemcat. itemCategoryId in (" + CategoryId + ")";
                    ReplaceFieldsBOM = ReplaceFieldsBOM + "and  itemcat.itemCategoryId in (" + CategoryId + ")";
                    ReplaceFieldsBOMFull = ReplaceFieldsBOMFull + "and  itemcat.itemCategoryId in (" + CategoryId + ")";
                }
                if (SubCategoryId != "")
                {
                    // Like the category filter, the subcategory condition is absent from
                    // ReplaceSkuCondition, so the routed-in branch of the level-0 material query
                    // is not narrowed by it.
                    ReplaceFields = ReplaceFields + "and  itemsubcat.ITEMSUBCATEGORYID in (" + SubCategoryId + ")";
                    ReplaceFieldsBOM = ReplaceFieldsBOM + "and  itemsubcat.ITEMSUBCATEGORYID in (" + SubCategoryId + ")";
                    ReplaceFieldsBOMFull = ReplaceFieldsBOMFull + "and  itemsubcat.ITEMSUBCATEGORYID in (" + SubCategoryId + ")";
                }

                // The date direction differs on purpose. The summary fragment keeps costs that lie
                // inside the period (FromDate >= from and ToDate <= to). The BOM fragments instead
                // keep costs whose range covers the whole period (FromDate <= from and ToDate >=
                // to). Example: for the period 2024/01/01 to 2024/01/31, a cost row for 2023/12/01
                // to 2024/02/29 passes the BOM fragments but fails the summary fragment.
                if (Periodfromdate != "")
                {
                    // The date is quoted as text in yyyy/MM/dd form, so the comparison depends on
                    // the database converting that text to a date.
                    ReplaceFields = ReplaceFields + "and  cost.FromDate>='" + Periodfromdate + "'";
                    ReplaceFieldsBOM = ReplaceFieldsBOM + "and  cost.FromDate<='" + Periodfromdate + "'";
                    ReplaceFieldsBOMFull = ReplaceFieldsBOMFull + "and  cost.FromDate<='" + Periodfromdate + "'";
                }
                if (Periodtodate != "")
                {
                    ReplaceFields = ReplaceFields + "and  cost.ToDate<='" + Periodtodate + "'";
                    ReplaceFieldsBOM = ReplaceFieldsBOM + "and  cost.ToDate>='" + Periodtodate + "'";
                    ReplaceFieldsBOMFull = ReplaceFieldsBOMFull + "and  cost.ToDate>='" + Periodtodate + "'";                
                }



                #endregion


                #region General Report

                // Opens the session that is shared by all report queries and committed once after
                // the nesting query. It replaces the reference to the lookup session, which was
                // already committed.
                genericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);


                // Each query string starts empty and receives its text only in the branch that
                // runs it. MaterialCostSql and MaterialCostSqlExtended stay empty when their
                // report types are not selected.
                string CostReportQuery = "";
                string MaterialCostSql = "";
                string MaterialCostSqlExtended = "";
                // Holds one of two process queries chosen by Type. Both return rows shaped for
                // ProcessCostReportDTO, with FilterItemId and FilterSkuId, which the later
                // matching relies on.
                string DirecttProdcost = "";
                string InDirecttProdCost = "";
                // ItemReplace, CostItemReplace, ProdItemReplace and InDirecttProdCost stay empty,
                // so their placeholders are substituted with nothing, and the conditions around
                // them must remain valid SQL without them.
                string ItemReplace = "";
                string CostItemReplace = "";
                string ProdItemReplace = "";


                // Summary query with one row per costed item and variant for the analysis, type
                // and operating unit. The Previous derived table adds the costs of earlier routing
                // steps for the same item. Its subquery sums process, charges and revenue over
                // routing rows with a lower SLNO. Material is then cost.MATERIALTOTALCOST minus
                // Previous.TotalCost, so a step's material figure leaves out what was carried in
                // from the prior variant, and the All* columns add that carried-in amount back.
                // Example: with a total of 500, a prior-variant TotalCost of 300 and a prior
                // material share of 120, MaterialCost is 200 and AllMaterialCost is 320. Rows come
                // back in routing SLNO order, so steps are listed in production sequence. In the
                // MBOM and VWRouting joins the placeholder sits inside quotes (':todate'), so the
                // substitution has to work inside string literals.
                CostReportQuery = @"select 

         item.ITEMID     as ItemId,
         item.ITEMCODE   as ItemCode,
         item.ITEMNAME   as ItemName,
         Sku.SKUID       as SkuId,
         Sku.SKUCODE     as SkuCode,        
         Sku.SKUNAME     as SkuName,
          Previous.PREVIOUSSKUID as PreviousSkuId,
        costanalysis.costanalysiscode              as AnalysisCode,
         costanalysis.costanalysisname              as AnalysisName,
         cost.FROMDATE   as FromDate,
         cost.TODATE    as ToDate,

         nestplan.NestingPlanCode    as NestingPlanCode,



         CASE when cost.TYPE=0 then 'Standard'else CASE when cost.TYPE=1 then 'Estimated' else 'Actual' end END    as Type,--string
         CASE when item.BOMTYPE in(1)then 'Standard' when item.BOMTYPE in(2) then 'Non-Standard' when item.BOMTYPE in(3) then 'Standard Process'  when item.BOMTYPE=4 then 'RawMaterial'   when item.BOMTYPE=5 then 'Nesting Plan' else '' end      as BomType,--string

          cost.QUANTITY             as Quantity,      
          cost.MATERIALTOTALCOST -isnull(Previous.TotalCost,0)    as MaterialCost,
          case when routing.LocationType=0 then cost.PROCESSCOST  else 0 end      as ProcessCostInHouse,
          case when routing.LocationType in (1,2) then cost.PROCESSCOST  else 0 end      as ProcessCostSubcontract,
          cost.CHARGESCOST          as Charges,
          cost.REVENUE              as Revenue,



          isnull(Previous.MATERIALTOTALCOST,0)        as PreviousMaterialCost,
          isnull(Previous.PROCESSCOST,0)              as PreviousProcessCostInHouse,
          isnull(Previous.SubContractPROCESSCOST,0)    as PreviousProcessCostSubcontract,
          isnull(Previous.CHARGESCOST,0)              as PreviousCharges,
          isnull(Previous.REVENUE,0)                  as PreviousRevenue,


          cost.MATERIALTOTALCOST -isnull(Previous.TotalCost,0)  +isnull(Previous.MATERIALTOTALCOST,0)                              as AllMaterialCost,
         case when routing.LocationType=0  then cost.PROCESSCOST+ isnull(Previous.PROCESSCOST,0)  else isnull(Previous.PROCESSCOST,0) end      as AllProcessCostInHouse,
          case when routing.LocationType in (1,2)  then  cost.PROCESSCOST+ isnull(Previous.SubContractPROCESSCOST,0)  else  isnull(Previous.SubContractPROCESSCOST,0) end     as AllProcessCostSubcontract,
          cost.CHARGESCOST+isnull(Previous.CHARGESCOST,0)          as AllCharges,
         cost.REVENUE   +isnull(Previous.REVENUE,0)                as AllRevenue,
          :reporttype                                             as ReportType
        ,bom.PRODUCTIONQTY as ProductionQty
        ,itemcat.ITEMCATEGORYCODE as ItemCategoryCode
        ,itemcat.ITEMCATEGORYNAME as ItemCategoryName
        ,uom.UOMCODE as UOMCode,
        bom.VERSIONNAME as BOMVersion, 
        routing.ROUTINGVERSION as RoutingVersion 
          from 

             MITEMCATEGORY itemcat,MUOM uom,
             MITEMSUBCATEGORY itemsubcat,
           MITEM item
           left outer join  MPRODUCTCOST cost on(cost.ITEMID=item.ITEMID and  cost.COSTANALYSISID=:costanalysisid)
                left outer join  mcostanalysis costanalysis on( cost.COSTANALYSISID=costanalysis.costanalysisid)
           left outer join MBOM bom on (bom.PRODUCTIONITEMID=cost.ITEMID and bom.FROMDATE<=':todate' and bom.TODATE>=':todate' and bom.bomid=item.defaultbomid)  
           left outer join  MSKU sku on( cost.SKUID=sku.SKUID)
           left outer join VWRouting routing on ( COSt.SKUID=routing.OUTPUTSKUID and item.ITEMID=routing.ITEMID and sku.skuid=routing.OUTPUTSKUID  and routing.FROMDATE<=':todate' and routing.TODATE>=':todate')
           left outer join TNESTINGPLAN nestplan on (nestplan.NESTINGPLANID=item.NESTINGPLANID)  

          left outer join



          (Select  a.TotalCost,

             routing.ITEMID as ParentItemId,routing.OUTPUTSKUID,routing.PreviousSKUID  , 
              a.TOTALCOST-(subquery.InHousePROCESSCOST+subquery.SubcontractPROCESSCOST+subquery.CHARGESCOST-subquery.Revenue) as MATERIALTOTALCOST,
              --a.MATERIALTOTALCOST ,
              subquery.InHousePROCESSCOST as PROCESSCOST ,
              subquery.SubcontractPROCESSCOST as SubContractPROCESSCOST,
              subquery.CHARGESCOST as CHARGESCOST,
               subquery.Revenue as Revenue

      from
             VWRouting routing  
             left outer join   MPRODUCTCOST a    on  (a.ITEMID=routing.PreviousITEMid   and a.skuid=routing.Previousskuid  and a.TYPE=:type   
                                                     and a.Fromdate>=':fromdate' and a.ToDate<=':todate'     and a.OUID=:ouid
                                                      and routing.FROMDATE<=':todate' and routing.TODATE>=':todate' and   a.COSTANALYSISID=:costanalysisid ) 

                                                      --Previous Levels Toatls e.g for Level3 it will calculate Level 1 and 2
             left outer join  
             (    select     a.ITEMID,b.OUTPUTSKUID ,
                             sum (case when    c.LOCATIONTYPE=0 then (a.PROCESSCOST) else 0 end)  as InHousePROCESSCOST ,
                             sum (case when c.LOCATIONTYPE in (1,2) then  (a.PROCESSCOST) else 0 end)  as SubcontractPROCESSCOST ,
                             sum(a.CHARGESCOST) as CHARGESCOST,
                             sum(a.Revenue) as Revenue    
      		                   --,c.SLNO
      		     from
      				VWRouting b 
      			left outer join VWRouting c on (b.itemid=c.ITEMID and c.SLNO<b.SLNO    and b.FROMDATE<=':todate' and b.TODATE>=':todate'  and c.FROMDATE<=':todate' and c.TODATE>=':todate')
      				left outer join  MPRODUCTCOST  a  on ( a.COSTANALYSISID=:costanalysisid and a.ITEMID=c.itemid and   a.SKUID =c.OUTPUTSKUID and  a.Fromdate>=':fromdate' and a.ToDate<=':todate'     and a.OUID=:ouid and a.type=:type )
                       --and   b.SLNO=2
      		        group by  a.ITEMID,b.SLNO,b.OUTPUTSKUID
      		    )subquery
                    on (subquery.ITEMID= routing.ITEMID and subquery.OUTPUTSKUID= routing.OUTPUTSKUID) 
                 where 1=1
                 and routing.FROMDATE<=':todate' and routing.TODATE>=':todate'
      
       :itemreplace 

       

        )  Previous
        	   on ( cost.ITEMID=Previous.ParentItemId and cost.SKUID=Previous.OUTPUTSKUID )



             where 1=1
          
              and item.CATEGORYID=itemcat.ITEMCATEGORYID
              and item.SUBCATEGORYID=itemsubcat.ITEMSUBCATEGORYID
              and cost.UOMID=uom.UOMID
          
          	 and cost.type=:type
          	 and cost.OUID=:ouid
              :replacefields
          
            order by routing.slno 
";



                // The names and values are matched by position, so the two arrays must stay in the
                // same order. Names that the query does not contain, such as filteritemid, are
                // harmless. Placeholders are replaced by text rather than bound as parameters, so
                // every value must already be in a form that is valid inside the SQL.
                string[] paramname = { "type", "ouid", "replacefields", "reporttype", "fromdate", "todate", "filteritemid", "costanalysisid", "itemreplace" };
                // WorkOUId fills :ouid, so cost rows, including the earlier-step costs in the
                // Previous table, come only from the caller's working operating unit. Type,
                // ReportTypeInt and CostAnalysisIdInt are numbers, while the two dates land inside
                // quotes already present in the query text.
                object[] paramvalue = { Type, LoginDTO.WorkOUId, ReplaceFields, ReportTypeInt, Periodfromdate, Periodtodate, ItemId, CostAnalysisIdInt, ItemReplace };
                // In the filled query, the LocationType of the matching routing row decides where
                // cost.PROCESSCOST goes: 0 puts it in the in-house column, 1 or 2 in the
                // subcontract column, and a row with no routing match gets 0 in both. Example:
                // LocationType 1, PROCESSCOST 80 and a previous subcontract cost of 20 give
                // ProcessCostSubcontract 80 and AllProcessCostSubcontract 100. Because cost.type
                // and cost.OUID are tested in the WHERE clause, items without a cost row for this
                // analysis drop out despite the left join.
                CostReportQuery = commonFunctionDAL.ChangedByNamedParam(CostReportQuery, paramname, paramvalue);
       
                // Paging applies only to this query. The detail lists below are matched against
                // the page of rows returned here.
                IList<CostingReportDTO> CostingReportDTOs = genericLazyLoadingDAL.ExceuteSelectQuery<CostingReportDTO>(CostReportQuery, LoginDTO, FirstNumber, MaxResult);

                List<ProcessDetailExpandedReportDTO> MaterialNormalCost = new List<ProcessDetailExpandedReportDTO>();
                // The level-0 material query is needed only for report types 0 and 1. For other
                // types MaterialNormalCost stays an empty list, which keeps the FindAll calls
                // below working.
                if (ReportTypeInt ==0 || ReportTypeInt==1)
                {
                    // The first branch returns the level-0 BOM components of each production item,
                    // converted to stock units through the UOM set; a missing conversion counts as
                    // 1. For example, 2 boxes with a conversion factor of 12 and a cost of 5 give
                    // a Quantity of 24 and a Value of 120. Lines without a variant get FilterSkuId
                    // -1, which matches a summary row only if its SkuId is also -1. The second
                    // branch adds the routed-in previous variant as a made item at level 0 with
                    // TreeCode '001'. Its placeholders are :proditemreplace, :replaceskucondition
                    // and :replacefieldsBOM; :replacefields is not used here.
                    MaterialCostSql = @"select 
          distinct viewrouting.SLNO as Slno, 
          bom.PRODUCTIONITEMID    as FilterItemId,
          case when productionsku.SkuId is null then -1 else  productionsku.SkuId end    as FilterSkuId,
          bomdetail.SLNO          as Slno,
         bomdetail.BOMLevel          as Level,
         item.ITEMID              as ItemId,
         item.ITEMCODE            as ItemCode,
         item.ITEMNAME            as ItemName,  
         Sku.SKUID                as SkuId,
         Sku.SKUCODE              as SkuCode,
         Sku.SKUNAME              as SkuName,
         uom.UOMID			    as UomId,
         uom.UOMCODE              as UomCode,    
         uom.UOMNAME              as UomName,  
         CASE when Item.ISMAKEORBUY=0 then 'M'else 'B' END    as Type,--string    
         CASE when Item.ITEMORTEMPLATE=0 then 'I'else 'T' END as ItemOrTemplate,--string    
         cost.TOTALCOST						 as Cost,
         bomdetail.finalQUANTITY*isnull(Uomset.ConversionFactor,1)						  as Quantity,
         (cost.TOTALCOST*bomdetail.finalQUANTITY*isnull(Uomset.ConversionFactor,1))                           as Value,

         bomdetail.LEVELCODE      as TreeCode,
         cost.MATERIALTOTALCOST   as MaterialCost,


         cost.INHOUSEPROCESSCOST     as ProcessCostInHouse,
         cost.SUBCONTRACTPROCESSCOST as ProcessCostSubcontract,
         
         
         cost.CHARGESCOST         as Charges,
         cost.REVENUE             as Revenue
       

         ,cost.MATERIALCOST as SplitMaterialCost,
       

        cost.MATERIALINHOUSEPROCESSCOST            as SplitProcessCostInHouse,
        cost.MATERIALSUBCONTRACTPROCESSCOST        as SplitProcessCostSubcontract,



         cost.MATERIALCHARGESCOST as SplitChargesCost,
         cost.MATERIALREVENUE as SplitReveneuCost




         ,itemtype.GCMCODE                     as ItemTypeCode  
         ,itemtype.GCMNAME                     as ItemTypeName,  
         bomdetail.PRODUCTIONSTAGE as Stage,
         bomdetail.PRODUCTIONSTEP as Step


       from 

          MBOM bom
       
          left outer join  FNSKU(':todate',':todate') productionsku on(  bom.PRODUCTIONITEMID=productionsku.ItemId ) 
          left outer join VWRouting viewrouting on(viewrouting.itemid=bom.PRODUCTIONITEMID and 	viewrouting.FROMDATE<=':todate' and 	viewrouting.TODATE>=':todate' and ISNULL( productionsku.skuId,-1) =viewrouting.OUTPUTSKUID )
          left outer join  MBOMDETAIL bomdetail  on( bom.BOMID=bomdetail.BomId and  bom.FROMDATE<=':todate' and     bom.TODATE>=':todate' and (bomdetail.PRODUCTIONSTAGE=viewrouting.stage or viewrouting.stage is null ))

          OUTER APPLY (SELECT 
                                case when bomdetail.UOMID=C.STOCKUOMID then 1 else CONVERSIONVALUE   end as ConversionFactor 
                                FROM  MUOMSETDETAIL a ,MITEM c
                                where a.UOMSETID =c.UOMSETID  and C.ITEMID=bomdetail.ITEMID  AND a.FROMUOMID=bomdetail.UOMID and a.TOUOMID=c.STOCKUOMID)   Uomset,
       
          MPRODUCTCOST cost,
          MITEM item,
          MSKU sku,
          MUOM uom,
          MITEMCATEGORY itemcat,
          MITEMSUBCATEGORY itemsubcat,
          Mitem productionItem,MGCM itemtype
       

         where 1=1
       
         and bomdetail.ITEMID=cost.ITEMID
         and bomdetail.ITEMID=item.ITEMID
         and cost.SKUID=sku.SKUID
         and bomdetail.UOMID=uom.UOMID
         and productionItem.CATEGORYID=itemcat.ITEMCATEGORYID
         and productionItem.SUBCATEGORYID=itemsubcat.ITEMSUBCATEGORYID
         and  bom.PRODUCTIONITEMID=productionItem.ItemId
       and bom.defaultbomid=productionItem.defaultbomid
      
         and bomdetail.BOMLEVEL=0
         and cost.type=:type
         and cost.OUID=:ouid
          :replacefieldsBOM
         and  cost.COSTANALYSISID=:costanalysisid
         and bomdetail.SKUID=COST.SKUID
         and item.ITEMTYPEID=itemtype.GCMID 

       union all
       select distinct
        viewrouting.SLNO as Slno, 
       viewrouting.ITEMID       as FilterItemId,
       viewrouting.OUTPUTSKUID  as FilterSkuId,
       0                        as Slno,
       CAST(0 as tinyint)       as Level,
       item.ITEMID              as ItemId,
       item.ITEMCODE            as ItemCode,
       item.ITEMNAME            as ItemName,  
       Sku.SKUID                as SkuId,
       Sku.SKUCODE              as SkuCode,
       Sku.SKUNAME              as SkuName,
       uom.UOMID			      as UomId,
       uom.UOMCODE              as UomCode,  
       uom.UOMNAME              as UomName,  
       'M'    as Type,--string    
       CASE when item.ITEMORTEMPLATE=0 then 'I'else 'T' END as ItemOrTemplate,--string    
       cost.TotalCost						    as Cost,
       cost.Quantity						as Quantity,
       (cost.TotalCost*cost.Quantity)          as Value,
       '001'                                  as TreeCode,
       cost.MATERIALCOST                      as MaterialCost,
        

         cost.INHOUSEPROCESSCOST     as ProcessCostInHouse,
         cost.SUBCONTRACTPROCESSCOST as ProcessCostSubcontract,

       cost.CHARGESCOST                       as Charges,
       cost.REVENUE                           as Revenue
        
         ,cost.MATERIALCOST as SplitMaterialCost,
       

        cost.MATERIALINHOUSEPROCESSCOST            as SplitProcessCostInHouse,
        cost.MATERIALSUBCONTRACTPROCESSCOST        as SplitProcessCostSubcontract,


         cost.MATERIALCHARGESCOST as SplitChargesCost,
         cost.MATERIALREVENUE as SplitReveneuCost

       ,itemtype.GCMCODE                     as ItemTypeCode  
       ,itemtype.GCMNAME                     as ItemTypeName , 
       viewrouting.STAGE as Stage,
       viewrouting.STEP as Step
       from 
          MPRODUCTCOST cost,   
          MITEM item  
         left outer join    VWRouting viewrouting on(viewrouting.itemid=item.itemid and viewrouting.FROMDATE<=':todate' and viewrouting.TODATE>=':todate') 
         left outer join    VWRouting prevviewrouting on(viewrouting.itemid=prevviewrouting.itemid and prevviewrouting.FROMDATE<='2014/04/30' and prevviewrouting.TODATE>='2014/04/30' and prevviewrouting.outputskuid= viewrouting.PreviousSKUID and  prevviewrouting.ITEMID= viewrouting.PreviousItemID), 

          MSKU sku,
          muom UOM,MGCM itemtype
         where 1=1
         and cost.SKUID=sku.SKUID
         AND COST.ITEMID=item.ITEMID
         AND item.PURCHASEUOMID=UOM.UOMID
         and cost.type=:type
         and cost.OUID=:ouid
       
         :proditemreplace
         :replaceskucondition
         AND  sku.skuId=viewrouting.PreviousSKUID and  cost.FromDate>=':fromdate'and  cost.ToDate<=':todate'
         and viewrouting.PreviousSKUID<>-1  
         and SKU.SKUID=COST.SKUID
        and  cost.COSTANALYSISID=:costanalysisid
         and item.ITEMTYPEID=itemtype.GCMID 
         order by viewrouting.SLNO,ItemCode
";

                    // The array includes proditemid although the query has no such placeholder.
                    // Matching is by position, so the names and values must stay aligned.
                    string[] paramnameCostReport = { "type", "ouid", "replacefieldsBOM", "replaceskucondition", "proditemid", "fromdate", "todate", "costanalysisid", "proditemreplace" };
                    // ItemId fills the proditemid slot, while the empty ProdItemReplace fills
                    // :proditemreplace. The item filter therefore reaches only the first branch,
                    // through ReplaceFieldsBOM.
                    object[] paramvalueCostReport = { Type, LoginDTO.WorkOUId, ReplaceFieldsBOM, ReplaceSkuCondition, ItemId, Periodfromdate, Periodtodate, CostAnalysisIdInt, ProdItemReplace };
                    // Each level-0 line needs a cost row for the component's own variant in this
                    // analysis, because bomdetail.SKUID=COST.SKUID and the cost tests sit in the
                    // WHERE clause. Only lines whose production stage equals the routing stage, or
                    // that have no routing stage, are kept. The routed-in branch values the
                    // previous variant at its own cost: a TotalCost of 40 and a Quantity of 5 give
                    // a Value of 200. Type reads 'M' when ISMAKEORBUY is 0 and 'B' otherwise, and
                    // routed-in rows are always 'M'.
                    MaterialCostSql = commonFunctionDAL.ChangedByNamedParam(MaterialCostSql, paramnameCostReport, paramvalueCostReport);
               


                    // The "as" cast returns null if the DAL returns any IList that is not a List,
                    // and FindAll below would then throw.
                    MaterialNormalCost = genericLazyLoadingDAL.ExceuteSelectQuery<ProcessDetailExpandedReportDTO>(MaterialCostSql, LoginDTO);
                }

                // Stays empty for report types 0 and 1, so the expanded FindAll for each row
                // returns an empty list that is never assigned to the row.
                List<ProcessDetailExpandedReportDTO> MaterialNormalExtendedCost = new List<ProcessDetailExpandedReportDTO>();
                // The expanded multi-level material list is built only for report types 2 and 3.
                if (ReportTypeInt == 2 || ReportTypeInt == 3)
                {
                    // Returns the BOM lines below level 0 together with their parent line. The
                    // parent is found by cutting the last 4 characters from the child LevelCode.
                    // For example, a child with code 001.002 has parent 001, and a child whose
                    // code is 3 characters or fewer falls back to '001'. Only lines with a made
                    // parent (ISMAKEORBUY=0) are kept. The Split columns add the level-0 process,
                    // charges and revenue of the child's own BOM to the prior-variant costs. Rows
                    // are ordered by parent code and then by child code, so each parent's children
                    // appear together.
                    MaterialCostSqlExtended = @"select distinct 
             bom.PRODUCTIONITEMID    as FilterItemId,
             case when productionsku.SkuId is null then -1 else  productionsku.SkuId end    as FilterSkuId,
            bomdetail.SLNO           as Slno,
            bomdetail.BOMLevel          as Level,
            ParentItem.ITEMID        as ParentItemId,
            ParentItem.ITEMCODE      as ParentItemCode,
            ParentItem.ITEMNAME      as ParentItemName,
            parentdtl.QUANTITY       as ParentQuantity,

            parerntUOM.UOMID			    as ParentUomId,
            parerntUOM.UOMCODE              as ParentUomCode,    
            parerntUOM.UOMNAME              as ParentUomName,  

            CASE when ParentItem.ISMAKEORBUY=0 then 'M'else 'B' END    as ParentType,
            CASE when ParentItem.ITEMORTEMPLATE=0 then 'I'else 'T' END as ParentItemOrTemplate,--string    

            final.PROCESSCOST       as ParentProcessCost,
            final.SubPROCESSCOST    as ParentSubContractProcessCost,


            final.CHARGESCOST       as ParentCharges,
            final.REVENUE           as ParentRevenue,

          isnull(previouslevelParents.PrevProcess,0)       as ParentPreviousProcessCost,
          isnull(previouslevelParents.PrevCharges,0)       as ParentPreviousCharges,
          isnull(previouslevelParents.PrevRevenue,0)       as ParentPreviousRevenue,



            item.ITEMID              as ItemId,
            item.ITEMCODE            as ItemCode,
            item.ITEMNAME            as ItemName,    
            Sku.SKUID                as SkuId,
            Sku.SKUCODE              as SkuCode,
            Sku.SKUNAME              as SkuName,
            uom.UOMID				   as UomId,
            uom.UOMCODE              as UomCode,    
            uom.UOMNAME              as UomName,  
            CASE when Item.ISMAKEORBUY=0 then 'M'else 'B' END    as Type,--string   
            CASE when Item.ITEMORTEMPLATE=0 then 'I'else 'T' END as ItemOrTemplate,--string    
            cost.TOTALCOST							 as Cost,
            bomdetail.finalQUANTITY					        	 as Quantity,
            (cost.TOTALCOST*bomdetail.finalQUANTITY)                        as Value,

            bomdetail.LEVELCODE      as TreeCode,
            cost.MATERIALTOTALCOST   as MaterialCost,

            cost.INHOUSEPROCESSCOST     as ProcessCostInHouse,
            cost.SUBCONTRACTPROCESSCOST as ProcessCostSubcontract,


         
            cost.CHARGESCOST         as Charges,
            cost.REVENUE             as Revenue
            ,case when len(bomdetail.LevelCode)>3 then substring(bomdetail.LevelCode, 1, (len(bomdetail.LevelCode)-4)) else '0' end as LevelCode

        

          ,cost.MATERIALCOST as SplitMaterialCost,


         ISNULL(prevlevelprocess.SplitProcessCostInHouse,0 )+Isnull(previouslevelChildParents.InPrevProcess,0)   as SplitProcessCostInHouse,
         ISNULL(prevlevelprocess.SplitProcessCostSubcontract,0)  +Isnull(previouslevelChildParents.SubPrevProcess,0)     as SplitProcessCostSubcontract,


         ISNULL(prevlevelprocess.SplitChargesCost,cost.MATERIALCHARGESCOST )+Isnull(previouslevelChildParents.PrevCharges,0) as SplitChargesCost,
         ISNULL(prevlevelprocess.SplitReveneuCost,cost.MATERIALREVENUE )+Isnull(previouslevelChildParents.PrevRevenue,0) as SplitReveneuCost


            from 

                 MBOM bom 
              
                 left outer join  FNSKU(':todate',':todate') productionsku on(  bom.PRODUCTIONITEMID=productionsku.ItemId ) 

              left outer join  MBOMDETAIL bomdetail  on( bom.BOMID=bomdetail.BomId and  bom.FROMDATE<=':todate' and     bom.TODATE>=':todate' and  productionsku.SKUID=bomdetail.SKUID )
              left outer join VWRouting viewrouting on(viewrouting.itemid=bom.PRODUCTIONITEMID and 	viewrouting.FROMDATE<=':todate' and 	viewrouting.TODATE>=':todate' and ISNULL( productionsku.skuId,-1) =viewrouting.OUTPUTSKUID   and (bomdetail.PRODUCTIONSTAGE=viewrouting.stage ))
           


              left outer join MBOMDETAIL parentdtl on( bomdetail.BOMID=parentdtl.bomid )
              left outer join  MITEM ParentItem on(   parentdtl.ITEMID=ParentItem.ITEMID)


               left outer join  MPRODUCTCOST cost on(bomdetail.ITEMID=cost.ITEMID     and cost.type=:type and cost.OUID=:ouid and  cost.COSTANALYSISID=:costanalysisid)
               left outer join  MSKU sku on( cost.SKUID=sku.SKUID)
               left outer join  MPRODUCTCOST ParentProdcost on( ParentProdcost.COSTANALYSISID=:costanalysisid and parentdtl.ITEMID=ParentProdcost.ITEMID and parentdtl.SKUID=ParentProdcost.SKUID and ParentProdcost.FromDate<=':fromdate'and  ParentProdcost.ToDate>=':todate'   and ParentProdcost.type=:type  and ParentProdcost.OUID=:ouid )

              left outer join (
                     select a.ITEMID,a.OUTPUTSKUID, SUM(prevcost.PROCESSCOST) as PrevProcess,SUM(prevcost.CHARGESCOST) as PrevCharges,SUM(prevcost.REVENUE) as PrevRevenue from  

             VWRouting a  
            left outer join MPRODUCTCOST b on (b.COSTANALYSISID=:costanalysisid  and a.itemid=b.ITEMID and a.OUTPUTSKUID=b.skuid and  b.type=:type  and b.OUID=:ouid and  b.FromDate<=':fromdate'and  b.ToDate>=':todate' and   a.FromDate<=':todate'and  a.ToDate>=':todate')       
            left outer join  MPRODUCTCOST prevcost on
             ( prevcost.COSTANALYSISID=:costanalysisid  and b.ITEMID=prevcost.ITEMID and prevcost.SKUID=a.PreviousSKUID  
            and prevcost.type=:type  and prevcost.OUID=:ouid and  prevcost.FromDate<=':fromdate'and  prevcost.ToDate>=':todate')
           
              -- where  a.ITEMID=-1499988039
           

            group by  a.ITEMID,a.OUTPUTSKUID) previouslevelParents
                 on(previouslevelParents.ITEMID=bom.productionitemid and previouslevelParents.OUTPUTSKUID=productionsku.skuid) 


                left outer join  
                MITEM item on( bomdetail.ITEMID=item.ITEMID)
                left outer join VWRouting LocationRouting on (LocationRouting.FROMDATE<=':todate' 
                                               and  LocationRouting.TODATE>=':todate' and LocationRouting.OUTPUTITEMID=item.ITEMID and LocationRouting.OUTPUTSKUID= sku.skuid  )
           
            OUTER apply  ( select    
          

             Sum((cost.INHOUSEPROCESSCOST    + Cost.MATERIALINHOUSEPROCESSCOST    )*b.FINALQUANTITY )      SplitProcessCostInHouse,
             Sum((cost.SUBCONTRACTPROCESSCOST+ cost.MATERIALSUBCONTRACTPROCESSCOST)*b.FINALQUANTITY )    SplitProcessCostSubcontract,

             Sum(  cost.CHARGESCOST ) SplitChargesCost,
             Sum(cost.REVENUE) SplitReveneuCost
            from MBOM a, MBOMDETAIL b
              left outer join VWRouting prevLocationRouting
              on (prevLocationRouting.FROMDATE<=':todate' 
                                  and  prevLocationRouting.TODATE>=':todate' and prevLocationRouting.OUTPUTITEMID=b.ITEMID and prevLocationRouting.OUTPUTSKUID= b.skuid  )
                                  
          left outer join MPRODUCTCOST  cost on (  cost.type=:type and cost.OUID=:ouid and  cost.COSTANALYSISID=:costanalysisid and cost.ITEMID=b.ITEMID and cost.SKUID=b.SKUID)


         where a.BOMID=b.BOMID and a.PRODUCTIONITEMID=item.ITEMID and BOMLEVEL=0
         and  a.FROMDATE<=':todate' and     a.TODATE>=':todate' ) prevlevelprocess

        outer apply(
        select a.ITEMID,a.OUTPUTSKUID, 
      

         SUM(  prevcost.INHOUSEPROCESSCOST   ) as InPrevProcess,
         SUM(  prevcost.SUBCONTRACTPROCESSCOST  ) as SubPrevProcess,

        SUM(prevcost.CHARGESCOST) as PrevCharges,
        SUM(prevcost.REVENUE) as PrevRevenue from  
         VWRouting a  
        left outer join MPRODUCTCOST b on (b.COSTANALYSISID=:costanalysisid  and a.itemid=b.ITEMID and a.OUTPUTSKUID=b.skuid 
            and  b.type=:type  and b.OUID=:ouid and  b.FromDate<=':fromdate'and  b.ToDate>=':todate' 
                and   a.FromDate<=':todate'and  a.ToDate>=':todate'  and case when a.OUTPUTSKUID=-1 then case  when a.PreviousSKUID=-1 then 0 else 1 END else 1 end =1)       
        left outer join  MPRODUCTCOST prevcost on
         ( prevcost.COSTANALYSISID=:costanalysisid  and b.ITEMID=prevcost.ITEMID and prevcost.SKUID=a.PreviousSKUID  
        and prevcost.type=:type  and prevcost.OUID=:ouid and  prevcost.FromDate<=':fromdate'and  prevcost.ToDate>=':todate')


         left outer join  VWRouting prev on(prev.FROMDATE<=':todate'  
                                      and  prev.TODATE>=':todate' and prev.OUTPUTITEMID=prevcost.ITEMID and prev.OUTPUTSKUID= a.PreviousSKUID)

          where  a.ITEMID=ITEM.itemid and a.OUTPUTSKUID=SKU.skuid
         group by  a.ITEMID,a.OUTPUTSKUID

         ) previouslevelChildParents,

            
                 MUOM uom,
                 MITEMCATEGORY itemcat,
                 MITEMSUBCATEGORY itemsubcat,
                 Mitem productionItem
            
            , MUOM parerntUOM,




            (select  SUM(CASE WHEN B.LOCATIONTYPE=0 THEN  Processcost ELSE 0 END )as ProcessCost,
                SUM(CASE WHEN B.LOCATIONTYPE in(1,2) THEN  Processcost ELSE 0 END )as SubPROCESSCOST,
               SUM(ChargesCost)as ChargesCost,SUM(Revenue)as Revenue,A.ITEMID 
               from MPRODUCTCOST a
                    left outer join VWRouting b on( b.FROMDATE<=':todate' and  b.TODATE>=':todate' AND A.ITEMID=B.OUTPUTITEMID AND A.SKUID=B.OUTPUTSKUID)
                where 1=1
               --and  ITEMID =-1499998378
               and A.FROMDATE>=':fromdate' and A.TODATE<=':todate' and A.OUID=:ouid and A.TYPE=:type group by A.ITEMID)final




               where 1=1
                and final.ITEMID=ParentItem.ITEMID
           
               and bomdetail.ITEMID=item.ITEMID
            
               and bomdetail.UOMID=uom.UOMID
            
              and productionItem.CATEGORYID=itemcat.ITEMCATEGORYID
              and productionItem.SUBCATEGORYID=itemsubcat.ITEMSUBCATEGORYID
              and  bom.PRODUCTIONITEMID=productionItem.ItemId
            and bom.DefaultBOMID=productionItem.defaultbomid
            
              and bomdetail.BOMLEVEL<>0
            
              and bomdetail.SKUID=cost.SKUID

            and bomdetail.LEVELCODE not in('001')
             and parentdtl.UOMID=parerntUOM.UOMID
           
               :replacefieldsBOM
               and ParentItem.ISMAKEORBUY=0
              and case when len(bomdetail.LevelCode)>3 then substring(bomdetail.LevelCode, 1, (len(bomdetail.LevelCode)-4)) else '001'end=parentdtl.LevelCode   
               order by case when len(bomdetail.LevelCode)>3 then substring(bomdetail.LevelCode, 1, (len(bomdetail.LevelCode)-4)) else '0' end,bomdetail.LevelCode 
";

                    // The expanded query has no :replaceskucondition or :proditemreplace
                    // placeholders, so six names are enough. It also adds no routed-in previous
                    // variants, unlike the level-0 query.
                    string[] paramnameExpanded = { "type", "ouid", "replacefieldsBOM", "fromdate", "todate", "costanalysisid" };
                    // This query takes ReplaceFieldsBOMFull, which filters the variant through
                    // productionsku instead of routing.
                    object[] paramvalueExpanded = { Type, LoginDTO.WorkOUId, ReplaceFieldsBOMFull, Periodfromdate, Periodtodate, CostAnalysisIdInt };
                    // Unlike the level-0 query, Quantity here is finalQUANTITY with no unit
                    // conversion, so 2 boxes stay 2, and Value is the component's TOTALCOST times
                    // that quantity. The parent columns come from the final aggregate, which sums
                    // in-house and subcontract process cost, charges and revenue per parent item
                    // over its cost rows of this type and unit in the period. Because final is
                    // joined in the WHERE clause, a line whose parent has no such rows is dropped.
                    MaterialCostSqlExtended = commonFunctionDAL.ChangedByNamedParam(MaterialCostSqlExtended, paramnameExpanded, paramvalueExpanded);
               


                    // Runs in the report session like the other queries. The result is matched to
                    // summary rows only through FilterItemId and FilterSkuId, which are the
                    // produced item and its FNSKU variant, or -1 when FNSKU gives no variant for
                    // the item.
                    MaterialNormalExtendedCost = genericLazyLoadingDAL.ExceuteSelectQuery<ProcessDetailExpandedReportDTO>(MaterialCostSqlExtended, LoginDTO);
                }


                // Attached to every summary row whatever the report type, unlike the material
                // lists, because one of the two process queries always runs.
                List<ProcessCostReportDTO> ProcessDetailList = new List<ProcessCostReportDTO>();
                // For costing types other than 2, the process cost comes from routing rates plus
                // the bill of resources. When a routing step has no resource rows, its work-center
                // resources are used instead. The duration is converted to hours: for example,
                // 5400 seconds becomes 5400/3600 = 1.5, and 2 days becomes 48. DetailValue is cost
                // × workload × resources × hours / 100, so a workload of 50 means half.
                if (Type != 2)//Actual
                {
                    // Each row is one routing step of a costed item variant, repeated once per
                    // resource row from FinalBor; through the left join, a step with no resource
                    // rows keeps one row with null detail columns. The routing version used is the
                    // one in force on the cost row's ToDate, not on the report to-date. FinalBor's
                    // first branch prices resources by the cost in force on the to-date. Its
                    // work-centre branch, limited to in-house steps, needs a resource cost that
                    // covers the whole period, takes the step's manufacturing lead time as
                    // duration and reads MBILLOFRESOURCE rows with TYPE 4.
                    DirecttProdcost = @"select 
          Item.ItemId                          as FilterItemId,
          sku.SkuId                            as FilterSkuId,
         routingversiondetail.SLNO             as Slno, 
         routingversiondetail.STAGE            as Stage, 
         routingversiondetail.STEP             as Step, 
         routingprocess.PROCESSID              as ProcessId, 
         routingprocess.PROCESSCODE            as ProcessCode,     
         routingprocess.PROCESSNAME            as ProcessName, 
         CASE when routingversiondetail.LocationType=0 then 'In House' else 'SubContract' end as LocationType, 
          
          case when routingversiondetail.LocationType=0 then case when cost.TYPE=0 then   routingversiondetail.RATE  else case when cost.TYPE=1 then   routingversiondetail.STANDARDRATE else  routingversiondetail.RATE end  end else  routingversiondetail.STANDARDRATE end     as Cost, 

         routingversiondetail.LEADTIMELOTSIZE            as LotSize, 
         routingversiondetail.FIXEDLEADTIME              as SetupTime,  
         routingversiondetail.MANUFACTURINGLEADTIME      as ManufacturingTime, 
         routingversiondetail.VARIABLELEADTIME           as CycleTime,
          case  routingversiondetail.LEADTIMEUOM when 0 then 'Second' when 1 then  'Minute' when 2 then 'Hour' when 3 then 'Day' when 4 then 'Week'  when 5 then 'Month'   end as TimeUom ,  

         cost.QUANTITY            as Quantity,   
        (cost.QUANTITY*case when cost.TYPE=0 then   routingversiondetail.RATE else   case when cost.TYPE=2 then routingversiondetail.RATE else 0 END end)  as Value, 

          FinalBor.DetailSlno                 as DetailSlno,    
          FinalBor.DetailType                 as DetailType,    
         FinalBor.DetailResourceTypeId        as DetailResourceTypeId, 
         FinalBor.DetailResourceTypeCode      as DetailResourceTypeCode,      
         FinalBor.DetailResourceTypeName      as DetailResourceTypeName,  
          FinalBor.DetailResourceCost          as DetailResourceCost,  
          FinalBor.DetailUomId                 as DetailUomId,  
          FinalBor.DetailUomCode               as DetailUomCode,  
         FinalBor.DetailUomName               as DetailUomName,  
         FinalBor.DetailNumber                as DetailNumber,  
         FinalBor.DetailWorkLoad              as DetailWorkLoad,  
        
         cast (FinalBor.DetailDuration as varchar)  as DetailDuration,  
         FinalBor.DetailValue                 as DetailValue,  
         FinalBor.DetailProcessId             as DetailProcessId,  
         FinalBor.DetailProcessCode           as DetailProcessCode,  
         FinalBor.DetailProcessName           as DetailProcessName,  
         FinalBor.DetailRoutingOperationId    as DetailRoutingOperationId, 
         s.SKUCODE as SKUCode,
         s.SKUNAME as SKUName,
         wc.WORKCENTERCODE as WorkCenterCode,
         wc.WORKCENTERNAME as WorkCenterName


       from     
        mitem item,    
        MITEMCATEGORY itemcat,
        MITEMSUBCATEGORY itemsubcat,
         FNSKU (':todate',':todate') sku,  
        MPRODUCTCOST cost, 
        mrouting routing, 
        mroutingversion routingversion,   
        MPROCESS routingprocess, 
        MSKU s, 
        Mworkcenter wc,
        mroutingversiondetail routingversiondetail 

        left outer join 

        (  Select  
           bor.ROUTINGDETAILID, 
            bor.SLNO                 as DetailSlno,    
           CASE when resrtype.RESOURCENATURE=0 then 'Machinary'else CASE when resrtype.RESOURCENATURE=1 then 'Employee' else 'Others' end END             as DetailType,   
           resrtype.RESOURCETYPEID            as DetailResourceTypeId, 
           resrtype.RESOURCETYPECODE          as DetailResourceTypeCode,   
           resrtype.RESOURCETYPENAME          as DetailResourceTypeName,  
           restypecost.COST                   as DetailResourceCost,  
           uom.UOMID                          as DetailUomId,  
           uom.UOMCODE                        as DetailUomCode,  
           uom.UOMNAME                        as DetailUomName,  
           bor.NUMBEROFRESOURCES              as DetailNumber,  
           bor.RESOURCEWORKLOAD               as DetailWorkLoad,  
           case bor.TIMEUOM when 0 then bor.TIMEREQUIRED/3600 when 1 then bor.TIMEREQUIRED/60 when 2 then bor.TIMEREQUIRED when 3 then bor.TIMEREQUIRED*24 when 4 then bor.TIMEREQUIRED*7*24  when 5 then bor.TIMEREQUIRED*30*24   end                      as DetailDuration,  
            (restypecost.COST*bor.RESOURCEWORKLOAD*  bor.NUMBEROFRESOURCES * case bor.TIMEUOM when 0 then bor.TIMEREQUIRED/3600 when 1 then bor.TIMEREQUIRED/60 when 2 then bor.TIMEREQUIRED when 3 then bor.TIMEREQUIRED*24 when 4 then bor.TIMEREQUIRED*7*24  when 5 then bor.TIMEREQUIRED*30*24   end    )/(100*1)  as DetailValue,  
           process.PROCESSID           as DetailProcessId,  
           process.PROCESSCODE         as DetailProcessCode,  
           process.PROCESSNAME         as DetailProcessName,  
           routingoperation.ROUTINGOPERATIONID as DetailRoutingOperationId 


       from  


       VWRouting viewrouting  
       left outer join      MBILLOFRESOURCE bor on( viewrouting.ROUTINGDETAILID=bor.ROUTINGDETAILID and  viewrouting.FROMDATE<=':todate' and viewrouting.TODATE>=':todate') 
       left outer join     MROUTINGOPERATION routingoperation  on(viewrouting.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID) 
       left outer join     MROUTINGVERSIONDETAIL  routingversiondetail on( routingversiondetail.ROUTINGDETAILID=viewrouting.ROUTINGDETAILID) 
       left outer join     MPROCESS process  on( process.PROCESSID=viewrouting.PROCESSID) 
       left outer join     MRESOURCETYPE resrtype   on(  bor.resourceTypeid=resrtype.resourceTypeid ) 
       left outer join     MRESOURCETYPECOST restypecost   on(     restypecost.TYPE=:type and  restypecost.RESOURCETYPEID=bor.RESOURCETYPEID  and restypecost.PERIODFROM<=':todate' and restypecost.PERIODTO>=':todate'   ) 
       left outer join     MUOM uom          on(  restypecost.UOMID=uom.UOMID   and  bor.RESOURCETYPEID=resrtype.RESOURCETYPEID   ) 
        where 1=1 
        --and    viewrouting.ItemId in (-1499998327) 
       --and   viewrouting.Outputskuid in (-1499999962) 
        and  bor.ROUTINGDETAILID is not null 


     
  union all

          select 
          routingversiondetail.ROUTINGDETAILID,

           Workcenter.SLNO                 as DetailSlno,  
           CASE when resrtype.RESOURCENATURE=0 then 'Machinary'else CASE when resrtype.RESOURCENATURE=1 then 'Employee' else 'Others' end END             as DetailType, 
           resrtype.RESOURCETYPEID            as DetailResourceTypeId,
           resrtype.RESOURCETYPECODE          as DetailResourceTypeCode, 
           resrtype.RESOURCETYPENAME          as DetailResourceTypeName,
           restypecost.COST                   as DetailResourceCost,
           uom.UOMID                          as DetailUomId,
           uom.UOMCODE                        as DetailUomCode,
           uom.UOMNAME                        as DetailUomName,
           Workcenter.NUMBEROFRESOURCES              as DetailNumber,
           Workcenter.RESOURCEWORKLOAD               as DetailWorkLoad,
           case  routingversiondetail.LEADTIMEUOM when 0 then routingversiondetail.MANUFACTURINGLEADTIME/3600 when 1 then routingversiondetail.MANUFACTURINGLEADTIME/60 when 2 then routingversiondetail.MANUFACTURINGLEADTIME when 3 then routingversiondetail.MANUFACTURINGLEADTIME*24 when 4 then routingversiondetail.MANUFACTURINGLEADTIME*7*24  when 5 then routingversiondetail.MANUFACTURINGLEADTIME*30*24   end DetailDuration,
           (restypecost.COST*Workcenter.RESOURCEWORKLOAD*  Workcenter.NUMBEROFRESOURCES * (case  routingversiondetail.LEADTIMEUOM when 0 then routingversiondetail.MANUFACTURINGLEADTIME/3600 when 1 then routingversiondetail.MANUFACTURINGLEADTIME/60 when 2 then routingversiondetail.MANUFACTURINGLEADTIME when 3 then routingversiondetail.MANUFACTURINGLEADTIME*24 when 4 then routingversiondetail.MANUFACTURINGLEADTIME*7*24  when 5 then routingversiondetail.MANUFACTURINGLEADTIME*30*24   end ) )/(100*1)  as DetailValue,
           process.PROCESSID           as DetailProcessId,
           process.PROCESSCODE         as DetailProcessCode,
           process.PROCESSNAME         as DetailProcessName,
           routingoperation.ROUTINGOPERATIONID as DetailRoutingOperationId

                from  
                mitem item    
               left outer join mrouting routing on(item.itemid=routing.itemid) 
               left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' ) 
               left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType=0  and  routingversiondetail.OUTPUTITEMID=item.ItemId)   
               left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID) 
               left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID )  
               left outer join [DBO].FNSKU(':todate',':todate')  sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID)  
               left outer join  MBILLOFRESOURCE Workcenter on( Workcenter.TYPE=4 and Workcenter.WORKCENTERID=routingversiondetail.WORKCENTERID and routingversiondetail.WORKCENTERID<>-1 and  Workcenter.FROMDATE<=':todate' and Workcenter.Todate>=':todate'  ) 
               left outer join mresourcetypecost restypecost on(  Workcenter.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:type  ) 
               left outer join     MRESOURCETYPE resrtype   on(  Workcenter.resourceTypeid=resrtype.resourceTypeid )
               left outer join     MPROCESS process  on( process.PROCESSID=routingversiondetail.PROCESSID)
               left outer join     MUOM uom          on(  restypecost.UOMID=uom.UOMID   )
              where  1=1 
               and  sku.ItemId=item.ItemId 
               --and item.itemid=-1499977980
               and bor.ROUTINGDETAILID is null   and Workcenter.BILLOFRESOURCEID is not null
  




  )FinalBor   on(FinalBor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID) 


       where  1=1 
             and routingversiondetail.OUTPUTITEMID=item.ItemId 
             and  routingversiondetail.OUTPUTSKUID=sku.SKUID      
             and  routing.routingId=routingversion.routingId 
             and  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID 
             and  routingversion.FROMDATE<=cost.TODATE and routingversion.Todate>=cost.TODATE    
             and  sku.ItemId=item.ItemId 
             and item.CATEGORYID=itemcat.ITEMCATEGORYID
             and item.SUBCATEGORYID=itemsubcat.ITEMSUBCATEGORYID
             and  routingversiondetail.PROCESSID=routingprocess.PROCESSID 
             and routingversiondetail.OUTPUTSKUID= s.skuid
             and routingversiondetail.WORKCENTERID=wc.WORKCENTERID
             and cost.ITEMID=item.ITEMID 
             and cost.type=:type
             and cost.OUID=:ouid
             and cost.COSTANALYSISID=:costanalysisid
             :replacefields
             and cost.SKUID=sku.SKUID    
";

                    // The placeholders are filled by position, so the names and values must be
                    // kept in the same order.
                    string[] paramnameDirectCost = { "type", "ouid", "replacefields", "fromdate", "todate", "costanalysisid" };
                    // ReplaceFields applies here through the item, sku, itemcat, itemsubcat and
                    // cost aliases in the FROM list. The item, variant, category, subcategory and
                    // summary-style period conditions therefore all narrow the process rows.
                    object[] paramvalueDirectCost = { Type, LoginDTO.WorkOUId, ReplaceFields, Periodfromdate, Periodtodate, CostAnalysisIdInt };
                    // ReplaceFields is never empty at this point because the period conditions are
                    // always appended. The process rows are therefore always limited to cost rows
                    // inside the period, as well as to the analysis, type and unit.
                    DirecttProdcost = commonFunctionDAL.ChangedByNamedParam(DirecttProdcost, paramnameDirectCost, paramvalueDirectCost);
               


                    // For a type-0 cost row with QUANTITY 10 and RATE 25, Value is 250. For type
                    // 1, Value is 0 whatever the rates, while the Cost column shows STANDARDRATE
                    // for in-house steps. Subcontract steps always show STANDARDRATE as Cost.
                    // Every resource row of a step repeats the same Quantity and Value, and all of
                    // them end up on the same summary row.
                    ProcessDetailList = genericLazyLoadingDAL.ExceuteSelectQuery<ProcessCostReportDTO>(DirecttProdcost, LoginDTO);
                }
                else //In Actual Case
                {
                    // For costing type 2 the process cost is built from recorded production
                    // resources in the period instead of routing rates. Minutes are divided by 60
                    // to give hours, and the highest matching type-2 resource cost is used. The
                    // second branch spreads nesting-plan production time over the items by their
                    // share of the plan's weight. Example: an item with 40 of 100 total weight,
                    // 120 minutes and a quantity of 10 gets (0.4 × 120 / 10) / 60 = 0.08 hours. A
                    // zero total weight or zero quantity is treated as 1 to avoid dividing by
                    // zero. That branch filters on the selected items when any are given.
                    DirecttProdcost = @"SELECT sub.ParentItemId                                        AS FilterItemId,
      sub.SKUID                                                           AS FilterSkuId,
      1                                                                   AS Slno,
      routingversiondetail.STAGE                                          AS Stage,
      routingversiondetail.STEP                                           AS Step,
      routingprocess.PROCESSID                                            AS ProcessId,
      routingprocess.PROCESSCODE                                          AS ProcessCode,
      routingprocess.PROCESSNAME                                          AS ProcessName,
      CASE
        WHEN routingversiondetail.LocationType = 0 THEN 'In House'
        ELSE 'SubContract'
      END                                                                 AS LocationType,
      CASE
        WHEN routingversiondetail.LocationType = 0 THEN
          CASE
            WHEN cost.TYPE = 0 THEN routingversiondetail.RATE
            ELSE
              CASE
                WHEN cost.TYPE = 1 THEN routingversiondetail.STANDARDRATE
                ELSE routingversiondetail.RATE
              END
          END
        ELSE routingversiondetail.STANDARDRATE
      END                                                                 AS Cost,
      routingversiondetail.LEADTIMELOTSIZE                                AS LotSize,
      routingversiondetail.FIXEDLEADTIME                                  AS SetupTime,
      routingversiondetail.MANUFACTURINGLEADTIME                          AS ManufacturingTime,
      routingversiondetail.VARIABLELEADTIME                               AS CycleTime,
      cost.QUANTITY                                                       AS Quantity,
      ( cost.QUANTITY * CASE
                          WHEN cost.TYPE = 0 THEN routingversiondetail.RATE
                          ELSE
                            CASE
                              WHEN cost.TYPE = 2 THEN routingversiondetail.RATE
                              ELSE 0
                            END
                        END )                                             AS Value,
      0                                                                   AS DetailSlno,
      ''                                                                  AS DetailType,
      FinalBor.RESOURCETYPEID                                             AS DetailResourceTypeId,
      restypedtl.ResourceTypeCode                                         AS DetailResourceTypeCode,
      restypedtl.ResourceTypeName                                         AS DetailResourceTypeName,
      FinalBor.Cost                                                       AS DetailResourceCost,
      -1                                                                  AS DetailUomId,
      'NONe'                                                              AS DetailUomCode,
      'NONE'                                                              AS DetailUomName,
      0.00                                                                AS DetailNumber,
      100.00                                                              AS DetailWorkLoad,
      Cast (Round(CONVERT(VARCHAR, ( FinalBor.Duration )), 4) AS VARCHAR) AS DetailDuration,
      Cast(  Round( (FinalBor.Cost * FinalBor.Duration),4)  as Numeric(18,4))   AS DetailValue,
      processdtl.PROCESSID                                                AS DetailProcessId,
      processdtl.PROCESSCODE                                              AS DetailProcessCode,
      processdtl.PROCESSNAME                                              AS DetailProcessName,
      -1                                                                  AS DetailRoutingOperationId
        FROM   (SELECT item.itemid                      AS ParentItemId,
              Isnull(inddetail.SKUID, 0)       AS SKUID,
              Cast (Sum(CASE
                          WHEN production.PRODUCTIONDATE IS NOT NULL THEN Isnull(prodresc.DURATION, 0)
                          ELSE 0
                        END) AS FLOAT) / 60    AS Duration,
              Max(Isnull(restypecost.Cost, 0)) AS Cost,
              Sum (CASE
                     WHEN production.PRODUCTIONDATE IS NOT NULL THEN Isnull(proddetail.PRODUCTIONQUANTITY, 0)
                     ELSE 0
                   END)                        AS PRODUCTIONQUANTITY,
              routingversiondetail.PROCESSID,
              routingversiondetail.ROUTINGDETAILID
       FROM   mitem item
              LEFT OUTER JOIN mrouting routing
                ON( item.itemid = routing.itemid )
              LEFT OUTER JOIN mroutingversion routingversion
                ON( routing.routingId = routingversion.routingId
                    AND routingversion.FROMDATE <= ':todate'
                    AND routingversion.Todate >= ':todate' )
              LEFT OUTER JOIN mroutingversiondetail routingversiondetail
                ON( routingversion.ROUTINGVERSIONID = routingversiondetail.ROUTINGVERSIONID
                    AND routingversiondetail.LocationType IN( 0, 1 )
                    AND routingversiondetail.OUTPUTITEMID = item.ItemId )
              LEFT OUTER JOIN [DBO].Fnsku(':todate', ':todate') sku
                ON( routingversiondetail.OUTPUTSKUID = sku.SKUID )
              LEFT OUTER JOIN TINDENTDETAIL inddetail
                ON( item.ITEMID = inddetail.ITEMID
                    AND sku.SKUID = inddetail.SKUID )
              LEFT OUTER JOIN TPRODUCTIONDETAIL proddetail
                ON( inddetail.INDENTDETAILID = proddetail.INDENTDETAILID )
              LEFT OUTER JOIN TPRODUCTION production
                ON( production.PRODUCTIONID = proddetail.PRODUCTIONID
                    AND production.OUID =:ouid
                    AND production.PRODUCTIONDATE >= ':fromdate'
                    AND production.PRODUCTIONDATE <= ':todate' )
              LEFT OUTER JOIN TPRODUCTIONRESOURCE prodresc
                ON( proddetail.PRODUCTIONDETAILID = prodresc.PRODUCTIONDETAILID )
              LEFT OUTER JOIN mresourcetypecost restypecost
                ON( prodresc.resourceTypeid = restypecost.resourceTypeid
                    AND restypecost.PERIODFROM <= ':fromdate'
                    AND restypecost.PERIODTO >= ':todate'
                    AND restypecost.Type = 2 )
       WHERE  1 = 1
              AND sku.ItemId = item.ItemId

              --AND item.ITEMID = -1499985605
              --AND sku.skuid = -1499986254

       GROUP  BY item.itemid,
                 routingversiondetail.RoutingDetailId,
                 inddetail.SKUID,
                 routingversiondetail.LOCATIONTYPE,
                 routingversiondetail.PROCESSID,
                 routingversiondetail.ROUTINGDETAILID)sub
      LEFT OUTER JOIN (SELECT item.itemid                      AS ParentItemId,
                              Isnull(inddetail.SKUID, 0)       AS SKUID,
                              Cast (Sum(CASE
                                          WHEN production.PRODUCTIONDATE IS NOT NULL THEN Isnull(prodresc.DURATION, 0)
                                          ELSE 0
                                       END) AS FLOAT) / 60    AS Duration,
                              Max(Isnull(restypecost.Cost, 0)) AS Cost,
                             Sum (CASE
                                    WHEN production.PRODUCTIONDATE IS NOT NULL THEN Isnull(proddetail.PRODUCTIONQUANTITY, 0)
                                     ELSE 0
                                   END)                        AS PRODUCTIONQUANTITY,
                              routingversiondetail.PROCESSID,
                              routingversiondetail.ROUTINGDETAILID,
                             restypecost.RESOURCETYPEID
                       FROM   mitem item
                              LEFT OUTER JOIN mrouting routing
                                ON( item.itemid = routing.itemid )
                              LEFT OUTER JOIN mroutingversion routingversion
                                ON( routing.routingId = routingversion.routingId
                                    AND routingversion.FROMDATE <= ':todate'
                                    AND routingversion.Todate >= ':todate' )
                              LEFT OUTER JOIN mroutingversiondetail routingversiondetail
                                ON( routingversion.ROUTINGVERSIONID = routingversiondetail.ROUTINGVERSIONID
                                    AND routingversiondetail.LocationType IN( 0, 1 )
                                    AND routingversiondetail.OUTPUTITEMID = item.ItemId )
                              LEFT OUTER JOIN [DBO].Fnsku(':todate', ':todate') sku
                                ON( routingversiondetail.OUTPUTSKUID = sku.SKUID )
                              LEFT OUTER JOIN TINDENTDETAIL inddetail
                                ON( item.ITEMID = inddetail.ITEMID
                                    AND sku.SKUID = inddetail.SKUID )
                              LEFT OUTER JOIN TPRODUCTIONDETAIL proddetail
                                ON( inddetail.INDENTDETAILID = proddetail.INDENTDETAILID )
                              LEFT OUTER JOIN TPRODUCTION production
                                ON( production.PRODUCTIONID = proddetail.PRODUCTIONID
                                    AND production.OUID =:ouid
                                    AND production.PRODUCTIONDATE >= ':fromdate'
                                    AND production.PRODUCTIONDATE <= ':todate' )
                              LEFT OUTER JOIN TPRODUCTIONRESOURCE prodresc
                                ON( proddetail.PRODUCTIONDETAILID = prodresc.PRODUCTIONDETAILID )
                              LEFT OUTER JOIN mresourcetypecost restypecost
                                ON( prodresc.resourceTypeid = restypecost.resourceTypeid
                                    AND restypecost.PERIODFROM <= ':fromdate'
                                    AND restypecost.PERIODTO >= ':todate'
                                    AND restypecost.Type = 2 )
                       WHERE  1 = 1
                              AND sku.ItemId = item.ItemId
                              --AND item.ITEMID = -1499985605
                              --AND sku.skuid = -1499986254
                       GROUP  BY item.itemid,
                                 routingversiondetail.RoutingDetailId,
                                 inddetail.SKUID,
                                 routingversiondetail.LOCATIONTYPE,
                                 routingversiondetail.PROCESSID,
                                 routingversiondetail.ROUTINGDETAILID,
                                 restypecost.RESOURCETYPEID)finalbor
        ON( finalbor.ParentItemId = sub.ParentItemId
            AND finalbor.SKUID = sub.SKUID )
      LEFT OUTER JOIN MRESOURCETYPE restypedtl
        ON( restypedtl.RESOURCETYPEID = finalbor.RESOURCETYPEID )
      LEFT OUTER JOIN MPROCESS processdtl
        ON( processdtl.PROCESSID = finalbor.PROCESSID ),
      MROUTINGVERSIONDETAIL routingversiondetail,
      MPROCESS routingprocess,
      MPRODUCTCOST cost,Mitem item
      WHERE  sub.ROUTINGDETAILID = routingversiondetail.ROUTINGDETAILID
      AND routingversiondetail.PROCESSID = routingprocess.PROCESSID
      AND cost.TYPE = 2
      AND cost.ITEMID = sub.ParentItemId
      AND cost.SKUID = sub.SKUID
      AND cost.FROMDATE >= ':fromdate'
      AND cost.FROMDATE <= ':todate'
       and cost.Ouid=:ouid
      
      :costitemreplace
       and cost.itemId=item.ItemId and Item.BOMTYPE<>5
      AND cost.COSTANALYSISID =':costanalysisid' 

      UNION ALL

      SELECT sub.ParentItemId                                                 AS FilterItemId,
      sub.SKUID                                                               AS FilterSkuId,
      1                                                                       AS Slno,
      ''                                                                      AS Stage,
      ''                                                                      AS Step,
      routingprocess.PROCESSID                                                AS ProcessId,
      routingprocess.PROCESSCODE                                              AS ProcessCode,
      routingprocess.PROCESSNAME                                              AS ProcessName,
      'In House'                                                              AS LocationType,
      0.00                                                                    AS Cost,
      0.00                                                                    AS LotSize,
      0.00                                                                    AS SetupTime,
      0.00                                                                    AS ManufacturingTime,
      0.00                                                                    AS CycleTime,
      cost.QUANTITY                                                           AS Quantity,
      ( cost.QUANTITY * CASE
                          WHEN cost.TYPE = 0 THEN 0
                          ELSE
                            CASE
                              WHEN cost.TYPE = 2 THEN 0
                              ELSE 0
                            END
                        END )                                                 AS Value,
      0                                                                       AS DetailSlno,
      ''                                                                      AS DetailType,
      FinalBor.RESOURCETYPEID                                                 AS DetailResourceTypeId,
      restypedtl.ResourceTypeCode                                             AS DetailResourceTypeCode,
      restypedtl.ResourceTypeName                                             AS DetailResourceTypeName,
      FinalBor.Cost                                                           AS DetailResourceCost,
      -1                                                                      AS DetailUomId,
      'NONe'                                                                  AS DetailUomCode,
      'NONE'                                                                  AS DetailUomName,
      0.00                                                                    AS DetailNumber,
      100.00                                                                  AS DetailWorkLoad,
      Cast (Round(CONVERT(VARCHAR, ( FinalBor.Duration )), 4) AS VARCHAR)     AS DetailDuration,
      Cast(Round(( FinalBor.Cost * FinalBor.Duration ), 4) AS NUMERIC(18, 4)) AS DetailValue,
      processdtl.PROCESSID                                                    AS DetailProcessId,
      processdtl.PROCESSCODE                                                  AS DetailProcessCode,
      processdtl.PROCESSNAME                                                  AS DetailProcessName,
      -1                                                                      AS DetailRoutingOperationId
       FROM   (SELECT a.NESTINGPLANID,
              c.ITEMID                                                         AS ParentItemId,
              c.SKUID,
             a.ITEMId,
              indent.PROCESSID,
              Sum(( ( ( ( Isnull(C.TOTALWEIGHT, 0) / CASE
                                                       WHEN Isnull(NestTotal.Totalweight, 0) = 0 THEN 1
                                                       ELSE Isnull(NestTotal.Totalweight, 0)
                                                     END ) * Isnull(prodres.DURATION, 0) ) / CASE
                                                                                               WHEN Isnull(C.QUANTITY, 0) = 0 THEN 1
                                                                                               ELSE Isnull(C.QUANTITY, 0)
                                                                                             END ) / 60 ) * Isnull(restypecost.COST, 0))AS Cost
       FROM   MITEM a,
              TNESTINGPLAN b,
              TNESTINGPLANDETAIL c
              LEFT OUTER JOIN (SELECT A.*
                               FROM   TINDENTDETAIL A,
                                      (SELECT NESTINGPLANID,
                                              Max(RELEASEDATE) ReleaseDate
                                       FROM   TINDENTDETAIL
                                       WHERE  1 = 1
                                              --AND NESTINGPLANID=-1499992574
                                              AND RELEASESTATUS = 4
                                       GROUP  BY NESTINGPLANID)SUB
                               WHERE  A.NESTINGPLANID = SUB.NESTINGPLANID
                                      AND A.RELEASEDATE = SUB.ReleaseDate) inddtl
                ON( c.NESTINGPLANID = inddtl.NESTINGPLANID )
              LEFT OUTER JOIN TPRODUCTIONDETAIL proddtl
                ON( inddtl.INDENTDETAILID = proddtl.INDENTDETAILID )
              LEFT OUTER JOIN TPRODUCTIONRESOURCE prodres
               ON( prodres.PRODUCTIONDETAILID = proddtl.PRODUCTIONDETAILID )
              LEFT OUTER JOIN TINDENT indent
                ON( indent.INDENTID = inddtl.INDENTID )
              LEFT OUTER JOIN mresourcetypecost restypecost
                ON( prodres.resourceTypeid = restypecost.resourceTypeid
                    AND restypecost.PERIODFROM <= ':fromdate'
                    AND restypecost.PERIODTO >= ':todate'
                    AND restypecost.Type = 0 ),
              (SELECT Sum(Totalweight) Totalweight,
                      Nestingplanid
               FROM   TNESTINGPLANDETAIL
               GROUP  BY Nestingplanid) NestTotal
       WHERE  1 = 1
              AND a.BOMTYPE = 5
              AND a.NESTINGPLANID = b.NESTINGPLANID
              AND b.NESTINGPLANID = c.NESTINGPLANID
              AND NestTotal.NESTINGPLANID = a.NESTINGPLANID
              --AND a.ITEMId = -1499979957
              --AND c.SKUID = -1499987517
       GROUP  BY a.NESTINGPLANID,
                 c.ITEMID,
                 c.SKUID,
                 a.ITEMId,
                 indent.PROCESSID)sub
     LEFT OUTER JOIN (SELECT a.NESTINGPLANID,
                              c.ITEMID    AS ParentItemId,
                              c.SKUID,
                              a.ITEMId,
                              restypecost.resourceTypeid,
                              indent.PROCESSID,
                              Sum(( ( ( ( Isnull(C.TOTALWEIGHT, 0) / CASE
                                                                       WHEN Isnull(NestTotal.Totalweight, 0) = 0 THEN 1
                                                                       ELSE Isnull(NestTotal.Totalweight, 0)
                                                                     END ) * Isnull(prodres.DURATION, 0) ) / CASE
                                                                                                               WHEN Isnull(C.QUANTITY, 0) = 0 THEN 1
                                                                                                               ELSE Isnull(C.QUANTITY, 0)
                                                                                                             END ) / 60 ))                              AS Duration,
                              Sum(( ( ( ( Isnull(C.TOTALWEIGHT, 0) / CASE
                                                                       WHEN Isnull(NestTotal.Totalweight, 0) = 0 THEN 1
                                                                       ELSE Isnull(NestTotal.Totalweight, 0)
                                                                     END ) * Isnull(prodres.DURATION, 0) ) / CASE
                                                                                                               WHEN Isnull(C.QUANTITY, 0) = 0 THEN 1
                                                                                                               ELSE Isnull(C.QUANTITY, 0)
                                                                                                             END ) / 60 ) * Isnull(restypecost.COST, 0))AS Cost
                       FROM   MITEM a,
                              TNESTINGPLAN b,
                              TNESTINGPLANDETAIL c
                              LEFT OUTER JOIN (SELECT A.*
                                               FROM   TINDENTDETAIL A,
                                                      (SELECT NESTINGPLANID,
                                                              Max(RELEASEDATE) ReleaseDate
                                                       FROM   TINDENTDETAIL
                                                       WHERE  1 = 1
                                                              --AND NESTINGPLANID=-1499992574
                                                              AND RELEASESTATUS = 4
                                                       GROUP  BY NESTINGPLANID)SUB
                                               WHERE  A.NESTINGPLANID = SUB.NESTINGPLANID
                                                      AND A.RELEASEDATE = SUB.ReleaseDate) inddtl
                                ON( c.NESTINGPLANID = inddtl.NESTINGPLANID )
                              LEFT OUTER JOIN TPRODUCTIONDETAIL proddtl
                                ON( inddtl.INDENTDETAILID = proddtl.INDENTDETAILID )
                              LEFT OUTER JOIN TPRODUCTIONRESOURCE prodres
                                ON( prodres.PRODUCTIONDETAILID = proddtl.PRODUCTIONDETAILID )
                              LEFT OUTER JOIN TINDENT indent
                                ON( indent.INDENTID = inddtl.INDENTID )
                              LEFT OUTER JOIN mresourcetypecost restypecost
                                ON( prodres.resourceTypeid = restypecost.resourceTypeid
                                    AND restypecost.PERIODFROM <= ':fromdate'
                                    AND restypecost.PERIODTO >= ':todate'
                                    AND restypecost.Type = 0 ),
                              (SELECT Sum(Totalweight) Totalweight,
                                      Nestingplanid
                               FROM   TNESTINGPLANDETAIL
                               GROUP  BY Nestingplanid) NestTotal
                       WHERE  1 = 1
                              AND a.BOMTYPE = 5
                              AND a.NESTINGPLANID = b.NESTINGPLANID
                              AND b.NESTINGPLANID = c.NESTINGPLANID
                              AND NestTotal.NESTINGPLANID = a.NESTINGPLANID
                              --AND a.ITEMId = -1499979957
                              --AND c.SKUID = -1499987517
                       GROUP  BY a.NESTINGPLANID,
                                 c.ITEMID,
                                 c.SKUID,
                                 a.ITEMId,
                                 restypecost.resourceTypeid,
                                 indent.PROCESSID)finalbor
        ON( finalbor.ParentItemId = sub.ParentItemId
            AND finalbor.SKUID = sub.SKUID )
      LEFT OUTER JOIN MRESOURCETYPE restypedtl
        ON( restypedtl.RESOURCETYPEID = finalbor.RESOURCETYPEID )
      LEFT OUTER JOIN MPROCESS processdtl
        ON( processdtl.PROCESSID = finalbor.PROCESSID ),
      MPROCESS routingprocess,
      MPRODUCTCOST cost,
      MITEM item
     WHERE  1 = 1
      AND sub.PROCESSID = routingprocess.PROCESSID
      AND cost.TYPE = 2
      AND cost.ITEMID = sub.ParentItemId
      AND cost.SKUID = sub.SKUID
      AND cost.FROMDATE >= ':fromdate'
      AND cost.FROMDATE <= ':todate'
      AND cost.Ouid = :ouid
      :nestingitemfilter
      AND item.ITEMID = cost.ITEMID
      AND item.BOMTYPE = 5
      AND cost.COSTANALYSISID = :costanalysisid
";

                    // In the first branch, sub sums recorded resource minutes per item, indent
                    // variant and routing step and divides by 60. It counts only productions of
                    // the caller's unit dated inside the period, because the production join
                    // carries those conditions and the CASE tests for a matched PRODUCTIONDATE.
                    // DetailValue is the highest type-2 resource cost times those hours, rounded
                    // to four places: 90 minutes at a cost of 20 give 1.5 × 20 = 30.0000. Cost
                    // rows are taken with FROMDATE inside the period and a BOMTYPE other than 5,
                    // which leaves nesting items to the second branch.
                    string[] paramnameDirectCost = { "type", "ouid", "itemid", "fromdate", "todate", "costanalysisid", "costitemreplace", "nestingitemfilter" };
                    // CostItemReplace is empty, so :costitemreplace disappears, and nothing in
                    // this array limits the type-2 branch by category or variant.
                    object[] paramvalueDirectCost = { Type, LoginDTO.WorkOUId, ItemId, Periodfromdate, Periodtodate, CostAnalysisIdInt, CostItemReplace, (ItemId == "" ? "" : "AND cost.ItemId in (" + ItemId + ")") };
                    // The nesting filter is built inline. ItemId "12,30" becomes "AND cost.ItemId
                    // in (12,30)", and an empty ItemId gives an empty string, so every costed
                    // nesting item of the analysis is returned.
                    DirecttProdcost = commonFunctionDAL.ChangedByNamedParam(DirecttProdcost, paramnameDirectCost, paramvalueDirectCost);
                    // The nesting branch prices resources with type-0 resource costs, where the
                    // first branch uses type 2. It reads production resources through the indent
                    // lines released on each plan's latest release date among lines with
                    // RELEASESTATUS 4. Its rows always carry a Value of 0, an 'In House' location
                    // and empty Stage and Step, so only the detail columns hold the spread cost.
                    ProcessDetailList = genericLazyLoadingDAL.ExceuteSelectQuery<ProcessCostReportDTO>(DirecttProdcost, LoginDTO);
                }

                // Nesting material cost for BOMTYPE 5 items. Each part gets a share of the sheet
                // scrap in proportion to its weight. Example: a part with a total weight of 30 on
                // a plan with a total weight of 90 and a sheet weight of 100 gets 30/90 × 10 =
                // 3.33 of waste. Spread over a quantity of 10, that is 0.333 per piece, which is
                // added to the unit weight and multiplied by the sheet's material cost.
                string PRocess = @"select
           viewrouting.SLNO as Slno, 
           viewrouting.ITEMID       as FilterItemId,
           viewrouting.OUTPUTSKUID  as FilterSkuId,
           0                        as Slno,
           CAST(0 as tinyint)       as Level,
           item.ITEMID              as ItemId,
           item.ITEMCODE            as ItemCode,
           item.ITEMNAME            as ItemName,  
           Sku.SKUID                as SkuId,
           Sku.SKUCODE              as SkuCode,
           Sku.SKUNAME              as SkuName,
           uom.UOMID			      as UomId,
           uom.UOMCODE              as UomCode,  
           uom.UOMNAME              as UomName,  
           'M'    as Type,--string    
           CASE when item.ITEMORTEMPLATE=0 then 'I'else 'T' END as ItemOrTemplate,--string    
           SheetItem.ITEMID              as SheetItemId,
           SheetItem.ITEMCODE            as SheetItemCode,
           SheetItem.ITEMNAME            as SheetItemName,
           Nestingplan.SHEETWEIGHT       as SheetWeight, 
           NESTINGPLANDETAIL.QUANTITY    as Quantity,
           NESTINGPLANDETAIL.WEIGHT      as Weight,
           NESTINGPLANDETAIL.TOTALWEIGHT as TotalWeight,
           (NESTINGPLANDETAIL.TOTALWEIGHT/subquery.TotalWeight)*(Nestingplan.SHEETWEIGHT-subquery.TotalWeight) as TotalWasteForItem,
           (NESTINGPLANDETAIL.TOTALWEIGHT/subquery.TotalWeight)*(Nestingplan.SHEETWEIGHT-subquery.TotalWeight)/NESTINGPLANDETAIL.QUANTITY as TotalWastePerQuantity,
            
            (NESTINGPLANDETAIL.WEIGHT + (NESTINGPLANDETAIL.TOTALWEIGHT/subquery.TotalWeight)*(Nestingplan.SHEETWEIGHT-subquery.TotalWeight)/NESTINGPLANDETAIL.QUANTITY )*parentcost.MATERIALCOST  as MaterialCost,

            
            parentcost.MATERIALCOST  as SheetRate

           --((NestingplanDetail.TOTALWEIGHT /subquery.TotalWeight)*SheetItem.PURCHASERATE*Nestingplan.SHEETWEIGHT)/NestingplanDetail.QUANTITY as MaterialCost

           from 
              MITEM item,
              MPRODUCTCOST cost
              left outer join    VWRouting viewrouting on(viewrouting.itemid=cost.itemid and viewrouting.OUTPUTSKUID=cost.SKUID  and viewrouting.FROMDATE<=':todate' and viewrouting.TODATE>=':todate' and  cost.COSTANALYSISID=:costanalysisid) ,
              MSKU sku,
              muom UOM,
              TNESTINGPLAN Nestingplan,
              TNESTINGPLANDETAIL  NestingplanDetail,
              MITEM SheetItem,
              (select   SUM(TNESTINGPLANDETAIL.TOTALWEIGHT)as TotalWeight,NESTINGPLANID  from TNESTINGPLANDETAIL  group by NESTINGPLANID )subquery   
               ,MPRODUCTCOST parentcost
             where 1=1
             and cost.ITEMID=item.ITEMID
             and item.PURCHASEUOMID=UOM.UOMID
             and cost.SKUID=sku.SKUID
             and cost.type=:type
            and cost.OUID=:ouid
            and item.BOMTYPE=5--Nesting
           
           :proditemreplace
             and  cost.FromDate>=':fromdate'and  cost.ToDate<=':todate'  
             and cost.COSTANALYSISID=:costanalysisid
             and SKU.SKUID=COST.SKUID
             and viewrouting.PreviousSKUID=-1
             and Nestingplan.NESTINGPLANID=item.NESTINGPLANID
             and Nestingplan.SHEETITEMID=SheetItem.ITEMID
             and NestingplanDetail.NESTINGPLANID=Nestingplan.NESTINGPLANID
           
           :nestitemreplace
              and   subquery.NESTINGPLANID=Nestingplan.NESTINGPLANID  

        
  and parentcost.TYPE=:type 
           and parentcost.FromDate>=':fromdate'and  parentcost.ToDate<=':todate'   
           and parentcost.ITEMID=Nestingplan.SHEETITEMID 
           and parentcost.SKUID=Nestingplan.SHEETSKUID  
";

                // The nesting material query has no :replacefields or :itemid placeholder, so the
                // report filters do not narrow it. It returns every nesting item costed in this
                // analysis, and the per-row matching later keeps only those that belong to rows on
                // the current page.
                string[] paramnameNesting = {"type", "ouid", "replacefields", "fromdate", "todate", "itemid", "costanalysisid", "nestitemreplace", "proditemreplace" };
                // Only the first summary query uses these replace names; :nestitemreplace and
                // :proditemreplace are both given empty strings.
                object[] paramvalueNesting = { Type, LoginDTO.WorkOUId, ReplaceFields, Periodfromdate, Periodtodate, ItemId, CostAnalysisIdInt, InDirecttProdCost, ProdItemReplace };
                // Only routing rows with PreviousSKUID -1 pass the WHERE clause, which also turns
                // the routing left join into an inner one, so a nesting cost row with no routing
                // row in force at the to-date is not returned. The sheet rate is the MATERIALCOST
                // of the cost row for the sheet item's own variant, of the same type, in the
                // period.
                PRocess = commonFunctionDAL.ChangedByNamedParam(PRocess, paramnameNesting, paramvalueNesting);
               


                // One row comes back per nesting-plan detail line. NestingplanDetail is joined by
                // plan only and :nestitemreplace is empty, so every part of the plan is returned
                // for each matching cost row.
                List<CostingForNestingItemDTO> NestingCost = genericLazyLoadingDAL.ExceuteSelectQuery<CostingForNestingItemDTO>(PRocess, LoginDTO);

                // This single commit ends the report session after every query has run. Everything
                // below it works only on data already in memory.
                genericLazyLoadingDAL.Commit();





                #endregion



                #region GetData

                // Holds the same objects as the page of summary rows, in the summary query's SLNO
                // order. Each one gains its detail lists in the loop before the list is
                // serialised.
                List<CostingReportDTO> CostingReportList = new List<CostingReportDTO>();

                // Each summary row triggers four linear FindAll scans, over the material, expanded
                // material, process and nesting lists, so the work grows with page size times
                // detail size. Example: 50 rows against 2000 process rows make 100,000 comparisons
                // for that list alone.
                for (int i = 0; i < CostingReportDTOs.Count; i++)
                {
                    // The new object is discarded at once. The row from the query result is
                    // changed in place and added to the list.
                    CostingReportDTO CostingReportObj = new CostingReportDTO();
                    CostingReportObj = CostingReportDTOs[i];

                    

                    // The detail rows are matched to the summary row by item and variant. A
                    // summary row whose SkuId is null or -1 matches only detail rows with the same
                    // value.
                    List<ProcessDetailExpandedReportDTO> MaterialNormalCostList = MaterialNormalCost.FindAll(delegate(ProcessDetailExpandedReportDTO NormalDetail) { return NormalDetail.FilterItemId == CostingReportDTOs[i].ItemId && NormalDetail.FilterSkuId == CostingReportDTOs[i].SkuId; });
                    // The delegates read CostingReportDTOs[i] through the captured loop variable.
                    // That gives the current row only because FindAll runs at once; a deferred
                    // query, such as a LINQ Where that is not materialised, would see i after the
                    // loop has moved on.
                    List<ProcessDetailExpandedReportDTO> MaterialNormalCostExtendedList = MaterialNormalExtendedCost.FindAll(delegate(ProcessDetailExpandedReportDTO NormalDetail) { return NormalDetail.FilterItemId == CostingReportDTOs[i].ItemId && NormalDetail.FilterSkuId == CostingReportDTOs[i].SkuId; });
                    // Every process row of the item variant is attached, one per routing step and
                    // resource, so the JSON carries the full step breakdown for each summary row.
                    List<ProcessCostReportDTO> ProcessDetailListInd = ProcessDetailList.FindAll(delegate(ProcessCostReportDTO ProcessDetail) { return ProcessDetail.FilterItemId == CostingReportDTOs[i].ItemId && ProcessDetail.FilterSkuId == CostingReportDTOs[i].SkuId; });
                    // Report types 0 and 1 give the same level-0 rows to different properties, as
                    // do 2 and 3 with the expanded rows. Only the property name tells them apart
                    // in the JSON.
                    if (ReportTypeInt == 0)
                    {
                        CostingReportObj.MaterialNormal = MaterialNormalCostList;
                    }
                    else if (ReportTypeInt == 1)
                    {
                        CostingReportObj.MaterialDetail = MaterialNormalCostList;

                    }
                    else if (ReportTypeInt == 2)
                    {
                        CostingReportObj.MaterialNormalExpanded = MaterialNormalCostExtendedList;

                    }
                    else if (ReportTypeInt == 3)
                    {
                        CostingReportObj.MaterialDetailExpended = MaterialNormalCostExtendedList;

                    }

                    // Each row gets the nesting rows of its own item and variant.
                    CostingReportObj.CostingDetail = NestingCost.FindAll(delegate(CostingForNestingItemDTO NestDetail) { return NestDetail.FilterItemId == CostingReportDTOs[i].ItemId && NestDetail.FilterSkuId == CostingReportDTOs[i].SkuId; });
                    // Set for every report type, because a process query always runs.
                    CostingReportObj.ProcessCost = ProcessDetailListInd;



                    // Rows are added even when every detail list came back empty, so each summary
                    // row of the page appears exactly once in the output.
                    CostingReportList.Add(CostingReportObj);

                }

                // Serialisation runs after the report session has committed. A failure here, or in
                // the matching loop, still reaches the catch block and its Rollback call, with the
                // report session already committed.
                string IndentDTOInJson = commonFunctionDAL.SerializeJosn(CostingReportList);
                #endregion

                // This is the only return; every other exit from the method is an exception.
                return IndentDTOInJson;





            }
            catch (Exception ex)
            {
                // Rolls back the report session if it was already opened. If the failure happens
                // before then, this rolls back the lookup session instead, which was already
                // committed.
                if (genericLazyLoadingDAL != null)
                {
                    genericLazyLoadingDAL.Rollback();
                }
                // "throw ex" resets the stack trace to this line.
                throw ex;
            }
            finally
            {
                // Clearing the references neither commits nor rolls back anything. Session
                // outcomes are settled only by the Commit calls in the try and the Rollback in the
                // catch.
                genericLazyLoadingDAL = null;
                commonFunctionDAL = null;

            }

        }

        /// <summary>
        /// Normalises a comma-separated id filter before it is spliced into SQL text. Each entry is
        /// trimmed and parsed as a long, then re-emitted in invariant digit form, so the result
        /// holds only digits, minus signs and commas. Example: " 12, -7 ,30" becomes "12,-7,30". A
        /// blank entry such as "12,,30" or a trailing comma fails the parse and throws, so the
        /// whole filter is rejected rather than producing an "in (12,,30)" clause.
        /// </summary>
        private static string ToIdList(string Ids)
        {
            // Null or empty input is returned unchanged. Callers pass Convert.ToString of the
            // field value, which yields an empty string for null, and the empty string is what the
            // report treats as "no filter" when it builds the conditions.
            if (string.IsNullOrEmpty(Ids))
            {
                return Ids;
            }
            // Parsed ids are kept in input order, so "30,12" stays "30,12".
            List<string> IdList = new List<string>();
            // Entries are split on commas only, so "12 30" or "12;30" is a single entry that fails
            // to parse and rejects the whole filter.
            foreach (string Id in Ids.Split(','))
            {
                long Value;
                // TryParse also rejects decimals such as 1.5 and values beyond the long range such
                // as 9223372036854775808, so both throw. A leading plus sign is accepted and
                // dropped on output, so "+5" becomes "5".
                if (!long.TryParse(Id.Trim(), out Value))
                {
                    // Thrown from inside the criteria loop, before either session has been
                    // created, so the catch block has nothing to roll back and simply rethrows.
                    throw new MethodNotAllowedException("Invalid Filter Value");
                }
                // Re-emitting the parsed value instead of the raw text drops whitespace and
                // leading zeros, so "007" becomes "7".
                IdList.Add(Value.ToString());
            }
            // No de-duplication is done; "5,5" stays "5,5", which is harmless inside an SQL
            // in-list.
            return string.Join(",", IdList);
        }


    }
}
