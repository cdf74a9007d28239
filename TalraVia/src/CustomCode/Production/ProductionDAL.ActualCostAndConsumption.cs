/*
 * Builds and runs three work-order reports: actual cost per indent line, material consumption
 * netted from the stock ledger, and resource cost per production entry. Each report method writes
 * one raw SQL text for either a data page or a count. It passes that text through its matching
 * Apply method twice, first with the request criteria and then with the logged-in user's criteria.
 * Pages run through a paged select and counts through TotalCountSql. The cost and consumption
 * reports also run an unpaged totals query under the same filters and copy its first row onto
 * every page row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;


using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns one page of cost rows per indent line, or, when Count is true, a single DTO
        /// whose NumberOfRecords holds the row count for the same filters. FirstNumber and
        /// MaxResult are passed straight to the paged select and are ignored in count mode.
        /// </summary>
        public List<WOActualCostReportDTO> WorkOrderActualCost(
         int FirstNumber,
         int MaxResult,
          CriteriaDTO CriteriaDTO,
         LoginDTO LoginDTO,
         bool Count = false)
        {
            // A new data-access object is made on each call and dropped in the finally block, so
            // no state is shared between calls.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {



                // SumSql stays empty in count mode; it still goes through the criteria step below
                // but is only executed when Count is false.
                string Sql = "";
                string SumSql = "";
                if (!Count)
                {
                    // The ItemCode and ItemName columns come from the indent line's own item when
                    // nestingplanid is -1, and from the nesting plan's sheet item otherwise. Each
                    // per-quantity column divides by production quantity, with a zero quantity
                    // replaced by 1. For example, resvalue 250, materialvalue 150 and 40 produced
                    // give 6.25, 3.75 and 10.0. With 0 produced, the full 400 becomes
                    // TotalCostPerQuantity. The tables after the comma are joined through the
                    // WHERE conditions.
                    Sql = @"SELECT
                   ind.INDENTID                                         AS IndentId,
                   ind.INDENTNUMBER                                     AS IndentNumber,
                   ind.INDENTDATE                                       AS IndentDate,
                   wc.WORKCENTERID                                      AS WorkCenterId,
                   wc.workcentercode                                    AS WorkCenterCode,
                   wc.workcentername                                    AS WorkCenterName,
                   pb.partybranchcode                                   AS PartyBranchCode,
                   pb.partybranchname                                   AS PartyBranchName,
                   inddtl.SLNO                                          AS SlNo,
                   inddtl.PLANNEDQUANTITY                               AS PlannedQuantity,
                   case when inddtl.nestingplanid = -1 then mitem.ITEMCODE  else npitem.itemcode end  AS ItemCode,
                   case when inddtl.nestingplanid = -1 then mitem.ITEMNAME  else npitem.itemname end AS ItemName,
                   inddtl.SKUID                                           AS SKUId,
                   msku.SKUCODE                                         AS SKUCode,
                   msku.SKUNAME                                         AS SKUName,
                   p.PROCESSID					                         AS ProcessId,
                   p.PROCESSCODE                                        AS ProcessCode,
                   Matcc.PRODUCTIONQUANTITY                             AS QuantityProduced,
                   Matcc.GoodQUANTITY                                   AS GoodQuantityProduced,
                   Matcc.RejectedQUANTITY                               AS RejectedQuantityProduced,
                   Matcc.ReworkQUANTITY                                 AS ReworkQuantityProduced,
                   Matcc.OtherQUANTITY                                  AS OtherQuantityProduced,
                   prc.resvalue                                         AS ResourceValue,
                   matcc.materialvalue                                  AS MaterialValue,
                   round((Prc.RESVALUE)/(case when matcc.productionquantity=0 then 1 else  matcc.productionquantity end ),4)  as ResourceCostPerQuantity,
                   round((matcc.materialvalue)/(case when matcc.productionquantity=0 then 1 else  matcc.productionquantity end),4)   as MaterialCostPerQuantity,
                   round((matcc.materialvalue+Prc.RESVALUE)/(case when matcc.productionquantity=0 then 1 else  matcc.productionquantity end),4)  as TotalCostPerQuantity,
                   Prc.Duration                                         AS Duration,
                   cast(round((Prc.Duration)/(case when matcc.productionquantity=0 then 1 else  matcc.productionquantity end),4)as numeric(18,4))   as DurationPerQuantity

            FROM  
                   TINDENT ind
                   LEFT OUTER JOIN TINDENTDETAIL inddtl           ON ( ind.indentid = inddtl.indentid )
                   LEFT OUTER JOIN tnestingplan np           ON ( inddtl.nestingplanid  = np.nestingplanid )
                   LEFT OUTER JOIN VINDENTACTUALPROCESSSUMMARY  Prc on (inddtl.INDENTDETAILID = prc.indentdetailid) 
                   LEFT OUTER JOIN VINDENTACTUALMATERIALSUMMARY  Matcc on (inddtl.INDENTDETAILID = matcc.indentdetailid) ,
                   MPROCESS p,
                   MITEM   mitem,
                   mitem npitem,
                   MSKU msku ,    
                   mworkcenter wc,
                   mpartybranch pb
            WHERE  
                   ind.processid = p.processid
                   AND mitem.itemid = inddtl.itemid
                   and np.sheetitemid=npitem.itemid
                   and ind.workcenterid=wc.workcenterid
                   and ind.partybranchid=pb.partybranchid
                   AND msku.skuid = inddtl.skuid 
";

                    // The same FROM and WHERE, with no paging, gives one row of totals over every
                    // filtered line. In SQL a null plus a number is null, so a line with a
                    // resource value of 30 and no material summary adds 30 to TotalResourceValue
                    // but nothing to SumOfResourceMaterialValue. Two lines of (100, 50) and (30,
                    // null) give 130, 50 and 150.
                    SumSql = @"SELECT
              sum(prc.resvalue)                           AS        TotalResourceValue,
              sum(matcc.materialvalue)                     AS        TotalMaterialValue,
              sum(prc.resvalue+matcc.materialvalue )		     AS SumOfResourceMaterialValue

       FROM  
              TINDENT ind
              LEFT OUTER JOIN TINDENTDETAIL inddtl           ON ( ind.indentid = inddtl.indentid )
              LEFT OUTER JOIN tnestingplan np           ON ( inddtl.nestingplanid  = np.nestingplanid )
              LEFT OUTER JOIN VINDENTACTUALPROCESSSUMMARY  Prc on (inddtl.INDENTDETAILID = prc.indentdetailid) 
              LEFT OUTER JOIN VINDENTACTUALMATERIALSUMMARY  Matcc on (inddtl.INDENTDETAILID = matcc.indentdetailid) ,
              MPROCESS p,
              MITEM   mitem,
              mitem npitem,
              MSKU msku ,    
              mworkcenter wc,
              mpartybranch pb

       WHERE  
              ind.processid = p.processid
              AND mitem.itemid = inddtl.itemid
              and np.sheetitemid=npitem.itemid
              and ind.workcenterid=wc.workcenterid
              and ind.partybranchid=pb.partybranchid
              AND msku.skuid = inddtl.skuid 
";


                }
                else
                {
                    // Uses the same joins and conditions as the page query, so it counts the rows
                    // the page query would return. count skips rows where ind.INDENTID is null,
                    // and the alias only names the single result column.
                    Sql = @"select
              count(ind.INDENTID )                                        AS IndentId
                from  
              TINDENT ind
              LEFT OUTER JOIN TINDENTDETAIL inddtl           ON ( ind.indentid = inddtl.indentid )
              LEFT OUTER JOIN tnestingplan np           ON ( inddtl.nestingplanid  = np.nestingplanid )
              LEFT OUTER JOIN VINDENTACTUALPROCESSSUMMARY  Prc on (inddtl.INDENTDETAILID = prc.indentdetailid) 
              LEFT OUTER JOIN VINDENTACTUALMATERIALSUMMARY  Matcc on (inddtl.INDENTDETAILID = matcc.indentdetailid) ,
              MPROCESS p,
              MITEM   mitem,
              mitem npitem,
              MSKU msku ,    
              mworkcenter wc,
              mpartybranch pb
                 where  
              ind.processid = p.processid
              AND mitem.itemid = inddtl.itemid
              and np.sheetitemid=npitem.itemid
              and ind.workcenterid=wc.workcenterid
              and ind.partybranchid=pb.partybranchid
              AND msku.skuid = inddtl.skuid
";
                }

                // Request criteria are applied first, then the user's stored criteria, to the same
                // text. A null criteria object leaves the text unchanged, because ApplyActualCost
                // skips it.
                Sql = ApplyActualCost(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyActualCost(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The totals text gets the identical filters, so the totals cover every matching
                // line across all pages, not just the current page.
                SumSql = ApplyActualCost(SumSql, CriteriaDTO, LoginDTO);
                SumSql = ApplyActualCost(SumSql, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (!Count)
                {
                    // Only this select is paged; the totals select below runs without limits.
                    List<WOActualCostReportDTO> WOActualCostReportDTOList = GenericFrameDAL.
           ExceuteSelectQuery<WOActualCostReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                    // The totals result is expected to be one row; only its first element is read.
                    List<WOActualCostReportDTO> WOActualCostReportDTOSumList = GenericFrameDAL.
          ExceuteSelectQuery<WOActualCostReportDTO>(SumSql, LoginDTO);

                    // The same three totals are copied onto every row of the page. If the totals
                    // list is empty, the rows keep whatever defaults the DTO gives them. An empty
                    // page copies nothing.
                    for (int i = 0; i < WOActualCostReportDTOList.Count; i++)
                    {
                        if (WOActualCostReportDTOSumList.Count > 0)
                        {
                            WOActualCostReportDTOList[i].TotalResourceValue = WOActualCostReportDTOSumList[0].TotalResourceValue;
                            WOActualCostReportDTOList[i].TotalMaterialValue = WOActualCostReportDTOSumList[0].TotalMaterialValue;
                            WOActualCostReportDTOList[i].SumOfResourceMaterialValue = WOActualCostReportDTOSumList[0].SumOfResourceMaterialValue;
                        }
                    }

                    return WOActualCostReportDTOList;


                }
                else
                {
                    List<WOActualCostReportDTO> WOActualCostReportDTOList = new List<WOActualCostReportDTO>();
                    WOActualCostReportDTO WOActualCostReportDTO = new WOActualCostReportDTO();
                    // The count goes onto an otherwise empty DTO, which is returned as the only
                    // list element so that both modes share one return type.
                    int Count1 = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    WOActualCostReportDTO.NumberOfRecords = Count1;
                    WOActualCostReportDTOList.Add(WOActualCostReportDTO);
                    return WOActualCostReportDTOList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the locals here runs on both the return path and the rethrow path.
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Translates a criteria object into filter text for the actual-cost queries through a
        /// two-column table. The first column holds a criteria name and the second the SQL column
        /// it filters. A null CriteriaDTO returns Sql as given.
        /// </summary>
        public string ApplyActualCost(string Sql, CriteriaDTO CriteriaDTO,
                                LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Every column here uses the ind, inddtl or mitem alias, and the page, totals
                    // and count texts all define those aliases. PeriodFrom and PeriodTo both map
                    // to ind.indentdate, so the date range applies to the indent date.
                    string[,] CriteriaNameTable ={                 
                                             {"PeriodFrom","ind.indentdate"},
                                            {"PeriodTo","ind.indentdate"},
                                            {"Item","mitem.ITEMID"},
                                            {"BizTransactionType","ind.biztransactiontypeid"},
                                            {"OU","ind.ouid"},
                                            {"WorkCenter","ind.workcenterid"},
                                            {"PartyBranch","ind.partybranchid"},
                                            {"Process","ind.processid"},
                                            {"ReceivedBy", "ind.receivedbyid"},
                                            {"WorkOrder","ind.combineindentid" },
                                          {"Nature", "ind.nature"},
                                          {"Indent", "inddtl.mmdetaildocumentdetailid"},
                                            {"SKU","inddtl.skuid" },
                               {"Allocation","inddtl.Allocationid" },
                               {"ReleaseStatus","inddtl.releasestatus" }                    
                                          };
                    // ApplyCriteria receives the mapping and the criteria and returns the
                    // rewritten text, which replaces Sql.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaNameTable, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns one page of material consumption rows, with netted stock-ledger quantity and
        /// value per material line and store, or, when Count is true, a single DTO carrying the row
        /// count. Only posted lines with a non-zero produced quantity and material rows with
        /// TYPEOFDATA 0 take part.
        /// </summary>
        public List<WorkOrderMaterialConsumptionDTO> WorkOrderMaterialConsumption(
            int FirstNumber,
            int MaxResult,
            CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO,
            bool Count = false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {

                // sumsql is only filled, and only executed, in page mode.
                string Sql = "";
                string sumsql = "";
                if (!Count)
                {
                    // The derived table nets the ledger per item, SKU, indent line and store. Post
                    // type 0 adds and post type 1 subtracts, while any other type yields null,
                    // which sum ignores. For example, an issue of 10 units worth 500 and a return
                    // of 2 worth 100 net to -8 and -400. abs turns these into 8 and 400, and
                    // TotalCost is 50.00. When the net quantity is 0, TotalCost is set to 1
                    // instead of dividing.
                    Sql = @"select 
        alloc.allocationname as AllocationName,alloc.description as Description,
            ind.COMBINEINDENTID as CombineIndentId,
            ind.indentid as IndentId,
            ind.indentnumber                      AS IndentNumber,
            ind.indentdate                       AS IndentDate,
            indtl.PlannedQuantity                AS PlannedQuantity,
            b.PRODUCED   as ProducedQuantity,
            uom.uomcode                          AS UOMCode,
            case when ind.WORKCENTERID =-1 then branch.PARTYBRANCHCODE else workcenter.WORKCENTERCODE end as PartyWorkCenterCode,
            case when ind.WORKCENTERID =-1 then branch.PARTYBRANCHNAME  else workcenter.WORKCENTErname end as PartyWorkCenterName,
            e.CATEGORYID as CategoryId,
            category.ITEMCATEGORYCODE as CategoryCode,
            category.ITEMCATEGORYNAME as CategoryName,
            indtl.itemid as IndentItemId,
            i.itemcode as IndentItemCode,
            i.itemname as IndentItemName,
            e.itemid                             as ItemId,
            e.itemcode                           AS ItemCode,
            e.itemname                           AS ItemName,
            f.skuid                              as SKUId,
            f.skucode					   AS SKUCode,
            f.skuname					   AS SKUName,
            abs(sl.Quantity)                 AS GoodQuantity,
            abs(sl.POSTEDVALUE) as TotalValue,
            case when 
            abs(sl.Quantity) =0 then 1 else cast(abs(sl.POSTEDVALUE)/abs(sl.Quantity) as numeric(18,2)) end as TotalCost
            from   tindent ind,TPOSTEDINDENTDETAIL b,
            TINDENTDETAIL indtl,
            TINDENTMATERIAL  m
         left outer join (
   select
   sum(case when a.STOCKPOSTTYPE =0 then a.GOODQUANTITY when a.STOCKPOSTTYPE =1 then a.GOODQUANTITY *-1 end) as Quantity,
   sum(case when a.STOCKPOSTTYPE =0 then a.POSTEDVALUE  when a.STOCKPOSTTYPE =1 then a.POSTEDVALUE *-1 end) as POSTEDVALUE,
   a.ITEMID,a.SKUID,a.indentdetailid,a.storeid  
   from
   TSTOCKLEDGER a
   where 1=1
   group by  a.ITEMID,a.SKUID,a.indentdetailid,a.storeid 
   )
   sl on (sl.itemid=m.itemid and sl.skuid=m.skuid and sl.indentdetailid=m.indentdetailid),
            mitem e,
            mitemcategory category,
            msku f,
            mallocation alloc,
            MUOM uom,
            mworkcenter workcenter,
            mpartybranch branch,
            mitem i
            where  1=1
            and ind.indentid = indtl.indentid
            and indtl.INDENTDETAILID =m.INDENTDETAILID 
            and m.TYPEOFDATA =0
            and b.INDENTID =indtl.INDENTID 
            and b.INDENTDETAILID =indtl.INDENTDETAILID
             and e.CATEGORYID =category.ITEMCATEGORYID 
            and ind.workcenterid=workcenter.workcenterid
            and ind.partybranchid=branch.partybranchid
            AND m.itemid = e.itemid
            and indtl.ITEMID = i.ITEMID
            AND m.skuid = f.skuid
            AND uom.UOMID = e.stockuomid 
            AND b.PRODUCED  <> 0
            AND indtl.allocationid = alloc.allocationid
";
                    // The totals query joins ledger rows directly instead of through the netted
                    // subquery, and FinalTotalCost adds up each row's own value-per-quantity.
                    // FinalTotalValue is the issues (post type 1) less the returns (post type 0),
                    // as the rows show it. Lines with INDENTDETAILID -1 are left out.
                    sumsql = @"select
               sum (case when sl.STOCKPOSTTYPE =1 then sl.POSTEDVALUE when sl.STOCKPOSTTYPE =0 then sl.POSTEDVALUE *-1 end) as FinalTotalValue,
                  sum( case when 
                   (sl.goodquantity) =0 then 1 else cast(sl.POSTEDVALUE/(sl.goodquantity) as numeric(18,2)) end) as FinalTotalCost

                   from   tindent ind,TPOSTEDINDENTDETAIL b,
                   TINDENTDETAIL indtl,
                   TSTOCKLEDGER sl,
                   TINDENTMATERIAL  m,
                   mitem e,
                   mitemcategory category,
                   msku f,
                   mallocation alloc,
                   MUOM uom,
                   mworkcenter workcenter,
                   mpartybranch branch
                   where  1=1

                   and ind.indentid = indtl.indentid      
                   and sl.INDENTDETAILID =indtl.INDENTDETAILID
                   and indtl.INDENTDETAILID =m.INDENTDETAILID 
                   and m.ITEMID =sl.ITEMID 
                   and m.SKUID =sl.SKUID 
                   and m.TYPEOFDATA =0
                   and b.INDENTID =indtl.INDENTID 
                   and b.INDENTDETAILID =indtl.INDENTDETAILID
                   and e.CATEGORYID =category.ITEMCATEGORYID 
                   and ind.workcenterid=workcenter.workcenterid
                   and ind.partybranchid=branch.partybranchid
                   AND sl.itemid = e.itemid
                   AND sl.skuid = f.skuid
                   AND uom.UOMID = sl.TRANSACTIONUOMID 
                   AND b.PRODUCED  <> 0
                   AND indtl.allocationid = alloc.allocationid
                   and sl.INDENTDETAILID <>-1
                   --AND a.status IN ( 0, 1 )
";
                }
                else
                {
                    // The count query uses the same netted ledger grouping and joins as the page
                    // query, so it counts one row per page row.
                    Sql = @"select count(ind.indentid) as IndentId
              from   tindent ind,TPOSTEDINDENTDETAIL b,
               TINDENTDETAIL indtl,
               TINDENTMATERIAL  m
         left outer join (
   select
   a.ITEMID,a.SKUID,a.indentdetailid,a.storeid  
   from
   TSTOCKLEDGER a
   where 1=1
   group by  a.ITEMID,a.SKUID,a.indentdetailid,a.storeid 
   )
   sl on (sl.itemid=m.itemid and sl.skuid=m.skuid and sl.indentdetailid=m.indentdetailid),
               mitem e,
               mitemcategory category,
               msku f,
               mallocation alloc,
               MUOM uom,
               mworkcenter workcenter,
               mpartybranch branch,
               mitem i
               where  1=1
               and ind.indentid = indtl.indentid
               and indtl.INDENTDETAILID =m.INDENTDETAILID 
               and m.TYPEOFDATA =0
               and b.INDENTID =indtl.INDENTID 
               and b.INDENTDETAILID =indtl.INDENTDETAILID
               and e.CATEGORYID =category.ITEMCATEGORYID 
               and ind.workcenterid=workcenter.workcenterid
               and ind.partybranchid=branch.partybranchid
               AND m.itemid = e.itemid
               and indtl.ITEMID = i.ITEMID
               AND m.skuid = f.skuid
               AND uom.UOMID = e.stockuomid 
               AND b.PRODUCED  <> 0
               AND indtl.allocationid = alloc.allocationid
";

                }

                // The page or count text and the totals text get the same two rounds of filters,
                // request first, then user. Every mapped column's alias (ind, indtl, sl, e) exists
                // in all three texts, because each defines sl as either the grouped ledger or the
                // ledger table itself.
                Sql = ApplyMaterialConsumption(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyMaterialConsumption(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                sumsql = ApplyMaterialConsumption(sumsql, CriteriaDTO, LoginDTO);
                sumsql = ApplyMaterialConsumption(sumsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    // ORDER BY is appended only to the page query, and only after the criteria, so
                    // any filter text comes before it. The totals and count texts stay unordered.
                    // Rows are sorted by allocation name, indent date, indent id and category
                    // code, and paging follows that order.
                    Sql = Sql + @" order by alloc.allocationname,ind.indentdate , ind.indentid,category.ITEMCATEGORYCODE 
";
                }
                if (!Count)
                {
                    // Only this select is paged; the totals select below runs without limits.
                    List<WorkOrderMaterialConsumptionDTO> WorkOrderMaterialConsumptionDTOList = GenericFrameDAL.
           ExceuteSelectQuery<WorkOrderMaterialConsumptionDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                    List<WorkOrderMaterialConsumptionDTO> WorkOrderMaterialConsumptionSumList = GenericFrameDAL.
          ExceuteSelectQuery<WorkOrderMaterialConsumptionDTO>(sumsql, LoginDTO);

                    // FinalTotalCost and FinalTotalValue from the first totals row are copied onto
                    // every page row. If the totals list is empty, nothing is copied.
                    for (int i = 0; i < WorkOrderMaterialConsumptionDTOList.Count; i++)
                    {
                        if (WorkOrderMaterialConsumptionSumList.Count > 0)
                        {
                            WorkOrderMaterialConsumptionDTOList[i].FinalTotalCost = WorkOrderMaterialConsumptionSumList[0].FinalTotalCost;
                            WorkOrderMaterialConsumptionDTOList[i].FinalTotalValue = WorkOrderMaterialConsumptionSumList[0].FinalTotalValue;
                        }
                    }

                    return WorkOrderMaterialConsumptionDTOList;
                }
                else
                {
                    // In count mode, the count goes onto an empty DTO that is returned as the only
                    // list element.
                    List<WorkOrderMaterialConsumptionDTO> WorkOrderMaterialConsumptionDTOList = new List<WorkOrderMaterialConsumptionDTO>();
                    WorkOrderMaterialConsumptionDTO WorkOrderMaterialConsumptionDTO = new WorkOrderMaterialConsumptionDTO();
                    int Count1 = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    WorkOrderMaterialConsumptionDTO.NumberOfRecords = Count1;
                    WorkOrderMaterialConsumptionDTOList.Add(WorkOrderMaterialConsumptionDTO);
                    return WorkOrderMaterialConsumptionDTOList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }




        /// <summary>
        /// Maps criteria names to the columns of the material consumption queries. A null
        /// CriteriaDTO returns Sql unchanged.
        /// </summary>
        public string ApplyMaterialConsumption(string Sql, CriteriaDTO CriteriaDTO,
                                LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both period entries filter ind.EXPECTEDFIRSTDELIVERYDATE rather than the
                    // indent date used by the actual-cost report. FromIndentId and ToIndentId both
                    // target ind.indentid, forming an indent id range. Store, item and SKU filters
                    // act on the sl alias, which is the ledger in every query.
                    string[,] CriteriaNameTable ={
                        
                         {"PeriodFromDate","ind.EXPECTEDFIRSTDELIVERYDATE"},
                        {"PeriodToDate","ind.EXPECTEDFIRSTDELIVERYDATE" },
                                            {"OUId","ind.OUID"},
                      {"WorkCenterId","ind.WORKCENTERID"},
                        {"PartyBranchId","ind.PartyBranchId"},
                                            {"StoreId","sl.StoreId"},
                                             {"FromIndentId","ind.indentid"},
                                              {"ToIndentId","ind.indentid"},
                                              {"ToIndentId","ind.indentid"},
                                              {"ItemId","sl.ITEMID"},
                                              {"SKUId","sl.SKUId"},
                                              {"AllocationId","indtl.allocationid"},
                                              {"CategoryId","e.CategoryId"},
                        {"CombineIndentId","ind.CombineIndentId"}                   
                                          };
                    // The rewritten text from ApplyCriteria replaces Sql and is returned.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaNameTable, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }





        /// <summary>
        /// Returns one page of resource usage rows, one per actual process entry and production,
        /// or, when Count is true, a single DTO with the row count. No totals query runs for this
        /// report, so the total fields of the returned DTOs are not set here.
        /// </summary>
        public List<WOActualCostReportDTO> WorkOrderResourceCost(
      int FirstNumber,
      int MaxResult,
       CriteriaDTO CriteriaDTO,
      LoginDTO LoginDTO,
      bool Count = false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {



                string Sql = "";
                if (!Count)
                {
                    // Resource type, resource, employee and machine are left-joined, so an entry
                    // without one of them still appears with null columns for it. Production is
                    // reached through TPRODUCTIONDETAIL in the WHERE conditions. An indent line
                    // with two production details therefore repeats each process entry once per
                    // production, and a line with no production detail is left out.
                    Sql = @"SELECT 
                ind.indentid           AS IndentId,
                ind.indentnumber       AS IndentNumber,
                ind.indentdate         AS IndentDate,
                prod.PRODUCTIONID           AS ProductionId,
                prod.PRODUCTIONNUMBER       AS ProductionNumber,
                prod.PRODUCTIONDATE         AS ProductionDate,
                inddtl.skuid as SKUId,
                inddtl.itemid as ItemId,
                inddtl.slno            AS SlNo,
                inddtl.plannedquantity AS PlannedQuantity,
                mitem.itemcode         AS ItemCode,
                mitem.itemname         AS ItemName,
                msku.skucode           AS SKUCode,
                msku.skuname           AS SKUName,
                p.processcode          AS ProcessCode,
                p.processname          AS ProcessName,
                rt.RESOURCETYPECODE    AS ResourceTypeCode,
                rt.RESOURCETYPENAME    AS ResourceTypeName,
                res.RESOURCEID         AS ResourceId,
                res.RESOURCECODE       AS ResourceCode,
                res.RESOURCENAME       AS ResourceName,
                emp.EMPLOYEEID         AS EmployeeId,
                emp.EMPLOYEECODE       AS EmployeeCode,
                emp.EMPLOYEENAME       AS EmployeeName,
                mac.MACHINEID          AS MachineId,
                mac.MACHINECODE        AS MachineCode,
                mac.MACHINENAME        AS MachineName,
                prc.duration           AS Duration,
                prc.rescost            AS ResourceCost,
                prc.resvalue           AS ResourceValue
            FROM   tindent ind
               LEFT OUTER JOIN tindentdetail inddtl
                 ON ( ind.indentid = inddtl.indentid )
               LEFT OUTER JOIN VINDENTACTUALPROCESS Prc
                 ON ( inddtl.INDENTDETAILID = prc.indentdetailid )
               LEFT OUTER JOIN MRESOURCEtype rt
                 ON ( prc.resourcetypeid = rt.RESOURCETYPEID )
               LEFT OUTER JOIN MRESOURCE res
                 ON ( prc.resourceid = res.RESOURCEID )
               LEFT OUTER JOIN MEMPLOYEE emp
                 ON ( prc.employeeid = emp.EMPLOYEEID )
               LEFT OUTER JOIN MMACHINE mac
                 ON ( prc.machineid = mac.MACHINEID ),
               mprocess p,
               mitem,
               msku,
               TPRODUCTION prod,
               TPRODUCTIONDETAIL proddetail
            WHERE  ind.processid = p.processid
                AND mitem.itemid = inddtl.itemid
                AND proddetail.INDENTDETAILID = inddtl.INDENTDETAILID
                AND prod.PRODUCTIONID = proddetail.PRODUCTIONID
                AND msku.skuid = inddtl.skuid 
";
                }
                else
                {
                    // Same joins and conditions as the page query, so the count matches the rows
                    // it would return.
                    Sql = @"select 
                count(ind.indentid )          AS IndentId
                FROM   tindent ind
                 LEFT OUTER JOIN tindentdetail inddtl
                 ON ( ind.indentid = inddtl.indentid )
                 LEFT OUTER JOIN VINDENTACTUALPROCESS Prc
                 ON ( inddtl.INDENTDETAILID = prc.indentdetailid )
                 LEFT OUTER JOIN MRESOURCEtype rt
                 ON ( prc.resourcetypeid = rt.RESOURCETYPEID )
                 LEFT OUTER JOIN MRESOURCE res
                 ON ( prc.resourceid = res.RESOURCEID )
                 LEFT OUTER JOIN MEMPLOYEE emp
                 ON ( prc.employeeid = emp.EMPLOYEEID )
                 LEFT OUTER JOIN MMACHINE mac
                 ON ( prc.machineid = mac.MACHINEID ),
               mprocess p,
               mitem,
               msku,
               TPRODUCTION prod,
               TPRODUCTIONDETAIL proddetail
            WHERE  ind.processid = p.processid
                AND mitem.itemid = inddtl.itemid
                AND proddetail.INDENTDETAILID = inddtl.INDENTDETAILID
                AND prod.PRODUCTIONID = proddetail.PRODUCTIONID
                AND msku.skuid = inddtl.skuid 
";
                }

                // Request criteria are applied first, then the user's stored criteria; a null set
                // is skipped.
                Sql = ApplyResourceCost(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyResourceCost(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (!Count)
                {

                    // The paged result is returned as is. No ORDER BY is added, so the row order,
                    // and which rows fall on each page, is left to the database.
                    return GenericFrameDAL.
           ExceuteSelectQuery<WOActualCostReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                }
                else
                {
                    // In count mode, the count goes onto an empty DTO that is returned as the only
                    // list element.
                    List<WOActualCostReportDTO> WOActualCostReportDTOList = new List<WOActualCostReportDTO>();
                    WOActualCostReportDTO WOActualCostReportDTO = new WOActualCostReportDTO();
                    int Count1 = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    WOActualCostReportDTO.NumberOfRecords = Count1;
                    WOActualCostReportDTOList.Add(WOActualCostReportDTO);
                    return WOActualCostReportDTOList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria names to the columns of the resource cost queries. A null CriteriaDTO
        /// returns Sql unchanged.
        /// </summary>
        public string ApplyResourceCost(string Sql, CriteriaDTO CriteriaDTO,
                                LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The rt, res, emp, mac, p and prod aliases exist only in the resource cost
                    // texts, so this table only fits those queries. PeriodFrom and PeriodTo both
                    // map to ind.indentdate, and Production filters by prod.PRODUCTIONID.
                    string[,] CriteriaNameTable ={                 
                                             {"PeriodFrom","ind.indentdate"},
                                            {"PeriodTo","ind.indentdate"},
                                            {"Indent","ind.indentid"},
                                            {"Item","mitem.ITEMID"},
                                            {"ResourceType","rt.RESOURCETYPEID"},
                                            {"Resource","res.RESOURCEID"},
                                            {"Employee","emp.EMPLOYEEID"},
                                            {"Machine","mac.MACHINEID"},
                                            {"Process","p.processid"},
                                            {"Production","prod.PRODUCTIONID"},
                                            {"OUId","ind.ouid"},
                                            {"CombineIndentId","ind.combineindentid"}             
                                          };
                    // The rewritten text from ApplyCriteria replaces Sql and is returned.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaNameTable, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

    }
}
