/*
 * Builds and runs SQL select reports over production records: a summary whose grouping is chosen
 * by a numeric Type, and an ungrouped list. Each report method starts from a fixed select that
 * joins production headers and details, indent details, posted indent details, indents and item
 * master data. It then passes the text twice through its own criteria helper, first with the
 * request's CriteriaDTO and then with the UserCriteriaDTO carried on LoginDTO. Each helper maps
 * criteria field names to column expressions and hands the work to the shared ApplyCriteria. The
 * finished text runs through a lazy-loading NHibernate DAL with the paging arguments, with a
 * commit after success and a rollback after failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;


namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Type picks the grouping: 0 by item type, 1 by work center, 2 by production process, 3 by
        /// item and SKU, 4 by item, 5 by combined indent. A Type outside 0 to 5 matches no branch,
        /// so Sql keeps its initial value when it reaches the query call. Every branch follows the
        /// same order: base select, request criteria, user criteria, Group by, Order by.
        /// </summary>
        public  IEnumerable<ProductionSummaryReportDTO> GetProductionSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<ProductionSummaryReportDTO> Oenumerable = null;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            String Sql = "";
            String SqlDef = "";
            try
            {
                // The DAL is created inside the try, so a failure in its constructor reaches the
                // catch, where the null check skips Rollback.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                if (Type == 0)
                {
                    // The outer apply folds every stoppage row of a production detail into one
                    // summed duration. A detail with stoppages of 5, 10 and 15 therefore joins as
                    // one row with 30, not as three rows that would triple its quantities in every
                    // Sum. NoofWorkOrder counts distinct combineindentid, while
                    // NoofWorkOrderProcess counts every joined row. Three details under two
                    // indents that share one combined indent give 1 and 3.
                    SqlDef = @"select
i.itemtypeid as ItemTypeId,
t.gcmname as ItemType,
count(distinct ind.combineindentid) as NoofWorkOrder,
count(id.indentid) as NoofWorkOrderProcess, 
count(distinct pd.itemid) as NumberOfItems,
count(distinct ind.processid) as NumberOfProcess,
Sum(pd.ProductionQuantity) as ProcessProductionQuantity ,
sum(pd.GoodQuantity) as ProcessGoodQuantity,
sum(pd.ReworkQuantity) as ProcessReworkQuantity,
sum(pd.RejectedQuantity) as ProcessRejectedQuantity,
sum(pd.OtherQuantity) as ProcessOtherQuantity,
sum(pd.ExcessShortageQuantity) as ProcessExcessShortageQuantity,
Sum( pd.ProductionQuantity ) as ProductionQuantity ,
sum( pd.GoodQuantity ) as GoodQuantity,
sum( pd.ReworkQuantity ) as ReworkQuantity,
sum( pd.RejectedQuantity ) as RejectedQuantity,
sum( pd.OtherQuantity ) as OtherQuantity,
sum( pd.ExcessShortageQuantity ) as ExcessShortageQuantity,
Sum(id.INDENTDETAILQUANTITY) as OrderQuantity,
sum(pd.outputWeight) as OutputWeight,
isnull(Sum(ps.StoppageDuration),0) as StopTime, 
isnull(sum(rd.MANUFACTURINGLEADTIME * pd.ProductionQuantity),0) as StandardCycleTime
 from   
tproduction p ,  
tproductiondetail pd
outer apply (select sum(stoppageDuration) stoppageDuration 
from tproductionstoppage ps where ps.productiondetailid  = pd.productiondetailid) ps,
TINDENTDETAIL id 
left outer join MROUTINGVERSIONDETAIL rd on (id.ROUTINGDETAILID = rd.ROUTINGDETAILID ),
tindent ind,
TPOSTEDINDENTDETAIL pid,
mitem i,
mgcm t   
where 
p.productionid=pd.productionid
and pd.INDENTDETAILID  =id.INDENTDETAILID 
and pd.INDENTDETAILID  =pid.INDENTDETAILID 
and pd.itemid = i.itemid
and id.INDENTID = ind.INDENTID 
and i.itemtypeid= t.gcmid 
";

                    // SqlDef keeps the unfiltered Type 0 text, and Sql is the copy that the
                    // criteria passes and the suffixes extend.
                    Sql = SqlDef;
                    // Request criteria go first and the login's user criteria second, both while
                    // the text still ends inside the where clause, so they filter rows before any
                    // grouping.
                    Sql = ApplyGetProductionSummaryReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetProductionSummaryReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // gcmname must be in the Group by because it is selected without an aggregate,
                    // so each output row is one item type.
                    Sql += @"Group by i.itemtypeid,t.gcmname
";
                    Sql += @"Order by t.gcmname
";
                }

                if (Type == 1)
                {
                     // This branch has an inner join from the header's WORKCENTERID to
                     // MWORKCENTER, so productions without a matching work center row drop out.
                     // StandardCycleTime multiplies lead time by production quantity on each row
                     // before summing. Lead time 2 on 50 units and lead time 3 on 10 units give
                     // 100 + 30 = 130. Rows whose indent detail has no routing row add nothing,
                     // and isnull turns an all-null group into 0.
                     Sql = @"select
                P.WORKCENTERID as WorkCenterId, 
                W.WORKCENTERCODE as WorkCenterCode ,
                W.WORKCENTERNAME as WorkCenterName,
                Sum(pd.ProductionQuantity) as ProcessProductionQuantity ,
                sum(pd.GoodQuantity) as ProcessGoodQuantity,
                sum(pd.ReworkQuantity) as ProcessReworkQuantity,
                sum(pd.RejectedQuantity) as ProcessRejectedQuantity,
                sum(pd.OtherQuantity) as ProcessOtherQuantity,
                sum(pd.ExcessShortageQuantity) as ProcessExcessShortageQuantity,
                Sum(pd.ProductionQuantity ) as ProductionQuantity ,
                sum(pd.GoodQuantity ) as GoodQuantity,
                sum(pd.ReworkQuantity) as ReworkQuantity,
                sum(pd.RejectedQuantity) as RejectedQuantity,
                sum(pd.OtherQuantity ) as OtherQuantity,
                sum(pd.ExcessShortageQuantity) as ExcessShortageQuantity,
                sum( id.INDENTDETAILQUANTITY) as OrderQuantity,
 
                isnull(Sum(ps.StoppageDuration),0) as StopTime, 
                isnull(sum(rd.MANUFACTURINGLEADTIME * pd.ProductionQuantity),0) as StandardCycleTime
                from   
                tproduction p ,  
                tproductiondetail pd
                outer apply (select sum(stoppageDuration) stoppageDuration 
                from tproductionstoppage ps where ps.productiondetailid  = pd.productiondetailid) ps,
                TINDENTDETAIL id 
                left outer join MROUTINGVERSIONDETAIL rd on (id.ROUTINGDETAILID = rd.ROUTINGDETAILID ),
                MWORKCENTER W,
                tindent ind,
                TPOSTEDINDENTDETAIL pid,
                mitem i,
                mgcm t   
                where 
                p.productionid=pd.productionid
                AND P.WORKCENTERID = W.WORKCENTERID 
                and pd.INDENTDETAILID  =id.INDENTDETAILID 
                and pd.INDENTDETAILID  =pid.INDENTDETAILID 
                and pd.itemid = i.itemid
                and id.INDENTID = ind.INDENTID 
                and i.itemtypeid= t.gcmid
";

                    // Same two criteria passes as Type 0; the WORKCENTERID filter column comes
                    // from the header alias p, which this query shares with the other types.
                    Sql = ApplyGetProductionSummaryReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetProductionSummaryReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Code and name are grouped along with the id because they are selected as
                    // plain columns.
                    Sql += @"Group by P.WORKCENTERID , W.WORKCENTERCODE  ,W.WORKCENTERNAME 
";
                    Sql += @"Order by W.WORKCENTERname
";
                }

                if (Type == 2)
                {
                    // The process comes from a left join on each production detail. A detail with
                    // two process rows is counted once in each of the two process groups. Details
                    // with no process row fall into one group whose ProcessId, code and name are
                    // null.
                    Sql = @"select
                pp.processid as ProcessId,
                pr.processcode as ProcessCode,
                pr.processname as ProcessName,
                Sum(pd.ProductionQuantity) as ProcessProductionQuantity ,
                sum(pd.GoodQuantity) as ProcessGoodQuantity,
                sum(pd.ReworkQuantity) as ProcessReworkQuantity,
                sum(pd.RejectedQuantity) as ProcessRejectedQuantity,
                sum(pd.OtherQuantity) as ProcessOtherQuantity,
                sum(pd.ExcessShortageQuantity) as ProcessExcessShortageQuantity,
                Sum(pd.ProductionQuantity) as ProductionQuantity ,
                sum(pd.GoodQuantity ) as GoodQuantity,
                sum(pd.ReworkQuantity) as ReworkQuantity,
                sum(pd.RejectedQuantity)  as RejectedQuantity,
                sum(pd.OtherQuantity ) as OtherQuantity,
                sum(pd.ExcessShortageQuantity ) as ExcessShortageQuantity,
                sum(id.INDENTDETAILQUANTITY) as OrderQuantity,
                sum(pd.outputWeight) as OutputWeight,
                isnull(Sum(ps.StoppageDuration),0) as StopTime, 
                isnull(sum(rd.MANUFACTURINGLEADTIME * pd.ProductionQuantity),0) as StandardCycleTime
                from   
                tproduction p ,  
                tproductiondetail pd
                left outer join TPRODUCTIONPROCESS pp on (pd.PRODUCTIONDETAILID = pp.PRODUCTIONDETAILID )
                left outer join mprocess pr on (pp.PROCESSID = pr.processid)
                outer apply (select sum(stoppageDuration) stoppageDuration 
                from tproductionstoppage ps where ps.productiondetailid  = pd.productiondetailid) ps,
                TINDENTDETAIL id 
                left outer join MROUTINGVERSIONDETAIL rd on (id.ROUTINGDETAILID = rd.ROUTINGDETAILID ),
                tindent ind,
                TPOSTEDINDENTDETAIL pid,
                mitem i,
                mgcm t   
                where 
                p.productionid=pd.productionid
                and  pd.INDENTDETAILID  =id.INDENTDETAILID 
                and pd.INDENTDETAILID  =pid.INDENTDETAILID 
                and  id.INDENTID = ind.INDENTID 
                and  pd.itemid = i.itemid
                and  i.itemtypeid= t.gcmid 
";
                    Sql = ApplyGetProductionSummaryReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetProductionSummaryReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Grouping on pp.processid brings together all rows whose process is null,
                    // which includes every detail without a TPRODUCTIONPROCESS row.
                    Sql += @"Group by pp.processid,pr.processcode,pr.processname 
";
                    // In SQL Server ascending order, the null-process group, if there is one,
                    // sorts first.
                    Sql += @"Order by pr.processname
";
                }

                if (Type == 3)
                {
                    // This branch joins msku instead of the item-type table, so only details with
                    // a matching SKU row are counted. The Process columns sum every detail, while
                    // the case expressions add a value only when the posted indent detail has
                    // islastprocess = 0. Details of 10 with flag 0 and 8 with flag 1 give
                    // ProcessProductionQuantity 18 and the conditional quantity 10.
                    Sql = @"select
                i.itemid as ItemId,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                s.skuid as SKUId,
                s.skucode as SKUCode,
                s.skuname as SKUName,
                count(distinct ind.combineindentid) as NoofWorkOrder,
                count(id.indentid) as NoofWorkOrderProcess, 
                count(distinct pd.itemid) as NumberOfItems,
                count(distinct ind.processid) as NumberOfProcess,
                Sum(pd.ProductionQuantity) as ProcessProductionQuantity ,
                sum(pd.GoodQuantity) as ProcessGoodQuantity,
                sum(pd.ReworkQuantity) as ProcessReworkQuantity,
                sum(pd.RejectedQuantity)  as ProcessRejectedQuantity,
                sum(pd.OtherQuantity) as ProcessOtherQuantity,
                sum(pd.ExcessShortageQuantity) as ProcessExcessShortageQuantity,

                Sum(case when pid.islastprocess=0 then pd.ProductionQuantity else 0  end) as ProductionQuantity ,
                sum(case when pid.islastprocess=0 then pd.GoodQuantity else 0  end) as GoodQuantity,
                sum(case when pid.islastprocess=0 then pd.ReworkQuantity else 0  end) as ReworkQuantity,
                sum(case when pid.islastprocess=0 then pd.RejectedQuantity else 0  end)  as RejectedQuantity,
                sum(case when pid.islastprocess=0 then pd.OtherQuantity  else 0  end) as OtherQuantity,
                sum(case when pid.islastprocess=0 then pd.ExcessShortageQuantity else 0  end) as ExcessShortageQuantity,
                sum(case when pid.islastprocess=0 then id.INDENTDETAILQUANTITY else 0  end) as OrderQuantity,
                Sum(pd.ProductionQuantity) as ProductionQuantity ,
                sum(pd.outputWeight) as OutputWeight,
                isnull(Sum(ps.StoppageDuration),0) as StopTime, 
                isnull(sum(rd.MANUFACTURINGLEADTIME * pd.ProductionQuantity),0) as StandardCycleTime
                from   
                tproduction p ,  
                tproductiondetail pd
                outer apply (select sum(stoppageDuration) stoppageDuration 
                from tproductionstoppage ps where ps.productiondetailid  = pd.productiondetailid) ps,
                TINDENTDETAIL id 
                left outer join MROUTINGVERSIONDETAIL rd on (id.ROUTINGDETAILID = rd.ROUTINGDETAILID ),
                tindent ind,
                TPOSTEDINDENTDETAIL pid,
                mitem i,
                msku s
                where 
                     p.productionid=pd.productionid
                and  pd.INDENTDETAILID  =id.INDENTDETAILID 
                and  pd.itemid = i.itemid
                and  pd.SKUID  =s.skuid
                and  id.INDENTID = ind.INDENTID 
                and pd.INDENTDETAILID  =pid.INDENTDETAILID
";
                    // The criteria passes can use rd and ind here as well, because this query
                    // keeps the routing left join and the indent table.
                    Sql = ApplyGetProductionSummaryReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetProductionSummaryReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // One row per item and SKU pair; the codes and names are grouped because they
                    // are selected without aggregates.
                    Sql += @"Group by i.itemid,i.itemcode,i.itemname,s.skuid,s.skucode,s.skuname 
";
                    Sql += @"Order by i.itemcode,s.skucode
";
                }

                if (Type == 4)
                {
                    // Same joins and sums as Type 3, but grouped only by item, so the quantities
                    // of all SKUs of an item add into one row. NumberOfItems is therefore 1 on
                    // every row.
                    Sql = @"select
                i.itemid as ItemId,
                i.itemcode as ItemCode,
                i.itemname as ItemName,   
                count(distinct ind.combineindentid) as NoofWorkOrder,
                count(id.indentid) as NoofWorkOrderProcess, 
                count(distinct pd.itemid) as NumberOfItems,
                count(distinct ind.processid) as NumberOfProcess,
                Sum(pd.ProductionQuantity) as ProcessProductionQuantity ,
                sum(pd.GoodQuantity) as ProcessGoodQuantity,
                sum(pd.ReworkQuantity) as ProcessReworkQuantity,
                sum(pd.RejectedQuantity)  as ProcessRejectedQuantity,
                sum(pd.OtherQuantity) as ProcessOtherQuantity,
                sum(pd.ExcessShortageQuantity) as ProcessExcessShortageQuantity,
        
                Sum(case when pid.islastprocess=0 then pd.ProductionQuantity else 0  end) as ProductionQuantity ,
                sum(case when pid.islastprocess=0 then pd.GoodQuantity else 0  end) as GoodQuantity,
                sum(case when pid.islastprocess=0 then pd.ReworkQuantity else 0  end) as ReworkQuantity,
                sum(case when pid.islastprocess=0 then pd.RejectedQuantity else 0  end)  as RejectedQuantity,
                sum(case when pid.islastprocess=0 then pd.OtherQuantity  else 0  end) as OtherQuantity,
                sum(case when pid.islastprocess=0 then pd.ExcessShortageQuantity else 0  end) as ExcessShortageQuantity,
                sum(case when pid.islastprocess=0 then id.INDENTDETAILQUANTITY else 0  end) as OrderQuantity,
                Sum(pd.ProductionQuantity) as ProductionQuantity ,
                sum(pd.outputWeight) as OutputWeight,
                isnull(Sum(ps.StoppageDuration),0) as StopTime, 
                isnull(sum(rd.MANUFACTURINGLEADTIME * pd.ProductionQuantity),0) as StandardCycleTime
                from   
                tproduction p ,  
                tproductiondetail pd
                outer apply (select sum(stoppageDuration) stoppageDuration 
                from tproductionstoppage ps where ps.productiondetailid  = pd.productiondetailid) ps,
                TINDENTDETAIL id 
                left outer join MROUTINGVERSIONDETAIL rd on (id.ROUTINGDETAILID = rd.ROUTINGDETAILID ),
                tindent ind,
                TPOSTEDINDENTDETAIL pid,
                mitem i,
                msku s
                where 
                     p.productionid=pd.productionid
                and  pd.INDENTDETAILID  =id.INDENTDETAILID 
                and  pd.itemid = i.itemid
                and  pd.SKUID  =s.skuid
                and  id.INDENTID = ind.INDENTID 
                and pd.INDENTDETAILID  =pid.INDENTDETAILID
";
                    Sql = ApplyGetProductionSummaryReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetProductionSummaryReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Grouping on the item id with its code and name puts every SKU of an item
                    // into one row.
                    Sql += @"Group by i.itemid,i.itemcode,i.itemname 
";
                    Sql += @"Order by i.itemcode
";
                }

                if (Type == 5)
                {
                    // The conditional sums follow the same islastprocess = 0 rule as Types 3 and
                    // 4, and NoofWorkOrder counts distinct combineindentid from the indent table.
                    // Min is needed for the indent number because that column is not in the Group
                    // by.
                    Sql = @"select
pid.COMBINEINDENTID as CombineIndentId,
Min(ind.indentnumber ) as CombineIndentNumber,
count(distinct ind.combineindentid) as NoofWorkOrder,
count(id.indentid) as NoofWorkOrderProcess, 
count(distinct pd.itemid) as NumberOfItems,
count(distinct ind.processid) as NumberOfProcess,
Sum(pd.ProductionQuantity) as ProcessProductionQuantity ,
sum(pd.GoodQuantity) as ProcessGoodQuantity,
sum(pd.ReworkQuantity) as ProcessReworkQuantity,
sum(pd.RejectedQuantity)  as ProcessRejectedQuantity,
sum(pd.OtherQuantity) as ProcessOtherQuantity,
sum(pd.ExcessShortageQuantity) as ProcessExcessShortageQuantity,

Sum(case when pid.islastprocess = 0 then pd.QUANTITY else 0  end) as OrderQuantity,
Sum(case when pid.islastprocess=0 then pd.ProductionQuantity else 0  end) as ProductionQuantity ,
sum(case when pid.islastprocess=0 then pd.GoodQuantity else 0  end) as GoodQuantity,
sum(case when pid.islastprocess=0 then pd.ReworkQuantity else 0  end) as ReworkQuantity,
sum(case when pid.islastprocess=0 then pd.RejectedQuantity else 0  end)  as RejectedQuantity,
sum(case when pid.islastprocess=0 then pd.OtherQuantity  else 0  end) as OtherQuantity,
sum(case when pid.islastprocess=0 then pd.ExcessShortageQuantity else 0  end) as ExcessShortageQuantity,
Sum(pd.ProductionQuantity) as ProductionQuantity ,
sum(pd.outputWeight) as OutputWeight,
isnull(Sum(ps.StoppageDuration),0) as StopTime, 
sum(case when pid.islastprocess = 0 then id.INDENTDETAILQUANTITY else 0  end) as OrderQuantity,
isnull(sum(rd.MANUFACTURINGLEADTIME * pd.ProductionQuantity),0) as StandardCycleTime
from   
tproduction p ,  
tproductiondetail pd
outer apply (select sum(stoppageDuration) stoppageDuration 
from tproductionstoppage ps where ps.productiondetailid  = pd.productiondetailid) ps,
TINDENTDETAIL id 
left outer join MROUTINGVERSIONDETAIL rd on (id.ROUTINGDETAILID = rd.ROUTINGDETAILID ),
tindent ind,
TPOSTEDINDENTDETAIL pid,
mitem i,
msku s
where 
     p.productionid=pd.productionid
and  pd.INDENTDETAILID  =id.INDENTDETAILID 
and  pd.itemid = i.itemid
and  pd.SKUID  =s.skuid
and  id.INDENTID = ind.INDENTID 
and pd.INDENTDETAILID  =pid.INDENTDETAILID 
";
                    Sql = ApplyGetProductionSummaryReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetProductionSummaryReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // One row per combined order; it is shown under the lowest indent number it
                    // spans.
                    Sql += @"Group by pid.COMBINEINDENTID
";
                    // The Order by repeats the aggregate expression from the select rather than
                    // using a grouped column.
                    Sql += @"Order by Min(ind.indentnumber)
";
                }

                // FirstNumber and MaxResult go to the query call unchanged. Commit is reached only
                // if that call returns without an exception.
                Oenumerable = GenericLazyLoadingFrameDAL.ExceuteSelectQueryEnum<ProductionSummaryReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                GenericLazyLoadingFrameDAL.Commit();
                return Oenumerable;
            }
            catch (Exception e)
            {
                // Rollback runs only if the DAL was built; if its constructor threw, the variable
                // is still null.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                // After the rollback the exception goes back to the caller, so the caller never
                // receives a partial result.
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                // Clearing Oenumerable here does not change what the caller gets, because the
                // return value is taken before finally runs.
                Oenumerable = null;
                GenericLazyLoadingFrameDAL = null;
                Sql = "";
                SqlDef = "";
            }
        }

        /// <summary>
        /// Returns Sql unchanged when CriteriaDTO is null, which covers a login with no user
        /// criteria. Otherwise it passes the text to ApplyCriteria together with a map from
        /// criteria names to columns of the summary queries.
        /// </summary>
        public String ApplyGetProductionSummaryReport(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it filters. Both period
                    // bounds map to p.ProductionDate, and ProcessId maps to rd.ProcessId from the
                    // routing join. Every column here uses the aliases p, pd, rd or ind, and all
                    // six summary queries define each of those aliases.
                    String[,] QueryFieldMap ={
                        {"OUId","p.OUId"},
                        {"ItemId","pd.ItemId"},
                        {"PeriodFromDate","p.ProductionDate"},
                        {"PeriodToDate","p.ProductionDate"},
                        {"ProcessId","rd.ProcessId"},
                        {"WorkCenterId","p.WorkCenterId"},
                        {"SKUId","pd.SKUId"},
                        {"IndentId","ind.IndentId"},
                        {"CombineIndentId","ind.CombineIndentId"}
                    };
                    // The helper's result replaces Sql, so the second call in the report method
                    // builds on the first call's output.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, QueryFieldMap, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

         /// <summary>
         /// Returns one ungrouped row per joined production detail, with its header, indent, item,
         /// SKU and process. Each row carries the detail's own quantities, its summed stoppage time
         /// and the posted detail's IsLastProcess flag. Paging, commit and rollback follow the same
         /// pattern as the summary report.
         /// </summary>
         public IEnumerable<ProductionListReportDTO> GetProductionListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<ProductionListReportDTO> Oenumerable = null;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            String Sql = "";
            String SqlDef = "";
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The left join to TPRODUCTIONPROCESS repeats a detail once for each of its
                // process rows, so its quantities appear on each of those rows. StandardCycleTime
                // is computed per row: lead time 2 and quantity 50 give 100, and isnull gives 0
                // when the detail has no routing row. The outer apply still folds many stoppage
                // rows into one, so stoppages do not repeat the detail.
                Sql = @"select
                ind.indentid as IndentId,
                ind.INDENTNUMBER as IndentNumber,
                ind.INDENTDATE as IndentDate,
                p.PRODUCTIONID as ProductionId,
                p.PRODUCTIONNUMBER as ProductionNumber,
                p.PRODUCTIONDATE as ProductionDate,
                pd.SLNO as SlNo , 
                i.itemid as ItemId,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                s.skuid as SKUId,
                s.skucode as SKUCode,
                s.skuname as SKUName, 
                pp.processid as ProcessId,
                pr.processcode as ProcessCode,
                pr.processname as ProcessName,
                ProductionQuantity as ProductionQuantity,
                pd.GoodQuantity as GoodQuantity, 
                pd.ReworkQuantity as ReworkQuantity,
                pd.RejectedQuantity as RejectedQuantity,
                pd.OtherQuantity as OtherQuantity,
                pd.ExcessShortageQuantity as ExcessShortageQuantity,
                pd.outputWeight as OutputWeight,
                isnull(ps.StoppageDuration,0) as StopTime, 
                isnull(rd.MANUFACTURINGLEADTIME * pd.ProductionQuantity,0) as StandardCycleTime,
                pid.ISLASTPROCESS as IsLastProcess 
                from   
                tproduction p ,  
                tproductiondetail pd
                left outer join TPRODUCTIONPROCESS pp on (pd.PRODUCTIONDETAILID = pp.PRODUCTIONDETAILID )
                left outer join mprocess pr on (pp.PROCESSID = pr.processid)
                outer apply (select sum(stoppageDuration) stoppageDuration 
                from tproductionstoppage ps where ps.productiondetailid  = pd.productiondetailid) ps,
                TINDENTDETAIL id 
                left outer join MROUTINGVERSIONDETAIL rd on (id.ROUTINGDETAILID = rd.ROUTINGDETAILID ),
                tindent ind,
                TPOSTEDINDENTDETAIL pid,
                mitem i,
                msku s
                where 
                p.productionid=pd.productionid
                and pd.INDENTDETAILID  =id.INDENTDETAILID
                and pd.INDENTDETAILID  =pid.INDENTDETAILID 
                and pd.itemid = i.itemid
                and pd.SKUID  =s.skuid
                and id.INDENTID = ind.INDENTID 
";

                // Request criteria are applied first and user criteria second, as in the summary.
                // Nothing is appended after them, so their conditions end the text.
                Sql = ApplyGetProductionListReport(Sql, CriteriaDTO, LoginDTO);                
                Sql = ApplyGetProductionListReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Rows come back in whatever order the database returns them, with FirstNumber and
                // MaxResult passed to the query call for paging.
                Oenumerable = GenericLazyLoadingFrameDAL.ExceuteSelectQueryEnum<ProductionListReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                GenericLazyLoadingFrameDAL.Commit();
                return Oenumerable;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                Oenumerable = null;
                GenericLazyLoadingFrameDAL = null;
                Sql = "";
                SqlDef = "";
            }
        }

        /// <summary>
        /// Same null pass-through as the summary helper, but with its own map, because the list
        /// query has the process join and exposes the item type.
        /// </summary>
        public String ApplyGetProductionListReport(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Here ProcessId filters pr.processid from the production-process join, not
                    // rd.ProcessId as in the summary map, and ItemTypeId is accepted on
                    // i.ITEMTYPEID. Every column uses an alias that the list query defines: p, pr,
                    // i, pd or ind.
                    String[,] QueryFieldMap ={
                        {"OUId","p.OUId"},
                        {"PeriodFromDate","p.ProductionDate"},
                        {"PeriodToDate","p.ProductionDate"},
                        {"WorkCenterId","p.workcenterid"},
                        {"ProcessId","pr.processid"},
                        {"ItemId","i.itemid"},
                        {"ItemTypeId","i.ITEMTYPEID"},
                        {"SKUId","pd.SKUId"},
                        {"IndentId","ind.IndentId"},
                        {"CombineIndentId","ind.CombineIndentId"}
                    };
                    // As in the summary helper, the returned text replaces Sql, which lets the
                    // request and user criteria passes build on each other.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, QueryFieldMap, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {                
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
