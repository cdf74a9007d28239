/*
 * Reads and updates production plan sheet data and indent lookups by building SQL text in memory
 * and running it through a lazy-loading NHibernate data access object. GetPlanSheetView,
 * UpdatePlanSheetMMOrIndent, GetWorkOrderNoForMM and GetPostedIndentDetailReport each open their
 * own GenericNhibernateLazyLoadingFrameDAL from the login. Each commits on success, or rolls back
 * if that object exists and rethrows when anything fails. Filters come from CriteriaDTO attributes
 * matched by field name, and from the work OU and period ids carried on LoginDTO.
 * GetPostedIndentDetailReport calls ApplyPostedIndentDetailReport twice, first with the request
 * criteria and then with the user's own criteria, and only then appends the ORDER BY.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : TalraVia.CustomCode.Indent.IIndentDAL
    {
        /// <summary>
        /// Returns one row for each resource calendar block that overlaps a resource plan, for a
        /// date window that defaults to today through three days ahead. FirstNumber and MaxResult
        /// are passed straight to the paged select.
        /// </summary>
        public List<IndentPlanSheetViewDTO> GetPlanSheetView(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string SQL = "";
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            List<IndentPlanSheetViewDTO> IndentPlanSheetViewDTOList = null;
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string OUId = LoginDTO.WorkOUId.ToString();

                // Defaults apply when CriteriaDTO is null or lacks a field: a window from today to
                // today plus three days, formatted dd-MMM-yyyy; -1 for WorkCenterId and
                // AllocationId; and 60-minute blocks.
                string FromDate = DateTime.Now.ToString("dd-MMM-yyyy");
                string ToDate = DateTime.Now.AddDays(3).ToString("dd-MMM-yyyy");
                string WorkCenterId = "-1";
                string AllocationId = "-1";
                string PlanFor = "0";
                string BlockMinutes = "60";

                if (CriteriaDTO != null)
                {
                    // Only the first section of the criteria is read, so a non-null CriteriaDTO
                    // must hold at least one section. Field names are compared in lower case, and
                    // when a name repeats, the later value overwrites the earlier one.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "FromDate".ToLower())
                        {
                            // Date criteria arrive as epoch numbers. FromEpoch turns each into a
                            // DateTime, which is then formatted the same way as the defaults so
                            // the two can be parsed again below.
                            FromDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ToDate".ToLower())
                        {
                            ToDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "WorkCenterId".ToLower())
                        {
                            // Passing the value through Int64 means a non-numeric value throws
                            // here, and the method ends through the catch block, before any SQL is
                            // built.
                            WorkCenterId = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).ToString();
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "AllocationId".ToLower())
                        {
                            AllocationId = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).ToString();
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "BlockMinutes".ToLower())
                        {
                            BlockMinutes = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).ToString();
                        }
                    }
                }
                TimeSpan Diff = default(TimeSpan);
                // Both dates carry no time part, so Diff is a whole number of days. With the
                // default window of today to today plus three, NumberOfDays is 3, and the SQL asks
                // the calendar function for blocks from @FROMDATE to @FROMDATE plus 3 days.
                Diff = Convert.ToDateTime(ToDate) - Convert.ToDateTime(FromDate);
                Int32 NumberOfDays = Diff.Days;

                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Placeholders such as :ouid are replaced as plain text below, not bound as
                // parameters; :fromdate and :todate already sit inside quotes. Fnresourcecalendar
                // yields blocks of @BLOCKMINUTES length. Each block is left-joined to
                // TRESOURCEPLAN rows by resource type when RESOURCELEVEL is 0, by resource when it
                // is 1, and by machine when it is 3. A plan overlaps a block when the block starts
                // before the plan ends and ends after the plan starts. Plan ends and starts are
                // compared as strings: the date in yymmdd form followed by the time left-padded to
                // four digits.
                SQL = @"DECLARE @FROMDATE DATE
            DECLARE @TODATE DATE
            DECLARE @OUID INT
            DECLARE @WORKCENTERID INT
            DECLARE @ALLOCATIONID INT
            DECLARE @USERID INT
            DECLARE @PLANDAYS INT
            DECLARE @BLOCKMINUTES INT
            DECLARE @DISPLAYFROMTIME INT
            DECLARE @DISPLAYTOTIME INT

            SET @OUID =:ouid --PARAMETERISE
            SET @FROMDATE = ':fromdate'
            SET @TODATE = ':todate'
            SET @PLANDAYS = :numdays
            SET @WORKCENTERID = :workcenterid -- 500000000 
            SET @ALLOCATIONID = :allocationid
            SET @BLOCKMINUTES = :blockminutes -- 15,30,60
            SET @DISPLAYFROMTIME = 0
            SET @DISPLAYTOTIME = 1440

            SELECT A.WORKCENTERID as WORKCENTERID,
                    A.RESOURCENATURE as RESOURCENATURE,
                    A.RESOURCETYPEID as RESOURCETYPEID,
                    A.RESOURCETYPECODE as RESOURCETYPECODE,
                    A.RESOURCETYPENAME as RESOURCETYPENAME,
                    A.RESOURCEID as RESOURCEID,
                    A.RESOURCECODE as RESOURCECODE,
                    A.RESOURCENAME as RESOURCENAME,
                    A.DETAILDATE as DETAILDATE,
                    A.CALENDARDETAILID as CALENDARDETAILID,
                    A.BLOCKYYMMDDFROM as BLOCKYYMMDDFROM,
                    A.BLOCKYYMMDDTO as BLOCKYYMMDDTO,
                    A.BLOCKDATETIMEFROM as BLOCKDATETIMEFROM,
                    A.BLOCKATETIMETO as BLOCKATETIMETO,
                    B.RESOURCEMARK as RESOURCEMARK,
                    B.RESOURCESEQUENCE as RESOURCESEQUENCE,
                    B.PARALLELNUMBER as PARALLELNUMBER,
            --       --  () - ()   BLOCKWORKMINUTES,
                    Isnull(B.PARTICULARS, '') PARTICULARS,
                    B.STARTDATE as STARTDATE,
                    B.STARTTIME as STARTTIME,
                    B.ENDDATE as ENDDATE,
                    B.ENDTIME as ENDTIME,
                    B.DAYS as DAYS,
                    B.MINUTES as MINUTES,
                    B.RESOURCEPLANID as RESOURCEPLANID,
                    B.OBJECTHEADERTYPEID as OBJECTHEADERTYPEID,
                    B.OBJECTHEADERID as OBJECTHEADERID,
                    B.OBJECTTYPEID as OBJECTTYPEID,
                    B.OBJECTID as OBJECTID,
                    B.PLANTONUMBER as PLANTONUMBER,
                    B.PLANTOITEMID as PLANTOITEMID,
                    B.PLANTOSKUID as PLANTOSKUID,
                    B.PLANTOQUANTITY as PLANTOQUANTITY,
                    B.PLANTODESCRIPTION as PLANTODESCRIPTION,
                    B.PRODUCTIONPLANDETAILID as PRODUCTIONPLANDETAILID,
                    B.BATCHNUMBER as BATCHNUMBER,
                    CASE WHEN B.RESOURCEPLANID is null then 1 else 0 end as ISALLOTED

            FROM   DBO.Fnresourcecalendar(@OUID, @WORKCENTERID, -1, -1, @FROMDATE, Dateadd(DAY, @PLANDAYS, @FROMDATE), @BLOCKMINUTES) A
                    LEFT OUTER JOIN TRESOURCEPLAN B
                        ON ( ( ( B.RESOURCELEVEL = 0
                                AND A.RESOURCETYPEID = B.RESOURCETYPEID )
                                OR ( B.RESOURCELEVEL = 1
                                    AND A.RESOURCEID = B.RESOURCEID )
                                OR ( B.RESOURCELEVEL = 3
                                    AND A.RESOURCEID = B.MACHINEID ) )
                            AND ( A.BLOCKYYMMDDFROM < CONVERT(VARCHAR, B.ENDDATE, 12) + RIGHT('0000' + Cast(B.ENDTIME AS VARCHAR(4)), 4) )
                            AND ( BLOCKYYMMDDTO > CONVERT(VARCHAR, B.STARTDATE, 12) + RIGHT('0000' + Cast(B.STARTTIME AS VARCHAR(4)), 4) ) )
            WHERE  1 = 1
            :repalcefield
            ORDER  BY A.WORKCENTERID,
                        A.RESOURCETYPEID,
                        A.RESOURCEID,
                        A.DETAILDATE,
                        A.N  
";
                // Each placeholder is replaced with the value built above. None of the names used
                // here is a prefix of another that is replaced earlier, so the order of these
                // calls does not alter the text.
                SQL = SQL.Replace(":ouid", OUId);
                SQL = SQL.Replace(":fromdate", FromDate);
                SQL = SQL.Replace(":todate", ToDate);
                SQL = SQL.Replace(":numdays", NumberOfDays.ToString());
                SQL = SQL.Replace(":workcenterid", WorkCenterId);
                SQL = SQL.Replace(":allocationid", AllocationId);
                SQL = SQL.Replace(":blockminutes", BlockMinutes);
                SQL = SQL.Replace(":planfortype", PlanFor);
                // The :repalcefield slot receives a condition on the joined plan row. Blocks with
                // no matching plan, or whose plan has a null ResourceMark, are dropped even though
                // the join is outer.
                SQL = SQL.Replace(":repalcefield", "and b.ResourceMark is not null");
                IndentPlanSheetViewDTOList = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentPlanSheetViewDTO>(SQL, LoginDTO, FirstNumber, MaxResult);
                // Fills the calendar-event fields from the raw columns. STARTTIME and ENDTIME are
                // added as minutes, so a STARTTIME of 90 gives an StartOn of 01:30 on STARTDATE.
                // Summary and Description both begin with PARTICULARS, which the SQL turns into an
                // empty string when null.
                for (int i = 0; i < IndentPlanSheetViewDTOList.Count; i++)
                {
                    IndentPlanSheetViewDTOList[i].CalendarEventId = -1;
                    IndentPlanSheetViewDTOList[i].StartOn = IndentPlanSheetViewDTOList[i].STARTDATE.AddMinutes(Convert.ToDouble(IndentPlanSheetViewDTOList[i].STARTTIME));
                    IndentPlanSheetViewDTOList[i].EndOn = IndentPlanSheetViewDTOList[i].ENDDATE.AddMinutes(Convert.ToDouble(IndentPlanSheetViewDTOList[i].ENDTIME));
                    IndentPlanSheetViewDTOList[i].TimeStamp = IndentPlanSheetViewDTOList[i].DETAILDATE;
                    IndentPlanSheetViewDTOList[i].CreatedOn = System.DateTime.Now;
                    IndentPlanSheetViewDTOList[i].LastModifiedOn = System.DateTime.Now;
                    IndentPlanSheetViewDTOList[i].Summary = IndentPlanSheetViewDTOList[i].PARTICULARS + " " + IndentPlanSheetViewDTOList[i].RESOURCENAME;
                    IndentPlanSheetViewDTOList[i].Description = IndentPlanSheetViewDTOList[i].PARTICULARS + " " + IndentPlanSheetViewDTOList[i].RESOURCETYPENAME;
                    IndentPlanSheetViewDTOList[i].Status = "";
                }
                // The session is committed even though this method only reads, which closes its
                // work before the list is returned.
                iGenericLazyLoadingFrameDAL.Commit();
                return IndentPlanSheetViewDTOList;
            }
            catch (Exception e)
            {
                // Rollback runs only when the data access object was created. A failure while
                // parsing criteria, before that point, has nothing to roll back.
                if (iGenericLazyLoadingFrameDAL != null) iGenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                // Clearing the locals here does not affect the caller, which already holds the
                // returned list reference.
                SQL = null;
                iGenericLazyLoadingFrameDAL = null;
                IndentPlanSheetViewDTOList = null;
            }
        }

        /// <summary>
        /// Applies each update DTO in list order within one data access session, choosing the
        /// action by ObjecttypeId, and returns a fixed message once all rows are done. A null list
        /// fails on Count after the session is opened, so it ends in a rollback.
        /// </summary>
        public string UpdatePlanSheetMMOrIndent(List<IndentPlanSheetUpdateDTO> IndentPlanSheetUpdateDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            string SQLQuery = "";

            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                for (int i = 0; i < IndentPlanSheetUpdateDTOs.Count; i++)
                {
                    if (IndentPlanSheetUpdateDTOs[i].ObjecttypeId == -1899997854)
                    {
                        // Writes one TMMDETAIL row selected by DOCUMENTDETAILID. APPLICABLEFROM
                        // and APPLICABLETO are each a date plus a number of minutes; for example,
                        // a StartTime of 480 on the start date gives 08:00 that day.
                        SQLQuery = " UPDATE TMMDETAIL SET SEQUENCENUMBER=:sequencenumber, APPLICABLEFROM=DATEADD(MINUTE,:starttime,':startdate'),APPLICABLETO=DATEADD(MINUTE,:endtime,':enddate'),REMARKS=':remarks',BOMID=:bomid,ROUTINGID=:routingid WHERE DOCUMENTDETAILID=:documentdetailid";
                        SQLQuery = SQLQuery.Replace(":sequencenumber", IndentPlanSheetUpdateDTOs[i].Sequence.ToString());
                        SQLQuery = SQLQuery.Replace(":startdate", IndentPlanSheetUpdateDTOs[i].StartDate.ToString("dd-MMM-yyyy"));
                        SQLQuery = SQLQuery.Replace(":starttime", IndentPlanSheetUpdateDTOs[i].StartTime.ToString());
                        SQLQuery = SQLQuery.Replace(":enddate", IndentPlanSheetUpdateDTOs[i].EndDate.ToString("dd-MMM-yyyy"));
                        SQLQuery = SQLQuery.Replace(":endtime", IndentPlanSheetUpdateDTOs[i].EndTime.ToString());
                        // A null Remarks becomes an empty string. Single quotes are doubled so the
                        // value stays inside the quoted SQL literal.
                        SQLQuery = SQLQuery.Replace(":remarks", (IndentPlanSheetUpdateDTOs[i].Remarks ?? "").Replace("'", "''"));
                        SQLQuery = SQLQuery.Replace(":bomid", IndentPlanSheetUpdateDTOs[i].BomId.ToString());
                        SQLQuery = SQLQuery.Replace(":routingid", IndentPlanSheetUpdateDTOs[i].RoutingId.ToString());
                        SQLQuery = SQLQuery.Replace(":documentdetailid", IndentPlanSheetUpdateDTOs[i].Id.ToString());

                        // Each update runs as soon as it is built, so rows earlier in the list are
                        // already executed when a later one fails.
                        iGenericLazyLoadingFrameDAL.ExceuteQuery(SQLQuery, LoginDTO);
                    }
                    else if (IndentPlanSheetUpdateDTOs[i].ObjecttypeId == -1899997529)
                    {
                    }
                    else
                    {
                        // For an unsupported ObjecttypeId, the updates executed so far are
                        // committed before the exception is raised. The catch block then calls
                        // Rollback and rethrows.
                        iGenericLazyLoadingFrameDAL.Commit();
                        throw new MethodNotAllowedException("Given ObjecType is not supported.");
                    }
                }
                // A single commit covers every update in the list. An empty list commits nothing
                // and still returns the message.
                iGenericLazyLoadingFrameDAL.Commit();
                return "Details Updated..";
            }
            catch (Exception e)
            {
                if (iGenericLazyLoadingFrameDAL != null) iGenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                SQLQuery = null;
            }
        }

        /// <summary>
        /// Lists indents whose details are not in release status 3 or 6, restricted to the login's
        /// work OU and work period. The results can be narrowed by a partial indent number and are
        /// paged by FirstNumber and MaxResult.
        /// </summary>
        public List<WorkOrderLoadDocumentDTO> GetWorkOrderNoForMM(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string SQL = "";
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            List<WorkOrderLoadDocumentDTO> WorkOrderLoadDocumentDTOs = null;
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string WorkOrderNo = "";

                if (CriteriaDTO != null)
                {
                    // Every section is scanned, unlike GetPlanSheetView. If "indentnumber" appears
                    // more than once, the last value found is used.
                    for (Int32 i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (Int32 j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "indentnumber")
                            {
                                WorkOrderNo = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Every join is an inner join written in the WHERE clause, so a detail row with no
                // matching item, SKU, process, work center, employee or allocation row is left
                // out. Nature codes 0, 1 and 2 get names, and any other value is shown as
                // JobOrder.
                SQL = @"SELECT  
             A.INDENTID as Id,
             A.INDENTNUMBER as IndentNumber,
             A.INDENTDATE as IndentDate,
             case when A.NATURE=0 then 'Planning' when A.NATURE=1 then 'In House Production' when A.NATURE=2 then 'JobWork' else 'JobOrder' end as Nature,
             case when B.SKUID=-1 then it.ITEMNAME else sk.SKUNAME end as ItSKUName,
             B.PLANNEDQUANTITY as Quantity, 
             pr.PROCESSNAME as ProcessName,
             wk.WORKCENTERNAME as WorkCenterName,
             emp.EMPLOYEENAME as EmployeeName,
             al.ALLOCATIONNAME as AllocationName
         FROM TINDENT A ,TINDENTDETAIL B ,
             MITEM it,MSKU sk,MPROCESS pr,MWORKCENTER wk,
             MEMPLOYEE emp,MALLOCATION al
         WHERE A.INDENTID =B.INDENTID
             and it.ITEMID=B.ITEMID
             and sk.SKUID=B.SKUID
             and pr.PROCESSID=A.PROCESSID
             and wk.WORKCENTERID=A.WORKCENTERID
             and emp.EMPLOYEEID=A.RECEIVEDBYID
             and al.ALLOCATIONID=B.ALLOCATIONID
             AND B.RELEASESTATUS NOT IN ( 3,6) 
";

                // The OU and period filters come from the login rather than from the criteria, so
                // the caller cannot widen them.
                SQL = SQL +
                   " AND A.OUID=" + LoginDTO.WorkOUId.ToString();

                SQL = SQL +
                   " AND A.PERIODID=" + LoginDTO.WorkPeriodId.ToString();

                // An empty WorkOrderNo adds no filter. Otherwise the value is matched anywhere
                // inside INDENTNUMBER, with single quotes doubled; for example, "12" matches any
                // indent number containing 12.
                if (WorkOrderNo != "")
                {
                    SQL = SQL +
                   " and A.INDENTNUMBER like '%" + WorkOrderNo.Replace("'", "''") + "%' ";
                }

                WorkOrderLoadDocumentDTOs = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<WorkOrderLoadDocumentDTO>(SQL, LoginDTO, FirstNumber, MaxResult);
                iGenericLazyLoadingFrameDAL.Commit();

                return WorkOrderLoadDocumentDTOs;
            }
            catch (Exception e)
            {
                if (iGenericLazyLoadingFrameDAL != null) iGenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                SQL = null;
                iGenericLazyLoadingFrameDAL = null;
                WorkOrderLoadDocumentDTOs = null;
            }
        }


        /// <summary>
        /// Builds the posted indent detail report from TPOSTEDINDENTDETAIL joined to item, SKU and
        /// indent header rows, turning status, release status and nature codes into names.
        /// </summary>
        public List<PostedIndentDetailReportDTO> GetPostedIndentDetailReport(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            IGenericFrameDAL iGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            try
            {
                string SQLQuery = " ";
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The WHERE clause ends with a plain join condition, and
                // ApplyPostedIndentDetailReport appends its criteria clauses after that text.
                SQLQuery = @"select
            item.ITEMID as ItemId,
            item.itemcode as ItemCode,
            item.ITEMNAME as ItemName,
            sku.SKUID as SKUId, 
            sku.SKUCODE as SKUCode,
            sku.SKUNAME as SKUName,
            a.INDENTID as IndentId,
            a.INDENTNUMBER as IndentNumber,
            ind.indentdate as IndentDate,
            a.ROUTINGDETAILSLNO as RoutingDetailSlNo,
            a.PLANNED as PlannedQty,
            a.PRODUCED as ProducedQty,
            a.GOODQUANTITY as GoodQty,
            a.REJECTEDQUANTITY as RejectedQty,
            a.REWORKQUANTITY as ReworkQty,
            a.OTHERQUANTITY as OtherQty,
            a.EXCESSSHORTAGEQUANTITY as ExcessShortQty,
            a.INPUTPACKQUANTITY as InputPackQty,
            a.MMRECEIVED as MMReceived,
            a.MMSENT as MMSent,
            a.AVAILABLETOWORK as AvailableToWork,
            a.WIPSTOCK as WIPStock,
            a.ALLOTEDGOODQUANTITY as AllotedGoodQty,
            a.ALLOTEDREWORKQUANTITY as AllotedReworkQty,
            ind.STATUS as IndentStatus,
            case when ind.STATUS=0 then 'Pending' 
                       when ind.STATUS=1 then 'Active'
                       when ind.STATUS=2 then 'Deleted'
                       when ind.STATUS=3 then 'Amended'
                       when ind.STATUS=4 then 'Inactive'
                       when ind.STATUS=5 then 'Archived' 
                       else '' end as IndentStatusName,
            a.RELEASESTATUS as ReleaseStatus,
            case when a.RELEASESTATUS=0 then 'Planned' 
                       when a.RELEASESTATUS=1 then 'Firm Planned'
                       when a.RELEASESTATUS=2 then 'ReadyToRelease'
                       when a.RELEASESTATUS=3 then 'Released'
                       when a.RELEASESTATUS=4 then 'Completed'
                       when a.RELEASESTATUS=5 then 'Closed' 
                       when a.RELEASESTATUS=6 then 'Processing' 
                       when a.RELEASESTATUS=7 then 'Settlement' else '' end as ReleaseStatusName,
                        ind.NATURE as Nature,  
            case when ind.NATURE=0 then 'Planning' 
                       when ind.NATURE=1 then 'InHouseProduction'
                       when ind.NATURE=2 then 'JobWork'
                       when ind.NATURE=3 then 'JobOrder'
                       else '' end as NatureName
        from
            TPOSTEDINDENTDETAIL a,
            MITEM item,
            MSKU sku,
            TINDENT ind
        where
            a.ITEMID=item.ITEMID
            and a.skuid=sku.skuid

            and a.INDENTID=ind.INDENTID 
";
                // Criteria are added in two passes, first from the request and then from
                // LoginDTO.UserCriteriaDTO, so both sets restrict the result. Either pass leaves
                // the text unchanged when its criteria object is null.
                SQLQuery = ApplyPostedIndentDetailReport(SQLQuery, CriteriaDTO, LoginDTO);
                SQLQuery = ApplyPostedIndentDetailReport(SQLQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The ORDER BY is added only after both criteria passes, so that no criteria
                // clause lands after it.
                SQLQuery += "order by a.combineindentid,a.RoutingDetailSlNo";

                if (Count == false)
                {
                    // This call passes -1 for both paging arguments in place of FirstNumber and
                    // MaxResult, which this method receives but does not forward.
                    List<PostedIndentDetailReportDTO> PostedIndentDetailReportDTOList = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<PostedIndentDetailReportDTO>(SQLQuery, LoginDTO, -1, -1);
                    iGenericLazyLoadingFrameDAL.Commit();
                    return PostedIndentDetailReportDTOList;
                }
                else
                {
                    // When Count is true, no select is run. The list holds a single DTO whose
                    // NumberOfRecords is set from SearchCount, which is 0 here.
                    List<PostedIndentDetailReportDTO> PostedIndentDetailReportDTOList = new List<PostedIndentDetailReportDTO>();
                    PostedIndentDetailReportDTO PostedIndentDetailReportDTO = new PostedIndentDetailReportDTO();
                    Int64 SearchCount = 0;
                    PostedIndentDetailReportDTO.NumberOfRecords = SearchCount;
                    PostedIndentDetailReportDTOList.Add(PostedIndentDetailReportDTO);
                    iGenericLazyLoadingFrameDAL.Commit();
                    return PostedIndentDetailReportDTOList;
                }
            }
            catch (Exception e)
            {
                if (iGenericLazyLoadingFrameDAL != null) iGenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria field names to report columns and lets ApplyCriteria append the matching
        /// clauses to sql. PeriodFromDate and PeriodToDate both map to ind.IndentDate, so a period
        /// range bounds that one column. A null CriteriaDTO returns sql unchanged.
        /// </summary>
        public string ApplyPostedIndentDetailReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] ObjArray = {
                        {"IndentId","a.IndentId"},{"PeriodFromDate","ind.IndentDate"},{"PeriodToDate","ind.IndentDate"},{"CombineIndentId","ind.CombineIndentId"},
                         {"ItemId","a.ItemId"},{"SKUId","a.SKUId"},{"Status","ind.status"},{"ReleaseStatus","a.releasestatus"}};
                    sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, ObjArray, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception e)
            {
                // Errors from ApplyCriteria are rethrown to the caller. There is no session here
                // to roll back; GetPostedIndentDetailReport handles the rollback in its own catch
                // block.
                throw e;
            }
            finally
            {
                iCommonFunctionFrameDAL = null;
            }
        }

    }
}
