/*
 * Recomputes the process-cost columns of Mproductcost by running SQL UPDATE ... FROM statements
 * built from production, nesting, routing and pay data. Each of the three update methods takes a
 * cost type, a date range as strings, a cost-analysis id, the login and the data-access object.
 * Each builds query text with :name placeholders, has CommonFunctionFrameDAL substitute the
 * values, and passes the result to ExceuteUpdateQuery. Only Mproductcost rows whose Fromdate falls
 * in the range and whose type, OU, cost analysis, item and SKU match a computed row are changed;
 * other rows keep their values. A fourth method is an async completion handler that only writes a
 * log entry.
 */
using System;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Logging;

using System.Diagnostics;
using AsyncFunc;


namespace Evrenia.MMBLL.ProductCost
{
    public partial class ProductCostBLL:IProductCostBLL
    {
        /// <summary>
        /// Sets processcost and INHOUSEPROCESSCOST to recorded production resource time for items
        /// built from nesting plans, and sets SUBCONTRACTPROCESSCOST to 0. Each nesting-plan detail
        /// takes its share of the resource duration in proportion to its TOTALWEIGHT against the
        /// plan's total weight. That share is spread over the detail's QUANTITY, divided by 60 and
        /// priced by the resource type cost.
        /// </summary>
        private void UpdateActualNestingProcessCost(int Type, string FromDate, string ToDate, int CostAnalysisId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            ICommonFunctionFrameDAL objComm = new CommonFunctionFrameDAL()    ;
            try
            {
                // A string is not IFormattable, so the dd-MMM-yyyy format has no effect and the
                // caller's text passes through as given, leaving the caller to choose a date
                // format the database can parse. Only single quotes are doubled, which keeps the
                // value inside the quoted ':fromdate' and ':todate' literals of the query.
                string fromDate = String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string toDate = String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''")             ;
                // Nesting holds one row per plan, final item (c.ITEMID), SKU and plan item
                // (a.ITEMId with BOMTYPE 5). For each joined resource row the cost is (detail
                // weight / plan total weight) * DURATION / detail QUANTITY / 60 * resource type
                // COST, and a zero or null total or quantity is replaced by 1. Example: weight 20
                // of a total 80 is 0.25; times DURATION 120 is 30; over QUANTITY 5 is 6; divided
                // by 60 is 0.1; times COST 10 gives 1. Resources come from the indent details
                // released on each plan's latest status-4 release date.
                string query=
                    @" UPDATE Mproductcost
            SET    Mproductcost.processcost = Isnull(Nesting.Cost, 0),INHOUSEPROCESSCOST= Isnull(Nesting.Cost, 0),SUBCONTRACTPROCESSCOST=0
            from
            (Select
            a.NESTINGPLANID,c.ITEMID as FinalItemId,c.SKUID,a.ITEMId,

            SUM( ((  (( ISNULL(C.TOTALWEIGHT,0)/case when  ISNULL( NestTotal.Totalweight,0)=0 then 1 else  ISNULL( NestTotal.Totalweight,0) end )*ISNULL(prodres.DURATION,0))/case when ISNULL(C.QUANTITY,0)=0 then 1 else ISNULL(C.QUANTITY,0) end  )/60)*ISNULL(restypecost.COST,0) )as Cost


              From
               MITEM a,
               TNESTINGPLAN b,
               TNESTINGPLANDETAIL c
            left outer join ( select 
            			A.*
            			FROM TINDENTDETAIL A,
            			(select NESTINGPLANID,MAX(RELEASEDATE) ReleaseDate from TINDENTDETAIL
            			 where 1=1	
            				  --AND NESTINGPLANID=-1499992574
            			   and RELEASESTATUS=4 
            			   GROUP BY NESTINGPLANID)SUB
            			   WHERE A.NESTINGPLANID=SUB.NESTINGPLANID
            					and A.RELEASEDATE=SUB.ReleaseDate
            			) inddtl on(c.NESTINGPLANID=inddtl.NESTINGPLANID )

               left outer join TPRODUCTIONDETAIL proddtl on(inddtl.INDENTDETAILID=proddtl.INDENTDETAILID)
               left outer join TPRODUCTIONRESOURCE prodres on(prodres.PRODUCTIONDETAILID=proddtl.PRODUCTIONDETAILID)
                LEFT OUTER JOIN mresourcetypecost restypecost
                                     ON( prodres.resourceTypeid = restypecost.resourceTypeid
                                         AND restypecost.PERIODFROM <= ':fromdate'
                                         AND restypecost.PERIODTO >= ':todate'
                                         AND restypecost.Type = :restypecosttype ),

               (select SUM(Totalweight) Totalweight,Nestingplanid From TNESTINGPLANDETAIL group by Nestingplanid) NestTotal 


               where 1=1
               and a.BOMTYPE=5
               and a.NESTINGPLANID=b.NESTINGPLANID
               and b.NESTINGPLANID=c.NESTINGPLANID

               and NestTotal.NESTINGPLANID=a.NESTINGPLANID
              -- and a.ITEMId=-1499979957
              -- and c.SKUID=-1499987517

               group by a.NESTINGPLANID,c.ITEMID,c.SKUID,a.ITEMId)Nesting
                  WHERE  1 = 1
                               AND Mproductcost.Fromdate BETWEEN ':fromdate' AND ':todate'
                               AND Mproductcost.Type = :type
                               AND Mproductcost.OUID = :ouid
                               AND Mproductcost.SKUID = Nesting.SKUID
                               AND MPRODUCTCOST.COSTANALYSISID =:costanalysisid 
                               AND Mproductcost.ItemId = Nesting.FinalItemId  
";


                // The six names pair by position with the six values, and ouid comes from the
                // login's WorkOUId. restypecosttype is fixed at 0, so only resource type cost rows
                // of Type 0 are priced. Such a row must span the whole range, with PERIODFROM on
                // or before the start and PERIODTO on or after the end; without one, the cost
                // counts as 0.
                string[] namedParameter = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };
                object[] objValueArray = { fromDate, toDate, Type, LoginDTO.WorkOUId, CostAnalysisId, 0 };
                query = objComm.ChangedByNamedParam(query, namedParameter, objValueArray);
                // Mproductcost rows are joined to Nesting on final item and SKU, so a row with no
                // matching nesting result is left unchanged rather than set to 0.
                GenericLazy.ExceuteUpdateQuery(query, LoginDTO, null);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objComm = null;
            }
        }

        /// <summary>
        /// Runs two UPDATE statements in sequence on the same Mproductcost rows. The first prices
        /// production resource time by resource type cost. The second prices it by employee pay
        /// rates and overwrites what the first wrote for every item and SKU it matches, so swapping
        /// the order changes which cost wins. Both set processcost and INHOUSEPROCESSCOST to the
        /// result and SUBCONTRACTPROCESSCOST to 0.
        /// </summary>
        private void UpdateActualProcessCost(int Type, string FromDate, string ToDate, int CostAnalysisId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            ICommonFunctionFrameDAL objComm = new CommonFunctionFrameDAL();
            try
            {

                string fromDate = String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string toDate = String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                // The inner query groups by item, routing detail, indent SKU, location type and
                // resource type. Duration is the summed resource DURATION divided by 60 as FLOAT,
                // counted only where the production header matched (same OU, PRODUCTIONDATE within
                // the range). PRODUCTIONQUANTITY is summed under the same condition, and Cost is
                // the largest resource type cost in the group. The outer query adds Cost *
                // Duration / quantity per item and SKU, reading a quantity of 0 as 1. Example: 90
                // gives Duration 1.5, times cost 40 is 60, over quantity 30 is 2.
                string query =
@"UPDATE Mproductcost
           SET    Mproductcost.processcost = Isnull(bom.Cost, 0)
                 ,Mproductcost.INHOUSEPROCESSCOST= Isnull(bom.Cost, 0),Mproductcost.SUBCONTRACTPROCESSCOST= 0
           FROM   (SELECT Sum(Isnull(sub.Cost, 0) * Isnull(sub.Duration, 0) / CASE
                                                                                 WHEN (Isnull(sub.PRODUCTIONQUANTITY, 0)) = 0 THEN 1
                                                                                 ELSE (Isnull(sub.PRODUCTIONQUANTITY, 0))
                                                                               END )AS Cost,
                          sub.ParentItemId,
                          sub.skuid
                   FROM   (SELECT item.itemid                                            AS ParentItemId,
                                  isnull(inddetail.SKUID,0) as SKUID,
                                  Cast (Sum( case when production.PRODUCTIONDATE is not null then  Isnull(prodresc.DURATION, 0)  else 0 end ) AS FLOAT) / 60 AS Duration,
                                  Max(Isnull(restypecost.Cost, 0))                       AS Cost,
                                  sum (case when production.PRODUCTIONDATE is not null then Isnull(proddetail.PRODUCTIONQUANTITY, 0) else 0 end )       AS PRODUCTIONQUANTITY,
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
           
                                        AND routingversiondetail.LocationType IN( 0, 1,2 )
                                        AND routingversiondetail.OUTPUTITEMID = item.ItemId )
                                  LEFT OUTER JOIN [DBO].Fnsku(':todate', ':todate') sku
                                    ON( routingversiondetail.OUTPUTSKUID = sku.SKUID )
                                  LEFT OUTER JOIN TINDENTDETAIL inddetail
                                    ON( item.ITEMID = inddetail.ITEMID
                                        AND sku.SKUID = inddetail.SKUID )
                                  LEFT OUTER JOIN TPRODUCTIONDETAIL proddetail
                                    ON( inddetail.INDENTDETAILID = proddetail.INDENTDETAILID )
             LEFT OUTER JOIN TPRODUCTION  production
                          on( production.PRODUCTIONID=proddetail.PRODUCTIONID and  production.OUID=:ouid and production.PRODUCTIONDATE>=':fromdate' and production.PRODUCTIONDATE<=':todate' )


                                  LEFT OUTER JOIN TPRODUCTIONRESOURCE prodresc
                                    ON( proddetail.PRODUCTIONDETAILID = prodresc.PRODUCTIONDETAILID )
                                  LEFT OUTER JOIN mresourcetypecost restypecost
                                    ON( prodresc.resourceTypeid = restypecost.resourceTypeid
                                        AND restypecost.PERIODFROM <= ':fromdate'
                                        AND restypecost.PERIODTO >= ':todate'
                                        AND restypecost.Type = :restypecosttype )
                           WHERE  1 = 1
                                  AND sku.ItemId = item.ItemId
                                  and item.ISMAKEORBUY=0
                                  --AND item.ITEMID = -1499997262
                                  --AND sku.skuid = -1499992896
                           GROUP  BY item.itemid,
                                     routingversiondetail.RoutingDetailId,
                                     inddetail.SKUID,
                                     routingversiondetail.LOCATIONTYPE,
                                     restypecost.RESOURCETYPEID)sub
                   GROUP  BY sub.ParentItemId,
                             sub.skuid) bom
           WHERE  1 = 1
                  AND Mproductcost.Fromdate BETWEEN ':fromdate' AND ':todate'
                  AND Mproductcost.Type = :type
                  AND Mproductcost.OUID = :ouid
                  AND Mproductcost.SKUID = bom.SKUID
                  AND MPRODUCTCOST.COSTANALYSISID =:costanalysisid 
                  AND Mproductcost.ItemId = bom.ParentItemId 
";


                // The routing version used is the one whose period contains the end date. Only
                // items with ISMAKEORBUY 0 that have a Fnsku row for the routing output take part.
                // An item with no matching indent detail groups under SKUID 0, so it can only
                // update an Mproductcost row whose SKUID is 0.
                string[] namedParameter = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };
                object[] objValueArray = { fromDate, toDate, Type, LoginDTO.WorkOUId, CostAnalysisId, 0 };
                query = objComm.ChangedByNamedParam(query, namedParameter, objValueArray);
                GenericLazy.ExceuteUpdateQuery(query, LoginDTO, null);



                // This statement has the same shape as the first, but each resource line is priced
                // at its employee's COSTPERHOUR. That rate comes from the TPAYREVISION row for the
                // login's OU that is in effect across the whole range, and rows are grouped by
                // employee instead of resource type. The EMPLOYEEID <> -1 test also drops rows
                // with no resource line. There is no ISMAKEORBUY filter, so this statement can
                // reach items the first one skipped.
                query =
                    @"UPDATE Mproductcost
        SET    Mproductcost.processcost = Isnull(bom.Cost, 0)
              ,Mproductcost.INHOUSEPROCESSCOST= Isnull(bom.Cost, 0),Mproductcost.SUBCONTRACTPROCESSCOST= 0
        FROM   (SELECT Sum(Isnull(sub.Cost, 0) * Isnull(sub.Duration, 0) / CASE
                                                                             WHEN ( Isnull(sub.PRODUCTIONQUANTITY, 0) ) = 0 THEN 1
                                                                             ELSE ( Isnull(sub.PRODUCTIONQUANTITY, 0) )
                                                                           END)AS Cost,
                       sub.ParentItemId,
                       sub.skuid
                FROM   (SELECT item.itemid                             AS ParentItemId,
                               Isnull(inddetail.SKUID, 0)              AS SKUID,
                               Cast (Sum(CASE
                                           WHEN production.PRODUCTIONDATE IS NOT NULL THEN Isnull(prodresc.DURATION, 0)
                                           ELSE 0
                                         END) AS FLOAT) / 60           AS Duration,
                               Max(Isnull(restypecost.COSTPERHOUR, 0)) AS Cost,
                               Sum (CASE
                                      WHEN production.PRODUCTIONDATE IS NOT NULL THEN Isnull(proddetail.PRODUCTIONQUANTITY, 0)
                                      ELSE 0
                                    END)                               AS PRODUCTIONQUANTITY
                        --restypecost.RESOURCETYPEID
                        FROM   mitem item
                               LEFT OUTER JOIN mrouting routing
                                 ON( item.itemid = routing.itemid )
                               LEFT OUTER JOIN mroutingversion routingversion
                                 ON( routing.routingId = routingversion.routingId
                                     AND routingversion.FROMDATE <= ':todate'
                                     AND routingversion.Todate >= ':todate' )
                               LEFT OUTER JOIN mroutingversiondetail routingversiondetail
                                 ON( routingversion.ROUTINGVERSIONID = routingversiondetail.ROUTINGVERSIONID
                                     AND routingversiondetail.LocationType IN( 0, 1, 2 )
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
                                     AND production.OUID = :ouid
                                     AND production.PRODUCTIONDATE >= ':fromdate'
                                     AND production.PRODUCTIONDATE <= ':todate' )
                               LEFT OUTER JOIN TPRODUCTIONRESOURCE prodresc
                                 ON( proddetail.PRODUCTIONDETAILID = prodresc.PRODUCTIONDETAILID )
                               LEFT OUTER JOIN TPAYREVISION restypecost
                                 ON( prodresc.EMPLOYEEID = restypecost.EMPLOYEEID
                                     AND restypecost.EFFECTIVEFROM <= ':fromdate'
                                     AND restypecost.EFFECTIVETO >= ':todate'
                                     AND restypecost.APPLICABLE = 5--employee
                                     AND restypecost.OUID = :ouid
                                     AND restypecost.NATURE = 0--fixed
                                    )
                        WHERE  1 = 1
                               AND sku.ItemId = item.ItemId
                               AND prodresc.EMPLOYEEID<>-1
                        --AND item.ITEMID = -1499997262
                        --AND sku.skuid = -1499992896
                        GROUP  BY item.itemid,
                                  routingversiondetail.RoutingDetailId,
                                  inddetail.SKUID,
                                  routingversiondetail.LOCATIONTYPE,prodresc.EMPLOYEEID
                       --, restypecost.RESOURCETYPEID
                       )sub
                GROUP  BY sub.ParentItemId,
                          sub.skuid) bom
        WHERE  1 = 1
               AND Mproductcost.Fromdate BETWEEN ':fromdate' AND ':todate'
               AND Mproductcost.Type = :type
               AND Mproductcost.OUID = :ouid
               AND Mproductcost.SKUID = bom.SKUID
               AND MPRODUCTCOST.COSTANALYSISID =:costanalysisid
               AND Mproductcost.ItemId = bom.ParentItemId 
";

                // The name and value arrays from the first statement are reused; this query text
                // contains no :restypecosttype placeholder.
                query = objComm.ChangedByNamedParam(query, namedParameter, objValueArray);
                GenericLazy.ExceuteUpdateQuery(query, LoginDTO, null);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objComm = null;
            }
        }

        /// <summary>
        /// Prices routing operations from planned work-center data rather than recorded production.
        /// It covers routing details with LocationType 0 for items with ISMAKEORBUY 0 that have no
        /// MBILLOFRESOURCE row keyed by their ROUTINGDETAILID. It writes processcost and splits the
        /// same amount into the in-house or subcontract column by the row's LOCATIONTYPE.
        /// </summary>
        private void UpdateProcessCostWorkCenter(int Type, string FromDate, string ToDate, int CostAnalysisId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            ICommonFunctionFrameDAL objComm = new CommonFunctionFrameDAL();
            try
            {
                string fromDate = String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string toDate = String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                // For location type 0 the cost sums, over work-center rows (TYPE 4, WORKCENTERID
                // not -1, period containing the end date), NUMBEROFRESOURCES *
                // resourceworkload/100 * scaled lead time * resource type cost. LEADTIMEUOM 0 to 5
                // scales MANUFACTURINGLEADTIME by /3600, /60, 1, *24, *168 and *720; any other
                // code gives NULL, which SUM skips. Example: 2 resources at workload 50 give 1;
                // lead time 30 with UOM 1 gives 0.5; times cost 40 gives 20. Other location types
                // take the largest STANDARDRATE * CONVERSION, and a NULL result becomes 0.
                string query =
                    @"update Mproductcost set Mproductcost.processcost= bom.processcost,Mproductcost.INHOUSEPROCESSCOST=Case when bom.LOCATIONTYPE=0 then  bom.processcost else 0 end ,   
      Mproductcost.SUBCONTRACTPROCESSCOST=Case when bom.LOCATIONTYPE=1 then  bom.processcost else 0 end    
      from  
      ( 
      select   
           item.itemid as ParentItemId,Sku.SKUID, 
      
        isnull(case when routingversiondetail.LOCATIONTYPE=0 then  sum(((Workcenter.NUMBEROFRESOURCES* (Workcenter.resourceworkload/100)* (case  routingversiondetail.LEADTIMEUOM when 0 then routingversiondetail.MANUFACTURINGLEADTIME/3600 when 1 then routingversiondetail.MANUFACTURINGLEADTIME/60 when 2 then routingversiondetail.MANUFACTURINGLEADTIME when 3 then routingversiondetail.MANUFACTURINGLEADTIME*24 when 4 then routingversiondetail.MANUFACTURINGLEADTIME*7*24  when 5 then routingversiondetail.MANUFACTURINGLEADTIME*30*24   end     )*restypecost.cost))/1) 
                                                      else  max(routingversiondetail.STANDARDRATE*routingversiondetail.CONVERSION) end,0) as processcost,routingversiondetail.LOCATIONTYPE

        from 
        mitem item    
       left outer join mrouting routing on(item.itemid=routing.itemid) 
       left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' ) 
       left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType=0  and  routingversiondetail.OUTPUTITEMID=item.ItemId)   
       left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID) 
       left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID )     
       left outer join  [DBO].FNSKU(':todate',':todate') sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID) 
       left outer join  MBILLOFRESOURCE Workcenter on(Workcenter.TYPE=4 and Workcenter.WORKCENTERID=routingversiondetail.WORKCENTERID and routingversiondetail.WORKCENTERID<>-1 and  Workcenter.FROMDATE<=':todate' and Workcenter.Todate>=':todate'  ) 
       left outer join mresourcetypecost restypecost on(  Workcenter.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:restypecosttype  ) 
      where  1=1 
       and  sku.ItemId=item.ItemId 
       and bor.ROUTINGDETAILID is null 
       and item.ISMAKEORBUY=0
         group by  item.itemid,routingversiondetail.RoutingDetailId,Sku.SKUID, routingversiondetail.LOCATIONTYPE  

      )bom 
      where 1=1  
       and Mproductcost.Fromdate between  ':fromdate' and ':todate'
      and Mproductcost.Type=:type
      and Mproductcost.OUID=:ouid
      and Mproductcost.SKUID=bom.SKUID
            and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
      and Mproductcost.ItemId=bom.ParentItemId 
";


                // restypecosttype 0 again selects resource type cost rows of Type 0 that span the
                // whole range, while the routing version and work-center rows need only be valid
                // on the end date.
                string[] namedParameter = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };
                object[] objValueArray = { fromDate, toDate, Type, LoginDTO.WorkOUId, CostAnalysisId, 0 };
                query = objComm.ChangedByNamedParam(query, namedParameter, objValueArray);
                GenericLazy.ExceuteUpdateQuery(query, LoginDTO, null);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objComm = null;
            }
        }

        /// <summary>
        /// Completion callback for an asynchronous product cost posting run. It receives the
        /// outcome in e and only writes a log entry; it never reads the bool result.
        /// </summary>
        private void getresultProductCostPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                // Error is tested before Cancelled, so a run that both failed and was cancelled is
                // logged once, at Error level, with the exception message.
                if (e.Error != null)
                    objLoggingDTO.Write((e.Error.Message), FrameworkEnumDTO.LogLevel.Error, null);
                else
                if (e.Cancelled)
                    objLoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Debug, null);
                else
                    objLoggingDTO.Write("Product Cost Posting  Finsihed>>", FrameworkEnumDTO.LogLevel.Debug, null);
            }
            catch (Exception ex)
            {
                // If writing the log entry itself throws, the failure message is logged at Debug
                // level and the exception is rethrown to whoever invoked the handler.
                objLoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Debug, null);
                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }
    }
}
