/*
 * Holds, as string constants, the query texts that read, fill and reset master-schedule demand for
 * material planning. Some queries are written against mapped entity names and property paths such
 * as masterscheduledetail.Item.Id. Others are native SQL on tables such as MMASTERSCHEDULEDETAIL
 * and use SQL Server functions like GETDATE, ISNULL and ROW_NUMBER. The insert...select loaders
 * add demand rows from forecasts, min/max stock, safety stock, work-order allocations and indent
 * material, all with MRPRUNID -1, which is exactly what DELETE_MASTERSCHEDULEDETAIL removes before
 * a reload. Most loaders have a COUNT query over the same sources and filters, and tokens such as
 * :replacefield or :replacefilter are text to substitute, not values to bind.
 */
using System;
using System.Linq;

namespace TalraVia.Query.MM
{
    /// <summary>
    /// Has no fields, methods or state and only groups public const strings. Because they are
    /// const, each value is copied into the calling assembly at compile time, so a changed query
    /// reaches other assemblies only after they are rebuilt. Many queries end with "where 1=1"
    /// followed by fixed conditions, which lets text appended later always begin with "and".
    /// </summary>
    public class MasterScheduleQueryBuilder
    {
        #region Query
        #region Get Query
        /// <summary>
        /// Returns whole MasterScheduleDetail entities of one schedule whose DateFrom and DateTo
        /// equal the given dates exactly, so a row spanning a wider range is not returned.
        /// :masterscheduleid is a named parameter. ':fromdate' and ':todate' sit inside quotes, so
        /// a parameter binder sees them as literal text; they only take effect if the query string
        /// itself is edited to hold the date text before it runs.
        /// </summary>
        public const string GET_MASTERSCHEDULE_DETAIL = @"Select  
                masterscheduledetail  
            from   
                MasterScheduleDetail masterscheduledetail
            where  
                1=1  
                and masterscheduledetail.MasterSchedule.Id= :masterscheduleid  
                and masterscheduledetail.DateFrom= ':fromdate'  
                and masterscheduledetail.DateTo= ':todate'   
";
        /// <summary>
        /// Gives one row per item, SKU and DateTo for a single BOM level. It sums BalanceQuantity
        /// over detail rows with a positive balance whose item has MasterPlanMethod 0 and whose
        /// dates fall inside the range. Example: two rows for the same item and SKU ending on the
        /// same day, with balances 30 and 20, come back as one row with TotalQuantity 50. Ordering
        /// by DateTo first and level second returns the earliest buckets first. The quoted date
        /// tokens need the same text substitution as in GET_MASTERSCHEDULE_DETAIL, and
        /// :replacefields stands where extra "and" conditions are spliced in or left empty.
        /// </summary>
        public const string GET_MASTERSCHEDULE_DETAIL_GROUPING = @"Select        
                masterscheduledetail.Item.Id as ItemId,  
                masterscheduledetail.Item.Name as ItemName,  
                masterscheduledetail.Item.LotSize as LotSize,  
                masterscheduledetail.Item.LeadTime as LeadTime,  
                masterscheduledetail.Item.LowestLevelInBOM as LowLevelCode,  
                masterscheduledetail.Item.IsMakeOrBuy as MakeOrBuy,  
                masterscheduledetail.DateTo as DateTo,  
                SUM(masterscheduledetail.BalanceQuantity) as TotalQuantity,  
                masterscheduledetail.SKU.Id as SkuId,  
                masterscheduledetail.Item.BOMType as BomType  
            from   
                MasterScheduleDetail masterscheduledetail
            where  
                1=1  
                and masterscheduledetail.Item.MasterPlanMethod = 0      
                :replacefields    
                and masterscheduledetail.BalanceQuantity > 0  
                and masterscheduledetail.MasterSchedule.Id= :masterscheduleid  
                and masterscheduledetail.DateFrom >= ':fromdate'  
                and masterscheduledetail.DateTo <= ':todate'  
                and masterscheduledetail.Item.LowestLevelInBOM =:levelcode  
            Group By   
                masterscheduledetail.Item.Id, masterscheduledetail.Item.Name ,   
                masterscheduledetail.DateTo,    
                masterscheduledetail.Item.LotSize, masterscheduledetail.Item.LeadTime,  
                masterscheduledetail.Item.LowestLevelInBOM, masterscheduledetail.Item.IsMakeOrBuy, 
                masterscheduledetail.SKU.Id, masterscheduledetail.Item.BOMType   
            Order By   
                masterscheduledetail.DateTo asc, masterscheduledetail.Item.LowestLevelInBOM  
";

        /// <summary>
        /// Uses the same projection, filters and grouping as GET_MASTERSCHEDULE_DETAIL_GROUPING but
        /// has no DateFrom/DateTo bounds. Every positive-balance bucket of the schedule at the
        /// given :levelcode is therefore returned across all dates. The aliases and Group By match
        /// the dated variant column for column, so a change to one select list or grouping should
        /// be mirrored in the other to keep the two result shapes alike.
        /// </summary>
        public const string GET_MASTERSCHEDULE_DETAIL_GROUPING_WITHOUT_DATE_FILTER = @"Select  
                masterscheduledetail.Item.Id as ItemId,  
                masterscheduledetail.Item.Name as ItemName,  
                masterscheduledetail.Item.LotSize as LotSize,  
                masterscheduledetail.Item.LeadTime as LeadTime,  
                masterscheduledetail.Item.LowestLevelInBOM as LowLevelCode,  
                masterscheduledetail.Item.IsMakeOrBuy as MakeOrBuy,  
                masterscheduledetail.DateTo as DateTo,  
                SUM(masterscheduledetail.BalanceQuantity) as TotalQuantity,  
                masterscheduledetail.SKU.Id as SkuId , 
                masterscheduledetail.Item.BOMType as BomType  

            from   
                MasterScheduleDetail masterscheduledetail
            where  
                1=1  
                and masterscheduledetail.Item.MasterPlanMethod = 0                
                :replacefields    
                and masterscheduledetail.BalanceQuantity > 0 
                and masterscheduledetail.MasterSchedule.Id= :masterscheduleid  
                and masterscheduledetail.Item.LowestLevelInBOM =:levelcode  
            Group By   
                masterscheduledetail.Item.Id, masterscheduledetail.Item.Name ,   
                masterscheduledetail.DateTo,    
                masterscheduledetail.Item.LotSize, masterscheduledetail.Item.LeadTime, 
                masterscheduledetail.Item.LowestLevelInBOM, masterscheduledetail.Item.IsMakeOrBuy,
                masterscheduledetail.SKU.Id, masterscheduledetail.Item.BOMType   
            Order By   
                masterscheduledetail.DateTo asc,masterscheduledetail.Item.LowestLevelInBOM  
";

        /// <summary>
        /// Returns the highest LowestLevelInBOM across items, which is the upper bound for the
        /// :levelcode values the grouping queries filter on. Over an empty item set, MAX yields
        /// null rather than 0. The bare "where 1=1" tail lets appended "and" conditions narrow
        /// which items are considered.
        /// </summary>
        public const string GET_MAX_LOWLEVELCODE = @"Select  
                max(item.LowestLevelInBOM) as LowLevelCode  
            from   
                Item item 
            where  
                1=1   
";

        //Note:Pass Mand Params
        public const string MASTERSCHEDULEDETAIL_ITEM = @"select distinct 
                masterscheduledetail.Item.Id as ItemId,masterscheduledetail.Item.Code as ItemCode, masterscheduledetail.Item.Name as ItemName,
                masterscheduledetail.SKU.Id as SKUId,masterscheduledetail.SKU.Code as SKUCode, masterscheduledetail.SKU.Name as SKUName 
            from 
                MasterScheduleDetail masterscheduledetail 
            where 1=1 
                and masterscheduledetail.MasterSchedule.Id= :masterscheduleid   
";

        /// <summary>
        /// Lists master-schedule demand joined to the item and its purchase UOM. A nested CASE
        /// turns SourceType into a name: 0 Forecast, 1 SaleOrder, 2 InterCompanyRequirement, 3
        /// MasterSchedule, 4 DirectEntry, and any other value 'Others'. The select mixes SUM
        /// columns with plain ones, yet the text ends inside the where clause with no Group By.
        /// Whatever is appended must therefore supply a Group By over every non-summed column. The
        /// Id &lt;&gt; -1 condition drops any detail row stored with id -1.
        /// </summary>
        public const string GET_MASTER_SCHEDULE_PENDING = @"Select  
                masterscheduledetail.Item.Id as ItemId,
                item.Code as ItemCode,
                item.Name as ItemName,
                item.PurchaseUOM.Id as PurchaseUOMId,
                uom.Code as PurchaseUOMCode,
                uom.Name as PurchaseUOMName,
                (CASE WHEN masterscheduledetail.SourceType = 0 THEN 'Forecast' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 1 THEN 'SaleOrder' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 2 THEN 'InterCompanyRequirement' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 3 THEN 'MasterSchedule' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 4 THEN 'DirectEntry' 
                    ELSE 'Others' END END END END END) as Type,
                masterscheduledetail.DateFrom as ScheduleDate,
                masterscheduledetail.Remarks as Remarks,
                SUM(masterscheduledetail.TotalQuantity) as TotalQuantity,
                SUM(masterscheduledetail.BalanceQuantity) as BalanceQuantity
            from   
                MasterScheduleDetail masterscheduledetail,Item item,UOM uom
            where 1=1 
                and masterscheduledetail.Item.Id = item.Id         
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id 
";

        /// <summary>
        /// Produces one register line per detail row, without aggregation, carrying item, UOM, OU,
        /// party, allocation, reference fields and both quantities. DemandType 0 reads 'Dependent'
        /// and any other value 'Independent'. MRP is joined on both schedule and OU, so a detail
        /// row appears only when its schedule has an MRP row for the same OU, and it appears once
        /// per such MRP row. Two matching MRP rows therefore double every line. All joins are
        /// inner, so a row whose party or allocation id has no matching record is dropped.
        /// </summary>
        public const string GET_MASTER_SCHEDULE_REGISTER = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id  as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,
            masterschedule.OU.Id as OUId,
            ou.Code as OUCode,
            ou.Name as OUName,
            masterscheduledetail.Party.Id as PartyId,
            party.Code as PartyCode,
            party.Name as PartyName,
            masterscheduledetail.Allocation.Id as AllocationId,
            allocation.Name as AllocationName,
            allocation.ShortName as AllocationShortName,
            item.IsMakeOrBuy as IsMakeOrBuy,
            item.LowestLevelInBOM as LowestLevelInBOM,
            (CASE WHEN masterscheduledetail.SourceType = 0 THEN 'Forecast' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 1 THEN 'SaleOrder' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 2 THEN 'InterCompanyRequirement' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 3 THEN 'MasterSchedule' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 4 THEN 'DirectEntry' 
                    ELSE 'Others' END END END END END) as Type,
                masterscheduledetail.ReferenceNumber as ReferenceNumber,
                masterscheduledetail.ReferenceDate as ReferenceDate,
            masterscheduledetail.Remarks as Remarks,
            masterscheduledetail.DateFrom as ScheduleDate,

            case when masterschedule.DemandType=0 then 'Dependent' else 'Independent' end as DemandType,

            (masterscheduledetail.TotalQuantity) as TotalQuantity,
            (masterscheduledetail.BalanceQuantity) as BalanceQuantity
            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                Party party,
                OrganizationUnit ou
                ,MRP mrp 
            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Party.Id=party.Id
                and masterschedule.OU.Id=ou.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and mrp.MasterSchedule.Id=masterschedule.Id 
                and mrp.OU.Id=masterschedule.OU.Id 
";

        /// <summary>
        /// Places register lines into planning sub-periods, keeping a detail row only when its
        /// DateFrom..DateTo range lies wholly inside one GBPeriodDetail range. Example: with a
        /// sub-period from the 1st to the 7th, a row dated the 3rd to the 5th matches. A row dated
        /// the 5th to the 9th matches no sub-period and disappears. Nothing here limits GBPeriod to
        /// one period set, so overlapping sets repeat a row once per matching sub-period unless
        /// appended conditions restrict the period. TotalQuantity is also returned a second time as
        /// Quantity.
        /// </summary>
        public const string GET_MASTER_SCHEDULE_PERIODIC = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id  as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,
            masterschedule.OU.Id as OUId,
            ou.Code as OUCode,
            ou.Name as OUName,
            masterscheduledetail.Party.Id as PartyId,
            party.Code as PartyCode,
            party.Name as PartyName,
                gbperioddetail.SubPeriodName as SubPeriodName,
            gbperioddetail.SubPeriodFromDate as Date,
            (CASE WHEN masterscheduledetail.SourceType = 0 THEN 'Forecast' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 1 THEN 'SaleOrder' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 2 THEN 'InterCompanyRequirement' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 3 THEN 'MasterSchedule' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 4 THEN 'DirectEntry' 
                    ELSE 'Others' END END END END END) as Type,
                masterscheduledetail.ReferenceNumber as ReferenceNumber,
            masterscheduledetail.ReferenceDate as ReferenceDate,
            masterscheduledetail.Remarks as Remarks,
            masterscheduledetail.DateFrom as ScheduleDate,

            case when masterschedule.DemandType=0 then 'Dependent' else 'Independent' end as DemandType,

            (masterscheduledetail.TotalQuantity) as TotalQuantity,
            (masterscheduledetail.TotalQuantity) as Quantity,
            (masterscheduledetail.BalanceQuantity) as BalanceQuantity
            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                Party party,
                OrganizationUnit ou
                ,MRP mrp
                ,GBPeriod period,
                GBPeriodDetail gbperioddetail
            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Party.Id=party.Id
                and masterschedule.OU.Id=ou.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and  period.Id=gbperioddetail.GBPeriod.Id
                and masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
                and masterscheduledetail.DateTo<=gbperioddetail.SubPeriodToDate
                and mrp.MasterSchedule.Id=masterschedule.Id
                and mrp.OU.Id=masterschedule.OU.Id 
";

        /// <summary>
        /// Summarises GET_MASTER_SCHEDULE_PERIODIC by dropping party, type and reference columns
        /// and summing quantities per item, UOM, OU and sub-period. It has SUM columns but no Group
        /// By, so the appended text must end with a Group By over every plain column in the select
        /// list. Party and allocation are still inner-joined, so only detail rows with a matching
        /// party and allocation record reach the sums. The same sub-period containment and MRP join
        /// rules as the periodic query apply.
        /// </summary>
        public const string GET_MASTER_SCHEDULE_PERIODIC_SUMMARY = @"Select  
                item.Id as ItemId,
                item.Code as ItemCode,
                item.Name as ItemName,
                uom.Id  as PurchaseUOMId,
                uom.Code as PurchaseUOMCode,
                uom.Name as PurchaseUOMName,
                masterschedule.OU.Id as OUId,
                ou.Code as OUCode,
                ou.Name as OUName,
                gbperioddetail.SubPeriodName as SubPeriodName,
                gbperioddetail.SubPeriodFromDate as Date,
                SUM(masterscheduledetail.TotalQuantity) as TotalQuantity,
                SUM(masterscheduledetail.TotalQuantity) as Quantity,
                SUM(masterscheduledetail.BalanceQuantity) as BalanceQuantity
                from   
                    MasterScheduleDetail masterscheduledetail,
                    MasterSchedule  masterschedule,
                    Item item, 
                    UOM uom, 
                    MAllocation allocation, 
                    Party party,
                    OrganizationUnit ou
                    ,MRP mrp
                    ,GBPeriod period,
                    GBPeriodDetail gbperioddetail
                where 1=1 
                    and masterscheduledetail.Item.Id = item.Id
                    and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                    and masterscheduledetail.Party.Id=party.Id
                    and masterschedule.OU.Id=ou.Id
                    and masterscheduledetail.Id <> -1
                    and item.PurchaseUOM.Id = uom.Id
                    and masterscheduledetail.Allocation.Id = allocation.Id
                    and  period.Id=gbperioddetail.GBPeriod.Id
                    and masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
                    and masterscheduledetail.DateTo<=gbperioddetail.SubPeriodToDate
                    and mrp.MasterSchedule.Id=masterschedule.Id
                    and mrp.OU.Id=masterschedule.OU.Id 
";
        /// <summary>
        /// Counts register rows with the same joins and conditions as GET_MASTER_SCHEDULE_REGISTER,
        /// except that there is no MRP join. It counts detail rows whether or not their schedule
        /// has an MRP row for the same OU, and it does not multiply when several MRP rows match. It
        /// therefore equals the register's row count only when each schedule has exactly one such
        /// MRP row.
        /// </summary>
        public const string GET_MASTER_SCHEDULE_REGISTER_COUNT = @"Select  
            Count(*)
            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                Party party,
                OrganizationUnit ou
            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Party.Id=party.Id
                and masterschedule.OU.Id=ou.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id 
";
        /// <summary>
        /// Returns per-item, per-sub-period requirement rows, limited to items that appear as
        /// PlanItem in some run of an MRP belonging to the same schedule and OU. :replacefield sits
        /// right after the last column, before "from", with no comma, so any columns spliced in
        /// must begin with a comma. :replacefilter sits inside the where clause, so its text must
        /// begin with "and". Either may be empty. Each MRPRunDetail row of the item is a separate
        /// join match, so a detail row repeats once per run-detail row of its item.
        /// </summary>
        public const string GET_MASTER_SCHEDULE_REQUIREMENT_LIST = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,
            gbperioddetail.SubPeriodName as SubPeriodName,
            gbperioddetail.SubPeriodFromDate as Date,
            gbperioddetail.Id as SubPeriodId
            :replacefield
            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                MRPRunDetail mrprundetail,
                GBPeriod period,
                GBPeriodDetail gbperioddetail
                ,MRP mrp
                ,MRPRun mrprun


            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and item.Id=mrprundetail.PlanItem.Id
                and  period.Id=gbperioddetail.GBPeriod.Id
                :replacefilter
                and masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
                and masterscheduledetail.DateTo<=gbperioddetail.SubPeriodToDate
                and mrp.MasterSchedule.Id=masterschedule.Id
                and mrp.OU.Id=masterschedule.OU.Id
                and mrprundetail.MRPRun.Id=mrprun.Id
                and mrp.Id=mrprun.MRP.Id 
";
        /// <summary>
        /// Uses the same joins, sub-period containment and splice rules as
        /// GET_MASTER_SCHEDULE_REQUIREMENT_LIST. It also returns ReferenceNumber and ReferenceDate,
        /// so each row carries the source reference of its detail. Columns added through
        /// :replacefield still need a leading comma, and :replacefilter still needs a leading
        /// "and".
        /// </summary>
        public const string GET_MASTER_SCHEDULE_REQUIREMENT_DETAIL = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,     
            masterscheduledetail.ReferenceNumber as ReferenceNumber,
            masterscheduledetail.ReferenceDate as ReferenceDate,
            gbperioddetail.SubPeriodName as SubPeriodName,
            gbperioddetail.SubPeriodFromDate as Date,
            gbperioddetail.Id as SubPeriodId

            :replacefield

            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                MRPRunDetail mrprundetail,
                GBPeriod period,
                GBPeriodDetail gbperioddetail
                ,MRP mrp
                ,MRPRun mrprun

            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and item.Id=mrprundetail.PlanItem.Id
            and  period.Id=gbperioddetail.GBPeriod.Id
                :replacefilter
                and  masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
                and  masterscheduledetail.DateTo <=gbperioddetail.SubPeriodToDate 
                and mrp.MasterSchedule.Id=masterschedule.Id
                and mrp.OU.Id=masterschedule.OU.Id
                and mrprundetail.MRPRun.Id=mrprun.Id
                and mrp.Id=mrprun.MRP.Id 
";
        /// <summary>
        /// Native SQL register that adds TotalRequired and Stock for the item and SKU of each
        /// detail row. tot sums BALANCEQUANTITY over detail rows of every master schedule, and st
        /// sums all TSTOCKPOSITION quantity for the pair. Example: balances of 40 and 60 for one
        /// item and SKU on two schedules give TotalRequired 100 on each row of that pair. Both are
        /// left joins, so a pair with no stock rows gets Stock null, not 0. Types come back as
        /// short codes (FC, SO, ICR, MS, DE, O and DP, IDP) rather than the names used by the
        /// entity-based registers.
        /// </summary>
        public const string MASTER_SCHEDULE_REGISTER_SHORTAGE = @"select item.ITEMID                      AS ItemId,
                        item.ITEMCODE                    AS ItemCode,
                    item.ITEMNAME                    AS ItemName,
                        uom.UOMID                        AS UOMId,
                    uom.UOMCODE                      AS UOMCode,
                    uom.UOMNAME                      AS UOMName,
                    msd.PARTYID               AS PartyId,
                    party.PARTYCODE                 AS PartyCode,
                    party.PARTYNAME                 AS PartyName,
                    CASE
                        WHEN msd.SOURCETYPE = 0 THEN 'FC'
                        ELSE
                        CASE
                            WHEN msd.SOURCETYPE = 1 THEN 'SO'
                            ELSE
                            CASE
                                WHEN msd.SOURCETYPE = 2 THEN 'ICR'
                                ELSE
                                CASE
                                    WHEN msd.SOURCETYPE = 3 THEN 'MS'
                                    ELSE
                                    CASE
                                        WHEN msd.SOURCETYPE = 4 THEN 'DE'
                                        ELSE 'O'
                                    END
                                END
                            END
                        END
                    END                                AS Type,
                    msd.referencenumber           AS ReferenceNumber,
                    msd.referencedate             AS ReferenceDate,
                    msd.REMARKS               AS Remarks,
                    msd.DATEFROM              AS DateFrom,
                    CASE
                        WHEN ms.DEMANDTYPE = 0 THEN 'DP'
                        ELSE 'IDP'
                    END                                AS DemandType,
                    (msd.TOTALQUANTITY)    AS TotalQuantity,
                    (msd.BALANCEQUANTITY)  AS BalanceQuantity,
                    tot.TotalRequired as TotalRequired,
                    st.stock as Stock
		        from   MMASTERSCHEDULEDETAIL msd
				        left outer join  	
		        (select  
				        a.itemid,a.skuid,sum(balancequantity) TotalRequired
		        FROM 
				        MMASTERSCHEDULEDETAIL a ,
				        MMASTERSCHEDULE b  
		        WHERE 
				        a.MASTERSCHEDULEid=b.MASTERSCHEDULEid 
			        GROUP BY 
			        a.itemid,a.skuid ) tot on (msd.itemid=tot.itemid and msd.skuid=tot.skuid)
		        left outer join 
		        (select 
			        itemid,skuid,sum(quantity) stock 
			        from 
			        tstockposition 
			        where 
			        1=1
			        group by itemid,skuid) st on (msd.itemid=st.itemid and msd.skuid=st.skuid) ,
				        MMASTERSCHEDULE ms,
				        MITEM item,
				        MUOM uom,
				        MALLOCATION allocation,
				        MPARTY party,
				        MMRP mrp
		        where  1 = 1
				        AND msd.ITEMID = item.ITEMID
				        AND ms.MASTERSCHEDULEID = msd.MASTERSCHEDULEID
				        AND msd.PARTYID = party.PARTYID
				        AND msd.MASTERSCHEDULEDETAILID <> -1
				        AND item.PURCHASEUOMID = uom.UOMID
				        AND msd.ALLOCATIONID = allocation.ALLOCATIONID
				        AND mrp.MASTERSCHEDULEID = ms.MASTERSCHEDULEID
				        AND mrp.OUID = ms.OUID 
";
        /// <summary>
        /// Builds the MRP working sheet for one run (:mrprunid). The ia subquery buckets
        /// TMRPRUNDETAILS rows with planskuid -1 into sub-periods of the :periodtype values and
        /// sums the movements. SOH comes only from rows dated on the bucket start or on the run's
        /// MRPDATE, and PSOH only from the bucket end; HAVING drops all-zero buckets. TotalValue is
        /// TOTALCOST*POR and is null when no cost row matches. SafetyStock is SAFETYDAYS for method
        /// 0, otherwise ceiling(Average*SAFETYDAYS), with a zero-day span treated as 1. Example: a
        /// gross of 300 over 30 days with 4 safety days gives 40.
        /// </summary>
        public const string GET_MRP_WORKING_REPORT_NEW = @"select item.ITEMID             ItemId,
                    item.ITEMCODE           ItemCode,
                    item.ITEMNAME           ItemName,
                    muom.UOMID              PurchaseUOMId,
                    muom.UOMCODE            PurchaseUOMCode,
                    muom.UOMNAME            PurchaseUOMName,
                    itemou.ISMAKEORBUY      IsMakeOrBuy,
                    itemou.LOWESTLEVELINBOM LowestLevelInBOM,
                    itemou.LEADTIME         LeadTime,
                    itemou.LOTSIZE          LotSize,
                    itemou.MAXLEVEL         MaxLevel,
                    ia.slno                 AS SlNo,
                    ia.SUBPERIODNAME        AS SubPeriodName,
                    ia.SUBPERIODFROMDATE    Date,
                    ia.Gross                AS TotalGrossRequirement,
                    ia.soh                  AS SOH,
                    ia.SR                   AS ScheduledReceipts,
                    ia.PSOH                 AS ProjectedSOH,
                    ia.Allocation           AS Allocation,
                    ia.Net                  AS NetRequirement,
                    ia.POR                  AS PlannedOrderReceipts,
                    ia.PORL                 AS PlannedOrderReleases,
                    ia.WIP                  AS WIP,
                    itemou.SAFETYSTOCKMETHOD as SafetyStockMethod,
                    mp.TOTALCOST as TotalCost, 
                    mp.TOTALCOST * ia.POR as TotalValue,
                    (case when itemou.SAFETYSTOCKMETHOD =0 then (itemou.SAFETYDAYS) else ceiling( (mpr.Average*itemou.SAFETYDAYS)) end) as SafetyStock
            from   (select mrprundetail.planitemid,
                            mrprundetail.planskuid,  
                            gbperioddetail.slno,
                            gbperioddetail.SUBPERIODNAME,
                            gbperioddetail.SUBPERIODFROMDATE,
                            gbperioddetail.SUBPERIODTODATE,
                            Sum(mrprundetail.TOTALGROSSREQUIREMENT) Gross,
            sum(case when gbperioddetail.SUBPERIODFROMDATE =mrprundetail.REQUIREDPERIOD then  mrprundetail.soh else case when CAST(mrprun.MRPDATE as date)=mrprundetail.REQUIREDPERIOD then mrprundetail.soh else 0 end  end) as SOH,
                            Sum(mrprundetail.SCHEDULEDRECEIPTS)     SR,
            sum(case when gbperioddetail.SUBPERIODTODATE=mrprundetail.REQUIREDPERIOD then  mrprundetail.projectedsoh else 0 end) as PSOH,
                            Sum(mrprundetail.ALLOCATION)            Allocation,
                            Sum(mrprundetail.NETREQUIREMENT)        Net,
                            Sum(mrprundetail.PLANNEDORDERRECEIPTS)  POR,
                            Sum(mrprundetail.PLANNEDORDERRELEASES)  PORL,
                            Max(mrprundetail.WIP)                   WIP
                    from   tmrprun mrprun,
                            TMRPRUNDETAILS mrprundetail,
                            MGBPERIOD gbperiod,
                            MGBPERIODDETAIL gbperioddetail
                    where  mrprun.mrprunid = mrprundetail.mrprunid
                            AND gbperiod.GBPERIODID = gbperioddetail.GBPERIODID
                            AND mrprundetail.requiredperiod >= gbperioddetail.SUBPERIODFROMDATE
                            AND mrprundetail.requiredperiod <= gbperioddetail.SUBPERIODTODATE
                            :replacefilter   
                            and  gbperiod.PERIODTYPE in (:periodtype)  
                            and mrprun.mrprunid=:mrprunid 
                            and mrprundetail.planskuid=-1 
                    group  by gbperioddetail.SUBPERIODNAME,
                            gbperioddetail.SUBPERIODFROMDATE,
                            gbperioddetail.SUBPERIODTODATE,
                            gbperioddetail.slno,
                            mrprundetail.planitemid,mrprundetail.planskuid
                    having Sum(mrprundetail.TOTALGROSSREQUIREMENT) <> 0
                            OR Sum(mrprundetail.SCHEDULEDRECEIPTS) <> 0
                            OR Sum(mrprundetail.ALLOCATION) <> 0
                            OR Sum(mrprundetail.NETREQUIREMENT) <> 0
                            OR Sum(mrprundetail.PLANNEDORDERRECEIPTS) <> 0
                            OR Sum(mrprundetail.PLANNEDORDERRELEASES) <> 0
                            )ia
            left outer join MPRODUCTCOST mp on (ia.planitemid=mp.ITEMID  and ia.PLANSKUID =mp.SKUID 
                                            and mp.FROMDATE <=ia.SUBPERIODFROMDATE and mp.TODATE >=ia.SUBPERIODTODATE 
                                            and mp.TYPE =0 and mp.OUID = :ouid)
            left outer join (select  SUM(a.TOTALGROSSREQUIREMENT) AS GrossReq,
                                MIN(a.REQUIREDPERIOD) as MinDate,
                                MAX(a.REQUIREDPERIOD) as MaxDate, 
                                datediff(D,min(a.REQUIREDPERIOD),max(a.REQUIREDPERIOD)) as DifferenceDays,
                                SUM(a.TOTALGROSSREQUIREMENT)/case when  datediff(D,min(a.REQUIREDPERIOD),max(a.REQUIREDPERIOD))=0 then 1 else  datediff(D,min(a.REQUIREDPERIOD),max(a.REQUIREDPERIOD)) end as Average,
                                a.planitemid as ItemId,a.PLANSKUID as SKUId
                                from TMRPRUNDETAILS a where a.MRPRUNID =:mrprunid group by a.planitemid,a.PLANSKUID) mpr on (ia.PLANITEMID =mpr.ItemId and ia.PLANSKUID =mpr.SKUId ),
                    MITEM item
                    LEFT OUTER JOIN mitemou itemou
                    ON ( itemou.ITEMID = item.ITEMID
                        AND itemou.OUID = :ouid ),
                    MUOM
            where  1 = 1
                    AND ia.planitemid = item.ITEMID
                    AND item.PURCHASEUOMID = muom.UOMID 
";
        /// <summary>
        /// Counts the rows of GET_MRP_WORKING_REPORT_NEW. The ia subquery has the same filters,
        /// grouping and HAVING, and the item and UOM joins match, so the same :replacefilter,
        /// :periodtype, :mrprunid and :ouid must be supplied for the two to agree. The SOH
        /// expression here lacks the MRPDATE branch, but that does not change the count because SOH
        /// plays no part in filtering. The report's cost and safety-stock left joins are left out;
        /// they add columns only while at most one product cost row matches each bucket.
        /// </summary>
        public const string GET_MRP_WORKING_REPORT_NEW_COUNT = @"select
      count(*)
           from   (select mrprundetail.planitemid,
                     gbperioddetail.slno,
                     gbperioddetail.SUBPERIODNAME,
                     gbperioddetail.SUBPERIODFROMDATE,
                     Sum(mrprundetail.TOTALGROSSREQUIREMENT) Gross,
        sum(case when gbperioddetail.SUBPERIODFROMDATE=mrprundetail.REQUIREDPERIOD then  mrprundetail.soh else 0 end) as SOH,
                     Sum(mrprundetail.SCHEDULEDRECEIPTS)     SR,
        sum(case when gbperioddetail.SUBPERIODTODATE=mrprundetail.REQUIREDPERIOD then  mrprundetail.projectedsoh else 0 end) as PSOH,
                     Sum(mrprundetail.ALLOCATION)            Allocation,
                     Sum(mrprundetail.NETREQUIREMENT)        Net,
                     Sum(mrprundetail.PLANNEDORDERRECEIPTS)  POR,
                     Sum(mrprundetail.PLANNEDORDERRELEASES)  PORL,
                     Max(mrprundetail.WIP)                   WIP
              from   tmrprun mrprun,
                     TMRPRUNDETAILS mrprundetail,
                     MGBPERIOD gbperiod,
                     MGBPERIODDETAIL gbperioddetail
              where  mrprun.mrprunid = mrprundetail.mrprunid
                     AND gbperiod.GBPERIODID = gbperioddetail.GBPERIODID
                     AND mrprundetail.requiredperiod >= gbperioddetail.SUBPERIODFROMDATE
                     AND mrprundetail.requiredperiod <= gbperioddetail.SUBPERIODTODATE
                     :replacefilter   
                     and  gbperiod.PERIODTYPE in (:periodtype)  
                     and mrprun.mrprunid=:mrprunid 
                     and mrprundetail.planskuid=-1
             group  by gbperioddetail.SUBPERIODNAME,
                        gbperioddetail.SUBPERIODFROMDATE,
                        gbperioddetail.SUBPERIODTODATE,
                        gbperioddetail.slno,
                        mrprundetail.planitemid,mrprundetail.planskuid
              having Sum(mrprundetail.TOTALGROSSREQUIREMENT) <> 0
                      OR Sum(mrprundetail.SCHEDULEDRECEIPTS) <> 0
                      OR Sum(mrprundetail.ALLOCATION) <> 0
                      OR Sum(mrprundetail.NETREQUIREMENT) <> 0
                      OR Sum(mrprundetail.PLANNEDORDERRECEIPTS) <> 0
                      OR Sum(mrprundetail.PLANNEDORDERRELEASES) <> 0
                      )ia,
             MITEM item
             LEFT OUTER JOIN mitemou itemou
               ON ( itemou.ITEMID = item.ITEMID
                    AND itemou.OUID = :ouid ),
             MUOM
      where  1 = 1
             AND ia.planitemid = item.ITEMID
             AND item.PURCHASEUOMID = muom.UOMID 
";
        /// <summary>
        /// Reads active document lines of planning-included transaction types that still have
        /// positive pending allocation of nature 0 or 1. It returns one row per line and schedule
        /// date. GoodQuantity is the summed pending quantity, because the subtracted
        /// ISNULL(SUM(0),0) is always 0. ScheduleQuantity clips CUM_Schedule minus RecdQty (actual
        /// minus pending) to between 0 and the line's own quantity. Example: schedules of 100 and
        /// 100 with 150 received give 0 and 50. Unscheduled lines get ScheduleDate '1800-01-01'.
        /// DetailSourceType is 1 for one fixed class id, otherwise 5, and :replacefield needs a
        /// leading "and".
        /// </summary>
        public const string GET_SALES_ORDER_LOAD = @"select  
            dtl.ItemId as ItemId,dtl.SKUID as SkuId,dtl.DocumentId as DocumentId,head.DOCUMENTNUMBER as DocumentNumber,head.DOCUMENTDATE as DocumentDate,
            (SUM(ISNULL( pendingalloc.PENDINGQUANTITY,0))-ISNULL(SUM(0),0)) as GoodQuantity,
    
         isnull(     sum(   case when ((CUM_Schedule - RecdQty) <= 0) then 0
          when ((CUM_Schedule - RecdQty) <= sch.ScheduleQuantity)  then CUM_Schedule-RecdQty else  sch.ScheduleQuantity  end ),0) - ISNULL(SUM(0),0) as ScheduleQuantity,

            dtl.PLANDELIVERYDATE as DeliveryDate,
             case when  sch.SCHEDULEDATE IS  null then '1800-01-01' else  sch.SCHEDULEDATE  end  as ScheduleDate,
           head.Partyid as PartyId ,head.AllocationId as AllocationId,dtl.ISFORECASTCONSUME  as ISForeCastConsume 
           ,case when class.BIZTRANSACTIONCLASSID=-1799999905 then 1 else 5 end as DetailSourceType 
  
          from
               TMMhead head,
               TMMDetail dtl 
               left outer join TMMSCHEDULE sch on(dtl.DOCUMENTDETAILID=sch.DOCUMENTDETAILID and dtl.DOCUMENTID=sch.DOCUMENTID)
          left outer join (
           Select 
           mmdetail.DOCUMENTDETAILID, mmdetail.DOCUMENTID,sch.MMSCHEDULEID,
           case when sch.ScheduleQuantity IS null then mmdetail.goodquantity  else  sch.ScheduleQuantity end as ScheduleQuantity,
          mmdetail.TransactionActualQuantity - pendingalloc.PendingQuantity as  RecdQty,
          (SELECT SUM(tmmschedule.ScheduleQuantity)  FROM TMMSCHEDULE tmmschedule WHERE (tmmschedule.documentdetailid=sch.documentdetailid and tmmschedule.slno<=sch.slno))  as CUM_Schedule
          From 
          TMMSCHEDULE sch,TmmDetail mmdetail,
--TALLOCATION alloc,
--VPENDINGALLOCATION pendingalloc 
TPENDINGALLOCATION pendingalloc  
          where sch.DOCUMENTDETAILID=mmdetail.DOCUMENTDETAILID
          and   sch.documentid=mmdetail.documentid       
         -- and mmdetail.DOCUMENTDETAILID=alloc.OBJECTID
      -- and mmdetail.DOCUMENTID=alloc.OBJECTHEADERID
       --   and alloc.AllocationId=pendingalloc.ALLOTEDALLOCATIONID
and mmdetail.DOCUMENTID=pendingalloc.OBJECTHEADERID
and mmdetail.DOCUMENTDETAILID=pendingalloc.OBJECTID
and pendingalloc.OBJECTHEADERTYPEID = -1899997952 
and pendingalloc.OBJECTTYPEID=-1899997854

          and pendingalloc.AllocationNature IN(1)
           and pendingalloc.PendingQuantity > 0       
          )runnningsch  on(runnningsch.MMSCHEDULEID=sch.MMSCHEDULEID)
       ,Mbiztransactiontype biztype,mitem item,MBIZTRANSACTION biztransaction,MBIZTRANSACTIONCLASS class
         --  ,TALLOCATION alloc,VPENDINGALLOCATION pendingalloc
,TPENDINGALLOCATION pendingalloc 
         where head.documentid=dtl.documentid and head.status=1--only Active
         and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
         and item.Itemid=dtl.itemid
         and biztype.BIZTRANSACTIONID=biztransaction.BIZTRANSACTIONID
         and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID
 
          and biztype.INCLUDEFORPLANNING=0 --only Include for planning Type should load
and dtl.DOCUMENTID=pendingalloc.OBJECTHEADERID
and dtl.DOCUMENTDETAILID=pendingalloc.OBJECTID
and pendingalloc.OBJECTHEADERTYPEID = -1899997952 
and pendingalloc.OBJECTTYPEID=-1899997854

       
     
          
          --and dtl.FORECASTCONSUMEDQUANTITY>0--Need to load all document either FORECASTCONSUMEDQUANTITY is 0 or Nonzero done by Jordan on 13 Oct 2022 after discussion with Morgan Sir

         and pendingalloc.AllocationNature IN(0,1)
         and pendingalloc.PendingQuantity > 0



         :replacefield

         GROUP BY  class.BIZTRANSACTIONCLASSID,dtl.ItemId ,dtl.SKUID ,dtl.DocumentId,head.DOCUMENTNUMBER,head.DOCUMENTDATE,dtl.PLANDELIVERYDATE,sch.SCHEDULEDATE ,head.Partyid ,head.AllocationId,dtl.ISFORECASTCONSUME,dtl.FORECASTCONSUMEDQUANTITY 
";
        /// <summary>
        /// Variant of GET_SALES_ORDER_LOAD that nets out quantity already planned. Existing
        /// MMASTERSCHEDULEDETAIL rows with SOURCETYPE 1, the value labelled SaleOrder elsewhere,
        /// for the same document and item are summed as PLANNEDQUANTITY. That sum is subtracted
        /// from both GoodQuantity and ScheduleQuantity. Example: 80 pending with 30 already planned
        /// gives GoodQuantity 50. Pending quantity is reached through TALLOCATION and
        /// VPENDINGALLOCATION via ALLOTEDALLOCATIONID, and only lines with ISFORECASTCONSUME above
        /// 0 are kept. Schedule clipping and the '1800-01-01' default date work as in the base
        /// query.
        /// </summary>
        public const string GET_SALES_ORDER_LOAD_SAFETY_STOCK_TIME = @"select  
            dtl.ItemId as ItemId,dtl.SKUID as SkuId,dtl.DocumentId as DocumentId,head.DOCUMENTNUMBER as DocumentNumber,head.DOCUMENTDATE as DocumentDate,
            (SUM(ISNULL( pendingalloc.PENDINGQUANTITY,0))-ISNULL(SUM(masterschdtl.PLANNEDQUANTITY),0)) as GoodQuantity,

            isnull(     sum(   case when ((CUM_Schedule - RecdQty) <= 0) then 0
            when ((CUM_Schedule - RecdQty) <= sch.ScheduleQuantity)  then CUM_Schedule-RecdQty else  sch.ScheduleQuantity  end ),0) - ISNULL(SUM(masterschdtl.PLANNEDQUANTITY),0) as ScheduleQuantity,

            dtl.PLANDELIVERYDATE as DeliveryDate,
                case when  sch.SCHEDULEDATE IS  null then '1800-01-01' else  sch.SCHEDULEDATE  end  as ScheduleDate,
            head.Partyid as PartyId ,head.AllocationId as AllocationId,dtl.ISFORECASTCONSUME  as ISForeCastConsume 
            ,case when class.BIZTRANSACTIONCLASSID=-1799999905 then 1 else 5 end as DetailSourceType 

        from
                TMMhead head,
                TMMDetail dtl 
                left outer join TMMSCHEDULE sch on(dtl.DOCUMENTDETAILID=sch.DOCUMENTDETAILID and dtl.DOCUMENTID=sch.DOCUMENTID)
            left outer join (
            Select 
            mmdetail.DOCUMENTDETAILID, mmdetail.DOCUMENTID,sch.MMSCHEDULEID,
            case when sch.ScheduleQuantity IS null then mmdetail.goodquantity  else  sch.ScheduleQuantity end as ScheduleQuantity,
            mmdetail.TransactionActualQuantity - pendingalloc.PendingQuantity as  RecdQty,
            (SELECT SUM(tmmschedule.ScheduleQuantity)  FROM TMMSCHEDULE tmmschedule WHERE (tmmschedule.documentdetailid=sch.documentdetailid and tmmschedule.slno<=sch.slno))  as CUM_Schedule
            From 
            TMMSCHEDULE sch,TmmDetail mmdetail,TALLOCATION alloc,VPENDINGALLOCATION pendingalloc
            where sch.DOCUMENTDETAILID=mmdetail.DOCUMENTDETAILID
            and   sch.documentid=mmdetail.documentid
            and mmdetail.DOCUMENTDETAILID=alloc.OBJECTID
            and mmdetail.DOCUMENTID=alloc.OBJECTHEADERID
            and alloc.AllocationId=pendingalloc.ALLOTEDALLOCATIONID
            and alloc.AllocationNature IN(1)
            and pendingalloc.PendingQuantity > 0
            )runnningsch  on(runnningsch.MMSCHEDULEID=sch.MMSCHEDULEID)
            left outer join MmasterscheduleDetail masterschdtl 
            on( masterschdtl.SOURCEOBJECTID=dtl.documentid and masterschdtl.SOURCEOBJECTTYPEID=-1899997952 and masterschdtl.SOURCETYPE=1 and masterschdtl.ITEMID=dtl.ITEMID),
            Mbiztransactiontype biztype,mitem item,MBIZTRANSACTION biztransaction,MBIZTRANSACTIONCLASS class
            ,TALLOCATION alloc,VPENDINGALLOCATION pendingalloc

        where head.documentid=dtl.documentid and head.status=1--only Active
        and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
        and item.Itemid=dtl.itemid
        and biztype.BIZTRANSACTIONID=biztransaction.BIZTRANSACTIONID
        and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID

        and biztype.INCLUDEFORPLANNING=0 --only Include for planning Type should load
        and dtl.DOCUMENTDETAILID=alloc.OBJECTID
        and dtl.DOCUMENTID=alloc.OBJECTHEADERID
            and alloc.AllocationId=pendingalloc.ALLOTEDALLOCATIONID
            and dtl.ISFORECASTCONSUME>0

        and alloc.AllocationNature IN(0,1)
        and pendingalloc.PendingQuantity > 0



        :replacefield
        GROUP BY class.BIZTRANSACTIONCLASSID,dtl.ItemId ,dtl.SKUID ,dtl.DocumentId,head.DOCUMENTNUMBER,head.DOCUMENTDATE,dtl.PLANDELIVERYDATE,sch.SCHEDULEDATE ,head.Partyid ,head.AllocationId,dtl.ISFORECASTCONSUME,dtl.FORECASTCONSUMEDQUANTITY 
";

        /// <summary>
        /// Adds :consumedqunatity to one forecast data row's CONSUMEDQUANTITY and sets FCSTATUS to
        /// 0. This keeps the row open, so the loaders, which require FCSTATUS 0 and a positive
        /// remainder, can still pick up what is left. Example: a quantity of 100 with 20 consumed,
        /// after adding 50, leaves 30 to load. The parameters must be bound under these exact
        /// names.
        /// </summary>
        public const string UPDATE_FORECASTSET = @"update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
        /// <summary>
        /// Finds the open forecast rows for one item, OU and forecast whose header has
        /// ISFORECASTCONSUME 0. For each row it returns the id and RemainingQuantity, which is
        /// Quantity minus CONSUMEDQUANTITY. Rows with nothing left or with an FCSTATUS other than 0
        /// are skipped, so a row drops out once UPDATE_FORECASTSET raises its consumption to its
        /// full quantity. The returned ids are the :id values UPDATE_FORECASTSET expects.
        /// </summary>
        public const string LODA_FORECASTSETDATA = @"Select a.FORECASTDATAID as Id,a.ItemId as ItemId, (a.Quantity-a.CONSUMEDQUANTITY)  as RemainingQuantity  
          From TFORECASTDATA a ,MForeCast b
          where 1=1
          and a.FORECASTID=b.FORECASTID 
          and a.ouid=:ouid
          and b.ISFORECASTCONSUME=0 
          and  (a.Quantity-a.CONSUMEDQUANTITY) >0 and a.FCSTATUS=0
          and ItemId=:itemid  and b.FORECASTID=:forecastid
";


        /// <summary>
        /// Copies the open rows of one forecast (:forcastid) for the OU into the schedule as
        /// SourceType 0 rows spanning FORECASTFROMDATE to FORECASTTODATE. Every quantity column
        /// holds the unconsumed remainder. Ids are :autoid plus ROW_NUMBER ordered by item, so
        /// :autoid+1 through :autoid+n must be unused, and rows of the same item are numbered in no
        /// fixed order. SLNO continues after the schedule's highest value, or starts at 1 on an
        /// empty schedule. Example: an existing maximum SLNO of 12 and three new rows give SLNO 13,
        /// 14 and 15.
        /// </summary>
        public const string GET_FORECAST_LOAD_TO_MASTERSCHEDULEDETAIL = @"insert into  MMASTERSCHEDULEDETAIL 
            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,
            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,
            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,
            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
                Select       
            (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,
            :masterscheduleid as MASTERSCHEDULEID,
            (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,
            b.ITEMID,
            b.SKUID,
            0  as SourceType,
            -1 as SourceObjectTypeid,
            -1 as SourceObjectid,
                b.FORECASTFROMDATE,
            b.FORECASTTODATE,
            1 as Days,
                b.QUANTITY-b.CONSUMEDQUANTITY as DailyQunatity,
                b.QUANTITY-b.CONSUMEDQUANTITY as TOTALQUANTITY,
                b.QUANTITY-b.CONSUMEDQUANTITY as PLANNEDQUANTITY,
                b.QUANTITY-b.CONSUMEDQUANTITY as BALANCEQUANTITY,
                b.PARTYID,
                b.ALLOCATIONID,
                b.TASKID,
                'Forecast',

                0 as RELIEF,
                b.CONSUMEDQUANTITY as CONSUMEDQUANTITY
                ,''  as REFERENCENUMBER,
                '1899-01-01' as REFERENCEDATE
            ,-1 as MRPRUNID
            ,:userid as CREATEDBYID
            ,getdate() as CREATEDON
            ,:userid as MODIFIEDBYID
            ,getdate() as MODIFIEDON

            from
            MFORECAST a,TFORECASTDATA b
            where 1=1 
            and b.ouid=:ouid
            and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0  
            and a.FORECASTID=:forcastid 
";

        /// <summary>
        /// Adds a SourceType 5 row dated today for each item of the OU on :masterplanmethod with
        /// ISMAKEORBUY 1 whose total stock is at or below both MINLEVEL and MAXLEVEL. The quantity
        /// is MAXLEVEL minus stock. Example: with min 20, max 100 and stock 15, every quantity
        /// column gets 85; stock of 25 is above the minimum and adds nothing. Stock is summed per
        /// OU and item from TSTOCKPOSITION through an inner join, so an item with no stock position
        /// row is never loaded. SKU, party, allocation and task are -1, and ids and SLNO follow the
        /// :autoid and max(SLNO) scheme.
        /// </summary>
        public const string GET_ITEM_LOAD_TO_MASTERSCHEDULEDETAIL = @"insert into  MMASTERSCHEDULEDETAIL 
              (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,
              DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,
              TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,
              MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
              Select   
               (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,
               :masterscheduleid as MASTERSCHEDULEID,
               (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,
                b.ITEMID,
                -1,
                5  as SourceType,
                -1 as SourceObjectTypeid,
                -1 as SourceObjectid
                ,cast(getdate() as date),
                cast(getdate() as date),
                1 as Days,
                 a.MAXLEVEL -b.quantity as DailyQunatity,
                 a.MAXLEVEL -b.quantity as TOTALQUANTITY,
                 a.MAXLEVEL -b.quantity as PLANNEDQUANTITY,
                 a.MAXLEVEL -b.quantity as BALANCEQUANTITY,
                -1 as PARTYID,
                -1 as ALLOCATIONID,
                -1 as TASKID,
              '' as Remarks,
                 0 as RELIEF,
                 0 as CONSUMEDQUANTITY
                 ,''  as REFERENCENUMBER,
                 '1899-01-01' as REFERENCEDATE
               ,-1 as MRPRUNID
                ,:userid as CREATEDBYID
               ,getdate() as CREATEDON
                ,:userid as MODIFIEDBYID
               ,getdate() as MODIFIEDON
                from
               MITEMOU  a,
              (select OUID , itemid ,SUM(quantity)quantity  from TSTOCKPOSITION group by OUID,ITEMID) b
               where 1=1
                and a.ouid=:ouid
                and a.OUID=b.OUID
                and a.ITEMID=b.ITEMID
                and a.MINLEVEL>=b.quantity
                and a.MAXLEVEL>=b.quantity
                and a.ISMAKEORBUY=1
                and a.MASTERPLANMETHOD=:masterplanmethod--Min/max 
";
        /// <summary>
        /// Closes all open rows of one forecast by setting CONSUMEDQUANTITY to QUANTITY and
        /// FCSTATUS to 1. Every forecast loader requires FCSTATUS 0 and a positive remainder, so
        /// closed rows are not loaded again. Running it twice changes nothing, because the second
        /// run finds no rows with FCSTATUS 0.
        /// </summary>
        public const string UPDATE_FORECAST_CONSUMED_QUANTITY = @" UPDATE TFORECASTDATA set CONSUMEDQUANTITY=QUANTITY,FCSTATUS=1 WHERE FORECASTID=:forcastid and FCSTATUS=0 
";
        /// <summary>
        /// Sets FCSTATUS to 1 on the open rows of one forecast but leaves CONSUMEDQUANTITY
        /// untouched. The recorded consumption is kept, while the loaders still skip these rows on
        /// status alone.
        /// </summary>
        public const string UPDATE_FORECAST_CONSUMED_QUANTITY_IN_CASE_OF_SALE_ORDER = @" UPDATE TFORECASTDATA set FCSTATUS=1 WHERE FORECASTID=:forcastid and FCSTATUS=0
";

        /// <summary>
        /// Loads open rows of every forecast for the OU as SourceType 0 rows, with no :forcastid
        /// filter. Both dates are FORECASTTODATE. Daily, total and planned quantity carry the full
        /// QUANTITY, while only BALANCEQUANTITY holds the remainder. Example: a quantity of 100
        /// with 30 consumed gives total 100 and balance 70, where
        /// GET_FORECAST_LOAD_TO_MASTERSCHEDULEDETAIL writes 70 in every column. Ids and SLNO follow
        /// the :autoid plus ROW_NUMBER and max(SLNO) scheme.
        /// </summary>
        public const string GET_FORECAST_LOAD_TO_MASTERSCHEDULEDETAIL_NEW = @"insert into  MMASTERSCHEDULEDETAIL 
            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,
            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,
            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,
            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)

                Select
            (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,
            :masterscheduleid as MASTERSCHEDULEID,
            (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,
            b.ITEMID,
            b.SKUID,
            0  as SourceType,
            -1 as SourceObjectTypeid,
            -1 as SourceObjectid,
            b.FORECASTTODATE,
            b.FORECASTTODATE,
            1 as Days,
                b.QUANTITY as DailyQunatity,
                b.QUANTITY as TOTALQUANTITY,
                b.QUANTITY as PLANNEDQUANTITY,
                b.QUANTITY-b.CONSUMEDQUANTITY as BALANCEQUANTITY,
                b.PARTYID,
                b.ALLOCATIONID,
                b.TASKID,
                'Forecast',
                0 as RELIEF,
                b.CONSUMEDQUANTITY as CONSUMEDQUANTITY
                ,''  as REFERENCENUMBER,
                '1899-01-01' as REFERENCEDATE
            ,-1 as MRPRUNID
            ,:userid as CREATEDBYID
            ,getdate() as CREATEDON
            ,:userid as MODIFIEDBYID
            ,getdate() as MODIFIEDON

            from
            MFORECAST a,TFORECASTDATA b
            where 1=1 
            and b.ouid=:ouid
            and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0 
";
        /// <summary>
        /// Counts the rows GET_FORECAST_LOAD_TO_MASTERSCHEDULEDETAIL_NEW inserts for :ouid, using
        /// the same tables and filters. With no forecast id filter, the count can exceed what the
        /// single-forecast loader inserts.
        /// </summary>
        public const string GET_FORECAST_LOAD_TO_MASTERSCHEDULEDETAIL_COUNT = @"Select
                Count(*)
                from
                MFORECAST a,TFORECASTDATA b
                where 1=1 
                and b.ouid=:ouid
                and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0 
";

        /// <summary>
        /// Purpose of this  is to count all total number of minmax  based on more than zero stock and  qunatuty created after applying those manadatory field present into Masterschedule
        /// </summary>
        public const string GET_ITEM_LOAD_TO_MASTERSCHEDULEDETAIL_COUNT = @"Select   
              COUNT(*)
              from
              MITEMOU  a,
             (select OUID , itemid ,SUM(quantity)quantity  from TSTOCKPOSITION group by OUID,ITEMID) b
              where 1=1
               and a.ouid=:ouid
               and a.OUID=b.OUID
               and a.ITEMID=b.ITEMID
               and a.MINLEVEL>=b.quantity
               and a.MAXLEVEL>=b.quantity
               and a.ISMAKEORBUY=1
               and a.MASTERPLANMETHOD=:masterplanmethod 
";
        /// <summary>
        /// Counts the items GET_SAFETYSTOCK_ITEM_LOAD_TO_MASTERSCHEDULEDETAIL adds. These are items
        /// of the OU with SAFETYSTOCKMETHOD 0 and positive SAFETYDAYS that have at least one
        /// MITEMSTOCK row in a store of the schedule's OU. The subquery is DISTINCT on item, so an
        /// item stocked in several stores is counted once.
        /// </summary>
        public const string GET_SAFETYSTOCK_ITEM_LOAD_TO_MASTERSCHEDULEDETAIL_COUNT = @"Select
                Count(*)
                from
                MitemOu a ,
                (select 
                distinct a.ITEMID 
                from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c 
                where a.STOREID=b.STOREID 
                and b.OUID=c.OUID 
                and c.MASTERSCHEDULEID=:masterscheduleid) b
                where 1=1 
                and a.ouid=:ouid
                and a.ITEMID=b.ITEMID 
                and a.SAFETYSTOCKMETHOD=0 
                and a.SAFETYDAYS>0 
";
        /// <summary>
        /// Adds one SourceType 6 row dated today per item selected as in the safety-stock count,
        /// putting SAFETYDAYS directly into every quantity column. This matches how the MRP working
        /// report reads SAFETYDAYS under method 0. Example: SAFETYDAYS of 25 yields total, planned
        /// and balance of 25. The store subquery only decides which items count as stocked and is
        /// joined on item alone. SKU, party, allocation and task are -1, and ids and SLNO follow
        /// the :autoid and max(SLNO) scheme.
        /// </summary>
        public const string GET_SAFETYSTOCK_ITEM_LOAD_TO_MASTERSCHEDULEDETAIL = @"insert into  MMASTERSCHEDULEDETAIL 
            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,
            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,
            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,
            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)

           Select 
           (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,
            :masterscheduleid as MASTERSCHEDULEID,
           (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,
            a.ITEMID,
             -1  as SKUID,  
            6  as SourceType,
            -1 as SourceObjectTypeid,
            -1 as SourceObjectid,
            CONVERT (DATE, GETDATE()),
            CONVERT (DATE, GETDATE()),
            1 as Days,
              a.SAFETYDAYS as DailyQunatity,
            a.SAFETYDAYS as TOTALQUANTITY,
            a.SAFETYDAYS as PLANNEDQUANTITY,
            a.SAFETYDAYS as BALANCEQUANTITY,
             -1 as PARTYID,
             -1 as ALLOCATIONID,
            - 1 as TASKID,
              'Saftey Stock',
             0 as RELIEF,
             0  as CONSUMEDQUANTITY
             ,''  as REFERENCENUMBER,
             '1899-01-01' as REFERENCEDATE
           ,-1 as MRPRUNID
           ,:userid as CREATEDBYID
           ,getdate() as CREATEDON
           ,:userid as MODIFIEDBYID
           ,getdate() as MODIFIEDON

            from
           MITEMOU a,

           (select 
          distinct a.ITEMID 
          from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c 
          where a.STOREID=b.STOREID 
          and b.OUID=c.OUID 
          and c.MASTERSCHEDULEID=:masterscheduleid) b

           where 1=1 
            and a.ouid=:ouid
           and a.ITEMID=b.ITEMID 
           and a.SAFETYSTOCKMETHOD=0
           and a.SAFETYDAYS>0  
";

        /// <summary>
        /// Returns every MasterScheduleDetail entity when nothing is appended. Any narrowing comes
        /// from "and" conditions added after the "where 1=1" tail.
        /// </summary>
        public const string GET_MASTERSCHEDULEDETAIL_LIST = @"Select  
               masterscheduledetail  
           from   
               MasterScheduleDetail masterscheduledetail
           where  
               1=1   
";

        #endregion Get Query

        /// <summary>
        /// Purpose of this  is to get all raw material  & rawmaterial qty Based on Pass Param => itemid, porqunatity
        /// </summary>
        public const string GET_RAWMATERIAL_ITEM = @"select 
          itemou.RawMaterialItem.Id as RawMaterialItemId, itemou.RawMaterialSKU.Id as RawMaterialSKUId,(itemou.RawMaterialQuantity*:porquantity) as RawMaterialQuantity,itemou.Id as ItemId,itemou.Item.Name as ItemName  
          from ItemOU itemou 
          where 1=1
          and itemou.OU.Id=:ouid
           and itemou.Id=:itemid  
";
        /// <summary>
        /// For one child item (:itemid) in one OU, finds the nesting plans that list it. It returns
        /// the sheet item, sheet SKU and sheet weight, the child's quantity and weight, and the
        /// BomType 5 ItemOU row pointing at the plan. It also returns the sheet item's name from
        /// the sheet's own ItemOU row in the same OU. A plan with several BomType 5 ItemOU rows in
        /// the OU returns one row per such row. A sheet item without an ItemOU row in that OU drops
        /// the plan entirely.
        /// </summary>
        public const string GET_NESTINGPLAN_ITEM = @"Select a.SheetItem.Id as SheetItemId,a.SheetSKU.Id as SheetSkuId,a.SheetWeight as SheetWeight,b.Item.Id as ChildItemId,b.SKU.Id as ChildSkuId,b.Quantity as ChildQuantity,b.Weight as ChildWeight,d.Item.Id as ItemId,d.Item.Name as ItemName,e.Item.Name as ChildParentItemName                 
              from  
          NestingPlan a ,NestingPlanDetail b,ItemOU d,ItemOU e 
          where a.Id=b.NestingPlan.Id 
          and a.Id=d.NestingPlan.Id 
          and e.Item.Id= a.SheetItem.Id 
          and d.BomType=5 
          and d.OU.Id=e.OU.Id
          and d.OU.Id=:ouid
          and b.Item.Id=:itemid  
";
        #region Update Query
        /// <summary>
        /// Deletes the schedule's rows with MRPRUNID -1, the value every loader here writes, so a
        /// reload starts without previously loaded rows. Rows carrying a real run id stay. Because
        /// of those surviving rows, a later loader's max(SLNO) numbering continues after them.
        /// </summary>
        public const string DELETE_MASTERSCHEDULEDETAIL = "Delete From MMASTERSCHEDULEDETAIL where MASTERSCHEDULEID=:masterscheduleid and MRPRUNID=-1";

        //Note:when ever Mrp run delet from tmrp header and detail this query need to run
        public const string UPDATE_TMMDETAIL_FORECASTCONSUMEDQUANTITY = @"UPDATE TMMDETAIL 
          SET    FORECASTCONSUMEDQUANTITY = 0 
          WHERE  ISFORECASTCONSUME = 0 
			 AND DOCUMENTID IN(SELECT DOCUMENTID 
			   FROM   TMMHEAD 
				 WHERE  DOCUMENTID IN (SELECT SOURCEOBJECTID
					 FROM   MMASTERSCHEDULEDETAIL a,
						TFORECASTDATA b,
						MFORECAST c
						WHERE  a.MASTERSCHEDULEID =:masterscheduleid
						AND a.ITEMID = b.ITEMID
						AND b.FORECASTID = c.FORECASTID
						AND c.ISFORECASTCONSUME = 0
						AND SOURCEOBJECTTYPEID = -1899997952))  
";

        //Note:when ever Mrp run delet from tmrp header and detail this query need to run for date from date to and fcstuatus as well
        public const string UPDATE_TFORECASTDATA_FORECASTCONSUMEDQUANTITY = @"update
            TFORECASTDATA

            set 
            TFORECASTDATA.CONSUMEDQUANTITY=0
            from 
            (
            Select  b.itemid,A.FORECASTID
            from 
            MFORECAST a,TFORECASTDATA b,MMASTERSCHEDULEDETAIL c,TMMDETAIL d
            where 1=1
            and a.FORECASTID=b.FORECASTID
            and b.ITEMID=c.ITEMID
            and a.ISFORECASTCONSUME=0
            and b.ITEMID=d.ITEMID
            and d.ISFORECASTCONSUME=0
            and c.SOURCEOBJECTTYPEID= -1899997952
            and c.SOURCEOBJECTID=d.documentid
            and c.MASTERSCHEDULEID=:masterscheduleid
            group by b.itemid,A.FORECASTID)sub,MFORECAST forecast
            where 1=1
            and sub.FORECASTID=TFORECASTDATA.FORECASTID
            and forecast.FORECASTID=TFORECASTDATA.FORECASTID
            and forecast.ISFORECASTCONSUME=0
            and sub.ITEMID=TFORECASTDATA.ITEMID 
";

        #endregion Update Query



        //Note: master scheduled detail
        public const string MASTER_SCHEDULE_DETAIL_GET_BASED_ON_MASTERSCHEDULE = @"select 
            a.ITEMID as ItemId,a.ITEMCODE as ItemCode,a.ITEMNAME as ItemName,a.SKUID as SKUId,a.SKUCODE as SKUCode,a.SKUNAME as SKUName,
            SUM(case when a.SOURCETYPE=0 then a.Balance else 0 end) ForeCastQuantity,
            SUM(case when a.SOURCETYPE=1 then a.Balance else 0 end) SaleOrderQuantity,
            SUM(case when a.SOURCETYPE=6 then a.Balance else 0 end) SafetyQuantity,
            SUM(case when a.SOURCETYPE=7 then a.Balance else 0 end) WorkOrderDemandQuantity,
            SUM(case when a.SOURCETYPE in(2,3,4,5,7) then a.Balance else 0 end) OtherQuantity,
            SUM(case when a.SOURCETYPE in(0,1,2,3,4,5,6,7) then a.Balance else 0 end) TotalQuantity

            from
            (select distinct 
            a.ITEMID,
            b.ITEMCODE,
            b.ITEMNAME, 
            a.SKUID, 
            c.SKUCODE,
            c.SKUNAME ,
            a.SOURCETYPE, 
            SUM(BALANCEQUANTITY)  Balance
            from MMASTERSCHEDULEDETAIL a, MITEM b, MSKU c
            where a.ITEMID=b.ITEMID 
            and a.SKUID =c.SKUID 
            and a.MASTERSCHEDULEID =:masterscheduleid 
            and a.MRPRUNID=-1  --added by jordan for redmine point 13658 
            group by a.ITEMID,b.ITEMCODE,
            b.ITEMNAME,a.SKUID,c.SKUCODE,
            c.SKUNAME , a.SOURCETYPE
            )a 
            group by a.ITEMID,a.ITEMCODE,a.ITEMNAME,a.SKUID,a.SKUCODE,a.SKUNAME 
            order by a.ITEMCODE  
";

        /// <summary>
        /// Counts pending vwallocation rows for the OU using the same conditions as
        /// GET_WORKORDER_DEMAND_LOAD_TO_MASTERSCHEDULEDETAIL. These are: active status, nature 1,
        /// type 0, output type 0, one fixed transaction class id, planning-included types, and
        /// positive pending quantity. The effective date, the schedule date or else the pending
        /// date, must be no later than the current date and time. COUNT(a.ALLOCATIONID) skips null
        /// ids. The left join to vMMSCHEDULE yields one row per schedule line, so an allocation
        /// with three lines counts three times, as in the insert.
        /// </summary>
        public const string GET_WORKORDER_DEMAND_LOAD_TO_MASTERSCHEDULEDETAIL_COUNT = @"SELECT
                COUNT(a.ALLOCATIONID)

            FROM   vwallocation a
                    LEFT OUTER JOIN vMMSCHEDULE S ON (A.objectid = S.DOCUMENTDETAILID  AND a.objecttypeid = -1899997854 ),
                    tpendingallocation b,
                    mbiztransactiontype c
            WHERE 1=1 
                
            and a.allocationid = b.allotedallocationid
            AND a.AllocationNature IN ( 1 )--  Only Stock
            AND a.ALLOCATIONTYPE IN ( 0 ) -- Only New
            AND a.biztransactiontypeid = c.biztransactiontypeid
            and (a.OutputType = 0) and (c.BIZTRANSACTIONCLASSID in( -1399999916))
            AND c.INCLUDEFORPLANNING = 0 --only Include for planning Type should load

            and a.status in (1)    
            and b.PENDINGQUANTITY>0
            --filter
            --and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= (select max(DATETO) from Mmasterscheduledetail where mrprunid=-1)   --todate
            and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= getdate()   --todate
            AND a.ouid = :ouid   
";
        /// <summary>
        /// Inserts one SourceType 7 row dated today per matching allocation and schedule line,
        /// computing the same value for all four quantity columns. The value is the cumulative
        /// schedule (or the allocation quantity when unscheduled) minus the received part (Quantity
        /// minus PendingQuantity), clipped to between 0 and that line's schedule quantity. Example:
        /// quantity 100 and pending 40 with no schedule gives 100-60=40. Schedules of 50 and 50
        /// with 60 received give 0 and 40. The remark joins the document number with its date in
        /// CONVERT style 106, which is day, month name and four-digit year.
        /// </summary>
        public const string GET_WORKORDER_DEMAND_LOAD_TO_MASTERSCHEDULEDETAIL = @"insert into  MMASTERSCHEDULEDETAIL 
            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,
            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,
            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,
            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
            SELECT
            (:autoid+ROW_NUMBER () OVER(ORDER BY a.itemid,a.skuid ))         as MASTERSCHEDULEDETAILID,
            :masterscheduleid as MASTERSCHEDULEID,
            (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY a.itemid,a.skuid )) as SLNO,
            a.ITEMID,       
            a.skuid  as SKUID,  
                7  as SourceType,
            -1899997569 as SourceObjectTypeid,
            -1 as SourceObjectid,
            CONVERT (DATE, GETDATE()),
            CONVERT (DATE, GETDATE()),
            1 as Days,      
            (CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0
                WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )
                ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END
                                    END)  as DailyQunatity,
            (CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0
                WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )
                ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END
                                        END)  as TOTALQUANTITY,
            (CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0
                WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )
                ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END
                                        END)  as PLANNEDQUANTITY,
            (CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0
                WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )
                ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END
                                        END)  as BALANCEQUANTITY,
                -1 as PARTYID,
                -1 as ALLOCATIONID,
            - 1 as TASKID,
                'WOD For WONO '+ a.DOCUMENTNUMBER +' and WorkOrderDate'+ convert(NVARCHAR,a.documentDate,106) ,
                0 as RELIEF,
                0  as CONSUMEDQUANTITY
                ,''  as REFERENCENUMBER,
                '1899-01-01' as REFERENCEDATE
            ,-1 as MRPRUNID
            ,:userid as CREATEDBYID
            ,getdate() as CREATEDON
            ,:userid as MODIFIEDBYID
            ,getdate() as MODIFIEDON
            FROM   vwallocation a
                    LEFT OUTER JOIN vMMSCHEDULE S ON (A.objectid = S.DOCUMENTDETAILID  AND a.objecttypeid = -1899997854 ),
                    tpendingallocation b,
                    mbiztransactiontype c
            WHERE 1=1 
                -- and  a.itemid =-1899997564
            and a.allocationid = b.allotedallocationid
            AND a.AllocationNature IN ( 1 )--  Only Stock
            AND a.ALLOCATIONTYPE IN ( 0 ) -- Only New
            AND a.biztransactiontypeid = c.biztransactiontypeid
            and (a.OutputType = 0) and (c.BIZTRANSACTIONCLASSID in( -1399999916))--- Input Type and Wo Class
            AND c.INCLUDEFORPLANNING = 0 --only Include for planning Type should load      
            and a.status=1 --only active
            -- and a.status in (0,1)    -- to be checked?
            --filter
            --and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= (select max(DATETO) from Mmasterscheduledetail where mrprunid=-1)  --todate
            and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= getdate()  --todate
            and b.PENDINGQUANTITY>0

            AND a.ouid = :ouid 
";


        /// <summary>
        /// Lists master schedules with their OU code and name, joined on OUID. The where clause
        /// already holds a condition, so appended filters must begin with "and". A schedule whose
        /// OUID has no organization unit row is left out.
        /// </summary>
        public const string GET_MASTER_SCHEDULE_LIST_REPORT = @"select 
          mastersch.MASTERSCHEDULEID as MasterScheduleId,
          mastersch.MASTERSCHEDULECODE as MasterScheduleCode,
          mastersch.MASTERSCHEDULENAME as MasterScheduleName,
          OU.OUID as OuId, 
          OU.ORGANIZATIONUNITCODE as OUCode, 
          OU.ORGANIZATIONUNITNAME as OUName
          from 
          MMASTERSCHEDULE mastersch,
          MORGANIZATIONUNIT OU 

          where 
           mastersch.OUID=OU.OUID 
";

        /// <summary>
        /// Counts pending-allocation rows for indent material of TYPEOFDATA 0 in the OU, using the
        /// same joins and filters as INSERT_INDENT_MATERIAL_PENDING_QUNATITY_IN_MDS. The filter is
        /// PENDINGQUANTITY &lt;&gt; 0, so negative pending quantities are counted too. An indent
        /// whose party branch is missing from MPARTYBRANCH is left out.
        /// </summary>
        public const string INSERT_INDENT_MATERIAL_PENDING_QUNATITY_IN_MDS_COUNT = @"select 
        count(*)
        from
        TINDENTMATERIAL A, TPENDINGALLOCATION B , TINDENTDETAIL C, TINDENT D,MPARTYBRANCH E
        WHERE 1=1
        AND A.INDENTMATERIALID=B.OBJECTID
        AND B.OBJECTTYPEID= -1899997494
        AND A.INDENTDETAILID= C.INDENTDETAILID
        AND C.INDENTID= D.INDENTID
        AND A.TYPEOFDATA= 0
        AND D.PARTYBRANCHID= E.PARTYBRANCHID
        AND B.PENDINGQUANTITY<>0
        and d.ouid=:ouid";

        /// <summary>
        /// Inserts one row per counted indent-material pending row, dated on the indent date. The
        /// pending quantity goes into all four quantity columns, the party comes from the branch,
        /// and the indent number and date become the reference. SLNO is ROW_NUMBER alone, so it
        /// starts at 1 on every run instead of following the schedule's highest existing SLNO. Ids
        /// still come from :autoid plus the same ROW_NUMBER. Example: with :autoid 500 and three
        /// pending rows, ids are 501 to 503 and SLNO runs 1 to 3.
        /// </summary>
        public const string INSERT_INDENT_MATERIAL_PENDING_QUNATITY_IN_MDS = @"INSERT INTO MMasterscheduledetail(MASTERSCHEDULEDETAILID,
        MASTERSCHEDULEID,
        SLNO,
        ITEMID,
        SKUID,
        SOURCETYPE,
        SOURCEOBJECTTYPEID,
        SOURCEOBJECTID,
        DATEFROM,
        DATETO,
        DAYS,
        DAILYQUANTITY,
        TOTALQUANTITY,
        PLANNEDQUANTITY,
        BALANCEQUANTITY,
        PARTYID,
        ALLOCATIONID,
        TASKID,
        REMARKS,
        RELIEF,
        CONSUMEDQUANTITY,
        REFERENCENUMBER,
        REFERENCEDATE,
        MRPRUNID,
        CREATEDBYID,
        CREATEDON,
        MODIFIEDBYID,
        MODIFIEDON)

        select 

        :autoid+ ROW_NUMBER()  OVER(ORDER BY A.INDENTMATERIALID) MASTERSCHEDULEDETAILID,
        :masterscheduleid MASTERSCHEDULEID,
        ROW_NUMBER()  OVER(ORDER BY A.INDENTMATERIALID) SLNO,
        A.ITEMID,
        A.SKUID,
        7 SOURCETYPE,--WO DEMAND
        -1 SOURCEOBJECTTYPEID,
        -1 SOURCEOBJECTID,
        D.INDENTDATE DATEFROM,
        D.INDENTDATE DATETO,
        1 AS DAYS,
        B.PENDINGQUANTITY DAILYQUANTITY,
        B.PENDINGQUANTITY TOTALQUANTITY,
        B.PENDINGQUANTITY PLANNEDQUANTITY,
        B.PENDINGQUANTITY BALANCEQUANTITY,
        E.PARTYID PARTYID,
        -1 ALLOCATIONID,
        -1 TASKID,
        'LOADED FROM INDENTMATERIAL' REMARKS,
        0  RELIEF,
        0 CONSUMEDQUANTITY,
        D.INDENTNUMBER REFERENCENUMBER,
        D.INDENTDATE REFERENCEDATE,
        -1 MRPRUNID,
        :userid CREATEDBYID,
        GETDATE() CREATEDON,
        :userid MODIFIEDBYID,
        GETDATE()  MODIFIEDON
        from
        TINDENTMATERIAL A, TPENDINGALLOCATION B , TINDENTDETAIL C, TINDENT D,MPARTYBRANCH E
        WHERE 1=1
        AND A.INDENTMATERIALID=B.OBJECTID
        AND B.OBJECTTYPEID= -1899997494
        AND A.INDENTDETAILID= C.INDENTDETAILID
        AND C.INDENTID= D.INDENTID
        AND A.TYPEOFDATA= 0
        AND D.PARTYBRANCHID= E.PARTYBRANCHID
        AND B.PENDINGQUANTITY<>0
        and d.ouid=:ouid";


        #endregion Query
    }
}
