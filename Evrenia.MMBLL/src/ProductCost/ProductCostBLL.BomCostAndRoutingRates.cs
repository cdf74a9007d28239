/*
 * Recomputes product cost figures for a cost analysis in SQL Server by running set-based UPDATE
 * statements. Material, process, charges and revenue costs are rolled up the bill of materials,
 * and routing step rates and per-item process costs are derived from resource counts, workloads,
 * times and resource-type costs. Each method builds T-SQL text with ':name' placeholders, fills
 * them through ChangedByNamedParam and runs the result through a lazy-loading DAL.
 * UpdateMaterialCostBOMNew creates its own DAL instances and commits after every statement, while
 * the other three methods run on the caller's GenericLazy and leave commit or rollback to the
 * caller. The material roll-up reads the PROCESSCOST, INHOUSEPROCESSCOST and
 * SUBCONTRACTPROCESSCOST columns that UpdateProcessCost writes, so those values must be in
 * MPRODUCTCOST before the roll-up for it to include them.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode;
using System.Data.SqlClient;


namespace Evrenia.MMBLL.ProductCost
{
    public partial class ProductCostBLL : IProductCostBLL
    {
        /// <summary>
        /// Rolls child costs into parent rows of MPRODUCTCOST for one cost analysis, Type and the
        /// login's work OU, one BOM level per committed pass. GenericLazy is used only to read the
        /// maximum BOM level. Every write goes through a fresh
        /// GenericNhibernateLazyLoadingFrameDAL, so each statement commits on its own. A failure
        /// therefore leaves earlier statements and levels committed.
        /// </summary>
        private void UpdateMaterialCostBOMNew(int Type, string FromDate,string ToDate, int CostAnalysisId,LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            IGenericLazyLoadingFrameDAL GetGenericLazy = null;
            ICommonFunctionFrameDAL ObjCF = new CommonFunctionFrameDAL();
            try
            {
                // The argument is a string, and string does not implement IFormattable, so
                // String.Format ignores the date pattern and passes the text unchanged. The only
                // effect is doubling single quotes, so the value can sit inside the quoted
                // ':fromdate' and ':todate' literals in the SQL.
                string fromdate = String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string todate = String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                string Sql = "";
                #region GetMaximuBomLevel
                // The maximum is taken over all of mbomdetail with no OU or cost-analysis filter.
                // It sets how many level passes the loop below makes.
                Sql = "select max(bomlevel) from mbomdetail";
                int maxbomleveltouse = GenericLazy.FindSingleFieldValueFromSqlQuery(Sql, LoginDTO);
                #endregion GetMaximuBomLevel


                #region REMOVE CHECK
                GetGenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Refreshes SQL Server optimizer statistics on MPRODUCTCOST before the heavy
                // updates. It runs and commits in its own DAL instance, ahead of the reset.
                string sqlupdatestats1 = "UPDATE STATISTICS MPRODUCTCOST";

                GetGenericLazy.ExceuteUpdateQuery(sqlupdatestats1, LoginDTO, null);
                GetGenericLazy.Commit();


                GetGenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Zeroes the rolled-up material columns of made items (ISMAKEORBUY 0, BOMTYPE 1 to
                // 3) in this cost analysis and OU. An item that later finds no routing or BOM rows
                // keeps these zeros instead of a value from an earlier run.
                string sqlreplacechain = @"update MPRODUCTCOST set materialcost=0,materialprocesscost=0,MATERIALCHARGESCOST=0,MATERIALREVENUE=0,MATERIALTOTALCOST=0 where costanalysisid = :costanalysisid and ouid=:ouid and
             itemid in (select ITEMID from MITEM i where i.BOMTYPE IN ( 1, 2, 3 ) AND i.ISMAKEORBUY IN ( 0 ))
";
                // Plain string Replace swaps every occurrence of the placeholder with the numeric
                // id. The statement carries no quotes around it.
                sqlreplacechain = sqlreplacechain.Replace(":costanalysisid", CostAnalysisId.ToString());
                sqlreplacechain = sqlreplacechain.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                GetGenericLazy.ExceuteUpdateQuery(sqlreplacechain, LoginDTO, null);
                GetGenericLazy.Commit();
                #endregion

                // The index runs from max-1 down to 0, and the query is given level+1, so
                // LOWESTLEVELINBOM values are handled from max down to 1. For example, max 3 gives
                // passes for 3, 2, 1. Each pass commits before the next one starts. The next pass
                // reads child rows of MPRODUCTCOST, so it sees the already rolled-up child values
                // when children have a higher LOWESTLEVELINBOM than their parent. If the maximum
                // is 0 or less, no pass runs and only the reset takes effect.
                for (int level = maxbomleveltouse - 1; level > -1; level--)
                {
                    // Set on the shared LoginDTO for the DAL created in this pass, and put back to
                    // 0 after the pass commits.
                    LoginDTO.IsTransactionBeginRequired = 2;
                    #region UPDATE Materialcost
                    GetGenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                    Sql = "";
                    // The postcost CTE gives, per made item at this level, one row per routing
                    // step (SLNO) and output SKU. Each row holds the sum of child costs from
                    // FNROUTINGWITHBOMDETAIL rows valid at todate, each multiplied by
                    // childFINALQUANTITY. A null quantity counts as 0 for material cost but as 1
                    // for the other sums. The child's own PROCESSCOST is added except when the
                    // child item is the output item itself. The UPDATE then self-joins postcost on
                    // c.slno <= b.slno and groups by b's item and SKU. For example, take step 1
                    // with SKU A and material cost 5, and step 2 with SKU B and material cost 3.
                    // The row for SKU B then gets 5+3=8, plus the PROCESSCOST stored for SKU A,
                    // because that step's SLNO differs from step 2. A c row with no MPRODUCTCOST
                    // match on its own item and SKU drops out of the sums. Items with no joined
                    // child rows are left as the reset set them.
                    Sql = @"WITH postcost
         AS (SELECT i.itemid,
                    i.itemcode,
                    i.itemname,
                    Isnull(c.SLNO, 1)                AS slno,
                    Isnull(c.outputskuid, -1)        AS SkuId,
                    Isnull(c.Materialcost, 0)        Materialcost,
                    Isnull(c.MaterialProcesscost, 0) MaterialProcesscost,
                    Isnull(c.MATERIALINHOUSEPROCESSCOST, 0) MATERIALINHOUSEPROCESSCOST,
                    Isnull(c.MATERIALSUBCONTRACTPROCESSCOST, 0) MATERIALSUBCONTRACTPROCESSCOST,
                    Isnull(c.MATERIALCHARGESCOST, 0) MATERIALCHARGESCOST,
                    Isnull(c.MATERIALREVENUE, 0)     MATERIALREVENUE
                    ,ISNULL(PROCESSCOST,0) as PROCESSCOST
                    ,ISNULL(INHOUSEPROCESSCOST,0) as INHOUSEPROCESSCOST
                    ,ISNULL(SUBCONTRACTPROCESSCOST,0) as SUBCONTRACTPROCESSCOST
             FROM   mitem i
                    JOIN (SELECT a.sLNO,
                                 a.OUTPUTITEMID,
                                 a.OUTPUTSKUID,
                                 Sum(Isnull(b.Materialcost, 0) * Isnull(a.childfINALQUANTITY, 0))                                       AS Materialcost,
         
                                 Sum((( Isnull(b.MATERIALPROCESSCOST, 0)+(case when a.OUTPUTITEMID=A.CHILDITEMID then 0 else ISNULL(b.PROCESSCOST,0) end)) * Isnull(a.childfINALQUANTITY, 1)))  AS MaterialProcesscost,

                                  Sum((( Isnull(b.MATERIALINHOUSEPROCESSCOST, 0)+(case when a.OUTPUTITEMID=A.CHILDITEMID then 0 else ISNULL(b.INHOUSEPROCESSCOST,0) end)) * Isnull(a.childfINALQUANTITY, 1)))  AS MATERIALINHOUSEPROCESSCOST,
                                  Sum((( Isnull(b.MATERIALSUBCONTRACTPROCESSCOST, 0)+(case when a.OUTPUTITEMID=A.CHILDITEMID then 0 else ISNULL(b.SUBCONTRACTPROCESSCOST,0) end)) * Isnull(a.childfINALQUANTITY, 1)))  AS MATERIALSUBCONTRACTPROCESSCOST,


                                 Sum(( Isnull(b.MATERIALCHARGESCOST, 0) + Isnull(b.CHARGESCOST, 0) ) * Isnull(a.childfINALQUANTITY, 1)) AS MATERIALCHARGESCOST,
                                 Sum(( Isnull(b.MATERIALREVENUE, 0) + Isnull(b.REVENUE, 0) ) * Isnull(a.childfINALQUANTITY, 1))         AS MATERIALREVENUE
                                ,SUM( Isnull(b.PROCESSCOST,0)) as PROCESSCOST
                                ,SUM( Isnull(b.INHOUSEPROCESSCOST,0)) as INHOUSEPROCESSCOST
                                ,SUM( Isnull(b.SUBCONTRACTPROCESSCOST,0)) as SUBCONTRACTPROCESSCOST
                          FROM   FNROUTINGWITHBOMDETAIL(':fromdate',':todate') a
                                 JOIN MPRODUCTCOST b
                                   ON ( a.childITEMID = b.ITEMID
                                        AND a.childskuid = b.skuid
                                        AND b.costanalysisid = :costanalysisid and b.TYPE=:type and b.OUID=:ouid)
                          WHERE  1 = 1
                                 AND a.todate >= ':todate'
                                 AND a.fromdate <= ':todate'
                          --check      and  a.outputitemid=:costanalysisid
                          GROUP  BY a.sLNO,
                                    a.OUTPUTITEMID,
                                    a.OUTPUTSKUID) c
                      ON ( i.itemid = c.OUTPUTITEMID )
             WHERE  1 = 1
                    AND i.LOWESTLEVELINBOM = :level--(select maX(LOWESTLEVELINBOM) from mitem  where BOMTYPE in (1,2,3) and ismakeorbuy=0)
                    AND i.BOMTYPE IN ( 1, 2, 3 ) -- Standard and Non Standard  
                    AND i.ISMAKEORBUY IN ( 0 )
            -- check     and i.itemid=-1499998378
            )
       UPDATE mproductcost
       SET    materialcost = ( c.mc ),
              materialprocesscost = ( c.pc ),

              MATERIALINHOUSEPROCESSCOST = ( c.INHPC ),
              MATERIALSUBCONTRACTPROCESSCOST = ( c.SUBPC ),

              MATERIALCHARGESCOST = ( c.MCH ),
              MATERIALREVENUE = ( c.MR )
       FROM   mproductcost a,
              (SELECT b.itemid,
                      b.skuid,
                      Sum(c.materialcost)        MC,
                      --Sum(c.materialprocesscost+isnull(c.processcost,0)) PC, 
                                                                                           
                       Sum(c.materialprocesscost) + SUM(CASE WHEN C.SLNO<>(B.SLNO) THEN this.PROCESSCOST ELSE 0 END) PC,
                       Sum(c.MATERIALINHOUSEPROCESSCOST) + SUM(CASE WHEN C.SLNO<>(B.SLNO) THEN this.INHOUSEPROCESSCOST ELSE 0 END) INHPC,
                       Sum(c.MATERIALSUBCONTRACTPROCESSCOST) + SUM(CASE WHEN C.SLNO<>(B.SLNO) THEN this.SUBCONTRACTPROCESSCOST ELSE 0 END) SUBPC,
                      --Sum(c.materialprocesscost)  PC,

                      Sum(c.MATERIALCHARGESCOST) MCH,
                      Sum(c.MATERIALREVENUE)     MR
               FROM   postcost b,
                      postcost c
                      ,MPRODUCTCOST this
               WHERE  b.itemid = c.itemid
                      AND ( c.slno <= b.slno ) -- or c.slno=(b.slno-1))
                      and c.ITEMID=this.ITEMID and c.SkuId=this.SKUID and this.COSTANALYSISID = :costanalysisid and this.TYPE=:type and this.OUID=:ouid
               GROUP  BY b.itemid,
                         b.skuid) c
       WHERE  a.costanalysisid = :costanalysisid
              AND a.TYPE = :type AND a.OUID = :ouid
              AND a.itemid = c.itemid
              AND a.skuid = c.skuid  
";
                    // The names and values pair up position by position. The date values are
                    // already quote-doubled strings, and the SQL supplies the surrounding quotes
                    // itself.
                    string[] pnames = { "fromdate", "todate", "type", "level", "ouid", "costanalysisid" };
                    // level+1 turns the zero-based loop index into the LOWESTLEVELINBOM value the
                    // statement filters on.
                    object[] pvalues = { fromdate, todate, Type, level + 1, LoginDTO.WorkOUId, CostAnalysisId };
                    Sql = ObjCF.ChangedByNamedParam(Sql, pnames, pvalues);
                    GetGenericLazy.ExceuteUpdateQuery(Sql, LoginDTO, null);
                    #endregion UPDATE Materialcost
                    // Commits this level so the next, lower level reads its results.
                    GetGenericLazy.Commit();
                   LoginDTO.IsTransactionBeginRequired = 0;
                }
            }
            catch (Exception ex)
            {
                // Rolls back only the DAL instance in use when the failure happened. The
                // statistics update, the reset and any finished levels are already committed.
                if (GetGenericLazy != null)
                    GetGenericLazy.Rollback();
                throw ex;
            }
            finally
            {
                GetGenericLazy = null;
                ObjCF = null;
            }
        }

      /// <summary>
      /// Sets RATE on in-house routing steps (LocationType 0) from their bill-of-resource lines
      /// valid at todate. Each line contributes NUMBEROFRESOURCES × workload% × TIMEREQUIRED/60 ×
      /// resource-type cost. For example, 2 resources at 50% for 30 with cost 100 gives
      /// 2×0.5×0.5×100 = 50. Only Type 0 and Type 2 run a statement; any other Type does nothing.
      /// No commit happens here.
      /// </summary>
      private void UpdateRoutingVersionDetailRate(int Type,  string FromDate,string ToDate, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            ICommonFunctionFrameDAL ObjCF = new CommonFunctionFrameDAL();
            try
            {
                string fromdate = String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string todate = String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                // Both branches use the same SQL text; Type only changes which mresourcetypecost
                // rows match through ':type'. The WHERE test on sku.ItemId drops steps without a
                // matching FNSKU SKU, even though that join is written as a left join. A step
                // whose lines find no cost, or that has no lines at all, sums to NULL and is
                // written as RATE 0.
                if (Type == 0)
                {
                    string Sql = @"update MROUTINGVERSIONDETAIL set MROUTINGVERSIONDETAIL.RATE= isnull(routing.processcost,0)  
        from  
        ( 


        select   
        item.itemid as ParentItemId,routingversiondetail.RoutingDetailId as  RoutingDetailId,Sku.SKUID,
        sum(((bor.NUMBEROFRESOURCES* (bor.resourceworkload/100)* (bor.TIMEREQUIRED/60)*restypecost.cost))/1)  as processcost 
        from 
           mitem item   
           left outer join mrouting routing on(item.itemid=routing.itemid)
           left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' )
           left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType=0  and  routingversiondetail.OUTPUTITEMID=item.ItemId)  
           left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID)
           left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID  and  bor.FROMDATE<=':todate' and bor.Todate>=':todate' )
           left outer join mresourcetypecost restypecost on(  bor.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:type  )
           left outer join [DBO].FNSKU(':todate',':todate') sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID)
       where  1=1
         and  sku.ItemId=item.ItemId
         --and item.ITEMID=-1499988039

         group by  item.itemid,routingversiondetail.RoutingDetailId,Sku.SKUID  
       
        )routing 
        where  
          MROUTINGVERSIONDETAIL.LocationType=0  
        and MROUTINGVERSIONDETAIL.RoutingDetailId=routing.RoutingDetailId
";
                    string[] pnames = { "fromdate", "todate","type", "ouid" };
                    object[] pvalues = { fromdate, todate,Type,LoginDTO.WorkOUId };
                    Sql = ObjCF.ChangedByNamedParam(Sql, pnames, pvalues);
                    GenericLazy.ExceuteUpdateQuery(Sql, LoginDTO, null);
                }
                else if (Type==2)
                {
                    // Same statement as the Type 0 branch, so here resource-type costs of Type 2
                    // are used.
                    string Sql = @"update MROUTINGVERSIONDETAIL set MROUTINGVERSIONDETAIL.RATE= isnull(routing.processcost,0)  
        from  
        ( 


        select   
        item.itemid as ParentItemId,routingversiondetail.RoutingDetailId as  RoutingDetailId,Sku.SKUID,
        sum(((bor.NUMBEROFRESOURCES* (bor.resourceworkload/100)* (bor.TIMEREQUIRED/60)*restypecost.cost))/1)  as processcost 
        from 
           mitem item   
           left outer join mrouting routing on(item.itemid=routing.itemid)
           left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' )
           left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType=0  and  routingversiondetail.OUTPUTITEMID=item.ItemId)  
           left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID)
           left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID  and  bor.FROMDATE<=':todate' and bor.Todate>=':todate' )
           left outer join mresourcetypecost restypecost on(  bor.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:type  )
           left outer join [DBO].FNSKU(':todate',':todate') sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID)
       where  1=1
         and  sku.ItemId=item.ItemId
         --and item.ITEMID=-1499988039

         group by  item.itemid,routingversiondetail.RoutingDetailId,Sku.SKUID  
       
        )routing 
        where  
          MROUTINGVERSIONDETAIL.LocationType=0  
        and MROUTINGVERSIONDETAIL.RoutingDetailId=routing.RoutingDetailId
";
                    string[] pnames = { "fromdate", "todate",  "type", "ouid" };
                    object[] pvalues = { fromdate, todate, Type ,LoginDTO.WorkOUId };
                    Sql = ObjCF.ChangedByNamedParam(Sql, pnames, pvalues);
                    GenericLazy.ExceuteUpdateQuery(Sql, LoginDTO, null);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ObjCF = null;
            }
        }
      /// <summary>
      /// For Type 0, rates only the in-house routing steps that have no MBILLOFRESOURCE line of
      /// their own. The bor join here has no date filter, so a line of any date excludes the step.
      /// These steps are rated from the work center's TYPE 4 resource rows valid at todate, using
      /// the step's MANUFACTURINGLEADTIME/60 in place of TIMEREQUIRED. For example, 3 resources at
      /// 100% with lead time 120 and cost 40 gives 3×1×2×40 = 240. UpdateRoutingVersionDetailRate
      /// writes RATE 0 for such steps, and this statement is the one that fills them.
      /// </summary>
      private void UpdateRoutingVersionDetailRateWorkCenter(int Type,  string FromDate,string ToDate, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            ICommonFunctionFrameDAL ObjCF = new CommonFunctionFrameDAL();
            try
            {
                string fromdate = String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string todate = String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                // A step with WORKCENTERID -1, or with no matching work-center row or cost, sums
                // to NULL and is written as RATE 0.
                if (Type == 0)
                {
                    string Sql = @"update MROUTINGVERSIONDETAIL set MROUTINGVERSIONDETAIL.RATE= isnull(routing.processcost,0)  
        from  
        ( 


      select    
       item.itemid as ParentItemId,Sku.SKUID,routingversiondetail.RoutingDetailId as  RoutingDetailId,  
        sum(((workcenter.NUMBEROFRESOURCES* (workcenter.resourceworkload/100)* (routingversiondetail.MANUFACTURINGLEADTIME/60)*restypecost.cost))/1)  as processcost 
         from  
        mitem item    
       left outer join mrouting routing on(item.itemid=routing.itemid) 
       left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' ) 
       left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType=0  and  routingversiondetail.OUTPUTITEMID=item.ItemId)   
       left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID) 
       left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID )     
       left outer join [DBO].FNSKU(':todate',':todate')  sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID) 
      
       left outer join  MBILLOFRESOURCE Workcenter on(Workcenter.TYPE=4 and Workcenter.WORKCENTERID=routingversiondetail.WORKCENTERID and routingversiondetail.WORKCENTERID<>-1 and  Workcenter.FROMDATE<=':todate' and Workcenter.Todate>=':todate'  ) 
       left outer join mresourcetypecost restypecost on(  Workcenter.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:type  ) 
      where  1=1 
       and  sku.ItemId=item.ItemId 
       and bor.ROUTINGDETAILID is null 
      group by  item.itemid,routingversiondetail.RoutingDetailId,Sku.SKUID 
        )routing 
        where  
          MROUTINGVERSIONDETAIL.LocationType=0 
        and MROUTINGVERSIONDETAIL.RoutingDetailId=routing.RoutingDetailId
";
                    string[] pnames = { "fromdate", "todate", "type", "ouid" };
                    object[] pvalues = { fromdate, todate, Type,LoginDTO.WorkOUId };
                    Sql = ObjCF.ChangedByNamedParam(Sql, pnames, pvalues);
                    GenericLazy.ExceuteUpdateQuery(Sql, LoginDTO, null);
                }
                else if (Type == 2)
                {
                    // For Type 2 the statement is the bill-of-resource form from
                    // UpdateRoutingVersionDetailRate, not the work-center form. Running this
                    // branch therefore rewrites RATE on every in-house step with a matching SKU.
                    string Sql = @"update MROUTINGVERSIONDETAIL set MROUTINGVERSIONDETAIL.RATE= isnull(routing.processcost,0)  
        from  
        ( 


        select   
        item.itemid as ParentItemId,routingversiondetail.RoutingDetailId as  RoutingDetailId,Sku.SKUID,
        sum(((bor.NUMBEROFRESOURCES* (bor.resourceworkload/100)* (bor.TIMEREQUIRED/60)*restypecost.cost))/1)  as processcost 
        from 
           mitem item   
           left outer join mrouting routing on(item.itemid=routing.itemid)
           left outer join mroutingversion routingversion on( routing.routingId=routingversion.routingId   and  routingversion.FROMDATE<=':todate' and routingversion.Todate>=':todate' )
           left outer join mroutingversiondetail routingversiondetail on(  routingversion.ROUTINGVERSIONID=routingversiondetail.ROUTINGVERSIONID  and  routingversiondetail.LocationType=0  and  routingversiondetail.OUTPUTITEMID=item.ItemId)  
           left outer join MROUTINGOPERATION routingoperation  on(routingversiondetail.ROUTINGDETAILID=routingoperation.ROUTINGDETAILID)
           left outer join  MBILLOFRESOURCE bor on(  bor.ROUTINGDETAILID=routingversiondetail.ROUTINGDETAILID  and  bor.FROMDATE<=':todate' and bor.Todate>=':todate' )
           left outer join mresourcetypecost restypecost on(  bor.resourceTypeid=restypecost.resourceTypeid  and  restypecost.PERIODFROM<=':fromdate' and restypecost.PERIODTO>=':todate'  and  restypecost.Type=:type  )
           left outer join [DBO].FNSKU(':todate',':todate') sku   on(  routingversiondetail.OUTPUTSKUID=sku.SKUID)
       where  1=1
         and  sku.ItemId=item.ItemId
         --and item.ITEMID=-1499988039

         group by  item.itemid,routingversiondetail.RoutingDetailId,Sku.SKUID  
       
        )routing 
        where  
          MROUTINGVERSIONDETAIL.LocationType=0  
        and MROUTINGVERSIONDETAIL.RoutingDetailId=routing.RoutingDetailId
";
                    string[] pnames = { "fromdate", "todate", "type", "ouid" };
                    object[] pvalues = { fromdate, todate, Type ,LoginDTO.WorkOUId };
                    Sql = ObjCF.ChangedByNamedParam(Sql, pnames, pvalues);
                    GenericLazy.ExceuteUpdateQuery(Sql, LoginDTO, null);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ObjCF = null;
            }
        }
        /// <summary>
        /// Writes PROCESSCOST, INHOUSEPROCESSCOST and SUBCONTRACTPROCESSCOST on MPRODUCTCOST rows
        /// of made items for this cost analysis, Type and OU. Only rows whose Fromdate lies between
        /// fromdate and todate are updated. The routing steps valid at todate are costed first, one
        /// row per step, and then summed per item and SKU. The statement runs on the caller's DAL
        /// and is not committed here.
        /// </summary>
        private void UpdateProcessCost(int Type, string FromDate,string ToDate, int CostAnalysisId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            ICommonFunctionFrameDAL ObjCF = new CommonFunctionFrameDAL();
            try
            {
                string fromdate = String.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string todate = String.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                    // LOCATIONTYPE 0 steps use the resource formula. TIMEUOM codes 0 to 5 scale
                    // TIMEREQUIRED by /3600, /60, ×1, ×24, ×7×24 and ×30×24; any other code yields
                    // NULL, which the sum skips. Other step types take the largest
                    // STANDARDRATE×CONVERSION. INHOUSEPROCESSCOST keeps only type 0 and
                    // SUBCONTRACTPROCESSCOST only type 1, while type 2 counts only in the total.
                    // For example, steps costing 50 (type 0), 10×2 (type 1) and 5 (type 2) give
                    // 75, 50 and 20.
                    string Sql = @"update Mproductcost set Mproductcost.processcost= bom.processcost,Mproductcost.INHOUSEPROCESSCOST=bom.INHOUSEPROCESSCOST ,   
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
                    string[] pnames = { "fromdate", "todate", "type", "ouid", "costanalysisid", "restypecosttype" };
                    // restypecosttype is fixed at 0, so resource-type costs of Type 0 are used
                    // whatever Type is passed. Type only selects which MPRODUCTCOST rows are
                    // updated.
                    object[] pvalues = { fromdate, todate, Type,LoginDTO.WorkOUId, CostAnalysisId, 0 };
                    Sql = ObjCF.ChangedByNamedParam(Sql, pnames, pvalues);
                    GenericLazy.ExceuteUpdateQuery(Sql, LoginDTO, null);
            }
            catch (Exception ex)
            {

                // No rollback here: the statement ran on the caller's GenericLazy, so handling
                // that transaction after the rethrow belongs to the caller.
                throw ex;
            }
            finally
            {
                ObjCF = null;
            }
        }

    }
}
