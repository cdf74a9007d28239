/*
 * Builds SQL query text for indent planning and runs it through the framework's lazy-loading
 * NHibernate session. It covers four lookups: a routing schedule that chains per-step
 * available-minute functions forward or backward from a date, a paged or counted list of released
 * indents, a per-item count of pending work orders, and a picklist of active indents. The three
 * list methods pass their text through a matching private or public Apply helper twice, first with
 * the request's CriteriaDTO and then with LoginDTO.UserCriteriaDTO, and only then append any order
 * or group clause. The helpers only return new query text and keep no state. On failure the main
 * session, if it was created, is rolled back and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FirstDAL = Evrenia.FrameworkDAL.CustomCode.GenericClass;
using FrameworkDAL = Evrenia.FrameworkDAL;
using Nhibernate = Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using FirstDTO = Evrenia.FrameworkDAL.DTO;
using MyCompanyDAL = TalraVia.DTO;
using TalraVia.DTO.Routing;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {

        #region  class InitSection

        #endregion //  InitSection
        #region Section

        /// <summary>
        /// Reads the routing inputs from the first criteria section and picks one of three queries.
        /// ProcessWise 0 gives a single day-wise available-minutes listing. Otherwise FixedType 0
        /// chains routing steps forward from a start date-time, and any other FixedType chains them
        /// backward from an end date-time. The rows are mapped to AutoRoutingDTO.
        /// </summary>
        public List<AutoRoutingDTO> GetAutoRoutingDateTime(FirstDTO.Criteria.CriteriaDTO CriteriaDTO, FirstDTO.Login.LoginDTO LoginDTO)
        {
            FirstDAL.CommonFunction.ICommonFunctionFrameDAL lICommonFunctionFrameDAL = new FirstDAL.CommonFunction.CommonFunctionFrameDAL();
            FirstDAL.IGenericLazyLoadingFrameDAL LazyLoadingDAL = null;
            try
            {
                // These defaults apply when an attribute is absent. FixedType stays -1, which is
                // not 0, so a request with no fixedtype falls into the backward branch.
                // ProcessWise 1 selects the step-chaining queries, ReqQty 1 and PerQty 0 are
                // passed as-is, and DontShowHoliday 1 keeps every day-wise row.
                int RoutingId = -1, FixedType = -1;
                string StartDate = "", StartTime = "", EndDate = "", EndTime = "", RoutingAson = "";
                decimal ReqQty = 1, PerQty;
                PerQty = 0;
                int SlNo = 1, ProcessWise = 1, StartTimeInMins = 0, CalcMethod = 0, DontShowHoliday = 1;

                // Only SectionCriteriaList[0] is read, and names are matched after ToLower, so
                // "RoutingId" and "routingid" both hit. If a name appears twice, the later
                // attribute overwrites the earlier one. Text values have each single quote doubled
                // before they are placed into the query text.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "routingid")
                    {
                        RoutingId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fixedtype")
                    {
                        FixedType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "startdate")
                    {
                        StartDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).Replace("'", "''");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "routingason")
                    {
                        RoutingAson = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).Replace("'", "''");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "starttime")
                    {
                        StartTime = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).Replace("'", "''");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "enddate")
                    {
                        // The enddate value is parsed as a date and moved 1439 minutes forward,
                        // which is 24*60-1. A value at 00:00 therefore becomes 23:59 on the same
                        // day, the last whole minute of that day, before it is formatted back to
                        // text.
                        var dtVar = Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        dtVar = dtVar.AddMinutes(1439);
                        EndDate = dtVar.ToString("yyyy-MM-dd HH:mm:ssss");
                    }
                    // The enddatefe value is taken as given, with no minute shift. Because enddate
                    // and enddatefe both write EndDate, whichever of them comes later in the
                    // attribute list decides the value.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "enddatefe")
                    {
                        EndDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).Replace("'", "''");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "endtime")
                    {
                        EndTime = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).Replace("'", "''");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reqqty")
                    {
                        ReqQty = Convert.ToDecimal(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "perqty")
                    {
                        PerQty = Convert.ToDecimal(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "slno")
                    {
                        SlNo = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "processwise")
                    {
                        ProcessWise = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "calcmethod")
                    {
                        CalcMethod = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "dontshowholiday")
                    {
                        DontShowHoliday = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    // The starttimemins value is kept apart from starttime. StartTime is text that
                    // is joined onto StartDate, while StartTimeInMins is an integer that only the
                    // day-wise query uses, for its :starttime placeholder.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "starttimemins")
                    {
                        StartTimeInMins = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }
                // The session is opened only after parsing. A conversion error inside the loop
                // therefore leaves LazyLoadingDAL null, and the catch block skips the rollback.
                LazyLoadingDAL = new Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<AutoRoutingDTO> Obj = new List<AutoRoutingDTO>();
                // The day-wise branch calls FNAVAILABLEMINUTESDaywise once for the given slno,
                // with no recursion. It returns straight from inside this block, so the Commit
                // further down is reached only by the two step-chaining branches.
                if (ProcessWise == 0)
                {
                    string Hql = " ";
                    // Date and time text are joined with one space. For example, a date text and
                    // "08:30" become "<date> 08:30", which fills the quoted ':fromdatetime' slot.
                    string FromDateTime = StartDate + " " + StartTime;

                    Hql = @"select 
                a.ROUTINGID as RoutingId,
                a.WORKCENTERID as WorkCenterId,
                a.PROCESSID as ProcessId,
                a.SLNO as SlNo,
                a.REQUIREDTIME as RequiredTime,
                a.STARTDATETIME as StartDateTime,
                a.ENDDATETIME as EndDateTime,
                a.AVAILABLEMINUTES as AvailableMinutes,
                a.DETAILDAY as DetailDay,
                a.DETAILTYPE as DetailType,
                a.PARTICULARS as Particulars, 
                a.DAYQUANTITY as DayQuantity, 
                a.CUMULATIVEMINUTES as CumulativeMinutes 
                from FNAVAILABLEMINUTESDaywise(:routingid,:slno,:reqqty,':fromdatetime',':startdate',:starttime,':routingason',:perquantity,:calcmethod) a 
";
                    // The two arrays pair by index: the value at position k goes with the name at
                    // position k. Reordering one array without the other shifts every value onto
                    // the wrong placeholder. Here "starttime" is paired with StartTimeInMins, not
                    // with the StartTime text.
                    string[] NamedParam = { "fromdatetime", "routingid", "reqqty", "slno", "routingason", "startdate", "starttime", "perquantity", "calcmethod" };
                    object[] Values = { FromDateTime, RoutingId, ReqQty, SlNo, RoutingAson, StartDate, StartTimeInMins, PerQty, CalcMethod };
                    Hql = lICommonFunctionFrameDAL.ChangedByNamedParam(Hql, NamedParam, Values);

                    // Rows whose DETAILTYPE is 3 are filtered out only when dontshowholiday is
                    // sent as 0. This where clause is appended after the function call, so it
                    // applies to alias a.
                    if (DontShowHoliday == 0)
                    {
                        Hql = Hql + " where a.DETAILTYPE<>3";
                    }

                    // The two -1 arguments sit where WorkCenterWiseLoad passes FirstNumber and
                    // MaxResult.
                    Obj = LazyLoadingDAL.ExceuteSelectQuery<AutoRoutingDTO>(Hql, LoginDTO, -1, -1);
                    return (Obj);
                }
                else
                {
                    // Only an explicit 0 runs the forward chain. Every other value, including the
                    // -1 default, runs the backward chain in the else block.
                    if (FixedType == 0)
                    {
                        string Hql = " ";
                        string FromDateTime = StartDate + " " + StartTime;

                        // The anchor row comes from fnavailableminutes for the requested slno,
                        // starting at the given date-time. Its time part is turned into minutes
                        // after midnight by datediff(mi, date, datetime), so 09:30 becomes 570.
                        // Each recursive pass calls the function for slno+1, starting at the
                        // previous row's enddatetime, so each step begins where the one before it
                        // ended. When the function returns no row for the next slno, cross apply
                        // yields nothing and the recursion stops.
                        Hql =
@"DECLARE    @fromdatetimeVR  datetime
                set @fromdatetimeVR = ':fromdatetime'
                DECLARE    @fromdateVR      date
                set @fromdateVR = convert(date,@fromdatetimeVR)
                DECLARE    @fromtimeVR      smallint;
                set @fromtimeVR = datediff(mi,convert(date,@fromdatetimeVR),@fromdatetimeVR)
                DECLARE    @reqqtyVR         numeric(18,4)
                set @reqqtyVR = :reqqty
                DECLARE    @routingidVR     int
                set @routingidVR  = :routingid  
                DECLARE    @slnoVR     int
                set @slnoVR  = :slno  
                DECLARE    @routingasonVR     date
            set @routingasonVR  = ':routingason'  
            ;with woplan_cte as
            ( 
            select
                tc.routingid,tc.slno,tc.workcenterid,tc.requiredtime,tc.startdatetime,tc.enddatetime,tc.processid 
            from
                fnavailableminutes(@routingidVR,@slnoVR,@reqqtyVR,@fromdatetimeVR,@fromdateVR,@fromtimeVR,@routingasonVR)  as TC 
            union all
            select v.routingid,tc.slno,tc.workcenterid,tc.requiredtime,tc.startdatetime,tc.enddatetime,tc.processid 
            from woplan_cte v
                cross apply (
                    select TT.* from
                fnavailableminutes(v.routingid,(v.slno+1),@reqqtyVR,v.enddatetime,convert(date,v.enddatetime),
                        datediff(mi,convert(date,v.enddatetime),v.enddatetime),@routingasonVR)  tt
                    where 1=1
                ) as TC
            )
            select workcenterid as WorkCenterId,processid as ProcessId,startdatetime as StartTime,enddatetime as EndTime from woplan_cte 
";
                        // Only these five placeholders appear in the forward text. startdate,
                        // starttime, perquantity and calcmethod are not used in this branch.
                        string[] NamedParam = { "fromdatetime", "routingid", "reqqty", "slno", "routingason" };
                        object[] Values = { FromDateTime, RoutingId, ReqQty, SlNo, RoutingAson };
                        Hql = lICommonFunctionFrameDAL.ChangedByNamedParam(Hql, NamedParam, Values);

                        // The recursive query returns one row per chained step, with WorkCenterId,
                        // ProcessId, StartTime and EndTime. The result is not ordered explicitly.
                        Obj = LazyLoadingDAL.ExceuteSelectQuery<AutoRoutingDTO>(Hql, LoginDTO, -1, -1);
                    }
                    else
                    {
                        string Hql = " ";
                        // The backward chain uses only EndDate and EndTime, joined with a space.
                        // StartDate and StartTime are ignored in this branch.
                        string EndDateTime = EndDate + " " + EndTime;

                        // @MaxSlno is the highest slno among the VWROUTING rows for this routing
                        // whose fromdate..Todate range covers the end date. The anchor schedules
                        // that last step so that it finishes at the end date-time. Each recursive
                        // pass takes slno-1 and ends it at the previous row's startdatetime,
                        // walking back to the first step. The final order by slno asc lists the
                        // steps from first to last.
                        Hql =
@"DECLARE    @enddatetimeVR  datetime
            set @enddatetimeVR = ':enddatetime'
            DECLARE    @endDateVR      date
            set @endDateVR = convert(date,@enddatetimeVR)
            DECLARE    @endtimeVR      smallint;
            set @endtimeVR = datediff(mi,convert(date,@enddatetimeVR),@enddatetimeVR)
            DECLARE    @reqqtyVR         numeric(18,4)
            set @reqqtyVR = :reqqty
            DECLARE    @routingidVR     int
            set @routingidVR  = :routingid 
            --Added by Arun for Redmine  21588 on 10th Dec 2018
            DECLARE    @MaxSlno     int
            select   @MaxSlno=max(slno) from VWROUTING where routingid=@routingidVR and fromdate<=@enddateVR and Todate>=@enddateVR

            ;with woplan_cte as
            (
            select
                tc.routingid,tc.slno,tc.workcenterid,tc.requiredtime,tc.startdatetime,tc.enddatetime,tc.processid
            from
            --Commneted by Added by Arun for Redmine  21588 on 10th Dec 2018
            --     FNAVAILABLEMINUTESREVERSE(@routingidVR,(select max(slno) from VWROUTING where routingid=:routingid and fromdate<=@enddateVR and Todate>=@enddateVR),@reqqtyVR,@enddatetimeVR,@enddateVR,@endtimeVR)  as TC
                    FNAVAILABLEMINUTESREVERSE(@routingidVR,@MaxSlno,@reqqtyVR,@enddatetimeVR,@enddateVR,@endtimeVR)  as TC
            union all
            select v.routingid,tc.slno,tc.workcenterid,tc.requiredtime,tc.startdatetime,tc.enddatetime,tc.processid
            from woplan_cte v
                cross apply (
                    select TT.* from
                    FNAVAILABLEMINUTESREVERSE(v.routingid,(v.slno-1),@reqqtyVR,v.startdatetime,convert(date,v.startdatetime),
                            datediff(mi,convert(date,v.startdatetime),v.startdatetime))  tt
                        where 1=1
                ) as TC
            )
                select slno as SlNo, workcenterid as WorkCenterId,processid as ProcessId,startdatetime as StartTime,enddatetime as EndTime from woplan_cte order by slno asc 
";
                        // The placeholders filled here are :enddatetime, :reqqty and :routingid,
                        // which appear in the text. The :routingid inside the commented-out SQL
                        // line is only part of a comment.
                        string[] NamedParam = { "enddatetime", "routingid", "reqqty", "slno" };
                        object[] Values = { EndDateTime, RoutingId, ReqQty, SlNo };
                        Hql = lICommonFunctionFrameDAL.ChangedByNamedParam(Hql, NamedParam, Values);

                        Obj = LazyLoadingDAL.ExceuteSelectQuery<AutoRoutingDTO>(Hql, LoginDTO, -1, -1);
                    }

                }
                // This Commit is reached only by the FixedType 0 and FixedType-other branches.
                LazyLoadingDAL.Commit();
                return (Obj);
            }
            catch (Exception Ex)
            {
                // The rollback runs only if the session was already created. The original
                // exception is then rethrown.
                if (LazyLoadingDAL != null)
                {
                    LazyLoadingDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                lICommonFunctionFrameDAL = null;
                LazyLoadingDAL = null;
            }
        }

        /// <summary>
        /// Lists released indent details for the login's operating unit, filtered by work center,
        /// process, machine type and machine criteria. When Count is false, it returns one page
        /// starting at FirstNumber with at most MaxResult rows. When Count is true, it returns a
        /// single TempIndentDTO whose NumberOfRecords holds the total for the same filters.
        /// </summary>
        public List<MyCompanyDAL.Indent.TempIndentDTO> WorkCenterWiseLoad(int FirstNumber, int MaxResult, FirstDTO.Criteria.CriteriaDTO CriteriaDTO, FirstDTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            FirstDAL.CommonFunction.ICommonFunctionFrameDAL lICommonFunctionFrameDAL = new FirstDAL.CommonFunction.CommonFunctionFrameDAL();
            FirstDAL.IGenericLazyLoadingFrameDAL LazyLoadingDAL = null;
            FirstDAL.IGenericLazyLoadingFrameDAL LazyLoadingDALCount = null;

            try
            {
                int OUId = -1;
                if (CriteriaDTO != null)
                    for (int SectionCounter = 0; SectionCounter < CriteriaDTO.SectionCriteriaList.Count; SectionCounter++)
                        for (int AttributesCounter = 0; AttributesCounter < CriteriaDTO.SectionCriteriaList[SectionCounter].AttributesCriteriaList.Count; AttributesCounter++)
                            if (CriteriaDTO.SectionCriteriaList[SectionCounter].AttributesCriteriaList[AttributesCounter].FieldName.ToLower() == ("ouid"))
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionCounter].AttributesCriteriaList[AttributesCounter].FieldValue);

                string Hql = " ";
                string HqlCount = " ";

                // This query joins the indent header, detail, nesting plan, SKU, item and process
                // with comma joins and where conditions, and left-joins TINDENTRESOURCE on the
                // detail id. It keeps only indents with STATUS 1, RELEASESTATUS 3 or 6, and NATURE
                // 1. The query text ends with a newline, so the text appended later starts on its
                // own line.
                Hql =
@"select
                i.indentid as IndentId, i.indentnumber as IndentIndentNumber, i.indentdate as IndentIndentDate,i.referencenumber as IndentReferenceNumber,
                i.referencedate as IndentReferenceDate,id.nestingplanid as NestingPlanId,
                i.version as Version,i.nature as IndentNature,i.indenttype as IndentType,
                np.NESTINGPLANCODE as NestingPlanCode, 
                id.INDENTDETAILID  as IndentDetailId, 
                id.MMDETAILDOCUMENTDETAILID as MMDetailId, 
                id.SKUID as SKUId,s.SKUNAME as SKUName,
                id.ITEMID as ItemId, it.ITEMCODE as ItemCode, it.ITEMNAME as ItemName, i.PROCESSID as ProcessId,
                p.PROCESSCODE as ProcessCode, p.PROCESSNAME as ProcessName, id.PLANNEDQUANTITY as IndentDetailPlannedQuantity,
                --isnull(Sum(pd.PRODUCTIONQUANTITY)/MAX(isnull(case when id.NESTINGPLANID=-1 then 1 else np.TOTALCOMPONENTWEIGHT end,1)),0) as qty,  
	            -- for what?
                --isnull(i.STATUS,0) status ,
                --id.PLANNEDQUANTITY-isnull(Sum(pd.PRODUCTIONQUANTITY),0) as PendingQty 
                i.PLANNEDNUMBEROFMACHINES as PlannedNumberOfMachines, i.ISBATCHREQUIRED as IsBatchRequired  , i.EXPECTEDFIRSTDELIVERYDATE as ExpectedFirstDeliveryDate, 
                i.EXPECTEDCOMPLETIONDATE as ExpectedCompletionDate, i.RECEIVEDON as ReceivedOn,i.STATUS as Status, i.CREATEDBYID as CreatedById,i.CREATEDON as CreatedOn, i.MODIFIEDBYID as ModifiedById,
                i.MODIFIEDON as ModifiedOn,i.AMENDMENTSLNO as AmendmentSlno,i.BIZTRANSACTIONTYPEID as BizTransactionTypeId,i.OUID as OUId,
                i.PERIODID as PeriodId,i.PARTYBRANCHID as PartyBranchId,i.WORKCENTERID as WorkCenterId, i.RECEIVEDBYID as ReceivedById, i.CHANGEREASONID as ChangeReasonId,
                i.COMBINEINDENTID as CombineIndentId, id.SLNO as Slno,id.PLANNEDQUANTITY  as PlannedQuantity, id.RATE  as Rate, id.PRIORITY as Priority,
                id.INDENTBEAMTYPE  as IndentBeamType, id.REVISEDWIDTH as RevisedWidth,id.METERSPERPIECE as MeterPerPrice,
                id.WEAVEPICK as WeavePick,id.WEAVEWIDTH as WeaveWidth,id.RELEASEDATE as ReleaseDate,id.RELEASESTATUS as ReleaseStatus,
                id.ROUTINGDETAILID as RoutingDetailId, id.LINKTYPEID as LinkTypeId, id.INDENTDETAILDOCUMENTID as IndentDetailDocumentId,
                id.PROCESSGROUPID as ProcessGroupId, id.WORKPLANDETAILID as WorkPlanDetailId,id.ROUTINGID as RoutingId, id.MACHINEID as MachineId,
                id.BEAMLOTID as BeamLotId,id.MACHINETYPEID as MachineTypeId,id.ALLOCATIONID as AllcationId,id.TASKID as TaskId, id.CALLID as CallId,
                id.GENERATEALLOCATIONID as GenerateAllocationId
            from 
                TINDENT i, 
                TNESTINGPLAN np, 
                MSKU s, 
                MITEM it, 
                MPROCESS p,
                TINDENTDETAIL id 
                left outer join TINDENTRESOURCE ir on (ir.indentdetailid=id.indentdetailid)
            where 
                1=1 
                and i.INDENTID=id.INDENTID 
                and i.STATUS=1 
                and id.NESTINGPLANID=np.NESTINGPLANID
                and id.SKUID=s.SKUID 
                and id.ITEMID=it.ITEMID 
                and i.PROCESSID=p.PROCESSID 
                and i.OUID=:ouid				
                and (id.RELEASESTATUS in (3 , 6)) 
                and (i.NATURE in (1)) 
";
                string[] NamedParam = { "ouid" };
                // The :ouid value comes from LoginDTO.WorkOUId, not from the criteria.
                object[] Values = { LoginDTO.WorkOUId };
                Hql = lICommonFunctionFrameDAL.ChangedByNamedParam(Hql, NamedParam, Values);

                // Request criteria are applied first and the user's own UserCriteriaDTO second.
                // Each pass can add its own filters to the same text, and a null criteria object
                // leaves the text unchanged.
                Hql = ApplyWorkCenterWiseLoad(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyWorkCenterWiseLoad(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The order by is appended only after both filter passes, because filters added
                // after it would not form a valid where clause. The count query never gets an
                // order by.
                Hql = Hql + @"order by i.INDENTID, i.INDENTNUMBER
";


                if (Count == false)
                {
                    LazyLoadingDAL = new Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                    // FirstNumber and MaxResult are passed straight through to page the result.
                    var TempIndentTemp = LazyLoadingDAL.ExceuteSelectQuery<MyCompanyDAL.Indent.TempIndentDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    return (TempIndentTemp);
                }

                else
                {
                    // The count query repeats the data query's FROM and WHERE clauses line for
                    // line. It must get the same placeholder values and the same two filter
                    // passes, or the count will not match the pages. Any change to one query's
                    // joins or conditions has to be made in the other.
                    HqlCount =
@"select 
                Count(*)
            from 
                TINDENT i, 
                TNESTINGPLAN np, 
                MSKU s, 
                MITEM it, 
                MPROCESS p,
                TINDENTDETAIL id 
                left outer join TINDENTRESOURCE ir on (ir.indentdetailid=id.indentdetailid)
            where 
                1=1 
                and i.INDENTID=id.INDENTID 
                and i.STATUS=1 
                and id.NESTINGPLANID=np.NESTINGPLANID
                and id.SKUID=s.SKUID 
                and id.ITEMID=it.ITEMID 
                and i.PROCESSID=p.PROCESSID
                and i.OUID=:ouid 				-- filter
                and (id.RELEASESTATUS in (3 , 6))
                and (i.NATURE in (1))
";
                    HqlCount = lICommonFunctionFrameDAL.ChangedByNamedParam(HqlCount, NamedParam, Values);
                    HqlCount = ApplyWorkCenterWiseLoad(HqlCount, CriteriaDTO, LoginDTO);
                    HqlCount = ApplyWorkCenterWiseLoad(HqlCount, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // The count is returned in a one-element list whose only meaningful field is
                    // NumberOfRecords, so callers use the same return type for rows and for
                    // totals.
                    MyCompanyDAL.Indent.TempIndentDTO TempIndentDTO = new MyCompanyDAL.Indent.TempIndentDTO();

                    LazyLoadingDALCount = new Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                    // The count runs on its own session, which is committed right after the count
                    // is read.
                    int WorkCenterWiseLoadNumberOfRecord = LazyLoadingDALCount.TotalCountSql(HqlCount, LoginDTO, true);
                    TempIndentDTO.NumberOfRecords = WorkCenterWiseLoadNumberOfRecord;
                    List<MyCompanyDAL.Indent.TempIndentDTO> TempIndentDTOList = new List<MyCompanyDAL.Indent.TempIndentDTO>();
                    TempIndentDTOList.Add(TempIndentDTO);

                    LazyLoadingDALCount.Commit();

                    return TempIndentDTOList;
                }
            }
            catch (Exception Ex)
            {
                if (LazyLoadingDAL != null)
                {
                    LazyLoadingDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                lICommonFunctionFrameDAL = null;
                LazyLoadingDAL = null;
                LazyLoadingDALCount = null;
            }
        }

        /// <summary>
        /// Adds WorkCenterWiseLoad's optional filters to the given query text. A null CriteriaDTO
        /// returns the text unchanged.
        /// </summary>
        private string ApplyWorkCenterWiseLoad(string Hql, FirstDTO.Criteria.CriteriaDTO CriteriaDTO, FirstDTO.Login.LoginDTO LoginDTO)
        {
            FirstDAL.CommonFunction.ICommonFunctionFrameDAL lICommonFunctionFrameDAL = new FirstDAL.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria field name to a column expression. The aliases i
                    // and id must exist in any query passed in, as they do in both
                    // WorkCenterWiseLoad queries.
                    string[,] FieldSource = new string[,] { 
                    { "WorkCenterId", "i.workcenterid" },
                    { "ProcessId", "i.processid" },
                    { "MachineTypeId", "id.machinetypeid" },
                    { "MachineId", "id.machineid" }
                };
                    // ApplyCriteria receives the text, the field pairs and both DTOs, and its
                    // result replaces Hql.
                    Hql = lICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldSource, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                lICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Counts pending work-order document numbers for each item and SKU pair, so the caller can
        /// compare them against a generation limit. Rows are grouped by ITEMID and SKUID after the
        /// criteria filters are added.
        /// </summary>
        public List<MyCompanyDAL.Indent.LimitWorkorderGenerationDTO> SettingLimitForWorkorderGeneration(FirstDTO.Criteria.CriteriaDTO CriteriaDTO, FirstDTO.Login.LoginDTO LoginDTO)
        {
            FirstDAL.CommonFunction.ICommonFunctionFrameDAL lICommonFunctionFrameDAL = new FirstDAL.CommonFunction.CommonFunctionFrameDAL();
            FirstDAL.IGenericLazyLoadingFrameDAL LazyLoadingDAL = null;
            try
            {
                string Hql = " ";
                // VWPENDINGALLOCATIONALLDETAIL rows are tied to indent details through OBJECTID,
                // with OBJECTTYPEID fixed to one value. They are restricted to two business
                // transaction classes through mbiztransactiontype. The leading comma before
                // TINDENTDETAIL continues the FROM list after the commented lines.
                Hql =
@"SELECT count(a.documentnumber) as NoOfWorkorders,
               --a.DocumentDate as DocumentDate,
          a.ITEMID as ItemId,
          a.SKUID as SKUId
               --d.itemcode as ItemCode,
               --d.itemname as ItemName,
               --c.skucode as SkuCode,
               --c.skuname as SkuName,
               --a.pendingQuantity as PendingQuantity
          FROM   VWPENDINGALLOCATIONALLDETAIL a
               --cross apply (select   a.INDENTNUMBER, isnull(sum(case when RELEASESTATUS=5 then 1 else 0  end),0) Number  from TINDENT a, TINDENTDETAIL b where a.INDENTID=b.INDENTID  and a.INDENTNUMBER=documentnumber and STATUS=1 group by a.INDENTNUMBER) vv,
          ,TINDENTDETAIL ind,
          mbiztransactiontype b
          --msku c,
          --mitem d
          WHERE  a.biztransactiontypeid = b.biztransactiontypeid
          AND b.biztransactionclassid IN ( -1399999916,-1399999908 ) --Added Subcontract Indent bizclass id for Showing subcontract indent workorders also on 27 Oct 2018 as per Arun sir and Kavya mam XYZ
               -- and vv.Number=0 
               -- and vv.indentnumber=a.documentnumber  + \r\n;
          and ind.RELEASESTATUS not in (4,5)--Completed and Closed
          and ind.INDENTDETAILID=a.OBJECTID
          and a.OBJECTTYPEID=-1899997529 
";

                // The OUId, ItemId and SkuId filters from the request are applied first, then the
                // user's. Both passes must run before the group by is appended.
                Hql = ApplyLoadPendingWorkorderListForItem(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyLoadPendingWorkorderListForItem(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                LazyLoadingDAL = new Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // Group by goes last, after the filters, so that each count covers only the
                // filtered rows.
                Hql = Hql + @"group by a.ITEMID,a.SKUID";

                List<MyCompanyDAL.Indent.LimitWorkorderGenerationDTO> LimitWorkorderGenerationDTOTemp = LazyLoadingDAL.ExceuteSelectQuery<MyCompanyDAL.Indent.LimitWorkorderGenerationDTO>(Hql, LoginDTO, -1, -1);
                return (LimitWorkorderGenerationDTOTemp);
            }
            catch (Exception Ex)
            {
                if (LazyLoadingDAL != null)
                {
                    LazyLoadingDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                lICommonFunctionFrameDAL = null;
                LazyLoadingDAL = null;
            }
        }

        /// <summary>
        /// Adds the item, SKU and operating-unit filters used by
        /// SettingLimitForWorkorderGeneration. A null CriteriaDTO leaves the text as it is.
        /// </summary>
        private string ApplyLoadPendingWorkorderListForItem(string Hql, FirstDTO.Criteria.CriteriaDTO CriteriaDTO, FirstDTO.Login.LoginDTO LoginDTO)
        {
            // This is the same CommonFunctionFrameDAL type as elsewhere, reached through the
            // FrameworkDAL alias instead of FirstDAL.
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL lICommonFunctionFrameDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // All three columns use alias a, the pending-allocation view, so the query
                    // passed in must name that view a.
                    string[,] FieldSource = new string[,] { 
                    { "OUId", "a.ouid" },
                        { "ItemId", "a.itemid" },
                        { "SkuId", "a.skuid" }
                };
                    Hql = lICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldSource, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                lICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns IndentId, IndentNumber and CombineIndentId for every indent with STATUS 1 that
        /// matches the request and user criteria. The session is committed after reading.
        /// </summary>
        public List<MyCompanyDAL.Indent.MultiProcessPicklistDTO> MultiProcessNewPicklist(FirstDTO.Criteria.CriteriaDTO CriteriaDTO, FirstDTO.Login.LoginDTO LoginDTO)
        {
            FirstDAL.IGenericLazyLoadingFrameDAL LazyLoadingDAL = null;
            try
            {
                LazyLoadingDAL = new Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = "";
                // The trailing "\r\n" makes the criteria text added by ApplyMultiProcessNew start
                // on a new line. Without it, that text would run straight into "a.STATUS=1".
                Hql = "select (a.INDENTID) as IndentId,(a.INDENTNUMBER) as IndentNumber,(a.COMBINEINDENTID) as CombineIndentId    from TINDENT a where 1=1 and a.STATUS=1 " + "\r\n";
                Hql = ApplyMultiProcessNew(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyMultiProcessNew(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                List<MyCompanyDAL.Indent.MultiProcessPicklistDTO> MultiProcessPicklistDTOList = LazyLoadingDAL.ExceuteSelectQuery<MyCompanyDAL.Indent.MultiProcessPicklistDTO>(Hql, LoginDTO, -1, -1);

                LazyLoadingDAL.Commit();
                return MultiProcessPicklistDTOList;
            }
            catch (Exception Ex)
            {
                if (LazyLoadingDAL != null)
                {
                    LazyLoadingDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                LazyLoadingDAL = null;
            }
        }

        /// <summary>
        /// Unlike the other helpers it is public, so other callers can reuse it. It filters on
        /// alias a by INDENTID and INDENTNUMBER, and returns the text unchanged when CriteriaDTO is
        /// null.
        /// </summary>
        public string ApplyMultiProcessNew(string Hql, FirstDTO.Criteria.CriteriaDTO CriteriaDTO, FirstDTO.Login.LoginDTO LoginDTO)
        {
            FirstDAL.CommonFunction.ICommonFunctionFrameDAL lICommonFunctionFrameDAL = new FirstDAL.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both columns sit on alias a, which MultiProcessNewPicklist gives to TINDENT.
                    // Other queries passed here need the same alias.
                    string[,] FieldSource = new string[,] { 
                    { "IndentId", "a.INDENTID" },
                    { "IndentNumber", "a.INDENTNUMBER" }
                };
                    Hql = lICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldSource, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                lICommonFunctionFrameDAL = null;
            }
        }

        #endregion //  Section

    }


}
