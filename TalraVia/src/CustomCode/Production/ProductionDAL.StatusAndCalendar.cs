/*
 * Provides three data operations for production work orders and calendars. UpdateIndentDetail sets
 * a release status and date on an indent detail, sets the parent indent's Status when the release
 * status is 5, and rewrites one indent resource's planned dates and minute-of-day times when a
 * resource id is supplied. GetAssignedResourceList reads filters from the first criteria section,
 * fills them into a two-part SQL union and returns the matching assignments. GetCalendarDetail
 * shifts period dates by the login's time offset in place, then passes the query through
 * ApplyCalendar twice, once for the request criteria and once for the user's own criteria, before
 * a paged fetch. Every query is built as text, and CommonFunctionDAL.ChangedByNamedParam fills its
 * named placeholders from parallel arrays of names and values.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using Evrenia.AdminDAL.DTO.Calendar;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Runs up to three separate HQL updates in sequence: the detail update always, the indent
        /// update only for status 5, and the resource update only when IndentResourceId is not -1.
        /// A failure in a later step leaves the earlier updates already issued.
        /// </summary>
        public string UpdateIndentDetail(WorkOrderStatusDTO WorkOrderStatusDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // The release date placeholder sits inside single quotes in the text, so it is
                // filled with a preformatted date string rather than a DateTime value.
                string Hql = @"UPDATE IndentDetail indentdetail SET indentdetail.ReleaseStatus=:wostatus,
               indentdetail.ReleaseDate=':rdate'
               where indentdetail.Id=:detailid 
";

                string rdate = "";

                // Month and day are written without leading zeros and the hour uses the 24-hour
                // clock. In a custom .NET format the "/" is replaced by the current culture's date
                // separator.
                rdate = string.Format("{0:yyyy/M/d HH:mm:ss}", WorkOrderStatusDTO.ReleseDate);

                // Names and values are matched by array index, so NamedParam[k] must describe
                // objNamedParam[k]. Reordering only one of the two arrays puts values into the
                // wrong placeholders.
                string[] NamedParam = new string[3];
                NamedParam[0] = "detailid";
                NamedParam[1] = "wostatus";
                NamedParam[2] = "rdate";

                object[] objNamedParam = new object[3];
                objNamedParam[0] = WorkOrderStatusDTO.IndentDetailId;
                objNamedParam[1] = WorkOrderStatusDTO.ReleseStatus;
                objNamedParam[2] = rdate;

                Hql = CommonFunctionDAL.ChangedByNamedParam(Hql, NamedParam, objNamedParam);

                GenericDAL.ExceuteUpdateHqlQuery(Hql, LoginDTO, null);

                // Only a release status of 5 sets the parent indent's Status to 2. Any other
                // status leaves the indent row untouched.
                if (WorkOrderStatusDTO.ReleseStatus == 5)
                {
                    string INDENTHQL = @"UPDATE Indent indent SET indent.Status=2 where indent.Id=:indentid 
";

                    string[] NamedParam1 = new string[1];
                    NamedParam1[0] = "indentid";

                    object[] objNamedParam1 = new object[1];
                    objNamedParam1[0] = WorkOrderStatusDTO.IndentId;


                    INDENTHQL = CommonFunctionDAL.ChangedByNamedParam(INDENTHQL, NamedParam1, objNamedParam1);

                    GenericDAL.ExceuteUpdateHqlQuery(INDENTHQL, LoginDTO, null);
                }   


                // -1 marks that there is no resource assignment to reschedule.
                if (WorkOrderStatusDTO.IndentResourceId != -1)
                {
                    // Both date placeholders are quoted as strings, while the two time
                    // placeholders are unquoted because they receive whole minute counts.
                    string INDENTRESOURCEHQL = @"UPDATE IndentResource indentresource SET indentresource.PlanStartDate=':startdate',
             indentresource.PlanStartTime=:starttime,indentresource.PlanEndDate=':enddate',indentresource.PlanEndTime=:endtime
             where indentresource.Id=:indentresourceid 
";
                    string sdate = string.Format("{0:yyyy/M/d HH:mm:ss}", WorkOrderStatusDTO.StartDate);
                    string edate = string.Format("{0:yyyy/M/d HH:mm:ss}", WorkOrderStatusDTO.EndDate);

                    // The time is turned into a string and parsed back as a TimeSpan to get
                    // minutes since midnight. For example "08:30" parses to 510 minutes and is
                    // stored as 510. Text that TimeSpan.Parse cannot read throws after the earlier
                    // updates have already run.
                    string stime = Convert.ToString(WorkOrderStatusDTO.StartTime);
                    double sstimes = (TimeSpan.Parse(stime)).TotalMinutes;
                    // Convert.ToInt16 rounds fractional minutes to the nearest whole number and
                    // throws OverflowException above 32767. A time within one day stays at or
                    // below 1439, so it fits.
                    Int16 starttime = Convert.ToInt16(sstimes);

                    string etime = Convert.ToString(WorkOrderStatusDTO.EndTime);
                    double eetimes = (TimeSpan.Parse(etime)).TotalMinutes;
                    Int16 endtime = Convert.ToInt16(eetimes);
               
                    string[] NamedParam1 = new string[5];
                    NamedParam1[0] = "indentresourceid";
                    NamedParam1[1] = "startdate";
                    NamedParam1[2] = "starttime";
                    NamedParam1[3] = "enddate";
                    NamedParam1[4] = "endtime";

                    object[] objNamedParam1 = new object[5];
                    objNamedParam1[0] = WorkOrderStatusDTO.IndentResourceId;
                    objNamedParam1[1] = sdate;
                    objNamedParam1[2] = starttime;
                    objNamedParam1[3] = edate;
                    objNamedParam1[4] = endtime;

                    INDENTRESOURCEHQL = CommonFunctionDAL.ChangedByNamedParam(INDENTRESOURCEHQL, NamedParam1, objNamedParam1);

                    GenericDAL.ExceuteUpdateHqlQuery(INDENTRESOURCEHQL, LoginDTO, null);
                   }

                
              
                // Returns the filled-in text of the first update only, not of the indent or
                // resource updates.
                return Hql;
            }

            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
            }
        }
                
        /// <summary>
        /// Lists open order assignments for one employee, resource and machine whose planned period
        /// overlaps the span from the from date to the to date. Filters come only from the first criteria
        /// section.
        /// </summary>
        public List<AvailabiltyResourceDTO> GetAssignedResourceList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // Both dates default to today's midnight, so without period filters the span is
                // the current day alone.
                string FromDate = DateTime.Now.ToString("yyyy-MM-dd 00:00:00.000");
                string ToDate = DateTime.Now.ToString("yyyy-MM-dd 00:00:00.000");
                // An id that is not supplied stays -1 and is still compared for equality in the
                // query, so leaving a filter out does not widen the match to all rows.
                int Employeeid = -1;
                int Resourcetypeid = -1;
                int Resourceid = -1;
                int Machineid = -1;
                Int16 FromTime=0;
                Int16 ToTime=0;


                // A null criteria object and an empty section list are rejected with different
                // messages before any DAL is created.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // The DAL is created only after validation, so the catch block checks it for null
                // before rolling back.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Only the first section is read, and field names are compared in lower case. If a
                // field name appears more than once, the last value wins because later matches
                // overwrite earlier ones.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeeid")
                    {
                        Employeeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourcetypeid")
                    {
                        Resourcetypeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "resourceid")
                    {
                        Resourceid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "machineid")
                    {
                        Machineid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The epoch value is converted to a date and then formatted at midnight,
                        // so any time of day in the filter is dropped.
                        FromDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy-MM-dd 00:00:00.000");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        ToDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy-MM-dd 00:00:00.000");
                    }
                    // The criteria field named starttime fills FromTime, while totime fills
                    // ToTime.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "starttime")
                    {
                        FromTime = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "totime")
                    {
                        ToTime = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                   

                }

                string Hql = " ";
              

                // The second select differs only in testing the to date, and UNION removes rows
                // found by both. The first select tests overlap with the whole span, so an
                // assignment that lies wholly between the two dates is also returned.
                Hql = @"Select distinct INDENTRESOURCE.INDENTRESOURCEID AS IndentResourceId,
             INDENTRESOURCE.INDENTDETAILID AS IndentDetailId, 
             INDENT.INDENTID AS IndentId, 
             INDENT.INDENTNUMBER  AS IndentNumber, 
             INDENTRESOURCE.PLANSTARTDATE AS IndentResourcePlanStartDate,
             INDENTRESOURCE.PLANENDDATE  AS IndentResourcePlanEndDate,
             INDENTRESOURCE.PLANSTARTTIME   AS IndentResourcePlanStartTime, 
             INDENTRESOURCE.PLANENDTIME    AS IndentResourcePlanEndTime  
            from  TINDENTRESOURCE INDENTRESOURCE, 
			  MEMPLOYEE EMPLOYEE, 
			  MRESOURCETYPE RESOURCETYPE, 
			  MRESOURCE RESOURCES , 
			  MMACHINE MACHINE, 
			  TINDENTDETAIL INDENTDETAIL, 
			  TINDENT INDENT  
             where  INDENTRESOURCE.EMPLOYEEID = EMPLOYEE.EMPLOYEEID
             and INDENTRESOURCE.INDENTDETAILID = INDENTDETAIL.INDENTDETAILID
             and INDENTRESOURCE.RESOURCETYPEID = RESOURCETYPE.RESOURCETYPEID
             and INDENTRESOURCE.RESOURCEID = RESOURCES.RESOURCEID
             and INDENTRESOURCE.MACHINEID = MACHINE.MACHINEID
             and INDENTDETAIL .INDENTID = INDENT.INDENTID
             and INDENT.STATUS = 1
             and INDENTDETAIL.RELEASESTATUS IN(0,2,3,1,6)
             and INDENTRESOURCE.EMPLOYEEID=:employeeid and INDENTRESOURCE.RESOURCEID =:resourceid  and INDENTRESOURCE.MACHINEID =:machineid           
             and (':todate' >=INDENTRESOURCE.PLANSTARTDATE and ':fromdate' <= INDENTRESOURCE.PLANENDDATE)
             UNION
            Select distinct INDENTRESOURCE.INDENTRESOURCEID AS IndentResourceId,INDENTRESOURCE.INDENTDETAILID AS IndentDetailId, INDENT.INDENTID AS IndentId, INDENT.INDENTNUMBER  AS IndentNumber, INDENTRESOURCE.PLANSTARTDATE AS IndentResourcePlanStartDate,INDENTRESOURCE.PLANENDDATE  AS IndentResourcePlanEndDate,INDENTRESOURCE.PLANSTARTTIME   AS IndentResourcePlanStartTime, INDENTRESOURCE.PLANENDTIME    AS IndentResourcePlanEndTime 
             from  TINDENTRESOURCE INDENTRESOURCE, MEMPLOYEE EMPLOYEE, MRESOURCETYPE RESOURCETYPE, MRESOURCE RESOURCES , MMACHINE MACHINE, TINDENTDETAIL INDENTDETAIL,TINDENT INDENT 
             where INDENTRESOURCE.EMPLOYEEID = EMPLOYEE.EMPLOYEEID
             and INDENTRESOURCE.INDENTDETAILID = INDENTDETAIL.INDENTDETAILID
             and INDENTRESOURCE.RESOURCETYPEID = RESOURCETYPE.RESOURCETYPEID
             and INDENTRESOURCE.RESOURCEID = RESOURCES.RESOURCEID
             and INDENTRESOURCE.MACHINEID = MACHINE.MACHINEID
             and INDENTDETAIL.INDENTID = INDENT.INDENTID
             and INDENT.STATUS = 1
             and INDENTDETAIL.RELEASESTATUS IN(0,2,3,1,6)
             and INDENTRESOURCE.EMPLOYEEID=:employeeid and INDENTRESOURCE.RESOURCEID =:resourceid and INDENTRESOURCE.MACHINEID =:machineid            
             and (':todate' >=INDENTRESOURCE.PLANSTARTDATE and ':todate' <=INDENTRESOURCE.PLANENDDATE)  
";


                // The two arrays must stay aligned index by index, as in the update method.
                string[] NamedParam = new string[8];
                NamedParam[0] = "employeeid";
                NamedParam[1] = "resourcetypeid";
                NamedParam[2] = "resourceid";
                NamedParam[3] = "machineid";
                NamedParam[4] = "fromdate";
                NamedParam[5] = "todate";
                NamedParam[6] = "starttime";
                NamedParam[7] = "totime";



                object[] objNamedParam = new object[8];
                objNamedParam[0] = Employeeid;
                objNamedParam[1] = Resourcetypeid;
                objNamedParam[2] = Resourceid;
                objNamedParam[3] = Machineid;
                // Trace with dates as day numbers: an assignment planned from day 3 to day 5, with
                // a span from day 1 to day 4, passes the first select because 4 >= 3 and 1 <= 5.
                // Because the placeholders are quoted, these checks compare the formatted date
                // strings against the stored plan dates.
                objNamedParam[4] = FromDate;
                objNamedParam[5] = ToDate;
                objNamedParam[6] = FromTime;
                objNamedParam[7] = ToTime;
                

             

                Hql = CommonFunctionDAL.ChangedByNamedParam(Hql, NamedParam, objNamedParam);

                // The rows are mapped onto AvailabiltyResourceDTO through the column aliases, so
                // renaming an alias in the SQL breaks that mapping.
                var _List = GenericDAL.ExceuteSelectQuery<AvailabiltyResourceDTO>(Hql, LoginDTO, -1, -1, null);

  
                // Commit ends the unit of work opened by the lazy-loading DAL after the read. On
                // any exception the catch rolls back instead and then rethrows.
                GenericDAL.Commit();

                return _List;


            }

            catch (Exception e)
            {
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
            }
        }



        #region Calendar
        /// <summary>
        /// Returns one page of calendar detail rows, with FirstNumber and MaxResult passed straight
        /// to the paged query.
        /// </summary>
        public List<CalendarDetailDTO> GetCalendarDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // Unlike the assignment lookup, every section is scanned here. A null criteria
                // object skips the date shift and adds no filters of its own.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                DateTime FromDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                // The constructor takes hours, minutes and seconds, so the
                                // difference TimeZone minus DatabaseOffset is treated as minutes.
                                // For example 330 minus 0 adds 5 hours 30 minutes, and a negative
                                // difference moves the date earlier.
                                TimeSpan TimeChange = new TimeSpan(0, LoginDTO.TimeZone - LoginDTO.DatabaseOffset, 0);
                                FromDate = FromDate.Add(TimeChange);
                                // The shifted value is written back into the caller's CriteriaDTO,
                                // so the caller sees the changed epoch. Passing the same object in
                                // again would shift it a second time.
                                CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue = CommonFunctionDAL.ToEpoch(FromDate);
                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                DateTime ToDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                TimeSpan TimeChange = new TimeSpan(0, LoginDTO.TimeZone - LoginDTO.DatabaseOffset, 0);
                                ToDate = ToDate.Add(TimeChange);
                                CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue = CommonFunctionDAL.ToEpoch(ToDate);
                            }

                        }
                    }
                }
                string Hql = " ";

                Hql = @"Select 
                   calendardetail.Id as CalendarDetailId,
                   calendardetail.Calendar.Id as CalendarId,
                   calendar.Code as CalendarCode,
                   calendar.Name as CalendarName,
                   calendardetail.SlNo as CalendarDetailSlNo,
                   calendardetail.Date as CalendarDetailDate,
                   calendardetail.Day as CalendarDetailDay,
                   calendardetail.Type as CalendarDetailType,
                   calendardetail.Particulars as CalendarDetailParticulars
          from CalendarDetail calendardetail,Calendar calendar
                 where 1=1
                 and calendardetail.Calendar.Id =calendar.Id 
";
                // Request filters are applied first and the login's own criteria second. Only the
                // request criteria went through the time shift above.
                Hql = ApplyCalendar(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyCalendar(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Rows are mapped onto CalendarDetailDTO through the aliases in the select list.
                return GenericDAL.GetDistinctFieldsFromEachTableQuery<CalendarDetailDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);
              

            }

            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Appends calendar filters to an HQL string by mapping criteria field names to HQL
        /// property paths. A null criteria object returns the query text unchanged.
        /// </summary>
        public string ApplyCalendar(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name (column 0) with the HQL path it filters
                    // (column 1). Both period keys point at calendardetail.Date, so a from date
                    // and a to date together bound that single column.
                    string[,] key = { { "PeriodFromDate", "calendardetail.Date" },
                                          { "PeriodToDate", "calendardetail.Date" },
                                          { "Type", "calendardetail.Type" },
                                          {"Calendar","calendardetail.Calendar.Id" },
                                  };

                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, key, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        #endregion Calendar

      
    }
}
