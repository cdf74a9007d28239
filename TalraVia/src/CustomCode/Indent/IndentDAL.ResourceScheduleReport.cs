/*
 * Builds a per-machine daily capacity report for a period and organisational unit, and provides a
 * helper that maps report criteria fields onto SQL column expressions. GetResourceScheduleReport
 * reads the period bounds and OU id from the criteria and falls back to the login's work OU when
 * no OU id is given. It then fills named parameters into one aggregate SQL query and runs it
 * through an NHibernate lazy-loading DAL. The flat rows come back one per work center, machine
 * type, machine and date. They are regrouped so that each work center and machine pair becomes one
 * DTO whose Period list holds one entry per day of the range. The DAL is committed on success and
 * rolled back if anything throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.StringPoolClass;
using TalraVia.DTO.Indent;
using TalraVia.CustomCode.Indent;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {
        /// <summary>
        /// The result holds one DTO per work center and machine pair returned by the query; with
        /// Count true it instead holds exactly one blank DTO and no query runs.
        /// </summary>
        public List<TalraVia.DTO.Indent.ResourceScheduleReportDTO> GetResourceScheduleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            List<ResourceScheduleReportDTO> ResourceScheduleReportDTOs = null;
            List<ResourceScheduleReportDTO> UniqueResourceScheduleReportDTOs = null;
            // Starts empty, so a query that returns no rows yields an empty list rather than null.
            List<ResourceScheduleReportDTO> ConsolidatedResourceScheduleReportDTOs = new List<ResourceScheduleReportDTO>();

            StringBuilder builder;
            DateTime PeriodFromDate;
            DateTime PeriodToDate;
            DateTime ResourceDetailDate;
            string PeriodFromDateStr;
            string PeriodToDateStr;
            string OUId = "";
            double days;

            try
            {
                // The query text is appended to this pooled builder, which goes back to the pool
                // once the flat rows have been loaded.
                builder = StringPool.Pool.Get();

                // Both period bounds default to today, so criteria without them produce a one-day
                // report.
                PeriodFromDate = DateTime.Now;
                PeriodToDate = DateTime.Now;
                ResourceDetailDate = DateTime.Now;
                PeriodFromDateStr = DateTime.Now.ToString("dd-MMM-yyyy");
                PeriodToDateStr = DateTime.Now.ToString("dd-MMM-yyyy");

                if (CriteriaDTO != null)
                {
                    // Every attribute of every section is scanned, so if a field name appears more
                    // than once, the last occurrence wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are compared in lower case, so any casing matches. Date
                            // values arrive as epoch numbers, are turned into DateTime by
                            // FromEpoch, and are kept as dd-MMM-yyyy strings for the SQL text.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                PeriodFromDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                PeriodFromDateStr = PeriodFromDate.ToString("dd-MMM-yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                PeriodToDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                PeriodToDateStr = PeriodToDate.ToString("dd-MMM-yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                            {
                                string OUIdValue = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                int ParsedOUId;
                                // A value that does not parse as an integer is ignored and leaves
                                // OUId empty, so the login's work OU is used below. A parsed -1 is
                                // kept, and the query then covers every OU.
                                if (int.TryParse(OUIdValue, out ParsedOUId))
                                    OUId = ParsedOUId.ToString();
                            }
                        }
                    }
                }

                if (OUId == "")
                    OUId = LoginDTO.WorkOUId.ToString();

                // Parsing the formatted strings drops the time of day, so the difference is a
                // whole number of days. The +1 makes the range inclusive: the 1st to the 3rd gives
                // 2 + 1 = 3 days. A to-date earlier than the from-date gives zero or fewer days,
                // and the day loop then adds no entries.
                days = (Convert.ToDateTime(PeriodToDateStr) - Convert.ToDateTime(PeriodFromDateStr)).TotalDays + 1;

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Only this branch queries the database. The SQL unions four sources, each of
                // which fills one measure and zeroes the rest: calendar capacity, maintenance task
                // plan hours as stoppage, indent-resource plan durations (release status 4 and 5
                // excluded, and dated by plan start when no calendar detail is linked), and
                // production-resource durations as actual. Task and production rows are joined to
                // every dimdate day between their start and end, so a task spanning three days
                // adds its full hours to each of those days.
                if (Count == false)
                {

                    // The outer query sums the four sources per work center, machine type, machine
                    // and date. Capacity is factor × working minutes × machine count × utilization
                    // / 100, where the count is the machines of status 0 or 1 with that type in
                    // that work center; for example, 1 × 480 × 2 × 90 / 100 = 864. With available
                    // 480, stoppage 60, planned 105 and actual 240, the results are net 420,
                    // balance 315, planned 25% and available 75%. Actual is 240 / 480 = 50%,
                    // because it is measured against gross availability. A zero net gives planned
                    // 100 and available 0, and zero availability gives actual 100.
                    builder.Append(
                    @"SELECT WorkCenterId AS WorkCenterId
	,WorkCenterCode AS WorkCenterCode
	,WorkCenterName AS WorkCenterName
	,MachineTypeId AS MachineTypeId
	,MachineTypeCode AS MachineTypeCode
	,MachineTypeName AS MachineTypeName
	,MachineId AS MachineId
	,MachineCode AS MachineCode
	,MachineName AS MachineName
	,sum(NumberOfMachines) AS NumberOfMachines
	,DetailDate AS DetailDate
	,sum(AvailableDuration) AS AvailableDuration
	,sum(stoppage) AS Stoppage
	,sum(AvailableDuration) - sum(Stoppage) AS NetDuration
	,sum(PlannedDuration) AS PlannedDuration
	,sum(AvailableDuration) - sum(stoppage) - sum(PlannedDuration) AS BalanceDuration
	,CASE 
		WHEN (sum(AvailableDuration) - sum(Stoppage)) <> 0
			THEN round(sum(PlannedDuration) / (sum(AvailableDuration) - sum(Stoppage)) * 100, 2)
		ELSE 100
		END PlannedPercent
	,CASE 
		WHEN (sum(AvailableDuration) - sum(Stoppage)) <> 0
			THEN round((sum(AvailableDuration) - sum(Stoppage) - (sum(PlannedDuration))) / ((sum(AvailableDuration) - sum(Stoppage))) * 100, 2)
		ELSE 0
		END AS AvailablePercent
	,sum(ACtualDuration) AS ActualDuration
	,CASE 
		WHEN sum(AvailableDuration) <> 0
			THEN round(sum(ActualDuration) / sum(AvailableDuration) * 100, 2)
		ELSE 100
		END ActualPercent
FROM (
	SELECT a.workcenterid AS WorkCenterId
		,a.WORKCENTERCODE AS WorkCenterCode
		,a.WORKCENTERNAME AS WorkCenterName
		,mt.MACHINETYPEID AS MachineTypeId
		,mt.MACHINETYPECODE AS MachineTypeCode
		,mt.MACHINETYPENAME AS MachineTypeName
		,mtm.numberofmachines AS NumberOfMachines
		,m.MACHINEID AS MachineId
		,m.MACHINECODE AS MachineCode
		,m.MACHINENAME AS MachineName
		,d.d AS DetailDate
		,isnull((c.factor * c.WORKINGMINUTES * mtm.numberofmachines * c.UTILIZATIONPERCENTAGE / 100), 0) AS AvailableDuration
		,0 AS Stoppage
		,0 AS NetDuration
		,0 AS PlannedDuration
		,0 AS actualDuration
	FROM datetally d
		,mworkcenter a
		,Mmachinetype mt
		,(
			SELECT m.MACHINETYPEid
				,m.workcenterid
				,count(m.machineid) numberofmachines
			FROM MMACHINE m
			WHERE m.STATUS IN (
					0
					,1
					)
			GROUP BY m.MACHINETYPEid
				,m.workcenterid
			) mtm
		,mmachine m
		,VWORKCENTERCALENDAR c
	WHERE a.workcenterid = c.workcenterid
		AND mt.MACHINETYPEID = mtm.MACHINETYPEID
		AND m.MACHINETYPEID = mt.MACHINETYPEID
		AND m.WORKCENTERID = a.WORKCENTERID
		AND a.WORKCENTERID = mtm.WORKCENTERID
		AND c.detaildate = d.d
		AND d.d >= ':periodfromdate'
		AND d.d <= ':periodtodate'
		AND (
			(a.ouid = :ouid)
			OR (:ouid = - 1)
			)
		AND a.WORKCENTERID <> - 1
	
	UNION ALL
	
	--  maintenance Planned down
	SELECT b.workcenterid AS WorkCenterId
		,w.WORKCENTERCODE AS WorkCenterCode
		,w.WORKCENTERNAME AS WorkCenterName
		,mt.machinetypeid AS MachineTypeId
		,mt.machinetypecode AS MachineTypeCode
		,mt.MACHINEtypeNAME AS MachineTypeName
		,0 AS NumberOfMachines
		,b.machineid AS MachineId
		,b.machinecode AS MachineCode
		,b.machinename AS MachineName
		,d.datekey AS DateKey
		,0 AS Availableduration
		,sum(a.plannedhours) AS Stoppage
		,0 AS NetDuration
		,0 AS PlannedDuration
		,0 AS actualDuration
	FROM ttask a
		,mmachine b
		,mactivity c
		,dimdate d
		,mworkcenter w
		,MMACHINETYPE mt
	WHERE a.machineid = b.machineid
		AND b.WORKCENTERID = w.WORKCENTERID
		AND b.machinetypeid = mt.MACHINETYPEID
		AND a.ACTIVITYID = c.ACTIVITYID
		AND a.PLANSTARTON <= d.DATE
		AND a.PLANENDON >= d.DATE
		AND d.DATE >= ':periodfromdate'
		AND d.DATE <= ':periodtodate'
		AND a.machineid <> - 1
		AND (
			(w.ouid = :ouid)
			OR (:ouid = - 1)
			)
	GROUP BY b.WORKCENTERID
		,w.workcentercode
		,w.WORKCENTERNAME
		,d.Datekey
		,mt.machinetypeid
		,mt.MACHINETYPECODE
		,mt.MACHINETYPENAME
		,b.machineid
		,b.machinecode
		,b.machinename
	
	UNION ALL
	--  ACtual Production hours
	SELECT w.workcenterid AS WorkCenterId
		,w.WORKCENTERCODE AS WorkCenterCode
		,w.WORKCENTERNAME AS WorkCenterName
		,mt.machinetypeid AS MachineTypeId
		,mt.machinetypecode AS MachineTypeCode
		,mt.machinetypename AS MachineTypeName
		,0 AS NumberOfMachines
		,m.machineid AS MachineId
		,m.machinecode AS MachineCode
		,m.machinename AS MachineName
		,CASE 
			WHEN ir.CALENDARDETAILID = - 1
				THEN ir.PLANSTARTDATE
			ELSE d.Detaildate
			END AS DetailDate
		,0 AS AvailableDuration
		,0 AS Stoppage
		,0 AS NetDuration
		,sum(ir.PLANDURATION) AS PlannedDuration
		,0 AS actualDuration
	FROM TPOSTEDINDENTDETAIL a
		,tindentresource ir
		,TINDENTDETAIL b
		,tindent c
		,MCALENDARDETAIL d
		,mmachine m
		,mmachinetype mt
		,MWORKCENTER w
		,MRESOURCE r
		,MRESOURCETYPE rt
	WHERE 1 = 1
		AND a.INDENTDETAILID = ir.INDENTDETAILID
		AND a.INDENTDETAILID = b.INDENTDETAILID
		AND b.RELEASESTATUS NOT IN (
			4
			,5
			)
		--and c.workcenterid<>-1   
		AND b.INDENTID = c.INDENTID
		AND ir.CALENDARDETAILID = d.CALENDARDETAILID
		AND ir.MACHINEID = m.MACHINEID
		AND (
			(
				ir.machineid <> - 1
				AND m.MACHINEtypeID = mt.MACHINETYPEID
				)
			OR (
				ir.machineid = - 1
				AND rt.MACHINETYPEID = mt.MACHINETYPEID
				)
			)
		AND (
			(w.ouid = :ouid)
			OR (:ouid = - 1)
			)
		AND ir.RESOURCEID = r.RESOURCEID
		AND ir.RESOURCETYPEID = rt.RESOURCETYPEID
		AND (
			(
				ir.MACHINEID <> - 1
				AND m.WORKCENTERID = w.workcenterid
				)
			OR (
				ir.REsourceID <> - 1
				AND r.WORKCENTERID = w.WORKCENTERID
				)
			OR (
				ir.REsourcetypeID <> - 1
				AND rt.WORKCENTERID = w.WORKCENTERID
				)
			)
		AND (
			(
				ir.CALENDARDETAILID <> - 1
				AND d.detaildate >= ':periodfromdate'
				AND d.detaildate <= ':periodtodate'
				)
			OR (
				ir.CALENDARDETAILID = - 1
				AND ir.planstartdate <= ':periodtodate'
				AND ir.planenddate >= ':periodfromdate'
				)
			)
	GROUP BY CASE 
			WHEN ir.CALENDARDETAILID = - 1
				THEN ir.PLANSTARTDATE
			ELSE d.DETAILDATE
			END
		,w.WORKCENTERID
		,w.WORKCENTERCODE
		,w.WORKCENTERNAME
		,mt.machinetypeid
		,mt.machinetypecode
		,mt.machinetypename
		,m.machineid
		,m.machinecode
		,m.machinename
	
	UNION ALL
	
	SELECT b.workcenterid AS WorkCenterId
		,w.WORKCENTERCODE AS WorkCenterCode
		,w.WORKCENTERNAME AS WorkCenterName
		,mt.machinetypeid AS MachineTypeId
		,mt.machinetypecode AS MachineTypeCode
		,mt.MACHINEtypeNAME AS MachineTypeName
		,0 AS NumberOfMachines
		,b.machineid AS MachineId
		,b.machinecode AS MachineCode
		,b.machinename AS MachineName
		,d.DATE AS DateKey
		,0 AS Availableduration
		,0 AS Stoppage
		,0 AS NetDuration
		,0 AS PlannedDuration
		,sum(a.duration) AS actualDuration
	FROM tproductionresource a
		,mmachine b
		,dimdate d
		,mworkcenter w
		,MMACHINETYPE mt
	WHERE a.machineid = b.machineid
		AND b.WORKCENTERID = w.WORKCENTERID
		AND b.machinetypeid = mt.MACHINETYPEID
		AND a.startdate <= d.DATE
		AND a.ENDdate >= d.DATE
		AND d.DATE >= ':periodfromdate'
		AND d.DATE <= ':periodtodate'
		AND a.machineid <> - 1
		AND (
			(w.ouid = :ouid)
			OR (:ouid = - 1)
			)
	GROUP BY b.WORKCENTERID
		,w.workcentercode
		,w.WORKCENTERNAME
		,d.DATE
		,mt.machinetypeid
		,mt.MACHINETYPECODE
		,mt.MACHINETYPENAME
		,b.machineid
		,b.machinecode
		,b.machinename
	) ia
GROUP BY ia.WORKCENTERID
	,ia.workcentercode
	,ia.WORKCENTERNAME
	,ia.DetailDate
	,ia.machinetypeid
	,ia.machinetypecode
	,ia.machinetypename
	,ia.machineid
	,ia.machinecode
	,ia.machinename
");

                    // Names and values pair by position, so the two arrays must stay in the same
                    // order. The dates are passed as dd-MMM-yyyy text, which is why their
                    // placeholders sit inside quotes in the SQL, while the OU id placeholder is
                    // unquoted.
                    string[] ParameterFields = { "periodfromdate", "periodtodate", "ouid" };
                    object[] ValueFields = { PeriodFromDateStr, PeriodToDateStr, OUId };
                    builder = ICommonFunctionFrameDAL.ChangedByNamedParamSb(builder, ParameterFields, ValueFields);
                    // Returns the flat per-day rows as ResourceScheduleReportDTO objects, which
                    // the loops below reshape.
                    ResourceScheduleReportDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ResourceScheduleReportDTO>(builder.ToString(), LoginDTO);


                    // Keeps the first row of each work center and machine pair as that pair's
                    // header DTO. Its own per-date figures stay as that first row held them; only
                    // its Period list is filled in below. LINQ GroupBy keeps the order in which
                    // pairs first appear, so the result follows the query's row order.
                    UniqueResourceScheduleReportDTOs = (from Current in ResourceScheduleReportDTOs
                    group Current by new { Current.WorkCenterId, Current.MachineId}
                    into EmployeeRecords
                    select EmployeeRecords.First()).ToList();

                    for (int i = 0; i < UniqueResourceScheduleReportDTOs.Count; i++)
                    {
                        // Gathers all rows for this pair across every date, so the day loop can
                        // look each date up in this smaller list.
                        var CurrentGroupRecords = ResourceScheduleReportDTOs.FindAll((DTO) => DTO.WorkCenterId == UniqueResourceScheduleReportDTOs[i].WorkCenterId && DTO.MachineId == UniqueResourceScheduleReportDTOs[i].MachineId);

                        var CurrentGroupAttendanceDetailDTOs = new List<ResourceScheduleReportDetailDTO>();

                        // Walks each day of the inclusive range, so every pair gets one entry per
                        // day in date order, whether or not data exists for that day.
                        for (int j = 0; j < days; j++)
                        {
                            ResourceScheduleReportDetailDTO ResourceScheduleReportDetailDTO = new ResourceScheduleReportDetailDTO();
                            // The day, month and year labels are set before any lookup, so days
                            // without data still carry their label.
                            ResourceScheduleReportDetailDTO.Title = Convert.ToDateTime(PeriodFromDateStr).AddDays(j).ToString("dd");
                            ResourceScheduleReportDetailDTO.Month = Convert.ToDateTime(PeriodFromDateStr).AddDays(j).ToString("MMM");
                            ResourceScheduleReportDetailDTO.Year = Convert.ToDateTime(PeriodFromDateStr).AddDays(j).ToString("yyyy");

                            bool Present = false;

                            // Only the first row whose date equals this day is used; the break
                            // below skips any later row for the same day.
                            for (int k = 0; k < CurrentGroupRecords.Count; k++)
                            {
                                if (Convert.ToDateTime(PeriodFromDateStr).AddDays(j) == CurrentGroupRecords[k].DetailDate)
                                {
                                    // These totals span every row of the work center on this day,
                                    // across all its machines and machine types, not just the
                                    // current machine. The current machine's own figures are
                                    // copied separately from the matched row.
                                    var Records = ResourceScheduleReportDTOs.FindAll((DTO) => DTO.WorkCenterId == UniqueResourceScheduleReportDTOs[i].WorkCenterId && DTO.DetailDate == Convert.ToDateTime(PeriodFromDateStr).AddDays(j));

                                    decimal TotalAvailableDuration = 0;
                                    decimal TotalNetDuration = 0;
                                    decimal TotalStoppage = 0;
                                    decimal TotalPlannedDuration = 0;
                                    decimal TotalBalanceDuration = 0;
                                    decimal TotalPlannedPercent = 0;
                                    decimal TotalAvailablePercent = 0;
                                    decimal TotalActualPercent = 0;
                                    decimal TotalActualDuration = 0;

                                    for (int L = 0; L < Records.Count; L++)
                                    {
                                        TotalAvailableDuration = TotalAvailableDuration + Records[L].AvailableDuration;
                                        TotalNetDuration = TotalNetDuration + Records[L].NetDuration;
                                        TotalStoppage = TotalStoppage + Convert.ToDecimal(Records[L].Stoppage);
                                        TotalPlannedDuration = TotalPlannedDuration + Convert.ToDecimal(Records[L].PlannedDuration);
                                        TotalBalanceDuration = TotalBalanceDuration + Records[L].BalanceDuration;
                                        TotalPlannedPercent = TotalPlannedPercent + Records[L].PlannedPercent;
                                        TotalAvailablePercent = TotalAvailablePercent + Records[L].AvailablePercent;
                                        TotalActualPercent = TotalActualPercent + Records[L].ActualPercent;
                                        TotalActualDuration = TotalActualDuration + Convert.ToDecimal(Records[L].ActualDuration);
                                    }

                                    Present = true;

                                    // Per-machine figures come straight from the matched row,
                                    // while the Total fields below carry the work-center-wide sums
                                    // for the same day.
                                    ResourceScheduleReportDetailDTO.DetailDate = CurrentGroupRecords[k].DetailDate;
                                    ResourceScheduleReportDetailDTO.AvailableDuration = CurrentGroupRecords[k].AvailableDuration;
                                    ResourceScheduleReportDetailDTO.NetDuration = CurrentGroupRecords[k].NetDuration;
                                    ResourceScheduleReportDetailDTO.Stoppage = Convert.ToDecimal(CurrentGroupRecords[k].Stoppage);
                                    ResourceScheduleReportDetailDTO.PlannedDuration = Convert.ToDecimal(CurrentGroupRecords[k].PlannedDuration);
                                    ResourceScheduleReportDetailDTO.BalanceDuration = CurrentGroupRecords[k].BalanceDuration;
                                    ResourceScheduleReportDetailDTO.PlannedPercent = CurrentGroupRecords[k].PlannedPercent;
                                    ResourceScheduleReportDetailDTO.AvailablePercent = CurrentGroupRecords[k].AvailablePercent;
                                    ResourceScheduleReportDetailDTO.ActualPercent = CurrentGroupRecords[k].ActualPercent;
                                    ResourceScheduleReportDetailDTO.ActualDuration = Convert.ToDecimal(CurrentGroupRecords[k].ActualDuration);

                                    ResourceScheduleReportDetailDTO.TotalAvailableDuration = TotalAvailableDuration;
                                    ResourceScheduleReportDetailDTO.TotalNetDuration = TotalNetDuration;
                                    ResourceScheduleReportDetailDTO.TotalStoppage = TotalStoppage;
                                    ResourceScheduleReportDetailDTO.TotalPlannedDuration = TotalPlannedDuration;
                                    ResourceScheduleReportDetailDTO.TotalBalanceDuration = TotalBalanceDuration;
                                    ResourceScheduleReportDetailDTO.TotalActualDuration = TotalActualDuration;

                                    int count = Records.Count;

                                    // Guards the averages below against division by zero.
                                    if (Records.Count == 0)
                                    {
                                        count = 1;
                                    }

                                    // Percentages are averaged over the work center's rows rather
                                    // than summed and then rounded to two decimals; for example,
                                    // two rows at 40% and 60% planned give 50%.
                                    ResourceScheduleReportDetailDTO.TotalPlannedPercent = Math.Round(TotalPlannedPercent / count,2);
                                    ResourceScheduleReportDetailDTO.TotalAvailablePercent = Math.Round(TotalAvailablePercent / count,2);
                                    ResourceScheduleReportDetailDTO.TotalActualPercent = Math.Round(TotalActualPercent / count,2);

                                    CurrentGroupAttendanceDetailDTOs.Add(ResourceScheduleReportDetailDTO);
                                    break;
                                }
                            }

                            // A day with no matching row still gets an entry, carrying only its
                            // day, month and year labels; no figures are set for it.
                            if (Present == false)
                            {
                                CurrentGroupAttendanceDetailDTOs.Add(ResourceScheduleReportDetailDTO);
                            }
                        }
                        // The header row is both given its Period list and added to the result, so
                        // the returned objects are the same instances the query produced.
                        UniqueResourceScheduleReportDTOs[i].Period = CurrentGroupAttendanceDetailDTOs;
                        ConsolidatedResourceScheduleReportDTOs.Add(UniqueResourceScheduleReportDTOs[i]);
                    }

                    // The builder goes back to the pool only on this path; the count path never
                    // appends to it.
                    StringPool.Pool.Return(builder);
                }

                else
                {
                    // Count mode returns one blank DTO without running a query, but the DAL is
                    // still created above and committed below.
                    ConsolidatedResourceScheduleReportDTOs = new List<ResourceScheduleReportDTO>();

                    ResourceScheduleReportDTO ResourceScheduleReportDTO = new ResourceScheduleReportDTO();

                    ConsolidatedResourceScheduleReportDTOs.Add(ResourceScheduleReportDTO);
                }

                // Commit runs on both paths once the work is done; if anything throws, the catch
                // rolls back instead.
                GenericLazyLoadingFrameDAL.Commit();

                string JSonStr = ICommonFunctionFrameDAL.SerializeJosn(ConsolidatedResourceScheduleReportDTOs);

                return ConsolidatedResourceScheduleReportDTOs;
            }
            catch (Exception ex)
            {
                // The null check covers failures that happen before the DAL is constructed, such
                // as a criteria date value that Convert.ToInt64 cannot read.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Adds filters from CriteriaDTO to an existing SQL builder by mapping each criteria field
        /// name to the column expression it should filter, then passing the builder to
        /// ApplyCriteriaSb to build the clauses. With null criteria, the builder is returned
        /// unchanged.
        /// </summary>
        public StringBuilder ApplyResourceScheduleReport(StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair is a criteria field name followed by its column expression. Both
                    // period bounds map to ind.IndentDate, and the aliases a and ind must exist in
                    // the SQL the caller passes in.
                    string[,] FieldAlias = {
                                           {"IndentId", "a.IndentId"},
                                           {"PeriodFromDate", "ind.IndentDate"},
                                           {"PeriodToDate", "ind.IndentDate"},
                                           {"CombineIndentId", "ind.CombineIndentId"},
                                           {"ItemId", "a.ItemId"},
                                           {"SKUId", "a.SKUId"}
                                        };
                    Sb = ICommonFunctionFrameDAL.ApplyCriteriaSb(Sb, FieldAlias, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception ex)
            {
                // Any failure from ApplyCriteriaSb propagates to the caller; nothing needs rolling
                // back here, because this method opens no DAL session.
                throw ex;

            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
    }
}
