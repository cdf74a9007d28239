/*
 * Holds SQL Server query texts for pattern lookups, pattern detail reports and a pattern register
 * with production figures. Each report query has a count query with the same joins and row filter
 * for paging or totals. The register is built in two steps on one session.
 * GET_PATTERN_REGISTER_REPORT_TEMP fills the local temporary table #ABCDEF, and
 * GET_PATTERN_REGISTER_REPORT then reads it. GET_PATTERN_REGISTER_COUNT_REPORT inlines the same
 * aggregate, so it needs no earlier step.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Carries no state. Callers reach the SQL only through the public constants, and the empty
    /// constructor adds nothing.
    /// </summary>
    public class PatternQueryBuilder
    {
        public PatternQueryBuilder()
        {
        }

     
        /// <summary>
        /// Joins each pattern to its detail rows with an inner join, so a pattern appears once per
        /// detail row and patterns without details are left out. The text ends on a join condition
        /// after 1=1, so more conditions can follow, each starting with "and".
        /// </summary>
        public const string GET_PATTERN_BASED_ITEM = @"Select 
            mp.PATTERNID as Id,
            mp.PATTERNCODE as Code,
            mp.PATTERNNAME as Name
            from MPATTERN mp,MPATTERNDETAIL mpd
            where 
            1=1
            and mp.PATTERNID=mpd.PATTERNID 
";

        /// <summary>
        /// Returns one row per pattern detail line. Cavity comes from a left-joined subquery that
        /// sums detail quantity over the whole pattern, so every row of a pattern repeats that sum.
        /// For example, details of 2 and 3 give Cavity 5 on both rows. Unlike the register, this
        /// version does not swap a zero total for 1. Mparty supplies no column, but its join keeps
        /// only patterns whose Partyid matches a party. The vsku join needs both skuid and itemid
        /// to match.
        /// </summary>
        public const string GET_PATTERN_REPORT = @"select
                p.PatternId as PatternId, 
                p.PATTERNCODE as PatternCode, 
                P.PATTERNNAME as PatternName, 
                p.PATTERNTYPE as PatternType, 
                mou.PARAMETERSETNAME as  ParameterSetName, 
                sub.Cavity as Cavity, 
                P.REMARKS as Remarks , 
                I.Itemcode as ItemCode, 
                I.Itemname as ItemName, 
                p.NUMBEROFCOREBOX as CoreBox, 
                p.nature as Nature, 
                p.LIFECOUNT as LifeCount, 
                p.START as Start, 
                p.OPENINGCOUNT as OpeningCount , 
                p.TRANSACTIONCOUNT as TransactionCount, 
                pd.slno as SlNo, 
                c.itemcode as DetailItemCode, 
                c.itemname as DetailItemName, 
                v.skucode as SKUCode, 
                v.skuname as SKUName, 
                pd.quantity as Quantity, 
                pd.weight as Weight, 
                pd.TOTALWEIGHT as TotalWeight, 
                pd.iotype as IOType
           from
                MPATTERN P
            left outer join (select sum(quantity) as Cavity,Patternid as PatternId from MPATTERNDETAIL group by PatternId) sub on (sub.patternid=p.patternid), 
                Mpatterndetail pd, 
                Mparty Pt, 
                Mitem I, 
                mitem c, 
                vsku  v, 
                MPARAMETERset mou
           where
                   P.PATTERNID = Pd.PATTERNID
               and P.Partyid = Pt.partyid
               and p.itemid            = i.itemid
               and pd.itemid    = c.itemid
               and pd.skuid            = v.skuid
               and pd.itemid           = v.itemid
               and p.PARAMETERSETID=mou.PARAMETERSETID
";


        /// <summary>
        /// Uses the same inner joins and where clause as GET_PATTERN_REPORT, minus the Cavity
        /// subquery. That subquery yields one row per pattern, so leaving it out does not change
        /// the row count. The result counts detail rows, not distinct patterns, under the alias
        /// PatternId.
        /// </summary>
        public const string GET_PATTERN_REPORT_COUNT = @"select
              count(p.patternid) as PatternId
             from
                MPATTERN P,
                Mpatterndetail pd,
                Mparty Pt,
                Mitem I,
                mitem c,
                vsku  v,
                MPARAMETERset mou
           where
                   P.PATTERNID = Pd.PATTERNID
               and P.Partyid = Pt.partyid
               and p.itemid            = i.itemid
               and pd.itemid    = c.itemid
               and pd.skuid            = v.skuid
               and pd.itemid           = v.itemid
               and p.PARAMETERSETID=mou.PARAMETERSETID 
";

		/// <summary>
		/// Groups production by pattern and detail item into #ABCDEF. SELECT INTO creates the
		/// table, so it must not already exist in the session. The period quantity counts only
		/// production dated in the range; ':periodfromdate' and ':periodtodate' sit inside quotes,
		/// so they are replaced as text, not bound as parameters. AvgMonthlyQuantity divides
		/// all-time quantity by the inclusive month span. Production in January and March spans
		/// datediff 2 + 1 = 3 months, so a total of 300 gives 100. The left join gives a production
		/// without details one group with a null itemid.
		/// </summary>
		public const string GET_PATTERN_REGISTER_REPORT_TEMP= @"Select
             pr.patternid,
             prd.itemid,
             sum(case when PR.PRODUCTIONDATE between ':periodfromdate' and ':periodtodate' then prd.quantity else 0 end) PeriodProductionQty,
             sum(prd.QUANTITY) /(datediff(month,min(pr.productiondate),max(pr.productiondate))+1)   AvgMonthlyQuantity,
             min(pr.productiondate) Mind, max(pr.productiondate)  Maxd,
             datediff(month,min(pr.productiondate),max(pr.productiondate))+1 dd
           into #ABCDEF
             from
             TPRODUCTION PR  
             left outer join TPRODUCTIONDETAIL PRD on (pr.PRODUCTIONID = prd.PRODUCTIONID )
                     --where
              --    pr.ouid = -1
              --and pr.PERIODID =  -1
                     group by
             pr.PATTERNID ,prd.itemid
";
        /// <summary>
        /// Expects #ABCDEF from GET_PATTERN_REGISTER_REPORT_TEMP to exist. Every shot division
        /// swaps a zero QtyPerShot for 1 to avoid divide-by-zero, so 40 units at zero quantity per
        /// shot reports 40 shots. BalanceLifeInMonths is 0 when yy's average monthly shots round to
        /// 0. Otherwise it divides by shots from yy, the first #ABCDEF row of the pattern with the
        /// highest period quantity, not from this row's prod. For example, a balance of 1200 at 100
        /// shots a month gives 12.0.
        /// </summary>
        public const string GET_PATTERN_REGISTER_REPORT= @"select
              p.PATTERNID as PatternId,
              p.PATTERNCODE as  PatternCode,
              p.PATTERNNAME as PatternName, 
              sub.cavity as Cavity, 
              p.LIFECOUNT LifeCount,
              p.OPENINGCOUNT + p.TRANSACTIONCOUNT TotalShots ,  
              p.BALANCECOUNT  BalanceShots,
              mparty.partycode as PartyCode,
              mparty.PARTYNAME as PartyName , 
              p.FIRSTSAMPLEMADEON  StartDate,
              i.itemcode as ItemCode,
              i.itemname as ItemName , 
              pd.QUANTITY QtyPerShot, 
              prod.PeriodProductionqty PeriodQuantity,  
              round (prod.PeriodProductionqty/case when pd.QUANTITY =0 then 1 else pd.quantity end,0)  PeriodNoofShots,
              prod.Avgmonthlyquantity as AvgMonthlyQuantity, 
              Round(prod.Avgmonthlyquantity /(case when pd.QUANTITY =0 then 1 else pd.quantity end),0)  AvgMonthlyShots,
              case when Round(yy.avgmonthlyquantity /(case when pd.QUANTITY =0 then 1 else pd.quantity end),0) = 0 then
                 0
             else
              round(p.BALANCECOUNT /Round(yy.avgmonthlyquantity /(case when pd.QUANTITY =0 then 1 else pd.quantity end),0) ,1)
              end   BalanceLifeInMonths
          from
              mpattern  P
              left outer join mpatterndetail pd on (p.patternid = pd.patternid)
              left outer join mitem i on (pd.itemid = i.itemid)
              left outer join (
             select
             patternid,
             case when sum(quantity) =0 then 1  else sum(QUANTITY ) end as Cavity
             from
             MPATTERNDETAIL
             group by
             PatternId
             ) sub on (sub.patternid=p.patternid)
         
          LEFT OUTER JOIN (select  * from #ABCDEF) prod
         ON ( p.patternid = prod.patternid

              AND pd.itemid = prod.itemid )

			  outer apply (select max(ccc.periodproductionqty) periodproductionqty   from #ABCDEF ccc where ccc.patternid=p.patternid)vv
        	  outer apply (select top(1)ddd.*  from #ABCDEF ddd where ddd.patternid=p.patternid and ddd.periodproductionqty=vv.periodproductionqty  )yy,
              mparty
          where
                  p.PARTYID = mparty.PARTYID 
";
        /// <summary>
        /// Counts the register's rows by inlining the #ABCDEF aggregate as Prod. Prod is grouped by
        /// pattern and item, so the left join matches at most one row and adds none. The register's
        /// two outer applies each give at most one row per pattern and keep rows with no match, so
        /// leaving them out also leaves the count unchanged. The count therefore rests on patterns,
        /// their details and the party join.
        /// </summary>
        public const string GET_PATTERN_REGISTER_COUNT_REPORT= @"select
          count(*)
          from
              mpattern  P
              left outer join mpatterndetail pd on (p.patternid = pd.patternid)
              left outer join mitem i on (pd.itemid = i.itemid)
              left outer join (
             select
             patternid,
             case when sum(quantity) =0 then 1  else sum(QUANTITY ) end as Cavity
             from
             MPATTERNDETAIL
             group by
             PatternId
             ) sub on (sub.patternid=p.patternid)
              left outer join (
             Select
             pr.patternid,
             prd.itemid,
             sum(case when PR.PRODUCTIONDATE between ':periodfromdate' and ':periodtodate' then prd.quantity else 0 end) PeriodProductionQty,
             sum(prd.QUANTITY) /(datediff(month,min(pr.productiondate),max(pr.productiondate))+1)   AvgMonthlyQuantity,
             min(pr.productiondate) Mind, max(pr.productiondate)  Maxd,
             datediff(month,min(pr.productiondate),max(pr.productiondate))+1 dd
             from
             TPRODUCTION PR  
             left outer join TPRODUCTIONDETAIL PRD on (pr.PRODUCTIONID = prd.PRODUCTIONID )
                     --where
              --    pr.ouid = -1
              --and pr.PERIODID =  -1
                     group by
             pr.PATTERNID ,prd.itemid
                      ) Prod  on (p.patternid = prod.patternid and pd.itemid = prod.itemid),
              mparty
          where
                  p.PARTYID = mparty.PARTYID  
";


    }
}
