/*
 * Builds the item cost sheet report as a JSON string from the filters in the first criteria
 * section. It first settles which cost analysis to use: either the id passed in, or one found by
 * searching for an analysis whose period falls inside the requested dates. It then loads that
 * analysis to fix the costing type and date range. With those values it runs a paged detail query
 * of level 0 BOM components with their costs, and an unpaged totals query grouped by routing step,
 * item, SKU and component item type. Each detail row gets the totals that share its item and SKU,
 * and the list is serialized. Each phase opens its own data session and commits it before the next
 * one starts; on an error, only the latest session is rolled back and the exception is thrown
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using System.Threading;




using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.DTO.Costing;
using TalraVia.DTO.Item;

using Evrenia.CostingDAL.DTO;
using Evrenia.CostingDAL.Poco;



namespace Evrenia.MMBLL.ProductCost
{
    /// <summary>
    /// Class for BLL for Cost Sheet Report
    /// </summary>
    public partial class ProductCostBLL : IProductCostBLL
    {
        private static Mutex _sessionMutex = new Mutex();
        string CostingName = "";


        /// <summary>
        /// Holds no state of its own; GetItemCostSheetReport creates every data access object it
        /// needs on each call.
        /// </summary>
        public ProductCostBLL()
        {

        }



        /// <summary>
        /// BLL for get Item CostSheet Report 
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public String GetItemCostSheetReport(int FirstNumber, int MaxResult,
                                                        CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // These two objects are created fresh on every call. ICommonFunctionFrameDAL handles
            // epoch conversion, named parameter substitution and JSON serialization for the whole
            // method.
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Stays null until the first session is opened. The catch block uses this, so an
            // exception thrown during criteria checks does not attempt a rollback.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // -1 marks "not given". After the cost analysis is loaded further down, this is
            // overwritten with 0 or with the stored costing type.
            int CostingType = -1;
            String ItemId = string.Empty;
            // SkuId and SubCategoryId are read from the criteria, but neither of them appears in
            // the queries below.
            String SkuId = string.Empty;
            String CategoryId = string.Empty;
            String SubCategoryId = string.Empty;

            // These hold yyyy/MM/dd strings. The values built from the criteria feed only the
            // period lookup, because both are replaced once the cost analysis is loaded.
            String FromDate = string.Empty;
            String ToDate = string.Empty;
            int ReportType = 0;
            String json = string.Empty;
            // -1 means no analysis id was supplied. In that case the period lookup further down
            // tries to find one.
            int CostAnalysisId = -1;
            try
            {
                #region Parameter

                // A missing criteria object, or one with no sections, ends the call before any
                // session exists, so nothing is rolled back.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                #region Read Criteria

                // Only the first section's attributes are read. Field names are compared in lower
                // case, so "ItemId" and "ITEMID" both match. If a name appears twice, the later
                // entry wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "type")
                    {
                        // A value that Convert.ToInt32 cannot parse throws. The catch block then
                        // rethrows it unchanged, because no session is open yet.
                        CostingType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                    {
                        ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "skuid")
                    {
                        SkuId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "categoryid")
                    {
                        CategoryId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "subcategoryid")
                    {
                        SubCategoryId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
                    {
                        ReportType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdate")
                    {
                        // The criteria carry dates as epoch numbers. FromEpoch turns each one into
                        // a date, which is then formatted as yyyy/MM/dd, the same form the queries
                        // compare against.
                        FromDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todate")
                    {
                        ToDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "costanalysisid")
                    {
                        // An explicit analysis id here skips the period lookup. The supplied id is
                        // used as it is for loading the analysis.
                        CostAnalysisId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                #endregion Read Criteria

                // Only the item and category lists are cleaned, because only these two are placed
                // inside IN ( ) clauses. For example, "12, 34a;5" becomes "12, 345".
                ItemId = SanitizeIdList(ItemId);
                CategoryId = SanitizeIdList(CategoryId);

                // The period lookup finds analyses of costing type 0 whose PERIODFROM and PERIODTO
                // both lie inside the requested dates, and takes the first row returned. If none
                // match, CostAnalysisId stays -1, and loading by that id further down finds
                // nothing.
                if (CostAnalysisId == -1)
                {
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The date placeholders sit inside single quotes in the statement. The
                    // substituted yyyy/MM/dd text is therefore compared as a quoted literal.
                    string STATEMENT1 = @"select COSTANALYSISID as CostAnalysisId from MCOSTANALYSIS where PERIODFROM>=':fromdate' and PERIODTO<=':todate' and COSTINGTYPE=0 
";
                    // Names and values are paired by position. Only fromdate and todate have
                    // placeholders in this statement; the other pairs match nothing in it.
                    string[] ParamNamestate = new string[] { "type", "ouid", "reporttype", "fromdate", "todate", "itemid","costanalysisid" };
                    object[] ParamValuestate = new object[] { CostingType, LoginDTO.WorkOUId, ReportType, FromDate, ToDate, ItemId, CostAnalysisId };
                    STATEMENT1 = ICommonFunctionFrameDAL.ChangedByNamedParam(STATEMENT1, ParamNamestate, ParamValuestate);
                    IList<CostAnalysisDTO> userDetails1 = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CostAnalysisDTO>(STATEMENT1, LoginDTO, -1, -1, null);
                    // The lookup session is committed here, before the reference is replaced by
                    // the next session.
                    IGenericLazyLoadingFrameDAL.Commit();
                    if(userDetails1.Count==0)
                    {

                    }
                    else
                    {
                        // When several analyses match the period, only the first row returned is
                        // used.
                        CostAnalysisId = userDetails1[0].CostAnalysisId;
                    } 
                }


                // A new session is opened here. The one opened for the period search above is
                // committed before it is replaced.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // The analysis is loaded by Id. When nothing is found, which includes the -1 left
                // by a failed lookup, the code below falls back to costing type 0 and today's date
                // for both ends of the range. The queries still run with that id and that range.
                IList<CostAnalysis> CostAnalysisList = IGenericLazyLoadingFrameDAL.GetCondition<CostAnalysis>
                                                                                              ("Id", CostAnalysisId, OperationType.Equal, LoginDTO, 0, 0);
                if (CostAnalysisList.Count == 0)
                {
                    CostingType = 0;
                    FromDate = System.DateTime.Now.Date.ToString("yyyy/MM/dd");
                    ToDate = System.DateTime.Now.Date.ToString("yyyy/MM/dd");
                }
                else
                {
                    // The stored analysis decides the costing type and period from here on,
                    // replacing any dates sent in the criteria.
                    CostingType = CostAnalysisList[0].CostingType;
                    FromDate = CostAnalysisList[0].PeriodFrom.ToString("yyyy/MM/dd");
                    ToDate = CostAnalysisList[0].PeriodTo.ToString("yyyy/MM/dd");

                }                                                                                       
                // This session is committed before the parameter checks, so a failed check only
                // leaves the committed state behind.
                IGenericLazyLoadingFrameDAL.Commit();

                // CostingType was overwritten above with either 0 or the loaded analysis's value.
                // This check therefore fires only when the stored analysis itself carries -1.
                if (CostingType == -1)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0114);
                }
                // At least one filter must remain after cleaning. A list made up only of stripped
                // characters, such as "abc", becomes empty and is rejected here.
                if (ItemId == "")
                {
                    if (CategoryId == "")
                    {
                        throw new MethodNotAllowedException("Please Select Item or Category Filter");
                    }
                }
                #endregion Parameter

                // A third session runs both the detail query and the totals query. It is the one
                // rolled back if either query fails.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                string qry = "";
                 qry="select\r\n                item.ITEMID                                                                                    AS ItemId,\r\n                item.ITEMCODE                                                                                  AS ItemCode,\r\n                item.ITEMNAME                                                                                  AS ItemName,\r\n                Sku.SKUID                                                                                      AS SkuId,\r\n                Sku.SKUCODE                                                                                    AS SkuCode,\r\n                Sku.SKUNAME                                                                                    AS SkuName,\r\n                Previous.PREVIOUSSKUID                                                                         AS PreviousSkuId,\r\n" +
                           "costanalysis.COSTANALYSISCODE                                                                                              AS AnalysisCode,\r\n" +
                           "costanalysis.COSTANALYSISNAME                                                                                             AS AnalysisName,\r\n" +
                            "cost.FROMDATE                                                                                  AS FromDate,\r\n" +
                            "cost.TODATE                                                                                    AS ToDate,\r\n" +
                           "nestplan.NestingPlanCode                                                                       AS NestingPlanCode,\r\n" +
                            "CASE\r\n" +
                                "WHEN cost.TYPE = 0 THEN 'Standard'\r\n" +
                                "ELSE\r\n" +
                                "CASE\r\n" +
                                    "WHEN cost.TYPE = 1 THEN 'Estimated'\r\n" +
                                    "ELSE 'Actaul'\r\n" +
                                "END\r\n" +
                            "END                                                                                         AS Type," +
                            
                            "CASE\r\n" +
                                "WHEN item.BOMTYPE IN( 1, 2 )THEN 'BOM'\r\n" +
                                "ELSE\r\n" +
                                "CASE\r\n" +
                                    "WHEN item.BOMTYPE = 4 THEN 'RawMaterial'\r\n" +
                                    "ELSE\r\n" +
                                    "CASE\r\n" +
                                        "WHEN item.BOMTYPE = 5 THEN 'Nesting Plan'\r\n" +
                                    "END\r\n" +
                                "END\r\n" +
                            "END                                                                                            AS BomType,\r\n" +
                           "cost.QUANTITY                                                                                  AS Quantity,\r\n" +
                            "cost.MATERIALTOTALCOST - Isnull(Previous.TotalCost, 0)                                         AS MaterialCost,\r\n" +
                            "itgrp.ITEMGROUPCODE as ItemGroupCode,\r\n" +
                            "itgrp.ITEMGROUPNAME as ItemGroupName,\r\n" +
                            "itemtype.GCMCODE                                                                                     as ItemTypeCode,\r\n"+
                            "itemtype.GCMNAME                                                                                     as ItemTypeName,"+
                            "2                                                                                              AS ReportType,\r\n" +
                            "bom.PRODUCTIONQTY                                                                              AS ProductionQty,\r\n" +
                            "uom.UOMCODE                                                                                    AS UOMCode,\r\n" +
                             "cat.ITEMCATEGORYNAME as ItemCategoryName,\r\n" +
                            "bd.ITEMID as BOMItemId,\r\n" +
                            "ci.ITEMCODE as BOMItemCode,\r\n" +
                            "ci.ITEMNAME as BOMItemName,\r\n" +
                            "bd.skuid as BOMSKUId,\r\n" +
                            "bd.NETQUANTITY as NetQuantity,\r\n" +
                            "ci.WEIGHT as  Weight,\r\n" +
                            "ci.MRPRATE as MRPRate,\r\n" +
                            "u.uomcode                                                                                      AS ChildUOM,\r\n" +
                            "md.dutytablecode as DutyTableCode,\r\n" +
                            "md.dutytablename as DutyTableName," +
                            "mp.materialcost AS  ProductMaterialCost,\r\n" +
                            "mp.materialcost * bd.NETQUANTITY                                                               AS MValue\r\n" +
                           ",bd.BOMLEVEL as Level\r\n"+
                      
                           "           ,ci.ITEMTYPEID as ItemTypeId \r\n"+

                           "          ,bom.VERSION   as BOMVersion\r\n"+
                           "          ,item.MRPRATE as ItemMRPRate\r\n"+

                           "           ,gsttable.DUTYTABLECODE                                                                   as GSTDutyTableCode\r\n"+
                           "           ,gsttable.DUTYTABLENAME                                                                    as GSTDutyTableName\r\n"+
                           " ,bom.VERSIONNAME   as BOMVersionName\r\n"+
                        " FROM   MUOM uom,\r\n" +
                        "mdutytable md,\r\n" +
                        "MITEM item\r\n" +
                            "LEFT OUTER JOIN MPRODUCTCOST cost\r\n" +
                            "ON( cost.ITEMID = item.ITEMID\r\n" +
                        "AND cost.COSTANALYSISID = :costanalysisid)\r\n" +
                            "left outer join  mcostanalysis costanalysis on( cost.COSTANALYSISID=costanalysis.costanalysisid) \r\n"+
                            "LEFT OUTER JOIN MBOM bom\r\n" +
                            "ON ( bom.PRODUCTIONITEMID = cost.ITEMID\r\n" +
                        "AND bom.defaultbomid = item.defaultbomid  and bom.FROMDATE<=':fromdate' and bom.TODATE>=':todate')\r\n" +
                            "LEFT OUTER JOIN mbomdetail bd\r\n" +
                            "ON ( bom.bomid = bd.BOMID )\r\n" +
                            "LEFT OUTER JOIN mitem ci\r\n" +
                            "ON ( ci.ITEMID = bd.ITEMID )\r\n" +
                            "LEFT OUTER JOIN msku bsku\r\n" +
                            "ON ( bsku.SKUID = bd.SKUID )\r\n" +
                            " LEFT OUTER JOIN Mitemgroup itgrp \r\n" +
                            " ON ( bd.ITEMGROUPID = itgrp.ITEMGROUPID ) \r\n" +
                         " LEFT OUTER JOIN mgcm itemtype \r\n" +
                            " ON (  ci.ITEMTYPEID=itemtype.GCMID) \r\n" +
                            "LEFT OUTER JOIN MPRODUCTCOST mp\r\n" +
                            "ON ( mp.ITEMID = bd.itemid\r\n" +
                            "AND mp.SKUID = bd.skuid\r\n" +
                            "AND mp.Fromdate >= ':fromdate'\r\n" +
                            "AND mp.ToDate <= ':todate'\r\n" +
                            "AND mp.OUID = :ouid\r\n" +
                            "AND mp.type = 0 )\r\n" +
                            "LEFT OUTER JOIN MITEMCATEGORY cat\r\n" +
                            "ON ( cat.ITEMCATEGORYID = ci.CATEGORYID )\r\n" +
                            "LEFT OUTER JOIN muom u\r\n" +
                            "ON ( ci.stockuomid = u.uomid )\r\n" +
                            "LEFT OUTER JOIN MSKU sku\r\n" +
                            "ON( cost.SKUID = sku.SKUID )\r\n" +
                            "LEFT OUTER JOIN VWRouting routing\r\n" +
                            "ON ( COSt.SKUID = routing.OUTPUTSKUID\r\n" +
                            "AND item.ITEMID = routing.ITEMID\r\n" +
                            "AND sku.skuid = routing.OUTPUTSKUID\r\n" +
                           "AND routing.FROMDATE <= ':fromdate'\r\n" +
                           "AND routing.TODATE >= ':todate')\r\n" +
                            "LEFT OUTER JOIN TNESTINGPLAN nestplan\r\n" +
                            "ON ( nestplan.NESTINGPLANID = item.NESTINGPLANID )\r\n" +
                            "LEFT OUTER JOIN MDUTYTABLE gsttable\r\n" +
                            "ON ( gsttable.DUTYTABLEID = item.GSTTABLEID )\r\n" +
                            "LEFT OUTER JOIN (SELECT a.TotalCost,\r\n" +
                                            "routing.ITEMID                                                                                                            AS ParentItemId,\r\n" +
                                            "routing.OUTPUTSKUID,\r\n" +
                                            "routing.PreviousSKUID,\r\n" +
                                            "a.TOTALCOST - ( subquery.InHousePROCESSCOST + subquery.SubcontractPROCESSCOST + subquery.CHARGESCOST - subquery.Revenue ) AS MATERIALTOTALCOST,\r\n" +
                                            "subquery.InHousePROCESSCOST                                                                                               AS PROCESSCOST,\r\n" +
                                            "subquery.SubcontractPROCESSCOST                                                                                           AS SubContractPROCESSCOST,\r\n" +
                                            "subquery.CHARGESCOST                                                                                                      AS CHARGESCOST,\r\n" +
                                            "subquery.Revenue                                                                                                          AS Revenue\r\n" +
                                "FROM   VWRouting routing\r\n" +
                                        "LEFT OUTER JOIN MPRODUCTCOST a\r\n" +
                                            "ON ( a.ITEMID = routing.PreviousITEMid\r\n" +
                                                "AND a.skuid = routing.Previousskuid\r\n" +
                                                "AND a.TYPE = 0\r\n" +
                                                "AND a.Fromdate >= ':fromdate'\r\n" +
                                                "AND a.ToDate <= ':todate'\r\n" +
                                                "AND a.OUID = :ouid\r\n" +
                                                "AND routing.FROMDATE <= ':fromdate'\r\n" +
                                                "AND routing.TODATE >= ':todate'\r\n" +
                                               "AND a.COSTANALYSISID = :costanalysisid)\r\n" +
                                        //Previous Levels Toatls e.g for Level3 it will calculate Level 1 and 2
                                        "LEFT OUTER JOIN (SELECT a.ITEMID,\r\n" +
                                                            "b.OUTPUTSKUID,\r\n" +
                                                            "Sum (CASE\r\n" +
                                                                    "WHEN c.LOCATIONTYPE = 0 THEN ( a.PROCESSCOST )\r\n" +
                                                                    "ELSE 0\r\n" +
                                                                "END)          AS InHousePROCESSCOST,\r\n" +
                                                            "Sum (CASE\r\n" +
                                                                    "WHEN c.LOCATIONTYPE IN ( 1, 2 ) THEN ( a.PROCESSCOST )\r\n" +
                                                                    "ELSE 0\r\n" +
                                                                "END)          AS SubcontractPROCESSCOST,\r\n" +
                                                            "Sum(a.CHARGESCOST) AS CHARGESCOST,\r\n" +
                                                            "Sum(a.Revenue)     AS Revenue\r\n" +
                                                    "FROM   VWRouting b\r\n" +
                                                            "LEFT OUTER JOIN VWRouting c\r\n" +
                                                                "ON ( b.itemid = c.ITEMID\r\n" +
                                                                    "AND c.SLNO < b.SLNO\r\n" +
                                                                    "AND b.FROMDATE <= ':fromdate'\r\n" +
                                                                    "AND b.TODATE >= ':todate'\r\n" +
                                                                    "AND c.FROMDATE <= ':fromdate'\r\n" +
                                                                    "AND c.TODATE >= ':todate')\r\n" +
                                                            "LEFT OUTER JOIN MPRODUCTCOST a\r\n" +
                                                                "ON (  a.COSTANALYSISID = :costanalysisid\r\n" +
                                                                    "AND a.ITEMID = c.itemid\r\n" +
                                                                    "AND a.SKUID = c.OUTPUTSKUID\r\n" +
                                                                    "AND a.Fromdate >= ':fromdate'\r\n" +
                                                                    "AND a.ToDate <= ':todate'\r\n" +
                                                                    "AND a.OUID = :ouid\r\n" +
                                                                    "AND a.type = 0 )\r\n" +
                                                    "GROUP  BY a.ITEMID,\r\n" +
                                                                "b.SLNO,\r\n" +
                                                                "b.OUTPUTSKUID)subquery\r\n" +
                                    "ON ( subquery.ITEMID = routing.ITEMID\r\n" +
                                        "AND subquery.OUTPUTSKUID = routing.OUTPUTSKUID )\r\n" +
                                "WHERE  1 = 1\r\n" +
                                "AND routing.FROMDATE <= ':fromdate'\r\n" +
                           "AND routing.TODATE >= ':todate') Previous\r\n" +
                            "ON ( cost.ITEMID = Previous.ParentItemId\r\n" +
                        "AND cost.SKUID = Previous.OUTPUTSKUID )\r\n" +
                        "WHERE  1 = 1\r\n" +
                        "AND cost.UOMID = uom.UOMID\r\n" +
                      
                        "AND cost.OUID = :ouid\r\n" +
                        "and bd.BOMLEVEL=0\r\n"+
                        "AND ci.GSTTABLEID = md.DUTYTABLEID \r\n";
                // Both filters are joined with AND. When both are given, an item must be in the
                // item list and also belong to one of the listed categories.
                if (ItemId != "")
                {
                    // The cleaned comma list, for example "12,34", replaces :itemid, giving IN (
                    // 12,34 ).
                    qry += " AND item.ItemId IN ( :itemid )";
                }
                if (CategoryId != "")
                {
                    qry += " AND item.CategoryId IN ( :categoryid )";
                }

                // The value arrays must stay index aligned with the name arrays. For example,
                // position 1 pairs "ouid" with LoginDTO.WorkOUId. Adding a name without its value
                // at the same position shifts every later pair.
                string[] ParamName = new string[] { "type", "ouid", "reporttype", "fromdate", "todate", "itemid", "costanalysisid", "categoryid" };
                object[] ParamValue = new object[] { CostingType, LoginDTO.WorkOUId, ReportType, FromDate, ToDate, ItemId, CostAnalysisId, CategoryId };
                qry = ICommonFunctionFrameDAL.ChangedByNamedParam(qry, ParamName, ParamValue);

                qry = ICommonFunctionFrameDAL.ChangedByNamedParam(qry, ParamName, ParamValue);
                // ORDER BY is appended after substitution, so rows come back in routing step
                // order.
                qry += " ORDER  BY routing.slno \r\n";

                
                // Only this query uses the caller's FirstNumber and MaxResult. The totals query
                // below uses -1, -1 instead.
                IList<ItemCostSheetReportDTO> ItemCostSheetReportDTOs = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemCostSheetReportDTO>(qry, LoginDTO, FirstNumber, MaxResult, null);
                // Keeps the same FROM, joins and WHERE clause as the detail query above. Any
                // change to the filters should be made in both, or the totals will no longer line
                // up with the detail rows.
                var ItemCostSheetReportDTOEs = new List<ItemCostSheetReportDTOTotalDTO>();
                // This is the totals query, with one row per routing step, item, SKU and component
                // item type. It uses the same joins and filters as the detail query. ValueLevel1
                // is the material value per produced unit. For example, components worth 2 × 10
                // and 3 × 5 total 35; divided by a PRODUCTIONQTY of 5, that gives 7. A production
                // quantity of 0 is treated as 1. When the summed material cost is 0, ValueLevel1
                // is 1 and its percentage is 0. The percentage columns divide by the item's
                // MRPRATE, with a zero rate counted as 1. MaterialWeight
                // is the net quantity per produced unit. FinalCost is the summed material value
                // per produced unit, for example (2 × 10 + 3 × 5) / 5 = 7; when the summed
                // material cost is 0, it equals MaterialWeight.
                qry = "select\r\n" +
                          "item.ITEMID                                                                                    AS ItemId,\r\n" +
                            "Sku.SKUID                                                                                      AS SkuId,\r\n" +


                            "ci.ITEMTYPEID as ItemTypeId ,\r\n" +
                            
                            "itemtype.GCMCODE                                                                                     as ItemTypeCode  ,\r\n"+
                            "itemtype.GCMNAME                                                                                     as ItemTypeName,\r\n"+
                             "case when sum(mp.materialcost)=0 then 1 else sum(mp.materialcost * bd.NETQUANTITY) /case when max(bom.PRODUCTIONQTY)=0 then 1 else max(bom.PRODUCTIONQTY) end end   AS ValueLevel1 \r\n" +
                             ",case when sum(mp.materialcost)=0 then 0 else  round((sum(mp.materialcost * bd.NETQUANTITY ))/case when max(bom.PRODUCTIONQTY)=0 then 1 else max(bom.PRODUCTIONQTY)  END ,2) end \r\n" +
                             "/max(case when item.MRPRATE=0 then 1 else   item.MRPRATE end ) AS ValueLevel1Percentage\r\n"+
                             
                             ", sum(bd.NETQUANTITY )/case when max(bom.PRODUCTIONQTY)=0 then 1 else max(bom.PRODUCTIONQTY) end  as MaterialWeight \r\n" +

                             ",case when sum(mp.materialcost)=0 then sum(bd.NETQUANTITY ) else sum(mp.materialcost * bd.NETQUANTITY) END /case when max(bom.PRODUCTIONQTY)=0 then 1 else max(bom.PRODUCTIONQTY) end " +
                             "  as FinalCost " +

                             ",case when sum(mp.materialcost)=0 then sum(bd.NETQUANTITY ) else sum(mp.materialcost * bd.NETQUANTITY) END /case when max(bom.PRODUCTIONQTY)=0 then 1 else max(bom.PRODUCTIONQTY) end " +
                             "   /max(case when item.MRPRATE=0 then 1 else   item.MRPRATE end ) AS FinalCostPercentage \r\n" +
                 "FROM   MUOM uom,\r\n" +
                "mdutytable md,\r\n" +
                "MITEM item\r\n" +
                    "LEFT OUTER JOIN MPRODUCTCOST cost\r\n" +
                    "ON( cost.ITEMID = item.ITEMID\r\n" +
                      "AND cost.COSTANALYSISID = :costanalysisid)\r\n" +
                   "left outer join  mcostanalysis costanalysis on( cost.COSTANALYSISID=costanalysis.costanalysisid) \r\n"+
                    "LEFT OUTER JOIN MBOM bom\r\n" +
                    "ON ( bom.PRODUCTIONITEMID = cost.ITEMID\r\n" +
                "AND bom.defaultbomid = item.defaultbomid  and bom.FROMDATE<=':fromdate' and bom.TODATE>=':todate')\r\n" +
                    "LEFT OUTER JOIN mbomdetail bd\r\n" +
                    "ON ( bom.bomid = bd.BOMID )\r\n" +
                    "LEFT OUTER JOIN mitem ci\r\n" +
                    "ON ( ci.ITEMID = bd.ITEMID )\r\n" +
                    "LEFT OUTER JOIN msku bsku\r\n" +
                    "ON ( bsku.SKUID = bd.SKUID )\r\n" +
                      " LEFT OUTER JOIN Mitemgroup itgrp \r\n" +
                            " ON ( bd.ITEMGROUPID = itgrp.ITEMGROUPID ) \r\n" +
                    " LEFT OUTER JOIN mgcm itemtype \r\n" +
                            " ON (  ci.ITEMTYPEID=itemtype.GCMID) \r\n" +
                    "LEFT OUTER JOIN MPRODUCTCOST mp\r\n" +
                    "ON ( mp.ITEMID = bd.itemid\r\n" +
                    "AND mp.SKUID = bd.skuid\r\n" +
                    "AND mp.Fromdate >= ':fromdate'\r\n" +
                    "AND mp.ToDate <= ':todate'\r\n" +
                    "AND mp.OUID = :ouid\r\n" +
                    "AND mp.type = 0 )\r\n" +
                    "LEFT OUTER JOIN MITEMCATEGORY cat\r\n" +
                    "ON ( cat.ITEMCATEGORYID = ci.CATEGORYID )\r\n" +
                    "LEFT OUTER JOIN muom u\r\n" +
                    "ON ( ci.stockuomid = u.uomid )\r\n" +

                    "LEFT OUTER JOIN MSKU sku\r\n" +
                    "ON( cost.SKUID = sku.SKUID )\r\n" +
                    "LEFT OUTER JOIN VWRouting routing\r\n" +
                    "ON ( COSt.SKUID = routing.OUTPUTSKUID\r\n" +
                    "AND item.ITEMID = routing.ITEMID\r\n" +
                    "AND sku.skuid = routing.OUTPUTSKUID\r\n" +
                   "AND routing.FROMDATE <= ':fromdate'\r\n" +
                   "AND routing.TODATE >= ':todate')\r\n" +
                    "LEFT OUTER JOIN TNESTINGPLAN nestplan\r\n" +
                    "ON ( nestplan.NESTINGPLANID = item.NESTINGPLANID )\r\n" +
                    "LEFT OUTER JOIN MDUTYTABLE gsttable\r\n" +
                    "ON ( gsttable.DUTYTABLEID = item.GSTTABLEID )\r\n" +
                    "LEFT OUTER JOIN (SELECT a.TotalCost,\r\n" +
                                    "routing.ITEMID                                                                                                            AS ParentItemId,\r\n" +
                                    "routing.OUTPUTSKUID,\r\n" +
                                    "routing.PreviousSKUID,\r\n" +
                                    "a.TOTALCOST - ( subquery.InHousePROCESSCOST + subquery.SubcontractPROCESSCOST + subquery.CHARGESCOST - subquery.Revenue ) AS MATERIALTOTALCOST,\r\n" +
                                    "subquery.InHousePROCESSCOST                                                                                               AS PROCESSCOST,\r\n" +
                                    "subquery.SubcontractPROCESSCOST                                                                                           AS SubContractPROCESSCOST,\r\n" +
                                    "subquery.CHARGESCOST                                                                                                      AS CHARGESCOST,\r\n" +
                                    "subquery.Revenue                                                                                                          AS Revenue\r\n" +
                        "FROM   VWRouting routing\r\n" +
                                "LEFT OUTER JOIN MPRODUCTCOST a\r\n" +
                                    "ON ( a.ITEMID = routing.PreviousITEMid\r\n" +
                                        "AND a.skuid = routing.Previousskuid\r\n" +
                                        "AND a.TYPE = 0\r\n" +
                                        "AND a.Fromdate >= ':fromdate'\r\n" +
                                        "AND a.ToDate <= ':todate'\r\n" +
                                        "AND a.OUID = :ouid\r\n" +
                                        "AND routing.FROMDATE <= ':fromdate'\r\n" +
                                        "AND routing.TODATE >= ':todate'\r\n" +
                                      "AND a.COSTANALYSISID = :costanalysisid)\r\n" +
                                //Previous Levels Toatls e.g for Level3 it will calculate Level 1 and 2
                                "LEFT OUTER JOIN (SELECT a.ITEMID,\r\n" +
                                                    "b.OUTPUTSKUID,\r\n" +
                                                    "Sum (CASE\r\n" +
                                                            "WHEN c.LOCATIONTYPE = 0 THEN ( a.PROCESSCOST )\r\n" +
                                                            "ELSE 0\r\n" +
                                                        "END)          AS InHousePROCESSCOST,\r\n" +
                                                    "Sum (CASE\r\n" +
                                                            "WHEN c.LOCATIONTYPE IN ( 1, 2 ) THEN ( a.PROCESSCOST )\r\n" +
                                                            "ELSE 0\r\n" +
                                                        "END)          AS SubcontractPROCESSCOST,\r\n" +
                                                    "Sum(a.CHARGESCOST) AS CHARGESCOST,\r\n" +
                                                    "Sum(a.Revenue)     AS Revenue\r\n" +
                                            "FROM   VWRouting b\r\n" +
                                                    "LEFT OUTER JOIN VWRouting c\r\n" +
                                                        "ON ( b.itemid = c.ITEMID\r\n" +
                                                            "AND c.SLNO < b.SLNO\r\n" +
                                                            "AND b.FROMDATE <= ':fromdate'\r\n" +
                                                            "AND b.TODATE >= ':todate'\r\n" +
                                                            "AND c.FROMDATE <= ':fromdate'\r\n" +
                                                            "AND c.TODATE >= ':todate')\r\n" +
                                                    "LEFT OUTER JOIN MPRODUCTCOST a\r\n" +
                                                        "ON ( a.COSTANALYSISID = :costanalysisid\r\n" +
                                                            "AND a.ITEMID = c.itemid\r\n" +
                                                            "AND a.SKUID = c.OUTPUTSKUID\r\n" +
                                                            "AND a.Fromdate >= ':fromdate'\r\n" +
                                                            "AND a.ToDate <= ':todate'\r\n" +
                                                            "AND a.OUID = :ouid\r\n" +
                                                            "AND a.type = 0 )\r\n" +
                                            "GROUP  BY a.ITEMID,\r\n" +
                                                        "b.SLNO,\r\n" +
                                                        "b.OUTPUTSKUID)subquery\r\n" +
                            "ON ( subquery.ITEMID = routing.ITEMID\r\n" +
                                "AND subquery.OUTPUTSKUID = routing.OUTPUTSKUID )\r\n" +
                        "WHERE  1 = 1\r\n" +
                        "AND routing.FROMDATE <= ':fromdate'\r\n" +
                "AND routing.TODATE >= ':todate') Previous\r\n" +
                    "ON ( cost.ITEMID = Previous.ParentItemId\r\n" +
                "AND cost.SKUID = Previous.OUTPUTSKUID )\r\n" +
                "WHERE  1 = 1\r\n" +
                "AND cost.UOMID = uom.UOMID\r\n" +
                
                "AND cost.OUID = :ouid\r\n" +
                "and bd.BOMLEVEL=0\r\n" +
                
                "AND ci.GSTTABLEID = md.DUTYTABLEID \r\n";
                // The same optional filters are appended as for the detail query, so both result
                // sets cover the same items.
                if (ItemId != "")
                {
                    qry += " AND item.ItemId IN ( :itemid )";
                }
                if (CategoryId != "")
                {
                    qry += " AND item.CategoryId IN ( :categoryid )";
                }

               // These arrays copy the detail query's names and values pair for pair, because the
               // totals query uses the same placeholders.
               string[] ParamName2 = new string[] { "type", "ouid", "reporttype", "fromdate", "todate", "itemid", "costanalysisid", "categoryid" };
               object[] ParamValue2 = new object[] { CostingType, LoginDTO.WorkOUId, ReportType, FromDate, ToDate, ItemId, CostAnalysisId, CategoryId };
               qry = ICommonFunctionFrameDAL.ChangedByNamedParam(qry, ParamName2, ParamValue2);
               qry = ICommonFunctionFrameDAL.ChangedByNamedParam(qry, ParamName2, ParamValue2);
               // GROUP BY is added after substitution. It gives one total row per routing step,
               // item, SKU and component item type, which is the set of keys the aggregates in the
               // select list expect.
               qry += " group by routing.slno,item.ITEMID ,Sku.SKUID ,ci.ITEMTYPEID,itemtype.GCMCODE  ,itemtype.GCMNAME \r\n";
                qry += " ORDER  BY routing.slno \r\n";
                // It is called with -1, -1 rather than the page values, so the totals are fetched
                // for every filtered item and not just the current page.
                ItemCostSheetReportDTOEs = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery <ItemCostSheetReportDTOTotalDTO>(qry, LoginDTO, -1, -1, null);
               
                // A single commit closes the session that ran both queries.
                IGenericLazyLoadingFrameDAL.Commit();

                // When Count is true, both queries still run, but the method returns the string
                // "0" instead of serializing the rows.
                if (Count == false)
                {

                    List<ItemCostSheetReportDTO> SaveList = new List<ItemCostSheetReportDTO>();
                   
                    for (int i = 0; i < ItemCostSheetReportDTOs.Count; i++)
                    {
                        ItemCostSheetReportDTO a = new ItemCostSheetReportDTO();
                        // The value built on the line above is replaced by the fetched row. The
                        // fetched row is what gets the totals and goes into the output list.
                        a = ItemCostSheetReportDTOs[i];

                        // Totals are matched on ItemId and SkuId only. Every detail row of the
                        // same item and SKU therefore receives the same list, with one entry per
                        // routing step and component item type. A row with no match gets an empty
                        // list.
                        var ck = ItemCostSheetReportDTOEs.FindAll(NormalDetail => NormalDetail.ItemId == ItemCostSheetReportDTOs[i].ItemId && NormalDetail.SkuId == ItemCostSheetReportDTOs[i].SkuId);
                        a.CostingTotal = ck;
                        SaveList.Add(a); 
                        
                    }
                    // The serialized list keeps the detail query's order and paging, with each row
                    // carrying its CostingTotal list.
                    json = ICommonFunctionFrameDAL.SerializeJosn(SaveList);
                    return json;
                }
                else
                {
                    return 0.ToString();
                }
            }
            catch (Exception Ex)
            {
                // Only the most recent session can be rolled back here. Sessions from earlier
                // phases were already committed before this one was opened.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // The exception is passed on to the caller after the rollback.
                throw Ex;
            }
            finally
            {
                // The reference is cleared on both the success path and the failure path, after
                // the return value or the exception has been set.
                IGenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Keeps only the characters of a comma separated id list before it is placed into a query
        /// </summary>
        private static string SanitizeIdList(string ids)
        {
            // A null or empty list is returned as it is. The callers then treat an empty string as
            // "filter not given".
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            // Removes every character except digits, commas, hyphens and whitespace. For example,
            // "7,8)" becomes "7,8".
            return Regex.Replace(ids, @"[^0-9,\-\s]", "");
        }
    }
}
