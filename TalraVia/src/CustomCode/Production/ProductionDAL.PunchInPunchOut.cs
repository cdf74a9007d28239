/*
 * Builds a report of production resource sessions and their stoppages from hand-written SQL,
 * joining employee, machine, resource, indent, item and SKU data. Filters are added by
 * PunchInOutCriteria twice: first the request criteria, then the user's own criteria. In detail
 * mode, a paged row query and an unpaged totals query run on a lazy-loading session. The totals
 * are copied onto every row, and minute values are formatted with MinutesIntoTime. In count mode,
 * only a count query runs, and its result is returned as a single DTO carrying NumberOfRecords.
 */
#region NameSpaces and Compilerdirectives
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Production;

#endregion

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {

        /// <summary>
        /// Count selects the mode; FirstNumber and MaxResult only affect the detail query, and the
        /// count path ignores them.
        /// </summary>
        public List<PunchInPunchOutDTO> PunchInPunchOut(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Starts as null so the catch block can tell whether the session was created before it
            // tries to close it.
            IGenericLazyLoadingFrameDAL ObjLazyNh = null;
            ICommonFunctionFrameDAL ObjCommonFunctionDAL = new CommonFunctionFrameDAL();
            // Used only by the count branch, through TotalCountSql.
            IGenericFrameDAL Obj = new GenericNhibernateFrameDAL();
            try
            {
                ObjLazyNh = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,false);
                // sql1 stays empty in count mode, yet it still passes through PunchInOutCriteria
                // below without being executed.
                string sql = "";
                string sql1 = "";
                if (Count == false)
                {
                    // Type, Id, Code and Name take the first id that is not -1, in the order
                    // resourceid, machineid, EmployeeID; e.g. resourceid -1 and machineid 7 give
                    // Type 'M', Id 7 and the machine's code. Times are minutes of the day, so
                    // STARTTIME 545 becomes '9:5', with no zero padding. Stoppages are joined
                    // without summing, so a session with three stoppages yields three rows, each
                    // repeating the per-session sum as TotalStoppage. mresource and mmachine are
                    // inner-joined by id, so a row with id -1 appears only if those tables hold a
                    // -1 row.
                    sql = @"select distinct
                    a.PRODUCTIONRESOURCEID    as ProductionResourceId,
                    CASE
                            WHEN a.resourceid<> -1 THEN 'R' 
                            WHEN a.machineid<> -1 THEN 'M' 
                            WHEN a.EmployeeID<> -1 THEN 'E' 
                            ELSE 'O' 
                    END Type,
                    CASE
                                           WHEN a.resourceid<> -1 THEN a.resourceid
                                           WHEN a.machineid<> -1 THEN a.machineid
                                           WHEN a.EmployeeID<> -1 THEN a.EmployeeID
                                           ELSE -1 
                    END Id,

                    CASE
                                   WHEN a.resourceid<> -1 THEN r.resourcecode
                                   WHEN a.machineid<> -1 THEN m.machinecode
                                   WHEN a.EmployeeID<> -1 THEN b.employeecode
                                   ELSE 'None' 
                    END Code,
                    CASE
                           WHEN a.resourceid<> -1 THEN r.resourcename
                           WHEN a.machineid<> -1 THEN m.machinename
                           WHEN a.EmployeeID<> -1 THEN b.employeename
                           ELSE 'None' 
                    END Name,
                    b.EMPLOYEECODE AS EmployeeCode,
                    b.EMPLOYEENAME AS EmployeeName,
                    d.INDENTID          as IndentId,
                    e.INDENTNUMBER AS IndentNumber,
                    e.INDENTDATE AS IndentDate,
                    a.STARTDATE AS ResourceStartDate,
                    a.ENDDATE AS ResourceEndDate,
                    cast (a.STARTTIME/60 as varchar) + ':' +cast(a.STARTTIME%60 as varchar)    AS ResourceStartTime,
                    cast(a.ENDTIME / 60 as varchar)+':'+cast(a.ENDTIME%60 as varchar)            AS ResourceEndTime,
                    item.itemcode AS ItemCode,
                    item.itemname AS ItemName,
                    c.ITEMID as ItemId,
                    c.SKUID as SKUId,
                    sku.SKUCODE as SKUCode,
                    sku.SKUNAME as SKUName,
                    a.DURATION AS ResourceDuration,
                    f.STOPPAGEDURATION AS StoppageDuration,
                    f.REMARKS AS StoppageRemarks,
                    f.STARTTIME AS StoppageStartTime,
                    f.ENDTIME AS StoppageEndTime,
                    isnull(ff.Stoppage,0)                as TotalStoppage,
                    reason.REASONNAME as Reason
                 from
                    tproductionresource a
                    left outer join tproduction p on(a.productionid= p.productionid)
                    left outer join TPRODUCTIONSTOPPAGE f on(a.productionresourceid= f.productionresourceid)
                    left outer join(select sum (ff.STOPPAGEDURATION) as Stoppage, ff.productionresourceid as Id from  TPRODUCTIONSTOPPAGE ff group by ff.productionresourceid) ff on ff.id=f.PRODUCTIONRESOURCEID
                    left outer join MREASON reason on(f.STOPPAGEREASONID = reason.REASONID),
                    MEMPLOYEE b,
                    mresource r,
                    mmachine m,
                    TPRODUCTIONDETAIL c,
                    TINDENTDETAIL d,
                    TINDENT e,
                    MITEM item,
                    msku sku
                where
                    a.EMPLOYEEID=b.EMPLOYEEID
                    and a.machineid=m.machineid
                    and a.resourceid=r.resourceid
                    and a.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID
                    and c.INDENTDETAILID =d.INDENTDETAILID
                    and d.INDENTID =e.INDENTID
                    and item.ITEMID=c.ITEMID
                    and sku.SKUID =c.SKUID 
";

                    // Totals query shown on every page. It has no join to mresource or mmachine
                    // and no distinct-per-row columns, so it sums over every matching row
                    // regardless of paging. Stoppages are joined already summed per session, so
                    // each session adds its DURATION once to TotalResourceDuration.
                    sql1 = @"select distinct
                sum (a.DURATION)                 AS TotalResourceDuration,
                sum(isnull(f.STOPPAGEDURATION,0) ) as FinalTotalStoppage
             from 
                tproductionresource a
                left outer join tproduction p on(a.productionid=p.productionid)
                left outer join (select fs.productionresourceid, sum(fs.STOPPAGEDURATION) as STOPPAGEDURATION, min(fs.STOPPAGEREASONID) as STOPPAGEREASONID from TPRODUCTIONSTOPPAGE fs group by fs.productionresourceid) f on(a.productionresourceid=f.productionresourceid)
                left outer join (select sum (ff.STOPPAGEDURATION) as Stoppage,ff.productionresourceid as Id from  TPRODUCTIONSTOPPAGE ff group by ff.productionresourceid) ff on ff.id=f.PRODUCTIONRESOURCEID
                left outer join MREASON reason on(f.STOPPAGEREASONID =reason.REASONID ),
                MEMPLOYEE    b,             
                TPRODUCTIONDETAIL c,
                TINDENTDETAIL d,
                TINDENT e,
                MITEM item,   
                msku sku  
            where  1=1
                and a.EMPLOYEEID=b.EMPLOYEEID                 
                and a.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID
                and c.INDENTDETAILID =d.INDENTDETAILID
                and d.INDENTID =e.INDENTID       
                and item.ITEMID=c.ITEMID
                and sku.SKUID =c.SKUID 
                --and f.STOPPAGEDURATION is not null 
";
                }
                else
                {
                    // Counts joined rows that have an INDENTID, as a single aggregate row; it uses
                    // the same aliases as the other queries so the shared criteria map still
                    // applies.
                    sql = @"select distinct
            count(d.INDENTID)          as IndentId
            from 
                tproductionresource a
                left outer join tproduction p on(a.productionid=p.productionid)
                left outer join TPRODUCTIONSTOPPAGE f on(a.productionresourceid=f.productionresourceid)
                left outer join (select sum (ff.STOPPAGEDURATION) as Stoppage,ff.productionresourceid as Id from  TPRODUCTIONSTOPPAGE ff group by ff.productionresourceid) ff on ff.id=f.PRODUCTIONRESOURCEID
                left outer join MREASON reason on(f.STOPPAGEREASONID =reason.REASONID ),
                MEMPLOYEE    b,
                TPRODUCTIONDETAIL c,
                TINDENTDETAIL d,
                TINDENT e,
                MITEM item,   
                msku sku  
            where 1=1 
                and a.EMPLOYEEID=b.EMPLOYEEID 
                and a.PRODUCTIONDETAILID =c.PRODUCTIONDETAILID
                and c.INDENTDETAILID =d.INDENTDETAILID
                and d.INDENTID =e.INDENTID
                and item.ITEMID=c.ITEMID
                and sku.SKUID =c.SKUID 
";
                }

                // Criteria must be applied before ORDER BY is appended, so that conditions land in
                // the WHERE part; a null criteria object leaves the SQL unchanged.
                sql = PunchInOutCriteria(sql, CriteriaDTO, LoginDTO);
                sql = PunchInOutCriteria(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The totals query gets the same filters so its sums cover the same filtered
                // sessions as the detail rows.
                sql1 = PunchInOutCriteria(sql1, CriteriaDTO, LoginDTO);
                sql1 = PunchInOutCriteria(sql1, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (Count == false)
                {

                    // Sorting by start date, then indent number, gives the paged query a fixed
                    // order, so pages do not overlap.
                    sql = sql + "order by    a.STARTDATE,e.INDENTNUMBER ";

                }

                if (Count == false)
                {
                    // Only this query is paged, by FirstNumber and MaxResult.
                    List<PunchInPunchOutDTO> Resource = ObjLazyNh.ExceuteSelectQuery<PunchInPunchOutDTO>(sql, LoginDTO, FirstNumber, MaxResult);

                    // The aggregate query yields at most one row, which is read as index 0 below.
                    List<PunchInPunchOutDTO> ResourceSecondTable = ObjLazyNh.ExceuteSelectQuery<PunchInPunchOutDTO>(sql1, LoginDTO, -1, -1);
                    for (int i = 0; i < Resource.Count; i++)
                    {
                        // If the totals query returns nothing, the total fields keep their DTO
                        // defaults on every row.
                        if (ResourceSecondTable.Count > 0)
                        {
                            // Every row on the page carries the same grand totals, for all
                            // filtered sessions and not just this page.
                            Resource[i].TotalResourceDuration = ResourceSecondTable[0].TotalResourceDuration;
                            Resource[i].FinalTotalStoppage = ResourceSecondTable[0].FinalTotalStoppage;
                        }
                    }

                    for (int i = 0; i < Resource.Count; i++)
                    {
                        // Each raw minute value is converted to int and formatted by
                        // MinutesIntoTime into the matching Call property; the raw numeric
                        // properties are left as they were.
                        Resource[i].CallResourceDuration = ObjCommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(Resource[i].ResourceDuration));
                        Resource[i].CallStoppageDuration = ObjCommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(Resource[i].StoppageDuration));
                        // Stoppage start and end are minutes of the day, formatted the same way as
                        // durations.
                        Resource[i].CallStoppageStartTime = ObjCommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(Resource[i].StoppageStartTime));
                        Resource[i].CallStoppageEndTime = ObjCommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(Resource[i].StoppageEndTime));
                        Resource[i].CallTotalStoppage = ObjCommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(Resource[i].TotalStoppage));
                        // Totals are formatted here, so this loop must run after the copy loop
                        // above.
                        Resource[i].CallTotalResourceDuration = ObjCommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(Resource[i].TotalResourceDuration));
                        Resource[i].CallFinalTotalStoppage = ObjCommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(Resource[i].FinalTotalStoppage));
                    }

                    // Closes the session on the detail path before returning.
                    ObjLazyNh.CloseConnection();
                    return Resource;
                }
                else
                {
                    // The returned list holds one DTO whose only meaningful field is
                    // NumberOfRecords.
                    List<PunchInPunchOutDTO> ResourceList = new List<PunchInPunchOutDTO>();
                    PunchInPunchOutDTO Resource = new PunchInPunchOutDTO();

                    int Total = Obj.TotalCountSql(sql, LoginDTO, true);
                    Resource.NumberOfRecords = Total;
                    ResourceList.Add(Resource);
                    return ResourceList;
                }
            }
            catch (Exception Ex)
            {
                // The session can still be null if its constructor threw, hence the check before
                // closing.
                if (ObjLazyNh!=null)
                    ObjLazyNh.CloseConnection();
                // Rethrows after closing the connection, so callers still see the failure.
                throw Ex;
            }
            finally
            {
                // Only drops references; the detail connection was already closed above or in the
                // catch.
                ObjLazyNh = null;
                ObjCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Maps criteria keys to SQL expressions and passes them to ApplyCriteria; returns the SQL
        /// unchanged when CriteriaDTO is null. The expressions use only aliases a, b, e, p and
        /// item, which all three queries define. A new key that pointed to r or m would only work
        /// in the detail query.
        /// </summary>
        public string PunchInOutCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL Obj1 = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFrom and PeriodTo both map to p.productiondate, which comes from a
                    // left join, so the two bounds filter the same column. ResourceNature uses the
                    // same precedence as the Type column: e.g. resourceid -1 and machineid 7 give
                    // '1', matching Type 'M'.
                    string[,] ParamDetails ={
                                          {"IndentId","e.INDENTID"},
                                          {"EmployeeId","a.EmployeeId"},
                                          {"ItemId","item.ItemId"},
                                          {"OUId","e.OUID"},
                                          {"PeriodFrom","p.productiondate"},
                                          {"PeriodTo","p.productiondate"},
                                          {"DepartmentId","b.departmentid"},
                                          {"MachineId","a.machineid"},
                                          {"ResourceTypeId","a.ResourceTypeId"},
                                          {"ResourceNature","CASE  WHEN a.resourceid <> -1 THEN '0' " +
                                                                   " WHEN a.machineid <> -1 THEN '1' " +
                                                                   "WHEN a.EmployeeID <> -1 THEN '2' " +
                                                                   "ELSE '3' END"},
                                          {"ResourceId","a.ResourceId"}
            };
                    // The result of ApplyCriteria replaces sql; only keys listed in ParamDetails
                    // are mapped to columns.
                    sql = Obj1.ApplyCriteria(sql, ParamDetails, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                // Any failure while building the criteria is rethrown to the caller, so
                // PunchInPunchOut's catch closes its session.
                throw Ex;
            }
            finally
            {
                // Only drops the helper reference.
                Obj1 = null;
            }
        }



    }
}
