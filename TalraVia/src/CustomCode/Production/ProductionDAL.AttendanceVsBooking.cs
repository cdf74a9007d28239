/*
 * Produces an attendance-versus-booking report that sets each employee's attendance, overtime,
 * time slips, production bookings, task bookings and stoppages for a date period side by side.
 * GetAttendanceVSBookingReport reads the first criteria section and passes list values through
 * ToSqlIdList, which keeps only whole numbers. It collects the results as SQL fragments, one per
 * subquery, and picks a raw SQL text by view type (per employee or per employee per day) and by
 * the Count flag. The fragments are then substituted into named placeholders. In page mode the
 * method runs a paged detail query and an unpaged totals query through the lazy-loading NHibernate
 * DAL, copies the totals onto the rows and formats durations as text. In count mode it returns a
 * single DTO holding the row count.
 */
namespace TalraVia.CustomCode.Production
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Evrenia.FrameworkDAL.CustomCode;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.GenericClassDAL;
    using TalraVia.DTO.Production;

    /// <summary>
    ///     Class ProductionDAL.
    ///     Implements the <see cref="IProductionDAL" />
    /// </summary>
    /// <seealso cref="IProductionDAL" />
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns either one page of report rows or, when Count is true, a one-element list whose
        /// only DTO carries NumberOfRecords. FirstNumber and MaxResult are used only for the paged
        /// detail query. Throws NotFoundException when the criteria are null or either period date
        /// is missing. Any exception rolls back the lazy-loading DAL if it was already created, and
        /// is then rethrown.
        /// </summary>
        public List<AttendanceVsBookingDTO> GetAttendanceVSBookingReport(
           int FirstNumber,
           int MaxResult,
           CriteriaDTO CriteriaDTO,
           LoginDTO LoginDTO,
           bool Count = false)
        {
            // Starts as null so the catch block can tell whether a session exists to roll back. It
            // is only created after the criteria have been validated, so a criteria error is
            // thrown without a rollback.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            // Used for epoch-to-date conversion, named-placeholder substitution and minute
            // formatting. It is nulled in the finally block.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Used only in count mode, through TotalCountSql.
            IGenericFrameDAL IGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            try
            {
                // query holds the detail SQL in page mode and the count SQL in count mode.
                // queryForTotal is only filled in page mode and otherwise goes through
                // substitution as an empty string.
                string query = "";
                string queryForTotal = "";
                string ouid = "";
                string punchTypeList = " ";
                string isproduction = " ";
                string employeeId = "";
                string departmentId = "";
                string ptodate = "";
                string pfromdate = "";
                // Fragment for the outer WHERE clause through :replacefilter. It refers to the
                // aliases b (mEmployee) and c (mdepartment), so any clause added here must use
                // those aliases.
                string filter = "";
               // Overtime subquery fragment, filled through :overtimeoureplace. It uses the alias
               // ot of TOVERTIME.
               string  overtimesFilter="";
                // Time slip fragment for :timeslipoureplace. The ttimeslip subquery has no alias,
                // so the table name itself is used as the prefix.
                string timeslipFilter = "";
               // Production fragment for :productionoureplace. It uses the alias ap of
               // tproduction.
               string productionFilter ="";
               string timeslipEmployeeFilter ="";
               // Task fragment for :actiondetailemployeereplace. It targets
               // td.attendedbyemployeeid in the tactiondetail subquery, which is the employee
               // column that subquery joins on.
               string actionDetailEmployeeFilter = "";
               string overTimeEmployeeFilter = "";
                // Production resource fragment for :productionresourcereplace. It uses the alias a
                // of tproductionresource, which is where the booked employee id lives.
                string productionResourceFilter ="";
                // Goes into :dailyattendancereplace. Inside that subquery the alias e is
                // tdailyattendance, so e.employeeid and e.departmentid filter attendance rows, not
                // the outer employee.
                string departmentsql = "";
                // Only 0 selects the employee view. Any other value goes to the else branches, so
                // 2 also gives the daily view.
                int viewtype = 0; // default 0 - employee view, 1 - daily view
                // Only the exact value 1 adds the non-zero clause further down. Any other value
                // shows every matching employee.
                int shownonzerohours = 0; // default 0: all employee,1- non zero hours employees
                // Only 0 keeps raw worked hours. Any non-zero value subtracts extra hours row by
                // row before summing.
                int extrahours = 0; // default 0: worked hours as recorded, 1- worked hours less extra hours
                // Text placed at :workedhrsreplace in the detail and totals queries. The count
                // queries write the plain worked-hours sum directly.
                string replaceworkedhrscolumn = "";
                #region "check for filter"

                // Checked before the loop because the loop dereferences SectionCriteriaList[0]
                // straight away.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException("Criteria Must be supplied");
                }

                // Only the first section is read, and field names are lower-cased before
                // comparison, so they match case-insensitively. If a field repeats, date and flag
                // values are overwritten by the later entry, while filter fragments gain a second
                // AND clause. For example, employeeid "3, 7,x" becomes "3,7", which adds " and
                // b.employeeid in(3,7)" and matching clauses to five other fragments.
                for (int CriteriaDTOLoop = 0;
                             CriteriaDTOLoop < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count;
                             CriteriaDTOLoop++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                        == "periodtodate")
                    {
                        // The epoch number is converted to a date and formatted as yyyy/MM/dd. The
                        // SQL then places it inside quotes at ':periodtodate'. A value that is not
                        // numeric makes Convert.ToInt64 throw, which goes to the catch block.
                        ptodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                         == "periodfromdate")
                    {
                        // Same conversion as the end date. This value also bounds the resignation
                        // test in the outer WHERE, so employees who resigned on or after the start
                        // date stay in the report.
                        pfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                         == "punchtype".ToLower())
                    {
                        punchTypeList = ToSqlIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue);
                        // The employee alias b is used here, so this restricts the outer employee
                        // list, not the subqueries.
                        filter = filter + " and  b.PunchType in(" + punchTypeList + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                         == "isproduction".ToLower())
                    {
                        isproduction = ToSqlIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue);
                        // Applies to the department alias c in the outer query.
                        filter = filter + " and  c.IsProduction in(" + isproduction + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower() == "ouid".ToLower())
                    {
                        ouid = ToSqlIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue);
                        // The organisational-unit list restricts only the production, overtime and
                        // time slip subqueries. Daily attendance, task bookings and the outer
                        // employee list get no unit clause.
                        productionFilter = productionFilter + " and  ap.ouid in(" + ouid + ")"; //POSOP task booking
                        overtimesFilter = overtimesFilter + " and  ot.ouid in(" + ouid + ")";
                        timeslipFilter = timeslipFilter + " and  ttimeslip.ouid in(" + ouid + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                         == "employeeid".ToLower())
                    {
                        // One employee list feeds six fragments, because each subquery names the
                        // employee column differently (b, ttimeslip, td.attendedbyemployeeid, OTD,
                        // a, e).
                        employeeId = ToSqlIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue);

                        filter = filter + " and  b.employeeid in(" + employeeId + ")";
                        timeslipEmployeeFilter = timeslipEmployeeFilter + " and  ttimeslip.employeeid in(" + employeeId + ")";
                        actionDetailEmployeeFilter = actionDetailEmployeeFilter + " and  td.attendedbyemployeeid in(" + employeeId + ")";
                        overTimeEmployeeFilter = overTimeEmployeeFilter + " and  OTD.EMPLOYEEID in(" + employeeId + ")";
                        //POSop task booking
                        productionResourceFilter = productionResourceFilter + " and  a.employeeid in(" + employeeId + ")";
                        // This is the daily attendance fragment, so attendance is filtered before
                        // grouping.
                        departmentsql = departmentsql + " and  e.employeeid in(" + employeeId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                         == "departmentid".ToLower())
                    {
                        // Departments restrict the outer employee list through c, and the daily
                        // attendance rows through e.departmentid.
                        departmentId = ToSqlIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue);

                        filter = filter + " and  c.departmentid in(" + departmentId + ")";
                        departmentsql = departmentsql + " and  e.departmentid in(" + departmentId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                          == "attendancevsbookingtype".ToLower())
                    {
                        // Convert.ToInt32 throws on text that is not numeric. The exception is
                        // then rethrown from the catch block.
                        viewtype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                          == "zerohours".ToLower())
                    {
                        shownonzerohours = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldName.ToLower()
                          == "includeextrahrs".ToLower())
                    {

                        extrahours = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[CriteriaDTOLoop].FieldValue);

                    }
                }
                 // Checked after the loop, so the order of the criteria entries does not matter.
                 // Both dates are needed because every subquery filters by the period.
                 if (ptodate == "" || pfromdate == "" )
                {
                    throw new NotFoundException(ExceptionMessages.UNID0154);
                }

                #endregion

                // The session is created from LoginDTO. From this point on, the catch block can
                // roll it back.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                if (extrahours == 0)
                {
                    // Adding 0.0 turns an integer sum into a decimal in SQL Server, so the
                    // percentage divisions in the query do not truncate when the column is an
                    // integer.
                    replaceworkedhrscolumn = @"Sum(workedhours)+0.0 workedhours
";
                }
                else
                {
                    // Extra hours are subtracted from each attendance row before summing. For
                    // example, 540 worked and 60 extra gives 480 for that day.
                    replaceworkedhrscolumn = @"Sum(workedhours-extrahours)+0.0 workedhours
";
                }
                // In page mode two texts are built: the detail rows, and an aggregate used for
                // grand totals.
                if (Count == false)
                {
                    // Employee view: every subquery is grouped only by employee, giving one row
                    // per employee for the whole period.
                    if(viewtype==0)//employee view
                    {
                       
                       // Left joins keep employees with no activity, and isnull turns their
                       // missing sums into 0. Networked is worked minus personal minus official;
                       // NetBooked is booked plus task minus stoppage. UtilPer and StoppagePer
                       // divide by booked plus task, giving 0 when that is 0. For booked 300, task
                       // 60 and stoppage 36: NetBooked 324, UtilPer 90, StoppagePer 10. BookingPer
                       // divides booked plus task by Networked; with 480 worked, 30 personal, 30
                       // official and 360 booked, that is 360/420*100 = 85.71. Task rows count
                       // only when the whole task period lies inside the dates.
                       query = @"select 
                   b.Employeeid as EmployeeId,
                   b.employeeCode as EmployeeCode,
                   b.employeeName as EmployeeName,
                   c.departmentid as DepartmentId,
                   c.departmentcode as DepartmentCode,
                   c.departmentname as DepartmentName,                                      
                   isnull(e.workedhours,0.0) WorkedHours,
                   isnull(f.OTduration ,0.0) OtHours,
                   isnull(ts.personal,0) Personal,
                   isnull(ts.official,0) Official,
                   isnull(e.workedhours,0)-isnull(ts.personal,0)-isnull(ts.official,0) Networked,
                   isnull(Prod.booked,0) Booked,
                   isnull(Prod.stoppageduration,0) StoppageDuration,
                   isnull(td.taskbooked,0) TaskBooked,
                   isnull(prod.booked,0)+isnull(td.taskbooked,0)- isnull(Prod.stoppageduration,0) NetBooked,                  
                   cast ((isnull(prod.booked,0)+isnull(td.taskbooked,0))-isnull(Prod.stoppageduration,0.0)as Numeric(18,4)) as Utilization,
                   case when (isnull(prod.booked,0)+isnull(td.taskbooked,0) )=0 then 0 else (((isnull(prod.booked,0)+isnull(td.taskbooked,0) )- isnull(Prod.stoppageduration,0))/cast((isnull(prod.booked,0)+isnull(td.taskbooked,0) ) as decimal)*100) end as UtilPer,
                   case when ((isnull(prod.booked,0.0))+ isnull(td.taskbooked,0.0)) =0 then 0 else (isnull(prod.stoppageduration,0.0))/cast(((isnull(prod.booked,0)) + isnull(td.taskbooked,0.0)) as decimal) *100 end as StoppagePer,
                   round(case when (isnull(e.workedhours,0.0)-isnull(ts.personal,0)-isnull(ts.official,0) ) =0 then 0
                   else
                   (isnull(prod.booked,0)+isnull(td.taskbooked,0) ) /
                   (isnull(e.workedhours,0)-isnull(ts.personal,0)-isnull(ts.official,0)) *100 
                    end,2)   BookingPer            
            from  
                   mEmployee b
                   LEFT OUTER JOIN mdepartment c
                     ON ( b.departmentid = c.departmentid )
                   LEFT OUTER JOIN (SELECT e.employeeid,                   
                                             :workedhrsreplace
                                    FROM   tdailyattendance e
                                    WHERE  e.attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                    :dailyattendancereplace
                                    GROUP  BY e.employeeid) e
                     ON ( b.employeeid = e.employeeid )
                   LEFT OUTER JOIN (SELECT otd.employeeid,
                                           Sum(otd.duration) OTduration
                                    FROM   TOVERTIME OT,
                                           TOVERTIMEDETAIL OTD
                                    WHERE  OT.OVERTIMEID = OTD.OVERTIMEID
                                           AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                           :overtimeoureplace
                                           :overtimeemployeereplace
                                    GROUP  BY OTD.EMPLOYEEID) f
                     ON ( b.employeeid = f.Employeeid )
                   LEFT OUTER JOIN (SELECT employeeid,
                                           Sum(CASE type
                                                 WHEN 1 THEN duration
                                                 ELSE 0
                                               END) personal,
                                           Sum(CASE type
                                                 WHEN 0 THEN duration
                                                 ELSE 0
                                               END) official
                                    FROM   ttimeslip
                                    WHERE  attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                           AND status IN ( 0, 1 )
                                           :timeslipoureplace
                                           :timeslipemployeereplace
                                    GROUP  BY employeeid) TS
                     ON ( ts.employeeid = b.employeeid )
                   LEFT OUTER JOIN (SELECT a.employeeid,
                                           Sum(a.Duration)          Booked,
                                           Sum(hh.STOPPAGEDURATION) AS StoppageDuration
                                    FROM   tproduction ap,
                                           TPRODUCTIONDETAIL dtl,
                                           TPRODUCTIONPROCESS pr,
                                           TPRODUCTIONOperation op,
                                           tproductionresource a
                                          LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID,
                                                                   Sum(STOPPAGEDURATION) StoppageDuration
                                                            FROM   TPRODUCTIONSTOPPAGE
                                                            GROUP  BY PRODUCTIONRESOURCEID) hh
                                             ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID )
                                    where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID )
                                           AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID )
                                           AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID )
                                           AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID )
                                           AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate'
                                           AND a.employeeid <> -1
                                    :productionoureplace
                                    :productionresourcereplace
                                    GROUP  BY a.employeeid)Prod
                     ON ( b.employeeid = prod.employeeid )
                   LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                           Sum(td.Duration) TaskBooked
                                    FROM   tactiondetail TD
                                    WHERE  td.periodfrom >= ':periodfromdate'
                                           AND cast(td.periodto as date) <= ':periodtodate'
                                    :actiondetailemployeereplace   --filters
                                    GROUP  BY td.attendedbyemployeeid)td
                     ON ( b.employeeid = td.attendedbyemployeeid )
            where  
                b.isdailyreport = 0
                :replacefilter
				AND ( b.employeestatus IN ( 0 )
                OR dateofresignation >= ':periodfromdate' ) 
				and b.status in(1)
				and b.ISDAILYREPORT in(0)
";
                            // There is no GROUP BY, so this returns a single row of sums over all
                            // matching employees. TotalWorkedofficialHours is worked plus
                            // official, while TotalNetworked subtracts both personal and official.
                            // The zero-hours clause and the ORDER BY are appended only to query,
                            // so these totals include employees that the page may hide.
                            queryForTotal = @"select 

               isnull(Sum(e.workedhours),0) TotalWorkedHours,
               isnull(Sum(e.workedhours),0)+ isnull(Sum(ts.official),0) TotalWorkedofficialHours,
               isnull(Sum(f.OTduration ),0) TotalOtHours,
               isnull(Sum(ts.personal),0) TotalPersonal,
               isnull(Sum(ts.official),0) TotalOfficial,
               isnull(Sum(e.workedhours),0)- isnull(sum(ts.personal),0)-isnull(sum(ts.official),0) TotalNetworked,
               isnull(Sum(Prod.booked),0) TotalBooked,
               isnull(Sum(Prod.stoppageduration),0) TotalStoppageDuration,
               isnull(Sum(td.taskbooked),0) TotalTaskBooked,
               isnull(Sum(prod.booked),0)+ isnull(Sum(td.taskbooked),0)-  isnull(Sum(Prod.stoppageduration),0) TotalNetBooked,
               (isnull(Sum(Prod.booked),0) +(isnull(Sum(td.taskbooked),0)))-  isnull(Sum(Prod.stoppageduration),0) TotalUtilizationHrs
            from  
               mEmployee b
               LEFT OUTER JOIN mdepartment c
               ON ( b.departmentid = c.departmentid )
               LEFT OUTER JOIN (SELECT e.employeeid,
                                         :workedhrsreplace
                                FROM   tdailyattendance e
                                WHERE  e.attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                :dailyattendancereplace
                                GROUP  BY e.employeeid) e
                 ON ( b.employeeid = e.employeeid )
               LEFT OUTER JOIN (SELECT otd.employeeid,
                                       Sum(otd.duration) OTduration
                                FROM   TOVERTIME OT,
                                       TOVERTIMEDETAIL OTD
                                WHERE  OT.OVERTIMEID = OTD.OVERTIMEID
                                       AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                       :overtimeoureplace
                                       :overtimeemployeereplace
                                GROUP  BY OTD.EMPLOYEEID) f
                 ON ( b.employeeid = f.Employeeid )
               LEFT OUTER JOIN (SELECT employeeid,
                                       Sum(CASE type
                                             WHEN 1 THEN duration
                                             ELSE 0
                                           END) personal,
                                       Sum(CASE type
                                             WHEN 0 THEN duration
                                             ELSE 0
                                           END) official
                                FROM   ttimeslip
                                WHERE  attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                       AND status IN ( 0, 1 )
                                       :timeslipoureplace
                                       :timeslipemployeereplace
                                GROUP  BY employeeid) TS
                 ON ( ts.employeeid = b.employeeid )
               LEFT OUTER JOIN (SELECT a.employeeid,
                                       Sum(a.Duration)          Booked,
                                       Sum(hh.STOPPAGEDURATION) AS StoppageDuration
                                FROM   tproduction ap,
                                       TPRODUCTIONDETAIL dtl,
                                       TPRODUCTIONPROCESS pr,
                                       TPRODUCTIONOperation op,
                                       tproductionresource a
                                      LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID,
                                                               Sum(STOPPAGEDURATION) StoppageDuration
                                                        FROM   TPRODUCTIONSTOPPAGE
                                                        GROUP  BY PRODUCTIONRESOURCEID) hh
                                         ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID )
                                where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID )
                                       AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID )
                                       AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID )
                                       AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID )
                                       AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate'
                                       AND a.employeeid <> -1
                                :productionoureplace
                                :productionresourcereplace
                                GROUP  BY a.employeeid)Prod
                 ON ( b.employeeid = prod.employeeid )
               LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                       Sum(td.Duration) TaskBooked
                                FROM   tactiondetail TD
                                WHERE  td.periodfrom >= ':periodfromdate'
                                       AND cast(td.periodto as date) <= ':periodtodate'
                                :actiondetailemployeereplace   
                                GROUP  BY td.attendedbyemployeeid)td
                 ON ( b.employeeid = td.attendedbyemployeeid )
                 where  
                b.isdailyreport = 0
                :replacefilter
                AND ( b.employeestatus IN ( 0 )
                OR dateofresignation >= ':periodfromdate' ) 
                and b.status in(1)
                and b.ISDAILYREPORT in(0)
";
                    }
                    else//daily view
                    {
                    // Daily view: every subquery is grouped by employee and date. Overtime, time
                    // slips, production and tasks join on e.ATTENDANCEDATE, so they appear only on
                    // days that have a daily attendance row. An employee with no attendance gives
                    // one row with a null date. Networked here is worked plus official. The
                    // percentages use worked + OT − personal − official as the denominator and are
                    // 0 when it is 0. For 480 worked, 60 OT, 30 personal, 30 official, 400 booked,
                    // 32 task and 48 stoppage, the denominator is 480: Utilization 80, BookingPer
                    // 90, StoppagePer 10. Unlike the employee view, netbooked does not subtract
                    // stoppage.
                    query = @"select
                b.Employeeid as EmployeeId,
                b.employeeCode as EmployeeCode,
                b.employeeName as EmployeeName,
                c.departmentid as DepartmentId,
                c.departmentcode as DepartmentCode,
                c.departmentname as DepartmentName,
                e.ATTENDANCEDATE as AttendanceDate,
                isnull(e.workedhours,0.0) WorkedHours,
                isnull(f.OTduration ,0.0) OtHours,
                isnull(ts.personal,0) Personal,
                isnull(ts.official,0) Official,           
                isnull(e.workedhours,0)+isnull(ts.official,0) Networked,
                isnull(Prod.booked,0) Booked,
                isnull(Prod.stoppageduration,0) StoppageDuration,
                isnull(td.taskbooked,0) TaskBooked,
                isnull(prod.booked,0)+isnull(td.taskbooked,0)  netbooked, 
                round(case when(isnull(e.workedhours,0.0)+isnull(f.OTduration,0.0)-isnull(ts.personal,0)-isnull(ts.official,0) ) =0 then 0
                else
                (isnull(prod.booked,0)+isnull(td.taskbooked,0)- isnull(Prod.stoppageduration,0)) / 
                (isnull(e.workedhours,0)+isnull(f.OTduration,0)-isnull(ts.personal,0)-isnull(ts.official,0)) *100  
                end,2) Utilization,
                round(case when (isnull(e.workedhours,0.0)+isnull(f.OTduration,0.0)-isnull(ts.personal,0)-isnull(ts.official,0) ) =0 then 0
				else
               (isnull(prod.booked,0)+isnull(td.taskbooked,0) ) /
               (isnull(e.workedhours,0)+isnull(f.OTduration,0)-isnull(ts.personal,0)-isnull(ts.official,0)) *100 
               end,2)   BookingPer,
               round(case when (isnull(e.workedhours,0.0)+isnull(f.OTduration,0.0)-isnull(ts.personal,0)-isnull(ts.official,0) ) =0 then 0
               else
                    (isnull(prod.stoppageduration,0.0))/
                     (isnull(e.workedhours,0.0)+isnull(f.OTduration,0.0)-isnull(ts.personal,0)-isnull(ts.official,0))*100
                 end,2) StoppagePer
                from  
                mEmployee b
                LEFT OUTER JOIN mdepartment c
                  ON ( b.departmentid = c.departmentid )
                LEFT OUTER JOIN (SELECT e.employeeid,e.attendancedate ,           
                                           :workedhrsreplace
                                 FROM   tdailyattendance e
                                 WHERE  e.attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                             :dailyattendancereplace
                                  --and   e.WORKEDHOURS <>0 
                                 GROUP  BY e.employeeid,e.attendancedate ) e
                  ON ( b.employeeid = e.employeeid )
                LEFT OUTER JOIN (SELECT otd.employeeid,ot.FORTHEDATE ,
                                        Sum(otd.duration) OTduration
                                 FROM   TOVERTIME OT,
                                        TOVERTIMEDETAIL OTD
                                 WHERE  OT.OVERTIMEID = OTD.OVERTIMEID
                                        AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                    :overtimeoureplace
                                    :overtimeemployeereplace
                                 GROUP  BY OTD.EMPLOYEEID,OT.FORTHEDATE ) f
                  ON ( b.employeeid = f.Employeeid and e.ATTENDANCEDATE = f.FORTHEDATE )
                LEFT OUTER JOIN (SELECT employeeid,attendancedate,
                                        Sum(CASE type
                                              WHEN 1 THEN duration
                                              ELSE 0
                                            END) personal,
                                        Sum(CASE type
                                              WHEN 0 THEN duration
                                              ELSE 0
                                            END) official
                                 FROM   ttimeslip
                                 WHERE  attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                        AND status IN ( 0, 1 )
                                    :timeslipoureplace
                                    :timeslipemployeereplace
                                 GROUP  BY employeeid,ATTENDANCEDATE ) TS
                  ON ( ts.employeeid = b.employeeid and e.ATTENDANCEDATE=TS.ATTENDANCEDATE  )
                LEFT OUTER JOIN (SELECT a.employeeid,ap.PRODUCTIONDATE ,
                                        Sum(a.Duration)          Booked,
                                        Sum(hh.STOPPAGEDURATION) AS StoppageDuration
                                 FROM   tproduction ap,
                                        TPRODUCTIONDETAIL dtl,
                                        TPRODUCTIONPROCESS pr,
                                        TPRODUCTIONOperation op,
                                        tproductionresource a
                                       LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID,
                                                                Sum(STOPPAGEDURATION) StoppageDuration
                                                         FROM   TPRODUCTIONSTOPPAGE
                                                         GROUP  BY PRODUCTIONRESOURCEID) hh
                                          ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID )
                                 where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID )
                                        AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID )
                                        AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID )
                                        AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID )
                                        AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate'
                                        AND a.employeeid <> -1
                             :productionoureplace
                             :productionresourcereplace
                                 GROUP  BY a.employeeid,ap.productiondate)Prod
                  ON ( b.employeeid = prod.employeeid and e.ATTENDANCEDATE =Prod.PRODUCTIONDATE )
                 LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,cast(TD.PERIODTO as DATE) PERIODTO ,
                                        Sum(td.Duration) TaskBooked
                                 FROM   tactiondetail TD
                                 WHERE  td.periodfrom >= ':periodfromdate'
                                        AND cast(td.periodto as date) <= ':periodtodate'
                             :actiondetailemployeereplace   --filters
                                 GROUP  BY td.attendedbyemployeeid,cast(TD.PERIODTO as DATE) )td
                  ON ( b.employeeid = td.attendedbyemployeeid and e.ATTENDANCEDATE =cast(td.PERIODTO  as DATE) )
                where  
                  b.isdailyreport = 0
                 :replacefilter
                AND ( b.employeestatus IN ( 0 )
                       OR dateofresignation >= ':periodfromdate' )
                 and b.status in(1)
             and b.ISDAILYREPORT in (0)
";
                       // This is the same text as the employee-view totals, grouped per employee
                       // and not per day. It therefore yields the same period-wide totals
                       // whichever view is chosen.
                       queryForTotal = @"select 

               isnull(Sum(e.workedhours),0) TotalWorkedHours,
               isnull(Sum(e.workedhours),0)+ isnull(Sum(ts.official),0) TotalWorkedofficialHours,
               isnull(Sum(f.OTduration ),0) TotalOtHours,
               isnull(Sum(ts.personal),0) TotalPersonal,
               isnull(Sum(ts.official),0) TotalOfficial,
               isnull(Sum(e.workedhours),0)- isnull(sum(ts.personal),0)-isnull(sum(ts.official),0) TotalNetworked,
               isnull(Sum(Prod.booked),0) TotalBooked,
               isnull(Sum(Prod.stoppageduration),0) TotalStoppageDuration,
               isnull(Sum(td.taskbooked),0) TotalTaskBooked,
               isnull(Sum(prod.booked),0)+ isnull(Sum(td.taskbooked),0)-  isnull(Sum(Prod.stoppageduration),0) TotalNetBooked,
               (isnull(Sum(Prod.booked),0) +(isnull(Sum(td.taskbooked),0)))-  isnull(Sum(Prod.stoppageduration),0) TotalUtilizationHrs
            from  
               mEmployee b
               LEFT OUTER JOIN mdepartment c
               ON ( b.departmentid = c.departmentid )
               LEFT OUTER JOIN (SELECT e.employeeid,
                                         :workedhrsreplace
                                FROM   tdailyattendance e
                                WHERE  e.attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                :dailyattendancereplace
                                GROUP  BY e.employeeid) e
                 ON ( b.employeeid = e.employeeid )
               LEFT OUTER JOIN (SELECT otd.employeeid,
                                       Sum(otd.duration) OTduration
                                FROM   TOVERTIME OT,
                                       TOVERTIMEDETAIL OTD
                                WHERE  OT.OVERTIMEID = OTD.OVERTIMEID
                                       AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                       :overtimeoureplace
                                       :overtimeemployeereplace
                                GROUP  BY OTD.EMPLOYEEID) f
                 ON ( b.employeeid = f.Employeeid )
               LEFT OUTER JOIN (SELECT employeeid,
                                       Sum(CASE type
                                             WHEN 1 THEN duration
                                             ELSE 0
                                           END) personal,
                                       Sum(CASE type
                                             WHEN 0 THEN duration
                                             ELSE 0
                                           END) official
                                FROM   ttimeslip
                                WHERE  attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                       AND status IN ( 0, 1 )
                                       :timeslipoureplace
                                       :timeslipemployeereplace
                                GROUP  BY employeeid) TS
                 ON ( ts.employeeid = b.employeeid )
               LEFT OUTER JOIN (SELECT a.employeeid,
                                       Sum(a.Duration)          Booked,
                                       Sum(hh.STOPPAGEDURATION) AS StoppageDuration
                                FROM   tproduction ap,
                                       TPRODUCTIONDETAIL dtl,
                                       TPRODUCTIONPROCESS pr,
                                       TPRODUCTIONOperation op,
                                       tproductionresource a
                                      LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID,
                                                               Sum(STOPPAGEDURATION) StoppageDuration
                                                        FROM   TPRODUCTIONSTOPPAGE
                                                        GROUP  BY PRODUCTIONRESOURCEID) hh
                                         ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID )
                                where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID )
                                       AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID )
                                       AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID )
                                       AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID )
                                       AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate'
                                       AND a.employeeid <> -1
                                :productionoureplace
                                :productionresourcereplace
                                GROUP  BY a.employeeid)Prod
                 ON ( b.employeeid = prod.employeeid )
               LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                       Sum(td.Duration) TaskBooked
                                FROM   tactiondetail TD
                                WHERE  td.periodfrom >= ':periodfromdate'
                                       AND cast(td.periodto as date) <= ':periodtodate'
                                :actiondetailemployeereplace   
                                GROUP  BY td.attendedbyemployeeid)td
                 ON ( b.employeeid = td.attendedbyemployeeid )
                 where  
                b.isdailyreport = 0
                :replacefilter
                AND ( b.employeestatus IN ( 0 )
                OR dateofresignation >= ':periodfromdate' ) 
                and b.status in(1)
                and b.ISDAILYREPORT in(0)
";

                    }
                }
                else
                {
                    // Count mode: the count texts use the same joins and filters as the matching
                    // detail query, so count(*) equals the number of rows the pages will hold.
                    // That is employees in the employee view, and employee-day rows in the daily
                    // view. Worked hours here ignore extrahours because only the row count is
                    // read.
                    if (viewtype == 0) //employee view
                    {
                        query = @"select 
           count(*)
        from  
              mEmployee b
                   LEFT OUTER JOIN mdepartment c
                     ON ( b.departmentid = c.departmentid )
                   LEFT OUTER JOIN (SELECT e.employeeid,
                                           Sum(workedhours)+0.0 workedhours
                                    FROM   tdailyattendance e
                                    WHERE  e.attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                    :dailyattendancereplace
                                    GROUP  BY e.employeeid) e
                     ON ( b.employeeid = e.employeeid )
                   LEFT OUTER JOIN (SELECT otd.employeeid,
                                           Sum(otd.duration) OTduration
                                    FROM   TOVERTIME OT,
                                           TOVERTIMEDETAIL OTD
                                    WHERE  OT.OVERTIMEID = OTD.OVERTIMEID
                                           AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                           :overtimeoureplace
                                           :overtimeemployeereplace
                                    GROUP  BY OTD.EMPLOYEEID) f
                     ON ( b.employeeid = f.Employeeid )
                   LEFT OUTER JOIN (SELECT employeeid,
                                           Sum(CASE type
                                                 WHEN 1 THEN duration
                                                 ELSE 0
                                               END) personal,
                                           Sum(CASE type
                                                 WHEN 0 THEN duration
                                                 ELSE 0
                                               END) official
                                    FROM   ttimeslip
                                    WHERE  attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                           AND status IN ( 0, 1 )
                                           :timeslipoureplace
                                           :timeslipemployeereplace
                                    GROUP  BY employeeid) TS
                     ON ( ts.employeeid = b.employeeid )
                   LEFT OUTER JOIN (SELECT a.employeeid,
                                           Sum(a.Duration)          Booked,
                                           Sum(hh.STOPPAGEDURATION) AS StoppageDuration
                                    FROM   tproduction ap,
                                           TPRODUCTIONDETAIL dtl,
                                           TPRODUCTIONPROCESS pr,
                                           TPRODUCTIONOperation op,
                                           tproductionresource a
                                          LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID,
                                                                   Sum(STOPPAGEDURATION) StoppageDuration
                                                            FROM   TPRODUCTIONSTOPPAGE
                                                            GROUP  BY PRODUCTIONRESOURCEID) hh
                                             ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID )
                                    where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID )
                                           AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID )
                                           AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID )
                                           AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID )
                                           AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate'
                                           AND a.employeeid <> -1
                                    :productionoureplace
                                    :productionresourcereplace
                                    GROUP  BY a.employeeid)Prod
                     ON ( b.employeeid = prod.employeeid )
                   LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,
                                           Sum(td.Duration) TaskBooked
                                    FROM   tactiondetail TD
                                    WHERE  td.periodfrom >= ':periodfromdate'
                                           AND cast(td.periodto as date) <= ':periodtodate'
                                    :actiondetailemployeereplace   --filters
                                    GROUP  BY td.attendedbyemployeeid)td
                     ON ( b.employeeid = td.attendedbyemployeeid )
            where  
                b.isdailyreport = 0
                :replacefilter
           AND ( b.employeestatus IN ( 0 )
                  OR dateofresignation >= ':periodfromdate' ) --fromdate
            and b.ISDAILYREPORT in(0)
            and b.status in(1)
";
                    }
                    else
                        //daily view
                    {
                  // The daily count keeps the same date-qualified joins as the daily detail query.
                  // This matters because attendance is grouped per date, so an employee
                  // contributes one row per attendance day.
                  query = @"select 
               count(*)
                    from  
                    mEmployee b
                    LEFT OUTER JOIN mdepartment c
                      ON ( b.departmentid = c.departmentid )
                    LEFT OUTER JOIN (SELECT e.employeeid,e.attendancedate ,
                                            Sum(workedhours)+0.0 workedhours
                                     FROM   tdailyattendance e
                                     WHERE  e.attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
							         :dailyattendancereplace                             
                                     GROUP  BY e.employeeid,e.attendancedate ) e
                    ON ( b.employeeid = e.employeeid )
				    LEFT OUTER JOIN (SELECT otd.employeeid,ot.FORTHEDATE ,
                                            Sum(otd.duration) OTduration
                                     FROM   TOVERTIME OT,
                                            TOVERTIMEDETAIL OTD
                                     WHERE  OT.OVERTIMEID = OTD.OVERTIMEID
                                            AND ot.forthedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                            :overtimeoureplace
                                            :overtimeemployeereplace
                                     GROUP  BY OTD.EMPLOYEEID,OT.FORTHEDATE ) f
				     ON ( b.employeeid = f.Employeeid and e.ATTENDANCEDATE = f.FORTHEDATE )
			         LEFT OUTER JOIN (SELECT employeeid,attendancedate,
                                            Sum(CASE type
                                                  WHEN 1 THEN duration
                                                  ELSE 0
                                                END) personal,
                                            Sum(CASE type
                                                  WHEN 0 THEN duration
                                                  ELSE 0
                                                END) official
                                     FROM   ttimeslip
                                     WHERE  attendancedate BETWEEN ':periodfromdate' AND ':periodtodate'
                                            AND status IN ( 0, 1 )
                                        :timeslipoureplace
                                        :timeslipemployeereplace
                                     GROUP  BY employeeid,ATTENDANCEDATE ) TS
                    ON ( ts.employeeid = b.employeeid and e.ATTENDANCEDATE=TS.ATTENDANCEDATE  )
                    LEFT OUTER JOIN (SELECT a.employeeid,ap.PRODUCTIONDATE ,
                                            Sum(a.Duration)          Booked,
                                            Sum(hh.STOPPAGEDURATION) AS StoppageDuration
                                     FROM   tproduction ap,
                                            TPRODUCTIONDETAIL dtl,
                                            TPRODUCTIONPROCESS pr,
                                            TPRODUCTIONOperation op,
                                            tproductionresource a
                                           LEFT OUTER JOIN (SELECT PRODUCTIONRESOURCEID,
                                                                    Sum(STOPPAGEDURATION) StoppageDuration
                                                             FROM   TPRODUCTIONSTOPPAGE
                                                             GROUP  BY PRODUCTIONRESOURCEID) hh
                                              ON ( a.PRODUCTIONRESOURCEID = hh.PRODUCTIONRESOURCEID )
                                     where  ( ap.PRODUCTIONID = dtl.PRODUCTIONID )
                                            AND ( dtl.PRODUCTIONdetailID = pr.PRODUCTIONdetailID )
                                            AND ( pr.PRODUCTIONprocessID = op.PRODUCTIONprocessID )
                                            AND ( op.PRODUCTIONoperationID = a.PRODUCTIONoperationID )
                                            AND ap.productiondate BETWEEN ':periodfromdate' AND ':periodtodate'
                                            AND a.employeeid <> -1
                                 :productionoureplace
                                 :productionresourcereplace
                                     GROUP  BY a.employeeid,ap.productiondate)Prod
                     ON ( b.employeeid = prod.employeeid and e.ATTENDANCEDATE =Prod.PRODUCTIONDATE )
                     LEFT OUTER JOIN (SELECT td.attendedbyemployeeid,cast(TD.PERIODTO as DATE) PERIODTO ,
                                            Sum(td.Duration) TaskBooked
                                     FROM   tactiondetail TD
                                     WHERE  td.periodfrom >= ':periodfromdate'
                                            AND cast(td.periodto as date) <= ':periodtodate'
                                 :actiondetailemployeereplace   
                                     GROUP  BY td.attendedbyemployeeid,cast(TD.PERIODTO as DATE) )td
                      ON ( b.employeeid = td.attendedbyemployeeid and e.ATTENDANCEDATE =cast(td.PERIODTO  as DATE) )
                      where  
                      b.isdailyreport = 0
                     :replacefilter
                     AND ( b.employeestatus IN ( 0 )
                           OR dateofresignation >= ':periodfromdate' ) 
                     and b.ISDAILYREPORT in(0)
                     and b.status in(1) 
";
                    }
                }

                //zerohours ==1 not to show zero hours
                if (shownonzerohours==1) {
                    // The text starts with "and" and is appended after the outer WHERE conditions,
                    // which end with a newline. It uses the subquery aliases, so it works for both
                    // views and both modes. A row stays if worked + OT − personal − official is
                    // non-zero or any booking exists. For example, 0 worked, 0 OT and 0 booked is
                    // dropped. It must be added before the ORDER BY below.
                    query = query + @"and (isnull(e.workedhours,0)+isnull(f.OTduration,0)-isnull(ts.personal,0)-isnull(ts.official,0)  <>0.0 or isnull(prod.booked,0)+isnull(td.taskbooked,0) <>0.0) ";
                }

                // ORDER BY is left off in count mode because the count text is a single aggregate.
                if (Count == false)
                {
                    query = query + "order by ";
                    // Rows are ordered by department code, then employee code. In the daily view
                    // an employee's days share this key, and no further date ordering is added.
                    query = query + @"    c.departmentcode, b.employeecode 
";
                }

                // Names and values are paired by position, so both arrays must change together.
                // The SQL texts hold these names behind a colon; the two date names sit inside
                // quotes. The last three values are ints, and the others are strings that are
                // spliced into the SQL.
                string[] parameterNames = new string[]
                {
                    "periodtodate", "periodfromdate", "replacefilter", "dailyattendancereplace", "productionoureplace",
                    "overtimeoureplace", "timeslipoureplace", "timeslipemployeereplace", "actiondetailemployeereplace",
                    "overtimeemployeereplace", "productionresourcereplace", "attendancevsbookingtype", "zerohours",
                    "includeextrahrs", "workedhrsreplace"
                };
                object[] parameterValues = new object[]
                {
                    ptodate, pfromdate, filter, departmentsql, productionFilter,
                    overtimesFilter, timeslipFilter, timeslipEmployeeFilter, actionDetailEmployeeFilter,
                    overTimeEmployeeFilter, productionResourceFilter, viewtype, shownonzerohours,
                    extrahours, replaceworkedhrscolumn
                };
                // The substitution runs after the clause and ORDER BY appends, so any placeholder
                // in appended text would also be replaced.
                query = CommonFunctionFrameDAL.ChangedByNamedParam(query, parameterNames, parameterValues);
                // In count mode queryForTotal is empty here, and its result is not used.
                queryForTotal = CommonFunctionFrameDAL.ChangedByNamedParam(queryForTotal, parameterNames, parameterValues);

                if (Count == false)
                {
                List<AttendanceVsBookingDTO> attendanceVsBookingDTOList;
                    List<AttendanceVsBookingDTO> attendanceVsBookingDTOListtotal;
                    // Only this query is paged with FirstNumber and MaxResult. It goes through the
                    // same session that is committed or rolled back below.
                    attendanceVsBookingDTOList = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<AttendanceVsBookingDTO>(query, LoginDTO, FirstNumber, MaxResult);
                    // The totals query is passed -1 for both paging arguments, unlike the page
                    // query, and is expected to return at most one aggregate row.
                    attendanceVsBookingDTOListtotal = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<AttendanceVsBookingDTO>(queryForTotal, LoginDTO, -1, -1);
                    // The single totals row is copied onto each row of the page, so a caller can
                    // read grand totals from any row. If the totals query returns nothing, the
                    // Total fields keep the DTO's defaults.
                    for (int i = 0; i < attendanceVsBookingDTOList.Count; i++) {
                            if (attendanceVsBookingDTOListtotal.Count > 0)
                            {

                                attendanceVsBookingDTOList[i].TotalWorkedHours = attendanceVsBookingDTOListtotal[0].TotalWorkedHours;
                                attendanceVsBookingDTOList[i].TotalWorkedofficialHours = attendanceVsBookingDTOListtotal[0].TotalWorkedofficialHours;
                                attendanceVsBookingDTOList[i].TotalOtHours = attendanceVsBookingDTOListtotal[0].TotalOtHours;
                                attendanceVsBookingDTOList[i].TotalPersonal = attendanceVsBookingDTOListtotal[0].TotalPersonal;
                                attendanceVsBookingDTOList[i].TotalOfficial = attendanceVsBookingDTOListtotal[0].TotalOfficial;
                                attendanceVsBookingDTOList[i].TotalNetworked = attendanceVsBookingDTOListtotal[0].TotalNetworked;
                                attendanceVsBookingDTOList[i].TotalBooked = attendanceVsBookingDTOListtotal[0].TotalBooked;
                                attendanceVsBookingDTOList[i].TotalStoppageDuration = attendanceVsBookingDTOListtotal[0].TotalStoppageDuration;
                                attendanceVsBookingDTOList[i].TotalTaskBooked = attendanceVsBookingDTOListtotal[0].TotalTaskBooked;
                                attendanceVsBookingDTOList[i].TotalNetBooked = attendanceVsBookingDTOListtotal[0].TotalNetBooked;
                                attendanceVsBookingDTOList[i].TotalUtilizationHrs = attendanceVsBookingDTOListtotal[0].TotalUtilizationHrs;


                            }
                        }
                    //Show the durations in HH:MM format
                    for (int l = 0; l < attendanceVsBookingDTOList.Count; l++)
                    {
                        // Convert.ToInt32 turns each stored minute value into a whole number
                        // before MinutesIntoTime builds its text. Durations in SQL are summed as
                        // minutes, and the Call properties carry the formatted strings next to the
                        // raw numbers.
                        attendanceVsBookingDTOList[l].CallStoppageDuration = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].StoppageDuration));
                        attendanceVsBookingDTOList[l].CallWorkedHours = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].WorkedHours));
                        attendanceVsBookingDTOList[l].CallOtHours = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].OtHours));
                        attendanceVsBookingDTOList[l].CallPersonal = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].Personal));
                        attendanceVsBookingDTOList[l].CallNetworked = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].Networked));
                        attendanceVsBookingDTOList[l].CallBooked = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].Booked));
                        attendanceVsBookingDTOList[l].CallTaskBooked = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TaskBooked));
                        attendanceVsBookingDTOList[l].CallNetBooked = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].NetBooked));
                        attendanceVsBookingDTOList[l].CallUtilization = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].Utilization));
                        attendanceVsBookingDTOList[l].CallOfficial = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].Official));

                        // The Total fields were copied from the totals row just above, so this
                        // loop must run after that copy or it would format default values.
                        attendanceVsBookingDTOList[l].CallTotalWorkedHours = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalWorkedHours));
                        attendanceVsBookingDTOList[l].CallTotalWorkedofficialHours = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalWorkedofficialHours));
                        attendanceVsBookingDTOList[l].CallTotalOtHours = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalOtHours));
                        attendanceVsBookingDTOList[l].CallTotalPersonal = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalPersonal));
                        attendanceVsBookingDTOList[l].CallTotalOfficial = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalOfficial));
                        attendanceVsBookingDTOList[l].CallTotalNetworked = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalNetworked));
                        attendanceVsBookingDTOList[l].CallTotalBooked = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalBooked));
                        attendanceVsBookingDTOList[l].CallTotalStoppageDuration = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalStoppageDuration));
                        attendanceVsBookingDTOList[l].CallTotalTaskBooked = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalTaskBooked));
                        attendanceVsBookingDTOList[l].CallTotalNetBooked = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalNetBooked));
                        attendanceVsBookingDTOList[l].CallTotalUtilizationHrs = CommonFunctionFrameDAL.MinutesIntoTime(Convert.ToInt32(attendanceVsBookingDTOList[l].TotalUtilizationHrs));
                    }



                    // The read-only work is committed on the lazy-loading session before the page
                    // is returned.
                    GenericNhibernateLazyLoadingFrameDAL.Commit();
                    return attendanceVsBookingDTOList;
                }
                else
                {
                    // Count mode returns a list holding one DTO. Only NumberOfRecords is set, and
                    // the report fields keep their defaults.
                    List<AttendanceVsBookingDTO> attendanceVsBookingDTOListCount = new List<AttendanceVsBookingDTO>();
                    AttendanceVsBookingDTO attendanceVsBookingDTO = new AttendanceVsBookingDTO();
                    // The count runs through IGenericFrameDAL, not the lazy-loading session, on
                    // the already substituted count text. The lazy session is still committed
                    // afterwards.
                    int count = IGenericFrameDAL.TotalCountSql(query, LoginDTO, true);
                    attendanceVsBookingDTO.NumberOfRecords = count;
                    attendanceVsBookingDTOListCount.Add(attendanceVsBookingDTO);
                    GenericNhibernateLazyLoadingFrameDAL.Commit();
                    return attendanceVsBookingDTOListCount;

                }

              
            }

            #region catch,finally

            catch (Exception ex)
            {
                // The null check covers failures that happen before the session is created, such
                // as missing criteria or dates.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }

                // The caught exception is rethrown after rollback, so callers still get
                // NotFoundException or the underlying error.
                throw ex;
            }
            finally
            {
                // All three references are cleared whether the method returns or throws.
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                IGenericFrameDAL = null;
            }

            #endregion
        }

        /// <summary>
        ///     Turns a comma separated criteria value into a list of whole numbers that is safe to put into an SQL IN clause.
        /// </summary>
        private static string ToSqlIdList(object fieldValue)
        {
            // Convert.ToString gives an empty string for a null object, so null and empty both
            // take the early return.
            string rawValue = Convert.ToString(fieldValue);
            if (string.IsNullOrEmpty(rawValue))
            {
                return rawValue;
            }

            List<string> ids = new List<string>();
            // Items are split on commas, trimmed and parsed as invariant-culture integers. Items
            // that do not parse are dropped without error. For example, "12, 5 ,abc,-3" yields
            // "12,5,-3", since NumberStyles.Integer allows a leading sign.
            foreach (string item in rawValue.Split(','))
            {
                long id;
                if (long.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
                }
            }

            // The result is an empty string when no item parses.
            return string.Join(",", ids);
        }
    }
}
