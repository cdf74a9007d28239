/*
 * Builds a product-costing detail report for one cost analysis and returns it as JSON. It reads
 * filters from the first criteria section, then looks up the cost analysis, which supplies the
 * costing type and the period. The filters become SQL fragments that are spliced into query text,
 * and a paged header query runs. Next comes either a level-0 BOM query for standard or estimated
 * costing, or a multi-level parent/child query for actual costing. The rows from the chosen branch
 * are copied into one report list that is serialized, or "0" is returned when only a count is
 * requested. ToSafeIdList reduces comma-separated id lists to parsed integers before they reach
 * SQL text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Costing;

namespace Evrenia.MMBLL.ProductCost
{
   public partial class ProductCostBLL : IProductCostBLL
    {



       /// <summary>
       /// Returns the serialized detail rows, or "0" when Count is true. The Type argument is only
       /// a starting value: a "type" criterion can replace it, and after the cost-analysis lookup
       /// it always becomes the analysis' CostingType, or 0 when no analysis matches. FirstNumber
       /// and MaxResult page only the header query. Any exception triggers a rollback on the
       /// current data-access object and is then rethrown.
       /// </summary>
       public string PCostHeaderNormalNestingDetailAndSummaryReport(int Type, int FirstNumber, int MaxResult,

          CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
       {
           // Left null until the cost analysis is looked up, so the catch block can tell whether
           // there is anything to roll back.
           IGenericLazyLoadingFrameDAL genericlazyLoadingFrameDAL = null;
           // One helper instance serves three jobs here: epoch-to-date conversion, placeholder
           // substitution in the SQL text, and JSON serialization of the result.
           ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
           try
           {
               #region SearchFields

               // An empty string means "filter not supplied". Every later check compares against
               // "", so ToSafeIdList returning "" for unparseable input also counts as absent.
               string filterItemId = "";
               string filterSkuId = "";
               string filterItemCateroyId = "";
               string filterItemSubCateroyId = "";
               string periodFromDate = "";
               string periodToDate = "";

               // Defaults to 0 when no "reporttype" criterion is present. The value only flows
               // into the header query as the constant ReportType column.
               int reportType = 0;



             // -1 marks "no costanalysisid criterion seen". It is checked right after the loop
             // because every query filters on this id.
             int   costAnalysis=-1;

               // A null criteria object is rejected before any data access, so the catch block
               // finds no DAL to roll back.
               if (CriteriaDTO == null)
               {
                   throw new NotFoundException(ExceptionMessages.UNID0077);
               }

               // Only SectionCriteriaList[0] is read below. An empty list is rejected here rather
               // than letting the indexer throw ArgumentOutOfRangeException.
               if (CriteriaDTO.SectionCriteriaList.Count == 0)
               {
                   throw new NotFoundException(ExceptionMessages.UNID0078);
               }

               // Scans every attribute of the first section and matches field names
               // case-insensitively through ToLower. When a field name appears more than once, the
               // last occurrence wins because each match simply overwrites the variable.
               for (int kk = 0; kk < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; kk++)
               {

                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "type")
                   {
                       // Convert.ToInt32 throws FormatException on non-numeric text, and that
                       // exception reaches the catch block. The value set here is later replaced
                       // by the cost analysis' CostingType.
                       Type =
                           Convert.ToInt32(
                               CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue);
                   }

                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "itemid")
                   {
                       // ToSafeIdList keeps only the entries that parse as integers. For example,
                       // "12, 7,abc" becomes "12,7", which is then placed inside an IN (...) list.
                       filterItemId = ToSafeIdList(
                           Convert.ToString(
                               CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue));
                   }

                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "skuid")
                   {
                       filterSkuId = ToSafeIdList(
                           Convert.ToString(
                               CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue));
                   }



                   // Category ids are normalized the same way. A category filter alone is enough
                   // to pass the item-or-category check further down.
                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "categoryid")
                   {
                       filterItemCateroyId = ToSafeIdList(
                           Convert.ToString(
                               CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue));
                   }

                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "subcategoryid")
                   {
                       filterItemSubCateroyId = ToSafeIdList(
                           Convert.ToString(
                               CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue));
                   }









                   // Only echoed back as a column of the header query. It does not choose between
                   // the query branches; Type does that.
                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "reporttype")
                   {
                       reportType =
                           Convert.ToInt32(
                               CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue);
                   }

                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "periodfromdate")
                   {
                       // FromEpoch turns the numeric criterion into a DateTime, formatted as
                       // yyyy/MM/dd because the queries compare dates as quoted string literals.
                       // The cost-analysis lookup later overwrites this value.
                       periodFromDate =
                           commonFunctionFrameDAL.FromEpoch(
                               Convert.ToInt64(
                                CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue)).ToString("yyyy/MM/dd");
                   }
                   // Formatted the same way as the from-date, and likewise replaced by the cost
                   // analysis' PeriodTo once the lookup runs.
                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "periodtodate")
                   {
                       periodToDate =
                           commonFunctionFrameDAL.FromEpoch(
                               Convert.ToInt64(
                                CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue)).ToString("yyyy/MM/dd");
                   }
                   if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "costanalysisid")
                   {
                       // Convert.ToInt32 accepts any integer text. Only the literal -1 (or a
                       // missing field) trips the check below.
                       costAnalysis =
                           Convert.ToInt32(
                               CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue);
                   }
               }

               // Without a cost analysis id no query can be scoped, so the method stops before
               // touching the database.
               if (costAnalysis == -1)
               {
                   throw new NotFoundException(ExceptionMessages.UNIB0113);
               }

#endregion

               // The first DAL instance is used only for the cost-analysis lookup and is committed
               // before the report queries start.
               genericlazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
               // Fetches the CostAnalysis rows whose Id equals the requested id. Only the first
               // row is used.
               IList<CostAnalysis> costanalysis = genericlazyLoadingFrameDAL.GetCondition<CostAnalysis>("Id", costAnalysis, OperationType.Equal, LoginDTO);

               // When no analysis matches, the report falls back to Type 0 and a single-day period
               // of today's local date, so the queries still run, just for that day.
               if (costanalysis.Count == 0)
               {
                   Type = 0;
                   periodFromDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy/MM/dd");
                   periodToDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy/MM/dd");
               }
               else
               {
                   
                   // The stored analysis decides the costing type and period. Any "type",
                   // "periodfromdate" or "periodtodate" criteria read above are replaced here.
                   Type = costanalysis[0].CostingType;
                   periodFromDate = costanalysis[0].PeriodFrom.ToString("yyyy/MM/dd");

                   periodToDate =  costanalysis[0].PeriodTo.ToString("yyyy/MM/dd");
               }

               // Commits the lookup before a fresh DAL instance is created for the report queries.
               genericlazyLoadingFrameDAL.Commit();

               // This branch can be reached only when the stored CostingType is -1, because the
               // not-found branch sets Type to 0.
               if (Type == -1)
               {
                   throw new NotFoundException(ExceptionMessages.UNIB0114);
               }
             
               // Requires at least an item or a category filter. A request with only SKU or
               // subcategory filters is rejected with MethodNotAllowedException.
               if (filterItemId == "") {
                   if (filterItemCateroyId == "")
                   {
                       throw new MethodNotAllowedException("Please Select Item or Category Filter");
                   
                }
}
               // Four fragment strings are built because each query uses different table aliases.
               // filterCriteria fills :replacefields in the header query. filterCriteriait and
               // filterCriteriamu fill :replacefieldsBOM in the standard/estimated and the actual
               // queries. filterCriteriaskuit fills :replaceskucondition in the second part of the
               // standard/estimated union.
               string filterCriteria = "";
               string filterCriteriait = "";
               string filterCriteriamu = "";
               string filterCriteriaskuit = "";

               if (filterItemId != "")
               {
                   // Each fragment begins with "and" so it can follow "where 1=1". Consecutive
                   // fragments run together, as in "in (5)and  sku.skuid in (9)", which SQL still
                   // parses after a closing parenthesis or quote.
                   filterCriteria = filterCriteria + "and  item.ItemId in (" + filterItemId + ")";
                   filterCriteriait = filterCriteriait + "and bom.PRODUCTIONITEMID in (" + filterItemId + ")";
                   filterCriteriamu = filterCriteriamu + "and bom.PRODUCTIONITEMID in (" + filterItemId + ")";

               }

               // The same SKU ids are matched against a different column in each query: sku.skuid
               // in the header, the routing output SKU in the standard/estimated parts, and the
               // FNSKU row in the actual query.
               if (filterSkuId != "")
               {
                   filterCriteria = filterCriteria + "and  sku.skuid in (" + filterSkuId + ")";
                   filterCriteriait = filterCriteriait + "and  viewrouting.OUTPUTSKUID in (" + filterSkuId + ")";
                   filterCriteriamu = filterCriteriamu + "and  productionsku.skuId in (" + filterSkuId + ")";
                   filterCriteriaskuit = filterCriteriaskuit + "and  viewrouting.OUTPUTSKUID in (" + filterSkuId + ")";

               }




               // The category and subcategory fragments use the itemcat and itemsubcat aliases,
               // which every query declares. The same text therefore fits all three fragment
               // strings.
               if (filterItemCateroyId != "")
               {
                   filterCriteria = filterCriteria + "and  itemcat. itemCategoryId in (" + filterItemCateroyId + ")";
                   filterCriteriait = filterCriteriait + "and  itemcat.itemCategoryId in (" + filterItemCateroyId + ")";
                   filterCriteriamu = filterCriteriamu + "and  itemcat.itemCategoryId in (" + filterItemCateroyId + ")";


               }

               if (filterItemSubCateroyId != "")
               {
                   filterCriteria = filterCriteria + "and  itemsubcat.ITEMSUBCATEGORYID in (" + filterItemSubCateroyId + ")";
                   filterCriteriait = filterCriteriait + "and  itemsubcat.ITEMSUBCATEGORYID in (" + filterItemSubCateroyId + ")";
                   filterCriteriamu = filterCriteriamu + "and  itemsubcat.ITEMSUBCATEGORYID in (" + filterItemSubCateroyId + ")";


               }


               // The date tests run in opposite directions. The header keeps cost rows whose
               // period lies inside the range (FromDate >= from, ToDate <= to), while the BOM
               // fragments keep cost rows whose period covers the range (FromDate <= from, ToDate
               // >= to). A cost row spanning a whole month thus passes the BOM fragments for a
               // range within that month, but passes the header fragment only when its dates equal
               // the range.
               if (periodFromDate != "")
               {
                   filterCriteria = filterCriteria + "and  cost.FromDate>='" + periodFromDate + "'";
                   filterCriteriait = filterCriteriait + "and  cost.FromDate<='" + periodFromDate + "'";
                   filterCriteriamu = filterCriteriamu + "and  cost.FromDate<='" + periodFromDate + "'";
               }

               if (periodToDate != "")
               {
                   filterCriteria = filterCriteria + "and  cost.ToDate<='" + periodToDate + "'";
                   filterCriteriait = filterCriteriait + "and  cost.ToDate>='" + periodToDate + "'";
                   filterCriteriamu = filterCriteriamu + "and  cost.ToDate>='" + periodToDate + "'";

               }
            



               // A new DAL instance runs the report queries. The catch block's rollback and the
               // later Commit both act on this instance, not on the first one.
               genericlazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);




               // These strings fill the :itemreplace, :proditemreplace and :costitemreplace
               // placeholders. While a string is empty, its placeholder's spot in the WHERE clause
               // adds no condition.
               string additionalCondition = "";

               string additionalCondition2 = "";
               string additionalCondition3 = "";
               string additionalCondition4 = "";
              

               if (additionalCondition != "")
               {
                   additionalCondition = additionalCondition + "and  a.ITEMID in (" + filterItemId + ")";
               }

               if (additionalCondition2 != "")
               {
                   additionalCondition2 = additionalCondition2 + "and cost.ItemId in (" + filterItemId + ")";
               }

               if (additionalCondition3 != "")
               {
                   additionalCondition3 = additionalCondition3 + "and NestingplanDetail.ITEMID in (" + filterItemId + ")";
               }

               if (additionalCondition4 != "")
               {
                   additionalCondition4 = additionalCondition4 + "and ITEM.ITEMID in (" + filterItemId + ")";
               }

#region Query2
            
               // The header query returns one row per product cost of the item in this analysis,
               // joined to category, subcategory, UOM, the default BOM and routing valid at the
               // to-date, SKU and nesting plan. The Previous subquery gives the previous SKU's
               // cost, plus sums of earlier routing steps (c.SLNO < b.SLNO) split by LocationType.
               // MaterialCost removes the previous total and the All* columns add the previous
               // parts back. For example, material 100, previous total 60 and previous material 40
               // give MaterialCost 40 and AllMaterialCost 80. When there is no routing row,
               // LocationType is null and the process cost lands in neither process column.
               string query2 =
                    @"select 
	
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
         CASE when item.BOMTYPE in(1,2)then 'BOM'else CASE when item.BOMTYPE=4 then 'RawMaterial' else CASE when item.BOMTYPE=5 then 'Nesting Plan' end end END      as BomType,--string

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
        ,uom.UOMCODE as UomCode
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

               // The names and values arrays are built in matching order. Each name is paired with
               // the value at the same position, so a new placeholder needs an entry at the same
               // index in both arrays.
               string[] param2 =
                   {
                            "type", "ouid", "replacefields","fromdate","todate","filteritemid"
                         
                            ,"costanalysisid","itemreplace","reporttype"

                   };

               // The login's WorkOUId fills :ouid, limiting the cost rows to that unit. Type and
               // costAnalysis are numbers, while the dates and fragments are inserted as text.
               object[] paramValues2 =
                   { 
                      Type,
                       LoginDTO.WorkOUId,
                       filterCriteria,
                       
                       periodFromDate,
                       periodToDate,
                       filterItemId,
                     
                       costAnalysis,
                       additionalCondition,
                       reportType
                       
                   };


            
               // Substitutes the values into the SQL text itself. This is why ids pass through
               // ToSafeIdList first, so only parsed integers are written into the IN lists.
               query2 = commonFunctionFrameDAL.ChangedByNamedParam(query2, param2, paramValues2);




               // Only this query is paged with FirstNumber and MaxResult. Both detail queries
               // below fetch every matching row.
               List<ProductCostingDetailCustomReportDTO> costingCustomReportDtoList2 =

                   genericlazyLoadingFrameDAL.ExceuteSelectQuery<ProductCostingDetailCustomReportDTO>(query2, LoginDTO, FirstNumber, MaxResult);
               #endregion




               // Only one of these two lists is filled, depending on Type. The other stays empty,
               // and the copy step reads only the list that matches the same Type test.
               List<ProcessDetailExpandedReportDTO> processDetailExpandedReportDtoList = new List<ProcessDetailExpandedReportDTO>();
               List<ProcessDetailExpandedReportDTO> skuProcessCost = new List<ProcessDetailExpandedReportDTO>();

               // Per the header query's own CASE, 0 is Standard and 1 is Estimated. Every other
               // value, including the 2 that maps to Actual, takes the multi-level branch.
               if (Type == 0 || Type == 1)
               {

#region Stan/Est
                   // The first union part returns the level-0 lines of each production item's
                   // default BOM valid at the to-date, with quantity converted to stock UOM. The
                   // factor is 1 when the UOM already matches or no conversion row exists. For
                   // example, cost 5, quantity 3 and factor 12 give Quantity 36 and Value 180. The
                   // second part adds each routing step's previous-step SKU as level 0, with Slno
                   // 0, TreeCode '001' and Type 'M'. Rows are sorted by routing SLNO, then item
                   // code.
                   string query = @" 

select 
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
uom.UOMID				    as UomId,
uom.UOMCODE              as UomCode,    
uom.UOMNAME              as UomName,  
CASE when Item.ISMAKEORBUY=0 then 'M'else 'B' END    as Type,--string    
CASE when Item.ITEMORTEMPLATE=0 then 'I'else 'T' END as ItemOrTemplate,--string    
cost.TOTALCOST							 as Cost,
bomdetail.finalQUANTITY*isnull(Uomset.ConversionFactor,1)							  as Quantity,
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
       cost.TotalCost			as Cost,
       cost.Quantity			as Quantity,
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

                   // Maps filterCriteriait to :replacefieldsBOM and filterCriteriaskuit to
                   // :replaceskucondition. An empty string leaves the matching clause without that
                   // condition.
                   string[] param =
                   {   
                             "type", "ouid", "replacefieldsBOM", "replaceskucondition", "proditemid", "fromdate","todate", "costanalysisid", "proditemreplace"
                            ,"replacefields","costitemreplace"

                   };

                   object[] paramValues =
                   {
                       Type,
                       LoginDTO.WorkOUId,
                       filterCriteriait,
                       filterCriteriaskuit,
                       filterItemId,
                       periodFromDate,
                       periodToDate,
                       costAnalysis,
                       additionalCondition4,
                       filterCriteria,
                       additionalCondition2
                       
                   };


                   // Substitution is done by name, so every occurrence of ':todate' and
                   // ':fromdate' in both union parts receives the same formatted period date.
                   query = commonFunctionFrameDAL.ChangedByNamedParam(query, param, paramValues);

                   // Runs without paging, so every level-0 and previous-step row is returned. The
                   // result goes into skuProcessCost, which is the list the Type 0/1 copy loop
                   // reads.
                   skuProcessCost =
         genericlazyLoadingFrameDAL.ExceuteSelectQuery<ProcessDetailExpandedReportDTO>(query, LoginDTO);
#endregion
               }
               else
               {
                   // Reassigned so the actual branch starts from a fresh empty list before the
                   // query result replaces it.
                   processDetailExpandedReportDtoList = new List<ProcessDetailExpandedReportDTO>();



                   #region Actual

                        // Pairs each BOM line below level 0 with its parent line. The parent's
                        // LevelCode is the child's code with its last four characters removed, so
                        // "001.002" yields "001", and codes of three characters or fewer are
                        // compared with '001'. Only make items (ISMAKEORBUY=0) are kept as
                        // parents. The final subquery sums each parent's process cost by
                        // LocationType, along with charges and revenue. Split process costs add
                        // the child's own level-0 BOM costs weighted by FINALQUANTITY, while split
                        // charges and revenue fall back to the material values when that apply
                        // returns null.
                        string query = @"select distinct 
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
            bomdetail.finalQUANTITY							         	 as Quantity,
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
            
            , MUOM parerntUOM




            ,(select  SUM(CASE WHEN B.LOCATIONTYPE=0 THEN  Processcost ELSE 0 END )as ProcessCost,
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


                   // Only these seven placeholders are supplied to the actual query, so its SKU
                   // and item filtering comes entirely from filterCriteriamu placed at
                   // :replacefieldsBOM.
                   string[] param1 =
                   {  
                         



                            "type", "ouid", "replacefieldsBOM","fromdate","todate","costanalysisid","replacefields"
                         
                   };

                   // Values are given in the same order as param1: type, ouid, the BOM fragment,
                   // the two dates, the analysis id, and the header fragment.
                   object[] paramValues1 =
                   {
                       Type,
                       LoginDTO.WorkOUId,
                       filterCriteriamu,
                      
                      
                       periodFromDate,
                       periodToDate,
                       costAnalysis,
                       filterCriteria
                       
                   };


                   // Fills the actual query's placeholders. The quoted ':fromdate' and ':todate'
                   // receive the yyyy/MM/dd strings taken from the cost analysis.
                   query = commonFunctionFrameDAL.ChangedByNamedParam(query, param1, paramValues1);


                   // Runs without paging. The rows keep the query's ORDER BY, sorted by parent
                   // level code, then by the child's level code.
                   processDetailExpandedReportDtoList =

                       genericlazyLoadingFrameDAL.ExceuteSelectQuery<ProcessDetailExpandedReportDTO>(query, LoginDTO);

#endregion
               }

               // Commits the report DAL only after the header query and the chosen detail query
               // have both succeeded. A failure in either one goes to the rollback instead.
               genericlazyLoadingFrameDAL.Commit();

             
               // The returned list is built only from the detail rows of the branch chosen by
               // Type. Each row is copied property by property into the report DTO.
               List<ProductCostingDetailCustomReportDTO> combineList = new List<ProductCostingDetailCustomReportDTO>();
               if (Type == 0 || Type == 1)
               {
                   // The standard/estimated query selects no Parent* or LevelCode columns. Those
                   // properties therefore carry only what the query layer leaves in unmapped
                   // fields.
                   for (int ff = 0; ff < skuProcessCost.Count; ff++)
                   {
                       // A new report object is created for every source row, so the combined list
                       // shares no instances with the query result.
                       ProductCostingDetailCustomReportDTO k = new ProductCostingDetailCustomReportDTO();

                       k.Slno = skuProcessCost[ff].Slno;
                       k.Level = skuProcessCost[ff].Level;
                       k.ItemId = skuProcessCost[ff].ItemId;
                       k.ItemCode = skuProcessCost[ff].ItemCode;
                       k.ItemName = skuProcessCost[ff].ItemName;

                       k.ParentItemId = skuProcessCost[ff].ParentItemId;
                       k.ParentItemCode = skuProcessCost[ff].ParentItemCode;

                       k.ParentItemName = skuProcessCost[ff].ParentItemName;
                       k.ParentQuantity = skuProcessCost[ff].ParentQuantity;

                       k.ParentUomId = skuProcessCost[ff].ParentUomId;
                       k.ParentUomCode = skuProcessCost[ff].ParentUomCode;
                       k.ParentUomName = skuProcessCost[ff].ParentUomName;

                       k.ParentType = skuProcessCost[ff].ParentType;
                       k.ParentItemOrTemplate = skuProcessCost[ff].ParentItemOrTemplate;

                       k.ParentProcessCost = skuProcessCost[ff].ParentProcessCost;
                       k.ParentSubContractProcessCost = skuProcessCost[ff].ParentSubContractProcessCost;

                       k.ParentCharges = skuProcessCost[ff].ParentCharges;
                       k.ParentRevenue = skuProcessCost[ff].ParentRevenue;


                       k.ParentPreviousProcessCost = skuProcessCost[ff].ParentPreviousProcessCost;
                       k.ParentPreviousCharges = skuProcessCost[ff].ParentPreviousCharges;
                       k.ParentPreviousRevenue = skuProcessCost[ff].ParentPreviousRevenue;

                       k.SkuId = skuProcessCost[ff].SkuId;
                       k.SkuCode = skuProcessCost[ff].SkuCode;
                       k.SkuName = skuProcessCost[ff].SkuName;

                       k.UomId = skuProcessCost[ff].UomId;
                       k.UomCode = skuProcessCost[ff].UomCode;
                       k.UomName = skuProcessCost[ff].UomName;

                       k.Type = skuProcessCost[ff].Type;
                       k.ItemOrTemplate = skuProcessCost[ff].ItemOrTemplate;
                       k.Cost = skuProcessCost[ff].Cost;
                       k.Quantity = skuProcessCost[ff].Quantity;
                       k.Value = skuProcessCost[ff].Value;
                       k.TreeCode = skuProcessCost[ff].TreeCode;
                       k.LevelCode = skuProcessCost[ff].LevelCode;
                       k.MaterialCost = skuProcessCost[ff].MaterialCost;
                       k.ProcessCostInHouse = skuProcessCost[ff].ProcessCostInHouse;
                       k.ProcessCostSubcontract = skuProcessCost[ff].ProcessCostSubcontract;
                       k.Charges = skuProcessCost[ff].Charges;
                       k.Revenue = skuProcessCost[ff].Revenue;
                       k.FilterItemId = skuProcessCost[ff].FilterItemId;
                       k.FilterSkuId = skuProcessCost[ff].FilterSkuId;
                       k.ItemTypeCode = skuProcessCost[ff].ItemTypeCode;
                       k.ItemTypeName = skuProcessCost[ff].ItemTypeName;




                       // The Split* columns come straight from the stored MPRODUCTCOST material
                       // split fields in this branch. In the actual branch they are computed
                       // inside the query.
                       k.SplitMaterialCost = skuProcessCost[ff].SplitMaterialCost;
                       k.SplitProcessCostInHouse = skuProcessCost[ff].SplitProcessCostInHouse;

                       k.SplitProcessCostSubcontract = skuProcessCost[ff].SplitProcessCostSubcontract;
                       k.SplitChargesCost = skuProcessCost[ff].SplitChargesCost;
                       k.SplitReveneuCost = skuProcessCost[ff].SplitReveneuCost;
                       combineList.Add(k);
                   }

               }
               else
               {
                   // Actual-costing rows are copied in query order. The actual query selects no
                   // ItemTypeCode or ItemTypeName, so those two properties get no value from SQL.
                   for (int ff = 0; ff < processDetailExpandedReportDtoList.Count; ff++)
                   {
                       ProductCostingDetailCustomReportDTO k = new ProductCostingDetailCustomReportDTO();
                       k.Slno = processDetailExpandedReportDtoList[ff].Slno;
                       k.Level = processDetailExpandedReportDtoList[ff].Level;
                       k.ItemId = processDetailExpandedReportDtoList[ff].ItemId;
                       k.ItemCode = processDetailExpandedReportDtoList[ff].ItemCode;
                       k.ItemName = processDetailExpandedReportDtoList[ff].ItemName;

                       k.ParentItemId = processDetailExpandedReportDtoList[ff].ParentItemId;
                       k.ParentItemCode = processDetailExpandedReportDtoList[ff].ParentItemCode;

                       k.ParentItemName = processDetailExpandedReportDtoList[ff].ParentItemName;
                       k.ParentQuantity = processDetailExpandedReportDtoList[ff].ParentQuantity;

                       k.ParentUomId = processDetailExpandedReportDtoList[ff].ParentUomId;
                       k.ParentUomCode = processDetailExpandedReportDtoList[ff].ParentUomCode;
                       k.ParentUomName = processDetailExpandedReportDtoList[ff].ParentUomName;

                       k.ParentType = processDetailExpandedReportDtoList[ff].ParentType;
                       k.ParentItemOrTemplate = processDetailExpandedReportDtoList[ff].ParentItemOrTemplate;

                       k.ParentProcessCost = processDetailExpandedReportDtoList[ff].ParentProcessCost;
                       k.ParentSubContractProcessCost = processDetailExpandedReportDtoList[ff].ParentSubContractProcessCost;

                       k.ParentCharges = processDetailExpandedReportDtoList[ff].ParentCharges;
                       k.ParentRevenue = processDetailExpandedReportDtoList[ff].ParentRevenue;


                       k.ParentPreviousProcessCost = processDetailExpandedReportDtoList[ff].ParentPreviousProcessCost;
                       k.ParentPreviousCharges = processDetailExpandedReportDtoList[ff].ParentPreviousCharges;
                       k.ParentPreviousRevenue = processDetailExpandedReportDtoList[ff].ParentPreviousRevenue;

                       k.SkuId = processDetailExpandedReportDtoList[ff].SkuId;
                       k.SkuCode = processDetailExpandedReportDtoList[ff].SkuCode;
                       k.SkuName = processDetailExpandedReportDtoList[ff].SkuName;

                       k.UomId = processDetailExpandedReportDtoList[ff].UomId;
                       k.UomCode = processDetailExpandedReportDtoList[ff].UomCode;
                       k.UomName = processDetailExpandedReportDtoList[ff].UomName;

                       k.Type = processDetailExpandedReportDtoList[ff].Type;
                       k.ItemOrTemplate = processDetailExpandedReportDtoList[ff].ItemOrTemplate;
                       k.Cost = processDetailExpandedReportDtoList[ff].Cost;
                       k.Quantity = processDetailExpandedReportDtoList[ff].Quantity;
                       k.Value = processDetailExpandedReportDtoList[ff].Value;
                       k.TreeCode = processDetailExpandedReportDtoList[ff].TreeCode;
                       k.LevelCode = processDetailExpandedReportDtoList[ff].LevelCode;
                       k.MaterialCost = processDetailExpandedReportDtoList[ff].MaterialCost;
                       k.ProcessCostInHouse = processDetailExpandedReportDtoList[ff].ProcessCostInHouse;
                       k.ProcessCostSubcontract = processDetailExpandedReportDtoList[ff].ProcessCostSubcontract;
                       k.Charges = processDetailExpandedReportDtoList[ff].Charges;
                       k.Revenue = processDetailExpandedReportDtoList[ff].Revenue;
                       k.FilterItemId = processDetailExpandedReportDtoList[ff].FilterItemId;
                       k.FilterSkuId = processDetailExpandedReportDtoList[ff].FilterSkuId;
                       k.ItemTypeCode = processDetailExpandedReportDtoList[ff].ItemTypeCode;
                       k.ItemTypeName = processDetailExpandedReportDtoList[ff].ItemTypeName;




                       k.SplitMaterialCost = processDetailExpandedReportDtoList[ff].SplitMaterialCost;
                       k.SplitProcessCostInHouse = processDetailExpandedReportDtoList[ff].SplitProcessCostInHouse;

                       k.SplitProcessCostSubcontract = processDetailExpandedReportDtoList[ff].SplitProcessCostSubcontract;
                       k.SplitChargesCost = processDetailExpandedReportDtoList[ff].SplitChargesCost;
                       k.SplitReveneuCost = processDetailExpandedReportDtoList[ff].SplitReveneuCost;
                       combineList.Add(k);
                   }
               }


               // Returns "0" whenever Count is true, whatever the number of rows. All queries have
               // already run and been committed by this point.
               if (Count == false)
               {

                   return commonFunctionFrameDAL.SerializeJosn(combineList);
               }
               else
               {
                   return 0.ToString();
               }
           }
           catch (Exception ex)
           {
               // This check is false only when failure happened before the cost-analysis lookup,
               // during criteria parsing, so no data-access object exists yet. From that point on,
               // the rollback goes to whichever DAL instance the variable currently holds.
               if (genericlazyLoadingFrameDAL != null)
               {
                   genericlazyLoadingFrameDAL.Rollback();
               }
               throw ex;
           }
           finally
           {
               // The finally block runs on every exit, including the return statements above, and
               // drops both references once the method has finished with them.
               genericlazyLoadingFrameDAL = null;
               commonFunctionFrameDAL = null;
           }
       }

       /// <summary>
       /// Splits on commas, trims each part, and keeps only the parts that parse as a 64-bit
       /// integer, each rewritten in canonical invariant form. For example, " 12, -3,x,007" becomes
       /// "12,-3,7". Duplicates are kept, and values beyond the long range fail to parse and are
       /// dropped. If nothing parses, the result is "", which callers treat as no filter.
       /// </summary>
       private static string ToSafeIdList(string value)
       {
           // Null and empty input both give "", so a missing criterion value and a blank one
           // behave the same way.
           if (string.IsNullOrEmpty(value))
           {
               return "";
           }

           List<string> ids = new List<string>();
           foreach (string part in value.Split(','))
           {
               long id;
               // NumberStyles.Integer allows surrounding whitespace and a leading sign but no
               // thousands separators or decimals. Invariant culture keeps parsing independent of
               // the server's locale.
               if (long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
               {
                   ids.Add(id.ToString(CultureInfo.InvariantCulture));
               }
           }

           // Joining with a bare comma and no spaces produces text ready to sit inside "in (...)".
           // An empty list yields "".
           return string.Join(",", ids);
       }


    }
}
