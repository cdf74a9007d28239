/*
 * Collects query strings for forecast data: lookups of unlocked forecast rows by forecast,
 * organization unit, item and SKU; an item's lot size and lead time per organization unit; a
 * detailed report with a matching row count; a per-sub-period summary; and the versions recorded
 * for a forecast. The first three are object queries over mapped entities, and the rest are native
 * SQL against the forecast and master tables. The report and count queries share the same tables
 * and join conditions, so a count taken with the same extra filters equals the number of report
 * rows.
 */
using System;
using System.Linq;



namespace TalraVia.Query.MM
{
    // Purpose              : To create equeries for fore cast data master.

    public class ForeCastDataQueryBuilder
    {


        #region GET_FORECASTDATA_ITEM


        /// <summary>
        /// Returns item and SKU identity for each unlocked row (FcStatus 0, shown as Unlock in the
        /// report) of one forecast and organization unit. Because the forecast data Id is among the
        /// selected columns, distinct does not merge rows that share an item and SKU.
        /// </summary>
        public const string FORECASTDATA_ITEM = @"select distinct 
                forecastdata.Item.Id as ItemId,forecastdata.Item.Code as ItemCode, forecastdata.Item.Name as ItemName,
                forecastdata.SKU.Id as SKUId,forecastdata.SKU.Code as SKUCode, forecastdata.SKU.Name as SKUName,forecastdata.Id as ForeCastDataId,forecastdata.ForeCast.Id as ForeCastId,forecastdata.OU.Id as OUId
            from 
                ForeCastData forecastdata 
            where 1=1 
                and forecastdata.ForeCast.Id= :forecastid 
                and forecastdata.OU.Id= :ouid  and forecastdata.FcStatus=0 
";

        #endregion

        #region GET_FORECASTDATA_FORECASTDATA_BASED_ON_ITEM_SKU

        /// <summary>
        /// Loads whole forecast data entities for one forecast, item, SKU and organization unit;
        /// rows with FcStatus other than 0 are never returned.
        /// </summary>
        public const string FORECASTDATA_BASED_ON_ITEM_SKU = @"select  
                forecastdata 
            from 
                ForeCastData forecastdata 
            where 1=1 
                and forecastdata.ForeCast.Id= :forecastid  
                and forecastdata.Item.Id= :itemid  
                and forecastdata.SKU.Id= :skuid  
                and forecastdata.OU.Id= :ouid  and forecastdata.FcStatus=0
";

        #endregion

        #region GET_FORECASTDATA_ITEM_OU

        /// <summary>
        /// Returns no row when the item has no ItemOU record for that organization unit.
        /// </summary>
        public const string FORECASTDATA_ITEM_OU = @"select  
                itemou.LotSize as LotSize, itemou.LeadTime as LeadTime   
            from 
                ItemOU itemou 
            where 1=1 
                and itemou.Item.Id= :itemid  
                and itemou.OU.Id= :ouid 
";

        #endregion
                
        #region GET_FORECASTDATA_REPORT

        /// <summary>
        /// Every table is inner-joined, so a forecast row is reported only if each referenced id,
        /// including ones set to -1, finds a row in its master table. Type picks the most specific
        /// level set: ItemId is tested first, then category, then subcategory, so a row with item 5
        /// and category 3 shows I, and a row with all three at -1 shows an empty string. PeriodType
        /// 0, 1 and 2 map to D, W and M; FcStatus 0 maps to Unlock, any other value to Lock. UOM
        /// comes from the item's purchase unit.
        /// </summary>
        public const string FORECASTDATA_REPORT = @"select 
                a.FORECASTDATAID as ForeCastId, 
                a.FCVERSION    as FCVersion, 
                case when a.FCSTATUS=0 then 'Unlock' else 'Lock' End as FCStatus, 
                f.FORECASTCODE as ForeCastCode, 
                f.FORECASTNAME as ForeCastName, 
                a.STOREID as StoreId, 
                s.STORECODE as StoreCode, 
                s.STORENAME as StoreName, 
                a.ITEMID as ItemId, 
                b.ITEMCODE as ItemCode, 
                b.ITEMNAME as ItemName, 
                b.LOWESTLEVELINBOM as LowestLevelInBOM, 
                b.IsMakeOrBuy as IsMakeOrBuy, 
                a.SKUID as SKUId, 
                k.SKUCODE as SKUCode, 
                k.SKUNAME as SKUName, 
                a.CATEGORYID as CategoryId, 
                c.ITEMCATEGORYCODE as CategoryCode, 
                c.ITEMCATEGORYNAME as CategoryName, 
                d.ITEMSUBCATEGORYID as SubCategoryId, 
                d.ITEMSUBCATEGORYCODE as SubCategoryCode, 
                d.ITEMSUBCATEGORYNAME as SubCategoryName, 
                a.FORECASTFROMDATE as ForeCastDataFromDate, 
                a.FORECASTTODATE  as ForeCastDataToDate, 
                a.QUANTITY as ForeCastDataQuantity, 
                a.CONFIDENCEPERCENT as ForeCastDataConfidencePercent, 
                a.REMARKS as ForeCastDataRemarks, 
                a.CONSUMEDQUANTITY as ForeCastDataConsumedQuantity, 
                m.ALLOCATIONID as AllocationId, 
                m.ALLOCATIONname as AllocationName, 
                m.ALLOCATIONSHORTNAME as AllocationShortName, 
                a.taskid as TaskId, 
                t.TASKNAME as TaskName, 
                t.TASKNUMBER as TaskNumber, 
                case when a.PERIODTYPE =0 then 'D'  
                    when a.PERIODTYPE =1 then 'W'  
                    when a.PERIODTYPE =2 then 'M' 
                    else '' END as ForeCastDataPeriodType, 
                case when a.ITEMID <>-1 then 'I' 
                    when a.CATEGORYID <>-1 then 'C'
                    when a.SUBCATEGORYID <>-1 then 'S' 
                    else '' END as Type, 
                u.UOMCODE as UOMCode, 
                u.UOMID as UOMId, 
                p.PARTYID as PartyId, 
                p.PARTYCODE as PartyCode, 
                p.PARTYNAME as PartyName	 
            from  
                TFORECASTDATA a,mitem b,MITEMCATEGORY c,MITEMSUBCATEGORY d, 
                MSTORE s,msku k,MFORECAST f,MALLOCATION m,TTASK t,MUOM u,MPARTY p 
            where a.FORECASTID =f.FORECASTID  
                and a.ITEMID =b.ITEMID 
                and a.SKUID =k.SKUID  
                and a.ALLOCATIONID =m.ALLOCATIONID  
                and a.CATEGORYID =c.ITEMCATEGORYID  
                and a.SUBCATEGORYID =d.ITEMSUBCATEGORYID  
                and a.STOREID =s.STOREID  
                and a.TASKID =t.TASKID  
                and b.PURCHASEUOMID =u.UOMID      
                and a.PARTYID =p.PARTYID    
";


        #endregion

        #region GET_FORECASTDATA_REPORT_COUNT

        /// <summary>
        /// With every join inner, rows the report drops are not counted either.
        /// </summary>
        public const string FORECASTDATA_REPORT_COUNT = @"select 
            count(FORECASTDATAID)
            from  
                TFORECASTDATA a,mitem b,MITEMCATEGORY c,MITEMSUBCATEGORY d, 
                MSTORE s,msku k,MFORECAST f,MALLOCATION m,TTASK t,MUOM u,MPARTY p 
            where a.FORECASTID =f.FORECASTID  
                and a.ITEMID =b.ITEMID 
                and a.SKUID =k.SKUID  
                and a.ALLOCATIONID =m.ALLOCATIONID  
                and a.CATEGORYID =c.ITEMCATEGORYID  
                and a.SUBCATEGORYID =d.ITEMSUBCATEGORYID  
                and a.STOREID =s.STOREID  
                and a.TASKID =t.TASKID  
                and b.PURCHASEUOMID =u.UOMID      
                and a.PARTYID =p.PARTYID    
";


        #endregion


        #region ForeCastDataSummaryPeriodicReport

        /// <summary>
        /// A forecast row is placed in a global period and a sub-period only when its whole from/to
        /// range lies inside each. For example, a forecast for days 5 to 10 falls in a sub-period
        /// covering days 1 to 15, while one for days 10 to 20 straddles sub-periods 1–15 and 16–31,
        /// matches neither and is left out. Quantity, confidence percent and consumed quantity are
        /// summed, so confidence percentages are added rather than averaged.
        /// </summary>
        public const string FORECASTDATA_SUMMARY_PERIODIC_REPORT = @"select 
                   a.ITEMID                  AS ItemId,
                   b.ITEMCODE                AS ItemCode,
                   b.ITEMNAME                AS ItemName,
                   b.LOWESTLEVELINBOM        AS LowestLevelInBOM,
                   b.IsMakeOrBuy             AS IsMakeOrBuy,
                   a.SKUID                   AS SKUId,
                   k.SKUCODE                 AS SKUCode,
                   k.SKUNAME                 AS SKUName,
                   q.subperiodname           AS SubPeriodName,
                   q.subperiodfromdate       AS SubPeriodDate,
                   Sum (a.QUANTITY)          AS ForeCastDataQuantity,
                   Sum (a.CONFIDENCEPERCENT) AS ForeCastDataConfidencePercent,
                   Sum (a.CONSUMEDQUANTITY)  AS ForeCastDataConsumedQuantity,
                   u.UOMCODE                 AS UOMCode,
                   u.UOMID                   AS UOMId
            from   TFORECASTDATA a,
                   mitem b,
                   msku k,
                   MFORECAST f,
                   MUOM u,
                   mgbperiod P,
                   mgbperioddetail Q
            where  a.FORECASTID = f.FORECASTID
                   and a.ITEMID = b.ITEMID
                   and a.SKUID = k.SKUID
                   and b.PURCHASEUOMID = u.UOMID
                   and p.gbperiodfromdate <= a.FORECASTFROMDATE
                   and p.gbperiodtodate >= a.FORECASTTODATE
                   and p.gbperiodid = q.gbperiodid
                   and q.subperiodfromdate <= a.FORECASTFROMDATE
                   and q.subperiodtodate >= a.FORECASTTODATE  
";
        #endregion


        #region GetSelectListPickListForeCastVersion

        /// <summary>
        /// Lists each version number once, in ascending order, for the forecast given by
        /// :forecastid; the join with MFORECAST keeps only versions whose forecast master row
        /// exists.
        /// </summary>
        public const string FORECAST_SELECTLIT_VERSION = @"select
                    distinct b.FCVERSION  as FcVersion
            from 
                MFORECAST a ,TFORECASTDATA b 
            where a.FORECASTID=b.FORECASTID
                and b.ForecastId=:forecastid order by   b.FCVERSION asc 
";
        #endregion




    }
}
