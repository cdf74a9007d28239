/*
 * Recomputes the process cost of existing mproductcost rows and its split into in-house and
 * subcontract columns, using set-based SQL UPDATE statements for one working OU, costing analysis,
 * product cost type and date range. ProcessCostType picks the cost source: 0 sums routing detail
 * rates, 1 prices bills of resource and work-center resources with resource type cost rows, and
 * any other value uses nesting plans, production bookings and employee pay revisions. Within a
 * branch the statements run in a fixed order, and each one overwrites the same three columns on
 * the rows it matches, so a later statement wins for any item and SKU it also covers. Each
 * statement is a template with named placeholders, filled from parallel name and value arrays by
 * the common-function helper and run through the data-access object passed in, under the caller's
 * login.
 */
using System;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.ProductCost;
using Evrenia.AdminDAL;
using Evrenia.FrameworkBLL;
using Evrenia.FrameworkDAL.DTO.Report;
using Evrenia.FrameworkDAL.DTO.Event;



namespace Evrenia.MMBLL.ProductCost
{
    public partial class ProductCostBLL : IProductCostBLL
    {
        /// <summary>
        /// Only updates rows that already exist, because no statement inserts into mproductcost, so
        /// product cost rows for the OU, type, analysis and period must be created before this
        /// runs. Target rows are chosen by LoginDTO.WorkOUId, by CostingAnalysisType as their Type,
        /// by CostAnalysisId and by a Fromdate between FromDate and ToDate inclusive.
        /// ResourceCostType matters only when ProcessCostType is not 0. FromDate and ToDate are
        /// text placed inside quoted SQL literals, so they must be in a form the database can
        /// compare with its date columns.
        /// </summary>
        private void UpdateProcessCostAndWorkCenterNew(int ProcessCostType, int ResourceCostType, int CostingAnalysisType,
            string FromDate, string ToDate, int CostAnalysisId
          , LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            // A new helper is made on each call and is used here only through ChangedByNamedParam,
            // to fill each template before it runs; the finally block drops the reference.
            ICommonFunctionFrameDAL CommonFrameDAL = new CommonFunctionFrameDAL();

            // The statements run one after another and this method opens no transaction of its
            // own, so a failure partway through leaves the updates that already ran in place.
            try
            {
                // A null value becomes empty text, and each single quote is doubled, because the
                // value is placed between the single quotes around ':fromdate' in the templates.
                // Without the doubling, a quote in the input would end the SQL literal early. For
                // example, O'X becomes O''X.
                string fromDate = String.Format("{0:dd-MMM-yyyy}", (FromDate ?? "").Replace("'", "''"));
                // The end date gets the same treatment. It fills every ':todate', which is both
                // the upper bound of the period and the single day on which routing versions,
                // bills of resource and work-center rows must be valid.
                string ToDates = String.Format("{0:dd-MMM-yyyy}", (ToDate ?? "").Replace("'", "''"));

                // Holds each statement's template and then the filled text. Every statement in the
                // chosen branch reuses it, so it must be reassigned before each
                // ChangedByNamedParam call.
                string Query = "";
                // Routing-rate basis: a single statement that reads routing detail rates only,
                // with no resource, production or pay data, and ignores ResourceCostType.
                if (ProcessCostType == 0)
                {
                    // The names pair with paramvalue by position, so the two arrays must keep the
                    // same order. 'type' receives CostingAnalysisType and filters
                    // mproductcost.Type, and 'ouid' receives the caller's working OU.
                    string[] paramname = { "fromdate", "todate", "type", "ouid", "costanalysisid" };
                    // CostAnalysisId is the last filter on the target rows. The same OU, type and
                    // analysis values appear in every later branch, so all branches touch the same
                    // set of product cost rows.
                    Object[] paramvalue = { fromDate, ToDates, CostingAnalysisType, LoginDTO.WorkOUId, CostAnalysisId };

                    // The routing version chosen is the one valid on the to-date, not the
                    // from-date. Only items with ismakeorbuy = 0 are costed. Location type 0 sends
                    // the rate to the in-house column and 1 to the subcontract column. Type 2 is
                    // joined in, so processcost still gets the rate, but both split columns are
                    // set to 0 for it. The rates of several detail lines that output the same item
                    // and SKU are summed.
                    Query = @"UPDATE mproductcost
        SET    mproductcost.processcost = rout.rate,
               mproductcost.inhouseprocesscost = rout.inhouserate,
               mproductcost.subcontractprocesscost = rout.subcontractrate
        FROM   (SELECT item.itemid AS ParentItemId,
                       Sku.skuid,
                       Sum(routingversiondetail.rate) AS rate,
                       Sum(CASE WHEN routingversiondetail.locationtype = 0 THEN routingversiondetail.rate ELSE 0 END) AS inhouserate,
                       Sum(CASE WHEN routingversiondetail.locationtype = 1 THEN routingversiondetail.rate ELSE 0 END) AS subcontractrate
                FROM   mitem item
                       LEFT OUTER JOIN mrouting routing
                                    ON( item.itemid = routing.itemid )
                       LEFT OUTER JOIN mroutingversion routingversion
                                    ON( routing.routingid = routingversion.routingid
                                        AND routingversion.fromdate <= ':todate'
                                        AND routingversion.todate >= ':todate' )
                       LEFT OUTER JOIN mroutingversiondetail routingversiondetail
                                    ON( routingversion.routingversionid =
                                        routingversiondetail.routingversionid
                                        AND routingversiondetail.locationtype IN( 0, 1,
                                            2 )
                                        AND
                       routingversiondetail.outputitemid = item.itemid )
                       LEFT OUTER JOIN [DBO].Fnsku(':todate', ':todate') sku
                                    ON( routingversiondetail.outputskuid = sku.skuid )
                WHERE  1 = 1
                       AND sku.itemid = item.itemid
                       AND item.ismakeorbuy = 0
                GROUP  BY item.itemid,
                          Sku.skuid)rout
        WHERE  1 = 1
               AND mproductcost.fromdate BETWEEN ':fromdate' AND ':todate'
               AND mproductcost.type = :type
               AND mproductcost.ouid = :ouid
               AND mproductcost.skuid = rout.skuid
               AND mproductcost.costanalysisid = :costanalysisid
               AND mproductcost.itemid = rout.parentitemid   
";


                    // Every placeholder in this template, including the repeated ':todate' in the
                    // routing version test and the Fnsku call, has a matching entry in paramname.
                    Query = CommonFrameDAL.ChangedByNamedParam(Query, paramname, paramvalue);
                    // The WHERE test on sku.ItemId discards items that have no routing detail line
                    // with a SKU on the to-date, so those items never reach the update and keep
                    // their current values. Example: lines with rates 10 at location type 0 and 5
                    // at type 1 give processcost 15, in-house 10 and subcontract 5.
                    GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);

                }

                else if (ProcessCostType == 1)
                {


                    // Resource-cost basis. Every ResourceCostType runs the same pair of
                    // statements; they differ only in the resource type cost rows looked up: type
                    // 0 for ResourceCostType 0, CostingAnalysisType for 1 and type 2 for any other.
                    if (ResourceCostType == 0)
                    {
                        // The extra restypecosttype slot chooses the mresourcetypecost rows that
                        // price each resource. The two statements in this branch share these
                        // arrays and are filled the same way.
                        string[] paramname1 = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };
                        // Resource type cost rows of type 0 are used here, whatever
                        // CostingAnalysisType is. CostingAnalysisType still selects which product
                        // cost rows are updated.
                        Object[] paramvalue1 = { fromDate, ToDates, CostingAnalysisType, LoginDTO.WorkOUId, CostAnalysisId, 0 };
                        //Type 0  RESOURCE COST
                        Query = @"update Mproductcost set Mproductcost.processcost= bom.processcost,Mproductcost.INHOUSEPROCESSCOST=bom.INHOUSEPROCESSCOST ,   
      Mproductcost.SUBCONTRACTPROCESSCOST=bom.SUBCONTRACTPROCESSCOST    
      from  
      ( 
      select ParentItemId,SKUID,sum(processcost) as processcost,
           sum(case when LOCATIONTYPE=0 then processcost else 0 end) as INHOUSEPROCESSCOST,
           sum(case when LOCATIONTYPE=1 then processcost else 0 end) as SUBCONTRACTPROCESSCOST
      from
      ( 
      select   
           item.itemid as ParentItemId,Sku.SKUID, 
      
       isnull(case when routingversiondetail.LOCATIONTYPE=0 then  sum(((bor.NUMBEROFRESOURCES* (bor.resourceworkload/100)* (case bor.TIMEUOM when 0 then bor.TIMEREQUIRED/3600 when 1 then bor.TIMEREQUIRED/60 when 2 then bor.TIMEREQUIRED when 3 then bor.TIMEREQUIRED*24 when 4 then bor.TIMEREQUIRED*7*24  when 5 then bor.TIMEREQUIRED*30*24   end    )*restypecost.cost))/1) 
                                                      else  max(routingversiondetail.STANDARDRATE*routingversiondetail.CONVERSION ) end,0)  as processcost,routingversiondetail.LOCATIONTYPE 

        from 
           mitem item   
           left outer join mrouting routing on(item.itemid=routing.itemid)
           left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' )
       
           left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType in(0,1,2)  and  routingversiondetail.OUTPUTITEMID=item.ItemId)  
           left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID)
           left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID and  bor.FROMDATE<=':todate' and bor.Todate>=':todate' )
           left outer join mresourcetypecost restypecost on(  bor.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:restypecosttype  )
           left outer join  [DBO].FNSKU(':todate',':todate') sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID)
       where  1=1
         and  sku.ItemId=item.ItemId
         and item.ISMAKEORBUY=0
         --and item.ITEMID=-1499988039

         group by  item.itemid,routingversiondetail.RoutingDetailId,Sku.SKUID, routingversiondetail.LOCATIONTYPE  
      )bomdetail
      group by ParentItemId,SKUID
        
      )bom 
      where 1=1  
       and Mproductcost.Fromdate between  ':fromdate' and ':todate'
      and Mproductcost.Type=:type
      and Mproductcost.OUID=:ouid
      and Mproductcost.SKUID=bom.SKUID
            and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
      and Mproductcost.ItemId=bom.ParentItemId 
";

                        // For each routing detail line at location type 0, the cost sums
                        // NUMBEROFRESOURCES × resourceworkload/100 × converted TIMEREQUIRED ×
                        // resource cost over its bill-of-resource rows valid on the to-date. Other
                        // location types take max(STANDARDRATE × CONVERSION) instead. TIMEUOM 0
                        // divides by 3600, 1 divides by 60, 2 keeps the value, 3 multiplies by 24,
                        // 4 by 168 and 5 by 720, which puts every unit on the scale of code 2.
                        // Example: 2 resources, workload 100, TIMEREQUIRED 90 at TIMEUOM 1 (1.5)
                        // and cost 40 give 2 × 1 × 1.5 × 40 = 120.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramname1, paramvalue1);
                        // The line costs then add up per item and SKU: location 0 lines go to
                        // in-house, 1 to subcontract, and 2 only to processcost. A line where no
                        // resource has a cost row covering the whole period (PERIODFROM on or
                        // before the from-date, PERIODTO on or after the to-date) contributes 0
                        // through ISNULL.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);


                        // Second pass, for location type 0 routing detail lines that have no
                        // bill-of-resource row at all. Its bor join has no date filter, and the
                        // WHERE clause keeps only the rows where bor.ROUTINGDETAILID is null. Such
                        // a line is costed from its work center's type 4 MBILLOFRESOURCE row valid
                        // on the to-date, with work center -1 excluded. MANUFACTURINGLEADTIME,
                        // converted by LEADTIMEUOM on the same scale as TIMEUOM, replaces
                        // TIMEREQUIRED. Because only location type 0 lines pass, subcontract comes
                        // out 0 here and in-house equals processcost.
                        Query = @"update Mproductcost set Mproductcost.processcost= bom.processcost,Mproductcost.INHOUSEPROCESSCOST=bom.INHOUSEPROCESSCOST ,   
      Mproductcost.SUBCONTRACTPROCESSCOST=bom.SUBCONTRACTPROCESSCOST    
      from  
      ( 
      select ParentItemId,SKUID,sum(processcost) as processcost,
           sum(case when LOCATIONTYPE=0 then processcost else 0 end) as INHOUSEPROCESSCOST,
           sum(case when LOCATIONTYPE=1 then processcost else 0 end) as SUBCONTRACTPROCESSCOST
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
      )bomdetail
      group by ParentItemId,SKUID

      )bom 
      where 1=1  
       and Mproductcost.Fromdate between  ':fromdate' and ':todate'
      and Mproductcost.Type=:type
      and Mproductcost.OUID=:ouid
      and Mproductcost.SKUID=bom.SKUID
            and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
      and Mproductcost.ItemId=bom.ParentItemId 
";

                        // Uses the same arrays as the first pass, so both passes read the same
                        // type of resource cost rows and update the same product cost rows.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramname1, paramvalue1);
                        // This pass sets the columns outright. For any item and SKU that both
                        // passes match, its value replaces the first pass's value instead of
                        // adding to it. Items matched only by the first pass keep the first pass's
                        // value.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);

                    }
                    else if (ResourceCostType == 1)
                    {
                        // The statements below are identical to the ResourceCostType 0 branch;
                        // here the restypecosttype slot is filled with CostingAnalysisType.
                        string[] paramname1 = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };
                        // Passing CostingAnalysisType twice means one number picks both
                        // mproductcost.Type and mresourcetypecost.Type. For example,
                        // CostingAnalysisType 1 prices resources with type 1 cost rows and updates
                        // type 1 product cost rows.
                        Object[] paramvalue1 = { fromDate, ToDates, CostingAnalysisType, LoginDTO.WorkOUId, CostAnalysisId, CostingAnalysisType };
                        // First pass, priced from bills of resource valid on the to-date, with the
                        // same formula and location-type split as the ResourceCostType 0 branch.
                        Query = @"update Mproductcost set Mproductcost.processcost= bom.processcost,Mproductcost.INHOUSEPROCESSCOST=bom.INHOUSEPROCESSCOST ,   
      Mproductcost.SUBCONTRACTPROCESSCOST=bom.SUBCONTRACTPROCESSCOST    
      from  
      ( 
      select ParentItemId,SKUID,sum(processcost) as processcost,
           sum(case when LOCATIONTYPE=0 then processcost else 0 end) as INHOUSEPROCESSCOST,
           sum(case when LOCATIONTYPE=1 then processcost else 0 end) as SUBCONTRACTPROCESSCOST
      from
      ( 
      select   
           item.itemid as ParentItemId,Sku.SKUID, 
      
       isnull(case when routingversiondetail.LOCATIONTYPE=0 then  sum(((bor.NUMBEROFRESOURCES* (bor.resourceworkload/100)* (case bor.TIMEUOM when 0 then bor.TIMEREQUIRED/3600 when 1 then bor.TIMEREQUIRED/60 when 2 then bor.TIMEREQUIRED when 3 then bor.TIMEREQUIRED*24 when 4 then bor.TIMEREQUIRED*7*24  when 5 then bor.TIMEREQUIRED*30*24   end    )*restypecost.cost))/1) 
                                                      else  max(routingversiondetail.STANDARDRATE*routingversiondetail.CONVERSION ) end,0)  as processcost,routingversiondetail.LOCATIONTYPE 

        from 
           mitem item   
           left outer join mrouting routing on(item.itemid=routing.itemid)
           left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' )
       
           left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType in(0,1,2)  and  routingversiondetail.OUTPUTITEMID=item.ItemId)  
           left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID)
           left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID and  bor.FROMDATE<=':todate' and bor.Todate>=':todate' )
           left outer join mresourcetypecost restypecost on(  bor.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:restypecosttype  )
           left outer join  [DBO].FNSKU(':todate',':todate') sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID)
       where  1=1
         and  sku.ItemId=item.ItemId
         and item.ISMAKEORBUY=0
         --and item.ITEMID=-1499988039

         group by  item.itemid,routingversiondetail.RoutingDetailId,Sku.SKUID, routingversiondetail.LOCATIONTYPE  
      )bomdetail
      group by ParentItemId,SKUID
        
      )bom 
      where 1=1  
       and Mproductcost.Fromdate between  ':fromdate' and ':todate'
      and Mproductcost.Type=:type
      and Mproductcost.OUID=:ouid
      and Mproductcost.SKUID=bom.SKUID
            and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
      and Mproductcost.ItemId=bom.ParentItemId 
";

                        // The restypecosttype slot now holds CostingAnalysisType, so the resource
                        // cost rows are read for that type.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramname1, paramvalue1);
                        // The values written here may be replaced for some item and SKU pairs by
                        // the work-center pass that follows.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);


                        // Work-center pass for location type 0 lines that have no bill of
                        // resource, matching the second statement of the ResourceCostType 0
                        // branch.
                        Query = @"update Mproductcost set Mproductcost.processcost= bom.processcost,Mproductcost.INHOUSEPROCESSCOST=bom.INHOUSEPROCESSCOST ,   
      Mproductcost.SUBCONTRACTPROCESSCOST=bom.SUBCONTRACTPROCESSCOST    
      from  
      ( 
      select ParentItemId,SKUID,sum(processcost) as processcost,
           sum(case when LOCATIONTYPE=0 then processcost else 0 end) as INHOUSEPROCESSCOST,
           sum(case when LOCATIONTYPE=1 then processcost else 0 end) as SUBCONTRACTPROCESSCOST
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
      )bomdetail
      group by ParentItemId,SKUID

      )bom 
      where 1=1  
       and Mproductcost.Fromdate between  ':fromdate' and ':todate'
      and Mproductcost.Type=:type
      and Mproductcost.OUID=:ouid
      and Mproductcost.SKUID=bom.SKUID
            and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
      and Mproductcost.ItemId=bom.ParentItemId 
";

                        // Same arrays as the first pass in this branch, so resource cost rows of
                        // type CostingAnalysisType price the work-center resources too.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramname1, paramvalue1);
                        // Where it matches, it overwrites the three columns for the item and SKU,
                        // as the work-center pass does in the other branches.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);
                    }
                    else
                    {
                        string[] paramname1 = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };
                        // Any ResourceCostType other than 0 and 1, including negative values,
                        // lands here and prices resources with type 2 resource cost rows, while
                        // CostingAnalysisType still selects the product cost rows.
                        Object[] paramvalue1 = { fromDate, ToDates, CostingAnalysisType, LoginDTO.WorkOUId, CostAnalysisId,2 };
                        //Type for Max Cost
                        Query = @"update Mproductcost set Mproductcost.processcost= bom.processcost,Mproductcost.INHOUSEPROCESSCOST=bom.INHOUSEPROCESSCOST ,   
      Mproductcost.SUBCONTRACTPROCESSCOST=bom.SUBCONTRACTPROCESSCOST    
      from  
      ( 
      select ParentItemId,SKUID,sum(processcost) as processcost,
           sum(case when LOCATIONTYPE=0 then processcost else 0 end) as INHOUSEPROCESSCOST,
           sum(case when LOCATIONTYPE=1 then processcost else 0 end) as SUBCONTRACTPROCESSCOST
      from
      ( 
      select   
           item.itemid as ParentItemId,Sku.SKUID, 
      
       isnull(case when routingversiondetail.LOCATIONTYPE=0 then  sum(((bor.NUMBEROFRESOURCES* (bor.resourceworkload/100)* (case bor.TIMEUOM when 0 then bor.TIMEREQUIRED/3600 when 1 then bor.TIMEREQUIRED/60 when 2 then bor.TIMEREQUIRED when 3 then bor.TIMEREQUIRED*24 when 4 then bor.TIMEREQUIRED*7*24  when 5 then bor.TIMEREQUIRED*30*24   end    )*restypecost.cost))/1) 
                                                      else  max(routingversiondetail.STANDARDRATE*routingversiondetail.CONVERSION ) end,0)  as processcost,routingversiondetail.LOCATIONTYPE 

        from 
           mitem item   
           left outer join mrouting routing on(item.itemid=routing.itemid)
           left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' )
       
           left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType in(0,1,2)  and  routingversiondetail.OUTPUTITEMID=item.ItemId)  
           left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID)
           left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID and  bor.FROMDATE<=':todate' and bor.Todate>=':todate' )
           left outer join mresourcetypecost restypecost on(  bor.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:restypecosttype  )
           left outer join  [DBO].FNSKU(':todate',':todate') sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID)
       where  1=1
         and  sku.ItemId=item.ItemId
         and item.ISMAKEORBUY=0
         --and item.ITEMID=-1499988039

         group by  item.itemid,routingversiondetail.RoutingDetailId,Sku.SKUID, routingversiondetail.LOCATIONTYPE  
      )bomdetail
      group by ParentItemId,SKUID
        
      )bom 
      where 1=1  
       and Mproductcost.Fromdate between  ':fromdate' and ':todate'
      and Mproductcost.Type=:type
      and Mproductcost.OUID=:ouid
      and Mproductcost.SKUID=bom.SKUID
            and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
      and Mproductcost.ItemId=bom.ParentItemId 
";

                        // The first pass in this branch differs from the other two branches only
                        // in the restypecosttype value, 2.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramname1, paramvalue1);
                        // Runs before the work-center pass so that the work-center values take
                        // precedence on the pairs they cover.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);


                        // Work-center pass, with type 2 resource cost rows pricing the type 4
                        // work-center resources of lines that have no bill of resource.
                        Query = @"update Mproductcost set Mproductcost.processcost= bom.processcost,Mproductcost.INHOUSEPROCESSCOST=bom.INHOUSEPROCESSCOST ,   
      Mproductcost.SUBCONTRACTPROCESSCOST=bom.SUBCONTRACTPROCESSCOST    
      from  
      ( 
      select ParentItemId,SKUID,sum(processcost) as processcost,
           sum(case when LOCATIONTYPE=0 then processcost else 0 end) as INHOUSEPROCESSCOST,
           sum(case when LOCATIONTYPE=1 then processcost else 0 end) as SUBCONTRACTPROCESSCOST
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
      )bomdetail
      group by ParentItemId,SKUID

      )bom 
      where 1=1  
       and Mproductcost.Fromdate between  ':fromdate' and ':todate'
      and Mproductcost.Type=:type
      and Mproductcost.OUID=:ouid
      and Mproductcost.SKUID=bom.SKUID
            and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
      and Mproductcost.ItemId=bom.ParentItemId 
";

                        // Uses the same arrays as the first pass, so the 2 also applies to the
                        // work-center pricing.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramname1, paramvalue1);
                        // Last statement of the resource-cost basis for this ResourceCostType.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);
                    }
                }

                else
                {

                    #region Nesting
                    // Nesting and production basis, used for any ProcessCostType other than 0 and
                    // 1. ResourceCostType 0 and 1 both price with type 0 resource cost rows; any
                    // other value uses type 2. Both sub-branches run the same three statements in
                    // the same order: nesting plans, then production resources, then employee pay.
                    if (ResourceCostType == 0 || ResourceCostType == 1)
                    {
                        //Nesting COST For Resource and  Workcenter  cost Basis
                        string[] paramnameNest = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };

                        // restypecosttype is 0 here even when ResourceCostType is 1. This differs
                        // from the resource-cost basis, which passes CostingAnalysisType for 1.
                        Object[] paramvalueNest = { fromDate, ToDates, CostingAnalysisType, LoginDTO.WorkOUId, CostAnalysisId, 0 };


                        // Costs items built from nesting plans. For each plan detail line, the
                        // line's share of the plan's total weight is multiplied by the production
                        // resource duration, divided by the line's QUANTITY and by 60, multiplied
                        // by the resource cost, and summed. A total weight or quantity of zero or
                        // null is replaced by 1 to avoid dividing by zero. Example: line weight 30
                        // of plan total 120 gives 0.25; with duration 240 that is 60; over
                        // quantity 10 it is 6; divided by 60 it is 0.1; at cost 50 it is 5.
                        Query = @" UPDATE Mproductcost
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

                        // The join starts only from mitem rows with BOMTYPE 5 that point to a
                        // nesting plan. Production data comes through the indent detail rows whose
                        // RELEASEDATE equals the latest release date among that plan's rows with
                        // RELEASESTATUS 4. The result goes to the product cost row of the detail
                        // line's item (c.ITEMID) and SKU, not of the BOMTYPE 5 item, all as
                        // in-house with subcontract 0.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramnameNest, paramvalueNest);
                        // This runs first in the branch. The two statements after it overwrite the
                        // same columns for any item and SKU they also match, so a nesting cost
                        // remains only where neither of them finds a row.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);




                        // Costs from production bookings. Within each group of routing line,
                        // indent SKU and resource type, durations and quantities count only for
                        // productions of this OU dated inside the range; other production details
                        // join with a null PRODUCTIONDATE and add 0. The duration sum is divided
                        // by 60, the cost is the group's highest resource cost, and each group
                        // adds cost × duration ÷ quantity, with quantity 0 treated as 1. Example:
                        // duration 120 (2), cost 30 and quantity 4 give 30 × 2 ÷ 4 = 15.
                        Query = @"UPDATE Mproductcost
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

                        // The routing join (version valid on the to-date, lines at location types
                        // 0 to 2) only selects item and SKU pairs; the SKU then links to indent
                        // details by item and SKU. A group without an indent detail gets SKU 0
                        // through ISNULL, so it can meet only product cost rows whose SKUID is 0.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramnameNest, paramvalueNest);
                        // A matched item and SKU with no production in the range gets 0 here,
                        // because its duration is 0, and that replaces any value the nesting
                        // statement wrote.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);



                        // Same production path as the previous statement, but people are priced
                        // from TPAYREVISION by EMPLOYEEID. It uses COSTPERHOUR from a revision for
                        // this OU whose effective dates cover the whole range, filtered by
                        // APPLICABLE 5 and NATURE 0. Groups are split by employee instead of
                        // resource type, and unlike the previous statement, items are not filtered
                        // on ISMAKEORBUY.
                        Query = @"UPDATE Mproductcost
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

                        // The WHERE test prodresc.EMPLOYEEID<>-1 also drops rows without a
                        // production resource, because a null employee fails the comparison. Only
                        // item and SKU pairs with at least one production resource row that names
                        // an employee are updated.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramnameNest, paramvalueNest);
                        // Runs last, so where it matches, its employee-based cost replaces both
                        // earlier results; pairs it does not match keep the production or nesting
                        // value.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);

                    }
                    else
                    {
                        // Runs the same three statements as the branch above, in the same order,
                        // with only the restypecosttype value changed.
                        string[] paramnameNest = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };

                        // The 2 prices resources in the nesting and production statements. The
                        // pay-revision statement prices by employee, so its result is the same as
                        // in the other sub-branch.
                        Object[] paramvalueNest = { fromDate, ToDates, CostingAnalysisType, LoginDTO.WorkOUId, CostAnalysisId, 2 };

                       
                        // Nesting-plan cost with the same weight-share formula as above, priced
                        // with type 2 resource cost rows.
                        Query = @" UPDATE Mproductcost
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

                        // Fills the template from the arrays of this sub-branch.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramnameNest, paramvalueNest);
                        // First of three; later statements overwrite these values for any item and
                        // SKU they match.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);




                        // Production-booking cost, as above, with each resource priced by its type
                        // 2 resource cost row.
                        Query = @"UPDATE Mproductcost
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

                        // Same placeholder set as the nesting statement; the ':fromdate' and
                        // ':todate' bounds limit both the production dates and the target rows.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramnameNest, paramvalueNest);
                        // Replaces nesting values for the pairs it matches, including with 0 when
                        // no production fell in the range.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);



                        // Employee pay cost from TPAYREVISION, as in the other sub-branch.
                        Query = @"UPDATE Mproductcost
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

                        // The arrays still carry restypecosttype; every placeholder this template
                        // uses has an entry.
                        Query = CommonFrameDAL.ChangedByNamedParam(Query, paramnameNest, paramvalueNest);
                        // Final statement of this basis; its values stand for the pairs it
                        // matches.
                        GenericLazy.ExceuteUpdateQuery(Query, LoginDTO);



                    }
                    #endregion
                }
            }
            catch (Exception e)
            {

                // Any failure while building or running a statement goes back to the caller after
                // the finally block; updates that already ran are not undone here.
                throw e;
            }
            finally
            {
                // Runs on success and on failure. The helper was created at the start of this call
                // and is not kept once the method returns.
                CommonFrameDAL = null;
            }
        }

    }
}
