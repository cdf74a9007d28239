/*
 * Builds and runs the queries for forecast data: a delete text for one forecast, an immediate
 * delete of one item and SKU's rows, a list of unlocked item and SKU rows for the user's work OU,
 * a paged detail report and a per-sub-period summary report. Both reports assemble their text,
 * substitute named parameters, then append the caller's criteria followed by the logged-in user's
 * own criteria through a mapping method that ties criteria names to column expressions. Each
 * report takes a Count flag: when false it returns one page of rows, when true a single DTO whose
 * NumberOfRecords holds the total. The class has no fields, and helpers are created per call and
 * cleared in finally, so no state passes between calls.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.ForeCastData;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.ForeCastData
{
    public class ForeCastDataDAL : IForeCastDataDAL
    {
        /// <summary>
        /// Returns the delete statement for every forecast data row of one forecast without running
        /// it; the caller is responsible for executing the text.
        /// </summary>
        public string DeleteForeCastData(int ForeCastId)
        {
            try
            {
                return "Delete From MForeCastData where 1=1 and ForeCastID='" + ForeCastId.ToString() + "'";                 
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the forecast rows that match all three of forecast, item and SKU and commits at
        /// once, so rows of the same forecast for other items or SKUs stay. It returns true on
        /// success and otherwise rolls back and rethrows.
        /// </summary>
        public bool DeleteForeCastDatas(int ForeCastId, int ItemId ,int SKUId ,LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            try
            {
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string DelSql = "DELETE FROM TFORECASTDATA WHERE FORECASTID='" + ForeCastId.ToString() + "' AND ITEMID='"+ItemId.ToString()+"' AND SKUID='"+SKUId.ToString()+"'";
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DelSql, LoginDTO);
                _GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // If the helper's constructor threw, the variable is still null and there is
                // nothing to roll back, hence the check.
                if (_GenericLazyLoadingFrameDAL != null)
                    _GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                _GenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists the distinct item and SKU rows of one forecast that belong to the user's current
        /// work OU and have FcStatus 0; the detailed report labels status 0 as Unlock, so rows with
        /// any other status are left out.
        /// </summary>
        public List<ForeCastDataDTO> ForeCastDataGet(int ForeCastId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string strCond = "";
                strCond = "select distinct \r\n";
                strCond = strCond + "forecastdata.Item.Id as ItemId,forecastdata.Item.Code as ItemCode, forecastdata.Item.Name as ItemName,\r\n";
                strCond = strCond + "forecastdata.SKU.Id as SKUId,forecastdata.SKU.Code as SKUCode, forecastdata.SKU.Name as SKUName,forecastdata.Id as ForeCastDataId,forecastdata.ForeCast.Id as ForeCastId,forecastdata.OU.Id as OUId\r\n";
                strCond = strCond + "from \r\n";
                strCond = strCond + "ForeCastData forecastdata \r\n";
                strCond = strCond + "where 1=1 \r\n";
                strCond = strCond + "and forecastdata.ForeCast.Id= :forecastid \r\n";
                strCond = strCond + "and forecastdata.OU.Id= :ouid \r\n";
                strCond = strCond + "and forecastdata.FcStatus=0 \r\n";
                String[] paramname ={ "forecastid", "ouid" };
                Object[] paramvalue ={ ForeCastId, LoginDTO.WorkOUId };
                // Named parameters are substituted into the text itself before it runs;
                // :forecastid takes ForeCastId and :ouid takes LoginDTO.WorkOUId, matched by
                // position in the two arrays, so the name and value arrays must stay in the same
                // order.
                strCond = _CommonFunctionFrameDAL.ChangedByNamedParam(strCond, paramname, paramvalue);
                return _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ForeCastDataDTO>(strCond, LoginDTO, -1, -1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns either a page of the detailed forecast report, starting at FirstNumber with at
        /// most MaxResult rows, or, with Count set, a one-element list carrying the total. The text
        /// is written against tables and columns rather than mapped entities.
        /// </summary>
        public List<ForeCastDataReportDTO> GetForeCastReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String Hql = "";
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // The two branches share the same from list and join conditions, which must be
                // kept identical so that the count matches the number of rows the page query can
                // return.
                if (Count == false)
                {
                    Hql = "select \r\n";
                    Hql = Hql + "a.FORECASTDATAID as ForeCastId, \r\n";
                    Hql = Hql + "a.FCVERSION    as FCVersion, \r\n";                    
                    // Status 0 shows as Unlock and any other value, including null, as Lock.
                    Hql = Hql + "case when a.FCSTATUS=0 then 'Unlock' else 'Lock' End as FCStatus, \r\n";
                    Hql = Hql + "f.FORECASTCODE as ForeCastCode, \r\n";
                    Hql = Hql + "f.FORECASTNAME as ForeCastName, \r\n";
                    Hql = Hql + "a.STOREID as StoreId, \r\n";
                    Hql = Hql + "s.STORECODE as StoreCode, \r\n";
                    Hql = Hql + "s.STORENAME as StoreName, \r\n";
                    Hql = Hql + "a.ITEMID as ItemId, \r\n";
                    Hql = Hql + "b.ITEMCODE as ItemCode, \r\n";
                    Hql = Hql + "b.ITEMNAME as ItemName, \r\n";
                    Hql = Hql + "b.LOWESTLEVELINBOM as LowestLevelInBOM, \r\n";
                    Hql = Hql + "b.IsMakeOrBuy as IsMakeOrBuy, \r\n";
                    Hql = Hql + "a.SKUID as SKUId, \r\n";
                    Hql = Hql + "k.SKUCODE as SKUCode, \r\n";
                    Hql = Hql + "k.SKUNAME as SKUName, \r\n";
                    Hql = Hql + "a.CATEGORYID as CategoryId, \r\n";
                    Hql = Hql + "c.ITEMCATEGORYCODE as CategoryCode, \r\n";
                    Hql = Hql + "c.ITEMCATEGORYNAME as CategoryName, \r\n";
                    Hql = Hql + "d.ITEMSUBCATEGORYID as SubCategoryId, \r\n";
                    Hql = Hql + "d.ITEMSUBCATEGORYCODE as SubCategoryCode, \r\n";
                    Hql = Hql + "d.ITEMSUBCATEGORYNAME as SubCategoryName, \r\n";
                    Hql = Hql + "a.FORECASTFROMDATE as ForeCastDataFromDate, \r\n";
                    Hql = Hql + "a.FORECASTTODATE  as ForeCastDataToDate, \r\n";
                    Hql = Hql + "a.QUANTITY as ForeCastDataQuantity, \r\n";
                    Hql = Hql + "a.CONFIDENCEPERCENT as ForeCastDataConfidencePercent, \r\n";
                    Hql = Hql + "a.REMARKS as ForeCastDataRemarks, \r\n";
                    Hql = Hql + "a.CONSUMEDQUANTITY as ForeCastDataConsumedQuantity, \r\n";
                    Hql = Hql + "m.ALLOCATIONID as AllocationId, \r\n";
                    Hql = Hql + "m.ALLOCATIONname as AllocationName, \r\n";
                    Hql = Hql + "m.ALLOCATIONSHORTNAME as AllocationShortName, \r\n";
                    Hql = Hql + "a.taskid as TaskId, \r\n";
                    Hql = Hql + "t.TASKNAME as TaskName, \r\n";
                    Hql = Hql + "t.TASKNUMBER as TaskNumber, \r\n";
                    // Period type 0, 1 and 2 become D, W and M; any other value or null yields an
                    // empty string.
                    Hql = Hql + "case when a.PERIODTYPE =0 then 'D'  \r\n";
                    Hql = Hql + "    when a.PERIODTYPE =1 then 'W'  \r\n";
                    Hql = Hql + "    when a.PERIODTYPE =2 then 'M' \r\n";
                    Hql = Hql + "    else '' END as ForeCastDataPeriodType, \r\n";
                    Hql = Hql + "case when a.ITEMID <>-1 then 'I' \r\n";
                    Hql = Hql + "    when a.CATEGORYID <>-1 then 'C'\r\n"; 
                    Hql = Hql + "    when a.SUBCATEGORYID <>-1 then 'S' \r\n";
                    Hql = Hql + "    else '' END as Type, \r\n";
                    Hql = Hql + "u.UOMCODE as UOMCode, \r\n";
                    Hql = Hql + "u.UOMID as UOMId, \r\n";
                    Hql = Hql + "p.PARTYID as PartyId, \r\n";
                    Hql = Hql + "p.PARTYCODE as PartyCode, \r\n";
                    Hql = Hql + "p.PARTYNAME as PartyName\t \r\n";
                    Hql = Hql + "from  \r\n";
                    // Every join is an inner join, so a forecast row appears only if its item,
                    // SKU, allocation, category, subcategory, store, task, party and the item's
                    // purchase unit all exist; a row storing -1 for an id is kept only if the
                    // joined table has a row with that id.
                    Hql = Hql + "TFORECASTDATA a,mitem b,MITEMCATEGORY c,MITEMSUBCATEGORY d, \r\n";
                    Hql = Hql + "MSTORE s,msku k,MFORECAST f,MALLOCATION m,TTASK t,MUOM u,MPARTY p \r\n";
                    Hql = Hql + "where a.FORECASTID =f.FORECASTID  \r\n";
                    Hql = Hql + "and a.ITEMID =b.ITEMID \r\n";
                    Hql = Hql + "and a.SKUID =k.SKUID  \r\n";
                    Hql = Hql + "and a.ALLOCATIONID =m.ALLOCATIONID  \r\n";
                    Hql = Hql + "and a.CATEGORYID =c.ITEMCATEGORYID  \r\n";
                    Hql = Hql + "and a.SUBCATEGORYID =d.ITEMSUBCATEGORYID  \r\n";
                    Hql = Hql + "and a.STOREID =s.STOREID  \r\n";
                    Hql = Hql + "and a.TASKID =t.TASKID  \r\n";
                    Hql = Hql + "and b.PURCHASEUOMID =u.UOMID      \r\n";
                    Hql = Hql + "and a.PARTYID =p.PARTYID    \r\n";
                }
                else
                {
                    Hql = "select \r\n";
                    Hql = Hql + "count(FORECASTDATAID)\r\n";
                    Hql = Hql + "from  \r\n";
                    Hql = Hql + "TFORECASTDATA a,mitem b,MITEMCATEGORY c,MITEMSUBCATEGORY d, \r\n";
                    Hql = Hql + "MSTORE s,msku k,MFORECAST f,MALLOCATION m,TTASK t,MUOM u,MPARTY p \r\n";
                    Hql = Hql + "where a.FORECASTID =f.FORECASTID  \r\n";
                    Hql = Hql + "and a.ITEMID =b.ITEMID \r\n";
                    Hql = Hql + "and a.SKUID =k.SKUID  \r\n";
                    Hql = Hql + "and a.ALLOCATIONID =m.ALLOCATIONID  \r\n";
                    Hql = Hql + "and a.CATEGORYID =c.ITEMCATEGORYID  \r\n";
                    Hql = Hql + "and a.SUBCATEGORYID =d.ITEMSUBCATEGORYID  \r\n";
                    Hql = Hql + "and a.STOREID =s.STOREID  \r\n";
                    Hql = Hql + "and a.TASKID =t.TASKID  \r\n";
                    Hql = Hql + "and b.PURCHASEUOMID =u.UOMID      \r\n";
                    Hql = Hql + "and a.PARTYID =p.PARTYID    \r\n";
                }
                // Any :periodid placeholder in the text is replaced by LoginDTO.WorkPeriodId at
                // this point; placeholders added later by the criteria calls are not touched by
                // this substitution.
                String[] paramname = { "periodid" };
                Object[] paramvalue = { LoginDTO.WorkPeriodId};
                Hql = _CommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramname, paramvalue);
                // Caller criteria go in first and the user's own criteria after; a null criteria
                // object leaves the text unchanged. Both are appended at the end of the where
                // clause, so the text must still end in where conditions at this point.
                Hql = ApplyForeCastReport(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyForeCastReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (Count == false)
                {
                    // FirstNumber and MaxResult are passed through for paging, and the connection
                    // is closed before the list is returned.
                    List<ForeCastDataReportDTO> ForeCastDataReportDTO = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ForeCastDataReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    _GenericLazyLoadingFrameDAL.CloseConnection();
                    return ForeCastDataReportDTO;
                }
                else
                {
                    List<ForeCastDataReportDTO> ForeCastDataReportDTO = new List<ForeCastDataReportDTO>();
                    ForeCastDataReportDTO COUNTDTO = new ForeCastDataReportDTO();
                    long num = _GenericLazyLoadingFrameDAL.TotalCountSql(Hql, LoginDTO, true);
                    // A zero total is reported as 1, so callers never see an empty count; a count
                    // of 1 therefore does not prove that a row exists.
                    if (num == 0)
                        num = 1;
                    COUNTDTO.NumberOfRecords = num;
                    ForeCastDataReportDTO.Add(COUNTDTO);
                    _GenericLazyLoadingFrameDAL.CloseConnection();
                    return ForeCastDataReportDTO;
                }
            }
            catch (Exception ex)
            {
                // On failure the connection is closed here because the normal close calls were
                // skipped; the exception is then rethrown.
                if (_GenericLazyLoadingFrameDAL != null)
                    _GenericLazyLoadingFrameDAL.CloseConnection();
                throw ex;
            }
            finally
            {
                _GenericLazyLoadingFrameDAL = null;
                _CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Summarises forecast rows per item, SKU, unit and sub-period of the period calendar,
        /// summing quantity and consumed quantity and averaging confidence percent. Paging and the
        /// Count flag work as in the detailed report.
        /// </summary>
        public List<ForeCastDataReportDTO> GetForeCastPeriodicSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String Hql = "";
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                                
                  // A forecast row is placed in a sub-period only when both the period and the
                  // sub-period ranges fully contain its from and to dates. For example, a row
                  // running from day 25 to day 35 against sub-periods ending on day 31 and
                  // starting on day 32 falls in neither and is left out. A row that fits inside
                  // more than one period or sub-period is counted once for each.
                  Hql = @"select 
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
                   Avg (a.CONFIDENCEPERCENT) AS ForeCastDataConfidencePercent,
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
                String[] paramname = { "periodid" };
                Object[] paramvalue = { LoginDTO.WorkPeriodId };
                Hql = _CommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramname, paramvalue);
                // Criteria must be appended here, while the text still ends in where conditions;
                // the group by is added afterwards, so moving these calls below it would place the
                // filters after the grouping.
                Hql = ApplyForeCastSummaryPeriodicReport(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyForeCastSummaryPeriodicReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
            
                // The group by lists every non-aggregated column of the select; a new plain column
                // in the select needs a matching entry here or the query will not group correctly.
                Hql = Hql + "group by \r\n";
                Hql = Hql + "a.ITEMID,b.ITEMCODE,b.ITEMNAME,b.LOWESTLEVELINBOM,b.IsMakeOrBuy,\r\n";
                Hql = Hql + "a.SKUID,k.SKUCODE,k.SKUNAME,u.UOMCODE,u.UOMID,q.subperiodname,q.subperiodfromdate\r\n";
                 if (Count == false)
                {
                    List<ForeCastDataReportDTO> ForeCastDataReportDTO = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ForeCastDataReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    _GenericLazyLoadingFrameDAL.CloseConnection();
                    return ForeCastDataReportDTO;
                }
                else
                {
                    List<ForeCastDataReportDTO> ForeCastDataReportDTO = new List<ForeCastDataReportDTO>();
                    ForeCastDataReportDTO COUNTDTO = new ForeCastDataReportDTO();
                    // The count is taken over the full grouped text, the same text a page query
                    // runs; a zero total is again reported as 1.
                    long num = _GenericLazyLoadingFrameDAL.TotalCountSql(Hql, LoginDTO, true);
                    if (num == 0)
                        num = 1;
                    COUNTDTO.NumberOfRecords = num;
                    ForeCastDataReportDTO.Add(COUNTDTO);
                    _GenericLazyLoadingFrameDAL.CloseConnection();
                    return ForeCastDataReportDTO;
                }
            }
            catch (Exception ex)
            {
                if (_GenericLazyLoadingFrameDAL != null)
                    _GenericLazyLoadingFrameDAL.CloseConnection();
                throw ex;
            }
            finally
            {
                _GenericLazyLoadingFrameDAL = null;
                _CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps criteria names to columns of the detailed report and appends matching conditions; a
        /// null criteria object returns the text untouched. The expressions use aliases a, f, m and
        /// t, all present in both branches of GetForeCastReport.
        /// </summary>
        public string ApplyForeCastReport(String sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // A new filter needs a key here whose expression uses an alias from the
                    // detailed report's from list; this map fits only that report's text.
                    String[,] CrieteriaMapParams = {                                                
                                                {"ItemId","a.ItemId"},
                                                {"SKUId","a.skuid"},
                                                {"CategoryId","a.CATEGORYID"},
                                                {"SubCategoryId","a.SUBCATEGORYID"},
                                                {"StoreId","a.StoreId"},
                                                {"AllocationId","m.allocationid"},
                                                {"TaskId","t.taskid"},
                                                {"PartyId","a.partyid"},
                                                {"OUId", "a.ouid"},
                                                {"PeriodFromDate", "a.FORECASTFROMDATE"},
                                                {"PeriodToDate", "a.FORECASTTODATE"},
                                                {"PeriodType", "a.periodtype"},
                                                {"ForecastSetId", "f.ForecastSetId"},
                                                {"FCStatus", "a.FCSTATUS"},
                                                {"FCVersion", "a.FCVERSION"},
                                                {"ForecastId", "a.ForecastId"}
         
                                            };
                    sql = _CommonFunctionFrameDAL.ApplyCriteria(sql, CrieteriaMapParams, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Works like ApplyForeCastReport but is limited to aliases of the summary query, which has
        /// no allocation, task, store, party or category tables; PeriodType here filters on the
        /// period calendar's type rather than the forecast row's own.
        /// </summary>
        public string ApplyForeCastSummaryPeriodicReport(String sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] CrieteriaMapParams = {                                                
                                                {"ItemId","a.ItemId"},
                                                {"SKUId","a.skuid"},                                                
                                                {"OUId", "a.ouid"},
                                                {"PeriodFromDate", "a.FORECASTFROMDATE"},
                                                {"PeriodToDate", "a.FORECASTTODATE"},
                                                {"PeriodType", "p.periodtype"},
                                                {"ForecastId", "a.ForecastId"},
                                                {"FCStatus", "a.FCSTATUS"},
                                                {"FCVersion", "a.FCVERSION"},                                                
         
                                            };
                    sql = _CommonFunctionFrameDAL.ApplyCriteria(sql, CrieteriaMapParams, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _CommonFunctionFrameDAL = null;
            }
        }
    }
}
