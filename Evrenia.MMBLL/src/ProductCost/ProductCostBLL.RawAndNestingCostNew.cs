/*
 * Works out material-side costs in the MPRODUCTCOST rows of one cost analysis, restricted to one
 * costing type, one work OU and one date window. Raw-material make items take their child item's
 * cost times the quantity used. Nesting make items take a weight-based share of the sheet they are
 * cut from. A further step copies costs forward along routing steps one step number at a time.
 * Each method builds a SQL UPDATE with named placeholders, fills them through ChangedByNamedParam,
 * and runs it through a data-access object. The methods share no fields; they work together only
 * through the cost rows they read and write.
 */
using System;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
namespace Evrenia.MMBLL.ProductCost
{
    public partial class ProductCostBLL : IProductCostBLL
    {
        #region For bom Item Cost calculation New
        /// <summary>
        /// For make items whose BOMTYPE is 4, sums the cost of the linked raw-material item and SKU
        /// into the item's own cost row. Only material cost is scaled by RAWMATERIALQUANTITY. The
        /// total is material plus process plus charges minus revenue. For example, a child cost of
        /// 10, a quantity of 3, process 2+1, charges 1 and revenue 0.5 give Materialcost 30 and
        /// MATERIALTOTALCOST 30+3+1-0.5 = 33.5.
        /// </summary>
        private void UpdateMaterialCostRawMaterialNew(int MaterialCostType, int CostingType, string FromDate, string ToDate, int CostAnalysisId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            //Update rate for next level of finishing items from the child raw material items(Higher level to Subassembly)
            ICommonFunctionFrameDAL CommonFunctionFrameDALobj = new CommonFunctionFrameDAL();
            try
            {
                // A "{0:dd-MMM-yyyy}" format only acts on dates, so a string argument passes
                // through as the caller wrote it. Each single quote is then doubled because the
                // text ends up inside a quoted SQL literal.
                string fromDate1 = string.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string toDate1 = string.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");

                #region for rawmaterial item
                //Update Rawmaterial Cost for next Level of Subassamble Level
                //For(In-House) Make item
                string strquery = @"update Mproductcost set
               Mproductcost.Materialcost= COMPONENT.Materialcost,
               Mproductcost.MATERIALPROCESSCOST=COMPONENT.MaterialProcesscost,
               Mproductcost.MATERIALCHARGESCOST=COMPONENT.MATERIALCHARGESCOST,
               Mproductcost.MATERIALREVENUE=COMPONENT.MATERIALREVENUE,
               Mproductcost.MATERIALTOTALCOST=(COMPONENT.Materialcost+COMPONENT.MaterialProcesscost+COMPONENT.MATERIALCHARGESCOST-COMPONENT.MATERIALREVENUE)

        from

        (

          select
              component.ITEMID,  component.rawmaterialitemid,  component.RAWMATERIALSKUID,
        
              isnull(SUM(c.Materialcost * component.RAWMATERIALQUANTITY   ),0) AS Materialcost,

              sum(c.MATERIALPROCESSCOST+C.PROCESSCOST) as MaterialProcesscost,
              sum(c.MATERIALCHARGESCOST+C.CHARGESCOST) as MATERIALCHARGESCOST,
              sum(c.MATERIALREVENUE+C.REVENUE) as MATERIALREVENUE
           from
                mitem component,    
                Mproductcost c    
           where 1=1
                and component.rawmaterialitemid =c.ITEMID
               and component.RAWMATERIALSKUID = c.skuid
                and C.TYPE=:type    --standard

                and c.Fromdate between  ':fromdate' and ':todate'
                and c.OUID=:ouid
                and component.BOMTYPE in (4)  -- RawMaterial    
                and component.ISMAKEORBUY in (0)  -- Make    
                and   c.COSTANALYSISID=:costanalysisid
                 group by component.ITEMID, component.rawmaterialitemid, component.RAWMATERIALSKUID

        ) COMPONENT

            where  1=1
            and Mproductcost.Fromdate between  ':fromdate' and ':todate'
            and Mproductcost.Type=:type
            and Mproductcost.OUID=:ouid
              and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
            and Mproductcost.ItemId=COMPONENT.ITEMID
";
                // The names must line up by position with the values in paramval, so keep the two
                // arrays in the same order when adding a placeholder.
                string[] paramName ={ "fromdate", "todate", "type", "ouid", "costanalysisid" };
                object[] paramval ={ fromDate1, toDate1, CostingType, LoginDTO.WorkOUId,CostAnalysisId };
                // The date placeholders in the SQL are already wrapped in quotes, so the date text
                // put in their place is read as a string literal. The BETWEEN test on Fromdate
                // then includes both ends of the window.
                strquery = CommonFunctionFrameDALobj.ChangedByNamedParam(strquery, paramName, paramval);
                GenericLazy.ExceuteUpdateQuery(strquery, LoginDTO);
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDALobj = null;
            }
        }
        /// <summary>
        /// For nesting make items (BOMTYPE 5), spreads the cost of the sheet named in TNESTINGPLAN
        /// over the parts cut from it. Each part is charged for its own weight plus a
        /// weight-proportional share of the sheet's leftover weight. For example, a sheet costing
        /// 100 that weighs 50, with parts totalling 40 and this part weighing 10, gives 100/50 ×
        /// (10 + 10/40 × (50 − 40)) = 2 × 12.5 = 25.
        /// </summary>
        private void UpdateMaterialCostNestingPlanNew(int MaterialCostType, int CostingType, string FromDate, string ToDate, int CostAnalysisId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            //Update rate for next level of finishing items from the child raw material items(Higher level to Subassembly)
            ICommonFunctionFrameDAL CommonFunctionFrameDALobj = new CommonFunctionFrameDAL();
            try
            {
                // The same as the raw-material method: the string passes through the format
                // unchanged, and its quotes are doubled for the quoted placeholders below.
                string fromDate1 = string.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string toDate1 = string.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                   //Update Rawmaterial Cost for next Level of Subassamble Level
                    //For(In-House) Make item
                    string strquery = @"update Mproductcost set
                 Mproductcost.Materialcost=NESTSING.Materialcost,
                 Mproductcost.MATERIALPROCESSCOST=NESTSING.MaterialProcesscost,
                 Mproductcost.MATERIALCHARGESCOST=NESTSING.MATERIALCHARGESCOST,
                 Mproductcost.MATERIALREVENUE=NESTSING.MATERIALREVENUE,
                 Mproductcost.MATERIALTOTALCOST=(NESTSING.Materialcost+NESTSING.MaterialProcesscost+NESTSING.MATERIALCHARGESCOST-NESTSING.MATERIALREVENUE)

           from

           (

            select
                 component.ITEMID, MSKU.SKUID,TNESTINGPLAN.SHEETITEMID, TNESTINGPLAN.SHEETSKUID,
          
            SUM( (c.Materialcost/TNESTINGPLAN.SHEETWEIGHT)*((TNESTINGPLANDETAIL.TOTALWEIGHT)+(TNESTINGPLANDETAIL.TOTALWEIGHT /subquery.TotalWeight)*(TNESTINGPLAN.SHEETWEIGHT-subquery.TotalWeight))) AS Materialcost,

                 sum((c.MATERIALPROCESSCOST+C.PROCESSCOST)*isnull(1,1)) as MaterialProcesscost,
                 sum((c.MATERIALCHARGESCOST+C.CHARGESCOST)*isnull(1,1)) as MATERIALCHARGESCOST,
                 sum((c.MATERIALREVENUE+C.REVENUE)*isnull(1,1)) as MATERIALREVENUE
              from
                   mitem component ,[DBO].FNSKU(':todate',':todate') MSKU,  TNESTINGPLAN , TNESTINGPLANDETAIL,
                   Mproductcost c ,MSKU parent,(select  case when SUM(TNESTINGPLANDETAIL.TOTALWEIGHT)=0 then 1 else SUM(TNESTINGPLANDETAIL.TOTALWEIGHT) end   as TotalWeight,NESTINGPLANID  from TNESTINGPLANDETAIL  group by NESTINGPLANID )subquery     
              where 1=1   
                    AND component.NESTINGPLANID=TNESTINGPLAN.NESTINGPLANID
                    AND TNESTINGPLANDETAIL.NESTINGPLANID=TNESTINGPLAN.NESTINGPLANID
                    AND TNESTINGPLANDETAIL.ITEMID=component.ITEMID
                    AND TNESTINGPLANDETAIL.SKUID=MSKU.SKUID 

                    AND TNESTINGPLANDETAIL.ITEMID=MSKU.itemid  

                    and TNESTINGPLAN.SHEETITEMID =c.ITEMID 
                    and TNESTINGPLAN.SHEETSKUID = parent.skuid
                   and C.TYPE=:type    --standard

                   and c.Fromdate between  ':fromdate' and ':todate'
                   and c.OUID=:ouid
                   and component.BOMTYPE in (5) -- nESTING    
                   and component.ISMAKEORBUY in (0)  -- Make     
                   and   subquery.NESTINGPLANID=TNESTINGPLAN.NESTINGPLANID  
                   and   c.COSTANALYSISID=:costanalysisid
                    group by  component.ITEMID, MSKU.SKUID,TNESTINGPLAN.SHEETITEMID, TNESTINGPLAN.SHEETSKUID

       ) NESTSING

           where  1=1
           and Mproductcost.Fromdate between  ':fromdate' and ':todate'
           and Mproductcost.Type=:type
           and Mproductcost.OUID=:ouid
              and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
           and Mproductcost.ItemId=NESTSING.ITEMID 
";
                // These are the same placeholders and order as the raw-material update. The FNSKU
                // call in the query receives the to-date for both of its arguments.
                string[] paramName ={ "fromdate", "todate", "type", "ouid", "costanalysisid" };
                object[] paramval ={ fromDate1, toDate1, CostingType, LoginDTO.WorkOUId, CostAnalysisId };
                // The subquery replaces a zero total part weight with 1, so the share
                // TOTALWEIGHT/TotalWeight never divides by zero for an empty plan.
                strquery = CommonFunctionFrameDALobj.ChangedByNamedParam(strquery, paramName, paramval);
                GenericLazy.ExceuteUpdateQuery(strquery, LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDALobj = null;
            }
        }

        /// <summary>
        /// Walks the routing view one step number at a time, from 1 up to the largest SLNO. Each
        /// step overwrites the material process, charges, revenue, in-house and subcontract columns
        /// of each matching cost row. The new value is the previous operation's rolled-up material
        /// part plus its own part, with nulls read as 0. For example, a previous
        /// MATERIALPROCESSCOST of 5 and PROCESSCOST of 2 give 7. Cost rows qualify only when their
        /// from/to dates cover the whole requested window.
        /// </summary>
        private void UpdatePreviousLevelCostForNestingAndRawMaterailItemsNew(int MaterialCostType, int CostingType, string FromDate, string ToDate, int BomType, int CostAnalysisId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            //Update rate for next level of finishing items from the Previous items(Lower level to Subassembly)
            IGenericLazyLoadingFrameDAL NGenericLazy = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDALobj = new CommonFunctionFrameDAL();
            try
            {

                string fromDate1 = string.Format("{0:dd-MMM-yyyy}", FromDate).Replace("'", "''");
                string toDate1 = string.Format("{0:dd-MMM-yyyy}", ToDate).Replace("'", "''");
                string strquery = "";
                // The statistics refresh runs in its own session and is committed before the step
                // loop starts.
                NGenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                string strquery1 = "UPDATE STATISTICS MPRODUCTCOST";
                NGenericLazy.ExceuteUpdateQuery(strquery1, LoginDTO);
                NGenericLazy.Commit();
                // The highest step number is read through the caller's GenericLazy object, not
                // through the separate session used for the updates.
                strquery = "select MAX(slno) from VWRouting";
                int maxSlno = GenericLazy.FindSingleFieldValueFromSqlQuery(strquery, LoginDTO);
                // The increment, together with the strict less-than test, makes the loop run steps
                // 1 through the maximum inclusive. With a maximum of 3, the loop runs steps 1, 2
                // and 3.
                maxSlno++;
                for (int i = 1; i < maxSlno; i++)
                {
                    // Each step gets a new session and commits before the next step. As a result,
                    // values written at one step number are stored before a later step reads them
                    // as the previous operation's cost.
                    NGenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    strquery = "";
                    // Routing rows are taken where the step is valid on the to-date. When the
                    // routing or output cost row has no match, ITEMID and SKUID become -1, so such
                    // rows pair only with a cost row whose keys are -1.
                    strquery = @"update 
                 MPRODUCTCOST 
                 set 
               
                MPRODUCTCOST.MATERIALPROCESSCOST =isnull(sub.MATERIALPROCESSCOST,0)+isnull(sub.PROCESSCOST,0), 
                MPRODUCTCOST.MATERIALCHARGESCOST = isnull(sub.MATERIALCHARGESCOST,0)+isnull(sub.CHARGESCOST,0),
               MPRODUCTCOST.MATERIALREVENUE =isnull(sub.MATERIALREVENUE,0)+isnull(sub.REVENUE ,0)

               ,MPRODUCTCOST.MATERIALINHOUSEPROCESSCOST =isnull(sub.MATERIALINHOUSEPROCESSCOST,0)+isnull(sub.INHOUSEPROCESSCOST ,0)
               ,MPRODUCTCOST.MATERIALSUBCONTRACTPROCESSCOST =isnull(sub.MATERIALSUBCONTRACTPROCESSCOST,0)+isnull(sub.SUBCONTRACTPROCESSCOST ,0)

                from 
               (  select

                isnull(d.ITEMID,-1) ITEMID,isnull(d.SKUID,-1) as SKUID,routing.previousskuid, previous.MATERIALCOST,previous.MATERIALPROCESSCOST,previous.MATERIALCHARGESCOST,previous.MATERIALREVENUE,
               previous.PROCESSCOST,previous.CHARGESCOST,previous.REVENUE,previous.MATERIALINHOUSEPROCESSCOST,previous.MATERIALSUBCONTRACTPROCESSCOST,previous.INHOUSEPROCESSCOST,previous.SUBCONTRACTPROCESSCOST

               from 
                 Mitem Item left outer join  VWRouting routing on(Item.ITEMID=routing.ITEMID and  routing.FROMDATE<=':todate' and routing.TODATE>=':todate' and routing.SLNO=:slno)
                 left outer join MPROductcost d  on(routing.itemid=d.itemid and routing.Outputskuid=d.skuid and  d.TYPE=:type     and d.Fromdate<=':fromdate' and d.ToDate>=':todate' and d.OUID=:ouid  and d.costanalysisid=:costanalysisid )
                 left outer join MPROductcost previous  on(routing.itemid=previous.itemid and previous.SKUID=routing.PreviousSKUID  and  previous.ITEMID=routing.PreviousItemID and  previous.TYPE=:type     and previous.Fromdate<=':fromdate' and previous.ToDate>=':todate' and previous.OUID=:ouid   and previous.costanalysisid=:costanalysisid )
                 where 1=1

                  and Item.BOMTYPE=:bomtype
                  and Item.ISMAKEORBUY in (0)  -- Make     
                --  and routing.ITEMID=-1499998375
                 ) sub
                  where 1=1
                  and   isnull(sub.ITEMID,-1)=MPRODUCTCOST.ITEMID
                  and    isnull(sub.SKUID,-1)=MPRODUCTCOST.SKUID
                  and  MPRODUCTCOST.TYPE=:type    
                  and MPRODUCTCOST.Fromdate<=':fromdate'
                  and MPRODUCTCOST.ToDate>=':todate'
                   and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
                  and MPRODUCTCOST.OUID=:ouid   
";
                    // slno receives the loop counter and bomtype receives the caller's BomType. As
                    // a result, the same method serves either raw-material or nesting items,
                    // depending on the argument.
                    string[] paramName ={ "fromdate", "todate", "type", "ouid", "slno", "bomtype", "costanalysisid" };
                    object[] paramval ={ fromDate1, toDate1, CostingType, LoginDTO.WorkOUId, i, BomType, CostAnalysisId };
                    strquery = CommonFunctionFrameDALobj.ChangedByNamedParam(strquery, paramName, paramval);
                    NGenericLazy.ExceuteUpdateQuery(strquery, LoginDTO);
                    // Committing inside the loop means a failure at a later step leaves the
                    // earlier steps' updates in place.
                    NGenericLazy.Commit();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                NGenericLazy = null;
                CommonFunctionFrameDALobj = null;
            }
        }
        #endregion
    }
}
